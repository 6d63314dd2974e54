using System;
using System.Reflection;
using Microsoft.Win32;

namespace Symbol.Audio
{
	/// <summary>
	/// This class enables you to retrieve Version Information pertaining to the <c>Symbol.Audio</c> namespace.
	/// This must be constructed using one of the following devices - 
	/// <c>Device.StandardAudio</c>, <c>Device.SimulatedAudio</c>
	/// </summary>
	public class Version
	{
		#region "        Base Class Definitions        "
		private string m_sNotifyAPIVersion; //Stores notify version
		private string m_sCAPIVersion; //Stores C Library version
		private string m_sAsmVersion; //Stores mgdAudio version

		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="Device">Device from Device.AvailableDevices</param>
		/// <remarks>
		/// Initializing the version variables with respect to device selected
		/// Validates device if device is FISIBLE then user simulated API
		/// else user the native DLLs
		/// </remarks>
		public Version(Device Device)
		{
			// Reference comparison against the shared static instance, so only
			// Device.StandardAudio reads versions from the native driver; any other device gets
			// fixed simulated strings.
			if((object)Device == (object)Device.StandardAudio)
			{
				AudioMarshal.GetVersion(ref m_sNotifyAPIVersion,ref m_sCAPIVersion);
			}
			else
			{
				// Simulated devices report "1.0" for both APIs because no native driver is
				// queried.
				m_sCAPIVersion = "1.0";
				m_sNotifyAPIVersion = "1.0";
			}

			//Retrieving Assembly Version
			Assembly asm = Assembly.GetExecutingAssembly();
			AssemblyName _clsAsmName = asm.GetName();

			//Getting Major,Minor, Build
			m_sAsmVersion = _clsAsmName.Version.ToString(3);
		}

		/// <summary>
		/// Gets C Library Version
		/// </summary>
		public string CAPIVersion{ get{ return m_sCAPIVersion;} }

		/// <summary>
		/// Gets Notify Version
		/// </summary>
		public string NotifyAPIVersion {get {return m_sNotifyAPIVersion;}}

		/// <summary>
		/// Gets Symbol.Audio  Namespace Version
		/// </summary>
		public string AssemblyVersion { get {return m_sAsmVersion;}	}

		/// <summary>
		/// Clears only the native API strings; AssemblyVersion keeps its value.
		/// </summary>
		internal void Clear()
		{
			m_sNotifyAPIVersion = null;
			m_sCAPIVersion = null;
		}
		#endregion
	}
}
