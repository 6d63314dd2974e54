/*
 * Abstract base for RFID reader models that manages seven reader events and raises them to
 * subscribers, runs an optional status-monitor thread, and provides static checks for
 * configuration XML, IP addresses, ports and hex tag IDs. Each event has a private delegate field
 * and its own lock object; add/remove take that lock, and both raise helpers copy the invocation
 * list under the same lock before calling handlers outside it. The synchronous path calls every
 * handler on the caller's thread and swallows their exceptions, while the asynchronous path starts
 * each handler with BeginInvoke and, in a per-event callback, unsubscribes any handler whose
 * EndInvoke throws. Every constructor calls the virtual Init, which throws here, so only a model
 * subclass that overrides Init can be constructed; most interface members likewise throw until
 * overridden. The monitor interval is static, so every reader instance shares it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.ObjectModel;
using System.Reflection;
using TelbeLix;

namespace TelbeLix
{
    /// <summary>
    /// Abstract, so it is only ever used through a model subclass; Dispose(bool) is the single
    /// disposal hook, and it calls Disconnect only when disposal is explicit.
    /// </summary>
    internal abstract class Reader : IRFIDReader, IDisposable
    {
        #region Members
        /// <summary>
        /// One lock object per event, so subscribing to or raising one event never waits on another
        /// event's lock. Each lock object is passed to FireEventSync/FireEventAsyc together with
        /// the matching field, which keeps the invocation-list copy consistent with concurrent
        /// add/remove.
        /// </summary>
        private object tagEventLock = new object();
        private object inputStatusNotifyEventLock = new object();
        private object managementEventLock = new object();
        private object motionSensorEventLock = new object();
        private object proximitySensorEventLock = new object();
        private object rfidStatusMonitorEventLock = new object();
        private object triggerEventLock = new object();

        // control over the thread
        private AutoResetEvent stopStatusMonitor = new AutoResetEvent(false);

        /// <summary>
        /// Default pin counts for subclasses; the NumberOfGPIs and NumberOfGPOs getters in this
        /// class throw instead of returning these fields.
        /// </summary>
        protected int m_NumGPIs = 6;
        protected int m_NumGPOs = 6;
        /// <summary>
        /// Set by the named constructors before Init runs, so an overridden Init can read it; in
        /// this class it only prefixes log messages.
        /// </summary>
        protected string m_ReaderName = string.Empty;
        protected string m_ReaderDescription = string.Empty;
        protected string m_Vendor = "ExampleVendor";
        /// <summary>
        /// Starts as ONDEMAND and is changed only after SetReaderMode has successfully switched the
        /// hardware mode.
        /// </summary>
        protected ReadMode m_ReadMode = ReadMode.ONDEMAND;
        /// <summary>
        /// Only stored and returned by the KeepEventDataInBuffer property; nothing else in this
        /// class reads it.
        /// </summary>
        protected bool m_KeepEventDataInBuffer = true;
        /// <summary>
        /// These three fields are never assigned here, so the ReaderCapability, ReaderInfo and
        /// Model getters return null until a subclass sets them.
        /// </summary>
        protected ReaderCapability m_ReaderCapability;
        protected ReaderInfo m_ReaderInfo;
        protected ReaderModel m_Model;
        /// <summary>
        /// Set by StartStatusMonitorThread and cleared by StopStatusMonitorThread;
        /// StopStatusMonitorThread checks it to decide whether a stop signal is needed.
        /// </summary>
        private Thread m_StatusMonitorThread;
        /// <summary>
        /// Static, so a change through StatusMonitorIntervalSec affects the monitor threads of all
        /// readers. It is multiplied by 1000 on every wait, so with the default of 15 each wait
        /// lasts up to 15000 ms, and a new value applies from the next wait.
        /// </summary>
        private static int m_StatusMonitorIntervalSec = 15;
        #endregion
        /// <summary>
        /// Static default list; the TagTypesSupported property in this class throws rather than
        /// returning it.
        /// </summary>
        protected static TagType[] m_TagTypesSupported = new TagType[] { TagType.EPCClass1_GEN2 };
        #region Events
        /// <summary>
        /// Private backing delegates for the public events below. They are null while nothing is
        /// subscribed, which each Fire method checks before it builds event arguments.
        /// </summary>
        private event ReaderEventHandler tagEvent;
        private event ReaderEventHandler inputStatusNotifyEvent;
        private event ReaderEventHandler managementEvent;
        private event ReaderEventHandler motionSensorEvent;
        private event ReaderEventHandler proximitySensorEvent;
        private event ReaderEventHandler triggerPressedEvent;
        private event ReaderEventHandler rfidStatusMonitorEvent;
        #endregion

        #region Properties
        /// <summary>
        /// Reports the version of the assembly that contains this class, not the caller's.
        /// </summary>
        public string SDKVersionNumber
        {
            get
            {
		        Assembly RFID2Assembly = Assembly.GetExecutingAssembly();
		        string version = RFID2Assembly.GetName().Version.ToString().Replace(".0.0", string.Empty);
                return version;
            }
        }
        #endregion
        #region TagEvent

        /// <summary>
        /// Event is fired when Reader finds a tag.
        /// </summary>
        public event ReaderEventHandler TagEvent
        {
            // Combining delegates is a read-modify-write on the field, so the lock keeps two
            // threads that subscribe at the same time from losing one handler.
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
        /// <summary>
        /// Has no subscriber check of its own; FireEventSync returns when tagEvent is null. The
        /// arguments carry only the reader itself.
        /// </summary>
        internal void FireTagReadEventSync()
        {
            TagEventArgs args = new TagEventArgs(this);
            FireEventSync(tagEventLock, ref tagEvent, args);
        }
        #endregion
        #region InputStatusNotifyEvent

        /// <summary>
        /// Event is fired when  input pin status is changed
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
        /// Returns without raising anything when there are no subscribers or when pins is null or
        /// empty. The async variant skips only a null array, so an empty array is still delivered
        /// there.
        /// </summary>
        protected void FireInputStatusChangeEventSync(bool[] pins)
        {
            if (inputStatusNotifyEvent == null)
                return;

            if (pins == null || pins.Length == 0)
                return;

            GPIStatusEventArgs args = new GPIStatusEventArgs(this, pins);
            FireEventSync(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, args);
            
        }
        #endregion

        #region ManagementEvent
        /// <summary>
        /// Event is fired when reader is RE_STARTED or RE_BOOTED
        /// </summary>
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
        /// Empty body, so a synchronous raise of ManagementEvent reaches no subscriber.
        /// </summary>
        protected void FireManagementEventSync()
        {

        }
        #endregion

        #region RFIDStatusMonitorEvent
        /// <summary>
        /// Event is fired with the status of the RFID module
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
        /// The try also covers construction of the event arguments, so an exception from that
        /// constructor is dropped here too; handler exceptions are already swallowed inside
        /// FireEventSync.
        /// </summary>
        protected void FireRFIDStatusMonitorEventSync(bool rfidModuleStatus)
        {

            if (rfidStatusMonitorEvent == null)
                return;

            try
            {
                RFIDStatusMonitorEventArgs args = new RFIDStatusMonitorEventArgs(this, rfidModuleStatus);
                FireEventSync(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent, args);
            }
            catch { }
        }
        #endregion

        #region MotionSensorEvent
        /// <summary>
        /// Event is fired when  reader detects motion.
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
        /// <summary>
        /// The three axis values are passed through unchanged into MotionEventArgs.
        /// </summary>
        internal void FireMotionSensorEventSync(ushort xMotion, ushort yMotion, ushort zMotion)
        {
            if (motionSensorEvent == null)
                return;
            MotionEventArgs args = new MotionEventArgs(this, xMotion, yMotion, zMotion);
            FireEventSync(motionSensorEventLock, ref motionSensorEvent, args);
            
        }
        #endregion

        #region ProximitySensorEvent
        /// <summary>
        /// Event is fired when  reader proximity sensor detects motion.
        /// </summary>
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
        /// <summary>
        /// Builds the arguments only when someone is subscribed, then calls every handler before
        /// returning.
        /// </summary>
        internal void FireProximitySensorEventSync(ushort proximity)
        {
            if (proximitySensorEvent == null)
                return;
            ProximityEventArgs args = new ProximityEventArgs(this, proximity);
            FireEventSync(proximitySensorEventLock, ref proximitySensorEvent, args);
        }
        #endregion

        #region TriggerPressedEvent
        /// <summary>
        /// Event is fired when trigger is pressed - only certain models
        /// </summary>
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
        /// <summary>
        /// Marked obsolete, so callers still compile but get a compiler warning.
        /// </summary>
        [Obsolete("Don't use this class - shared resource instead")]
        internal void FireTriggerPressedEventSync(TriggerState triggerState)
        {
            if (triggerPressedEvent == null)
                return;
            TriggerEventArgs args = new TriggerEventArgs(this, triggerState);
            FireEventSync(triggerEventLock, ref triggerPressedEvent, args);
        }
        #endregion

        #region Event Helper Methods
        /// <summary>
        /// Blocking call to fire event
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="args"></param>
        private void FireEventSync(object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args)
        {
            // Checked before locking because lock on a null object throws ArgumentNullException.
            if (handler == null || lockObj == null)
                return;
            Delegate[] list = null;
            ReaderEventHandler tmp;
            // Only the copy of the invocation list is made under the lock. A handler that is
            // removed after this point still gets this raise, and one added after it does not.
            lock (lockObj)
            {
                list = handler.GetInvocationList();
                if (list == null || list.Length == 0)
                    return;
            }
            // Handlers run outside the lock, so a slow handler does not hold up subscribe or
            // unsubscribe calls on other threads.
            foreach (Delegate d in list)
            {
                tmp = (ReaderEventHandler)d;
                // Every exception is swallowed so that one failing handler cannot stop the
                // handlers after it from being called.
                try
                {
                    tmp(this, args);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Non blocking call to fire events
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="args"></param>
        /// <param name="asyncCallback"></param>
        private void FireEventAsyc(object lockObj, ref ReaderEventHandler handler, ReaderEventArgs args, AsyncCallback asyncCallback)
        {
            if (handler == null)
                return;
            Delegate[] list = null;
            ReaderEventHandler tmp;
            lock (lockObj)
            {
                list = handler.GetInvocationList();
            }
            foreach (Delegate d in list)
            {
                tmp = (ReaderEventHandler)d;
                try
                {
                    // The handler itself is passed as the async state so that the completion
                    // callback can call EndInvoke on the same delegate and unsubscribe it if it
                    // failed.
                    tmp.BeginInvoke(this, args, asyncCallback, tmp);
                }
                catch
                {
                    //most likely an issue with testing the wrong handle's eventArgs against the async...just consume
                    //but continue on to next handler
                }
            }
        }
        #endregion

        #region TagEvent helper methods
        /// <summary>
        /// Non Blocking version to fire tagevent.
        /// </summary>
        protected void FireTagReadEventAsync()
        {
            if (tagEvent == null)
                return;

            TagEventArgs args = new TagEventArgs(this);
            AsyncCallback asyncCallback = new AsyncCallback(TagReadEventCallback);
            FireEventAsyc (tagEventLock, ref tagEvent, args, asyncCallback);
        }

        /// <summary>
        /// Clean up delegates no longer valid in Tag Event list...
        /// </summary>
        /// <param name="iResult"></param>
        void TagReadEventCallback(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception)
            {
                try
                {
                    TagEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        #endregion

        #region InputStatusChangeEvent helper methods
        /// <summary>
        /// Non blocking version to fire InputStatusChange Event
        /// </summary>
        protected void FireInputStatusChangeEventASync(bool[] gpiStatusPins)
        {
            if (inputStatusNotifyEvent == null)
                return;
            if (gpiStatusPins == null)
                return;
            GPIStatusEventArgs args = new GPIStatusEventArgs(this, gpiStatusPins);
            AsyncCallback asyncCallback = new AsyncCallback(InputStatusChangeEventCallback);
            FireEventAsyc(inputStatusNotifyEventLock, ref inputStatusNotifyEvent, args, asyncCallback);
        }
        /// <summary>
        /// Clean up delegates no longer valid in Input Status Monitor Event list...
        /// </summary>
        /// <param name="iResult"></param>
        void InputStatusChangeEventCallback(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception e)
            {
                string message = e.Message;
                try
                {
                    inputStatusNotifyEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        #endregion


        #region ManagementEvent helper methods
        /// <summary>
        /// Virtual and empty, so an asynchronous ManagementEvent raise does nothing unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual void FireManagementEventAsync()
        {

        }
        #endregion

        #region RFIDStatusMonitorEvent helper methods
        /// <summary>
        /// Non blocking version to fire RFIDStatusMonitor Event
        /// </summary>
        protected void FireRFIDStatusMonitorEventAsync(bool rfidEnabled)
        {
            if (rfidStatusMonitorEvent == null)
                return;
            RFIDStatusMonitorEventArgs args = new RFIDStatusMonitorEventArgs(this, rfidEnabled);
            AsyncCallback asyncCallback = new AsyncCallback(RFIDStatusMonitorEventCallBack);
            FireEventAsyc(rfidStatusMonitorEventLock, ref rfidStatusMonitorEvent,args, asyncCallback);
        }
        /// <summary>
        /// Clean up delegates no longer valid in Management Event list...
        /// </summary>
        /// <param name="iResult"></param>
        void ManagementEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception)
            {
                try
                {
                    managementEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        /// <summary>
        /// A status handler that throws is removed from rfidStatusMonitorEvent and receives no
        /// further status events.
        /// </summary>
        void RFIDStatusMonitorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception)
            {
                try
                {
                    rfidStatusMonitorEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        #endregion

        #region MotionSensorEvent helper methods
        /// <summary>
        /// Asynchronous counterpart of FireMotionSensorEventSync; a handler that throws is
        /// unsubscribed in MotionSensorEventCallBack.
        /// </summary>
        protected void FireMotionSensorEventAsync(ushort xMotion, ushort yMotion, ushort zMotion)
        {
            if (motionSensorEvent == null)
                return;
            MotionEventArgs args = new MotionEventArgs(this, xMotion, yMotion, zMotion);
            AsyncCallback asyncCallback = new AsyncCallback(MotionSensorEventCallBack);
            FireEventAsyc(motionSensorEventLock, ref motionSensorEvent, args, asyncCallback);
        }
        /// <summary>
        /// Clean up delegates no longer valid in Motion Sensor Event list...
        /// </summary>
        /// <param name="iResult"></param>
        void MotionSensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception)
            {
                try
                {
                    motionSensorEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        #endregion

        #region ProximitySensorEvent helper methods
        /// <summary>
        /// Asynchronous counterpart of FireProximitySensorEventSync; a failing handler is removed
        /// in ProximitySensorEventCallBack.
        /// </summary>
        protected void FireProximitySensorEventAsync(ushort proximity)
        {
            if (proximitySensorEvent == null)
                return;
            ProximityEventArgs args = new ProximityEventArgs(this, proximity);
            AsyncCallback asyncCallback = new AsyncCallback(ProximitySensorEventCallBack);
            FireEventAsyc(proximitySensorEventLock, ref proximitySensorEvent, args, asyncCallback);
        }
        /// <summary>
        /// Clean up delegates no longer valid in Proximity Event list...
        /// </summary>
        /// <param name="iResult"></param>
        void ProximitySensorEventCallBack(IAsyncResult iResult)
        {
            IAsyncResult ar = iResult;
            ReaderEventHandler handler = (ReaderEventHandler)ar.AsyncState;
            try
            {
                if (handler != null)
                    handler.EndInvoke(ar);
            }
            catch (Exception)
            {
                try
                {
                    proximitySensorEvent -= handler;
                }
                catch
                {
                    //cannot remove a null delegate
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Init is virtual and is dispatched to the subclass override before the subclass
        /// constructor body runs, so that override must not depend on state set in the subclass
        /// constructor. With this class's Init, construction throws NotSupportedException. Here
        /// m_ReaderName is still empty, so the log line begins with ": ".
        /// </summary>
        public Reader()
        {
            Init();
            Logger.instance.info(m_ReaderName + ": Reader Initialized...");
        }
        /// <summary>
        /// Constructor for reader with given name and config file stream...
        /// </summary>
        public Reader(string readerName, Stream configStream)
        {
            // The name is stored before Init so that the override can use it.
            m_ReaderName = readerName;
            Init();
            Logger.instance.info(m_ReaderName + ": Reader Initialized...");
        }
        /// <summary>
        /// Constructor for reader with given name and config string...
        /// </summary>
        public Reader(string readerName, string configString)
        {
            m_ReaderName = readerName;
            Init();
            Logger.instance.info(m_ReaderName + ": Reader Initialized");
        }

        /// <summary>
        /// Constructor for reader with given name...
        /// </summary>
        public Reader(string readerName)
        {
            m_ReaderName = readerName;
            Init();
            Logger.instance.info(m_ReaderName + ": Reader Initialized");
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// AUTONOMOUS starts continuous reading and ONDEMAND stops it; any other mode throws
        /// NotSupportedException. m_ReadMode is written only after the switch, so if StartContRead
        /// or StopContRead throws (as they do in this class) the stored mode stays as it was.
        /// </summary>
        protected virtual void SetReaderMode(ReadMode readMode)
        {
            switch (readMode)
            {
                case ReadMode.AUTONOMOUS:
                    StartContRead();
                    break;
                case ReadMode.ONDEMAND:
                    StopContRead();
                    break;
                default:
                    throw new NotSupportedException(readMode + " readMode is not supported for this model.");
            }
            m_ReadMode = readMode;
            Logger.instance.info(m_ReaderName + ": SetReaderMode: Executed Succesfully");
        }

        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive. A failure to
        /// create or start it is only logged, and the caller gets no exception.
        /// </summary>
        protected void StartStatusMonitorThread()
        {
            try
            {
                Logger.instance.info(m_ReaderName + ": Starting StatusMonitor Thread...");
                m_StatusMonitorThread = new Thread(StatusMonitorThread);
                m_StatusMonitorThread.Name = "StatusMonitorThread";
                m_StatusMonitorThread.IsBackground = true;
                m_StatusMonitorThread.Start();
                Logger.instance.info(m_ReaderName + ":  StatusMonitor Thread Started...");
            }
            catch (Exception ex)
            {
                Logger.instance.info(m_ReaderName + ": Error in StartStatusMonitorThread:" + ex.Message);
            }
        }

        /// <summary>
        /// Signals the thread and returns without waiting for it to exit. The AutoResetEvent stays
        /// set until one WaitOne consumes it, so the signal is not lost if the thread is between
        /// waits.
        /// </summary>
        protected void StopStatusMonitorThread()
        {
            try
            {
                Logger.instance.info(m_ReaderName + ": Stopping StatusMonitor Thread...");
                if (m_StatusMonitorThread != null)
                {
                    stopStatusMonitor.Set();
                    // The reference is dropped right away, so a later StopStatusMonitorThread call
                    // does not set the event again.
                    m_StatusMonitorThread = null;
                }
                Logger.instance.info(m_ReaderName + ": StatusMonitor Thread Stopped...");
            }
            catch (Exception ex)
            {
                Logger.instance.info(m_ReaderName + ": Error in StopStatusMonitorThread:" + ex.Message);
            }
        }

        /// <summary>
        /// The loop body is empty; each pass blocks for up to the interval. WaitOne returns false
        /// on timeout, which repeats the loop, and true once the stop event is set, which ends the
        /// thread and resets the event.
        /// </summary>
        private void StatusMonitorThread()
        {
            do
            {
            } while (!stopStatusMonitor.WaitOne(m_StatusMonitorIntervalSec * 1000, false));
        }
        #endregion
        #region Virtual methods - overridden by child classes for respective models
        /// <summary>
        /// Default status probe reports the reader as healthy.
        /// </summary>
        protected virtual bool CheckReaderStatus()
        {
            return true;
        }
        /// <summary>
        /// These defaults throw, so SetReaderMode fails for both modes unless a subclass overrides
        /// them.
        /// </summary>
        protected virtual void StartContRead()
        {
            throw new NotSupportedException("StartContRead : Not implemented for this model.");
        }

        protected virtual void StopContRead()
        {
            throw new NotSupportedException("StopContRead : Not implemented  for this model.");
        }

        protected virtual void StopTriggeredMode()
        {
            throw new NotSupportedException("StopTriggeredMode : Not implemented  for this model.");
        }

        protected virtual void StartTriggeredMode()
        {
            throw new NotSupportedException("StartTriggeredMode : Not implemented  for this model.");
        }

        /// <summary>
        /// Loads readers configuration object from readerconfig xml stream...
        /// Overridden by Reader sublcassed for various reader models...
        /// </summary>        
        protected virtual void ReadConfig(Stream configStream)
        {
            throw new NotSupportedException("ReadConfig : Not implemented  for this model.");
        }

        /// <summary>
        /// Every constructor calls this, so a subclass must override it or construction fails.
        /// </summary>
        protected virtual void Init()
        {
            throw new NotSupportedException("Init : Not implemented  for this model.");
        }

        /// <summary>
        /// Empty hooks that a subclass may override; nothing in this class calls them.
        /// </summary>
        protected virtual void SetReaderInfo()
        {
        }

        protected virtual void SetAntennas()
        {
        }

        #endregion
        #region IRFIDReader Members
        /// <summary>
        /// No-op by default; Dispose(true) calls Disconnect, so an override runs on explicit
        /// disposal.
        /// </summary>
        public virtual void Connect()
        {
        }

        public virtual void Disconnect()
        {

        }

        /// <summary>
        /// kill the tags..
        /// </summary>
        /// <param name="tagType">TagType</param>
        /// <param name="tag">tag</param>
        public virtual void KillTag(TagType tagType, byte[] tag)
        {
            throw new NotSupportedException("Not supported for this model.");
        }


        public virtual IEnumerable <IRFIDTag> KillTagID(Gen2ParmKill killParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }


        /// <summary>
        /// Method to kill Class1 Gen2 Tag. 
        /// </summary>
        /// <param name="gen2Params">Gen2Parameters to use when performing this command</param>
        /// <param name="passcode">32 bit passcode</param>
        public virtual void KillTag(Gen2Parameters gen2Params, uint passcode)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// resets the Class0, Class1 and Gen2 tags - the User and EPCC159 banks are wiped clean
        /// </summary>
        /// <param name="tagType">TagType</param>
        public virtual void EraseTag(TagType tagType)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets antenna specific inventory. Note: according to IRFID reader interface,
        /// this is applicable only when reader is connected.
        /// </summary>       
        /// <param name="gen2Params">Gen2Parameters to use when performing this command</param>
        /// <returns>IEnumerable of IRFIDTag</returns>
        public virtual IEnumerable <IRFIDTag> GetInventory(Gen2Parameters gen2Params)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets Tags from Reader...
        /// </summary>
        /// <returns>IRFIDTag - return reads from configured antenna...</returns>
        public virtual IEnumerable <IRFIDTag> GetTags()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets Tags from Reader...
        /// </summary>
        /// <returns>IRFIDTag - returns reads from speicified antenna...</returns>
        public virtual IEnumerable <IRFIDTag> GetTags(int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets Tags from Reader...
        /// </summary>
        /// <returns>IRFIDTag</returns>
        public virtual IEnumerable <IRFIDTag> GetTags(TagDataLoc dataLoc)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets Tags from Reader...
        /// </summary>
        /// <returns>IRFIDTag</returns>
        public virtual IEnumerable <IRFIDTag> GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Returns RFID Tags from the reader...
        /// </summary>
        public virtual IEnumerable <IRFIDTag> Tags
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        /// <summary>
        /// WriteTag method writes only the EPC value for ALL...
        /// </summary>
        public virtual void WriteTagID(TagType tagType, byte[] tagID)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void WriteTagID(string tagID, int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void WriteTagID(string hexTagID, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }


        public virtual IEnumerable <IRFIDTag> WriteTagID(Gen2ParmWrite wrtParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual int SelectRecordAdd(Gen2SelectRecordParameters selRecParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Remove previously added select record from session
        /// </summary>
        /// <param name="index"></param>
        public virtual int SelectRecordRemove(byte index)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// returns collection of select records that have been added to this session
        /// </summary>
        public virtual ReadOnlyCollection<Gen2SelectRecordParameters> SelectRecords
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        /// <summary>
        /// Writes to Tag
        /// </summary>
        public virtual bool WriteTag(TagDataLoc dataLoc, byte[] data)
        {
            throw new NotSupportedException("Not supported for this modesl.");
        }

        /// <summary>
        /// Writes to the tag on Gen2 set to specified memory bank
        /// </summary>
        public virtual bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData)
        {
            throw new NotSupportedException("Not supported for this modesl.");
        }

        /// <summary>
        /// Lock the tags...(Class1 Only)
        /// </summary>
        /// <param name="hexTagID"></param>
        /// <param name="antennaPort"></param>
        public virtual void LockTag(string hexTagID, int antennaPort)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual void LockTag(string hexTagID, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Lock the tags...(Gen2 Only)
        /// </summary>        
        /// <returns>Array of Required Tags</returns>
        public virtual IEnumerable <IRFIDTag> LockTagID(Gen2ParmLock LockParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Reads the tags...
        /// </summary>        
        /// <returns>Array of Required Tags</returns>
        public virtual IEnumerable <IRFIDTag> ReadTagID(Gen2ParmRead rdParms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual IEnumerable <IRFIDTag> Gen2BlockPermalock(Gen2BlockPermalockParameters blockPermaLockParams)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets the status of Input and Output pins..
        /// If Reader doesn't support this command, and exception will be thrown...
        /// </summary>
        public virtual void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// same functiona as above, but with pin by pin specification of status
        /// </summary>
        /// <param name="inputPinsStatus"></param>
        /// <param name="outputPinsStatus"></param>
        public virtual void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>
        /// Sets the status of Output pins..
        /// If Reader doesn't support this command, and exception will be thrown...
        /// </summary>
        public virtual void SetOutputStatus(bool[] SelectedPins, bool[] SetValues)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Sets the status of Output pins..
        /// If Reader doesn't support this command, and exception will be thrown...
        /// </summary>
        public virtual void SetOutputStatus(IOPinStatus[] outputPinStatus)
        {
            throw new NotSupportedException("Not supported for this model.");
        }
        /// <summary>
        /// Enables the Status monitor for GPI Pins...
        /// </summary>
        public virtual void EnableInputStatusNotification(bool[] selectedPins, int intervalms)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Same as above, but with pin by pin specification
        /// </summary>
        /// <param name="SelectedPins"></param>
        /// <param name="interval"></param>
        public virtual void EnableInputStatusNotification(IOPins[] SelectedPins, int interval)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Disables the Status monitor for GPI Pins...
        /// </summary>        
        public virtual void DisableInputStatusNotification()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Enables the Proximity Sensor on the reader...
        /// </summary>
        public virtual void EnableProximitySensor(int timeIntervalMS)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Disables the Proximity Sensor on the reader...
        /// </summary>        
        public virtual void DisableProximitySensor()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Enables the Motion Sensor on the reader...
        /// </summary>
        public virtual void EnableMotionSensor(int timeIntervalMS)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Disables the Motion Sensor on the reader...
        /// </summary>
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
        /// <summary>
        /// Returns the reader model
        /// </summary>
        [Obsolete("Shouldn't you already know what kind of reader this is???")]
        public ReaderModel Model
        {
            get
            {
                return m_Model;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// These connection getters throw ReaderException rather than the NotSupportedException
        /// used by most other unsupported members, so callers need to catch both types.
        /// </summary>
        public virtual string IpAddress
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual string TcpPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual string HttpPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual string NotificationPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual IPAddress NotificationAddress
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual string ComPort
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual string BaudRate
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Returns string.Empty here; the name passed to a constructor is kept in m_ReaderName,
        /// which this getter does not read.
        /// </summary>
        public virtual string ReaderName
        {
            get
            {
                return string.Empty;
            }
        }
        public virtual string ReaderDescription
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The base status is always OFFLINE unless a subclass overrides it.
        /// </summary>
        public virtual ReaderStatus ReaderStatus
        {
            get
            {
                return ReaderStatus.OFFLINE;
            }
        }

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
        /// The setter goes through SetReaderMode, so it can throw NotSupportedException, and the
        /// getter then still returns the previous mode.
        /// </summary>
        public virtual ReadMode ReadMode
        {
            get
            {
                return (m_ReadMode);
            }
            set
            {
                SetReaderMode(value);
            }
        }

        /// <summary>
        /// Plain stored flag with no validation.
        /// </summary>
        public bool KeepEventDataInBuffer
        {
            get
            {
                return m_KeepEventDataInBuffer;
            }
            set
            {
                m_KeepEventDataInBuffer = value;
            }
        }

        /// <summary>
        /// Returns the number of GPI's for the reader model
        /// If the reader doesn't support the method, an exception will be thrown...
        /// </summary>
        public virtual int NumberOfGPIs
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        /// <summary>
        /// Returns the number of GPO's for the reader model
        /// If the reader doesn't support the method, an exception will be thrown...
        /// </summary>
        public virtual int NumberOfGPOs
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        public virtual int MaxTxPower
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        public virtual int MinTxPower
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        /// <summary>
        /// Gets or Sets the NTP server address...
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
        public virtual TagType[] TagTypesSupported
        {
            get
            {
                throw new NotSupportedException("Not supported for this model");
            }
        }

        /// <summary>
        /// Gets or Sets the Date and time on the reader...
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

        public virtual int CommandTimeout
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

        public virtual int ReadCycles
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
            set
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        /// <summary>
        /// Static, so it applies to all readers. Values below 5 throw InvalidParameterException: 4
        /// is rejected, while 5 gives waits of 5000 ms.
        /// </summary>
        public static int StatusMonitorIntervalSec
        {
            get
            {
                return m_StatusMonitorIntervalSec;
            }
            set
            {
                if (value < 5)
                    throw new InvalidParameterException("Minimum value supported is 5 seconds");

                m_StatusMonitorIntervalSec = value;
            }
        }

        public virtual Gen2Parameters[] Gen2Settings
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        public virtual int NoOfAntenna
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }

        public virtual AntennaConfig[] Antennas
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }
        /// <summary>
        /// Gets Antenna Names supported...appropriate for namespace...
        /// </summary>
        /// <returns>returns the list of supported antenna names...</returns>
        [Obsolete("Antennas don't have names - use index of array")]
        public virtual string[] GetAntennaNames()
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Gets an Antenna Configuration for specified antenna name.
        /// </summary>
        /// <param name="antennaName">Name of the Antenna for which configuration has to be retrieved</param>
        /// <returns>Antenna Configuratio for the Specified reader</returns>
        [Obsolete("Antennas don't have names - use index of array")]
        public virtual AntennaConfig GetAntennaConfiguration(string antennaName)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual AntennaConfig GetAntennaConfiguration(int index)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Set the Antenna confiuration with specified settings.
        /// </summary>
        /// <param name="antennaConfig">Antenna Configuration to be set for the Specified Antenna</param>
        public virtual void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Set the Antenna confiuration with specified settings.
        /// </summary>
        /// <param name="antennaConfig">Antenna Configuration to be set for the Specified Antenna</param>
        public virtual void SetAntennaConfiguration(int index, AntennaConfig antennaConfig)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        public virtual bool[] InputPinsStatus
        {
            get
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }
        /// <summary>
        /// Set-only property; the base setter throws.
        /// </summary>
        public virtual bool[] OutputPinsStatus
        {
            set
            {
                throw new NotSupportedException("Not supported for this model.");
            }
        }
        public virtual bool IsProximitySensorOn
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual bool IsMotionSensorOn
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        public virtual int ProximityTimeIntervalMS
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }

        public virtual int MotionTimeIntervalMS
        {
            get
            {
                throw new ReaderException("Not Supported for this model");
            }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Standard dispose pattern; the finalizer is suppressed after explicit disposal.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Makes repeated Dispose calls no-ops after the first.
        /// </summary>
        bool disposed_;

        /// <summary>
        /// Disconnect is called only when disposal comes from Dispose(), not from finalization; the
        /// disposed flag is set in both cases.
        /// </summary>
        protected virtual void Dispose(bool userInitiated)
        {
            if (!disposed_)
            {
                if (userInitiated)
                {
                    Disconnect();
                }

                disposed_ = true;
            }
        }
        #endregion
        #region Internal Helper Methods
        /// <summary>
        /// This method validates the specified xml stream against the schema file stream...
        /// If validation fails, InvalidParameterException is thrown...
        /// </summary>                
        internal static void ValidateXML(string xsdFileName, StreamReader sr)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add(null, xsdFileName);
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                XmlReader settingsReader = XmlReader.Create(sr, settings);
                // The empty do-while calls Read until it returns false at the end of the document;
                // its only purpose is to drive validation.
                do
                {
                }
                while (settingsReader.Read());
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("MalFormed Config file:", ex);
            }
        }
        /// <summary>
        /// Same as the file-name overload, but the schema is read from an XmlReader.
        /// </summary>
        internal static void ValidateXML(XmlReader validateXsdStr, StreamReader sr)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add(null, validateXsdStr);
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                XmlReader settingsReader = XmlReader.Create(sr, settings);
                do
                {
                }
                while (settingsReader.Read());
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("Malformed Config file:", ex);
            }
        }

        /// <summary>
        /// must match [a-zA-Z]*[a-zA-Z0-9_]* 
        /// </summary>
        /// <param name="readerName"></param>
        internal virtual void ValidateReaderName(string readerName)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Must match [a-zA-Z]*[a-zA-Z0-9_]* 
        /// </summary>
        /// <param name="readerdesc"></param>
        internal virtual void ValidateReaderDesc(string readerdesc)
        {
            throw new NotSupportedException("Not supported for this model.");
        }

        /// <summary>
        /// Throws from inside XmlReader.Read, so validation stops at the first reported problem;
        /// ValidateXML wraps this exception as the inner exception of its own.
        /// </summary>
        private static void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            throw new InvalidParameterException("Validation Failed:" + e.Message);
        }
     
        /// <summary>
        /// Ip Address must match [0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}
        /// </summary>
        public static void ValidateIpAddress(string ipAddress)
        {
            //four groups of 1-3 digits separated by dots
            string matchPattern = @"[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}";

            if (ipAddress == null || ipAddress == string.Empty)
                throw new InvalidParameterException("Invalid IpAddress: Cannot be Empty");
            if (ipAddress.Length < 7 || ipAddress.Length > 15)
                throw new InvalidParameterException("Invalid IpAddress: The valid length of the string is 7 to 15");
            else
            {
                Regex regExpr = new Regex(matchPattern);
                int length = regExpr.Match(ipAddress).Length;
                if (length == ipAddress.Length)
                {
                    return;
                }
                else
                {
                    throw new InvalidParameterException("Invalid IpAddress : " + ipAddress);
                }

            }
        }

        /// <summary>
        /// Must be between 1 and 65000
        /// </summary>
        /// <param name="port"></param>
        public static void ValidatePort(int port)
        {
            if (port < 1 || port > 65000)
                throw new InvalidParameterException("Invalid Port : " + port.ToString());
            else
                return;
        }

        /// <summary>
        /// The tag ID can only contain characters a-f A-F and digits 0-9 
        /// </summary>
        /// <param name="tagID"></param>
        internal static bool IsValidHexTagID(string tagID)
        {
            string matchPattern = @"[a-fA-F\d]*";

            if (tagID == null || tagID.Trim() == string.Empty)
                throw new InvalidParameterException("Invalid TagID : Cannot be Empty");
            else
            {
                Regex regExpr = new Regex(matchPattern);
                // With surrounding spaces, such as " 0A", the match at index 0 is empty, so its
                // length of 0 differs from 3 and the ID is rejected.
                int length = regExpr.Match(tagID).Length;
                if (length == tagID.Length)
                {
                    return true;
                }
                else
                {
                    throw new InvalidParameterException("Invalid TagID string.");
                }
            }
        }

        /// <summary>
        /// Checks only that the array is non-null and non-empty; any byte values are accepted.
        /// </summary>
        internal static bool IsValidHexTagID(byte[] tagID)
        {
            if (tagID == null || tagID.Length == 0)
                throw new InvalidParameterException("TagID cannot be empty");
            return true;
        }
        #endregion
    }
}
