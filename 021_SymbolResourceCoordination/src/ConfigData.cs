namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Summary description for ConfigData.
	/// </summary>
	public class ConfigData
	{

		/// <summary>
		/// Each field holds the raw value read for one configuration index. A read that throws
		/// leaves -1, except trigger, which falls back to 0x100.
		/// </summary>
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
		/// <summary>
		/// specifies flash size, in bytes
		/// </summary>
		private int flashsize;
		/// <summary>
		/// specifies ram size, in bytes
		/// </summary>
		private int ramsize;

		/// <summary>
		/// specifies GPS feature set
		/// </summary>
		private int gps;


        /// <summary>
        ///  Constructor to open the resource coordinator and read configuration/boot-up 
        ///	data. 
        /// </summary>
		public ConfigData()
		{
			//open the coord driver
			ResCoordMarshal.OpenRCMDriver();

			//get resource coordination data
			try{scanner = (int)ResCoordMarshal.GetConfigurationData(0);} catch { scanner = -1; }
			// The literal indices here equal the ConfigType values (SCANNER = 0 through DSP = 10).
			// Each read is wrapped separately, so one failure sets only its own field to -1 and
			// the remaining reads still run.
			try{display = (int)ResCoordMarshal.GetConfigurationData(1);} catch { display = -1; }
			try{keyboard = (int)ResCoordMarshal.GetConfigurationData(2);} catch { keyboard = -1; }
			try{uart = (int)ResCoordMarshal.GetConfigurationData(3);} catch { uart = -1; }
			try{terminal = (int)ResCoordMarshal.GetConfigurationData(4);} catch { terminal = -1; }
			//check trigger from registry first
			if( !TriggerDevice.GetTriggerFromReg(ref trigger) )
			    try{trigger = ResCoordMarshal.GetConfigurationData(5);} catch { trigger = 0x100; }
			try{audio = (int)ResCoordMarshal.GetConfigurationData(6);} catch { audio = -1; }
			try{touch = (int)ResCoordMarshal.GetConfigurationData(7);} catch { touch = -1; }
			try{bluetooth = (int)ResCoordMarshal.GetConfigurationData(8);} catch { bluetooth = -1; }
			try{usb = (int)ResCoordMarshal.GetConfigurationData(9);} catch { usb = -1; }
			try{dsp = (int)ResCoordMarshal.GetConfigurationData(10);} catch { dsp = -1; }
			// WLAN and S24 share index 11, so this one read feeds both properties.
			try{wlan = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.WLAN);} catch { wlan = -1; }
			// This reads ConfigType.CAMERA (12). Both the CCD and CAMERA properties return this
			// value.
			try{camera = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.CAMERA);} catch { camera = -1; }
			try{wan = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.WAN);} catch { wan = -1; }
			// The unchecked cast turns sizes of 2^31 bytes or more negative, e.g. 0x80000000
			// becomes -2147483648. Only -1 marks a failed read.
			try{flashsize = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.FLASHSIZE);} catch { flashsize = -1; }
			try{ramsize = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.RAMSIZE);} catch { ramsize = -1; }
			try { gps = (int)ResCoordMarshal.GetConfigurationData((int)ConfigType.GPS); } catch { gps = -1; }

			//close the coord driver
			ResCoordMarshal.CloseRCMDriver();
		}

		/// <summary>
		/// Scanner configuration
		/// </summary>
		public int SCANNER
		{
			get { return scanner; }
		}

		/// <summary>
		/// Display configuration
		/// </summary>
		public int DISPLAY
		{
			get { return display; }
		}

		/// <summary>
		/// Keyboard configuration
		/// </summary>
		public int KEYBOARD
		{
			get { return keyboard; }
		}

		/// <summary>
		/// UART configuration
		/// </summary>
		public int UART
		{
			get { return uart; }
		}

		/// <summary>
		/// Terminal type configuration
		/// </summary>
		public int TERMINAL
		{
			get { return terminal; }
		}


		/// <summary>
		/// Trigger configuration
		/// </summary>
		public int TRIGGER
		{
			// This is either the registry value or the driver value, or 0x100 when both fail. The
			// uint is reinterpreted as int.
			get { return (int)trigger; }
		}

		/// <summary>
		/// Audio configuration
		/// </summary>
		public int AUDIO
		{
			get { return audio; }
		}

		/// <summary>
		/// Touch Screen configuration
		/// </summary>
		public int TOUCH
		{
			get { return touch; }
		}

		/// <summary>
		/// Bluetooth configuration
		/// </summary>
		public int BLUETOOTH 
		{
			get { return bluetooth; }
		}

		/// <summary>
		/// USB configuration
		/// </summary>
		public int USB
		{
            get { return usb; }
		}

		/// <summary>
		/// DSP configuration
		/// </summary>
		public int DSP
		{
            get { return dsp; }
		}

		/// <summary>
		/// S24 configuration
		/// </summary>
		public int S24
		{
			// S24 and WLAN return the same field.
			get { return wlan; }
		}

		/// <summary>
		/// WLAN configuration
		/// </summary>
		public int WLAN
		{
			get { return wlan; }
		}

		/// <summary>
		/// CCD configuration
		/// </summary>
		public int CCD
		{
            get { return camera; }
		}

		/// <summary>
		/// CAMERA configuration
		/// </summary>
		public int CAMERA
		{
            get { return camera; }
		}

		/// <summary>
		/// WAN configuration
		/// </summary>
		public int WAN
		{
			get { return wan; }
		}

		/// <summary>
		/// Return flash size, in uint bytes.
		/// </summary>
		public int FLASHSIZE
		{
			get { return flashsize; }
		}

		/// <summary>
		/// Return ram size, in uint bytes.
		/// </summary>
		public int RAMSIZE
		{
			get { return ramsize; }
		}

		/// <summary>
		/// Return GPS feature set.
		/// </summary>
		public int GPS
		{
			get { return gps; }
		}

        /// <summary>
        /// Return specified config data
        /// </summary>
        public int GetConfigData(int cfgtype)
        {
            //open the coord driver
            ResCoordMarshal.OpenRCMDriver();

            // Unlike the constructor, a failing read is not caught here. The exception reaches the
            // caller without the -1 fallback.
            int config = (int)ResCoordMarshal.GetConfigurationData(cfgtype);

            //close the coord driver
            ResCoordMarshal.CloseRCMDriver();
            return config;
        }
	}
}
