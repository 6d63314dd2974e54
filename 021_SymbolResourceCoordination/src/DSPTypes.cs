namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// dsp type.
	/// </summary>
	public enum DSPTypes : int
	{	
		/// <summary>
		/// Compare against ConfigData.DSP. A failed read gives -1, which is not listed.
		/// </summary>
		NONE			= 0x00,
        TYPE0			= 0x01,
	}
}
