using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Text;
using System.Threading;
using System.Reflection;


namespace TelbeLix
{
    //Reader Abstract Class
    internal abstract class Reader : IRFIDReader, IDisposable
    {
        #region PRIVATE_VARIABLES
      
        protected ReaderCapability m_ReaderCapability;
        
        protected int m_txMin;
        /// <summary>
        /// Default transmit power bounds. They are exposed through MinTxPower and MaxTxPower until
        /// a model sets other values.
        /// </summary>
        protected int m_txMax = 255;
        protected int m_NumGPIs = 6;
        protected int m_NumGPOs = 6;
        protected string m_ReaderName = string.Empty;
        protected string m_ReaderDescription = string.Empty;
        protected string m_Vendor = "Symbol";
        protected string m_XSDFile = string.Empty;

        protected ReaderInfo m_ReaderInfo;
        protected AntennaConfig[] m_Antennas;
        /// <summary>
        /// This array is static, so it is shared by every reader instance in the process, whatever
        /// their model.
        /// </summary>
        protected static TagType[] m_TagTypesSupported = null;

        /// <summary>
        /// A new reader starts in on-demand mode, and its status starts as OFFLINE.
        /// </summary>
        protected ReadMode m_ReadMode = ReadMode.ONDEMAND;
        protected ReaderModel m_Model;
        /// <summary>
        /// The status stays OFFLINE until a status-monitor pass succeeds, and SetReaderMode refuses
        /// to work while it is OFFLINE.
        /// </summary>
        protected ReaderStatus m_ReaderStatus = ReaderStatus.OFFLINE;


        private Object tagEventLock = new Object();
        private Object inputStatusNotifyEventLock = new Object();
        private Object managementEventLock = new Object();
        private Object motionSensorEventLock = new Object();
        private Object proximitySensorEventLock = new Object();
        private Object rfidStatusMonitorEventLock = new Object();
        private Object triggerEventLock = new Object();
        
        /// <summary>
        /// This flag is set by Disconnect and cleared by Connect. The monitor thread reads it to
        /// skip status checks.
        /// </summary>
        protected bool disconnecting = false;
        // logger reference
        protected static ILogger logger = null;
        private AutoResetEvent stopStatusMonitor = new AutoResetEvent(false);
        
        private Thread m_StatusMonitorThread;

        /* Interval between retries to get the working status of the reader */
        private static int m_StatusMonitorIntervalSec = 15; //In Seconds

        // Debugging control variable
        protected static bool debugModeOn = true;

        #endregion
        #region STATIC_INITIALIZE

        /// <summary>
        /// The logger is fetched once for all readers, before any instance is made, so constructors
        /// can log before anything else runs.
        /// </summary>
        static Reader()
        {
            logger = Logger.GetInstance();

        }
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Constructor - Initializes the Reader with given reader name and configuration file
        /// </summary>
        /// <param name="readerName">Name given for the reader. It should be Unique</param>
        /// <param name="configStream">Stream containing the configuration</param>
        /// <example>The code snippet shows how to create symbol reader object with given config file
        /// <code> 
        /// SymbolReader reader=new SymbolReader ("Reader1","configFile");
        /// </code>
        /// </example>
        /// <exception cref="ReaderException">Thrown when an error has occured in opening in configuration file</exception>
        /// <exception cref="ReaderNameException">When reader name given is not unique or reader name is empty</exception>
        public Reader(string readerName, Stream configStream)
        {
            logger.Info(readerName + ": Initializing Reader...");
            // ValidateReaderName is called before the null and empty checks that follow it. The
            // base version always throws NotSupportedException, so every concrete reader must
            // override it or construction fails here.
            ValidateReaderName(readerName);

            if (readerName == null || readerName == string.Empty)
                throw new ReaderException("Reader name cannot be empty");

            if (configStream == null)
                throw new ReaderException("Invalid config stream");

            m_ReaderName = readerName;

            string sTmp = string.Empty;

            // The schema path is built from the file name in m_XSDFile. On the full framework it
            // becomes the application base directory plus that name. For example, base "C:\App"
            // becomes "C:\App\" and then "C:\App\reader.xsd".
            if (ReaderFactory.FullFramework == true)
            {
                sTmp = AppDomain.CurrentDomain.BaseDirectory;
                // A separator is added only when the base directory lacks one, so the name is
                // never glued onto the folder.
                if (!sTmp.EndsWith(@"\"))
                sTmp = sTmp + @"\";

                m_XSDFile = sTmp+m_XSDFile;
            }
            else
            {
                // On the other framework the module's file name inside its full path is swapped
                // for the schema name. For example, "\App\lib.dll" becomes "\App\reader.xsd".
                // Replace swaps every occurrence of the module name in the path.
                sTmp = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                sTmp = sTmp.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, m_XSDFile);
                m_XSDFile = sTmp;
               
            }
           
            // ReadConfig and Init are virtual and run from this base constructor. Overrides run
            // before any derived constructor body, so they cannot rely on fields that the derived
            // constructor sets. The base versions throw NotSupportedException.
            ReadConfig(configStream);
            Init();
            logger.Info(readerName + ": Reader Initialized...");
        }

        /// <summary>
        /// Constructor - Initializes the Reader with given reader name and configuration string
        /// </summary>
        /// <param name="readerName">Name given for the reader. It should be Unique</param>
        /// <param name="configString">A string containing configuration settings, given to initialize the reader</param>
        /// Check the Config string format information in sampe application
        /// <exception cref="ReaderException">Thrown when an error has occured in opening in configuration file</exception>
        /// <exception cref="ReaderNameException">When reader name given is not unique or reader name is empty</exception>
        public Reader(string readerName, string configString)
        {
            logger.Info(readerName + ": Initializing Reader...");
            ValidateReaderName(readerName);

            if (readerName == null || readerName == string.Empty)
                throw new InvalidParameterException("Reader name cannot be empty");

            if (configString == null)
                throw new InvalidParameterException("Invalid config stream");

            // The string is turned into UTF-8 bytes so that string and stream configuration both
            // go through the same ReadConfig path.
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(configString));

            m_ReaderName = readerName;

            string sTmp = string.Empty;

            if (ReaderFactory.FullFramework == true)
            {
                sTmp = AppDomain.CurrentDomain.BaseDirectory;
                if (!sTmp.EndsWith(@"\"))
                    sTmp = sTmp + @"\";

                m_XSDFile = sTmp + m_XSDFile;
            }
            else
            {
                sTmp = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                sTmp = sTmp.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, m_XSDFile);
                m_XSDFile = sTmp;

            }

            // The same order applies as in the stream constructor: schema path first, then
            // ReadConfig, then Init.
            ReadConfig(ms);
            Init();
            logger.Info(readerName + ": Reader Initialized");
        }
        /// <summary>
        /// Constructor - Initializes the Reader with given reader name 
        /// </summary>
        /// <param name="readerName">Name given for the reader. It should be Unique</param>
        /// <exception cref="ReaderException">Thrown when an error has occured in initializing the reader</exception>
        /// <exception cref="ReaderNameException">When reader name given is not unique or reader name is empty</exception>
        public Reader(string readerName)
        {
            logger.Info(readerName + ": Initializing Reader...");
            ValidateReaderName(readerName);

            m_ReaderName = readerName;
            logger.Info(readerName + ": Reader Initialized...");
        }
        #endregion

        #region TAG_EVENT

        /// <summary>
        /// Each event has its own lock object. Firing or changing one event never waits on another
        /// event's subscribers.
        /// </summary>
        private event ReaderEventHandler tagEvent;
        public event ReaderEventHandler TagEvent
        {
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
        #endregion
        #region INPUT_STATUS_EVENT

        private event ReaderEventHandler inputStatusNotifyEvent;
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
        #endregion
        #region MANAGEMENT_EVENT

        private event ReaderEventHandler managementEvent;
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
        #endregion

        #region RFID_MODULE_REBOOT_EVENT

        private event ReaderEventHandler rfidStatusMonitorEvent;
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
        #endregion
        #region MOTION_SENSOR_EVENT

        private event ReaderEventHandler motionSensorEvent;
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
        #endregion

        #region PROXIMITY_SENSOR_EVENT

        private event ReaderEventHandler proximitySensorEvent;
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
        #endregion

        #region TRIGGER_EVENT

        private event ReaderEventHandler triggerPressedEvent;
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
        #endregion

        #region PRIVATE_&_PROTECTED_METHODS
        /// <summary>Set the reader in the requested mode</summary>
        protected virtual void SetReaderMode(ReadMode readMode)
        {
            logger.Info(m_ReaderName + ": SetReaderMode: Started");
            // Mode changes are refused while the status is OFFLINE. The status only becomes ONLINE
            // after a status-monitor pass succeeds, so the mode cannot change before the monitor
            // has run once.
            if (m_ReaderStatus == ReaderStatus.OFFLINE)
                throw new CommunicationException("Reader is disconnected");

            switch (readMode)
            {
                case ReadMode.AUTONOMOUS:
                    StartContRead();
                    break;
                case ReadMode.ONDEMAND:
                    StopContRead();
                    break;
                default:
                    throw new NotSupportedException(readMode +
                        " readMode is not supported for this model.");
            }
            // The stored mode is updated only after StartContRead or StopContRead returns. If
            // either throws, the previous mode is kept.
            m_ReadMode = readMode;
            logger.Info(m_ReaderName + ": SetReaderMode: Executed Succesfully");
        }

        ///<summary>Initializes the Monitor thread</summary>
        protected void StartStatusMonitorThread()
        {
            try
            {
                logger.Info(m_ReaderName + ": Starting StatusMonitor Thread...");
                // An existing monitor is stopped first, so each reader runs at most one status
                // thread.
                if (m_StatusMonitorThread != null)
                    StopStatusMonitorThread();

                m_StatusMonitorThread = new Thread(StatusMonitorThread);
                m_StatusMonitorThread.Name = "StatusMonitorThread";
                m_StatusMonitorThread.Priority = ThreadPriority.Normal;
                m_StatusMonitorThread.Start();
                logger.Info(m_ReaderName + ":  StatusMonitor Thread Started...");
            }
            catch (Exception ex)
            {
                logger.Info(m_ReaderName +
                    ": Error in StartStatusMonitorThread:" + ex.Message);
            }
        }
        ///<summary>Stops the Monitor thread</summary>
        protected void StopStatusMonitorThread()
        {
            try
            {
                logger.Info(m_ReaderName + ": Stopping StatusMonitor Thread...");
                if (m_StatusMonitorThread != null)
                {
                    // Setting the event wakes the monitor out of its wait. Join then gives it up
                    // to 1000 ms to finish, and only a thread still alive after that is aborted.
                    stopStatusMonitor.Set();
                    m_StatusMonitorThread.Join(1000);
                    if (m_StatusMonitorThread.IsAlive == true) 
                            m_StatusMonitorThread.Abort();

                    // Clearing the reference lets the next StartStatusMonitorThread create a fresh
                    // thread, and makes a second stop call do nothing.
                    m_StatusMonitorThread = null;
                }
                logger.Info(m_ReaderName + ": StatusMonitor Thread Stopped...");
            }
            catch (Exception ex)
            {
                logger.Info(m_ReaderName + ": Error in StopStatusMonitorThread:" + ex.Message);
            }
        }

        // This is the thread function to check if the reader is 
        // up and running.Fires a ReaderManagementEvent.
        private void StatusMonitorThread()
        {
            // The wait doubles as the stop signal. WaitOne returns false when the interval passes,
            // so the body runs, and true once stopStatusMonitor is set, which ends the loop. The
            // static interval is read again on every pass, so a change made through
            // StatusMonitorIntervalSec applies from the next wait. For example, 15 gives 15000 ms.
            // The first check only happens after one full interval.
            while (!stopStatusMonitor.WaitOne(m_StatusMonitorIntervalSec * 1000, false))
            {
                try
                {
                    try
                    {
                        // While a disconnect is in progress the check is skipped, but the finally
                        // block still raises a management event carrying whatever status was last
                        // recorded.
                        if (!disconnecting)
                        {
                            // Only an exception marks the reader offline here. The bool that
                            // CheckReaderStatus returns is ignored, so an override that returns
                            // false without throwing still leaves the status ONLINE.
                            CheckReaderStatus(); // Throws exception if reader is offline
                            m_ReaderStatus = ReaderStatus.ONLINE;
                        }
                    }
                    catch (CommunicationException) /* On communication error */
                    {
                        m_ReaderStatus = ReaderStatus.OFFLINE;
                    }
                    catch (Exception ex) // On all other exceptions
                    {
                        m_ReaderStatus = ReaderStatus.OFFLINE;
                        string exMssg = ex.Message;
                    }
                    finally
                    {
                        // The management event is raised after every pass, whether the check
                        // succeeded, failed or was skipped. Subscribers get a heartbeat, not only
                        // status changes.
                        FireManagementEventAsync();
                    }

                }
                catch (ThreadAbortException)
                {
                    // A ThreadAbortException is thrown again at the end of its catch block unless
                    // ResetAbort is called. Resetting it and breaking lets an abort from
                    // StopStatusMonitorThread end the loop quietly.
                    Thread.ResetAbort();
                    break;
                }
                catch (Exception) { ; }
            } // while
        }

        /// <summary>Checks the status of the reader</summary>
        /// 
        /// <returns> 
        /// true if the reader is up and running.
        /// false if the reader is offline
        /// </returns>
        protected virtual bool CheckReaderStatus()
        {
            // The base version never throws, so a reader without an override is always reported
            // ONLINE.
            return true;
        }

        #endregion

        #region Firing Events
        internal void FireTagReadEventSync(IRFIDTag[] tags)
        {
            logger.Verbose(m_ReaderName + ": Entering FireTagReadEventSync...");
            // Returns before any arguments are built when nobody is subscribed.
            if (tagEvent == null)
                return;

            // A null or empty tag array raises no event on the synchronous path.
            if (tags == null || tags.Length == 0)
                return;

            TagEventArgs args = new TagEventArgs(m_ReaderName, tags);
            FireEventSync(tagEventLock, ref tagEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireTagReadEventSync...");
        }
        protected void FireInputStatusChangeEventSync(bool[] pins)
        {
            logger.Verbose(m_ReaderName + ": Entering FireInputStatusChangeEventSync...");
            // A null or empty pin array raises no event.
            if (inputStatusNotifyEvent == null)
                return;

            if (pins == null || pins.Length == 0)
                return;

            GPIStatusEventArgs args = new GPIStatusEventArgs(m_ReaderName, pins);
            FireEventSync(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireInputStatusChangeEventSync...");
        }

        protected void FireManagementEventSync()
        {
            logger.Verbose(m_ReaderName + ": Entering FireManagementEventSync...");
            if (managementEvent == null)
                return;

            // The current status and the antenna array are passed as they are at this moment.
            // Subscribers see the same AntennaConfig array that the reader holds.
            ManagementEventArgs args = new ManagementEventArgs(m_ReaderName, m_ReaderStatus, m_Antennas);
            FireEventSync(managementEventLock, ref managementEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireManagementEventSync...");
        }
        protected void FireRFIDStatusMonitorEventSync(bool rfidModuleStatus)
        {
            logger.Verbose(m_ReaderName + ": Entering FireRFIDStatusMonitorEventSync...");
            if (rfidStatusMonitorEvent == null)
                return;

            // The extra try block means nothing escapes from this method, even if building the
            // arguments fails.
            try
            {
                RFIDStatusMonitorEventArgs args = new RFIDStatusMonitorEventArgs(m_ReaderName, rfidModuleStatus);
                FireEventSync(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent, args);
                
                logger.Verbose(m_ReaderName + ": Leaving FireRFIDStatusMonitorEventSync...");
            }
            catch
            {
                //Cannot recover from here just do nothing
            }
        }

        internal void FireMotionSensorEventSync(UInt16 xMotion, UInt16 yMotion, UInt16 zMotion)
        {
            logger.Verbose(m_ReaderName + ": Entering FireMotionSensorEventSync...");
            if (motionSensorEvent == null)
                return;

            MotionEventArgs args = new MotionEventArgs(m_ReaderName, xMotion, yMotion, zMotion);
            FireEventSync(motionSensorEventLock, ref motionSensorEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireMotionSensorEventSync...");
        }
        internal void FireProximitySensorEventSync(UInt16 proximity)
        {
            logger.Verbose(m_ReaderName + ": Entering FireProximitySensorEventSync...");
            if (proximitySensorEvent == null)
                return;

            ProximityEventArgs args = new ProximityEventArgs(m_ReaderName, proximity);
            FireEventSync(proximitySensorEventLock, ref proximitySensorEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireProximitySensorEventSync...");
        }

        internal void FireTriggerPressedEventSync(TriggerState triggerState)
        {
            logger.Verbose(m_ReaderName + ": Entering FireTriggerPressedEventSync...");
            if (triggerPressedEvent == null)
                return;

            TriggerEventArgs args = new TriggerEventArgs(m_ReaderName, triggerState);
            FireEventSync(triggerEventLock, ref triggerPressedEvent, args);

            logger.Verbose(m_ReaderName + ": Leaving FireTriggerPressedEventSync...");
        }

        /// <summary>
        /// The invocation list is copied under the lock and the handlers are called outside it.
        /// Subscribing or unsubscribing during a dispatch does not change the current round, and a
        /// handler that touches the same event cannot deadlock on the lock.
        /// </summary>
        private void FireEventSync(Object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args)
        {
            // This null check is made without the lock. A handler removed between this check and
            // the copy is still tolerated, because GetInvocationList works on the delegate value
            // read here.
            if (handler == null)
                return;

            Delegate[] delegates = null;
            lock (lockObj)
            {
                delegates = handler.GetInvocationList();
            }

            foreach (Delegate dlg in delegates)
            {
                ReaderEventHandler evHandler = (ReaderEventHandler)dlg;
                try
                {
                    // Each handler runs in its own try block, so one subscriber that throws does
                    // not stop the others from being called. The sender passed on this path is the
                    // reader itself.
                    evHandler(this, args);
                }
                catch
                {
                    //Application exception, do nothing
                }
            }
        }

        /// <summary>
        /// The handler is passed by ref so the current value of the event field is read, not a copy
        /// taken when the Fire method was entered.
        /// </summary>
        private void FireEventAsyc(object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args, AsyncCallback asyncCallback)
        {
            if (handler == null)
                return;
            Delegate[] delegates = null;
            lock (lockObj)
            {
                delegates = handler.GetInvocationList();
            }
            foreach (Delegate ev in delegates)
            {
                ReaderEventHandler evHandler = (ReaderEventHandler)ev;
                //WE are not going to wait for the control to return
                //It is upto the upper level application to handle it properly
                try
                {
                    // Each handler is started with BeginInvoke and passed as its own async state,
                    // so the callback can call EndInvoke on the same delegate. Delegate
                    // BeginInvoke exists only on .NET Framework. The call returns without waiting
                    // for the handler.
                    evHandler.BeginInvoke(this, args, asyncCallback, evHandler);
                }
                catch
                {
                    //If the async fails then it means the consumer has not been able to hanlde it properly
                    //so we cannot do other than ignoring it
                }
            }
        }

        protected void FireTagReadEventAsync(IRFIDTag[] tag)
        {
            logger.Verbose(m_ReaderName + ": Entering FireTagReadEventAsync...");
            if (tagEvent == null)
                return;

            // The asynchronous path skips only a null array. An empty array is still sent to
            // subscribers.
            if(tag == null )
                return;

            TagEventArgs dArgs = new TagEventArgs(m_ReaderName, tag);
            AsyncCallback aCallback = new AsyncCallback(TagReadEventCallback);

            FireEventAsyc(tagEventLock, ref tagEvent, dArgs, aCallback);
            logger.Verbose(m_ReaderName + ": Leaving FireTagReadEventAsync...");
        }

        /// <summary>
        /// Completion callback for asynchronous tag events. EndInvoke throws again whatever the
        /// handler threw.
        /// </summary>
        private void TagReadEventCallback(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;
            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch(Exception)
            {
                // A handler that threw is unsubscribed, so one failure stops all later tag events
                // to that subscriber.
                try
                {
                    // This removal goes through the TagEvent accessor and so takes tagEventLock.
                    TagEvent -= evHandler;
                }
                catch
                {
                    //Do nothing as we are closing the thread anyway
                }
            }

            //We really do not care what happens after this
        }
        protected void FireInputStatusChangeEventASync(bool[] gpiStatusPins)
        {
            logger.Verbose(m_ReaderName + ": Entering FireInputStatusChangeEventASync...");
            if (inputStatusNotifyEvent == null)
                return;

            // Only null is skipped here. An empty pin array is still sent.
            if (gpiStatusPins == null)
                return;

            GPIStatusEventArgs dArgs = new GPIStatusEventArgs(m_ReaderName, gpiStatusPins);
            AsyncCallback aCallback = new AsyncCallback(InputStatusChangeEventCallback);

            FireEventAsyc(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, dArgs, aCallback);
            logger.Verbose(m_ReaderName + ": Leaving FireInputStatusChangeEventASync...");


        }
        /// <summary>
        /// Completion callback for asynchronous input-status events. A handler whose EndInvoke
        /// throws is removed from the event.
        /// </summary>
        private void InputStatusChangeEventCallback(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;

            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch (Exception ex)
            {
                string exStr = ex.Message;
                try
                {
                    // The removal here is made on the private field directly, not through the
                    // InputStatusNotifyEvent accessor.
                    inputStatusNotifyEvent -= evHandler;
                }
                catch
                {
                    //Do nothing as we are closing the thread anyway
                }
            }

        }
        /// <summary>
        /// This method is virtual and is called from the status monitor thread, so an override runs
        /// on that thread, not the caller's.
        /// </summary>
        protected virtual void FireManagementEventAsync()
        {
           
            if (managementEvent == null)
                return;

            ManagementEventArgs dArgs = new ManagementEventArgs(m_ReaderName, m_ReaderStatus, m_Antennas);
            AsyncCallback aCallback = new AsyncCallback(ManagementEventCallBack);
            FireEventAsyc(managementEventLock, ref managementEvent, dArgs, aCallback);


        }
        protected void FireRFIDStatusMonitorEventAsync(bool rfidEnabled)
        {
            logger.Verbose(m_ReaderName + ": Entering FireRFIDStatusMonitorEventAsync...");
            if (rfidStatusMonitorEvent == null)
                return;

            RFIDStatusMonitorEventArgs dArgs = new RFIDStatusMonitorEventArgs(m_ReaderName, rfidEnabled);
            AsyncCallback aCallback = new AsyncCallback(RFIDStatusMonitorEventCallBack);
            FireEventAsyc(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent, dArgs, aCallback);

            logger.Verbose(m_ReaderName + ": Leaving FireRFIDStatusMonitorEventAsync...");

        }
        /// <summary>
        /// Completion callback for asynchronous management events. A handler that threw is removed.
        /// </summary>
        private void ManagementEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;

            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch (Exception)
            {
                try
                {
                    managementEvent -= evHandler;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Completion callback for asynchronous RFID status events. A handler that threw is
        /// removed.
        /// </summary>
        private void RFIDStatusMonitorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;

            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch (Exception)
            {
                try
                {
                    rfidStatusMonitorEvent -= evHandler;
                }
                catch
                {
                }
            }
        }

        protected void FireMotionSensorEventAsync(UInt16 xMotion, UInt16 yMotion, UInt16 zMotion)
        {
            logger.Verbose(m_ReaderName + ": Entering FireMotionSensorEventAsync...");
            if (motionSensorEvent == null)
                return;

            MotionEventArgs dArgs = new MotionEventArgs(m_ReaderName, xMotion,yMotion,zMotion);
            AsyncCallback aCallback = new AsyncCallback(MotionSensorEventCallBack);
            FireEventAsyc(motionSensorEventLock, ref motionSensorEvent, dArgs, aCallback);
            logger.Verbose(m_ReaderName + ": Leaving FireMotionSensorEventAsync...");


        }
        /// <summary>
        /// Completion callback for asynchronous motion events. A handler that threw is removed.
        /// </summary>
        private void MotionSensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;

            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch (Exception)
            {
                try
                {
                    motionSensorEvent -= evHandler;
                }
                catch
                {
                }

            }
        }

        protected void FireProximitySensorEventAsync(UInt16 proximity)
        {
            logger.Verbose(m_ReaderName + ": Entering FireProximitySensorEventAsync...");
            if (proximitySensorEvent == null)
                return;

            ProximityEventArgs dArgs = new ProximityEventArgs(m_ReaderName, proximity);
            AsyncCallback aCallback = new AsyncCallback(ProximitySensorEventCallBack);
            FireEventAsyc(proximitySensorEventLock, ref proximitySensorEvent, dArgs, aCallback);
            logger.Verbose(m_ReaderName + ": Leaving FireProximitySensorEventAsync...");

        }
        /// <summary>
        /// Completion callback for asynchronous proximity events. A handler that threw is removed.
        /// </summary>
        private void ProximitySensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult result = iResult;

            ReaderEventHandler evHandler = (ReaderEventHandler)result.AsyncState;
            try
            {
                if (evHandler != null)
                {
                    evHandler.EndInvoke(result);
                }
            }
            catch (Exception)
            {
                try
                {
                    proximitySensorEvent -= evHandler;
                }
                catch
                {
                }

            }
        }
        #endregion

        #region ABSTRACT_METHODS

        /// <summary>Starts automatic tag reads</summary>
        /// 
        /// <example>
        /// <para>The code snippet reads, Sets the SymbolReader in autonomous mode and reads tags from environment.</para>
        /// <code>
        /// 
        /// reader.ReadMode = ReadMode.AUTONOMOUS;//Enable autonomous mode
        ///
        /// </code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NOT_ALLOWED: Cannot start auto mode when reader is in triggered mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader is in Autonomous mode</description></item> 
        ///             <item><description>Reader is not enabled</description></item> 
        ///             <item><description>Antenna Configuration not set</description></item> 
        ///             <item><description>Tag types to be read are not set</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding or system error</description></item> 
        ///             </list>
        /// </exception>
        protected virtual void StartContRead()
        {
            throw new NotSupportedException("StartContRead : Not implemented for this model.");
        }

        /// <summary>Stop automatic tag reads</summary>
        /// 
        /// <example>
        /// <para>The code snippet reads, Sets the SymbolReader in autonomous mode and stops tag reads.</para>
        /// <code>
        /// 
        /// reader.ReadMode = ReadMode.AUTONOMOUS;//Enable autonomous mode
        /// reader.ReadMode = ReadMode.ONDEMAND;//Disable autonomous mode
        /// 
        /// </code>
        /// </example>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader is in On Demand mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding or system error</description></item> 
        ///             </list>
        /// </exception>
        protected virtual void StopContRead()
        {
            throw new NotSupportedException("StopContRead : Not implemented  for this model.");
        }

        /// <summary>Stops the execution of the reader trigger</summary>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader is in On Demand mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding or system error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NOT_ALLOWED: Cannot stop trigger mode as currently reader is not in trigger mode</description></item> 
        ///             </list>
        /// </exception>
        protected virtual void StopTriggeredMode()
        {
            throw new NotSupportedException("StopTriggeredMode : Not implemented  for this model.");
        }
        /// <summary>Executes the reader when the trigger is pressed</summary>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader is in On Demand mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding or system error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NOT_ALLOWED: Tag Density is more, cannot start trigger mode</description></item>
        ///             <item><description>HARDWARE_DISABILITATED: Trigger mode is disabled in reader. To use trigger mode, reader should be enabled for same</description></item> 
        ///             </list>
        /// </exception>
        /// 
        protected virtual void StartTriggeredMode()
        {
            throw new NotSupportedException("StartTriggeredMode : Not implemented  for this model.");
        }
        /// <summary>Reads reader parameters from a given config stream</summary>
        /// <param name="configStream">A stream containing the config information for the reader, it should be in correct XML format, please refer sample application</param>
        protected virtual void ReadConfig(Stream configStream)
        {
            throw new NotSupportedException("ReadConfig : Not implemented  for this model.");
        }
        /// <summary>Initializes the reader specific parameters</summary>
        protected virtual void Init()
        {
            throw new NotSupportedException("Init : Not implemented  for this model.");
        }

        /// <summary>
        /// Dispose calls this. The base version only runs Disconnect.
        /// </summary>
        protected virtual void DisposeReader()
        {
            this.Disconnect();
        }
        #endregion

        #region VIRTUAL_METHODS

        protected virtual void SetReaderInfo()
        {
        }

        protected virtual void SetAntennas()
        {
        }
        #endregion

        #region PUBLIC_METHODS
        /// <summary>
        /// <para>Returns the SDK version used.</para>
        /// A string containing the version
        /// </summary>
        public string SDKVersionNumber
        {
            get
            {
                
                 Assembly currAssembly = Assembly.GetExecutingAssembly();
                 string version = currAssembly.GetName().Version.ToString().Replace(".0.0",string.Empty);

                 return version;
            }
        }
        /// <summary>
        /// Establish the connection with RFID scanner
        /// </summary>
        /// 
        /// <example>The code snippet shows how to connect to symbol reader
        /// <code>
        /// SymbolReader reader = new SymbolReader("reader", "192.168.2.10", 5084);
        ///	reader.connect();
        /// </code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.InvalidUsageException">
        ///             <para>Thrown when one of the following condition is met </para>
        ///             <list type="bullet">
        ///             <item><description>No reader is configured at the specified IP/ Port</description></item> 
        ///             <item><description>Cannot connect to the reader as it is connected to some other program</description></item>
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.CommunicationException">
        ///             <para>Thrown when one of the following condition is met </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot connect to the reader at the specified IP/ Port</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown when one of the following condition is met </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot set the Notifications with the current system settings</description></item> 
        ///             </list>
        /// </exception>
        public virtual void Connect()
        {
            this.disconnecting = false;
            string readerName = string.Empty;
            // CheckReaderIp reports whether this reader's address and port are already registered,
            // and the name of the reader that owns them.
            bool bValue = ReaderFactory.CheckReaderIp(this,out readerName);
            
            if ( bValue == false)
                ReaderFactory.AddInReaderIpHash(this);
            else
            {
                // Connecting again under the same reader name is allowed. Only a different reader
                // on the same address and port is refused.
                if (readerName != this.m_ReaderName)
                {
                    // IpAddress and TcpPort throw in this base class, so this message can only be
                    // built by a model that overrides them.
                    string sValue = this.IpAddress + ":" + this.TcpPort;
                    throw new InvalidParameterException("Connect failed. \nReader with settings : " + sValue + " is already connected.");
                }
            }
        }
        /// <summary>Disconnect the reader</summary>
        public virtual void Disconnect()
        {
            // The flag is set before the registry entry is removed. This stops the monitor from
            // checking a reader that is being torn down.
            disconnecting = true;
            ReaderFactory.RemoveFromReaderIpHash(this);
        }

        /// <summary>Sends a command to kill Gen 2 tag.</summary>
        /// <param name="tagType">Tag type must be Gen2</param>
        /// <param name="tag">Gen2 tag UID</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Wrong tag type is supplied</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding</description></item> 
        ///             <item><description>system error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        public virtual void KillTag(TagType tagType, byte[] tag)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Sends a command to kill Gen 2 tag in the field.</summary>
        /// <param name="KillParms">gen2KillParms containing Password</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Missing required parameter for gen2Parms</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: Cannot Kill tag. No tags found in the field.</description></item>
        ///             <item><description>NO_GEN2_TAGS: Cannot Kill tag. Field has Non-Gen2 tags</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding</description></item> 
        ///             <item><description>system error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        public virtual IRFIDTag[] KillTagID(Gen2ParmKill KillParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Sends a command to kill Gen 2 tag in the field.</summary>
        /// <param name="gen2Params">gen2Params containing Password</param>
        /// <param name="passcode">Passcode required to kill the tags</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Missing required parameter for gen2Parms</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: Cannot Kill tag. No tags found in the field.</description></item>
        ///             <item><description>NO_GEN2_TAGS: Cannot Kill tag. Field has Non-Gen2 tags</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Reader not responding</description></item> 
        ///             <item><description>system error</description></item> 
        ///             </list>
        /// </exception>
        public virtual void KillTag(Gen2Parameters gen2Params, uint passcode)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Erase all tags of given Tagtype from the filed</summary>
        /// <param name="tagType">Type of the tag that has to be cleared from the field</param>
        /// 
        /// <example>Erase tag from the field
        /// <code>
        /// reader.EraseTag(TagType.ISO18000_6B);//Erase Gen2 tags from the field
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        /// <para>Thrown for following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>Reader is not enabled to use the requested tagtype. </description></item>
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is due to NO_TAG: No tags found in the field</para>
        /// </exception>
        public virtual void EraseTag(TagType tagType)
        {
            throw new NotSupportedException("Not supported for this model.");
        }



        /// <summary>Explicitly request the specified antennas to find tags</summary>
        /// <returns><see cref="IRFIDTag" /> tags[] returned by the reader </returns>
        /// <example>Gets the tag info in the field
        /// <code>
        /// IRFIDTag[] tags=null;
        /// tags=reader.GetTags();
        /// Console.Write (tags.Length + " Tags read");
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>No antenna's have been configured with any tagType </description></item> 
        ///             <item><description>Reader internal error</description></item>
        ///             <item><description>Reader in Autonomous mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot communicate to reader</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="InvalidParameterException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Wrong tagdataloc info</description></item> 
        ///             </list>
        /// </exception>
        ///
        public virtual IRFIDTag[] GetTags()
        {
            throw new NotSupportedException("Not supported for this model.");
        }



        /// <summary>Explicitly request the specified antennas to find tags</summary>
        /// <param name="antennaPort">The port number associated with the antenna</param>
        /// <returns>
        /// <see cref="IRFIDTag" /> tags[] returned by the reader
        /// </returns>
        /// 
        /// <example>Gets the tag info in the field
        /// <code>
        /// IRFIDTag[] tags=null;
        /// tags=reader.GetTags();
        /// Console.Write (tags.Length + " Tags read");
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>
        ///             
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="OperationFailureException">
        ///             <para>Thrown when operation failure is due to NO_TAG: Cannot read tags: No tags found in the field</para>
        /// </exception>
        /// 
        public virtual IRFIDTag[] GetTags(int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Explicitly request the specified antennas to find tags</summary>
        /// <param name="dataLoc">Describes offset and length of the data requested</param>
        /// <returns>
        /// <see cref="IRFIDTag" /> tags[] returned by the reader
        /// </returns>
        /// 
        /// <example>Gets the tag info in the field
        /// <code>
        /// IRFIDTag[] tags=null;
        /// tags=reader.GetTags();
        /// Console.Write (tags.Length + " Tags read");
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>No antenna's have been configured with any tagType </description></item> 
        ///             <item><description>Reader internal error</description></item>
        ///             <item><description>Reader in Autonomous mode</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot communicate to reader</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="InvalidParameterException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Wrong tagdataloc info</description></item> 
        ///             </list>
        /// </exception>
        ///
        public virtual IRFIDTag[] GetTags(TagDataLoc dataLoc)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Read tag data from Gen 2 tags in the field</summary>
        /// <param name="dataLoc">Describes offset and length of the data requested</param>
        /// <param name="gen2Params">Describes the tag data requested</param>
        /// <param name="accessPassword">gen2 tag password if any is used.</param>
        /// <returns>IRFIDTag array containing the tagdata requested</returns>
        /// 
        /// <example>Gets the tag info in the field
        /// 
        /// <code>
        /// IRFIDTag[] tags=null;
        /// tags=reader.GetTags();
        /// 
        /// </code>
        /// </example>
        /// 
        /// <exception cref="ReaderException">
        ///          <para> Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured to read gen2 tag type</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="OperationFailureException">
        ///             <para>Thrown when operation failure is </para>
        ///             <list type="bullet">
        ///             <item><description>NONE: Internal Error</description></item> 
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             <item><description>NO_GEN2_TAGS: No Gen2 tags in the field</description></item> 
        ///             <item><description>TAG_NOT_WRITABLE: tags found are not writable</description></item> 
        ///             </list>
        /// </exception>
        public virtual IRFIDTag[] GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Writes a new tag id to the tag in the filed</summary>
        /// <param name="tagType">Type of the tag in the field</param>
        /// <param name="tagID">Tag id to be written</param>
        /// 
        /// <example>Write tag ID in the field
        /// <code>
        ///	reader.WriteTagID(TagType.GEN2_UCODE_EPC,new byte[]{0xb1,0x2a,0x12,0x45,0xaa,0xb1,0x2a,0x12,0x45,0xaa,0xb1,0x2a});
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        /// <para>Thrown for following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>Reader is not enabled to use the requested tagtype </description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is due to NO_TAG: No tags found in the field</para>
        /// </exception>
        /// 
        ///<exception cref="TelbeLix.OperationFailureException">
        ///             <para>Thrown when operation failure is due to INVALID_GEN2_SECTION: Gen2 Section to be written is not present</para>
        /// </exception>
        public virtual void WriteTagID(TagType tagType, byte[] tagID)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Writes a new ID to a tag using the tag access sequence defined in the 
        ///         selected antenna of the reader</summary>
        ///  
        /// <param name="tagID">Hex ID value</param>
        /// <param name="antennaPort">The port number associated with the antenna</param>
        /// <example>Write tag ID in the field
        /// <code>
        /// 
        ///   reader.WriteTagID("AABBCCDDEEAABBCCDDEE",2);
        ///
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>TagID should only be hex values</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             <item><description>TAG_NOT_WRITABLE: Found tags do not support the write operation</description></item> 
        ///             <item><description>NUM_TAGS_FOUND: More than one tags in scanning range</description></item> 
        ///             <item><description>WRITE_TO_MULTIPLE_GEN2_TAG_IN_FIELD: More than one gen2 tags in scanning range</description></item> 
        ///             <item><description>INVALID_GEN2_SECTION: Gen2 Section to be written is not present</description></item> 
        ///             </list>
        ///        </exception>
        ///            
        /// <exception cref="TelbeLix.CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot communicate to reader</description></item> 
        ///             </list>
        /// </exception>
        public virtual void WriteTagID(string tagID,int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Writes a new ID to a tag using the tag access sequence defined in the 
        /// supplied AntennaConfig</summary>
        /// <param name="hexTagID">Hex ID value</param>
        /// <param name="antennaConfig">The AntennaConfig to be used for this transaction</param>
        /// 
        /// <example>Write tag ID in the field
        /// <code>
        /// 
        ///   reader.WriteTagID("AABBCCDDEEAABBCCDDEE",ApplicationSpecific.antennaConfig);
        ///
        ///</code>
        /// </example>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>AntennaConfig is not valid</description></item>
        ///             <item><description>TagID should only be hex values</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             <item><description>TAG_NOT_WRITABLE: Found tags do not support the write operation</description></item> 
        ///             <item><description>NUM_TAGS_FOUND: More than one tags in scanning range</description></item> 
        ///             <item><description>WRITE_TO_MULTIPLE_GEN2_TAG_IN_FIELD: More than one gen2 tags in scanning range</description></item> 
        ///             <item><description>INVALID_GEN2_SECTION: Gen2 Section to be written is not present</description></item> 
        ///             </list>
        ///        </exception>
        ///            
        /// <exception cref="TelbeLix.CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Cannot communicate to reader</description></item> 
        ///             </list>
        /// </exception>

        public virtual void WriteTagID(string hexTagID, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Writes new tagid to the tagid in the field defined by the matching rule.</summary>  
        /// <param name="wrtParms">Gen2ParmWrite containing all the necessary parameters</param>
        /// <returns>IRFIDTag | Tag with new ID</returns>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>TagID should only be hex values</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             <item><description>TAG_NOT_WRITABLE: Found tags do not support the write operation</description></item> 
        ///             <item><description>NUM_TAGS_FOUND: More than one tags in scanning range</description></item> 
        ///             <item><description>WRITE_TO_MULTIPLE_GEN2_TAG_IN_FIELD: More than one gen2 tags in scanning range</description></item> 
        ///             <item><description>INVALID_GEN2_SECTION: Gen2 Section to be written is not present</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        ///<exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        ///  
        public virtual IRFIDTag[] WriteTagID(Gen2ParmWrite wrtParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Adds /replaces the record in the table with record index</summary>
        /// <param name="selRecParms">Gen2Selectrecord contains all the selection parameters</param>
        /// <returns>Record Index value</returns>
        public virtual int SelectRecordAdd(Gen2ParmSelectRecord selRecParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Removes the record with record index specified</summary>
        /// <param name="index">Record number</param>
        /// <returns>No of Records remaining in the table</returns>
        public virtual int SelectRecordRemove(byte index)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Gets the select records added from the table</summary>
        /// <param name="SelRec">GEN2selectrecord containing all the select records added</param>
        /// <returns>No of records added</returns>
        public virtual int SelectRecordList(ref Gen2ParmSelectRecord[] SelRec)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Writes to the memory bank of the tag</summary>
        /// <param name="dataLoc">Describes offset and length of the data requested</param>
        /// <param name="data">Data to be written</param>
        /// <returns>True if write is successfull, false otherwise</returns>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Data length does not match the data being supplied</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>Data being written is not within the range of the tag memory</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        public virtual bool WriteTag(TagDataLoc dataLoc, byte[] data)
        {
            throw new NotSupportedException("Not supported for this modesl.");
        }
        /// <summary>Writes to the memory bank of the Gen 2 tags</summary>
        /// <param name="dataLoc">Describes offset and length of the data requested</param>
        /// <param name="gen2Params">Describes the tag data requested</param>
        /// <param name="accessPassword">Gen 2 tag password</param>
        /// <param name="tagData">Data to be written</param>
        /// <returns>True if write is successfull, false otherwise</returns>
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             <item><description>Data length does not match the data being supplied</description></item>
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>ACCESS: Incorrect password supplied</description></item> 
        ///             <item><description>NO_EXACT_ONE_TAG: More than one tags found in scanning range</description></item> 
        ///             <item><description>Data being written is not within the range of the tag memory</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        public virtual bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword,byte[] tagData)
        {
            throw new NotSupportedException("Not supported for this modesl."); 
        }
        /// <summary>Locks a tag using the specified AntennaConfig</summary>
        /// <param name="hexTagID">Hex representation of the id</param>
        /// <param name="antennaPort">The port number associated with the antenna</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        public virtual void LockTag(string hexTagID, int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Locks a tag using the specified AntennaConfig</summary>
        /// <param name="hexTagID">Hex representation of the id</param>
        /// <param name="antennaConfig">Antenna Config to be used for Lock</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             <item><description>NO_TAG: No tags in the field</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        public virtual void LockTag(string hexTagID, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Locks the Gen 2 tag with the given passwords </summary>
        /// <param name="LockParms">gen2LockParms containing access and kill passwords</param>
        /// <returns>IRFIDTag Locked tag</returns>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             <item><description>Wrong parameters in gen2Parms</description></item>
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_GEN2_TAGS: No gen 2 tags in the field</description></item>
        ///             <item><description>NO_EXACT_ONE_TAG: More than one tags in scanning range</description></item> 
        ///             <item><description>TAG_LOCK_PERMISSION_GIVEN: Lock Failed for prior TagLock permission</description></item> 
        ///             <item><description>KILL_LOCK_PERMISSION_GIVEN: Lock Failed for prior Kill Lock permission</description></item>
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        public virtual IRFIDTag[] LockTagID(Gen2ParmLock LockParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Selects a GEN 2 tag and read based on the specified parameters</summary>
        /// <param name="rdParms">Describes GEN2 read</param>
        /// <returns>A list of tag</returns>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Antenna is not enabled/not configured in the reader, round robin reading in autonomous mode is enabled.</description></item>
        ///             <item><description>Internal Error</description></item>          
        ///             <item><description>Wrong parameters in gen2Parms</description></item>
        ///             </list>
        /// </exception>
        /// 
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NO_GEN2_TAGS: No gen 2 tags in the field</description></item>
        ///             <item><description>NO_EXACT_ONE_TAG: More than one tags in scanning range</description></item> 
        ///             <item><description>INVALID_READ_OFFSET: Out of memory range</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        public virtual IRFIDTag[] ReadTagID(Gen2ParmRead rdParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Returns the status of Input/Output pins</summary>
        /// <param name="inputPinsStatus"> returns true if pin is in  off  state,false if pin is in on</param>
        /// <param name="outputPinsStatus"> returns true if pin is in  off  state,false if pin is in on</param>
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>NONE</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        public virtual void GetIOStatus(out bool[] inputPinsStatus,out bool[] outputPinsStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Returns the IO Pins status</summary>
        /// <param name="inputPinsStatus">Returns IO Pins status structure</param>
        /// <param name="outputPinsStatus">Returns IO Pins status structure</param>
        public virtual void GetIOStatus(out IOPinStatus[] inputPinsStatus,out IOPinStatus[] outputPinsStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Sets the Output Pin Status</summary>
        /// <param name="SelectedPins">Selected Pins that has to be set</param>
        /// <param name="SetValues">True=> Pin Will be ON, False=> Pin will be OFF</param>
        /// <exception cref="TelbeLix.OperationFailureException">
        ///         <para>Thrown when operation failure is due to following conditions</para>
        ///             <list type="bullet">
        ///             <item><description>PIN_ACCESS_ERROR</description></item> 
        ///             <item><description>NO_OPERATION</description></item> 
        ///             <item><description>UNKNOWN</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        public virtual void SetOutputStatus(bool[] SelectedPins, bool[] SetValues)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Sets the Output Pin Status</summary>
        /// <param name="outputPinStatus">Pin Values</param>
        public virtual void SetOutputStatus(IOPinStatus[] outputPinStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Enables the IO notification from the reader to the host</summary>
        /// <param name="selectedPins">Pins to be enabled</param>
        /// <param name="intervalms">Interval contains the time in millisecons DEFAULT=1000 ms</param>
        /// 
        /// <exception cref="ReaderException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Selected Pins is empty</description></item> 
        ///             </list>
        ///        </exception>
        ///        
        /// <exception cref="CommunicationException">
        ///             <para>Thrown for following conditions </para>
        ///             <list type="bullet">
        ///             <item><description>Communication Error</description></item> 
        ///             </list>
        /// </exception>
        /// 
        public virtual void EnableInputStatusNotification(bool[] selectedPins, int intervalms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Enables the IO notification from the reader to the host</summary>
        /// <param name="SelectedPins">Pins to be enabled</param>
        /// <param name="interval">Changes in the interval</param>
        public virtual void EnableInputStatusNotification(IOPins[] SelectedPins, int interval)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Disables the IO notification from the reader to the host</summary>
        public virtual void DisableInputStatusNotification()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Enables Proximity Notification from the reader</summary>
        /// <param name="timeIntervalMS">The time in milli-seconds</param>
        public virtual void EnableProximitySensor(int timeIntervalMS)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Disables Proximity Notification from the reader</summary>
        public virtual void DisableProximitySensor()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Enables Motion Sensor Notification from the reader</summary>
        /// <param name="timeIntervalMS">The time in milli-seconds</param>
        public virtual void EnableMotionSensor(int timeIntervalMS)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>Disables Motion Sensor Notification from the reader</summary>
        public virtual void DisableMotionSensor()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Enables the RFID module.</summary>
        public virtual void EnableRFIDModule()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>Disables the RFID module.  If already disabled then full shutdown/reboot will occur.</summary>
        public virtual void DisableRFIDModule()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>
        /// This method will be called to find the status of the RFID module.
        /// </summary>
        /// <returns>true if the RIFID module object is active,false if the RFID module has been rebooted.</returns>
        public virtual bool GetRFIDModuleStatus()
        {
            throw new NotSupportedException("Not supported for this model.");
        }
       
        #endregion

        #region PROPERTIES
        public ReaderModel Model { get { return m_Model; } }

        public virtual string IpAddress { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string TcpPort { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string HttpPort { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string NotificationPort { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual IPAddress NotificationAddress { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string ComPort { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string BaudRate { get { throw new ReaderException("Not Supported for this model"); } }
        public virtual string ReaderName { get { return String.Empty; } }
        public virtual string ReaderDescription { get { return String.Empty; } }
        /// <summary>
        /// This property gets the ReaderStatus. 	
        /// </summary>
        public ReaderStatus ReaderStatus { get { return m_ReaderStatus; } }

        /// <summary>Get the Reader Capability</summary>
        public ReaderCapability ReaderCapability { get { return this.m_ReaderCapability; } }
        /// <summary>Get the Reader Information</summary>
        public ReaderInfo ReaderInfo { get { return m_ReaderInfo; } }
        /// <summary>Set the reader to read tags in continuous mode or triggered mode.
        /// </summary>
        public ReadMode ReadMode { get { return m_ReadMode; } set { SetReaderMode(value); } }

        /// <summary>Integer value indicating the number of general purpose inputs.</summary>
        public virtual int NumberOfGPIs { get { throw new ReaderException("Not Supported for this model"); } }
        /// <summary>Integer value indicating the number of general purpose outputs.</summary>
        public virtual int NumberOfGPOs { get { throw new ReaderException("Not Supported for this model"); } }

        /// <summary>Maximum transmit power in dBm.</summary>
        public int MaxTxPower { get { return m_txMax; } }

        /// <summary>Minimum transmit power in dBm.</summary>
        public int MinTxPower { get { return m_txMin; } }
        /// <summary>The address of the Network Time Protocol server to be used to synchronize the reader clock.</summary>
        public virtual String NTPServer { get { throw new NotSupportedException("Not supported for this model."); } set { throw new NotSupportedException("Not supported for this model."); } }

        /// <summary>The value of read cycle time in milliseconds. Value should be either 0 or in the range 100 to 3600000 inclusive.</summary>
        public virtual long ReaderCycleTimeInMS { get { throw new NotSupportedException("Not supported for this model."); } set { throw new NotSupportedException("Not supported for this model."); } }

        /// <summary>List of tags supported by the reader.</summary>
        public TagType[] TagTypesSupported { get { return m_TagTypesSupported; } }


        /// <summary><para>Gets or sets the Date and Time of the reader. </para>
        /// Date &amp; Time reflecting the reader's current data and time settings.</summary>
        /// 
        /// <exception cref="System.NotSupportedException">Thrown When the reader does not support this method.
        /// </exception>
        public virtual DateTime DateTime { get { throw new NotSupportedException("Not supported for this model"); } set { throw new NotSupportedException("Not supported for this model"); } }

        /// <summary>Gets or sets the time the reader will wait on a command before considering it failed.
        /// </summary>
        /// <value>value of timeout in milliseconds. Value can be in the range 10-60000</value>
        public virtual int CommandTimeout { get { throw new NotSupportedException("Not supported for this model"); } set { throw new NotSupportedException("Not supported for this model"); } }

        public int NoOfAntenna
        {
            get
            {
                // A null antenna array throws here, but an empty array returns 0. GetAntennaNames
                // and GetAntennaConfiguration throw for both.
                if (this.m_Antennas == null)
                    throw new ReaderException("Antennas not intialized");

                return this.m_Antennas.Length;
            }
        }
        public virtual AntennaConfig[] Antennas { get { return this.m_Antennas; } }

        /// <summary>Returns all the antenna names.</summary>
        /// 
        /// <returns>An array of strings with each element containing the name of the antenna port</returns>
        public string[] GetAntennaNames()
        {
            logger.Info(m_ReaderName + ": Entering GetAntennaNames");
            if (this.m_Antennas == null || m_Antennas.Length == 0)
                throw new ReaderException("Antennas not intialized");

            int count = m_Antennas.Length;
            string[] strTmp = new string[count];
            // Names are returned in the same order as the antenna array, so index i matches
            // Antennas[i].
            for (int i = 0; i < count; ++i)
            {
                strTmp[i] = m_Antennas[i].AntennaName;
            }
            logger.Info(m_ReaderName + ": Leaving GetAntennaNames");
            return strTmp;
        }
        /// <summary>Get the Antenna Configuration Information by using antenna name</summary>
        /// 
        /// <param name="antennaName">Antenna name</param>
        /// <returns><see cref="AntennaConfig" /> object that contains information about the antenna.</returns>
        /// 
        /// <exception cref="TelbeLix.InvalidParameterException">The antennaName parameter cannot be empty.</exception>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        ///             <para>Thrown when antenna name is not found in the reader antenna collection
        ///             </para>
        /// </exception>
        /// 
        /// <example>The code snippet shows how to to get antenna configuration
        /// <code>
        /// 
        /// AntennaConfig myAntenna=reader.GetAntennaConfiguration("ANt1");
        /// 
        /// </code>
        /// </example>
        /// 
        public virtual AntennaConfig GetAntennaConfiguration(string antennaName)
        {
            logger.Info(m_ReaderName + ": Entering GetAntennaConfiguration...");
            if (this.m_Antennas == null || m_Antennas.Length == 0)
                throw new ReaderException("Antennas not intialized");

            if (antennaName == null || antennaName == string.Empty)
                throw new InvalidParameterException("AntennaName cannot be empty");
            
            foreach (AntennaConfig antConfig in m_Antennas)
            {
                // Antenna names are matched without regard to case here. SetAntennaConfiguration
                // compares exact case.
                if (antennaName.ToUpper() == antConfig.AntennaName.ToUpper())
                {
                    logger.Info(m_ReaderName + ": Leaving GetAntennaConfiguration...");
                    return antConfig;
                }
            }
            // Reached only when no name matched. A null or empty name has already thrown
            // InvalidParameterException above.
            throw new ReaderException("Antenna with AntennaName = " + antennaName + "does not exist");

        }
        /// <summary>
        /// Set the parameters for the Physical antenna
        /// </summary>
        /// 
        /// <param name="antennaConfig"><see cref="AntennaConfig" /> object</param>
        /// 
        /// <exception cref="TelbeLix.ReaderException">
        /// <para> Thrown when the reader is
        /// <list type="bullet">
        /// <item><description>In Autonomous Mode.</description></item>
        /// <item><description>reader does not have the antenna port.</description></item>
        /// </list>
        /// </para>
        /// </exception>
        /// <exception cref="TelbeLix.InvalidParameterException">
        /// The antennaName parameter name cannot be empty.
        /// </exception>
        /// 
        /// <example>The code snippet gets the antenna configuration.Sets the transmit power to
        /// medium and then set the antenna configuration in the reader
        /// <code>
        /// 
        /// //get the Antennas
        /// AntennaConfig[] myAntennas=reader.Antennas
        /// 
        /// //Enable the Antenna Ant1
        /// myAntennas[0].TxPower=PowerLevel.PLMEDIUM;
        /// 
        /// //set the Antenna in the reader
        /// reader.SetAntennaConfiguration(myAntennas[0]);
        /// 
        /// </code>
        /// </example>
        public virtual void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {
            string antennaName = antennaConfig.AntennaName;
            logger.Info(m_ReaderName + ": Entering SetAntennaConfiguration...");
            // Antenna settings are frozen while autonomous reading is running.
            if (m_ReadMode == ReadMode.AUTONOMOUS)
                throw new 
                    ReaderException("Cannot change the AntennaConfiguration in Autonomous mode.");

            if (this.m_Antennas == null || m_Antennas.Length == 0)
                throw new ReaderException("Antennas not intialized");

            if (antennaName == null || antennaName == string.Empty)
                throw new InvalidParameterException("AntennaName cannot be empty");

            bool bExists=false;
            for (int i = 0; i < m_Antennas.Length; ++i)
            {
                // The name match is case-sensitive. The first antenna with that exact name is
                // updated.
                if (antennaName == m_Antennas[i].AntennaName)
                {
                    bExists = true;
                    // Only enabled state, transmit power and tag types are copied into the
                    // reader's existing AntennaConfig. Any other fields on the argument are
                    // ignored, and the array keeps its own objects.
                    m_Antennas[i].IsEnabled = antennaConfig.IsEnabled;
                    m_Antennas[i].TxPower = antennaConfig.TxPower;
                    // The tag-type collection is assigned, not copied, so the stored antenna and
                    // the caller's config refer to the same value.
                    m_Antennas[i].TagTypesInUse = antennaConfig.TagTypesInUse;
                    break;
                }
            }
            if (bExists == false)
                throw new ReaderException("Antenna with AntennaName = " + antennaName + "does not exist");
            
            logger.Info(m_ReaderName + ": Leaving SetAntennaConfiguration...");
        }


        /// <summary>
        /// This interval is static, so every reader in the process shares it.
        /// </summary>
        public static int StatusMonitorIntervalSec
        {
            get
            {
                return m_StatusMonitorIntervalSec;
            }
            set
            {
                // Values below 5 seconds are refused. A running monitor picks up the new value on
                // its next wait.
                if (value < 5)
                    throw new InvalidParameterException("Minimum value supported is 5 seconds");
                
                m_StatusMonitorIntervalSec = value;
            }
        }
        /// <summary>
        /// Try this property to know whether the ProximitySensor sensor is currently enabled.
        /// </summary>
        public virtual bool IsProximitySensorOn
        {
            get { throw new ReaderException("Not Supported for this model"); }
        }

        /// <summary>
        /// Try this property to know whether the MotionSensor sensor is currently enabled.
        /// </summary>
        public virtual bool IsMotionSensorOn
        {
            get { throw new ReaderException("Not Supported for this model"); }
        }

        /// <summary>
        /// Try this property to knwo the Time Interval that the Proximity Sensor is currently set to.
        /// </summary>
        public virtual int ProximityTimeIntervalMS
        {
            get { throw new ReaderException("Not Supported for this model"); }
        }

        /// <summary>
        /// Try this property to knwo the Time Interval that the Motion Sensor is currently set to.
        /// </summary>
        public virtual int MotionTimeIntervalMS
        {
            get { throw new ReaderException("Not Supported for this model"); }
        }
        /// <summary>
        /// Gets or sets the private static bool debugmodeOn variable which enables the debugging ability of the reader.
        /// default is set to true.
        /// </summary>
        public static bool DebugMode
        {
            get { return debugModeOn; }
            set 
            { 
                debugModeOn = value;
                // Turning debug mode off switches the shared logger off for all readers. Turning
                // it back on does not restore the earlier level.
                if (!debugModeOn)
                {
                    logger.CurrentLevel = Level.Off;
                }
            }
        }
        /// <summary>
        /// The Read Cycle count indicates the number of retries to find tag.
        /// </summary>
        public virtual int ReadCycles
        {
            get { throw new ReaderException("Not Supported for this model"); }
            set { throw new ReaderException("Not Supported for this model"); }
        }

        #endregion
        
        #region IDisposable Members

        /// <summary>Release the reader object resources.</summary>
        public void Dispose()
        {
            this.DisposeReader();
        }

        #endregion

        #region VALIDATE_METHODS

        internal static void ValidateXML(string  xsdFileName, StreamReader sr)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // The schema is loaded from a file path here. Each validation problem goes to
                // ValidationCallBack.
                settings.Schemas.Add(null, xsdFileName);
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);

                XmlReader reader = XmlReader.Create(sr, settings);

                while (reader.Read()) ;//This is just a read no operation required
            }
            catch (Exception ex)
            {
                // Schema load failures, XML syntax errors and the exception thrown from
                // ValidationCallBack all come out as InvalidParameterException, with the original
                // as the inner exception.
                throw new InvalidParameterException("MalFormed Config file:", ex);
 
            }

        }

        /// <summary>
        /// Same validation as the path overload, but the schema comes from an XmlReader that is
        /// already open.
        /// </summary>
        internal static void ValidateXML(XmlReader validateXsdStr, StreamReader sr)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add(null, validateXsdStr);
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);

                XmlReader reader = XmlReader.Create(sr, settings);

                while (reader.Read()) ;//This is just a read no operation required
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("Malformed Config file:", ex);

            }
        }
        /// <summary>
        /// Every concrete reader must override this, because all three constructors call it.
        /// </summary>
        internal virtual void ValidateReaderName(string readerName)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        internal virtual void ValidateReaderDesc(string readerdesc)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>
        /// Throwing on the first event stops validation at the first problem, and the warnings turn
        /// into errors too.
        /// </summary>
        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            throw new InvalidParameterException("Validation Failed:" + e.Message);
        }
        public static void ValidateIpAddress(string ipAddress)
        {
            // IPv4 validation
            // [0-9]{1,3} - 1 to 3 digit subnet
            // \.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3} - 3 more data octets
            string  ipRegEx = @"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}";
            
            // The message says password although this checks the address.
            if(ipAddress == null || ipAddress==string.Empty)
                throw new InvalidParameterException("Invalid Password: Cannot be Empty");

            if (ipAddress.Length < 7 || ipAddress.Length >15)
                throw new InvalidParameterException("Invalid IpAddress: The valid length of the string is 7 to 15");

            Regex reggie = new Regex(ipRegEx);

            if(reggie.Match(ipAddress).Length == ipAddress.Length)
                return;

            throw new InvalidParameterException("Invalid IpAddress : " + ipAddress);

        }

        public static void ValidatePort(int port)
        {
            // Ports from 1 to 65000 inclusive are accepted.
            if (port < 1 || port > 65000)
                throw new InvalidParameterException("Invalid Port : " + port);
        }
        internal bool IsValidHexTagID(string tagID)
        {
            // With "*" the pattern can also match nothing. A string whose first character is not
            // hex gives a match of length 0, which differs from its length and so throws.
            string strRegEx = "[a-fA-F\\d]*";
            // Null, empty and whitespace-only IDs throw. This method never returns false, so
            // callers only ever see true or an exception.
            if (tagID == null || tagID.Trim() == string.Empty)
                throw new InvalidParameterException("Invalid TagID : Cannot be Empty");

            Regex reggie = new Regex(strRegEx);

            // The whole string must be hex digits. For example, "AABB" is accepted, while "AAGB"
            // matches only "AA" and is refused.
            if (reggie.Match(tagID).Length == tagID.Length)
                return true;

            throw new InvalidParameterException("Invalid TagID string.");
        }

        internal bool IsValidHexTagID(byte[] tagID)
        {
            // Only null or empty is checked for byte IDs. Any non-empty array is accepted,
            // whatever its length.
            if (tagID == null || tagID.Length == 0)
                throw new InvalidParameterException("TagID cannot be empty");

            return true;
 
        }
        #endregion
}
}
