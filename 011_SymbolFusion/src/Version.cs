/*
 * Reads the version strings of a fixed set of components once, at construction, by having the
 * owning Config's marshal object fill a version list, and keeps them in fields that read-only
 * properties return. It also stores the executing assembly's version, cut to three parts. Dispose
 * only raises a flag, and after that every property and ToString throw instead of returning the
 * cached values. The list filled at construction is kept, because ToString walks it again rather
 * than using the named fields.
 */
namespace Symbol.Fusion
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Implements version information
	/// </summary>
	/// <remarks>
	/// Use Config.Versions property to retrieve this interface.
	/// </remarks>
	public class Version
	{

		private string m_sAsmVersion;
		private string m_sFusion;
		private string m_sConfigurationEditor;
		private string m_sLoginService;
		private string m_sPhotonDriver;
		private string m_sWCDiag;
		private string m_sWCLaunch;
		private string m_sWCSAPI;
		private string m_sWCSRV;
		private string m_sWCStatus;
		private string m_sFusionPublicAPI;
		internal string m_sRadioDriver;
		/// <summary>
		/// Owning configuration; its marshal object and its handle field are used only by the
		/// constructor.
		/// </summary>
		private Config m_clsConfig;
		private bool m_bDisposed;

		/// <summary>
		/// Raw list filled by the native call, kept after construction so ToString can list every
		/// entry it holds.
		/// </summary>
		private AccessVersionInfoList m_clsVersionInfo;
		internal Version( Config config )
		{
			m_bDisposed = false;
			m_clsConfig = config;
			m_clsVersionInfo = new AccessVersionInfoList();
			// The handle is passed by reference into the Config's own field, so the call can
			// update it there. This call must come before the lookups below, which read from the
			// list it fills.
			m_clsConfig.m_clsMarshal.GetVersion(  ref m_clsConfig.m_FusionHandle, m_clsVersionInfo );
			m_sFusion = m_clsVersionInfo.getVersionString( "Fusion" );
			m_sConfigurationEditor = m_clsVersionInfo.getVersionString( "Configuration Editor" );
			m_sLoginService = m_clsVersionInfo.getVersionString( "Login Service" );
			m_sPhotonDriver = m_clsVersionInfo.getVersionString( "Photon Driver" );
			m_sWCDiag = m_clsVersionInfo.getVersionString( "WC Diag" );
			m_sWCLaunch = m_clsVersionInfo.getVersionString( "WC Launch" );
			m_sWCSAPI = m_clsVersionInfo.getVersionString( "WCSAPI" );
			m_sWCSRV = m_clsVersionInfo.getVersionString( "WCSRV" );
			m_sWCStatus = m_clsVersionInfo.getVersionString( "WCStatus" );
			m_sFusionPublicAPI = m_clsVersionInfo.getVersionString( "Fusion Public API" );
			// The radio driver entry comes from its own accessor on the list rather than from a
			// lookup by component name. The field is internal, so the rest of the assembly can
			// reach it.
			m_sRadioDriver = m_clsVersionInfo.getRadionDriver();

			Assembly asm = Assembly.GetExecutingAssembly();
			AssemblyName name = asm.GetName();
			m_sAsmVersion = name.Version.ToString(3);
		}

		/// <summary>
		/// Releases nothing; it only marks the object so later reads fail, and the cached strings
		/// and the list stay in memory.
		/// </summary>
		internal void Dispose()
		{
			m_bDisposed = true;
		}
		/// <summary>
		/// Fusion version
		/// </summary>
		public string Fusion
		{
			get
			{
				// Each accessor has this guard: once Dispose has run, reading throws a plain
				// Exception with the localized DisposedObjectAccess text rather than returning a
				// stale value.
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sFusion;
			}
		}
		/// <summary>
		/// Configuration editor version
		/// </summary>
		public string ConfigurationEditor
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sConfigurationEditor;
			}
		}
		/// <summary>
		/// Login service version
		/// </summary>
		public string LoginService
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sLoginService;
			}
		}
		/// <summary>
		/// Photon driver version
		/// </summary>
		public string PhotonDriver
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sPhotonDriver;
			}
		}
		/// <summary>
		/// WCDiag version
		/// </summary>
		public string WCDiag
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sWCDiag;
			}
		}
		/// <summary>
		/// WCLaunch version
		/// </summary>
		public string WCLaunch
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sWCLaunch;
			}
		}
		/// <summary>
		/// WCSAPI version
		/// </summary>
		public string WCSAPI
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sWCSAPI;
			}
		}
		/// <summary>
		/// WCSRV version
		/// </summary>
		public string WCSRV
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sWCSRV;
			}
		}
		/// <summary>
		/// WCStatus version
		/// </summary>
		public string WCStatus
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sWCStatus;
			}
		}
		/// <summary>
		/// Fusion public API version
		/// </summary>
		public string FusionPublicAPI
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sFusionPublicAPI;
			}
		}
		/// <summary>
		/// Radio driver version
		/// </summary>
		public string RadioDriver
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_sRadioDriver;
			}
		}
		/// <summary>
		/// Return version information
		/// </summary>
		/// <returns>version information</returns>
		public override string ToString()
		{
			if( m_bDisposed )
			{
				throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
			}
			// Walks only the first dwItemCount entries of the list and builds one "name : version"
			// line per entry, each ended by CR LF. For example, two entries give two lines, and a
			// zero count returns an empty string.
			int dwNum = (int)m_clsVersionInfo.dwItemCount;
			string outStr = "";
			for( int i=0; i<dwNum; i++ )
			{
				outStr += m_clsVersionInfo.VersionInfo[i].szFriendlyCompName + " : " + m_clsVersionInfo.VersionInfo[i].szVersionStr + "\r\n";
			}
			return outStr;
		}

	}
}
