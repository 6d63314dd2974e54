using System;
using System.IO;

namespace Symbol.Audio
{
	/// <summary>
	/// Enumeration to represent names of devices supported by this assembly
	/// </summary>
	public enum AudioType
	{
		StandardAudio,
		SimulatedAudio
	}

	/// Details of the actual device
	public class Device:Symbol.Generic.Device
	{
		#region "        Class Definition        "
		/// <summary>
		/// Same relative path as SimulatedAudio uses; the Simulation flag lives under this key.
		/// </summary>
		const string m_sKeyPath ="\\SOFTWARE\\Symbol\\Audio\\Settings"; //Key path
		/// <summary>
		/// Shared instances; controllers and Version compare against these by reference, so they
		/// must never be replaced.
		/// </summary>
		internal static Device StandardAudio	= new Device("AUDIOAPI32","StandardAudio", AudioType.StandardAudio);
		internal static Device SimulatedAudio = new Device("SIMULATE", "SimulatedAudio", AudioType.SimulatedAudio);
		static Device[] m_AvailableDevices;
		AudioType m_AudioType; //Enumerator type

		public Device(string DeviceName, string FriendlyName, AudioType AudioType):base(DeviceName, FriendlyName)
		{
			m_AudioType = AudioType; //Assign Name
		}

		/// <summary>
		/// Represents name of the physical device
		/// </summary>
		public AudioType AudioType
		{
			get {return m_AudioType;}
		}

		/// <summary>
		/// Array of listed configured devices
		/// </summary>
		public static Device[] AvailableDevices
		{
			get
			{
				//Checks the array for null if null the enumerates the device
				if(m_AvailableDevices == null)
				{
					// Enumerated once and cached; if the result was null (error flag),
					// enumeration runs again on the next access.
					EnumerateDevices();
				}

				return m_AvailableDevices;
			}
		}
		#endregion

		#region "        Local Functions        "
		/// <summary>
		/// Checks registry for device information 
		/// </summary>
		/// <returns>The simulation flag read from the registry</returns>
		private static Win32.SimulationFlagType GetSimulationFlagFromRegistry()
		{				
			// Open the registry            
			IntPtr pdwKey;
			// Receives the disposition from the create call: new key or existing key.
			int iLength = 0;
			int iRtn = Win32.W32RegCreateKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE),
				m_sKeyPath,0,null,0,0,null,out pdwKey,ref iLength);

			if( iRtn != 0 )
			{
				// Registry failure leaves AvailableDevices null instead of throwing.
				return Win32.SimulationFlagType.error;
			}

			//If the iLength is REG_CREATED_NEW_KEY(1) then setting the default and Returning AUTO
			if(iLength==(int)Win32.RegDispositionType.REG_CREATED_NEW_KEY)
			{
				//Forming the Key and the DefaultSetting
				string sKe = "Simulation";
				// A freshly created key defaults to Auto, which picks the device by whether the
				// driver DLL exists.
				string sVal = "Auto";

				//Writing to the registry
				iRtn = Win32.W32RegSetString(pdwKey,sKe,sVal);
				if(iRtn != 0)
				{
					// Return without closing the key on this path.
					return Win32.SimulationFlagType.error;
				}
				Win32.W32RegCloseKey(pdwKey);
				return Win32.SimulationFlagType.Auto;
			}
			else if(iLength == (int)Win32.RegDispositionType.REG_OPENED_EXISTING_KEY)
			{
				// Handle is closed first; GetSimulationFlag reads by path, not by this handle.
				Win32.W32RegCloseKey(pdwKey);
				//Returns the flag stored in the registry
				return Win32.GetSimulationFlag(m_sKeyPath);
			}
			//If Invalid then returning invalid
			return Win32.SimulationFlagType.error;
		}	

		/// <summary>
		/// Checks for the Dll whether exist or not
		/// </summary>
		/// <returns>Returns true if exists else false</returns>
		private static bool GetAudioDllStatus()
		{	
			//Forming the dll to be checked
			string sDiskPath = @"\Windows\" + "AudioAPI32.dll";
			// Only the \Windows directory is checked for the DLL.
			FileInfo fi = new FileInfo(sDiskPath);

			//If exist then return true;
			if(fi.Exists)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Enumerates the Devices
		/// </summary>
		private static void EnumerateDevices()
		{
			//Getting Status from Registry
			Win32.SimulationFlagType eFlag = GetSimulationFlagFromRegistry();

			switch(eFlag)
			{
					//If set to always
				case Win32.SimulationFlagType.Always:
					// Always offers both devices and the caller chooses.
					Device[] _Device = new Device[2];
					_Device[0] = Device.StandardAudio;
					_Device[1] = Device.SimulatedAudio;
					m_AvailableDevices = _Device;
					break;

					//If set to auto mode
				case Win32.SimulationFlagType.Auto:
					// Auto mode offers exactly one device: the real driver if its DLL exists,
					// otherwise the simulation.
					if(GetAudioDllStatus())
					{
						Device[] _AutoDevice =  new Device[1];
						_AutoDevice[0] = Device.StandardAudio;
						m_AvailableDevices = _AutoDevice;
					}
					else
					{
						Device[] _AutoDevice =  new Device[1];
						_AutoDevice[0] = Device.SimulatedAudio;
						m_AvailableDevices = _AutoDevice;
					}
					break;

					//If set to the ACTUAL device
				case Win32.SimulationFlagType.Never:
					Device[] _ActManual = new Device[1];
					_ActManual[0] = Device.StandardAudio;
					m_AvailableDevices = _ActManual;
					break;
					//If the registry reading failed due to some reason
				case Win32.SimulationFlagType.error:
					// Flag values with no case here also leave the array null.
					m_AvailableDevices = null;
					break;

			}//Swith ends
		}
		#endregion
		
	}
}
