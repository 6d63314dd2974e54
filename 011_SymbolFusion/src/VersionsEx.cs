/*
 * Asks the owning Config's marshal object for extended version data on one component or on all of
 * them. It copies the summary numbers and build type into this object's fields and turns each
 * returned entry into a VersionExInfo collected in an ArrayList. The constructor runs this query
 * once for all components, throws away the list and ignores any failure, so the summary properties
 * read zero when that first query fails. Later GetExtendedInfo calls overwrite the summary fields
 * with the newest answer. Dispose only sets a flag, after which the properties, GetExtendedInfo
 * and ToString throw.
 */
namespace Symbol.Fusion
{
	using System;
	using System.Collections;

	/// <summary>
	/// Implements version information
	/// </summary>
	/// <remarks>
	/// Use Config.Versions property to retrieve this interface.
	/// </remarks>
	public class VersionsEx
	{
		/// <summary>
		/// Retrieves informations of versions.
		/// </summary>
		public class VersionExInfo
		{
			/// <summary>
			/// These fields are internal so GetExtendedInfo can fill them right after creating the
			/// object; the public properties expose them read-only.
			/// </summary>
			internal VersionExComponentID m_ComponentID;
			internal int m_nVersionLevel;
			internal string m_sFriendlyCompName;
			internal string m_sVersionStr;
			private bool m_bDisposed;
			internal VersionExInfo()
			{
				//Init Member
				m_bDisposed = false;
				// The all-components ID and the empty strings are only starting values until
				// GetExtendedInfo copies an entry in.
				m_ComponentID = VersionExComponentID.GET_ALL_COMPONENT_ID;
				m_nVersionLevel = 0;
				m_sFriendlyCompName = "";
				m_sVersionStr = "";
			}
			/// <summary>
			/// Component ID
			/// </summary>
			public VersionExComponentID ComponentID
			{
				get
				{
					if( m_bDisposed )
					{
						throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
					}
					return m_ComponentID;
				}
			}
			/// <summary>
			/// Version level 
			/// </summary>
			public int VersionLevel
			{
				get
				{
					if( m_bDisposed )
					{
						throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
					}
					return m_nVersionLevel;
				}
			}
			/// <summary>
			/// Friendly component name
			/// </summary>
			public string FriendlyCompName
			{
				get
				{
					if( m_bDisposed )
					{
						throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
					}
					return m_sFriendlyCompName;
				}
			}
			/// <summary>
			/// Version string
			/// </summary>
			public string VersionStr
			{
				get
				{
					if( m_bDisposed )
					{
						throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
					}
					return m_sVersionStr;
				}
			}
			/// <summary>
			/// To string
			/// </summary>
			/// <returns>Conversion result</returns>
			public override string ToString()
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				string rtVal="";
				// Builds four labelled lines, each ended by CR LF, with the component ID written
				// through the enum's own ToString.
				rtVal = "ComponentID : " + m_ComponentID +
					"\r\n" + "VersionLevel : " + m_nVersionLevel +
					"\r\n" + "FriendlyCompName : " + m_sFriendlyCompName +
					"\r\n" + "VersionStr : " + m_sVersionStr + "\r\n";
				return rtVal;
			}
		}
		internal int m_nMajorVersion;
		internal int m_nMinorVersion;
		internal int m_nMaintenanceNum;
		internal int m_nServiceReleaseNum;
		internal int m_nBuildNum;
		/// <summary>
		/// Not set in the constructor, so it keeps the enum's zero value until a query succeeds.
		/// </summary>
		internal BuildType m_BuildType;

		internal Config m_clsConfig;
		private bool m_bDisposed;
		internal VersionsEx( Config config )
		{
			m_bDisposed = false;
			//Init Member
			m_nMajorVersion = 0;
			m_nMinorVersion = 0;
			m_nMaintenanceNum = 0;
			m_nServiceReleaseNum = 0;
			m_nBuildNum = 0;

			m_clsConfig = config;
			// Any exception from the first query is swallowed so that building the object cannot
			// fail on it; the fields then stay at zero.
			try
			{
				GetExtendedInfo( VersionExComponentID.GET_ALL_COMPONENT_ID );
			}
			catch
			{
			}

		}

		internal void Dispose()
		{
			m_bDisposed = true;
		}
		/// <summary>
		/// Provides extended information about the radio device, driver version, mac boot, fpga version
		/// </summary>
		/// <param name="componentID">The ComponentID for which to retrieve the information</param>
		/// <returns>Returns an ArrayList of type VersionExInfo containing radio info.</returns>
		public ArrayList GetExtendedInfo( VersionExComponentID componentID )
		{
			if( m_bDisposed )
			{
				throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
			}
			AccessVersionExList  sVersionEx = new AccessVersionExList();
			// The native call fills a fresh list on each call, and the handle is passed by
			// reference into the Config's own field.
			m_clsConfig.m_clsMarshal.GetVersionsEx( ref m_clsConfig.m_FusionHandle, sVersionEx, componentID );
			// The summary fields are replaced on every call that gets this far, so they reflect
			// the most recent query rather than the one made at construction.
			m_nMajorVersion = (int)sVersionEx.dwMajorVersion;
			m_nMinorVersion = (int)sVersionEx.dwMinorVersion;
			m_nMaintenanceNum = (int)sVersionEx.dwMaintenanceNum;
			m_nServiceReleaseNum = (int)sVersionEx.dwServiceReleaseNum;
			m_nBuildNum = (int)sVersionEx.dwBuildNum;
			m_BuildType = (BuildType)sVersionEx.buildType;

			// The entry count reported by the native side bounds the loop; a count of zero returns
			// an empty list.
			int dwNum = (int)sVersionEx.dwNumVersionEntries;
			ArrayList rtVal = new ArrayList();
			for( int i=0; i<dwNum; i++ )
			{
				// A new VersionExInfo is made per entry, so callers get separate objects that
				// later calls do not alter.
				VersionExInfo rtInfo = new VersionExInfo();
				rtInfo.m_ComponentID =(VersionExComponentID)sVersionEx.VersionsEx[i].dwComponentID;
				rtInfo.m_nVersionLevel = (int)sVersionEx.VersionsEx[i].dwVersionLevel;
				rtInfo.m_sFriendlyCompName = sVersionEx.VersionsEx[i].szFriendlyCompName;
				rtInfo.m_sVersionStr = sVersionEx.VersionsEx[i].szVersionStr;
				rtVal.Add( rtInfo );
			}
			return rtVal;
		}
			
		/// <summary>
		/// Major version
		/// </summary>
		public int MajorVersion
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_nMajorVersion;
			}
		}
		/// <summary>
		/// Minor version
		/// </summary>
		public int MinorVersion
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_nMinorVersion;
			}
		}
		/// <summary>
		/// Maintenance number
		/// </summary>
		public int MaintenanceNum
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_nMaintenanceNum;
			}
		}
		/// <summary>
		/// ServiceRelease number
		/// </summary>
		public int ServiceReleaseNum
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_nServiceReleaseNum;
			}
		}
		/// <summary>
		/// Build number version
		/// </summary>
		public int BuildNum
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_nBuildNum;
			}
		}
		/// <summary>
		/// Build type
		/// </summary>
		public BuildType BuildType
		{
			get
			{
				if( m_bDisposed )
				{
					throw new System.Exception(Symbol.Fusion.Resources.GetString("DisposedObjectAccess"));
				}
				return m_BuildType;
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
			string rtVal="";
			// Lists the major, minor, service release and build numbers plus the build type, one
			// per CR LF line. With major 4 and minor 1, the text starts "MajorVersion :
			// 4\r\nMinorVersion : 1".
			rtVal = "MajorVersion : " + m_nMajorVersion +
				"\r\n" + "MinorVersion : " + m_nMinorVersion +
				"\r\n" + "ServiceReleaseNum : " + m_nServiceReleaseNum +
				"\r\n" + "BuildNum : " + m_nBuildNum +
				"\r\n" + "BuildType : " + m_BuildType + "\r\n";
			return rtVal;
		}

	}
}
