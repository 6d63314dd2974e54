/*
 * Opens one fusion context for the chosen access type and hands itself to the Version,
 * Diagnostics, WLANConfig and VersionsEx objects it builds, which reach the marshaller and the
 * handle through it. Initalize opens the handle before those objects are made, then may fill in
 * the radio driver text from extended version info. The nested WLANConfig, WLANOptions and WLANPAC
 * classes pass each request along their parent references to Config's marshaller and shared
 * handle. AccessControl and the import methods throw when the access type is STATISTICS_MODE,
 * while the export and reset methods do not check it.
 */
using System;
using System.Collections;
using Symbol.Marshaller;

namespace Symbol.Fusion
{
	// This stores global configuration settings 
	public class Config : IDisposable
	{
		private Diagnostics m_clsDiagnostics;
		private WLANConfig m_clsWLAN;
		private Action m_clsAction;
		private Version m_clsVersion;
		private VersionsEx m_clsVersionEx;
		/// <summary>
		/// Internal so the nested classes can call it through their Config reference; every request
		/// in this file goes through this one instance.
		/// </summary>
		internal FusionMarshal m_clsMarshal;
		internal FusionAccessType m_accessType;
	
		/// <summary>
		/// Returned by Action.Open in Initalize and passed by ref into each marshaller call, so the
		/// marshaller can update it in place.
		/// </summary>
		internal FINTRF_CONTEXTHANDLE m_FusionHandle;

		/// <summary>
		/// Set once by Dispose(bool); after that Config's getters throw instead of returning the
		/// child objects.
		/// </summary>
		private bool m_bDisposed;

		public Diagnostics Diagnostics 
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsDiagnostics;
			}
		}


		public Version Version
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsVersion;
			}
		}
		
		public VersionsEx VersionEx
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsVersionEx;
			}
		}

		internal Action Action
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsAction;
			}
		}

		public FusionAccessType AccessType
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_accessType;
			}
		}
		
		public WLANConfig WLAN
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsWLAN;
			}
		}

		#region Contructors
		
		/// <summary>
		/// Leaves m_accessType at the default value of FusionAccessType when Initalize opens the
		/// context with it.
		/// </summary>
		public Config()
		{
			Initalize();
		}

		/// <summary>
		/// The access type is stored first because Initalize passes it to Action.Open.
		/// </summary>
		public Config(FusionAccessType accessType)
		{
			m_accessType = accessType;
			Initalize();
		}
		
		#endregion

		/// <summary>
		/// Throws if disposed or in STATISTICS_MODE; otherwise packs the lock operation and
		/// password into a native struct and returns the marshaller's result code unchanged.
		/// </summary>
		public FusionResults AccessControl(LockOperation lockOperation, string password)
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			if(m_accessType == FusionAccessType.STATISTICS_MODE)
				throw new Exception(Resources.GetString("NotInStatMode"));

			FINTRF_AccessControl ac = new FINTRF_AccessControl();
			// The enum cast keeps the underlying number, so LockOperation members must match
			// FINTRF_FAPI_LOCK_OPERATION numerically.
			ac.dwLockOp = (FINTRF_FAPI_LOCK_OPERATION) lockOperation;
			ac.szPassword = password;

			return m_clsMarshal.AccessControlAll(ref m_FusionHandle, ref ac);
		}

		#region Private methods
			
		/// <summary>
		/// Order matters: the marshaller and Action must exist before Open, the handle is opened
		/// before the child objects that receive this config are built, and the radio driver
		/// fallback needs both m_clsVersion and m_clsVersionEx.
		/// </summary>
		internal void Initalize()
		{
			m_clsMarshal = new FusionMarshal();
			m_clsAction = new Action();
			
			// Goes through the Action property, whose disposed check passes here because the flag
			// is still false.
			m_FusionHandle = Action.Open(m_accessType);
			m_clsVersion = new Version(this);
			m_clsDiagnostics = new Diagnostics(this);
			m_clsWLAN = new WLANConfig(this);
			m_clsVersionEx = new VersionsEx(this);

			// Any exception from the fallback is swallowed, so construction succeeds and
			// RadioDriver keeps whatever text was set before the failure.
			try
			{
				// Only when RadioDriver is empty or whitespace is it rebuilt from the model entry
				// and then the driver entry, e.g. model A1 and driver 2.0 give A1 - 2.0; with no
				// single model entry the old text stays and " - 2.0" is appended to it.
				if(m_clsVersion.RadioDriver.Trim() == "")
				{
					ArrayList list = m_clsVersionEx.GetExtendedInfo(VersionExComponentID.WLAN1_MODEL_COMPONENT_ID);
					// An entry is used only when exactly one comes back; zero or several entries
					// leave the text alone.
					if(list.Count == 1)
					{
						VersionsEx.VersionExInfo result = (VersionsEx.VersionExInfo) list[0];
						m_clsVersion.m_sRadioDriver = result.VersionStr;
					}

					list = m_clsVersionEx.GetExtendedInfo(VersionExComponentID.WLAN1_DRIVER_COMPONENT_ID);
					if(list.Count == 1)
					{
						VersionsEx.VersionExInfo result = (VersionsEx.VersionExInfo) list[0];
						m_clsVersion.m_sRadioDriver = m_clsVersion.m_sRadioDriver + " - " + result.VersionStr;
					}

				}
			}
			catch
			{
			}
		}

		#endregion

		#region Dispose functionality
		
		/// <summary>
		/// The finalizer only marks the object disposed; the context is closed and the children
		/// disposed only through an explicit Dispose.
		/// </summary>
		~Config()
		{
			Dispose(false);
		}
		
		/// <summary>
		/// A second Dispose call throws rather than returning quietly.
		/// </summary>
		public void Dispose()
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			Dispose(true);
		}

		/// <summary>
		/// Closes the context by access type, not by m_FusionHandle, then disposes the four
		/// children in order; with disposing false it only sets the flag.
		/// </summary>
		void Dispose(bool disposing)
		{
			if(!m_bDisposed)
			{
				if(disposing)
				{
					m_clsAction.Close(m_accessType);
					m_clsDiagnostics.Dispose();
					m_clsWLAN.Dispose();
					m_clsVersion.Dispose();
					m_clsVersionEx.Dispose();
				}
				m_bDisposed = true;
			}
		}
		#endregion	

		/// <summary>
		/// Holds the parent Config so its own methods and its WLANOptions and WLANPAC children can
		/// use Config's marshaller and handle.
		/// </summary>
		public class WLANConfig
		{
			#region Class members

			private WLANOptions m_clsOptions;
			private WLANPAC m_clsPAC;

			private bool m_bDisposed;
			internal Config m_clsConfig;
			#endregion

			#region Constructors and destructor
			
			internal WLANConfig(Config config)
			{
				m_clsConfig = config;
				// Both children receive this object and reach Config through its m_clsConfig
				// field.
				m_clsOptions = new WLANOptions(this);
				m_clsPAC = new WLANPAC(this);
			
			}

			~WLANConfig()
			{
				Dispose(false);
			}
			
			internal void Dispose()
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));

				Dispose(true);
			}

			/// <summary>
			/// Like Config, this disposes its children only on an explicit Dispose, not in the finalizer.
			/// </summary>
			void Dispose(bool disposing)
			{
				if(!m_bDisposed)
				{
					// The Config reference is dropped on both paths, and so are the child
					// references; the children are disposed only on the explicit path.
					m_clsConfig = null;
					
					if(disposing)
					{
						m_clsOptions.Dispose();
						m_clsPAC.Dispose();
					}
					m_clsOptions = null;

					m_clsPAC = null;


					m_bDisposed = true;
				}
			}			
			#endregion

			#region Public properties

			public WLANOptions Options
			{
				get
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));
					else
						return m_clsOptions;
				}
			}

			public WLANPAC PAC
			{
				get
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));
					else
						return m_clsPAC;
				}
			}
			#endregion

			#region Public methods

			/// <summary>
			/// Sends the reset through Config's marshaller with the shared handle and returns its
			/// result code.
			/// </summary>
			public FusionResults ResetDataStore()
			{
				return m_clsConfig.m_clsMarshal.ResetDataStore(ref m_clsConfig.m_FusionHandle);
			}

			/// <summary>
			/// Allowed in any access type; a null path or file name returns
			/// ERROR_NULL_ARGUMENT_NOT_ALLOWED instead of throwing, while empty strings pass
			/// through.
			/// </summary>
			public FusionResults ExportDataStore(FileFormat fileFormat, string filePath, string fileName)
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));

				if(filePath == null || fileName ==  null)
					return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

				FINTRF_ExportImportStore exIMP = new FINTRF_ExportImportStore();

				// Numeric enum cast, as in AccessControl.
				exIMP.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT) fileFormat;
				exIMP.szFilePath = filePath;
				exIMP.szFileName = fileName;

				return m_clsConfig.m_clsMarshal.ExportDataStore(ref m_clsConfig.m_FusionHandle, ref exIMP);
			}

			/// <summary>
			/// Same checks as ExportDataStore plus the STATISTICS_MODE refusal, which runs before
			/// the null test, so in that mode null arguments still throw.
			/// </summary>
			public FusionResults ImportDataStore(FileFormat fileFormat, string filePath, string fileName)
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));

				if(m_clsConfig.m_accessType == FusionAccessType.STATISTICS_MODE)
					throw new Exception(Resources.GetString("NotInStatMode"));

				if(filePath == null || fileName ==  null)
					return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

				FINTRF_ExportImportStore exIMP = new FINTRF_ExportImportStore();

				exIMP.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT) fileFormat;
				exIMP.szFilePath = filePath;
				exIMP.szFileName = fileName;

				return m_clsConfig.m_clsMarshal.ImportDataStore(ref m_clsConfig.m_FusionHandle, ref exIMP);
				
			}

			#endregion

			/// <summary>
			/// Imports, exports and resets the WLAN options by reaching Config's marshaller and
			/// handle through the WLANConfig parent.
			/// </summary>
			public class WLANOptions
			{
				#region Class members

				internal WLANConfig m_clsWLANConfig;
				private bool m_bDisposed;
				#endregion

				#region Constructors and destructor
				
				internal WLANOptions(WLANConfig WLANConfig)
				{
					m_clsWLANConfig = WLANConfig;
				}

				~WLANOptions()
				{
					Dispose(false);
				}
				
				internal void Dispose()
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					Dispose(true);
				}

				/// <summary>
				/// Both paths just drop the parent reference and set the flag; nothing else is
				/// released.
				/// </summary>
				void Dispose(bool disposing)
				{
					if(!m_bDisposed)
					{
						m_clsWLANConfig = null;

						m_bDisposed = true;
					}
				}			
				#endregion

				#region Public methods

				/// <summary>
				/// A null path or file name returns an error code; otherwise the request goes
				/// through WLANConfig to Config's marshaller.
				/// </summary>
				public FusionResults Export(FileFormat fileFormat, string filePath, string fileName)
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					if(filePath == null || fileName ==  null)
						return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

					FINTRF_ExportImportOptions exIMP = new FINTRF_ExportImportOptions();
					exIMP.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT) fileFormat;
					exIMP.szFilePath = filePath;
					exIMP.szFileName = fileName;

					return m_clsWLANConfig.m_clsConfig.m_clsMarshal.DataExportWLANOptions(ref m_clsWLANConfig.m_clsConfig.m_FusionHandle, ref exIMP);
				}

				/// <summary>
				/// Refuses STATISTICS_MODE before the null check, like WLANConfig.ImportDataStore.
				/// </summary>
				public FusionResults Import(FileFormat fileFormat, string filePath, string fileName)
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					if(m_clsWLANConfig.m_clsConfig.m_accessType == FusionAccessType.STATISTICS_MODE)
						throw new Exception(Resources.GetString("NotInStatMode"));

					if(filePath == null || fileName ==  null)
						return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

					FINTRF_ExportImportOptions exIMP = new FINTRF_ExportImportOptions();

					exIMP.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT) fileFormat;
					exIMP.szFilePath = filePath;
					exIMP.szFileName = fileName;

					return m_clsWLANConfig.m_clsConfig.m_clsMarshal.DataImportWLANOptions(ref m_clsWLANConfig.m_clsConfig.m_FusionHandle, ref exIMP);
				}

				/// <summary>
				/// Forwards directly to the marshaller's ResetOptions with the shared handle.
				/// </summary>
				public FusionResults Reset()
				{
					return m_clsWLANConfig.m_clsConfig.m_clsMarshal.ResetOptions(ref m_clsWLANConfig.m_clsConfig.m_FusionHandle);
				}

				#endregion
			}



			/// <summary>
			/// Imports a PAC file through the same parent chain as WLANOptions.
			/// </summary>
			public class WLANPAC
			{
				#region Class members

				internal WLANConfig m_clsWLANConfig;
				private bool m_bDisposed;
				#endregion

				#region Constructors and destructor
				
				internal WLANPAC(WLANConfig WLANConfig)
				{
					m_clsWLANConfig = WLANConfig;
				}

				~WLANPAC()
				{
					Dispose(false);
				}
				
				internal void Dispose()
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					Dispose(true);
				}

				void Dispose(bool disposing)
				{
					if(!m_bDisposed)
					{
						m_clsWLANConfig = null;

						m_bDisposed = true;
					}
				}			
				#endregion

				#region Public methods

				/// <summary>
				/// Only the file name is required; the password goes into the native struct as
				/// given, null included.
				/// </summary>
				public FusionResults Import(string fileName, string password, bool overwriteExisting)
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					if(m_clsWLANConfig.m_clsConfig.m_accessType == FusionAccessType.STATISTICS_MODE)
						throw new Exception(Resources.GetString("NotInStatMode"));

					if(fileName ==  null)
						return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

					FINTRF_ImportPAC pac = new FINTRF_ImportPAC();
					pac.szFileName = fileName;
					pac.szPassword = password;
					// Convert.ToInt32 turns true into 1 and false into 0 for the native integer
					// flag.
					pac.bOverwriteExisting = Convert.ToInt32(overwriteExisting);

					return m_clsWLANConfig.m_clsConfig.m_clsMarshal.ImportPAC(ref m_clsWLANConfig.m_clsConfig.m_FusionHandle, ref pac);
				}

				#endregion
			}
		}
	}
}
