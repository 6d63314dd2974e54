namespace TelbeLix
{
	///<summary>This struct is used to specify information for a Gen2 tag.</summary>
	public struct Gen2Parameters
	{

	///<summary>Sets inventoried flag selection</summary>
		public Gen2ParameterSel sel;

		///<summary>Sets session number, 0-3</summary>
		public Gen2ParameterSession session;

		///<summary>Sets target inventoried flag value</summary>
		public Gen2ParameterTarget target;


		///<summary>Sets starting Q value for Round</summary>
		public byte startingQ;




		///<summary>This constructor sets the inventory parameters for Gen2 tags.</summary>
	/// <param name="startingQ">Starting Q value for round. Valid values are 0 to 15.</param>	
	///<param name="sel">Inventoried flag selection.</param>
	/// <param name="session">Session value (0 to 3)</param>
	/// <param name="target">Target inventoried flag value</param>
		public Gen2Parameters(Gen2ParameterSel sel, Gen2ParameterSession session, Gen2ParameterTarget target, byte startingQ)
		{
			// startingQ is a byte, so the lower bound check never fails; only values 16 to 255 are
			// rejected. The enum fields are not validated.
			if(startingQ<0 || startingQ>15)
				throw new ReaderException("Starting Q range is 0 to 15");
			this.sel = sel;
			this.session = session;
			this.target = target;
			this.startingQ = startingQ;

		}
	}
}
