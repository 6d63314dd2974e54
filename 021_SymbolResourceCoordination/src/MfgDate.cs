namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Summary description for MfgDate.
	/// </summary>
	public struct MfgDate
	{
		/// <summary>
		/// These are filled through SmartBatteryStatus.Refresh. A default value reads as month 0,
		/// day 0, year 0.
		/// </summary>
		internal byte m_Month;
		internal byte m_Day;
		internal short m_Year;

		/// <summary>
		/// Battery manufacture month
		/// </summary>
		public byte Month 
		{ 
			get{return m_Month;}
		}

		/// <summary>
		/// Battery manufacture day
		/// </summary>
		public byte Day   
		{ 
			get{return m_Day;}  
		}

		/// <summary>
		/// Battery manufacture year
		/// </summary>
		public short Year 
		{ 
			get{return m_Year;} 
		}
	}
}
