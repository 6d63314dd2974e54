/*
 * Emulates the display controller with DWORD values under the Settings key in HKEY_LOCAL_MACHINE
 * instead of the native API. The constructor fills any missing values with defaults and caches
 * them before starting the base polling thread, so existing settings are not reported as changes.
 * Each property getter reopens the key, reads one value, updates the cached field and returns it.
 * Setters write the value first and cache it only after the write succeeds. Because the polling
 * thread reads these getters, changes other code makes to the registry values are also reported.
 */
using System;
using Symbol.Marshaller;
using Symbol.Exceptions;

namespace Symbol.Display
{
	//SimulatedDisplay
	public class SimulatedDisplay : Controller
	{
        /// <summary>
        /// The same path Device uses for the simulation flag, so the settings live beside the
        /// "Simulation" value.
        /// </summary>
        const string m_sKeyPath = @"\SOFTWARE\Symbol\Display\Settings";
		//Constructor////////////////////
		public SimulatedDisplay(Device Device) : base(Device)
		{
			//confirm the right device is provided////
			if(Device!=Symbol.Display.Device.SimulatedDisplay)
			{
				// Reference comparison: only the shared Device.SimulatedDisplay instance is
				// accepted, not a new Device with the same names.
				throw new Symbol.Exceptions.InvalidDataTypeException("SimulatedDisplay required");
			}
 
			// Must run before StartEventThread, since the thread takes its baselines from the
			// fields filled here.
			DefaultSetting(m_sKeyPath); 

			m_Version = new Version(Device);
			StartEventThread();
		}


		public override DisplayStatus GetNextStatus()
		{ 
            try { return (DisplayStatus)m_clsStatusMW.GetNextObject(); }
            catch { return null; }
		}

        

		public override Int32 BacklightIntensityLevels
		{
			get{
				int dwValueType; 
				// Throws OperationFailureException if the key or value cannot be read; the out
				// value equals the return value and is ignored.
				m_BacklightIntensityLevels = GetRegistryValue(m_sKeyPath,"BacklightIntensityLevels", out dwValueType); 
				return(m_BacklightIntensityLevels);
			}
		}


 
		public override Int32 BacklightIntensityLevel
		{
			get{
				int dwValueType; 
				m_BacklightIntensityLevel = GetRegistryValue(m_sKeyPath,"BacklightIntensityLevel", out dwValueType); 
				return(m_BacklightIntensityLevel);

			}
			set
			{
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

				// Only negative values are rejected. The registry is written before the cache, so
				// a failed write throws and leaves the cached value unchanged.
				SetRegistryValue(m_sKeyPath, "BacklightIntensityLevel", value); 
				m_BacklightIntensityLevel = (value);
			}
		}


		public override BacklightState BacklightState
		{
			get{
				int dwValueType; 

				// The state is taken from the out parameter, which holds the same DWORD the call
				// returns; 0 means OFF and any other value means ON.
				GetRegistryValue(m_sKeyPath,"BacklightState", out dwValueType); 
				if(dwValueType==0)
					m_BacklightState = BacklightState.OFF;
				else
					m_BacklightState = BacklightState.ON;
				return(m_BacklightState);
			}
			set
			{
				// Stored as the enum's integer, 0 for OFF and 1 for ON, matching how the getter
				// reads it.
				SetRegistryValue(m_sKeyPath, "BacklightState", (int)value); 
				m_BacklightState = value;
			}
		}

		public override Int32 ContrastLevels
		{
			get{
				int dwValueType; 
				m_ContrastLevels = GetRegistryValue(m_sKeyPath,"ContrastLevels", out dwValueType); 
				return(m_ContrastLevels);
			}
		}


		public override Int32 ContrastLevel
		{
			get{
				int dwValueType; 
				m_ContrastLevel = GetRegistryValue(m_sKeyPath,"ContrastLevel", out dwValueType); 
				return(m_ContrastLevel);

			}
			set
			{
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
				SetRegistryValue(m_sKeyPath, "ContrastLevel", value); 
				m_ContrastLevel = (value);

			}
		}

 
		//version////// 
		public override Version Version
		{
			get{return(m_Version);}
		}


		/// <summary>
		/// Requires the key to exist already and throws otherwise. Each of the five values is
		/// queried in turn. A missing value gets a default that is written back and cached: 8
		/// contrast levels, 5 intensity levels, contrast 5, intensity 4 and backlight OFF. A value
		/// that is present is cached as found. Returns true whenever it does not throw.
		/// </summary>
		private bool DefaultSetting(string KeyName) 
        { 
            
            IntPtr hSettingKey = Symbol.Marshaller.SymbolMarshal.NULL; 
            int ret = Win32.W32RegOpenKey((IntPtr)(int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE, KeyName, 0, 0, out hSettingKey); 
            if (Win32.ERROR_SUCCESS != ret) 
                throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code " + Win32.W32GetLastError(), Results.E_GEN_TRYAGAIN); 

            int tempValue; 
            ret = Win32.W32RegQueryDword(hSettingKey, "ContrastLevels", out tempValue); 
            if (Win32.ERROR_SUCCESS != ret)
            { 
                m_ContrastLevels = 8; 
                Win32.W32RegSetDWORD(hSettingKey, "ContrastLevels", m_ContrastLevels); 
            } 
            else 
                m_ContrastLevels = tempValue; 

            ret = Win32.W32RegQueryDword(hSettingKey, "BacklightIntensityLevels", out tempValue); 
            if (Win32.ERROR_SUCCESS != ret) 
            { 
                m_BacklightIntensityLevels = 5; 
                Win32.W32RegSetDWORD(hSettingKey, "BacklightIntensityLevels", m_BacklightIntensityLevels); 
            } 
            else 
                m_BacklightIntensityLevels = tempValue; 

            ret = Win32.W32RegQueryDword(hSettingKey, "ContrastLevel", out tempValue); 
            if (Win32.ERROR_SUCCESS != ret) 
            { 
                m_ContrastLevel = 5; 
                Win32.W32RegSetDWORD(hSettingKey, "ContrastLevel", m_ContrastLevel); 
            } 
            else 
                m_ContrastLevel = tempValue; 

            ret = Win32.W32RegQueryDword(hSettingKey, "BacklightIntensityLevel", out tempValue); 
            if (Win32.ERROR_SUCCESS != ret) 
            { 
                m_BacklightIntensityLevel = 4; 
                Win32.W32RegSetDWORD(hSettingKey, "BacklightIntensityLevel", m_BacklightIntensityLevel); 
            } 
            else 
                m_BacklightIntensityLevel = tempValue; 

            // Any stored nonzero value is treated as ON.
            ret = Win32.W32RegQueryDword(hSettingKey, "BackLightState", out tempValue); 
            if (Win32.ERROR_SUCCESS != ret) 
            { 
                m_BacklightState = BacklightState.OFF; 
                Win32.W32RegSetDWORD(hSettingKey, "BackLightState", (int)m_BacklightState); 
            } 

            else if (tempValue == 0) 
                m_BacklightState = BacklightState.OFF; 
            else 
                m_BacklightState = BacklightState.ON; 
             
            Win32.W32RegCloseKey(hSettingKey); 
            return true; 
        }


		/// <summary>
		/// Opens the key, queries one DWORD into nValue and returns the same number. A failure to
		/// open or query throws OperationFailureException with the last Win32 error in its message.
		/// </summary>
		private int GetRegistryValue(string KeyName, string sValueName, out int nValue) 
        { 

            IntPtr hSettingKey = Symbol.Marshaller.SymbolMarshal.NULL; 
            
            int ret = Win32.W32RegOpenKey((IntPtr)(int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE, KeyName, 0, 0, out hSettingKey); 
            if (Win32.ERROR_SUCCESS != ret) 
                throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code "+ Win32.W32GetLastError(), Results.E_GEN_TRYAGAIN ); 

            ret = Win32.W32RegQueryDword(hSettingKey, sValueName, out nValue); 
            if (Win32.ERROR_SUCCESS != ret)
                throw new OperationFailureException("Couldn't find the "+sValueName+" and its Setting,Error Code "+ Win32.W32GetLastError(), Results.E_GEN_TRYAGAIN); 



            Win32.W32RegCloseKey(hSettingKey); 
            return nValue;

 

        } 

 

		/// <summary>
		/// Opens the key and writes one DWORD; returns 0 on success and throws
		/// OperationFailureException if opening or writing fails.
		/// </summary>
		private int SetRegistryValue(string KeyName, string sValueName, int nValue) 
        { 

            IntPtr hSettingKey = Symbol.Marshaller.SymbolMarshal.NULL; 
            
            int ret = Win32.W32RegOpenKey((IntPtr)(int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE, KeyName, 0, 0, out hSettingKey); 
            if (Win32.ERROR_SUCCESS != ret) 
                throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code "+ Win32.W32GetLastError(), Results.E_GEN_TRYAGAIN ); 

            ret = Win32.W32RegSetDWORD(hSettingKey, sValueName, nValue); 
            if (Win32.ERROR_SUCCESS != ret)
                throw new OperationFailureException("Couldn't find the "+sValueName+" and its Setting,Error Code "+ Win32.W32GetLastError(), Results.E_GEN_TRYAGAIN); 

            Win32.W32RegCloseKey(hSettingKey); 
            return 0;

 

        } 


	}
}
