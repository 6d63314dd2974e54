using System;

namespace Symbol.Display
{
	public class Device : Symbol.Generic.Device
	{
        const string m_sKeyPath = @"\SOFTWARE\Symbol\Display\Settings";

		/// <summary>
		/// Shared instances; the display classes compare against these by reference, so a new
		/// Device with the same names is rejected.
		/// </summary>
		internal static Device StandardDisplay = new Device("DISPAPI32", "StandardDisplay",DisplayType.StandardDisplay);
		internal static Device SimulatedDisplay = new Device("SIMULATE", "SimulatedDisplay",DisplayType.SimulatedDisplay);
		private static Device[] m_AvailableDevices;
		public static Device[] AvailableDevices
		{
			// The list is cached only when it is not null; an error flag leaves it null and
			// triggers enumeration again on the next read.
			get {  if(null==m_AvailableDevices)
					   EnumerateDevices();
					return((Device[])m_AvailableDevices); }
		}

		private DisplayType m_DisplayType;
		public DisplayType DisplayType {get{return(m_DisplayType);}}

		public Device(string DeviceName, string FriendlyName, DisplayType DisplayType) : base(DeviceName, FriendlyName)
		{
			m_DisplayType = DisplayType;
		}

        /// <summary>
        /// Creates the settings key if it is missing and, in that case, writes Simulation=Auto, so
        /// a first run behaves as Auto.
        /// </summary>
        private static Symbol.Win32.SimulationFlagType GetSimulationFlagFromRegistry() 
        { 
            IntPtr hSettingKey; 
            int lRetVal, lDisposition = 0; 

            // Open the Simulation Settings registry key. 
            lRetVal = Win32.W32RegCreateKey 
                ( 
                    (IntPtr)(int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE, 
                    m_sKeyPath, 
                    0, null, 
                    0, 0, null, 
                    out hSettingKey, 
                    ref lDisposition 
                 ); 
            // if success 
            if (lRetVal == Win32.ERROR_SUCCESS) 
            { 
                // if no Flag present 
                if (lDisposition == (int)Win32.RegDispositionType.REG_CREATED_NEW_KEY) 
                { 
                    string KeyName = "Simulation"; 
                    string ValueName = "Auto"; 
                    lRetVal = Win32.W32RegSetString(hSettingKey, KeyName, ValueName); 
                // On this early return the key handle is left open.
                if (lRetVal != Win32.ERROR_SUCCESS) 
                    return Win32.SimulationFlagType.error; 

                    Win32.W32RegCloseKey(hSettingKey); 
                    return Win32.SimulationFlagType.Auto; 
                } 
                else 
                { 
                    // Any other disposition value is treated as Unknown.
                    if (lDisposition == (int)Win32.RegDispositionType.REG_OPENED_EXISTING_KEY) 
                    { 
                        Win32.W32RegCloseKey(hSettingKey); 
                        return Win32.GetSimulationFlag(m_sKeyPath); 
                    } 
                    return Win32.SimulationFlagType.error; 
                     
                } 
            } 
            // problem opening the key, return Unknown status 
            else 
            { 
                return Win32.SimulationFlagType.error; 
            } 
        }

		private static bool GetDisplayDllStatus()
		{
            // The presence of the driver DLL alone decides Auto mode; it is not loaded here.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(@"\Windows\DispAPI32.dll"); 

            if (fileInfo.Exists)
            {
                return true;
            }
            else
                return false;
        }

		/// <summary>
		/// Always lists both displays, Never lists only the standard one, Auto picks one based
		/// on whether the DLL exists, and error leaves the list null. A flag value not handled
		/// here also leaves it null.
		/// </summary>
		private static void EnumerateDevices()
		{
            switch (GetSimulationFlagFromRegistry())
            {
                case Win32.SimulationFlagType.Always: 
                    m_AvailableDevices = new Device[]{StandardDisplay,SimulatedDisplay}; 
                    return;
                case Win32.SimulationFlagType.error: 
                    m_AvailableDevices = null; 
                    return; 
                case Win32.SimulationFlagType.Auto: 
                     

                    if (GetDisplayDllStatus()) 
                        m_AvailableDevices = new Device[] { StandardDisplay }; 
                    else 
                        m_AvailableDevices = new Device[] { SimulatedDisplay }; 
                    return; 
                case Win32.SimulationFlagType.Never: 
                    m_AvailableDevices = new Device[] { StandardDisplay }; 
                    return; 
            } 
        } 
    }
}
