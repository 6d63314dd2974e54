/*
 * Drives a magnetic-stripe reader and reports its state changes and read data to callers through
 * events. A Reader takes a Device from the static list in Device.AvailableDevices, which is built
 * once from the MagStripeMarshal find calls plus an optional simulated entry. The Reader then
 * marks that device open and starts an event loop on a thread-pool thread. States passed to
 * SignalEvent go through a private queue to EventThread, which turns each one into a
 * MagStripeStatus, queues it and raises StatusNotify; read data is queued and raised the same way
 * by RaiseReadEvent. Handlers run through Invoke on hidden controls created on the constructing
 * thread. MagStripeParams and ReservedChar expose the device settings as typed properties over an
 * AccessMagStripeSetting, and SetParameters sends them back through Actions only when they are
 * marked Modified.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Threading;
using System.Windows.Forms;
using Symbol;
using Symbol.Attributes;
using Symbol.Exceptions;
using Symbol.Generic;

namespace Symbol.MagStripe
{
    /// <summary>
    /// Owns one open Device, the background event loop and the two queues that callers drain from
    /// inside their event handlers; m_CurrentState is shared between the event thread, which writes
    /// it, and SignalEvent, which reads it.
    /// </summary>
    public class Reader : API, IDisposable
    {
        /// <summary>
        /// Set true by InitReader once the event thread is queued, and set false first thing in
        /// Dispose so the event thread raises no more statuses while closing.
        /// </summary>
        internal bool  m_bAllowEvents;
        /// <summary>
        /// Set only when the device name is exactly "Simulate".
        /// </summary>
        internal bool  m_bIsSimulated;
        internal bool  m_bIsEnabled;
        internal MagStripeMarshal m_clsMarshal;
        internal Device  m_clsDevice;
        internal Info  m_clsInfo;
        internal Version  m_clsVersion;
        internal MagStripeParams  m_clsParameters;
        internal Actions  m_clsActions;
        /// <summary>
        /// Holds read objects between RaiseReadEvent and GetNextReaderData; every access locks on
        /// the queue itself, because reads are queued on one thread and drained on another.
        /// </summary>
        internal Queue  m_ReadEventQ;
        internal Queue  m_StatusEventQ;
        internal Thread  m_hEventThread;
        /// <summary>
        /// States handed from SignalEvent to EventThread, processed one per wake-up in the order
        /// they were queued.
        /// </summary>
        private Queue m_EventQ = new Queue();
        /// <summary>
        /// Auto-reset, so each Set wakes the loop for a single pass; the loop sets it again when
        /// more states are still queued.
        /// </summary>
        private AutoResetEvent  m_hEvent = new AutoResetEvent(false);
        /// <summary>
        /// Starts signalled; EventThread resets it when it starts and sets it again on exit, which
        /// is what Dispose waits for.
        /// </summary>
        private ManualResetEvent  m_hCloseEvent = new ManualResetEvent(true);
        /// <summary>
        /// The last state EventThread dequeued; SignalEvent drops any new state equal to it.
        /// </summary>
        internal States  m_CurrentState;
        private bool m_bDisposed;
        internal IntPtr  m_hReader = new IntPtr(0);
        internal ArrayList  m_PendingReads = new ArrayList();
        private EventHandler  m_eStatus;
        private EventHandler  m_eRead;
        /// <summary>
        /// Hidden controls whose handles are created in InitReader; Invoke on them runs ReadNotify
        /// and StatusNotify handlers on the thread that built the Reader.
        /// </summary>
        internal Control  m_ReadInvokeControl = new Control();
        internal Control  m_StatusInvokeControl = new Control();
        /// <summary>
        /// Captured in InitReader and used by RaiseStatusEvent to post a status to the creating
        /// thread when no status handler has been added yet.
        /// </summary>
        private SynchronizationContext  m_CreatorContext;
        
        /// <summary>
        /// Opens the first entry of Device.AvailableDevices and throws InvalidRequestException when
        /// that list is null or empty.
        /// </summary>
        public Reader()
        {
            if (Device.AvailableDevices == null)
            {
                throw new InvalidRequestException("No devices available.");
            }
            else
            {
                if (Device.AvailableDevices.Length > 0)
                {
                    this.InitReader(Device.AvailableDevices[0]);
                }
                else
                {
                    throw new InvalidRequestException("No devices available.");
                }
            }
        }
        
        /// <summary>
        /// Requires at least one available device, but opens the device that was passed in; the
        /// cast to the MagStripe Device throws InvalidCastException for any other kind of device.
        /// </summary>
        public Reader(Symbol.Generic.Device clsDevice)
        {
            if (Device.AvailableDevices == null)
            {
                throw new InvalidRequestException("No devices available.");
            }
            else
            {
                if (Device.AvailableDevices.Length > 0)
                {
                    this.InitReader(((Device)(clsDevice)));
                }
                else
                {
                    throw new InvalidRequestException("No devices available.");
                }
            }
        }
        
        /// <summary>
        /// Runs Dispose(false), so a Reader that is only finalized leaves IsOpen set on its Device.
        /// </summary>
        ~Reader()
        {
            this.Dispose(false);
        }
        
        /// <summary>
        /// Only the first call does any work. The invoke controls are disposed after Dispose(true)
        /// because the close wait in Dispose(true) may still need the status control to deliver a
        /// pending status.
        /// </summary>
        public void Dispose()
        {
            if ((this.m_bDisposed == false))
            {
                this.Dispose(true);
                this.m_ReadInvokeControl.Dispose();
                this.m_StatusInvokeControl.Dispose();
                GC.SuppressFinalize(this);
            }
        }
        
        /// <summary>
        /// The order matters: events are turned off before CLOSING is queued, so the event thread
        /// ends without raising anything further. Any exception is swallowed, and the Reader is
        /// marked disposed even when a step fails.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                this.Actions.Dispose();
                this.m_bAllowEvents = false;
                this.SignalEvent(States.CLOSING);
                // Blocks until the event thread has handled the CLOSING state above and set the
                // close event. On the UI thread the wait handles messages, so a status the event
                // thread is invoking onto this thread gets through.
                if (this.m_StatusInvokeControl.InvokeRequired)
                    this.m_hCloseEvent.WaitOne();
                else
                    while (!this.m_hCloseEvent.WaitOne(10))
                        Application.DoEvents();
                // Only explicit disposal clears IsOpen, which lets a new Reader open the same
                // cached Device again.
                if (disposing)
                {
                    this.m_clsDevice.IsOpen = false;
                    this.m_clsDevice = null;
                }
            }
            catch(Exception )
            {
            }
            this.m_bDisposed = true;
        }
        
        /// <summary>
        /// Returns the oldest queued read, or null when the queue is empty (Dequeue throws and the
        /// exception is caught) or when the item is not ReaderData.
        /// </summary>
        public ReaderData GetNextReaderData()
        {
            try
            {
                return ((ReaderData)(this.GetNextReaderDataObject()));
            }
            catch(Exception )
            {
                return null;
            }
        }
        
        /// <summary>
        /// Same pattern as GetNextReaderData, applied to the status queue.
        /// </summary>
        public MagStripeStatus GetNextStatus()
        {
            try
            {
                return ((MagStripeStatus)(this.GetNextStatusObject()));
            }
            catch(Exception )
            {
                return null;
            }
        }
        
        /// <summary>
        /// Custom accessors so that adding the same handler twice has no effect and adding or
        /// removing null clears every handler.
        /// </summary>
        public event EventHandler ReadNotify
        {
            add
            {
                this.AddToEventHandler(ref this.m_eRead, value);
            }
            remove
            {
                this.RemoveFromEventHandler(ref this.m_eRead, value);
            }
        }
        
        public event EventHandler StatusNotify
        {
            add
            {
                this.AddToEventHandler(ref this.m_eStatus, value);
            }
            remove
            {
                this.RemoveFromEventHandler(ref this.m_eStatus, value);
            }
        }
        
        /// <summary>
        /// Has four cases. Null into null does nothing, a first handler is stored as is, a handler
        /// already in the list is ignored, and null clears the list. Example: with {A, B}, adding A
        /// leaves {A, B}, adding C gives {A, B, C}, and adding null leaves null.
        /// </summary>
        internal void AddToEventHandler(ref EventHandler ehBase, EventHandler ehAdd)
        {
            if (((ehBase == null) 
                        && (ehAdd == null)))
            {
                return;
            }
            if (((ehBase == null) 
                        && (ehAdd != null)))
            {
                ehBase = ehAdd;
                return;
            }
            if (((ehBase != null) 
                        && (ehAdd != null)))
            {
                Delegate[] alEventList = ehBase.GetInvocationList();
                foreach (Delegate d in alEventList)
                {
                    EventHandler ehObject = ((EventHandler)(d));
                    // Delegate equality compares target and method, so a new delegate made for the
                    // same method on the same object counts as a duplicate.
                    if ((ehAdd == ehObject))
                    {
                        return;
                    }
                }
                ehBase = ((EventHandler)(System.Delegate.Combine(ehBase, ehAdd)));
                return;
            }
            if (((ehBase != null) 
                        && (ehAdd == null)))
            {
                Delegate[] alEventList = ehBase.GetInvocationList();
                foreach (Delegate d in alEventList)
                {
                    EventHandler ehRemove = ((EventHandler)(d));
                    ehBase = ((EventHandler)(System.Delegate.Remove(ehBase, ehRemove)));
                }
            }
        }
        
        /// <summary>
        /// Removes every entry equal to ehRemove, and does nothing when there are no handlers.
        /// Passing null removes all entries, matching what AddToEventHandler does with null.
        /// </summary>
        internal void RemoveFromEventHandler(ref EventHandler ehBase, EventHandler ehRemove)
        {
            if (((ehBase == null) 
                        && (ehRemove == null)))
            {
                return;
            }
            if (((ehBase == null) 
                        && (ehRemove != null)))
            {
                return;
            }
            if (((ehBase != null) 
                        && (ehRemove != null)))
            {
                Delegate[] alEventList = ehBase.GetInvocationList();
                foreach (Delegate d in alEventList)
                {
                    EventHandler ehObject = ((EventHandler)(d));
                    if ((ehRemove == ehObject))
                    {
                        ehBase = ((EventHandler)(System.Delegate.Remove(ehBase, ehObject)));
                    }
                }
                return;
            }
            if (((ehBase != null) 
                        && (ehRemove == null)))
            {
                Delegate[] alEventList = ehBase.GetInvocationList();
                foreach (Delegate d in alEventList)
                {
                    EventHandler ehNull = ((EventHandler)(d));
                    ehBase = ((EventHandler)(System.Delegate.Remove(ehBase, ehNull)));
                }
            }
        }
        
        public Actions Actions
        {
            get
            {
                return this.m_clsActions;
            }
        }
        
        public Info Info
        {
            get
            {
                return this.m_clsInfo;
            }
        }
        
        public Version Version
        {
            get
            {
                return this.m_clsVersion;
            }
        }
        
        /// <summary>
        /// Gives the open device's DeviceName, or an empty string after disposal has cleared the
        /// device.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.ToString();
            }
        }
        
        public override string ToString()
        {
            if ((this.m_clsDevice != null))
            {
                return this.m_clsDevice.DeviceName;
            }
            return "";
        }
        
        /// <summary>
        /// Throws ArgumentNullException with the message "Not enabled" as long as m_clsParameters
        /// is null.
        /// </summary>
        [PropertyNameAttribute("MagStripe Parameters")]
        [PropertyClassAttribute(typeof(MagStripeParams), "Parameters")]
        public MagStripeParams Parameters
        {
            get
            {
                if ((this.m_clsParameters == null))
                {
                    throw new ArgumentNullException("Parameters", "Not enabled");
                }
                return this.m_clsParameters;
            }
        }
        
        /// <summary>
        /// With recursion this returns a two-item list [parameters object, its saved changes], the
        /// pair layout Restore expects. Without recursion it returns null, which Restore ignores.
        /// </summary>
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            ArrayList aSaveInfo = null;
            if (bRecurseIntoSubClasses)
            {
                aSaveInfo = new ArrayList();
                aSaveInfo.Add(this.m_clsParameters);
                aSaveInfo.Add(this.m_clsParameters.Changes.SaveEx(bRecurseIntoSubClasses));
            }
            return aSaveInfo;
        }
        
        /// <summary>
        /// Reads the list as (API, saved info) pairs and restores each pair through that API's
        /// Changes. A list of odd length is ignored completely, a pair with a null is skipped, and
        /// any failure, including a wrong type, is swallowed. Example: [P, S] calls
        /// P.Changes.Restore(S).
        /// </summary>
        protected override void Restore(object SaveInfo)
        {
            if ((SaveInfo != null))
            {
                try
                {
                    ArrayList aSaveInfo = ((ArrayList)(SaveInfo));
                    if (((aSaveInfo.Count % 2) == 0))
                    {
                        for (int i = 0; (i < aSaveInfo.Count); i = (i + 2))
                        {
                            if (((aSaveInfo[i] != null) 
                                        && (aSaveInfo[(i + 1)] != null)))
                            {
                                API clsAPI = ((API)(aSaveInfo[i]));
                                clsAPI.Changes.Restore(aSaveInfo[(i + 1)]);
                            }
                        }
                    }
                }
                    catch(Exception )
                {
                }
            }
        }
        
        /// <summary>
        /// Invoke blocks the calling thread until every ReadNotify handler has returned on the
        /// control's thread.
        /// </summary>
        protected virtual void OnReadNotify(EventArgs e)
        {
            if ((this.m_eRead != null))
            {
                this.m_ReadInvokeControl.Invoke(this.m_eRead, new object[] {
                            this,
                            e});
            }
        }
        
        protected virtual void OnStatusNotify(EventArgs e)
        {
            if ((this.m_eStatus != null))
            {
                this.m_StatusInvokeControl.Invoke(this.m_eStatus, new object[] {
                            this,
                            e});
            }
        }
        
        /// <summary>
        /// Throws if the device is already open; otherwise it claims the device first. The event
        /// thread is queued before STOPPED is signalled, but the signal is not lost if the thread
        /// has not started yet, because the auto-reset event stays set until the thread waits on
        /// it.
        /// </summary>
        internal void InitReader(Device clsDevice)
        {
            if (clsDevice.IsOpen)
            {
                throw new ArgumentException("Device Open");
            }
            this.m_clsDevice = clsDevice;
            this.m_clsDevice.IsOpen = true;
            // The controls exist only to Invoke the events on this thread, so they get their handles now.
            this.m_ReadInvokeControl.CreateControl();
            this.m_StatusInvokeControl.CreateControl();
            this.m_CreatorContext = SynchronizationContext.Current;
            this.m_clsActions = new Actions(this);
            this.m_clsInfo = new Info(this);
            this.m_clsMarshal = new MagStripeMarshal(this);
            this.m_ReadEventQ = new Queue();
            this.m_StatusEventQ = new Queue();
            // Only this exact name turns simulation on; the simulated entry added during
            // enumeration uses the SIMULATE constant.
            if ((this.m_clsDevice.DeviceName == "Simulate"))
            {
                this.m_bIsSimulated = true;
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.EventThread));
            this.m_bAllowEvents = true;
            this.SignalEvent(States.STOPPED);
        }
        
        /// <summary>
        /// The comparison is made against the last state dequeued, not the last one queued.
        /// Example: with m_CurrentState STOPPED, two quick READY signals both get queued, and two
        /// READY statuses follow.
        /// </summary>
        internal void SignalEvent(States MagStripeState)
        {
            if ((MagStripeState != this.m_CurrentState))
            {
                this.m_EventQ.Enqueue(((object)(MagStripeState)));
                this.m_hEvent.Set();
            }
        }
        
        /// <summary>
        /// The item is queued before the handlers run, so a handler can fetch it with
        /// GetNextReaderData. If the handler did not take it and it is still at the head, it is
        /// removed afterwards, so reads nobody takes do not pile up. Handler exceptions are
        /// swallowed.
        /// </summary>
        internal void RaiseReadEvent(object o)
        {
            lock (this.m_ReadEventQ)
            {
                this.m_ReadEventQ.Enqueue(o);
            }
            try
            {
                this.OnReadNotify(EventArgs.Empty);
                lock (this.m_ReadEventQ)
                {
                    if (((this.m_ReadEventQ.Count > 0) 
                                && (o == this.m_ReadEventQ.Peek())))
                    {
                        this.m_ReadEventQ.Dequeue();
                    }
                }
            }
            catch(Exception )
            {
            }
        }
        
        /// <summary>
        /// Dequeue throws InvalidOperationException when the queue is empty; the public wrapper
        /// turns that into null.
        /// </summary>
        internal object GetNextReaderDataObject()
        {
            object o;
            lock (this.m_ReadEventQ)
            {
                o = this.m_ReadEventQ.Dequeue();
            }
            return o;
        }
        
        /// <summary>
        /// Queues the status first so that a handler, when it runs, can take it with GetNextStatus.
        /// </summary>
        internal void RaiseStatusEvent(object o)
        {
            lock (this.m_StatusEventQ)
            {
                this.m_StatusEventQ.Enqueue(o);
            }
            // Without a handler yet (the first STOPPED comes before the creator can add one) the
            // handler is looked for on the creating thread once it is done with what it is doing,
            // so a handler added there right after the constructor gets it.
            if ((this.m_eStatus == null))
            {
                this.m_CreatorContext.Post(new SendOrPostCallback(this.NotifyStatus), o);
            }
            else
            {
                this.NotifyStatus(o);
            }
        }

        /// <summary>
        /// Raises StatusNotify, then removes the status if it is still at the head of the queue,
        /// which means no handler took it. When this runs on the creator thread through Post,
        /// Invoke on the control owned by that same thread calls the handlers directly.
        /// </summary>
        private void NotifyStatus(object o)
        {
            try
            {
                this.OnStatusNotify(EventArgs.Empty);
                lock (this.m_StatusEventQ)
                {
                    if (((this.m_StatusEventQ.Count > 0) 
                                && (o == this.m_StatusEventQ.Peek())))
                    {
                        this.m_StatusEventQ.Dequeue();
                    }
                }
            }
            catch(Exception )
            {
            }
        }
        
        /// <summary>
        /// Throws when the status queue is empty; GetNextStatus turns that into null.
        /// </summary>
        internal object GetNextStatusObject()
        {
            object o;
            lock (this.m_StatusEventQ)
            {
                o = this.m_StatusEventQ.Dequeue();
            }
            return o;
        }
        
        /// <summary>
        /// Runs on a thread-pool thread for the Reader's whole life and handles one queued state
        /// per pass. CLOSING ends the loop without raising any status. Every other state becomes a
        /// STATE_CHANGE status with matching text, raised only while events are allowed. The close
        /// event is set on exit so Dispose can go on.
        /// </summary>
        internal void EventThread(object state)
        {
            EventTypes EventType = EventTypes.STATE_CHANGE;
            States MagStripeState = States.STOPPED;
            string sText = "State = Unknown";
            this.m_hCloseEvent.Reset();
            // WaitOne with no timeout returns only when signalled, so the loop ends only through
            // the CLOSING break.
            while (this.m_hEvent.WaitOne())
            {
                if ((this.m_EventQ.Count > 0))
                {
                    // m_CurrentState is updated before the status is raised, so SignalEvent
                    // filters against the new state straight away.
                    this.m_CurrentState = MagStripeState = ((States)(this.m_EventQ.Dequeue()));
                    if ((MagStripeState == States.CLOSING))
                    {
                        break;
                    }
                    switch (MagStripeState)
                    {
                        case States.STOPPED:
                            sText = "State = Stopped";
                            break;
                        case States.READY:
                            sText = "State = Ready";
                            break;
                        case States.IDLE:
                            sText = "State = Idle";
                            break;
                        case States.CLOSING:
                            sText = "State = Closing";
                            break;
                        default:
                            sText = "State = Unkown";
                            break;
                    }
                    if (this.m_bAllowEvents)
                    {
                        this.RaiseStatusEvent(new MagStripeStatus(EventType, MagStripeState, sText));
                    }
                    // A single Set may stand for several Enqueue calls, so the event is set again
                    // to drain what is left.
                    if ((this.m_EventQ.Count > 0))
                    {
                        this.m_hEvent.Set();
                    }
                }
            }
            this.m_hCloseEvent.Set();
        }
    }
    
    /// <summary>
    /// Describes one reader: names, a port that must not be empty, and an open flag. The static
    /// list of instances is built once, so IsOpen stays the same across every Reader that uses the
    /// list.
    /// </summary>
    public class Device : Symbol.Generic.Device
    {
        private static Device[] m_aAvailableDevices;
        private static bool m_bIsEnumerated;
        private string m_sPortName = "";
        private bool m_bIsOpen;
        /// <summary>
        /// Port defaults to "COM1" in every constructor that takes no port name.
        /// </summary>
        public Device():
                base("MSR3000", "Default Reader")
        {
            this.InitDevice("COM1");
        }
        
        public Device(string DeviceName):
                base(DeviceName, "Explicit Reader")
        {
            this.InitDevice("COM1");
        }
        
        public Device(string DeviceName, string FriendlyName):
                base(DeviceName, FriendlyName)
        {
            this.InitDevice("COM1");
        }
        
        public Device(string DeviceName, string FriendlyName, string PortName):
                base(DeviceName, FriendlyName)
        {
            this.InitDevice(PortName);
        }
        
        public static string Title
        {
            get
            {
                return "MagStripe";
            }
        }
        
        /// <summary>
        /// Enumerates on first access only, then always returns the same cached array. A second
        /// Reader() on the first device therefore throws "Device Open" until the first Reader is
        /// disposed.
        /// </summary>
        public static Device[] AvailableDevices
        {
            get
            {
                if ((!m_bIsEnumerated))
                {
                    EnumerateDevices();
                }
                return m_aAvailableDevices;
            }
        }
        
        public string PortName
        {
            get
            {
                return this.m_sPortName;
            }
            set
            {
                this.m_sPortName = value;
            }
        }
        
        public bool IsOpen
        {
            get
            {
                return this.m_bIsOpen;
            }
            set
            {
                this.m_bIsOpen = value;
            }
        }
        
        /// <summary>
        /// A null name fails the empty check (null is not equal to "") and is caught by the second
        /// check; both cases throw InvalidUsageException.
        /// </summary>
        private void InitDevice(string sPortName)
        {
            if ((sPortName == ""))
            {
                throw new InvalidUsageException("PortName is empty.");
            }
            if ((sPortName == null))
            {
                throw new InvalidUsageException("PortName is null.");
            }
            this.m_sPortName = sPortName;
        }
        
        /// <summary>
        /// Keeps three parallel lists indexed alike and uppercases each device name with ".DLL"
        /// removed. Example: "abc.dll" on port "X1:" gives "ABC" and "X1". If any find call throws,
        /// the walk stops silently, the entries collected so far are kept, and FindClose is
        /// skipped.
        /// </summary>
        private static void EnumerateDevices()
        {
            MSR_FINDINFO findInfo = new MSR_FINDINFO();
            IntPtr hFind = IntPtr.Zero;
            bool bFound = true;
            ArrayList aDevNames = new ArrayList();
            ArrayList aFriendlyNames = new ArrayList();
            ArrayList aPortNames = new ArrayList();
            String sTempInfo;
            try
            {
                MagStripeMarshal.FindFirst(ref findInfo, ref hFind);
                while (bFound)
                {
                    sTempInfo = findInfo.szDeviceName;
                    sTempInfo = sTempInfo.ToUpper();                    
                    sTempInfo = sTempInfo.Replace(".DLL", "");
                    aDevNames.Add(sTempInfo);

                    sTempInfo = findInfo.szPortName;
                    sTempInfo = sTempInfo.Replace(":", "");
                    aPortNames.Add(sTempInfo);

                    aFriendlyNames.Add(findInfo.szFriendlyName);
                    // Each FindNext call gets a fresh structure, so no text left over from the
                    // previous entry can carry into the next one.
                    findInfo = new MSR_FINDINFO();
                    bFound = MagStripeMarshal.FindNext(ref findInfo, hFind);
                }
                MagStripeMarshal.FindClose(hFind);
            }
            catch
            {
            }
            Win32.SimulationFlagType eSimState;
            // The simulation mode is read from this settings key each time enumeration runs.
            eSimState = Win32.GetSimulationFlag("\\SOFTWARE\\Symbol\\MagStripe\\Settings");
            // Under Auto, the simulated entry is added only when no hardware was found.
            if (((eSimState == Win32.SimulationFlagType.Always) 
                        || ((eSimState == Win32.SimulationFlagType.Auto) 
                        && (aDevNames.Count == 0))))
            {
                aDevNames.Add(SIMULATE);
                aFriendlyNames.Add("MagStripe Simulation");
                aPortNames.Add("COMx");
            }
            // m_bIsEnumerated is set only after the array is filled, so an exception in this step
            // means enumeration is tried again on the next access.
            m_aAvailableDevices = new Device[aDevNames.Count];
            for (int i = 0; (i < aDevNames.Count); i++)
            {
                m_aAvailableDevices[i] = new Device(((string)(aDevNames[i])), ((string)(aFriendlyNames[i])), ((string)(aPortNames[i])));
            }
            m_bIsEnumerated = true;
        }
    }
    
    /// <summary>
    /// Read-only event data built by EventThread for each raised state change.
    /// </summary>
    public class MagStripeStatus : EventArgs
    {
        private EventTypes m_EventType;
        private States m_MagStripeState;
        private string m_sText;
        
        public MagStripeStatus(EventTypes et, States ss, string s)
        {
            this.m_EventType = et;
            this.m_MagStripeState = ss;
            this.m_sText = s;
        }
        
        public EventTypes Type
        {
            get
            {
                return this.m_EventType;
            }
        }
        
        public States State
        {
            get
            {
                return this.m_MagStripeState;
            }
        }
        
        public string Text
        {
            get
            {
                return this.m_sText;
            }
        }
    }

    /// <summary>
    /// A typed view of one of six reserved-character entries in a settings object. An id from 0 to
    /// 5 selects reservedChar1 to reservedChar6; any other id leaves rc unset, and every property
    /// then throws NullReferenceException.
    /// </summary>
    public class ReservedChar
    {
        AccessMagStripeSetting msrSetting;
        AccessMagStripeSetting.ReservedChar rc;       
        int rcId = -1;

        internal ReservedChar(AccessMagStripeSetting m_clsMagStripeSetting, int id)
        {
            msrSetting = m_clsMagStripeSetting;
            rcId = id;
            switch (rcId)
            {
                case 0:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar1];
                    break;
                case 1:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar2];
                    break;
                case 2:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar3];
                    break;
                case 3:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar4];
                    break;
                case 4:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar5];
                    break;
                case 5:
                    rc = (AccessMagStripeSetting.ReservedChar)msrSetting[AccessMagStripeSetting.reservedChar6];
                    break;
            }
        }

        /// <summary>
        /// Each property stores the character as its uint code and converts it back to a char when
        /// read.
        /// </summary>
        public char format
        {
            get
            {
                return (char)rc[AccessMagStripeSetting.ReservedChar.format];
            }
            set
            {
                rc[AccessMagStripeSetting.ReservedChar.format] = (uint)value;
            }
        }

        public char sr_ascii
        {
            get
            {
                return (char)rc[AccessMagStripeSetting.ReservedChar.sr_ascii];
            }
            set
            {
                rc[AccessMagStripeSetting.ReservedChar.sr_ascii] = (uint)value;
            }
        }

        public char sr_bits
        {
            get
            {
                return (char)rc[AccessMagStripeSetting.ReservedChar.sr_bits];
            }
            set
            {
                rc[AccessMagStripeSetting.ReservedChar.sr_bits] = (uint)value;
            }
        }

    }

    /// <summary>
    /// Loads the device settings from the Reader's Actions when it is built and exposes them as
    /// validated properties. Changes are sent back only through SetParameters, and only while
    /// Modified is set.
    /// </summary>
    public class MagStripeParams : API
    {
        private Reader m_clsReader;
        internal AccessMagStripeSetting m_clsMagStripeSetting;

        /// <summary>
        /// Needs the Reader's Actions to exist already, because the settings are fetched here; the
        /// six ReservedChar views wrap this same settings object.
        /// </summary>
        public MagStripeParams(Reader clsReader)
        {
            m_clsReader = clsReader;
            m_clsMagStripeSetting = GetParameters();

            ReservedChar1 = new ReservedChar(m_clsMagStripeSetting, 0);
            ReservedChar2 = new ReservedChar(m_clsMagStripeSetting, 1);
            ReservedChar3 = new ReservedChar(m_clsMagStripeSetting, 2);
            ReservedChar4 = new ReservedChar(m_clsMagStripeSetting, 3);
            ReservedChar5 = new ReservedChar(m_clsMagStripeSetting, 4);
            ReservedChar6 = new ReservedChar(m_clsMagStripeSetting, 5);
        }

        public ReservedChar ReservedChar1, ReservedChar2, ReservedChar3, ReservedChar4, ReservedChar5, ReservedChar6;

        public override string Text
        {
            get
            {
                return "Parameters";
            }
        }

        /// <summary>
        /// Internal only, so it is kept out of the attribute-described public property list.
        /// </summary>
        internal BufferModes BufferMode
        {
            get
            {
                return (BufferModes)(int)m_clsMagStripeSetting[AccessMagStripeSetting.bufferMode];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.bufferMode] = (UInt32)value;
            }
        }


        [PropertyNameAttribute("Terminator")]
        [PropertyTypeAttribute(typeof(TerminatorChars), "TerminatorChars")]
        [PropertyValueAttribute("None", TerminatorChars.NO_TERM_MODE)]
        [PropertyValueAttribute("CR", TerminatorChars.CR_MODE)]
        [PropertyValueAttribute("LF", TerminatorChars.LF_MODE)]
        [PropertyValueAttribute("CR,LF", TerminatorChars.CR_LF_MODE)]
        public TerminatorChars Terminator
        {
            get
            {
                return (TerminatorChars)(int)m_clsMagStripeSetting[AccessMagStripeSetting.terminator];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.terminator] = (UInt32)value;
            }
        }

        [PropertyNameAttribute("Preamble")]
        [PropertyTypeAttribute(typeof(string), "String")]
        public string Preamble
        {
            get
            {
                return m_clsMagStripeSetting[AccessMagStripeSetting.preamble];
            }
            set
            {
                // Allows at most 10 characters. Example: an 11-character value throws
                // OperationFailureException with E_PARAM_INVALID and leaves the stored value
                // unchanged.
                if (value.Length > 10)
                    throw new OperationFailureException("Preamble", Results.E_PARAM_INVALID);

                m_clsMagStripeSetting[AccessMagStripeSetting.preamble] = value;
            }
        }

        [PropertyNameAttribute("Postamble")]
        [PropertyTypeAttribute(typeof(string), "String")]
        public string Postamble
        {
            get
            {
                return m_clsMagStripeSetting[AccessMagStripeSetting.postamble];
            }
            set
            {
                // Same 10-character limit as Preamble.
                if (value.Length > 10)
                    throw new OperationFailureException("Postamble", Results.E_PARAM_INVALID);
                
                m_clsMagStripeSetting[AccessMagStripeSetting.postamble] = value;
            }
        }

        [PropertyNameAttribute("TrackSelection")]
        [PropertyTypeAttribute(typeof(TrackSelections), "TrackSelections")]
        [PropertyValueAttribute("AnyTrack", TrackSelections.ANY_TRACK)]
        [PropertyValueAttribute("Track1", TrackSelections.TRACK_1)]
        [PropertyValueAttribute("Track2", TrackSelections.TRACK_2)]
        [PropertyValueAttribute("Track3", TrackSelections.TRACK_3)]
        [PropertyValueAttribute("AllTracks", TrackSelections.ALL_TRACKS)]
        [PropertyValueAttribute("Track1,2", TrackSelections.TRACK_1_2)]
        [PropertyValueAttribute("Track2,3", TrackSelections.TRACK_2_3)]
        [PropertyValueAttribute("Track1,3", TrackSelections.TRACK_1_3)]
        public TrackSelections TrackSelection
        {
            get
            {
                return (TrackSelections)(int)m_clsMagStripeSetting[AccessMagStripeSetting.trackSelection];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.trackSelection] = (UInt32)value;
            }
        }

        [PropertyNameAttribute("TrackSeparator")]
        [PropertyTypeAttribute(typeof(int), "int")]
        [PropertyRangeAttribute(0, 255, 1)]
        public int TrackSeparator
        {
            get
            {
                return (int)m_clsMagStripeSetting[AccessMagStripeSetting.trackSeparator];
            }
            set
            {
                // Both ends are included. Example: 0 and 255 are stored, while -1 and 256 throw
                // E_PARAM_OUTOFRANGE.
                if (value > 255 || value < 0)
                    throw new OperationFailureException("TrackSeparator", Results.E_PARAM_OUTOFRANGE);

                m_clsMagStripeSetting[AccessMagStripeSetting.trackSeparator] = (UInt32)value;
            }
        }

        [PropertyNameAttribute("LRC Setting")]
        [PropertyTypeAttribute(typeof(LRCSettings), "LRCSettings")]
        [PropertyValueAttribute("NoLRC", LRCSettings.NO_LRC)]
        [PropertyValueAttribute("SendLRC", LRCSettings.SEND_LRC)]
        public LRCSettings LRCSetting
        {
            get
            {
                return (LRCSettings)(int)m_clsMagStripeSetting[AccessMagStripeSetting.lrcSetting];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.lrcSetting] = (UInt32)value;
            }
        }

        public DataEditSettings DataEditSetting
        {
            get
            {
                return (DataEditSettings)(int)m_clsMagStripeSetting[AccessMagStripeSetting.dataEditSetting];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.dataEditSetting] = (UInt32)value;
            }
        }

        [PropertyNameAttribute("DecoderMode")]
        [PropertyTypeAttribute(typeof(DecoderModes), "DecoderModes")]
        [PropertyValueAttribute("StandardDecode", DecoderModes.STANDARD_DECODE)]
        [PropertyValueAttribute("GenericDecode", DecoderModes.GENERIC_DECODE)]
        [PropertyValueAttribute("RawDecode", DecoderModes.RAW_DECODE)]
        public DecoderModes DecoderMode
        {
            get
            {
                return (DecoderModes)(int)m_clsMagStripeSetting[AccessMagStripeSetting.decoderMode];
            }
            set
            {
                m_clsMagStripeSetting[AccessMagStripeSetting.decoderMode] = (UInt32)value;
            }
        }

        public string Track1Format
        {
            get
            {
                return m_clsMagStripeSetting[AccessMagStripeSetting.track1Format];
            }
            set
            {
                // Each track format allows at most 5 characters; Track2Format and Track3Format
                // apply the same limit.
                if (value.Length > 5)
                    throw new OperationFailureException("Track1Format", Results.E_PARAM_INVALID);
                
                m_clsMagStripeSetting[AccessMagStripeSetting.track1Format] = value;
            }
        }

        public string Track2Format
        {
            get
            {
                return m_clsMagStripeSetting[AccessMagStripeSetting.track2Format];
            }
            set
            {
                if (value.Length > 5)
                    throw new OperationFailureException("Track2Format", Results.E_PARAM_INVALID);

                m_clsMagStripeSetting[AccessMagStripeSetting.track2Format] = value;
            }
        }

        public string Track3Format
        {
            get
            {
                return m_clsMagStripeSetting[AccessMagStripeSetting.track3Format];
            }
            set
            {
                if (value.Length > 5)
                    throw new OperationFailureException("Track3Format", Results.E_PARAM_INVALID);

                m_clsMagStripeSetting[AccessMagStripeSetting.track3Format] = value;
            }
        }
        
        #region virtual override

        /// <summary>
        /// Returns a new AccessMagStripeSetting built from the current settings, which Restore can
        /// apply later.
        /// </summary>
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            AccessMagStripeSetting save = new AccessMagStripeSetting(this.m_clsMagStripeSetting, bRecurseIntoSubClasses);
            return save;
        }

        /// <summary>
        /// Copies the saved uint values, copies the object values only when the snapshot has them,
        /// and marks the settings Modified so the next SetParameters sends them. A snapshot of the
        /// wrong type is ignored silently.
        /// </summary>
        protected override void Restore(object SaveInfo)
        {
            if (SaveInfo != null)
            {
                try
                {
                    AccessMagStripeSetting save = (AccessMagStripeSetting)SaveInfo;
                    this.m_clsMagStripeSetting.Uints = save.Uints;
                    if (save.Objects != null)
                        this.m_clsMagStripeSetting.Objects = save.Objects;
                    this.m_clsMagStripeSetting.Modified = true;
                }
                catch
                {
                }
            }
        }

        #endregion virtual override

        internal AccessMagStripeSetting GetParameters()
        {
            return this.m_clsReader.Actions.GetParameters();
        }

        /// <summary>
        /// Does nothing unless something changed. The flag is cleared only after
        /// Actions.SetParameters returns, so if that call throws, the settings stay marked for the
        /// next attempt.
        /// </summary>
        internal void SetParameters()
        {
            if (this.m_clsMagStripeSetting.Modified)
            {
                m_clsReader.Actions.SetParameters(this.m_clsMagStripeSetting);
                m_clsMagStripeSetting.Modified = false;
            }
        }
    }
}
