namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates information about a Frequency Hop Table.
	/// </summary>
	public class FrequencyHopTable
	{
		#region Fields

		internal int		hopTableID						= 0;
		/// <summary>
		/// Null until capabilities fill it in; the getter returns the array itself, not a copy.
		/// </summary>
		internal int[]		m_FrequencyHopValues;

		#endregion
		#region Constructor

		internal FrequencyHopTable()
		{
		}
		#endregion
		#region Properties

		/// <summary>
		/// Returns HopTableId that can be used to populate HopTableId field in the AntennaOn structure 
		/// to instruct RFID device to use the associated table for frequency hopping when the antenna is enabled.
		/// </summary>
		public int HopTableID							
		{
			get
			{
				return(hopTableID);
			}
		}


        /// <summary>
        /// Cogllection of frequency values in the frequency hop table
        /// </summary>
		public int[] FrequencyHopValues
		{
			get
			{
				return(m_FrequencyHopValues);
			}
		}

		#endregion
	}
}
