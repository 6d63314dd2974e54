namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Summary description for SmartBatteryStatus.
	/// </summary>
	public class SmartBatteryStatus
	{
		private string m_sBatterySerialNumber;
		private string m_sBatteryPartNumber;
		private short m_wChargeCycles;
		private short m_wRatedCapacity;
		/// <summary>
		/// This is a struct held by value. Refresh clears its fields in place before passing it by
		/// ref.
		/// </summary>
		private MfgDate m_clsBatteryMfgDate;

		/// <summary>
		/// Battery serial number
		/// </summary>
		public string BatterySerialNumber    
		{ 
			get{ return m_sBatterySerialNumber;	} 
		}

		/// <summary>
		/// Battery part number
		/// </summary>
		public string BatteryPartNumber      
		{ 
			get{ return m_sBatteryPartNumber; } 
		}

		/// <summary>
		/// Battery charged cycles
		/// </summary>
		public short ChargeCycles            
		{ 
			get{ return m_wChargeCycles; } 
		}

		/// <summary>
		/// Battery rated capacity
		/// </summary>
		public short RatedCapacity           
		{ 
			get{ return m_wRatedCapacity; }
		}

		/// <summary>
		/// Battery manufacture date
		/// </summary>
		public MfgDate BatteryMfgDate        
		{ 
			get{ return m_clsBatteryMfgDate; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public SmartBatteryStatus() 
		{
			// Until Refresh runs, the strings are empty rather than null and the numbers are zero.
			m_sBatterySerialNumber = "";
			m_sBatteryPartNumber = "";
			m_wChargeCycles = 0;
			m_wRatedCapacity = 0;
			m_clsBatteryMfgDate = new MfgDate();
		}

		/// <summary>
		/// Read smart battery status
		/// </summary>
		public void Refresh()
		{
			// Fields are reset first, so anything the native call leaves unwritten reads as empty
			// or zero instead of keeping earlier data.
			m_sBatterySerialNumber = "";
			m_sBatteryPartNumber = "";
			m_wChargeCycles = 0;
			m_wRatedCapacity = 0;
			m_clsBatteryMfgDate.m_Day = 0;
			m_clsBatteryMfgDate.m_Month = 0;
			m_clsBatteryMfgDate.m_Year = 0;

			ResCoordMarshal.GetSmartBatteryStatus(ref m_sBatterySerialNumber, 
				ref m_sBatteryPartNumber, 
				ref m_wChargeCycles, 
				ref m_wRatedCapacity, 
				ref m_clsBatteryMfgDate);
		}
	}
}
