/*
 * Wraps a Symbol RFID3 RFIDReader behind the IRFIDReader interface as an abstract base; derived
 * classes supply configuration parsing, name validation and model-specific members, many of which
 * throw NotSupportedException here. Construction validates the name, resolves the XSD path, then
 * calls ReadConfig and Init. Connect registers the reader with ReaderFactory, opens the library
 * connection, builds GPI, antenna and capability state, and starts a background thread that polls
 * IsConnected and raises management events. Library callbacks drive the rest: ReadNotify turns
 * each tag into an EPCTag and raises TagEvent, while StatusNotify tracks GPI levels and sets or
 * resets the inventory and access AutoResetEvents that GetTags and the write methods wait on. Each
 * public event has its own lock for subscribing and for copying its handlers, and
 * ReaderFactory.FullFramework chooses between BeginInvoke delivery and synchronous delivery for
 * tag and input events.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Net;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

using Symbol.RFID3;
using Symbol.RFID3.TagAccess;
using Symbol.RFID3.Antennas;


namespace TelbeLix
{
    ///<Summary>RFID2.0 Reader.cs</Summary>
    ///<Type>Protected</Type>
    ///<Summary>This is a abstract class for Readers supported.</Summary>
    abstract class Reader : IRFIDReader, IDisposable
    {

        #region Variables
        #region eventhandlerVariables
        /// <summary>
        /// Each event gets its own lock. The event's add and remove accessors take it, and so do
        /// FireEventSync and FireEventAsyc while copying the invocation list, so a subscription
        /// change on one event never waits on delivery of another.
        /// </summary>
        private object tagEventLock = new object();
        private object inputStatusNotifyEventLock = new object();
        private object managementEventLock = new object();
        private object motionSensorEventLock = new object();
        private object proximitySensorEventLock = new object();
        private object rfidStatusMonitorEventLock = new object();
        private object triggerEventLock = new object();
        #endregion eventhandlerVariables

        /// <summary>
        /// Built at the end of Connect from the library's capabilities; until then the
        /// ReaderCapability property returns null.
        /// </summary>
        protected ReaderCapability m_ReaderCapability;
        /// <summary>
        /// Bounds of the 0–255 power scale that SetAntennas produces and SetAntennaConfiguration
        /// maps back onto the reader's power index table; exposed as MaxTxPower and MinTxPower.
        /// </summary>
        protected int m_txMax = 255, m_txMin = 0;
        /// <summary>
        /// Defaults used until Connect replaces them with the GPI and GPO port counts reported by
        /// the library; GetIOStatus sizes its result arrays from these.
        /// </summary>
        protected int m_NumGPIs = 6, m_NumGPOs = 6;
        protected ReaderInfo m_ReaderInfo = null;
        /// <summary>
        /// Filled by SetAntennas during Connect with one entry per available antenna in port order,
        /// so slot i holds library antenna i + 1. It is null before that, which makes NoOfAntenna,
        /// GetAntennaNames and both antenna configuration methods throw ReaderException.
        /// </summary>
        protected AntennaConfig[] m_Antennas = null;
        /// <summary>
        /// Static, so the array assigned by Init is shared by every Reader instance, and the last
        /// Init on any instance decides its contents.
        /// </summary>
        protected static TagType[] m_TagTypesSupported = null;
        protected ReaderModel m_Model = null;
        protected string m_ReaderName = string.Empty, m_IPAddress = string.Empty, m_ReaderDescription = string.Empty, m_Vendor = "Symbol";
        protected string m_XSDFile = string.Empty;
        /// <summary>
        /// Starts as ONDEMAND and changes only in SetReaderMode, after the mode switch succeeds;
        /// api3GetTags and SetAntennaConfiguration branch on it.
        /// </summary>
        protected ReadMode m_ReadMode = ReadMode.ONDEMAND;
        /// <summary>
        /// Written by Connect, Disconnect, the status monitor thread and the library disconnect
        /// callback, and carried in every ManagementEventArgs.
        /// </summary>
        protected ReaderStatus m_ReaderStatus = ReaderStatus.OFFLINE;
        /// <summary>
        /// Set by Disconnect so the status monitor thread stops calling CheckReaderStatus and
        /// leaves the OFFLINE status alone; Connect clears it again.
        /// </summary>
        protected bool disconnecting = false;
        /// <summary>
        /// Static logger obtained once in the static constructor and shared by all instances; the
        /// DebugMode setter can switch its level off. Several methods log through
        /// ReaderFactory.logger instead.
        /// </summary>
        protected static ILogger logger = null;
        /// <summary>
        /// Library reader object, created by Init only while it is still null. Nearly every
        /// operation below dereferences it, so calling them before Init has run ends in a
        /// NullReferenceException, usually wrapped in ReaderException.
        /// </summary>
        public RFIDReader rfid3Reader;

        /// <summary>
        /// Set by StopStatusMonitorThread to end the timed wait in StatusMonitorThread early. Being
        /// an AutoResetEvent, the waiting thread's wake consumes the signal, so the next monitor
        /// thread starts with it cleared.
        /// </summary>
        private AutoResetEvent stopStatusMonitor = new AutoResetEvent(false);
        /// <summary>
        /// Array indicating the status of the gpis
        /// </summary>
        bool[] gpiPins;
        /// <summary>
        /// Created by Init. Events_StatusNotify resets them when an inventory or access starts and
        /// sets them when it stops, and api3GetTags, api3WriteTagID and api3WriteTag block on them
        /// until the operation ends.
        /// </summary>
        AutoResetEvent m_InventoryComplete, m_AccessComplete;
        /// <summary>
        /// Read only by Init, which hands it to the RFIDReader constructor as the command timeout,
        /// cast to uint.
        /// </summary>
        private int m_CommandTimeout;
        /// <summary>
        /// Pins selected for notification
        /// </summary>
        bool[] m_SelectedGPIPinsForNotification;
        /// <summary>
        /// Thread running StatusMonitorThread. StartStatusMonitorThread stops any existing one
        /// before creating a new one, so repeated starts do not leave two pollers on one instance.
        /// </summary>
        Thread m_StatusMonitorThread;
        /// <summary>
        /// Monitor interval in seconds.
        /// </summary>
        static int m_StatusMonitorIntervalSec = 15;
        /// <summary>
        /// Whether the log file is enabled or not
        /// </summary>
        protected static bool debugModeOn = true;
        /// <summary>
        /// Name of the log File.
        /// </summary>
        private static string logFileName = "SymReaderLog.txt";
        private static int logFileSize = 100000;

        private static FileInfo logFile = null;

        private static string buildVersion = "1.8";
        #endregion Variables

        #region HelperMethod

        /// <summary>
        /// Runs once before the type is first used, so logger is already set when any constructor
        /// logs its first message.
        /// </summary>
        static Reader()
        {
            logger = Logger.GetInstance();
        }

        #region EventHelpers
        /// <summary>
        /// Fires when a tag is read
        /// </summary>
        private event ReaderEventHandler tagEvent;
        /// <summary>
        /// Fires when there is a change in the input status
        /// </summary>
        private event ReaderEventHandler inputStatusNotifyEvent;
        /// <summary>
        /// Fires when reader status changes
        /// </summary>
        private event ReaderEventHandler managementEvent;
        /// <summary>
        /// Fires when motion of reader is detected(not used currently)
        /// </summary>
        private event ReaderEventHandler motionSensorEvent, proximitySensorEvent, triggerPressedEvent;
        /// <summary>
        /// Fires when rfid module status changes
        /// </summary>
        private event ReaderEventHandler rfidStatusMonitorEvent;
        #endregion EventHelpers
        #region Constructor
        /// <summary>
        /// Held for the whole of Connect and Disconnect so the two cannot interleave on one
        /// instance; other operations do not take it.
        /// </summary>
        private object executeLock = new object();
        /// <summary>
        /// Creates instance of Reader class.
        /// </summary>
        /// <param name="readerName">Unique ID of the reader in the system.</param>
        /// <param name="configStream">Stream containing Host specific settings and antenna specific settings. </param>
        public Reader(String readerName, Stream configStream)
        {
            // ValidateReaderName is virtual and runs from this base constructor before the null
            // checks, so a derived override sees its own field initializers but not its
            // constructor body. The base version throws NotSupportedException, so derived classes
            // must override it for construction to succeed.
            logger.Info(readerName + ": Initializing Reader...");

            ValidateReaderName(readerName);

            if (readerName == null || readerName == string.Empty)
            {
                throw new ReaderException("Reader name cannot be empty");
            }

            if (configStream == null)
            {
                throw new ReaderException("Invalid config stream");
            }

            m_ReaderName = readerName;
            string xsdFilePath = string.Empty;

            // The XSD path is rooted either at the application base directory or at the folder of
            // this assembly's module file, and then combined with whatever m_XSDFile holds at this
            // point.
            if (ReaderFactory.FullFramework)
            {
                xsdFilePath = AppDomain.CurrentDomain.BaseDirectory;

                //Account for the trailing backslash
                if (!(xsdFilePath.EndsWith(@"\")))
                    xsdFilePath = xsdFilePath + @"\";

                m_XSDFile = xsdFilePath + m_XSDFile;
            }
            else
            {
                //Modified the code to get the path of the executing assembly
                xsdFilePath = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;

                //Replace the ManifestModuleName with the String
                xsdFilePath = xsdFilePath.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, m_XSDFile);

                // The module file name inside its full path is replaced by m_XSDFile, so a module
                // at \App\Lib.dll with m_XSDFile x.xsd gives \App\x.xsd. Replace swaps every
                // occurrence, so a folder name containing the module name changes as well.
                m_XSDFile = xsdFilePath;

            }

            // ReadConfig must run before Init, because Init builds the RFIDReader from m_IPAddress
            // and m_CommandTimeout. The base ReadConfig throws NotSupportedException, so this
            // constructor needs a derived override of it.
            ReadConfig(configStream);
            Init();

            logger.Info(readerName + ": Reader Initialized...");

        }

        /// <summary>
        /// Creates instance of Reader class.
        /// </summary>
        /// <param name="readerName">Unique ID of the reader in the system.</param>
        /// <param name="configString">String containing Host specific settings and antenna specific settings. </param>

        public Reader(String readerName, String configString)
        {
            // Same sequence as the stream constructor, but invalid arguments raise
            // InvalidParameterException instead of ReaderException.
            logger.Info(readerName + ": Initializing Reader...");

            ValidateReaderName(readerName);

            if (readerName == null || readerName == string.Empty)
            {
                throw new InvalidParameterException("Reader name cannot be empty");

            }

            if (configString == null)
            {
                throw new InvalidParameterException("Invalid config stream");

            }

            // The configuration text is encoded as UTF-8 into a MemoryStream so it goes through
            // the same ReadConfig path as the stream constructor.
            Stream configStream = new MemoryStream(Encoding.UTF8.GetBytes(configString));
            m_ReaderName = readerName;
            string xsdFilePath = string.Empty;

            if (ReaderFactory.FullFramework)
            {
                xsdFilePath = AppDomain.CurrentDomain.BaseDirectory;

                //Account for the trailing backslash
                if (!(xsdFilePath.EndsWith(@"\")))
                    xsdFilePath = xsdFilePath + @"\";

                m_XSDFile = xsdFilePath + m_XSDFile;
            }
            else
            {
                //Modified the code to get the path of the executing assembly
                xsdFilePath = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;

                //Replace the ManifestModuleName with the String
                xsdFilePath = xsdFilePath.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, m_XSDFile);

                m_XSDFile = xsdFilePath;
            }

            ReadConfig(configStream);
            Init();
            logger.Info(readerName + ": Reader Initialized");

        }


        public Reader(String readerName)
        {
            // Only validates and stores the name: no configuration is read and Init is not called,
            // so rfid3Reader and both completion events stay null until something else creates
            // them.
            logger.Info(readerName + ": Initializing Reader...");
            ValidateReaderName(readerName);
            m_ReaderName = readerName;
            logger.Info(readerName + ": Reader Initialized...");

        }



        #endregion Constructor
        /// <summary>
        /// Subscribe to this event to receive notifications for Tag Read events
        /// </summary>
        public event ReaderEventHandler TagEvent
        {
            // The custom accessors take tagEventLock, the same lock FireEventSync and
            // FireEventAsyc hold while copying the handler list, so a subscribe or unsubscribe
            // cannot race with that copy. The accessors below follow the same pattern with their
            // own locks.
            add
            {
                lock (tagEventLock)
                {
                    tagEvent += value;
                }
            }
            remove
            {
                lock (tagEventLock)
                {
                    tagEvent -= value;
                }
            }
        }

        #region EventProperties

        /// <summary>
        /// Subscribe to this event to receive Input status notifications
        /// </summary>
        public event ReaderEventHandler InputStatusNotifyEvent
        {
            add
            {
                lock (inputStatusNotifyEventLock)
                {
                    inputStatusNotifyEvent += value;
                }
            }
            remove
            {
                lock (inputStatusNotifyEventLock)
                {
                    inputStatusNotifyEvent -= value;
                }
            }
        }

        /// <summary>
        /// Subscribe to this event to receive reader management notifications. 
        ///</summary>
        public event ReaderEventHandler ManagementEvent
        {
            add
            {
                lock (managementEventLock)
                {
                    managementEvent += value;
                }
            }
            remove
            {
                lock (managementEventLock)
                {
                    managementEvent -= value;
                }
            }
        }

        /// <summary>
        /// Raised only through FireRFIDStatusMonitorEventSync or FireRFIDStatusMonitorEventAsync,
        /// which take the module status flag from their caller.
        /// </summary>
        public event ReaderEventHandler RFIDStatusMonitorEvent
        {
            add
            {
                lock (rfidStatusMonitorEventLock)
                {
                    rfidStatusMonitorEvent += value;
                }
            }
            remove
            {
                lock (rfidStatusMonitorEventLock)
                {
                    rfidStatusMonitorEvent -= value;
                }
            }
        }

        /// <summary>
        /// Motion, proximity and trigger events have no source in this class; they are raised only
        /// when code calls their Fire helpers with raw sensor values or a trigger state.
        /// </summary>
        public event ReaderEventHandler MotionSensorEvent
        {
            add
            {
                lock (motionSensorEventLock)
                {
                    motionSensorEvent += value;
                }
            }
            remove
            {
                lock (motionSensorEventLock)
                {
                    motionSensorEvent -= value;
                }
            }
        }

        public event ReaderEventHandler ProximitySensorEvent
        {
            add
            {
                lock (proximitySensorEventLock)
                {
                    proximitySensorEvent += value;
                }
            }
            remove
            {
                lock (proximitySensorEventLock)
                {
                    proximitySensorEvent -= value;
                }
            }
        }
        public event ReaderEventHandler TriggerPressedEvent
        {
            add
            {
                lock (triggerEventLock)
                {
                    triggerPressedEvent += value;
                }
            }
            remove
            {
                lock (triggerEventLock)
                {
                    triggerPressedEvent -= value;
                }
            }
        }


        #endregion EventProperties

        /// <summary>
        /// Sets the Reader's read mode
        /// </summary>
        protected virtual void SetReaderMode(ReadMode readMode)
        {
            // Throws CommunicationException unless the last known status is ONLINE. AUTONOMOUS
            // attaches the tag handler and starts an inventory; ONDEMAND stops it and detaches the
            // handler. m_ReadMode is assigned only after the switch returns, so a failing start or
            // stop leaves the previous mode recorded.
            logger.Info(m_IPAddress + ": SetReaderMode: Started");
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            switch (readMode)
            {
                case ReadMode.AUTONOMOUS:
                    StartContRead();
                    break;
                case ReadMode.ONDEMAND:
                    StopContRead();
                    break;
                default:
                    throw (new NotSupportedException(readMode + " readMode is not supported for this model."));
            }
            m_ReadMode = readMode;
            logger.Info(m_IPAddress + ": SetReaderMode: Executed Succesfully");

        }
        #region StatusMonitor
        protected void StartStatusMonitorThread()
        {
            try
            {
                // Any running monitor is stopped first, so a repeated Connect does not leave two
                // threads polling. Failures are logged at Info level and swallowed, so the caller
                // cannot tell that the thread did not start.
                logger.Info(m_IPAddress + ": Starting StatusMonitor Thread...");
                if (m_StatusMonitorThread != null)
                {
                    StopStatusMonitorThread();
                }

                m_StatusMonitorThread = new Thread(new ThreadStart(StatusMonitorThread));
                m_StatusMonitorThread.Name = "StatusMonitorThread";
                m_StatusMonitorThread.Priority = ThreadPriority.Normal;
                m_StatusMonitorThread.Start();
                logger.Info(m_IPAddress + ":  StatusMonitor Thread Started...");
            }
            catch (Exception ex)
            {
                logger.Info(m_IPAddress + ": Error in StartStatusMonitorThread:" + ex.Message);
            }
        }

        protected void StopStatusMonitorThread()
        {
            try
            {
                logger.Info(m_IPAddress + ": Stopping StatusMonitor Thread...");
                if (m_StatusMonitorThread != null)
                {
                    // The signal wakes the wait in StatusMonitorThread; if the thread has not
                    // exited within 1000 ms it is aborted. The field is cleared either way, so a
                    // later start always creates a fresh thread.
                    stopStatusMonitor.Set();
                    m_StatusMonitorThread.Join(1000);
                    if (m_StatusMonitorThread.IsAlive)
                    {
                        m_StatusMonitorThread.Abort();
                    }
                    m_StatusMonitorThread = null;
                }
                logger.Info(m_IPAddress + ": StatusMonitor Thread Stopped...");
            }
            catch (Exception ex)
            {
                logger.Info(m_IPAddress + ": Error in StopStatusMonitorThread:" + ex.Message);
            }
        }

        private void StatusMonitorThread()
        {
            // WaitOne returns false on timeout, so the body runs once per interval, and true once
            // stopStatusMonitor is set, which ends the loop. The interval is read on every pass,
            // so a new StatusMonitorIntervalSec applies from the next wait; the default 15 gives a
            // 15000 ms wait.
            while (!stopStatusMonitor.WaitOne(m_StatusMonitorIntervalSec * 1000, false))
            {
                try
                {
                    //Check status
                    try
                    {
                        // While disconnecting, the status stays as Disconnect set it, yet the
                        // finally block below still raises a management event every interval.
                        if (!disconnecting)
                        {
                            m_ReaderStatus = CheckReaderStatus() ? ReaderStatus.ONLINE : ReaderStatus.OFFLINE;
                        }

                    }
                    catch (CommunicationException)
                    {
                        // A CommunicationException from the check marks the reader OFFLINE; any
                        // other exception sets ONLINE.
                        m_ReaderStatus = ReaderStatus.OFFLINE;
                    }
                    catch (Exception ex)
                    {
                        m_ReaderStatus = ReaderStatus.ONLINE;
                        string errString = ex.Message;
                    }
                    finally
                    {
                        // Runs after every pass, whether the check succeeded, failed or was
                        // skipped, so management subscribers receive the current status every
                        // interval and not only when it changes.
                        FireManagementEventAsync();
                    }
                }
                catch (ThreadAbortException)
                {
                    // ResetAbort cancels the abort raised by StopStatusMonitorThread so the thread
                    // leaves the loop through break instead of terminating with the exception.
                    Thread.ResetAbort();
                    break;
                }
                catch (Exception e)
                {
                    string eMsg = e.Message;
                }
            }//while
        }

        protected bool CheckReaderStatus()
        {
            // Reports false while no library reader exists; otherwise the result is the library's
            // IsConnected flag.
            if (rfid3Reader == null)
            {
                return false;
            }
            return rfid3Reader.IsConnected;
        }
        #endregion StatusMonitor
        #region EventFirerHelpers
        internal void FireTagReadEventSync(IRFIDTag[] tags)
        {
            // Does nothing without subscribers or with a null or empty array; otherwise every
            // handler runs on the calling thread before this method returns.
            logger.Verbose((m_IPAddress + ": Entering FireTagReadEventSync..."));

            if (tagEvent == null) return;
            if (tags == null || tags.Length == 0) return;

            TagEventArgs eArg = new TagEventArgs(m_ReaderName, tags);
            FireEventSync(tagEventLock, ref tagEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireTagReadEventSync..."));
        }

        protected void FireInputStatusChangeEventSync(bool[] pins)
        {
            logger.Verbose((m_IPAddress + ": Entering FireInputStatusChangeEventSync..."));

            if (inputStatusNotifyEvent == null) return;
            if (pins == null || pins.Length == 0) return;

            GPIStatusEventArgs eArg = new GPIStatusEventArgs(m_ReaderName, pins);
            FireEventSync(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireInputStatusChangeEventSync..."));
        }

        protected void FireManagementEventSync()
        {
            logger.Verbose((m_IPAddress + ": Entering FireManagementEventSync..."));

            if (managementEvent == null) return;
            // The args are built from the status and the antenna array as they are at the moment
            // of firing.
            ManagementEventArgs eArg = new ManagementEventArgs(m_ReaderName, m_ReaderStatus, m_Antennas);
            FireEventSync(managementEventLock, ref managementEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireManagementEventSync..."));
        }

        protected void FireRFIDStatusMonitorEventSync(bool rfidModuleStatus)
        {
            logger.Verbose((m_IPAddress + ": Entering FireRFIDStatusMonitorEventSync..."));

            if (rfidStatusMonitorEvent == null) return;
            // Unlike the other synchronous firers, any exception while building the args or firing
            // is swallowed here, so the caller never sees it.
            try
            {
                RFIDStatusMonitorEventArgs eArg = new RFIDStatusMonitorEventArgs(m_ReaderName, rfidModuleStatus);
                FireEventSync(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent, eArg);
                logger.Verbose((m_IPAddress + ": Leaving FireRFIDStatusMonitorEventSync..."));
            }
            catch { }
        }


        internal void FireMotionSensorEventSync(ushort xMotion, ushort yMotion, ushort zMotion)
        {
            logger.Verbose((m_IPAddress + ": Entering FireMotionSensorEventSync..."));

            if (motionSensorEvent == null) return;
            MotionEventArgs eArg = new MotionEventArgs(m_ReaderName, xMotion, yMotion, zMotion);
            FireEventSync(motionSensorEventLock, ref motionSensorEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireMotionSensorEventSync..."));
        }
        internal void FireProximitySensorEventSync(ushort proximity)
        {
            logger.Verbose((m_IPAddress + ": Entering FireProximitySensorEventSync..."));

            if (proximitySensorEvent == null) return;
            ProximityEventArgs eArg = new ProximityEventArgs(m_ReaderName, proximity);
            FireEventSync(proximitySensorEventLock, ref proximitySensorEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireProximitySensorEventSync..."));

        }

        internal void FireTriggerPressedEventSync(TriggerState triggerState)
        {
            logger.Verbose((m_IPAddress + ": Entering FireTriggerPressedEventSync..."));

            if (triggerPressedEvent == null) return;
            TriggerEventArgs eArg = new TriggerEventArgs(m_ReaderName, triggerState);
            FireEventSync(triggerEventLock, ref triggerPressedEvent, eArg);

            logger.Verbose((m_IPAddress + ": Leaving FireTriggerPressedEventSync..."));
        }

        /// <summary>
        /// Fires the event to all particular subscribers in a synchrous fasion depending on the lock obj passed.
        /// Likewise events should pass their own lock instances.
        /// </summary>
        /// <param name="lockObj"></param>
        /// <param name="handler"></param>
        /// <param name="args"></param>
        private void FireEventSync(object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args)
        {
            // The handler list is copied under the event's lock and invoked outside it, so a
            // handler can subscribe or unsubscribe without blocking, and such changes take effect
            // from the next firing.
            if (handler == null)
            {
                return;
            }

            Delegate[] tempHandlerList = null;
            lock (lockObj)
            {
                tempHandlerList = handler.GetInvocationList();
            }

            foreach (Delegate handlerDelegate in tempHandlerList)
            {
                ReaderEventHandler innerHandler = (ReaderEventHandler)handlerDelegate;
                try
                {
                    // Handlers run one after another on this thread, so a slow handler delays all
                    // that follow it; an exception from one is discarded and later handlers still
                    // run.
                    innerHandler.Invoke(this, args);
                }
                catch { }//failure of firing an event to one participant should not affect others.
            }
        }
        /// <summary>
        /// Fires the event to all particular subscribers in an asynchronous fashion depending on the lock obj passed.
        /// Likewise events should pass their own lock instances.
        /// </summary>
        /// <param name="lockObj"></param>
        /// <param name="handler"></param>
        /// <param name="args"></param>
        /// <param name="asyncCallback"></param>
        private void FireEventAsyc(object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args, AsyncCallback asyncCallback)
        {
            // Same copy under lock as FireEventSync, but each handler is started with BeginInvoke
            // and this method returns without waiting, so handlers can run concurrently and finish
            // in any order. The callback passed in completes each call later.
            if (handler == null)
            {
                return;
            }
            Delegate[] tempHandlerList = null;
            lock (lockObj)
            {
                tempHandlerList = handler.GetInvocationList();
            }

            foreach (Delegate handlerDelegate in tempHandlerList)
            {
                ReaderEventHandler innerHandler = (ReaderEventHandler)handlerDelegate;
                try
                {
                    // Each subscriber is started on a separate asynchronous delegate call. The
                    // callback receives the async result, and the handler itself is passed as the
                    // state object.
                    innerHandler.BeginInvoke(this, args, asyncCallback, innerHandler);
                }
                catch { }//failure of firing an event to one participant should not affect others.
            }
        }

        protected void FireTagReadEventAsync(IRFIDTag[] tag)
        {
            logger.Verbose((m_IPAddress + ": Entering FireTagReadEventAsync..."));

            // Only a null array is rejected here; an empty array is still delivered, unlike
            // FireTagReadEventSync, which drops it.
            if (tagEvent == null)
                return;

            if (tag == null)
                return;

            TagEventArgs eArg = new TagEventArgs(m_ReaderName, tag);
            AsyncCallback asyncCallback = new AsyncCallback(TagReadEventCallback);
            FireEventAsyc(tagEventLock, ref tagEvent, eArg, asyncCallback);

            logger.Verbose((m_IPAddress + ": Leaving FireTagReadEventAsync..."));
        }

        private void TagReadEventCallback(IAsyncResult iResult)
        {
            // The handler returns as AsyncState. EndInvoke rethrows any exception the handler
            // raised, and that handler is then removed through the TagEvent accessor, so a
            // subscriber that throws once stops receiving tags on this asynchronous path, while
            // the synchronous path keeps it.
            IAsyncResult ar = iResult;
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
                try
                {
                    this.TagEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }
        protected void FireInputStatusChangeEventASync(bool[] gpiStatusPins)
        {
            logger.Verbose((m_IPAddress + ": Entering FireInputStatusChangeEventASync..."));

            if (inputStatusNotifyEvent == null)
                return;
            if (gpiStatusPins == null)
                return;

            GPIStatusEventArgs eArg = new GPIStatusEventArgs(m_ReaderName, gpiStatusPins);
            AsyncCallback asyncCallback = new AsyncCallback(InputStatusChangeEventCallback);
            FireEventAsyc(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, eArg, asyncCallback);

            logger.Verbose((m_IPAddress + ": Leaving FireInputStatusChangeEventASync..."));
        }

        private void InputStatusChangeEventCallback(IAsyncResult iResult)
        {
            // Same pattern as the tag callback: a handler whose call ended in an exception is
            // removed directly from inputStatusNotifyEvent and gets no further GPI notifications.
            IAsyncResult ar = iResult;
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();     //to remove the warning no use
                try
                {
                    inputStatusNotifyEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }
        /// <summary>
        /// Fire the management Event to the subscribers.
        /// </summary>
        protected virtual void FireManagementEventAsync()
        {
            // Virtual so a derived class can change delivery. Connect, Disconnect and every
            // status-monitor pass call it; handlers that throw are dropped by
            // ManagementEventCallBack.
            if (managementEvent == null)
                return;

            ManagementEventArgs eArg = new ManagementEventArgs(m_ReaderName, m_ReaderStatus, m_Antennas);

            AsyncCallback asyncCallback = new AsyncCallback(ManagementEventCallBack);
            FireEventAsyc(managementEventLock, ref managementEvent, eArg, asyncCallback);
        }

        protected void FireRFIDStatusMonitorEventAsync(bool rfidEnabled)
        {
            logger.Verbose((m_IPAddress + ": Entering FireRFIDStatusMonitorEventAsync..."));

            if (rfidStatusMonitorEvent == null)
                return;

            RFIDStatusMonitorEventArgs eArg = new RFIDStatusMonitorEventArgs(m_ReaderName, rfidEnabled);

            AsyncCallback asyncCallback = new AsyncCallback(RFIDStatusMonitorEventCallBack);
            FireEventAsyc(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent, eArg, asyncCallback);

            logger.Verbose((m_IPAddress + ": Leaving FireRFIDStatusMonitorEventAsync..."));
        }

        private void ManagementEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            // A management subscriber whose call throws is removed from managementEvent and
            // receives no further status reports.
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
                try
                {
                    this.managementEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }
        private void RFIDStatusMonitorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
                try
                {
                    this.rfidStatusMonitorEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }

        protected void FireMotionSensorEventAsync(ushort xMotion, ushort yMotion, ushort zMotion)
        {
            logger.Verbose((m_IPAddress + ": Entering FireMotionSensorEventAsync..."));

            if (motionSensorEvent == null) return;
            MotionEventArgs eArg = new MotionEventArgs(m_ReaderName, xMotion, yMotion, zMotion);
            AsyncCallback asyncCallback = new AsyncCallback(MotionSensorEventCallBack);
            FireEventAsyc(motionSensorEventLock, ref motionSensorEvent, eArg, asyncCallback);

            logger.Verbose((m_IPAddress + ": Leaving FireMotionSensorEventAsync..."));
        }
        private void MotionSensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
                try
                {
                    motionSensorEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }

        protected void FireProximitySensorEventAsync(ushort proximity)
        {
            logger.Verbose((m_IPAddress + ": Entering FireProximitySensorEventAsync..."));

            if (proximitySensorEvent == null) return;
            ProximityEventArgs eArg = new ProximityEventArgs(m_ReaderName, proximity);
            AsyncCallback asyncCallback = new AsyncCallback(ProximitySensorEventCallBack);
            FireEventAsyc(proximitySensorEventLock, ref proximitySensorEvent, eArg, asyncCallback);

            logger.Verbose((m_IPAddress + ": Leaving FireProximitySensorEventAsync..."));
        }

        private void ProximitySensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler callMeBack = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (callMeBack != null)
                {
                    callMeBack.EndInvoke(ar);
                }
            }
            catch (Exception)
            {
                try
                {
                    proximitySensorEvent -= callMeBack;
                }
                catch { }
                return;
            }
        }
        #endregion EventFirerHelpers

        #region RM_Methods

        /// <summary>
        /// Starts autonomous mode reading of tags.
        /// </summary>
        protected void StartContRead()
        {
            // The handler is attached before Perform so tags from the first inventory round
            // already reach Events_ReadNotify. Library OperationFailureExceptions propagate
            // unchanged; anything else is logged together with its inner exception and wrapped in
            // ReaderException.
            logger.Verbose((m_ReaderName + ": Entering StartContRead..."));
            try
            {
                rfid3Reader.Events.ReadNotify += new Symbol.RFID3.Events.ReadNotifyHandler(Events_ReadNotify);
                rfid3Reader.Actions.Inventory.Perform();
            }
            catch (Symbol.RFID3.OperationFailureException oferr)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error :  : " + oferr.Message + " : " + oferr.StatusDescription + " : " + oferr.VendorMessage);
                throw;
            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                if (ex.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + ex.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting Autonomous mode", ex);
            }

            logger.Verbose((m_ReaderName + ": Leaving StartContRead..."));
        }

        protected void StopContRead()
        {
            logger.Verbose((m_ReaderName + ": Leaving Entering..."));
            try
            {
                // The inventory is stopped before the handler is detached. Removing a newly
                // created delegate works because delegates with the same target and method compare
                // equal, so each call removes one subscription added by StartContRead.
                rfid3Reader.Actions.Inventory.Stop();
                rfid3Reader.Events.ReadNotify -= new Symbol.RFID3.Events.ReadNotifyHandler(Events_ReadNotify);
            }
            catch (Symbol.RFID3.OperationFailureException oferr)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StoptContRead : Error : " + oferr.Message + oferr.StatusDescription + " : " + oferr.VendorMessage);
                throw;
            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                if (ex.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error : " + ex.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting Ondemand mode", ex);

            }

            logger.Verbose((m_ReaderName + ": Leaving StopContRead..."));
        }

        protected virtual void StopTriggeredMode()
        {
            throw new NotSupportedException("StopTriggeredMode : Not implemented  for this model.");
        }
        protected virtual void StartTriggeredMode()
        {
            throw new NotSupportedException("StartTriggeredMode : Not implemented  for this model.");
        }

        #endregion RM_Methods
        #endregion HelperMethod

        #region IReader_HelperMethods
        /// <summary>
        /// The base version throws NotSupportedException; both configuration-taking constructors
        /// call it, so any derived class constructed through them must override it.
        /// </summary>
        protected virtual void ReadConfig(Stream configStream)
        {
            throw new NotSupportedException("ReadConfig : Not implemented  for this model.");
        }

        protected virtual void Init()
        {
            // Guarded by the null check, so a second call keeps the existing reader and completion
            // events. The command timeout is cast to uint, so a negative value such as -1 reaches
            // the library as 4294967295.
            if (rfid3Reader == null)
            {
                rfid3Reader = new RFIDReader(m_IPAddress, 0, (uint)m_CommandTimeout);
                m_InventoryComplete = new AutoResetEvent(false);
                m_AccessComplete = new AutoResetEvent(false);
                m_TagTypesSupported = new TagType[] { TagType.EPCClass1_GEN2 };
            }
        }

        protected virtual void DisposeReader()
        {
            // Disconnect dereferences rfid3Reader, so disposing an instance whose reader was never
            // created throws NullReferenceException.
            Disconnect();
        }
        protected virtual void SetReaderInfo()
        {

        }
        protected void SetAntennas()
        {
            try
            {
                // Rebuilds m_Antennas from the connected reader. Every failure, including the
                // no-antenna case, ends as a CommunicationException without an inner exception, so
                // the original message appears only in the log.
                ReaderFactory.logger.Info(m_ReaderName + ": SetAntennas: Started");

                if (rfid3Reader.Config.Antennas.AvailableAntennas.Length == 0)
                {
                    throw new InternalErrorException("No antenna found.");
                }
                // Create a new Antenna collection.
                m_Antennas = new AntennaConfig[rfid3Reader.Config.Antennas.AvailableAntennas.Length];
                // i tracks the array slot while antID is the library's 1-based port, so i equals
                // antID - 1 on every pass.
                int i = 0;
                // Note that the antennas are 1-based index.
                for (int antID = 1; antID <= rfid3Reader.Config.Antennas.AvailableAntennas.Length; antID++)
                {
                    // Get the tag protocols supported for the antenna.
                    ArrayList arTagTypes = new ArrayList();
                    arTagTypes.Add(TagType.EPCClass1_GEN2);
                    // Create the antenna name.
                    string antennaName = (string)("Antenna" + antID.ToString());
                    // Get the antenna configuration.
                    Symbol.RFID3.Antennas.Config antennaConfig = rfid3Reader.Config.Antennas[antID].GetConfig();
                    // Get the receive sensitivity.                    
                    int noOfSensitivityLevels = rfid3Reader.ReaderCapabilities.ReceiveSensitivityValues.Length;
                    // The library settings are turned into the 0–255 scale used by AntennaConfig.
                    uint rxSensitivity = (uint)(255 - (antennaConfig.ReceiveSensitivityIndex * 255) / noOfSensitivityLevels);
                    // Get the transmit power.
                    int noOfTxLevels = rfid3Reader.ReaderCapabilities.TransmitPowerLevelValues.Length;
                    // Indices map onto a 0–255 scale with truncating division: with 11 power
                    // levels, index 0 gives 255 and index 5 gives 255 - 1275 / 11 = 140, which
                    // SetAntennaConfiguration maps back to index 5. Sensitivity works the same
                    // way, so 4 levels at index 1 give 255 - 63 = 192.
                    uint txPower = (uint)(255 - (antennaConfig.TransmitPowerIndex * 255) / noOfTxLevels);
                    // Get the physical properties of the antenna port.
                    PhysicalProperties physProperties = rfid3Reader.Config.Antennas[antID].GetPhysicalProperties();
                    // Is the antenna connected?
                    bool isconnected = physProperties.IsConnected;
                    AntennaConfig antConfig = new AntennaConfig(antennaName, (TagType[])arTagTypes.ToArray(typeof(TagType)), rxSensitivity, txPower, isconnected, true);
                    // The recorded library port is what WriteTagID(string, AntennaConfig) later
                    // passes as its single-antenna filter.
                    antConfig.SetPortNumber(antID);
                    m_Antennas[i++] = antConfig;
                }
                ReaderFactory.logger.Info(m_ReaderName + ": SetAntennae: Completed Successfully");

            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetAntennas() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                throw new CommunicationException("Error in setting Antenna configuration.");
            }
        }

        #endregion IReader_HelperMethods

        public string SDKVersionNumber
        {
            get
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                string version = asm.GetName().Version.ToString().Replace(".0.0", string.Empty);
                return version;
            }
        }

        #region IReader_Methods

        /// <summary>
        /// This call will initialize the services that are necessary for interacting with the host reader device and activates communication. RFIDInterface begins receiving notifications once connection is established.
        /// </summary>
        public virtual void Connect()
        {
            lock (executeLock)
            {
                try
                {
                    // Clearing the flag lets the status monitor resume real status checks after an
                    // earlier Disconnect.
                    disconnecting = false;

                    #region AddingReaderToHash
                    //Check and add to hast
                    string readerName = string.Empty;
                    // When CheckReaderIp returns false, this reader is added to ReaderFactory's
                    // table. When it returns true with a different name, the connect is refused;
                    // with the same name nothing is added and the connect continues. The refusal
                    // is thrown inside the try, so the catch below wraps it in ReaderException
                    // with the InvalidParameterException as inner exception.
                    bool key = ReaderFactory.CheckReaderIp(this, out readerName);

                    if (key == false)
                        ReaderFactory.AddInReaderIpHash(this);
                    else if (readerName != m_ReaderName)
                    {
                        string newAddr = IpAddress + ":" + TcpPort;
                        throw new InvalidParameterException("Connect failed. \nReader with settings : " + newAddr + " is already connected.");
                    }
                    #endregion AddingReaderToHash
                    // The status is set to online after the library connect call. If that call
                    // throws, the address is released while the exception propagates.
                    try
                    {
                        rfid3Reader.Connect();
                    }
                    catch
                    {
                        m_ReaderStatus = ReaderStatus.OFFLINE;
                        ReaderFactory.RemoveFromReaderIpHash(this);
                        throw;
                    }
                    m_ReaderStatus = ReaderStatus.ONLINE;
                    // StatusNotify drives GPI tracking and the completion events, so it must be
                    // attached and the start and stop notifications enabled before GetTags or a
                    // write waits on m_InventoryComplete or m_AccessComplete.
                    rfid3Reader.Events.StatusNotify += new Symbol.RFID3.Events.StatusNotifyHandler(Events_StatusNotify);
                    rfid3Reader.Events.NotifyInventoryStartEvent = true;
                    rfid3Reader.Events.NotifyInventoryStopEvent = true;
                    rfid3Reader.Events.NotifyAccessStartEvent = true;
                    rfid3Reader.Events.NotifyAccessStopEvent = true;
                    rfid3Reader.Events.NotifyAntennaEvent = true;
                    rfid3Reader.Events.NotifyReaderDisconnectEvent = true;

                    rfid3Reader.Config.TraceLevel = TRACE_LEVEL.ERROR;
                    // Port counts from the library replace the default of six and size the GPI
                    // array and the GetIOStatus results.
                    m_NumGPOs = rfid3Reader.ReaderCapabilities.NumGPOPorts;
                    m_NumGPIs = rfid3Reader.ReaderCapabilities.NumGPIPorts;

                    if (gpiPins == null)
                    {
                        gpiPins = new bool[m_NumGPIs];
                    }
                    // gpiPins is allocated only on the first connect and refilled in place
                    // afterwards. Library GPI ports are 1-based, so slot i holds the enabled state
                    // of port i + 1.
                    for (int i = 0; i < m_NumGPIs; i++)
                    {
                        gpiPins[i] = rfid3Reader.Config.GPI[i + 1].IsEnabled;
                    }

                    m_ReaderInfo = new ReaderInfo(rfid3Reader.ReaderCapabilities.FirwareVersion, string.Empty,
                        rfid3Reader.ReaderCapabilities.ModelName, m_Vendor, string.Empty, string.Empty, string.Empty);
                    // Antennas are read before the monitor starts and before the first management
                    // event, so that event already carries the new antenna array.
                    SetAntennas();
                    StartStatusMonitorThread();
                    FireManagementEventAsync();

                    // The notification selection is reset to six cleared entries on every connect,
                    // regardless of m_NumGPIs; EnableInputStatusNotification(bool[]) writes into
                    // this array.
                    m_SelectedGPIPinsForNotification = new bool[] { false, false, false, false, false, false };
                    m_ReaderCapability = new ReaderCapability(true, true, false, false, rfid3Reader.ReaderCapabilities.IsHoppingEnabled,
                       true, rfid3Reader.ReaderCapabilities.IsUTCClockSupported, false, false, true, false);

                }
                catch (Symbol.RFID3.OperationFailureException oferr)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Connect : Error :  : " + oferr.Message + " : " + oferr.StatusDescription + " : " + oferr.VendorMessage);
                    throw;
                }
                catch (Exception ex)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Connect : Error : " + ex.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                    if (ex.InnerException != null)
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ": Connect : Error : " + ex.InnerException.Message);
                        ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.InnerException.StackTrace);
                    }
                    throw new ReaderException("Error in Connecting", ex);
                }
            }
        }

        public void Events_StatusNotify(object sender, Symbol.RFID3.Events.StatusEventArgs e)
        {
            // A GPI event updates one slot, converting the 1-based port to an index (port 3
            // updates gpiPins[2]), then reports the whole array. Start events reset their
            // completion event and stop events set it, which releases the waits in api3GetTags and
            // the write methods. A disconnect event marks the reader OFFLINE and raises a
            // management event.
            switch (e.StatusEventData.StatusEventType)
            {
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.GPI_EVENT:
                    gpiPins[e.StatusEventData.GPIEventData.PortNumber - 1] = e.StatusEventData.GPIEventData.GPIEvent;
                    ProcessInputStatusChangeEvents(gpiPins);
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.INVENTORY_START_EVENT:
                    m_InventoryComplete.Reset();
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT:
                    m_InventoryComplete.Set();
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.ACCESS_START_EVENT:
                    m_AccessComplete.Reset();
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT:
                    m_AccessComplete.Set();
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.ANTENNA_EVENT:
                    break;
                case Symbol.RFID3.Events.STATUS_EVENT_TYPE.READER_DISCONNECT_EVENT:
                    m_ReaderStatus = ReaderStatus.OFFLINE;
                    ProcessManagementEvents();
                    break;
            }
        }


        private void ProcessManagementEvents()
        {
            try
            {
                // Both branches fire synchronously, so the disconnect notice reaches subscribers
                // before the status callback returns; any exception is discarded.
                if (ReaderFactory.FullFramework)
                    FireManagementEventSync();
                else
                    FireManagementEventSync();
            }
            catch { }
        }

        private void CreateAPI2TagFromAPI3Tag(Symbol.RFID3.TagData api3Tag, ref EPCTag api2ReturnTag)
        {
            // TagID is a hex string read two characters at a time, so "3008A1" becomes the bytes
            // 0x30, 0x08 and 0xA1. A string of odd length makes the last Substring throw
            // ArgumentOutOfRangeException.
            byte[] tagID = new byte[api3Tag.TagID.Length / 2];
            for (int i = 0, j = 0; i < api3Tag.TagID.Length; i = i + 2, j++)
            {
                tagID[j] = Convert.ToByte(api3Tag.TagID.Substring(i, 2), 16);
            }
            EPCTag pc = new EPCTag(tagID);
            pc.SetAntennaName("Antenna" + api3Tag.AntennaID.ToString());
            // The antenna name is built as Antenna followed by the library antenna ID, the same
            // form SetAntennas uses, so a tag can be matched to its AntennaConfig by name.
            pc.LastSeen = api3Tag.SeenTime.UTCTime.LastSeenTimeStamp;

            pc.SetReaderName(m_ReaderName);
            // Memory bank data is decoded the same way as the ID; an empty string leaves the tag
            // without data.
            if (api3Tag.MemoryBankData.Length != 0)
            {
                byte[] tagData = new byte[api3Tag.MemoryBankData.Length / 2];
                for (int i = 0, j = 0; i < api3Tag.MemoryBankData.Length; i = i + 2, j++)
                {
                    tagData[j] = Convert.ToByte(api3Tag.MemoryBankData.Substring(i, 2), 16);
                }
                pc.SetTagData(tagData);
            }
            pc.TagType = TagType.EPCClass1_GEN2;
            api2ReturnTag = pc;
        }
        /// <summary>
        /// Tag Event handler for API3.
        /// </summary>
        public void Events_ReadNotify(object sender, Symbol.RFID3.Events.ReadEventArgs e)
        {
            // Each library notification carries one tag, which is converted and wrapped in a
            // one-element array before firing.
            EPCTag[] tags = new EPCTag[1];
            CreateAPI2TagFromAPI3Tag(e.ReadEventData.TagData, ref tags[0]);

            if (ReaderFactory.FullFramework)
                FireTagReadEventAsync(tags);
            else
                FireTagReadEventSync(tags);
        }

        /// <summary>
        /// Exceptions from firing are discarded here, so the library's status callback never sees
        /// them.
        /// </summary>
        private void ProcessInputStatusChangeEvents(bool[] gpiStatusPins)
        {
            try
            {
                if (ReaderFactory.FullFramework)
                    FireInputStatusChangeEventASync(gpiStatusPins);
                else
                    FireInputStatusChangeEventSync(gpiStatusPins);
            }
            catch { }
        }


        public void Disconnect()
        {
            lock (executeLock)
            {
                // The library connection is closed first, then the monitor is stopped, the status
                // set OFFLINE, subscribers notified, and the reader removed from ReaderFactory's
                // table so another reader with the same settings can connect.
                rfid3Reader.Disconnect();
                disconnecting = true;
                StopStatusMonitorThread();
                m_ReaderStatus = ReaderStatus.OFFLINE;
                FireManagementEventAsync();
                ReaderFactory.RemoveFromReaderIpHash(this);
            }
        }

        public virtual void KillTag(TagType tagType, byte[] tag)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void EraseTag(TagType tagType)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Get all the tags visible within the field of view of the reader.
        /// </summary>
        public virtual IRFIDTag[] GetTags()
        {
            // Antenna port 0 means no antenna filter: api3GetTags leaves the AntennaInfo null for
            // it.
            return GetTags(0);
        }

        public virtual IRFIDTag[] GetTags(int antennaPort)
        {
            return api3GetTags(null, null, 0, antennaPort);
        }

        public virtual IRFIDTag[] GetTags(TagDataLoc dataLoc)
        {
            // Supplying a data location switches api3GetTags from a plain inventory to a read
            // access, with no antenna filter and no singulation change.
            TagDataLoc_Internal dataLocIntl = new TagDataLoc_Internal(dataLoc.WordPointer, dataLoc.WordCount, dataLoc.MemBank);
            return api3GetTags(dataLocIntl, null, 0, 0);
        }

        public virtual IRFIDTag[] GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword)
        {
            TagDataLoc_Internal dataLocIntl = new TagDataLoc_Internal(dataLoc.WordPointer, dataLoc.WordCount, dataLoc.MemBank);
            Gen2Parameters_Internal gen2ParamsIntl = new Gen2Parameters_Internal();
            // Only the four Gen2 fields are copied into the internal wrapper; since this overload
            // always passes a data location, api3GetTags applies them on the read-access path.
            gen2ParamsIntl.gen2Params.sel = gen2Params.sel;
            gen2ParamsIntl.gen2Params.session = gen2Params.session;
            gen2ParamsIntl.gen2Params.startingQ = gen2Params.startingQ;
            gen2ParamsIntl.gen2Params.target = gen2Params.target;
            return api3GetTags(dataLocIntl, gen2ParamsIntl, accessPassword, 0);
        }

        private IRFIDTag[] api3GetTags(TagDataLoc_Internal dataLoc, Gen2Parameters_Internal gen2Params, uint accessPassword, int antennaPort)
        {
            EPCTag[] tags = null;
            SingulationControl original = null;

            // Events_ReadNotify is detached for the duration of this call; the finally block
            // reattaches it only when the recorded mode is AUTONOMOUS.
            rfid3Reader.Events.ReadNotify -= new Symbol.RFID3.Events.ReadNotifyHandler(Events_ReadNotify);
            try
            {
                AutoResetEvent opCompleteEvent = null;
                TriggerInfo trigInfo = new TriggerInfo();
                // The operation starts immediately and stops after one attempt or 10000 ms; the
                // same timeout also bounds the wait for the completion event below.
                trigInfo.StartTrigger.Type = START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE;
                trigInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_NUM_ATTEMPTS;
                trigInfo.TagReportTrigger = 0;
                trigInfo.StopTrigger.NumAttempts.N = 1;
                trigInfo.StopTrigger.NumAttempts.Timeout = 10000;
                if (dataLoc == null)
                {
                    opCompleteEvent = m_InventoryComplete;
                }
                else
                {
                    opCompleteEvent = m_AccessComplete;
                }
                // The completion event is reset before the operation starts so a stop signal left
                // from an earlier operation cannot end this wait early.
                opCompleteEvent.Reset();
                AntennaInfo antennas = null;
                if (antennaPort != 0)
                {
                    antennas = new AntennaInfo();
                    // A nonzero port restricts the operation to that one antenna; port 0 leaves
                    // antennas null.
                    antennas.AntennaID = new ushort[] { (ushort)antennaPort };
                }
                if (dataLoc == null)
                {
                    opCompleteEvent = m_InventoryComplete;
                    rfid3Reader.Actions.Inventory.Perform(null, trigInfo, antennas);
                }
                else
                {
                    opCompleteEvent = m_AccessComplete;
                    ReadAccessParams readParams = new ReadAccessParams();
                    readParams.AccessPassword = accessPassword;
                    // Word values become byte values for the library: WordPointer 2 and WordCount
                    // 6 give ByteOffset 4 and ByteCount 12.
                    readParams.ByteCount = (ushort)(dataLoc.dataLoc.WordCount * 2);
                    readParams.MemoryBank = dataLoc.dataLoc.MemBank;
                    readParams.ByteOffset = (ushort)(dataLoc.dataLoc.WordPointer * 2);
                    if (gen2Params != null)
                    {
                        // The settings of antenna 1 are saved as the ones to restore; the new
                        // settings go to every supported antenna, and in finally that single saved
                        // set is written back to every antenna.
                        original = rfid3Reader.Config.Antennas[1].GetSingulationControl();
                        SingulationControl singConfig = new SingulationControl();
                        singConfig.Session = (SESSION)gen2Params.gen2Params.session;
                        singConfig.Action.PerformStateAwareSingulationAction = true;
                        // When sel is neither SL_Not_Set nor SL_Set, SLFlag keeps the value a new
                        // SingulationControl starts with.
                        if (gen2Params.gen2Params.sel == Gen2ParameterSel.SL_Not_Set)
                        {
                            singConfig.Action.SLFlag = SL_FLAG.SL_FLAG_DEASSERTED;
                        }
                        else if (gen2Params.gen2Params.sel == Gen2ParameterSel.SL_Set)
                        {
                            singConfig.Action.SLFlag = SL_FLAG.SL_FLAG_ASSERTED;
                        }
                        singConfig.Action.InventoryState = (INVENTORY_STATE)gen2Params.gen2Params.target;
                        singConfig.TagPopulation = (ushort)gen2Params.gen2Params.startingQ;
                        for (int i = 1; i <= rfid3Reader.ReaderCapabilities.NumAntennaSupported; i++)
                        {
                            rfid3Reader.Config.Antennas[i].SetSingulationControl(singConfig);
                        }
                    }
                    rfid3Reader.Actions.TagAccess.ReadEvent(readParams, null, antennas);
                }
                // The wait's result is not checked: after 10000 ms without a stop event, the tags
                // gathered so far are collected anyway.
                opCompleteEvent.WaitOne((int)(trigInfo.StopTrigger.NumAttempts.Timeout), false);
                ArrayList tagList = new ArrayList();
                EPCTag tag = null;
                while (true)
                {
                    // Tags are drained one request at a time until the library returns null, and
                    // only the first element of each result is used.
                    TagData[] tagData = rfid3Reader.Actions.GetReadTags(1);
                    if (tagData == null)
                        break;
                    CreateAPI2TagFromAPI3Tag(tagData[0], ref tag);
                    tagList.Add(tag);
                }
                // With no tags the method returns null rather than an empty array, so every
                // GetTags caller must check for null.
                if (tagList.Count > 0)
                {
                    tags = new EPCTag[tagList.Count];
                    tags = (EPCTag[])tagList.ToArray(typeof(EPCTag));
                }
            }
            catch (Symbol.RFID3.OperationFailureException oe)
            {
                // Here an OperationFailureException is wrapped in ReaderException with its status
                // description and vendor message, instead of being rethrown as StartContRead does.
                ReaderFactory.logger.Error(m_ReaderName + ": GetTags() Error : " + oe.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + oe.StackTrace);
                throw new ReaderException("Error in reading Tags  : " + oe.StatusDescription + " : " + oe.VendorMessage, oe);
            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": GetTags() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                throw new ReaderException("Error in reading Tags", ex);
            }
            finally
            {
                // This puts the saved singulation settings back, whether or not the read
                // finished without an exception.
                if (original != null)
                {
                    for (int i = 1; i <= rfid3Reader.ReaderCapabilities.NumAntennaSupported; i++)
                    {
                        rfid3Reader.Config.Antennas[i].SetSingulationControl(original);
                    }
                }
                if (m_ReadMode == ReadMode.AUTONOMOUS)
                    rfid3Reader.Events.ReadNotify += new Symbol.RFID3.Events.ReadNotifyHandler(Events_ReadNotify);
            }
            return tags;
        }

        private string ConvertByteArrayToString(byte[] sourceArray, int length)
        {
            // Produces two uppercase hex digits per byte for the first length bytes, so {0x30,
            // 0x0A} gives 300A; a length beyond the array throws IndexOutOfRangeException.
            string data = string.Empty;
            for (int i = 0; i < length; i++)
            {
                data = data + String.Format("{0:X2}", sourceArray[i]);
            }
            return data;
        }

        private void ConvertStringToByteArray(string sourceString, ref byte[] sourceArray)
        {
            // The array holds one byte per two characters, but each pass consumes four characters,
            // so only full groups of four are decoded: 8 characters fill 4 bytes, while 6
            // characters give a 3-byte array whose last byte stays 0.
            sourceArray = new byte[sourceString.Length / 2];
            for (int i = 0; i < sourceString.Length / 4; i++)
            {
                sourceArray[2 * i] = Convert.ToByte(sourceString.Substring(i * 4, 2), 16);
                sourceArray[2 * i + 1] = Convert.ToByte(sourceString.Substring(i * 4 + 2, 2), 16);
            }
        }
        /// <summary>
        /// Writes a new EPC ID to the tag.
        /// </summary>
        public virtual void WriteTagID(TagType tagType, byte[] tagID)
        {
            // Passes EPCClass1_GEN2 whatever tagType is given, and port -1, which api3WriteTagID
            // treats as no antenna filter because only positive ports build an AntennaInfo. The
            // success flag it returns is discarded.
            api3WriteTagID(TagType.EPCClass1_GEN2, tagID, -1);
        }
        public virtual void WriteTagID(string tagID, int antennaPort)
        {
            // The hex string passes through ConvertStringToByteArray, so its length must be a
            // multiple of four characters for every byte to be decoded; the 16 or 24 characters
            // IsValidHexTagID accepts both qualify.
            byte[] byteTagID = null;
            ConvertStringToByteArray(tagID, ref byteTagID);
            api3WriteTagID(TagType.EPCClass1_GEN2, byteTagID, antennaPort);
        }
        public virtual void WriteTagID(string hexTagID, AntennaConfig antennaConfig)
        {
            byte[] byteTagID = null;
            ConvertStringToByteArray(hexTagID, ref byteTagID);
            api3WriteTagID(TagType.EPCClass1_GEN2, byteTagID, antennaConfig.PortNumber);
        }
        private bool api3WriteTagID(TagType tagType, byte[] tagID, int antennaPort)
        {
            bool result = false;
            if (tagType != TagType.EPCClass1_GEN2)
                throw new NotSupportedException("Not supported for this model.");

            try
            {
                WriteAccessParams writeParams = new WriteAccessParams();

                writeParams.AccessPassword = 0;
                writeParams.WriteDataLength = (uint)tagID.Length;
                // Byte offset 4 skips the first two 16-bit words of the Gen2 EPC bank, the CRC and
                // the protocol control word, so the new ID is written over the EPC itself; the
                // access password is 0.
                writeParams.ByteOffset = 4;
                writeParams.WriteData = tagID;
                writeParams.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                AntennaInfo antennas = null;
                if (antennaPort > 0)
                {
                    antennas = new AntennaInfo();
                    antennas.AntennaID = new ushort[] { (ushort)antennaPort };
                }
                rfid3Reader.Actions.TagAccess.WriteEvent(writeParams, null, antennas);
                // Waits with no timeout for the ACCESS_STOP_EVENT that Events_StatusNotify turns
                // into m_AccessComplete.Set, so the call blocks until the library reports that the
                // access stopped.
                m_AccessComplete.WaitOne();
                uint tagsProcessed = 0, accessError = 0;
                rfid3Reader.Actions.TagAccess.GetLastAccessResult(ref tagsProcessed, ref accessError);
                // Success means the library processed at least one tag; accessError is fetched but
                // not examined.
                if (tagsProcessed >= 1)
                    result = true;
            }
            catch (Symbol.RFID3.OperationFailureException oe)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + oe.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + oe.StackTrace);
                throw new ReaderException("Error in Writing Tag  : " + oe.StatusDescription + " : " + oe.VendorMessage, oe);
            }
            catch (Exception ex)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                throw new ReaderException("Error in Writing Tag", ex);
            }
            return result;
        }
        private bool api3WriteTag(TagDataLoc dataLoc, byte[] data, uint accessPassword)
        {
            // The written length comes from WordCount, not from data.Length: WordCount 4 and
            // WordPointer 2 write 8 bytes starting at byte offset 4. No antenna filter is given,
            // and the wait has no timeout.
            bool result = false;
            try
            {
                WriteAccessParams writeParams = new WriteAccessParams();
                writeParams.AccessPassword = accessPassword;
                writeParams.WriteDataLength = (uint)(dataLoc.WordCount * 2);
                writeParams.MemoryBank = dataLoc.MemBank;
                writeParams.ByteOffset = (uint)(dataLoc.WordPointer * 2);
                writeParams.WriteData = data;
                rfid3Reader.Actions.TagAccess.WriteEvent(writeParams, null, null);
                m_AccessComplete.WaitOne();
                uint tagsProcessed = 0, accessError = 0;
                rfid3Reader.Actions.TagAccess.GetLastAccessResult(ref tagsProcessed, ref accessError);
                if (tagsProcessed >= 1)
                    result = true;
            }
            catch (Symbol.RFID3.OperationFailureException oe)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTag() Error : " + oe.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + oe.StackTrace);
                throw new ReaderException("Error in Writing Tag  : " + oe.StatusDescription + " : " + oe.VendorMessage, oe);
            }
            catch (Exception ex)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTag() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                throw new ReaderException("Error in Writing Tag", ex);
            }
            return result;
        }

        /// <summary>
        /// Write the data to the tag memory location given by dataLoc.
        /// </summary>
        /// <param name="dataLoc">Memory bank, WORD offset and WORD count to write.</param>
        /// <param name="data">Data to write.</param>
        public virtual bool WriteTag(TagDataLoc dataLoc, byte[] data)
        {
            // Uses access password 0 and whatever singulation settings are currently on the
            // reader.
            return api3WriteTag(dataLoc, data, 0);
        }

        public virtual bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData)
        {
            bool result = false;
            SingulationControl original;

            try
            {
                // The current singulation settings are saved and applied to every antenna during
                // the write. They are restored after the write, whether or not it succeeds.
                original = rfid3Reader.Config.Antennas[1].GetSingulationControl();
                SingulationControl singConfig = new SingulationControl();
                singConfig.Session = (SESSION)gen2Params.session;
                singConfig.Action.PerformStateAwareSingulationAction = true;
                if (gen2Params.sel == Gen2ParameterSel.SL_Not_Set)
                {
                    singConfig.Action.SLFlag = SL_FLAG.SL_FLAG_DEASSERTED;
                }
                else if (gen2Params.sel == Gen2ParameterSel.SL_Set)
                {
                    singConfig.Action.SLFlag = SL_FLAG.SL_FLAG_ASSERTED;
                }
                singConfig.Action.InventoryState = (INVENTORY_STATE)gen2Params.target;
                singConfig.TagPopulation = (ushort)gen2Params.startingQ;
                for (int i = 1; i <= rfid3Reader.ReaderCapabilities.NumAntennaSupported; i++)
                {
                    rfid3Reader.Config.Antennas[i].SetSingulationControl(singConfig);
                }
                try
                {
                    // A ReaderException from api3WriteTag passes through this finally and is
                    // caught again below, where catch (Exception) wraps it in a second
                    // ReaderException.
                    result = api3WriteTag(dataLoc, tagData, accessPassword);
                }
                finally
                {
                    for (int i = 1; i <= rfid3Reader.ReaderCapabilities.NumAntennaSupported; i++)
                    {
                        rfid3Reader.Config.Antennas[i].SetSingulationControl(original);
                    }
                }
            }
            catch (Symbol.RFID3.OperationFailureException oe)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTag() Error : " + oe.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + oe.StackTrace);
                throw new ReaderException("Error in Writing Tag  : " + oe.StatusDescription + " : " + oe.VendorMessage, oe);
            }
            catch (Exception ex)
            {
                result = false;
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTag() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);
                throw new ReaderException("Error in Writing Tag", ex);
            }
            return result;

        }
        public virtual void LockTag(string hexTagID, int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void LockTag(string hexTagID, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Get the status of the GPIs and GPOs.
        /// </summary>
        /// <param name="inputPinsStatus">GPI Pins</param>
        /// <param name="outputPinsStatus">GPO Pins</param>
        public virtual void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            // Ports are read from the library on every call, GPI and GPO port n landing at index n
            // - 1; any state other than HIGH counts as false.
            inputPinsStatus = new bool[m_NumGPIs];
            outputPinsStatus = new bool[m_NumGPOs];
            for (int i = 0; i < m_NumGPIs; i++)
            {
                inputPinsStatus[i] = false;
                if (rfid3Reader.Config.GPI[i + 1].PortState == Symbol.RFID3.GPIs.GPI_PORT_STATE.GPI_PORT_STATE_HIGH)
                    inputPinsStatus[i] = true;
            }
            for (int i = 0; i < m_NumGPOs; i++)
            {
                outputPinsStatus[i] = false;
                if (rfid3Reader.Config.GPO[i + 1].PortState == Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_HIGH)
                    outputPinsStatus[i] = true;
            }
        }
        public virtual void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus)
        {
            inputPinsStatus = new IOPinStatus[m_NumGPIs];
            outputPinsStatus = new IOPinStatus[m_NumGPOs];
            for (int i = 0; i < m_NumGPIs; i++)
            {
                // The pin number is the zero-based index cast to IOPins, so index 0 reports
                // library port 1.
                inputPinsStatus[i].pin = (IOPins)i;
                inputPinsStatus[i].pinStatus = false;
                if (rfid3Reader.Config.GPI[i + 1].PortState == Symbol.RFID3.GPIs.GPI_PORT_STATE.GPI_PORT_STATE_HIGH)
                    inputPinsStatus[i].pinStatus = true;
            }
            for (int i = 0; i < m_NumGPOs; i++)
            {
                outputPinsStatus[i].pin = (IOPins)i;
                outputPinsStatus[i].pinStatus = false;
                if (rfid3Reader.Config.GPO[i + 1].PortState == Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_HIGH)
                    outputPinsStatus[i].pinStatus = true;
            }
        }



        /// <summary>
        /// Sets the readers general purpose output pins states
        /// </summary>
        /// <param name="SelectedPins">boolean array with set bits indicating selected pins</param>
        /// <param name="SetValues">boolean array with set bits indicating pins which need to be set high</param>
        public virtual void SetOutputStatus(bool[] SelectedPins, bool[] SetValues)
        {
            // SetValues is read at each selected index, so it must be at least as long at those
            // indices. With SelectedPins {true, false, true} and SetValues {true, false, false},
            // GPO 1 goes high, GPO 2 is untouched and GPO 3 goes low.
            for (int i = 0; i < SelectedPins.Length; i++)
            {
                if (SelectedPins[i])
                {
                    if (SetValues[i])
                    {
                        rfid3Reader.Config.GPO[i + 1].PortState = Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_HIGH;
                    }
                    else
                    {
                        rfid3Reader.Config.GPO[i + 1].PortState = Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_LOW;
                    }
                }
            }
        }

        public virtual void SetOutputStatus(IOPinStatus[] outputPinStatus)
        {
            int portNumber;
            Symbol.RFID3.GPOs.GPO_PORT_STATE eState;
            for (int i = 0; i < outputPinStatus.Length; i++)
            {
                // The IOPins value plus one is the library port, so pin 0 drives GPO port 1; every
                // entry is written, high when pinStatus is true and low otherwise.
                portNumber = (int)outputPinStatus[i].pin + 1;
                eState = Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_LOW;
                if (outputPinStatus[i].pinStatus == true)
                    eState = Symbol.RFID3.GPOs.GPO_PORT_STATE.GPO_PORT_STATE_HIGH;
                rfid3Reader.Config.GPO[portNumber].PortState = eState;
            }
        }
        /// <summary>
        /// Enable Input status notification for the pins. For all other pins (not selected), the status notification is disabled.
        /// </summary>
        /// <param name="selectedPins">Pins for which notification is desired.Array index corresponds to Input Pin number</param>
        /// <param name="intervalms">Not used.</param>

        public virtual void EnableInputStatusNotification(bool[] selectedPins, int intervalms)
        {
            // Writes into m_SelectedGPIPinsForNotification as last sized by Connect or the IOPins
            // overload, so it needs a prior Connect and no more entries than that array;
            // intervalms is not read. Each index enables or disables library GPI port index + 1,
            // then GPI notifications are switched on.
            for (int i = 0; i < selectedPins.Length; i++)
            {
                m_SelectedGPIPinsForNotification[i] = selectedPins[i];
                if (selectedPins[i])
                    rfid3Reader.Config.GPI[i + 1].Enable = true;
                else
                    rfid3Reader.Config.GPI[i + 1].Enable = false;
            }
            rfid3Reader.Events.NotifyGPIEvent = true;
        }

        public virtual void EnableInputStatusNotification(IOPins[] SelectedPins, int interval)
        {
            m_SelectedGPIPinsForNotification = new bool[m_NumGPIs];
            // The selection array is reallocated at m_NumGPIs entries; pins missing from
            // SelectedPins are disabled, values at or beyond m_NumGPIs have no effect, and
            // interval is not read.
            for (int i = 0; i < m_SelectedGPIPinsForNotification.Length; i++)
            {
                // A position is treated as enabled when its pin number appears among the
                // selected pins.
                if (Array.IndexOf(SelectedPins, (IOPins)i) >= 0)
                {
                    m_SelectedGPIPinsForNotification[i] = true;
                    rfid3Reader.Config.GPI[i + 1].Enable = true;
                }
                else
                {
                    m_SelectedGPIPinsForNotification[i] = false;
                    rfid3Reader.Config.GPI[i + 1].Enable = false;
                }
            }
            rfid3Reader.Events.NotifyGPIEvent = true;
        }

        /// <summary>
        /// Stop all the input status notifications
        /// </summary>

        public virtual void DisableInputStatusNotification()
        {
            // Notifications are switched off before each port is disabled; the loop needs the
            // selection array that Connect allocates, so calling this before Connect throws
            // NullReferenceException.
            rfid3Reader.Events.NotifyGPIEvent = false;
            for (int i = 0; i < m_SelectedGPIPinsForNotification.Length; i++)
            {
                m_SelectedGPIPinsForNotification[i] = false;
                rfid3Reader.Config.GPI[i + 1].Enable = false;
            }
        }

        #region onmd9000

        public virtual void EnableProximitySensor(int timeIntervalMS)
        {
            // These sensor and RFID module members all throw NotSupportedException in this class.
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void DisableProximitySensor()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void EnableMotionSensor(int timeIntervalMS)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void DisableMotionSensor()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void EnableRFIDModule()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        public virtual void DisableRFIDModule()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        public virtual bool GetRFIDModuleStatus()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        #endregion onmd9000

        #endregion IReader_Methods

        #region Properties

        public ReaderModel Model
        {
            get
            {
                return m_Model;
            }
        }

        ///<Summary>IpAddress Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string IpAddress
        {
            // Throws in this class; Connect reads IpAddress and TcpPort only to build its
            // duplicate-connection message.
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>TcpPort Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string TcpPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>HttpPort Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string HttpPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>NotificationPort Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string NotificationPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>NotificationAddress Property</Summary>
        ///<Type>Public</Type>
        public virtual IPAddress NotificationAddress
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>ComPort Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string ComPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>BaudRate Property </Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string BaudRate
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        ///<Summary>ReaderName Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string ReaderName
        {
            get
            {
                // Returns an empty string here; the name given to the constructor is kept in
                // m_ReaderName and is what event args and log lines carry.
                return string.Empty;
            }
        }

        ///<Summary>ReaderDescription Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public virtual string ReaderDescription
        {
            get
            {
                return string.Empty;
            }
        }

        ///<Summary>ReaderStatus Property</Summary>
        ///<Type>Public ReadOnly</Type>
        public ReaderStatus ReaderStatus
        {
            get
            {
                return m_ReaderStatus;
            }
        }

        /// <summary>
        /// Gets the Reader capability.
        /// </summary>
        public ReaderCapability ReaderCapability
        {
            get
            {
                return m_ReaderCapability;
            }
        }

        public ReaderInfo ReaderInfo
        {
            get
            {
                return m_ReaderInfo;
            }

        }

        /// <summary>
        /// Gets or sets the read mode of the reader.<br>
        /// This is an enumerated data type.<br>
        /// ReadMode.AUTONOMOUS: Reader reads tags continuously and reports them through the tag event.<br>
        /// ReadMode.ONDEMAND: Reader read tags when host application issues command.<br>
        /// </summary>
        public ReadMode ReadMode
        {
            get
            {
                return m_ReadMode;
            }
            set
            {
                // Goes through SetReaderMode, so it throws unless the reader is ONLINE, and the
                // getter reports the new mode only after the switch has succeeded.
                SetReaderMode(value);
            }
        }

        /// <summary>
        /// Get the number Digital Inputs available on the reader.
        /// </summary>
        public virtual int NumberOfGPIs
        {
            get
            {
                return m_NumGPIs;
            }
        }

        /// <summary>
        /// Get the number Digital Outputs available on the reader.
        /// </summary>
        public virtual int NumberOfGPOs
        {
            get
            {
                return m_NumGPOs;
            }
        }

        /// <summary>
        /// Maximum value of transmission power level.
        /// </summary>
        public int MaxTxPower
        {
            get { return m_txMax; }
        }

        /// <summary>
        /// Minimum value of transmission power level.
        /// </summary>
        public int MinTxPower
        {
            get { return m_txMin; }
        }
        /// <summary>
        /// Gets or sets the Network Time Protocol(NTP) server address.
        /// </summary>
        public virtual string NTPServer
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
            set
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }


        /// <summary>
        /// Gets or sets Reader cycle time in ms.
        /// </summary>
        public virtual long ReaderCycleTimeInMS
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
            set
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        /// <summary>
        /// Gets the supported Gen2 tag types of the reader
        /// </summary>
        public TagType[] TagTypesSupported
        {
            get
            {
                // Null until Init runs; since the field is static, it reflects the last Init on
                // any instance.
                return m_TagTypesSupported;
            }
        }

        /// <summary>
        /// Gets or sets Reader date/time.
        /// </summary>
        public virtual DateTime DateTime
        {
            get
            {
                throw new NotSupportedException("Not supported for this model");
            }
            set
            {
                throw new NotSupportedException("Not supported for this model");
            }
        }

        /// <summary>
        /// Gets or sets the Reader command timeout in ms
        /// </summary>
        public virtual int CommandTimeout
        {
            get
            {
                return m_CommandTimeout;
            }
            set
            {
                // Only Init reads this field, when it creates the RFIDReader, so a value set after
                // that point does not reach the library through this class.
                m_CommandTimeout = value;
            }
        }

        /// <summary>
        /// Get the number of antennas available on the reader.
        /// </summary>
        public int NoOfAntenna
        {
            get
            {
                // Throws only when the array is null; an empty array would report 0.
                if (m_Antennas == null)
                {
                    throw new ReaderException("Antennas not intialized");
                }

                return m_Antennas.Length;
            }
        }

        /// <summary>
        /// Get the number, capabilities and status of the different antennas connected to the reader.
        /// </summary>

        public virtual AntennaConfig[] Antennas
        {
            get
            {
                return m_Antennas;
            }

        }

        public string[] GetAntennaNames()
        {
            logger.Info(m_IPAddress + ": Entering GetAntennaNames");
            // Names come back in port order, Antenna1, Antenna2 and so on, as SetAntennas built
            // them.
            if (m_Antennas == null || m_Antennas.Length == 0)
            {
                throw new ReaderException("Antennas not intialized");
            }
            int noOfAntennas = m_Antennas.Length;
            string[] antNames = new string[noOfAntennas];
            for (int i = 0; i < noOfAntennas; i++)
            {
                antNames[i] = m_Antennas[i].AntennaName;
            }
            logger.Info(m_IPAddress + ": Leaving GetAntennaNames");

            return antNames;
        }

        /// <summary>
        /// Get the current configuration of an antenna.
        /// </summary>
        /// <param name="antennaName">Ex: Antenna1</param>
        /// <returns>Current antenna configuration.</returns>
        public virtual AntennaConfig GetAntennaConfiguration(string antennaName)
        {
            logger.Info(m_IPAddress + ": Entering GetAntennaConfiguration...");
            if (m_Antennas == null || m_Antennas.Length == 0)
            {
                throw new ReaderException("Antennas not intialized");
            }
            if (antennaName == null || antennaName == string.Empty)
            {
                throw new InvalidParameterException("AntennaName cannot be empty");
            }
            foreach (AntennaConfig antConfig in m_Antennas)
            {
                // Names compare case-insensitively here, so antenna1 finds Antenna1, while
                // SetAntennaConfiguration requires an exact match.
                if (antennaName.ToUpper() == antConfig.AntennaName.ToUpper())
                {
                    logger.Info(m_IPAddress + ": Leaving GetAntennaConfiguration...");
                    return antConfig;
                }
            }
            throw new ReaderException("Antenna with AntennaName = " + antennaName + "does not exist");
        }

        /// <summary>
        /// Set the configuration of the antenna.
        /// </summary>
        /// <param name="antennaConfig">Antenna configuration</param>
        public virtual void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {
            // antennaConfig must not be null, because its name is read before any check. Changes
            // are refused in AUTONOMOUS mode; IsEnabled, TxPower and TagTypesInUse are copied into
            // the stored entry, and only TxPower is sent to the library.
            string antennaName = antennaConfig.AntennaName;
            logger.Info(m_IPAddress + ": Entering SetAntennaConfiguration...");
            if (m_ReadMode == ReadMode.AUTONOMOUS)
            {
                throw new ReaderException("Cannot change the AntennaConfiguration in Autonomous mode.");
            }
            if (m_Antennas == null || m_Antennas.Length == 0)
            {
                throw new ReaderException("Antennas not intialized");
            }
            if (antennaName == null || antennaName == string.Empty)
            {
                throw new InvalidParameterException("AntennaName cannot be empty");
            }
            bool found = false;

            for (int i = 0; i < m_Antennas.Length; i++)
            {
                if (antennaName == m_Antennas[i].AntennaName)
                {
                    found = true;
                    m_Antennas[i].IsEnabled = antennaConfig.IsEnabled;
                    m_Antennas[i].TxPower = antennaConfig.TxPower;
                    m_Antennas[i].TagTypesInUse = antennaConfig.TagTypesInUse;
                    int noOfTxLevels = rfid3Reader.ReaderCapabilities.TransmitPowerLevelValues.Length - 1;
                    // Array slot i corresponds to library antenna i + 1, as built by SetAntennas.
                    Symbol.RFID3.Antennas.Config antennaConf = rfid3Reader.Config.Antennas[i + 1].GetConfig();
                    // The transmit power, in the range 0–255, is mapped onto the reader's power
                    // index table. With 11 levels, noOfTxLevels is 10, so a power of 255 gives
                    // index 0 and a power of 0 gives index 10.
                    antennaConf.TransmitPowerIndex = (ushort)(noOfTxLevels - ((m_Antennas[i].TxPower * noOfTxLevels) / 255));
                    rfid3Reader.Config.Antennas[i + 1].SetConfig(antennaConf);
                    break;
                }
            }
            if (!found)
            {
                throw new ReaderException("Antenna with AntennaName = " + antennaName + "does not exist");
            }

            logger.Info(m_IPAddress + ": Leaving SetAntennaConfiguration...");
        }
        public static int StatusMonitorIntervalSec
        {
            get
            {
                return m_StatusMonitorIntervalSec;
            }
            set
            {
                // Static, so the value applies to the monitor thread of every reader; anything
                // below 5 seconds is rejected with InvalidParameterException.
                if (value < 5)
                    throw new InvalidParameterException("Minimum value supported is 5 seconds");
                m_StatusMonitorIntervalSec = value;
            }
        }

        /// <summary>
        /// Gets Proximity sensor status.
        /// </summary>
        public virtual bool IsProximitySensorOn
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Gets Motion sensor status.
        /// </summary>
        public virtual bool IsMotionSensorOn
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Gets Proximity sensor interval time.
        /// </summary>
        public virtual int ProximityTimeIntervalMS
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Gets Motion sensor interval time.
        /// </summary>
        public virtual int MotionTimeIntervalMS
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Enables or disables debug mode. When debug mode is turned off, logging is switched off.
        /// The default value is True.
        /// </summary>
        public static bool DebugMode
        {
            get
            {
                return debugModeOn;
            }
            set
            {
                // Turning debug mode off sets the shared logger to Level.Off; turning it on again
                // only updates the flag, as this setter restores no level.
                debugModeOn = value;
                if (!debugModeOn)
                    logger.CurrentLevel = Level.Off;
            }
        }
        #endregion Properties

        #region IDisposable Members

        /// <summary>
        /// Disconnects from the reader.
        /// </summary>
        public void Dispose()
        {
            // DisposeReader disconnects in this class and can be overridden by derived classes.
            DisposeReader();
        }

        #endregion

        #region OtherMethods

        #region XML_Validation
        internal static void ValidateXML(string xsdFileName, StreamReader sr)
        {
            try
            {
                // The schema is loaded from a file path and the document is read to its end so
                // every node is validated. Any failure, including the exception ValidationCallBack
                // throws on the first schema problem, becomes InvalidParameterException with the
                // original as inner exception.
                XmlReaderSettings xmlReaderSetting = new System.Xml.XmlReaderSettings();
                xmlReaderSetting.Schemas.Add(null, xsdFileName);
                xmlReaderSetting.ValidationType = ValidationType.Schema;
                xmlReaderSetting.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);
                XmlReader xmlReader = XmlReader.Create(sr, xmlReaderSetting);
                while (xmlReader.Read()) ;
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("MalFormed Config file:", ex);
            }
        }

        internal static void ValidateXML(XmlReader validateXsdStr, StreamReader sr)
        {
            try
            {
                // Same as the file-path version, except the schema is read from the supplied
                // XmlReader.
                XmlReaderSettings xmlReaderSetting = new System.Xml.XmlReaderSettings();
                xmlReaderSetting.Schemas.Add(null, validateXsdStr);
                xmlReaderSetting.ValidationType = ValidationType.Schema;
                xmlReaderSetting.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);
                XmlReader xmlReader = XmlReader.Create(sr, xmlReaderSetting);
                while (xmlReader.Read()) ;
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("Malformed Config file:", ex);
            }

        }
        #endregion XML_Validation
        #region Validation

        internal virtual void ValidateReaderName(String readerName)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        internal virtual void ValidateReaderDesc(String readerdesc)
        { throw new NotSupportedException("Not supported for this model."); }

        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Throwing from the handler stops the read at the first reported problem; ValidateXML
            // then wraps this exception.
            throw new InvalidParameterException("Validation Failed:" + e.Message);
        }

        public static void ValidateIpAddress(string ipAddress)
        {
            string ipAddrregexpr = @"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}";
            if (ipAddress == null || ipAddress == string.Empty)
            {
                throw new InvalidParameterException("Invalid Password: Cannot be Empty");
            }
            if (ipAddress.Length < 7 || ipAddress.Length > 15)
            {
                throw new InvalidParameterException("Invalid IpAddress: The valid length of the string is 7 to 15");
            }
            Regex Reg = new Regex(ipAddrregexpr);
            Match m = Reg.Match(ipAddress);
            if (m.Length != ipAddress.Length)
            {
                throw new InvalidParameterException("Invalid IpAddress : " + ipAddress);
            }
        }

        public static void ValidatePort(int port)
        {
            // Accepts 1 through 65000 inclusive.
            if (port < 1 || port > 65000)
                throw new InvalidParameterException("Invalid Port : " + port.ToString());
        }
        internal bool IsValidHexTagID(string tagID)
        {
            // Either throws InvalidParameterException or returns true. The pattern matches the
            // longest run of hex digits from the first character, so the match length equals the
            // string length only when every character is a hex digit; 16 or 24 characters stand
            // for 8 or 12 bytes.
            string regexpr = "[a-fA-F\\d]*";
            if (tagID == null || tagID.Trim() == string.Empty)
            {
                throw new InvalidParameterException("Invalid TagID : Cannot be Empty");
            }
            if (tagID.Length != 16 && tagID.Length != 24)
            {
                throw new InvalidParameterException("Invalid TagID : TagID expected is string of 16 or 24 chars indicating 8 or 12 bytes TagID in Hex format.");
            }

            Regex Reg = new Regex(regexpr);
            Match m = Reg.Match(tagID);
            if (m.Length != tagID.Length)
            {
                throw new InvalidParameterException("Invalid TagID string.");
            }
            return true;
        }

        internal bool IsValidHexTagID(byte[] tagID)
        {
            // Accepts only IDs of 8 or 12 bytes, matching the 16 or 24 hex characters the string
            // overload allows.
            if (tagID == null || tagID.Length == 0)
            {
                throw new InvalidParameterException("TagID cannot be empty");
            }
            if (tagID.Length != 8 && tagID.Length != 12)
            {
                throw new InvalidParameterException("Invalid TagID with length : " + tagID.Length + "TagID expected is a byte array of length 8 or 12 bytes.");
            }
            return true;
        }
        #endregion Validation
        #endregion OtherMethods

        #region Class_Internal
        internal class TagDataLoc_Internal
        {
            public TagDataLoc dataLoc;
            public TagDataLoc_Internal(UInt16 aWordPointer, byte aWordCount, MemoryBank aMemBank)
            {
                // Builds a new TagDataLoc from the caller's pointer, count and bank, which
                // api3GetTags reads as dataLoc.dataLoc.
                dataLoc = new TagDataLoc(aWordPointer, aWordCount, aMemBank);
            }
        }

        internal class Gen2Parameters_Internal
        {
            /// <summary>
            /// Holding the Gen2 parameters in a class lets api3GetTags receive null to mean that no
            /// singulation change is wanted.
            /// </summary>
            public Gen2Parameters gen2Params;
        }
        #endregion
    }
}
