/*
 * Each WLAN opens its own fusion context, builds Adapters, Profiles, UserCredsOverride and a
 * separate Config, adds itself to a static registry and joins a single status timer shared by all
 * instances. The shared timer is reference counted: the first StartStatusEvents creates it, the
 * call that brings the count to zero disposes it, and each tick walks every registered instance
 * and asks each of its adapters to process status events. Status changes reach user handlers
 * through a queue: FireStatusEvents enqueues the args and notifies a message window, whose
 * callback OnStatusChange dequeues one item and raises the handlers. A separate per-instance timer
 * drives signal quality processing, and MonitorSettings holds static flags that switch on
 * monitoring for every registered instance.
 */
using System;
using System.Threading;
using Symbol.Marshaller;
using System.Collections;

namespace Symbol.Fusion.WLAN
{
	// This class contains static WLAN setting
	public class WLAN : IDisposable
	{
		/// <summary>
		/// Static, so one timer serves every WLAN instance; m_StatusTimerReferenceCount counts the
		/// StartStatusEvents calls not yet matched by StopStatusEvents.
		/// </summary>
		private static Timer  m_StatusTimer = null;
		private static int m_StatusTimerReferenceCount = 0;
		
		/// <summary>
		/// Timer periods are in milliseconds; both resolution setters ignore values below this 250
		/// ms floor.
		/// </summary>
		private const int MIN_EVENT_RESOLUTION = 250;
		private const long FIRST_TICK_WAIT = 0;
		private const uint STOP_STATUS_THREAD = uint.MaxValue;

		/// <summary>
		/// Guards the shared status timer and its reference count across instances.
		/// </summary>
		private static readonly Object m_AllWLANAccessDoor = new object();
		/// <summary>
		/// Registry of live instances, locked on itself whenever it is walked or changed, so the
		/// static timer callback never sees it mid-update.
		/// </summary>
		private static ArrayList WlanObjects = new ArrayList();

		private Adapters m_clsAdapters;
		private Profiles m_clsProfiles;
		private Config m_clsConfig;
		internal FusionMarshal m_clsMarshal;
		private Action m_clsAction;
		internal WLANMarshal m_clsWLANMarshal;
		internal Resources m_clsResources;
		private static MonitorSettings m_Monitor = new MonitorSettings();
		

		internal FusionAccessType m_accessType;

		/// <summary>
		/// Count of signal quality handlers; setting it to zero through
		/// SignalQualityEventHandlersAdded stops the signal quality timer.
		/// </summary>
		internal int m_bSignalQualityEventHandlersAdded;
		/// <summary>
		/// Per-instance signal quality period in milliseconds, 2000 by default.
		/// </summary>
		private int m_nSignalQualityEventResolution = 2000;
		private Timer m_SignalQualityTimer;

		/// <summary>
		/// Per-instance lock that serializes handler changes, adapter event processing on timer
		/// ticks and the timer shutdown in Dispose.
		/// </summary>
		internal readonly Object m_AdapterAccessDoor = new object();



		internal int m_bStatusEventHandlersAdded;
		/// <summary>
		/// Status period in milliseconds, 1000 by default; Initialize may replace it from the
		/// registry, and -1 keeps StartStatusEvents from creating the shared timer.
		/// </summary>
		private int m_nStatusEventResolution = 1000;


		internal SymbolMessageWindow m_clsStatusMW = null;
		/// <summary>
		/// Holds status change args between FireStatusEvents and OnStatusChange; each access locks
		/// the queue itself.
		/// </summary>
		private Queue m_StatusEventQueue = new Queue();


		// This is a user event handler
		public delegate void StatusChangeHandler(object sender, StatusChangeEventArgs e);
		/// <summary>
		/// Adding throws directly after Dispose, while removing wraps that same failure in the
		/// AddStatusChangeHandler message because its check sits inside the try.
		/// </summary>
		public event StatusChangeHandler StatusChanged
		{
			add
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));

				try
				{
					lock(m_AdapterAccessDoor)
					{
						m_StatusChangeHandlers += value;
					}
				}
				catch(Exception ex)
				{
					throw new Exception(Resources.GetString("AddStatusChangeHandler") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
				}
			}
			remove
			{
				try
				{
					if(m_bDisposed)
						throw new Exception(Resources.GetString("DisposedObjectAccess"));

					lock(m_AdapterAccessDoor)
					{
						m_StatusChangeHandlers -= value;
					}
				}
				catch(Exception ex)
				{
					throw new Exception(Resources.GetString("AddStatusChangeHandler") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
				}
					

			}
		}
		
		// This is internal event handler list
		private event StatusChangeHandler m_eStatusEventHandlers
		{
			// Synchronized makes each accessor hold a lock on this instance while it runs; both
			// accessors edit the same delegate field as StatusChanged.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_StatusChangeHandlers += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_StatusChangeHandlers -= value;
			}
		}

		
        /// <summary>
        /// Combined user handlers, invoked from OnStatusChange; null when none are attached.
        /// </summary>
        private StatusChangeHandler m_StatusChangeHandlers;

		internal FINTRF_CONTEXTHANDLE m_FusionHandle;

		/// <summary>
		/// Set from OpenThreadHandle by StartSignalQualityEvents and StartStatusEvents; the Stop
		/// methods call CloseThreadHandle only when both fields of the stored handle are nonzero.
		/// </summary>
		internal FINTRF_CONTEXTHANDLE m_SignalThreadFusionHandle;
		internal FINTRF_CONTEXTHANDLE m_StatusThreadFusionHandle;

		UserCredsOverride m_clsUserCredsOverride;

        private bool m_bDisposed;
        /// <summary>
        /// While this is true, Dispose sleeps in 100 ms steps before unregistering the instance.
        /// </summary>
        internal bool m_bConnectionStatusGetIssued;

		#region Constructors

		public WLAN()
		{
			Initialize();
		}

		public WLAN(FusionAccessType accessType)
		{
			m_accessType = accessType;
			Initialize();
		}

		#endregion

		/// <summary>
		/// Opens the context first, since WLANMarshal, the child objects and the status timer all
		/// come after it; registration in WlanObjects happens before StartStatusEvents.
		/// </summary>
		private void Initialize()
		{
			const string m_sKeyPath = @"\SOFTWARE\Symbol\Fusion\StatusThread";
			IntPtr hKey = SymbolMarshal.NULL;

			m_clsResources = new Resources();
			m_clsMarshal = new FusionMarshal();
			m_clsAction = new Action();
			m_FusionHandle = m_clsAction.Open(m_accessType);
			m_clsWLANMarshal = new WLANMarshal(m_clsAction);
			m_clsAdapters = new Adapters(this);
			m_clsProfiles = new Profiles(this);
			m_clsUserCredsOverride = new UserCredsOverride(this);

			// A separate Config opened with the default access type, not this instance's
			// m_accessType; Dispose disposes it.
			m_clsConfig = new Config();
            
			// Notifications posted by FireStatusEvents come back through this window to
			// OnStatusChange.
			m_clsStatusMW = new SymbolMessageWindow(new SymbolMessageWindow.MessageWindowNotify(this.OnStatusChange));


			//Get resolution
			int retVal = Win32.W32RegOpenKey(new IntPtr((int)Win32.RegKeyHandles.HKEY_LOCAL_MACHINE), m_sKeyPath, 0, 0, out hKey);
			// When the key opens, the Resolution value is read straight into
			// m_nStatusEventResolution through the out argument, without the 250 ms floor that the
			// StatusEventResolution setter applies.
			if (retVal == Win32.ERROR_SUCCESS)
			{
				retVal = Win32.W32RegQueryDword(hKey, "Resolution", out m_nStatusEventResolution);                
				if(m_nSignalQualityEventResolution < MIN_EVENT_RESOLUTION)
				{
					m_nSignalQualityEventResolution = MIN_EVENT_RESOLUTION;
				}
			}

			// Added before StartStatusEvents because the shared timer's first tick has no delay
			// and walks WlanObjects.
			lock(WlanObjects)
			{
				WlanObjects.Add(this);
			}

            StartStatusEvents();
		}

		#region Destructors

		/// <summary>
		/// The finalizer still waits on m_bConnectionStatusGetIssued and unregisters the instance,
		/// but leaves timers, handles and children alone.
		/// </summary>
		~WLAN()
		{
			Dispose(false);
		}
		
		/// <summary>
		/// Calling Dispose twice throws.
		/// </summary>
		public void Dispose()
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			Dispose(true);
		}

		void Dispose(bool disposing)
		{
			if(!m_bDisposed)
			{
				while(m_bConnectionStatusGetIssued)
                    Thread.Sleep(100);
                lock(WlanObjects)
                {
                    WlanObjects.Remove(this);
                }
				if(disposing)
				{
					// Held so no adapter pass for this instance runs while its timers are being
					// stopped.
					lock(m_AdapterAccessDoor)
					{
						StopSignalQualityEvents();
						StopStatusEvents();
					}

					if(m_clsStatusMW != null)
					{
						m_clsStatusMW.Dispose();
						m_clsStatusMW = null;
					}
					// Children are disposed after both timers are stopped, and the context is
					// closed by access type after the adapters and profiles.
					m_clsAdapters.Dispose();
					m_clsProfiles.Dispose();
					m_clsAction.Close(m_accessType);
					m_clsUserCredsOverride.Dispose();
					m_clsConfig.Dispose();

				}
				m_bDisposed = true;
			}

		}
		#endregion


		#region Public properties

		public Adapters Adapters
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsAdapters;
			}
		}

		public Profiles Profiles
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsProfiles;
			}
		}
		/// <summary>
		/// Setting zero stops the signal quality timer; a nonzero value only records the count and
		/// does not start it.
		/// </summary>
		internal int SignalQualityEventHandlersAdded
		{
			get
			{
				return m_bSignalQualityEventHandlersAdded;
			}
			set
			{
				m_bSignalQualityEventHandlersAdded = value;
				if(m_bSignalQualityEventHandlersAdded == 0)
					StopSignalQualityEvents();
			}
		}

		
		internal Config Config
		{
			get
			{
				return m_clsConfig;
			}
		}

		/// <summary>
		/// Values below 250 are ignored silently; otherwise a running timer is restarted with no
		/// delay, e.g. setting 500 fires a tick at once and then every 500 ms.
		/// </summary>
		public int EventResolution
		{
			set
			{
				if(value >= MIN_EVENT_RESOLUTION)
				{
					m_nSignalQualityEventResolution = value;
					if(m_SignalQualityTimer != null)
						m_SignalQualityTimer.Change(FIRST_TICK_WAIT, m_nSignalQualityEventResolution);
				}
			}
			get
			{
				return m_nSignalQualityEventResolution;
			}
		}

		/// <summary>
		/// The timer is shared, so a new period set on one instance changes the ticks for every
		/// instance, while the stored value stays on this instance only.
		/// </summary>
		public int StatusEventResolution
		{
			set
			{
				if(value >= MIN_EVENT_RESOLUTION)
				{
					m_nStatusEventResolution = value;
					if(m_StatusTimer != null)
						m_StatusTimer.Change((int)FIRST_TICK_WAIT, (int)m_nStatusEventResolution);
				}
			}
			get
			{
				return m_nStatusEventResolution;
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

		public UserCredsOverride UserCredentials
		{
			get
			{
				return m_clsUserCredsOverride;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Refused in STATISTICS_MODE; the mode is read through AccessType, which repeats the
		/// disposed check.
		/// </summary>
		public FusionResults CancellConnectionPersistance()
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			if(AccessType == FusionAccessType.STATISTICS_MODE)
				throw new Exception(Resources.GetString("NotInStatMode"));

			return m_clsWLANMarshal.CancelConnectionPersistance(ref m_FusionHandle);
		}


		/// <summary>
		/// Opens a thread handle, then starts the per-instance timer with no initial delay, so the
		/// first signal quality pass runs at once.
		/// </summary>
		internal void StartSignalQualityEvents()
		{
			m_SignalThreadFusionHandle = m_clsWLANMarshal.OpenThreadHandle();
			TimerCallback tc = new TimerCallback(GenerateSignalQualityEvents);
			m_SignalQualityTimer = new Timer(tc,null,FIRST_TICK_WAIT,m_nSignalQualityEventResolution);
		}

		/// <summary>
		/// Works even when nothing was started: the timer is disposed only if present, and
		/// CloseThreadHandle runs only when both handle fields are nonzero.
		/// </summary>
		internal void StopSignalQualityEvents()
		{
			if(m_SignalQualityTimer != null)
			{
				m_SignalQualityTimer.Dispose();
				m_SignalQualityTimer = null;
			}

			if(m_SignalThreadFusionHandle.dwPublicAPIOpenHandle != 0x00
				&& m_SignalThreadFusionHandle.dwPublicAPICloseFunctionHandle != 0x00)
				m_clsWLANMarshal.CloseThreadHandle();
		}


		/// <summary>
		/// Each tick takes the adapter lock and lets every adapter process signal quality; an
		/// exception ends the pass for the remaining adapters and is swallowed.
		/// </summary>
		private void GenerateSignalQualityEvents(Object status)
		{
			int i;
			lock(m_AdapterAccessDoor)
			{
				try
				{
					for(i = 0; i < Adapters.Length ; i++)
						Adapters[i].ProcessSignalQualityEvents();
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Only the first caller, and only when its resolution is not -1, creates the timer and
		/// opens a thread handle, yet every call raises the count. Example: A and B start, count 2;
		/// A stops, count 1 and the timer keeps running; B stops, count 0 and the timer is
		/// disposed.
		/// </summary>
		internal void StartStatusEvents()
		{
			lock(m_AllWLANAccessDoor)
			{
				if(m_StatusTimer == null && m_nStatusEventResolution != -1)
				{
					m_StatusThreadFusionHandle = m_clsWLANMarshal.OpenThreadHandle();
					TimerCallback tc = new TimerCallback(WLAN.GenerateStatusEvents);
					m_StatusTimer = new Timer(tc,null,FIRST_TICK_WAIT,m_nStatusEventResolution);
				}
				m_StatusTimerReferenceCount ++;

			}
		}

		/// <summary>
		/// Decrements under the shared lock and drops the timer at zero; the thread handle check
		/// uses this instance's stored handle, so it closes only for an instance whose handle
		/// fields are nonzero.
		/// </summary>
		internal void StopStatusEvents()
		{
			lock(m_AllWLANAccessDoor)
			{
				m_StatusTimerReferenceCount --;
				
				if(m_StatusTimerReferenceCount == 0) 
				{
					// We are the last WLAN object to stop status monitoring
					// it is safe to stop the timer.
					if(m_StatusTimer != null)
					{
						m_StatusTimer.Dispose();
						m_StatusTimer = null;
					}
				}

				if(m_StatusThreadFusionHandle.dwPublicAPIOpenHandle != 0x00
					&& m_StatusThreadFusionHandle.dwPublicAPICloseFunctionHandle != 0x00)
					m_clsWLANMarshal.CloseThreadHandle();
			}
		}



		/// <summary>
		/// Runs each adapter's status processing under this instance's adapter lock.
		/// </summary>
		private void GenerateStatusEvents()
		{
			int i;
			lock(m_AdapterAccessDoor)
			{
				for(i = 0; i < Adapters.Length ; i++)
					Adapters[i].ProcessStatusEvents();
			}
		}

		/// <summary>
		/// Timer callback: holds WlanObjects for the whole pass so instances cannot register or
		/// unregister mid-walk; an exception from any instance ends that tick for the rest and is
		/// swallowed.
		/// </summary>
		static private void GenerateStatusEvents(Object status)
		{
			try
			{
				lock(WlanObjects)
				{
					foreach(WLAN wlan in WlanObjects)
					{
						wlan.GenerateStatusEvents();
					}
				}
			}
			catch
			{
			}

		}

		/// <summary>
		/// Each call enqueues one item and posts one notification, so OnStatusChange, which
		/// dequeues one item per call, stays paired with the queue.
		/// </summary>
		internal void FireStatusEvents(StatusChangeEventArgs statusChange)
		{
			lock(m_StatusEventQueue)
			{
				m_StatusEventQueue.Enqueue(statusChange);
			}
			m_clsStatusMW.DoNotify(this);			
		}



		/// <summary>
		/// Dequeues before checking for handlers, so items are consumed even when nobody listens; a
		/// null item is dropped.
		/// </summary>
		protected void OnStatusChange(EventArgs e)
		{
			StatusChangeEventArgs statusChange;
			lock(m_StatusEventQueue)
			{
				statusChange = (StatusChangeEventArgs) m_StatusEventQueue.Dequeue();
			}

			if(m_StatusChangeHandlers != null)
			{
				if(statusChange != null)
					m_StatusChangeHandlers(this, statusChange);
			}
		}

		#endregion

		/// <summary>
		/// Static, so these settings apply across all WLAN instances.
		/// </summary>
		static public MonitorSettings Monitor
		{
			get
			{
				return m_Monitor;
			}
		}
		/// <summary>
		/// The backing flags are static, so any MonitorSettings instance sees the same values;
		/// setting a flag true starts that monitoring on every registered WLAN, while setting it
		/// false only clears the flag.
		/// </summary>
		public class MonitorSettings
		{
			static private bool m_AdapterPower;
			static private bool m_AccessPoint;

            public bool AdapterPower
            {
                get
                {
                    return m_AdapterPower;
                }
                set
                {
                    m_AdapterPower = value;
                    if (m_AdapterPower)
                    {
                        lock (WlanObjects)
                        {
                            foreach (WLAN wlan in WlanObjects)
                            {
                                wlan.InitializeAdapterPowerMonitors();
                            }
                        }
                    }    
                }

            }

            public bool AccessPoint
            {
                get
                {
                    return m_AccessPoint;
                }
                set
                {
                    m_AccessPoint = value;
                    if (m_AccessPoint)
                    {
                        lock (WlanObjects)
                        {
                            foreach (WLAN wlan in WlanObjects)
                            {
                                wlan.InitializeAccesspointMonitors();
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Called from MonitorSettings while WlanObjects is locked; it goes through the Adapters
        /// property, which throws for a disposed instance.
        /// </summary>
        internal void InitializeAdapterPowerMonitors()
        {
            this.Adapters.InitializePowerMonitoring();
        }

        internal void InitializeAccesspointMonitors()
        {
            this.Adapters.InitializeAccesspointMonitoring();
        }

    }

	// UserCreds Override class
	public class UserCredsOverride
	{
		private bool m_bDisposed;
		internal WLAN m_clsWLAN;
		/// <summary>
		/// Local copy of the user's credentials; Override reads from it, and Reset clears it only
		/// after a successful native reset.
		/// </summary>
		internal Authentication.UserCred m_clsUserCreds;

		
		#region Constructors and destructor
		internal UserCredsOverride(WLAN wlan)
		{
			m_clsWLAN = wlan;
			m_clsUserCreds = new Symbol.Fusion.WLAN.Authentication.UserCred();
		}

		~UserCredsOverride()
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
		/// Both paths just drop the credentials and set the flag.
		/// </summary>
		void Dispose(bool disposing)
		{
			if(!m_bDisposed)
			{
				m_clsUserCreds = null;
				m_bDisposed = true;
			}
		}			
		#endregion

		#region Public property
		public Authentication.UserCred UserCreds
		{
			get
			{
				if(m_bDisposed)
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				else
					return m_clsUserCreds;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Refused after Dispose or in STATISTICS_MODE; copies the current user name, domain,
		/// password and certificate hash into the native struct and sends it with the WLAN's
		/// handle.
		/// </summary>
		public FusionResults Override(bool bPromptForCredentials, bool bProfileCredentialsPrecedence)
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			if(m_clsWLAN.m_accessType == FusionAccessType.STATISTICS_MODE)
				throw new Exception(Resources.GetString("NotInStatMode"));


			FINTRF_UserCredential_3 userCredential = new FINTRF_UserCredential_3();

			userCredential.SetValues(
				bPromptForCredentials,
				bProfileCredentialsPrecedence,
				UserCreds.UserName,
				UserCreds.Domain,
				UserCreds.PassWord,
				UserCreds.UserCertHash);

			return m_clsWLAN.m_clsWLANMarshal.UserCredentialWLANOverride(ref m_clsWLAN.m_FusionHandle, ref userCredential);
		}

		public FusionResults Reset()
		{
			if(m_bDisposed)
				throw new Exception(Resources.GetString("DisposedObjectAccess"));

			if(m_clsWLAN.m_accessType == FusionAccessType.STATISTICS_MODE)
				throw new Exception(Resources.GetString("NotInStatMode"));

			// The local fields are cleared only on SUCCESS, and UserCertHash is left as it is.
			FusionResults retVal = m_clsWLAN.m_clsWLANMarshal.UserCredentialWLANReset(ref m_clsWLAN.m_FusionHandle);
			if(retVal == FusionResults.SUCCESS)
			{
				UserCreds.Domain = "";
				UserCreds.UserName = "";
				UserCreds.PassWord = "";
			}
			return retVal;
		}


		#endregion

	}
}
