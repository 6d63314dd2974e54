using System;
using System.Collections;

namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Terminal identity, version, configuration and battery information.
	/// </summary>
	public class TerminalInfo
	{
		#region private members

		private ConfigData m_clsConfigData;
		private byte[] m_clsUniqueUnitID = null;
		private Version m_clsVersion = null;
		private string m_clsESN = null;
		private SmartBatteryStatus m_clsSmartBatteryStatus = null;

		#endregion private members

		/// <summary>
		/// Populates Terminal Info and Configuration data.
		/// </summary>
		public TerminalInfo()
		{
			// The driver stays open across every query below and is closed once at the end. Each
			// query failing on its own leaves only that property null, not the whole object.
			ResCoordMarshal.OpenRCMDriver();
			try
			{
				m_clsUniqueUnitID = ResCoordMarshal.GetUUIDEx();
			}
			catch
			{
				m_clsUniqueUnitID = null;
			}

			try
			{
				m_clsVersion = new Version();
			}
			catch
			{
				m_clsVersion = null;
			}

			try
			{
				m_clsConfigData = new ConfigData();
			}
			catch
			{
				m_clsConfigData = null;
			}

			try
			{
				m_clsESN = ResCoordMarshal.GetESN();
			}
			catch
			{
				m_clsESN = null;
			}

			try
			{
				m_clsSmartBatteryStatus = new SmartBatteryStatus();
			}
			catch
			{
				m_clsSmartBatteryStatus = null;
			}
			// This is reached even if every query failed, because each query swallows its own
			// exception.
			ResCoordMarshal.CloseRCMDriver();
		}	

		/// <summary>
		/// Retreives the terminal unique (Wan) ID
		/// </summary>
		public byte[] UniqueUnitID
		{
			get {return m_clsUniqueUnitID;}
		}

		/// <summary>
		/// Retrieves ResCoord version information
		/// </summary>
		public Version ResCoordVersion
		{
			get {return m_clsVersion;}
		}

		/// <summary>
		/// Retrieves terminal configuration data
		/// </summary>
		public ConfigData ConfigData
		{
			get {return m_clsConfigData;}
		}

		/// <summary>
		/// Retrieves terminal ESN.  Returns null if not available.
		/// </summary>
		public string ESN
		{
			get {return m_clsESN;}
		}

		public SmartBatteryStatus SmartBatteryStatus
		{
			get 
			{
				// Each read of this property queries the battery again, so two reads can return
				// different values. It is null if construction failed.
				if (m_clsSmartBatteryStatus != null)
					m_clsSmartBatteryStatus.Refresh ();

				return m_clsSmartBatteryStatus;
			}	
		}
	}//TerminalInfo




	public class ConfigData
	{
		#region private members

		private int scanner;
		private int display;
		private int keyboard;
		private int uart;
		private int terminal;
		private uint trigger;
		private int audio;
		private int touch;
		private int bluetooth;
		private int usb;
		private int dsp;
		private int wlan;
		private int camera;
		private int wan;
		private int flashsize;
		private int ramsize;
		private int gps;
		#endregion private members

		public ConfigData()
		{
			ResCoordMarshal.OpenRCMDriver();
			try
			{
				scanner = (int) ResCoordMarshal.GetConfigurationData(0);
			}
			catch
			{
				// Each hardware field falls back to -1 on its own failure, so one unsupported
				// agent type does not hide the others.
				scanner = -1;	// SCANNER_NONE;
			}

			try
			{
				display = (int) ResCoordMarshal.GetConfigurationData(1);
			}
			catch
			{
				display = -1;	//DISPLAY_NONE;
			}

			try
			{
				keyboard = (int) ResCoordMarshal.GetConfigurationData(2);
			}
			catch
			{
				keyboard = -1; //KEY_NONE;
			}

			try
			{
				uart = (int) ResCoordMarshal.GetConfigurationData(3);
			}
			catch
			{
				uart = -1;//UART_NONE;
			}

			try
			{
				terminal = (int) ResCoordMarshal.GetConfigurationData(4);
			}
			catch
			{
				terminal = -1;
			}

			// A Trigger value in the registry takes precedence over the driver query, and only
			// when it is absent is configuration type 5 asked for.
			if( !TriggerDevice.GetTriggerFromReg(ref trigger) )
			{
				try
				{
					trigger = ResCoordMarshal.GetConfigurationData(5);
				}
				catch
				{
					// This fallback matches the one in TriggerDevice.EnumerateDevices, so both
					// paths report the same trigger mask when the driver query fails.
					trigger = 256;
				}
			}

			try
			{
				audio= (int) ResCoordMarshal.GetConfigurationData(6);
			}
			catch
			{
				audio = -1;//AUDIO_NONE;
			}

			try
			{
				touch = (int) ResCoordMarshal.GetConfigurationData(7);
			}
			catch
			{
				touch = -1;//TOUCH_NONE;
			}

			try
			{
				bluetooth = (int) ResCoordMarshal.GetConfigurationData(8);
			}
			catch
			{
				bluetooth = -1;//BLUETOOTH_NONE;
			}

			try
			{
				usb = (int) ResCoordMarshal.GetConfigurationData(9);
			}
			catch
			{
				usb = -1;//USB_NONE;
			}

			try
			{
				dsp = (int) ResCoordMarshal.GetConfigurationData(10);
			}
			catch
			{
				dsp = -1;//DSP_NONE;
			}

			try
			{
				wlan = (int) ResCoordMarshal.GetConfigurationData(11);
			}
			catch
			{
				wlan = -1;//WLAN_NONE;
			}
			
			try
			{
				camera = (int) ResCoordMarshal.GetConfigurationData(12);
			}
			catch
			{
				camera = -1;//CAMERA_NONE;
			}

			try
			{
				wan = (int) ResCoordMarshal.GetConfigurationData(13);
			}
			catch
			{
				wan = -1;//WAN_NONE;
			}

			try
			{
				flashsize = (int) ResCoordMarshal.GetConfigurationData(14);
			}
			catch
			{
				flashsize = -1;
			}

			try
			{
				ramsize = (int) ResCoordMarshal.GetConfigurationData(15);
			}
			catch
			{
				ramsize = -1;
			}
			
			try
			{
				// The GPS type is read with configuration type 19, not 16. Types 16 to 18 are not
				// queried here.
				gps = (int) ResCoordMarshal.GetConfigurationData(19);
			}
			catch
			{
				gps = (int) -1;
			}
			ResCoordMarshal.CloseRCMDriver();
		}

		/// <summary>
		/// Retrieves Scanner type.  Equivalent to calling GetConfigData with AGENT_TYPE_SCANNER.
		/// </summary>
		public int SCANNER
		{
			get {return scanner;}
		}

		/// <summary>
		/// Retrieves Display type.  Equivalent to calling GetConfigData with AGENT_TYPE_DISPLAY.
		/// </summary>
		public int DISPLAY
		{
			get {return display;}
		}

		/// <summary>
		/// Retrieves Keyboard type.  Equivalent to calling GetConfigData with AGENT_TYPE_KEYPAD.
		/// </summary>
		public int KEYBOARD
		{
			get {return keyboard;}
		}

		/// <summary>
		/// Retrieves UART type.  Equivalent to calling GetConfigData with AGENT_TYPE_UART.
		/// </summary>
		public int UART
		{
			get {return uart;}
		}

		/// <summary>
		/// Retrieves Terminal type.  Equivalent to calling GetConfigData with AGENT_TYPE_TERMINAL.
		/// </summary>
		public int TERMINAL
		{
			get {return terminal;}
		}

		/// <summary>
		/// Retrieves Trigger type.  Equivalent to calling GetConfigData with AGENT_TYPE_TRIGGER.
		/// </summary>
		public int TRIGGER
		{
			// The stored mask is unsigned and this cast reinterprets it, so a mask with the top
			// bit set reads as negative.
			get {return (int) trigger;}
		}

		/// <summary>
		/// Retrieves Audio type.  Equivalent to calling GetConfigData with AGENT_TYPE_AUDIO.
		/// </summary>
		public int AUDIO
		{
			get {return audio;}
		}

		/// <summary>
		/// Retrieves Touch Screen type.  Equivalent to calling GetConfigData with AGENT_TYPE_TOUCH.
		/// </summary>
		public int TOUCH
		{
			get {return touch;}
		}

		/// <summary>
		/// Retrieves bluetooth type.  Equivalent to calling GetConfigData with AGENT_TYPE_BLUETOOTH.
		/// </summary>
		public int BLUETOOTH
		{
			get {return bluetooth;}
		}


		/// <summary>
		/// Retrieves USB type.  Equivalent to calling GetConfigData with AGENT_TYPE_USB.
		/// </summary>
		public int USB
		{
			get {return usb;}
		}

		/// <summary>
		/// Retrieves DSP type.  Equivalent to calling GetConfigData with AGENT_TYPE_DSP.
		/// </summary>
		public int DSP
		{
			get {return dsp;}
		}

		/// <summary>
		/// Retrieves WLAN type.  Equivalent to calling GetConfigData with AGENT_TYPE_WLAN.
		/// </summary>
		public int S24
		{
			get {return wlan;}
		}

		/// <summary>
		/// Retrieves WLAN type.  Equivalent to calling GetConfigData with AGENT_TYPE_WLAN.
		/// </summary>
		public int WLAN
		{
			get {return wlan;}
		}
		
		/// <summary>
		/// Retrieves Camera type.  Equivalent to calling GetConfigData with AGENT_TYPE_CAMERA.
		/// </summary>
		public int CCD
		{
			get {return camera;}
		}

		/// <summary>
		/// Retrieves Camera type.  Equivalent to calling GetConfigData with AGENT_TYPE_CAMERA.
		/// </summary>
		public int CAMERA
		{
			get {return camera;}
		}

		/// <summary>
		/// Retrieves WAN type.  Equivalent to calling GetConfigData with AGENT_TYPE_WAN.
		/// </summary>
		public int WAN
		{
			get {return wan;}
		}

		/// <summary>
		/// Retrieves FLASHSIZE type.  Equivalent to calling GetConfigData with 
		/// AGENT_TYPE_FLASH_SIZE.
		/// </summary>
		public int FLASHSIZE
		{
			get {return flashsize;}
		}

		/// <summary>
		/// Retrieves RAMSIZE type.  Equivalent to calling GetConfigData with 
		/// AGENT_TYPE_RAM_SIZE.
		/// </summary>
		public int RAMSIZE
		{
			get {return ramsize;}
		}

		/// <summary>
		/// Retrieves gps type.  Equivalent to calling GetConfigData with
		/// AGENT_TYPE_GPS.
		/// </summary>
		public int GPS
		{
			get {return gps;}
		}

		/// <summary>
		/// Gets various configuration data such as Scanner, Display, and UART.
		/// </summary>
		/// <param name="cfgtype">One of AGENT_TYPE_ constants defined in CagentConstants</param>
		/// <returns>Configuration type</returns>
		public int GetConfigData(int cfgtype)
		{
			// Unlike the constructor, this does not catch: a failed query throws to the caller,
			// and the driver is then left open because CloseRCMDriver is skipped.
			ResCoordMarshal.OpenRCMDriver();
			int rc = (int) ResCoordMarshal.GetConfigurationData(cfgtype);
			ResCoordMarshal.CloseRCMDriver();
			return rc;
		}

	}//class ConfigData

	/// <summary>
	/// Struct to hold Mfg date information
	/// </summary>
	public struct MfgDate
	{
		/* not visible outside the package because it cannot be constructed properly outside the package */
		internal byte	m_Month;
		internal byte	m_Day;
		internal short	m_Year;

		/// <summary>
		/// Mfg Month in the range of 1-12
		/// </summary>
		public byte Month
		{
			get {return m_Month;}
		}

		/// <summary>
		/// Mfg Day in the range of 1-31
		/// </summary>
		public byte Day
		{
			get {return m_Day;}
		}

		/// <summary>
		/// Mfg year YYYY format
		/// </summary>
		public short Year
		{
			get {return m_Year;}
		}
	}

	/// <summary>
	/// Smart Battery Information class fields are not valid until Refresh ()
	/// is issued.  Should not be used unless batteries support SMBus 1.1.
	/// </summary>
	public class SmartBatteryStatus
	{
		string	m_sBatterySerialNumber;
		string	m_sBatteryPartNumber;
		short	m_wChargeCycles;
		short	m_wRatedCapacity;
		MfgDate	m_clsBatteryMfgDate;
		byte	m_byStateOfHealth;

		/// <summary>
		/// Serial number of current battery.  For valid results call Refresh () first.
		/// </summary>
		public string BatterySerialNumber
		{
			get {return m_sBatterySerialNumber;}
		}
		
		/// <summary>
		/// Part number of current battery.  For valid results call Refresh () first.
		/// </summary>
		public string BatteryPartNumber
		{
			get {return m_sBatteryPartNumber;}
		}

		/// <summary>
		/// Number of charge cycle the current battery has been through.  For valid 
		/// results call Refresh () first.
		/// </summary>
		public short ChargeCycles
		{
			get {return m_wChargeCycles;}
		}

		/// <summary>
		/// The rated capacity in milliAmps of current battery.
		/// </summary>
		public short RatedCapacity
		{
			get {return m_wRatedCapacity;}
		}
	
		/// <summary>
		/// The time-sampled manufacture date of the current battery.  For valid results
		/// call Refresh () first.
		/// </summary>
		public MfgDate BatteryMfgDate
		{
			get {return m_clsBatteryMfgDate;}
		}

		/// <summary>
		/// Health of the current battery 0-100% of rated capacity.
		/// </summary>
		public int StateOfHealth
		{
			get
			{
				return m_byStateOfHealth;
			}
		}
		
		/// <summary>
		/// Constructs the smart battery information.
		/// </summary>
		public SmartBatteryStatus ()
		{
			m_sBatterySerialNumber = "";
			m_sBatteryPartNumber = "";
			m_wChargeCycles = 0;
			m_wRatedCapacity = 0;
			m_clsBatteryMfgDate = new MfgDate();
			m_byStateOfHealth = 0;
		}

		/// <summary>
		/// Refreshes the battery status.
		/// </summary>
		public void Refresh ()
		{
			// Every field is reset before the query, so a field the driver does not fill reads as
			// empty or zero rather than keeping a stale value.
			m_sBatterySerialNumber = "";
			m_sBatteryPartNumber = "";
			m_wChargeCycles = 0;
			m_wRatedCapacity = 0;
			// The date fields are set one by one on the struct field in place, so the existing
			// MfgDate value is reset.
			m_clsBatteryMfgDate.m_Day = 0;
			m_clsBatteryMfgDate.m_Month = 0;
			m_clsBatteryMfgDate.m_Year = 0;
			m_byStateOfHealth = 0;
			ResCoordMarshal.GetSmartBatteryStatus (
				ref m_sBatterySerialNumber, 
				ref m_sBatteryPartNumber, 
				ref m_wChargeCycles, 
				ref m_wRatedCapacity, 
				ref m_clsBatteryMfgDate,
				ref m_byStateOfHealth);
		}
	}

	public class TriggerDevice : Symbol.Generic.Device
	{
		#region private members

		private TriggerID				m_ID;
		private TriggerState[]	m_clsAvailableStages;
		static private TriggerDevice[]	m_clsAvailableDevices = null;
		
		#endregion private members

		public TriggerDevice (TriggerID id, TriggerState[] stages) : base (id.ToString(),
			id.ToString ())
		{
			m_ID = id;
			m_clsAvailableStages = stages;
		}

		public TriggerDevice (TriggerID id, ArrayList stages) :	base (id.ToString(),
			id.ToString ())
		{
			m_ID = id;
			m_clsAvailableStages = new TriggerState[stages.Count];
			stages.CopyTo (m_clsAvailableStages);			
		}

		public TriggerID ID
		{
			get {return m_ID;}
		}

		public TriggerState[] AvailableStages
		{
			get {return m_clsAvailableStages;}
		}

		static public TriggerDevice[] AvailableTriggers
		{
			get
			{
				// The list is built once and cached for the process, so changes to the registry or
				// the driver later on are not seen.
				if (m_clsAvailableDevices == null)
				{
					EnumerateDevices ();
				}
				return m_clsAvailableDevices;
			}
		}

		static private TriggerDevice GetDeviceFromMask(TriggerID id, uint mask)
		{
			// Keeps only the bits belonging to this trigger. A set bit in the low byte means stage
			// 1 is available, and one in the next byte means stage 2. For example, a masked value
			// of 0x0101 gives both stages.
			mask &= (uint)id;
			ArrayList stages;
			if(mask != 0)
			{
				stages = new ArrayList ();
				if((mask&0xFF) != 0)
					stages.Add(TriggerState.STAGE1);
				if((mask&0xFF00) != 0)
					stages.Add(TriggerState.STAGE2);

				return new TriggerDevice (id, stages);
			}
            // A trigger with no bits in the mask is left out of the list rather than listed with
            // no stages.
            return null;
		}
		
		static private void EnumerateDevices()
		{
			uint mask = 0;
			TriggerDevice device;
			ArrayList devices;

			// Get configuration from RCM.
			if(!GetTriggerFromReg(ref mask))
			{
				try
				{
					// If GetConfigurationData throws, CloseRCMDriver is skipped and the driver
					// stays open.
					ResCoordMarshal.OpenRCMDriver();
					mask = ResCoordMarshal.GetConfigurationData(5);
					ResCoordMarshal.CloseRCMDriver();
				}
				catch
				{
					mask = 256;
				}
			}

			devices = new ArrayList ();
			
			// If ARSQ1 is there try to add it.
			device = GetDeviceFromMask(TriggerID.TRIGGER1, mask);
			if(device != null)
				devices.Add(device);

			// If ARSQ2 is there try to add it.
			device = GetDeviceFromMask(TriggerID.TRIGGER2, mask);
			if(device != null)
				devices.Add(device);

			device = GetDeviceFromMask(TriggerID.TRIGGER3, mask);
			if(device != null)
				devices.Add(device);

			device = GetDeviceFromMask(TriggerID.TRIGGER4 , mask);
			if(device != null)
				devices.Add(device);

			device = GetDeviceFromMask(TriggerID.TRIGGER5, mask);
			if(device != null)
				devices.Add(device);

			device = GetDeviceFromMask(TriggerID.TRIGGER6, mask);
			if(device != null)
				devices.Add(device);
			
			device = GetDeviceFromMask( TriggerID.TRIGGER7, mask);
			if(device != null)
				devices.Add(device);
			
			device = GetDeviceFromMask( TriggerID.EXTERNAL_TRIGGER, mask);
			if(device != null)
				devices.Add(device);

			// Order follows the calls above: TRIGGER1 to TRIGGER7, then EXTERNAL_TRIGGER. Absent
			// triggers are skipped, so an index does not equal a trigger number.
			m_clsAvailableDevices = new TriggerDevice[devices.Count];
			devices.CopyTo(m_clsAvailableDevices);
		}

		static internal bool GetTriggerFromReg (ref uint dwTrigger)
		{
			int rc;
			string sKey;
			IntPtr hkey;
			int dw;
			// Cleared first so the caller sees 0 whenever false is returned.
			dwTrigger = (uint)0;

			// 0x80000002 is the predefined HKEY_LOCAL_MACHINE handle.
			rc = Win32.W32RegOpenKey (new IntPtr (unchecked ((int) 0x80000002)), 
				"\\Software\\Symbol\\ResourceCoordinator\\Settings",
				0, 0, out hkey); 
			if (rc != 0)
			{
				return false;
			}

			sKey = "Trigger";
			rc = Win32.W32RegQueryDword (hkey, sKey, out dw);
			Win32.W32RegCloseKey (hkey);
			if (rc != 0)
			{
				return false;
			}
			dwTrigger = (uint)dw;
			return true;
		}

	}
}
