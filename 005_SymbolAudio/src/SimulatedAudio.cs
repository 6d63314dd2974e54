using System;
using System.IO;
using Symbol.Exceptions;


namespace Symbol.Audio
{
	/// <summary>
	/// This class provides management of simulated volume for the beeper and enables the retrieval of device status. 
	/// The structure of <c>SimulatedAudio</c> presents the events in a serialized fashion.
	/// </summary>
	public class SimulatedAudio: Controller
	{
		#region "        Internal Class Definitions        "
		/// <summary>
		/// Relative to HKEY_LOCAL_MACHINE; must match the path Device uses, because Device creates
		/// this key before a SimulatedAudio can open it.
		/// </summary>
		const string m_sKeyPath ="\\SOFTWARE\\Symbol\\Audio\\Settings"; //Key name

		/// <summary>
		/// Parameterized Constructor Use to create sound channel
		/// </summary>
		/// <param name="Device">Device from Device.AvailableDevices</param>
		/// <remarks>
		/// Validates device if device is FISIBLE and Retrieves volume levels
		/// Throws an exception if the device is not SimulatedAudio.
		/// Use Device.AvailableDevices to verify the available devices.
		/// </remarks>
		public SimulatedAudio(Device Device):base(Device)
		{
			//Making sure that simulated API is requested
			if((object)Device != (object)Device.SimulatedAudio)
			{
				// Reference check, so a new Device built with the same names is still rejected;
				// only the shared static instance passes.
				throw new InvalidDataTypeException("SimulatedAudio required");
			}
			//Setting to the default values
			DefaultSetting(m_sKeyPath);
			// DefaultSetting runs first so missing registry values are seeded before anything
			// reads them.
			m_Version = new Version(Device);
			StartEventThread();
		}

		/// <summary>
		/// This is a blocking call, the method will block for the specified timeout.
		/// </summary>
		/// <returns>
		/// Status of current state of the AUDIO.
		/// </returns>
		public override AudioStatus GetNextStatus()
		{
			// Any failure, including an invalid cast or an empty queue error, is turned into a
			// null return, so callers must check for null.
			try
			{
				return (AudioStatus)m_clsStatusMW.GetNextObject();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// To obtain the total number of beeper volume intervals that have been configured for this device.
		/// </summary>
		public override int BeeperVolumeLevels
		{
			get
			{
				int iValue;
				//Reading from Registry
				m_BeeperVolumeLevels = GetRegistryValue(m_sKeyPath,"BeeperVolumeLevels",out iValue);
				return m_BeeperVolumeLevels;
			}
		}

		/// <summary>
		/// Use to set and retrieve the volume control level of the device beeper. 
		/// </summary>
		public override int BeeperVolume
		{
			get
			{
				int iValue;
				//Reading from Register
				m_BeeperVolume = GetRegistryValue(m_sKeyPath,"BeeperVolume",out iValue);
				return m_BeeperVolume;
			}
			set
			{
				// Only negatives are rejected here; unlike StandardAudio, no upper bound against
				// BeeperVolumeLevels is checked.
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				
					SetRegistryValue(m_sKeyPath,"BeeperVolume", value);
					// Cached field is updated only after the registry write succeeds, because
					// SetRegistryValue throws on failure.
					m_BeeperVolume = value;
		}
		}

		/// <summary>
		/// Use to set and retrieve the current ear save delay.
		/// </summary>
		public override int EarSaveDelay
		{
			get
			{
				int iValue;
				//Reading from Registry
				m_EarSaveDelay = GetRegistryValue(m_sKeyPath,"EarSaveDelay",out iValue);
				return m_EarSaveDelay;
			}
			set
			{
				if(value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}
				
					//Writing to Registry
					SetRegistryValue(m_sKeyPath,"EarSaveDelay", value);
					// Cached field is updated only after the registry write succeeds.
					m_EarSaveDelay = value;
		}
		}

		/// <summary>
		/// To obtain the current version information.
		/// </summary>
		public override Symbol.Audio.Version Version
		{
			get
			{
				//returning Version
				return m_Version;
			}
		}
		#endregion
		
		#region	"        Local Functions        "
		
		/// <summary>
		/// Checks for the default setting of the device if SIMULATE
		/// </summary>
		/// <param name="KeyName">Key Path</param>
		/// <returns> Returns true if found the registry value </returns>
		bool DefaultSetting(string KeyName)
		{
			// Open the registry
			IntPtr pdwKey = IntPtr.Zero;
			// The key must already exist; it is opened, not created, so a missing key throws
			// rather than being created here.
			int iRtn  = Win32.W32RegOpenKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE),KeyName,0,0,out pdwKey);
			if( iRtn != 0)
			{
				throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code "+Win32.W32GetLastError(),Results.E_DEVICE_NOTFOUND);
			}

			//Read the Ear Save Delay
			int iValue;
			iRtn = Win32.W32RegQueryDword(pdwKey,"EarSaveDelay",out iValue);
			if(iRtn != 0)
			{
				// Missing value is seeded with default 800 and written back so later reads through
				// GetRegistryValue succeed.
				m_EarSaveDelay = 800;
				Win32.W32RegSetDWORD(pdwKey,"EarSaveDelay",m_EarSaveDelay); 
			}
			else
			{
				m_EarSaveDelay = iValue;
			}

			//Read the Beeper Volume Levels
			iRtn = Win32.W32RegQueryDword(pdwKey,"BeeperVolumeLevels",out iValue);
			if(iRtn != 0)
			{
				// Default of 5 levels is seeded when absent.
				m_BeeperVolumeLevels = 5;
				Win32.W32RegSetDWORD(pdwKey,"BeeperVolumeLevels",m_BeeperVolumeLevels); 
			}
			else
			{
				m_BeeperVolumeLevels = iValue;
			}
			
			//Read the Beeper Volume
			iRtn = Win32.W32RegQueryDword(pdwKey,"BeeperVolume",out iValue);
			if( iRtn != 0)
			{
				// Default volume 3 is seeded when absent; with 5 levels that sits within 0..4.
				m_BeeperVolume = 3;
				Win32.W32RegSetDWORD(pdwKey,"BeeperVolume", m_BeeperVolume); 
			}
			else
			{
				m_BeeperVolume = iValue;
			}

			// Key is closed only on the success path; the early throw happens before the key is
			// open.
			Win32.W32RegCloseKey(pdwKey);
			return true;
		}
		/// <summary>
		/// Get Registry VAlue
		/// </summary>
		/// <param name="KeyName">Key Name needs to be read</param>
		/// <param name="sValueName">Name of the value to read</param>
		/// <param name="nValue">It returns the read value</param>
		/// <returns></returns>
		private int GetRegistryValue(string KeyName,string sValueName, out int nValue)
		{
			// Open the registry
			IntPtr pdwKey = IntPtr.Zero;
			// Opens and closes the key on every call rather than holding a handle.
			int iRtn  = Win32.W32RegOpenKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE),KeyName,0,0,out pdwKey);
			if( iRtn != 0)
			{
				throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code "+Win32.W32GetLastError(),Results.E_DEVICE_NOTFOUND);
			}

			//Read the value
			iRtn = Win32.W32RegQueryDword(pdwKey,sValueName,out nValue);
			// A missing value throws instead of falling back to a default; only DefaultSetting
			// seeds defaults.
			if(iRtn != 0)
			{
				throw new OperationFailureException("Couldn't find the "+sValueName+" and its Setting,Error Code "+Win32.W32GetLastError(),Results.E_DEVICE_NOTFOUND); 
			}
			
			Win32.W32RegCloseKey(pdwKey);
			// The same value is returned and also passed through the out parameter.
			return nValue;
		}
		/// <summary>
		/// Set Registry Values
		/// </summary>
		/// <param name="KeyName">Key Name will be set</param>
		/// <param name="sValueName">Name of the value to write</param>
		/// <param name="nValue">New value</param>
		/// <returns></returns>
		private int SetRegistryValue(string KeyName,string sValueName, int nValue)
		{
			// Open the registry
			IntPtr pdwKey = IntPtr.Zero;
			int iRtn  = Win32.W32RegOpenKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE),KeyName,0,0,out pdwKey);

			if( iRtn != 0)
			{
				throw new OperationFailureException("Couldn't find the Simulation Flag and its Setting,Error Code "+Win32.W32GetLastError(),Results.E_DEVICE_NOTFOUND);
			}

			//Write the value
			iRtn = Win32.W32RegSetDWORD(pdwKey,sValueName, nValue);
			if(iRtn != 0)
			{
				// Write failures reuse the "Couldn't find" message text.
				throw new OperationFailureException("Couldn't find the "+sValueName+" and its Setting,Error Code "+Win32.W32GetLastError(),Results.E_DEVICE_NOTFOUND); 
			}

			Win32.W32RegCloseKey(pdwKey);
			return 0;
		}
		#endregion
	}
}
