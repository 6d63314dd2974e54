/*
 * Turns native reader notifications into .NET ReadNotify and StatusNotify callbacks. Init creates
 * the registration table, the event queue and four control events, then registers the
 * disconnection notification internally. That registration starts two background threads. Each
 * EventInfo owns a native event handle, registered with the reader through CAPIAccess and stored
 * in m_RegisteredEvents under that handle as key. NotificationsMonitorThread waits on the control
 * events plus every registered handle and queues the type of each one that fires.
 * ReadDataAndFireEventThread drains that queue, fetches any event data and invokes the subscribed
 * delegates. StopEventThreads and Dispose end both threads through the abort event and wait for
 * the stop event before releasing anything.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Symbol.RFID3
{
    /// <summary>
    /// Holds one reader connection's notification state. Every public subscription, whether a
    /// ReadNotify or StatusNotify handler or a Notify* flag, ends in RegisterForNotification or
    /// UnRegisterForNotification. Init must run before any of them, because the table, the queue
    /// and the control events are created there and not in the constructor.
    /// </summary>
    public class Events
    {
        #region Class_Events_Declarations

        /// <summary>
        /// Reader handle passed to every native registration, deregistration and data fetch. No
        /// method in this class assigns it; it is only read here.
        /// </summary>
        internal nint m_hReaderHandle;
        /// <summary>
        /// Returned by HostName. No method in this class assigns it.
        /// </summary>
        internal string m_sHostName;
        /// <summary>
        /// UnRegisterEvent skips the native deregistration call when this is CONNECTION_LOST or
        /// READER_INITIATED_DISCONNECTION. A received disconnection event updates it, and Dispose
        /// sets it back to CONNECTION_IDLE.
        /// </summary>
        internal RfidConnectionState m_RfidConnectionState;

        /// <summary>
        /// Multicast delegate that OnReadNotify invokes. The public ReadNotify accessors change it
        /// only through AddToReadEventHandler and RemoveFromReadEventHandler. Both helpers hold
        /// m_AccessReadNotification, the same lock OnReadNotify holds while invoking.
        /// </summary>
        private ReadNotifyHandler m_ReadNotifyHandler;

        /// <summary>
        /// Rises on each ReadNotify add and falls on each remove, never below 0. The step to 1
        /// registers TAG_READ_EVENT and the step to 0 unregisters it. While it is above 0, a
        /// status-wide unregistration keeps the tag read entry. StopEventThreads forces it to 0.
        /// </summary>
        internal int m_nReadEventHandlersAdded;

        private StatusNotifyHandler m_StatusNotifyHandler;
        /// <summary>
        /// Works like the read count, but for StatusNotify and STATUS_EVENT.
        /// UnRegisterForNotification(STATUS_EVENT) removes entries only when this is 0.
        /// </summary>
        internal int m_nStatusEventHandlersAdded;

        /// <summary>
        /// StartEventThreads sets this true right after starting the monitor thread, and that
        /// thread's finally block clears it. The read thread stops looping once it is false, and
        /// its finally block spins until it is false.
        /// </summary>
        private bool m_bNotificationsMonitorThread_Running;
        /// <summary>
        /// StartEventThreads sets this true after starting the read thread, and the same thread
        /// clears it in its finally block. Both flags must be false before StopEventThreads treats
        /// the threads as stopped.
        /// </summary>
        private bool m_bReadDataAndFireEventThread_Running;
        /// <summary>
        /// Set by whichever thread sees the abort event at index 0 of its wait, so both loops end.
        /// The read thread clears it again in its finally block after signalling
        /// m_hStopThreadsWaitEvent, so threads can be started again later.
        /// </summary>
        private bool m_bAbortThreads;
        /// <summary>
        /// Timeout passed to the monitor thread's multi-wait and to StopEventThreads' wait for the
        /// stop event. When a wait returns without a signalled index, the code ignores that result.
        /// </summary>
        private const int MAX_WAIT = 500000;

        /// <summary>
        /// FIFO of RFID_EVENT_TYPE values. The monitor thread enqueues under
        /// m_AccessReceivedEvents, and the read thread is the only place that dequeues.
        /// </summary>
        private System.Collections.Queue m_ReceivedEvents;
        /// <summary>
        /// Maps each EventInfo's native event handle to that EventInfo, so the monitor thread can
        /// turn a signalled handle back into an event type. Entries stay in it even while
        /// unregistered, until UnRegisterEvent removes them.
        /// </summary>
        private System.Collections.Hashtable m_RegisteredEvents;

        /// <summary>
        /// Guards m_RegisteredEvents and every EventInfo flag change. The monitor thread takes it
        /// after m_AccessReceivedEvents, so any new code that needs both locks should take them in
        /// that order.
        /// </summary>
        private readonly object m_AccessRegisteredEvents;
        /// <summary>
        /// Guards Enqueue and Dequeue on m_ReceivedEvents between the two worker threads.
        /// </summary>
        private readonly object m_AccessReceivedEvents;
        /// <summary>
        /// Held while read handlers are invoked and while the read delegate is changed. An add or
        /// remove on another thread therefore waits until the current ReadNotify call returns.
        /// </summary>
        private readonly object m_AccessReadNotification;
        /// <summary>
        /// Held while status handlers are invoked and while the status delegate is changed.
        /// </summary>
        private readonly object m_AccessStatusNotification;

        /// <summary>
        /// Index 1 in the monitor thread's wait array. Setting it makes that thread rebuild its
        /// handle list from m_RegisteredEvents, so newly registered handles are waited on and
        /// removed ones are dropped.
        /// </summary>
        private nint m_hCancelAndReWaitEvent;
        /// <summary>
        /// Index 0 in both worker threads' wait arrays. It is manual reset, so one SetEvent wakes
        /// both threads; StopEventThreads resets it once they have exited.
        /// </summary>
        private nint m_hAbortWaitEvent;
        /// <summary>
        /// Index 1 in the read thread's wait array. The monitor thread sets it after each enqueue.
        /// </summary>
        private nint m_hNotifyReadDataAndFireEventThread;
        /// <summary>
        /// Set by the read thread's finally block only after the monitor thread's running flag has
        /// cleared. StopEventThreads waits on it to learn that both threads are gone.
        /// </summary>
        private nint m_hStopThreadsWaitEvent;

        /// <summary>
        /// Each m_bNotify* flag only records the last value given to its public property, which its
        /// getter returns. The actual registration state lives in m_RegisteredEvents.
        /// </summary>
        private bool m_bNotifyHandheldEvent;

        private bool m_bNotifyGPIEvent;

        private bool m_bNotifyBufferFullWarningEvent;

        private bool m_bNotifyBufferFullEvent;

        private bool m_bNotifyAntennaEvent;

        private bool m_bNotifyInventoryStartEvent;

        private bool m_bNotifyInventoryStopEvent;

        private bool m_bNotifyAccessStartEvent;

        private bool m_bNotifyAccessStopEvent;

        private bool m_bNotifyReaderDisconnectEvent;

        private bool m_bNotifyReaderExceptionEvent;

        private bool m_bNotifyEASAlarmEvent;

        /// <summary>
        /// Read by the read thread on every TAG_READ_EVENT. When true, tags are fetched and one
        /// ReadNotify is raised per tag. When false, a single ReadNotify with null TagData is
        /// raised. Init sets it to true.
        /// </summary>
        private bool m_bAttachTagDataWithReadEvent;

        private bool m_bNotifySledConnectedEvent;
        private bool m_bNotifySledDisconnectedEvent;

        /// <summary>
        /// Stored by InitTagStorage and zeroed by Init and Dispose. No other method here reads it.
        /// </summary>
        internal nint m_pTagDataStruct;

        /// <summary>
        /// Passed to every GetReadTags call.
        /// </summary>
        internal bool m_IsUTCClockSupported;

        #endregion Class_Events_Declarations

        // format the event handler object to synchronize different event handler objects between application threads
        private event ReadNotifyHandler m_eReadNotify
        {
            // MethodImplOptions.Synchronized makes this accessor lock the Events instance itself.
            // That is a different lock from m_AccessReadNotification, which the public ReadNotify
            // path uses.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_ReadNotifyHandler = (ReadNotifyHandler)Delegate.Combine(m_ReadNotifyHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_ReadNotifyHandler = (ReadNotifyHandler)Delegate.Remove(m_ReadNotifyHandler, value);
            }
        }

        // format the event handler object to synchronize different event handler objects between application threads
        private event StatusNotifyHandler m_eStatusNotify
        {
            // This accessor also locks the instance, not m_AccessStatusNotification.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_StatusNotifyHandler = (StatusNotifyHandler)Delegate.Combine(m_StatusNotifyHandler, value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_StatusNotifyHandler = (StatusNotifyHandler)Delegate.Remove(m_StatusNotifyHandler, value);
            }
        }

        /// <summary>
        /// Creates only the four lock objects. The table, the queue and the native events are null
        /// or zero until Init runs.
        /// </summary>
        internal Events()
        {
            m_AccessRegisteredEvents = new object();
            m_AccessReceivedEvents = new object();
            m_AccessReadNotification = new object();
            m_AccessStatusNotification = new object();
        }

        internal RfidConnectionState RfidConnectionState
        {
            get
            {
                return m_RfidConnectionState;
            }
            set
            {
                m_RfidConnectionState = value;
            }
        }

        /// <summary>
        /// Resets the threads' flags and both handler counts, and builds a fresh table and queue.
        /// It then creates the four control events and defaults all notify flags to off, with tag
        /// data attached. Its last step registers the disconnection notification with
        /// notifyDotNetApp false. That call registers natively and starts both worker threads, even
        /// with no application handler attached.
        /// </summary>
        internal void Init()
        {
            m_bReadDataAndFireEventThread_Running = false;
            m_bNotificationsMonitorThread_Running = false;
            m_bAbortThreads = false;

            m_RegisteredEvents = new System.Collections.Hashtable();
            m_ReceivedEvents = new System.Collections.Queue();

            m_hCancelAndReWaitEvent = IntPtr.Zero;
            m_hAbortWaitEvent = IntPtr.Zero;
            m_hStopThreadsWaitEvent = IntPtr.Zero;
            m_hNotifyReadDataAndFireEventThread = IntPtr.Zero;

            m_nReadEventHandlersAdded = 0;
            m_nStatusEventHandlersAdded = 0;

            // The arguments follow the Win32 CreateEvent form: manual reset, starting unsignalled,
            // unnamed. Each event stays set until some code calls ResetEvent on it.
            m_hAbortWaitEvent = CAPIAccess.CreateEvent(IntPtr.Zero, 1, 0, null);
            m_hCancelAndReWaitEvent = CAPIAccess.CreateEvent(IntPtr.Zero, 1, 0, null);
            m_hStopThreadsWaitEvent = CAPIAccess.CreateEvent(IntPtr.Zero, 1, 0, null);
            m_hNotifyReadDataAndFireEventThread = CAPIAccess.CreateEvent(IntPtr.Zero, 1, 0, null);

            m_bNotifyHandheldEvent = false;
            m_bNotifyGPIEvent = false;
            m_bNotifyBufferFullWarningEvent = false;
            m_bNotifyAntennaEvent = false;
            m_bNotifyInventoryStartEvent = false;
            m_bNotifyInventoryStopEvent = false;
            m_bNotifyAccessStartEvent = false;
            m_bNotifyAccessStopEvent = false;
            m_bNotifyReaderDisconnectEvent = false;
            m_bNotifyReaderExceptionEvent = false;
            m_bNotifySledConnectedEvent = false;
            m_bNotifySledDisconnectedEvent = false;
            // Reads default to carrying tag data, so a ReadNotify handler gets one call per tag
            // unless AttachTagDataWithReadEvent is set false.
            m_bAttachTagDataWithReadEvent = true;

            m_pTagDataStruct = IntPtr.Zero;
            m_pTagDataStruct = IntPtr.Zero;

            // Registering for disconnect events by default
            RegisterForNotification(EVENT_TYPE.DISCONNECTION_EVENT, false);
        }

        /// <summary>
        /// Only stores the pointer passed in.
        /// </summary>
        internal void InitTagStorage(ref IntPtr pTagDataStruct)
        {
            m_pTagDataStruct = pTagDataStruct;
        }

        /// <summary>
        /// Empty finalizer. The native handles are closed in Dispose, and each EventInfo's handle
        /// is closed by UnRegisterEvent or by its own finalizer.
        /// </summary>
        ~Events()
        {
        }

        /// <summary>
        /// Read-only view of m_sHostName.
        /// </summary>
        public string HostName
        {
            get
            {
                return m_sHostName;
            }
        }

        /// <summary>
        /// Runs on the read thread. Exceptions from handlers are caught and dropped. In a multicast
        /// invocation, a handler that throws keeps the handlers after it from running for that
        /// event.
        /// </summary>
        private void OnReadNotify(ReadEventArgs e)
        {
            try
            {
                lock (m_AccessReadNotification)
                {
                    if (m_ReadNotifyHandler != null && e != null)
                    {
                        m_ReadNotifyHandler(this, e);
                    }
                }
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }
        }

        /// <summary>
        /// Status handlers run on the read thread under m_AccessStatusNotification. A throwing
        /// handler is swallowed and skips the remaining handlers for that event only.
        /// </summary>
        private void OnStatusNotify(StatusEventArgs e)
        {
            try
            {
                lock (m_AccessStatusNotification)
                {
                    if (m_StatusNotifyHandler != null && e != null)
                    {
                        m_StatusNotifyHandler(this, e);
                    }
                }
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }
        }

        /// <summary>
        /// Adds ehAdd to ehBase unless an equal delegate is already in its invocation list.
        /// Delegate equality means the same target and method. For example, with A present, adding
        /// A leaves A, and adding B gives A then B. A null ehAdd with a non-null base instead
        /// removes every entry, leaving ehBase null.
        /// </summary>
        private void AddToReadEventHandler(ref ReadNotifyHandler ehBase, ReadNotifyHandler ehAdd)
        {
            ReadNotifyHandler eh;

            lock (m_AccessReadNotification)
            {
                if (ehBase == null && ehAdd == null)
                {
                    return;
                }

                if (ehBase == null && ehAdd != null)
                {
                    ehBase = ehAdd;
                }
                else if (ehBase != null && ehAdd != null)
                {
                    // Iterates over a snapshot of the list, so replacing ehBase inside the loop is
                    // allowed.
                    Delegate[] list = ehBase.GetInvocationList();

                    //Make sure not to add the same one again
                    foreach (ReadNotifyHandler handler in list)
                    {
                        eh = (ReadNotifyHandler)handler;
                        if (ehAdd == (ReadNotifyHandler)eh)
                        {
                            return;
                        }
                    }

                    ehBase = (ReadNotifyHandler)Delegate.Combine(ehBase, ehAdd);
                }
                else if (ehBase != null && ehAdd == null)
                {
                    // Removes each entry of the snapshot in turn, so ehBase ends as null.
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (ReadNotifyHandler handler in list)
                    {
                        eh = (ReadNotifyHandler)(handler);
                        ehBase = (ReadNotifyHandler)Delegate.Remove((Delegate)ehBase, (Delegate)eh);
                    }
                }
            }
        }

        /// <summary>
        /// For each snapshot entry equal to ehRemove, one matching occurrence is removed from
        /// ehBase; other handlers stay. A null ehRemove clears all handlers, and a null base leaves
        /// nothing to do.
        /// </summary>
        private void RemoveFromReadEventHandler(ref ReadNotifyHandler ehBase, ReadNotifyHandler ehRemove)
        {
            ReadNotifyHandler eh;

            lock (m_AccessReadNotification)
            {
                if (ehBase == null && ehRemove == null)
                {
                    return;
                }

                if (ehBase == null && ehRemove != null)
                {
                    return;
                }

                if (ehBase != null && ehRemove != null)
                {
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (ReadNotifyHandler handler in list)
                    {
                        eh = (ReadNotifyHandler)handler;
                        if (ehRemove == (ReadNotifyHandler)eh)
                        {
                            ehBase = (ReadNotifyHandler)Delegate.Remove((Delegate)ehBase, eh);
                        }
                    }
                }
                else if (ehBase != null && ehRemove == null)
                {
                    // Clearing entry by entry leaves ehBase null, as in the add helper.
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (ReadNotifyHandler handler in list)
                    {
                        eh = (ReadNotifyHandler)handler;
                        ehBase = (ReadNotifyHandler)Delegate.Remove((Delegate)ehBase, (Delegate)eh);
                    }
                }
            }
        }

        /// <summary>
        /// Status twin of AddToReadEventHandler. It skips duplicates, appends new delegates, and
        /// clears all handlers when ehAdd is null.
        /// </summary>
        private void AddToStatusEventHandler(ref StatusNotifyHandler ehBase, StatusNotifyHandler ehAdd)
        {
            StatusNotifyHandler eh;

            lock (m_AccessStatusNotification)
            {
                if (ehBase == null && ehAdd == null)
                {
                    return;
                }

                if (ehBase == null && ehAdd != null)
                {
                    ehBase = ehAdd;
                }
                else if (ehBase != null && ehAdd != null)
                {
                    Delegate[] list = ehBase.GetInvocationList();

                    //Make sure not to add the same one again
                    foreach (StatusNotifyHandler handler in list)
                    {
                        eh = (StatusNotifyHandler)handler;
                        if (ehAdd == (StatusNotifyHandler)eh)
                        {
                            return;
                        }
                    }

                    ehBase = (StatusNotifyHandler)Delegate.Combine(ehBase, ehAdd);
                }
                else if (ehBase != null && ehAdd == null)
                {
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (StatusNotifyHandler handler in list)
                    {
                        eh = (StatusNotifyHandler)(handler);
                        ehBase = (StatusNotifyHandler)Delegate.Remove((Delegate)ehBase, (Delegate)eh);
                    }
                }
            }
        }

        /// <summary>
        /// Status twin of RemoveFromReadEventHandler. It removes matches of ehRemove, or clears
        /// everything when ehRemove is null.
        /// </summary>
        private void RemoveFromStatusEventHandler(ref StatusNotifyHandler ehBase, StatusNotifyHandler ehRemove)
        {
            StatusNotifyHandler eh;

            lock (m_AccessStatusNotification)
            {
                if (ehBase == null && ehRemove == null)
                {
                    return;
                }

                if (ehBase == null && ehRemove != null)
                {
                    return;
                }

                if (ehBase != null && ehRemove != null)
                {
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (StatusNotifyHandler handler in list)
                    {
                        eh = (StatusNotifyHandler)handler;
                        if (ehRemove == (StatusNotifyHandler)eh)
                        {
                            ehBase = (StatusNotifyHandler)Delegate.Remove((Delegate)ehBase, (Delegate)eh);
                        }
                    }
                }
                else if (ehBase != null && ehRemove == null)
                {
                    Delegate[] list = ehBase.GetInvocationList();

                    foreach (StatusNotifyHandler handler in list)
                    {
                        eh = (StatusNotifyHandler)handler;
                        ehBase = (StatusNotifyHandler)Delegate.Remove((Delegate)ehBase, (Delegate)eh);
                    }
                }
            }
        }

        /// <summary>
        /// ReadNotify event handler
        /// </summary>
        public event ReadNotifyHandler ReadNotify
        {
            // The helper runs before the count rises. On the first add, the count becomes 1, so
            // RegisterForNotification sees a non-zero count and starts the worker threads.
            add
            {
                AddToReadEventHandler(ref m_ReadNotifyHandler, value);
                m_nReadEventHandlersAdded++;
                if (m_nReadEventHandlersAdded == 1)
                {
                    RegisterForNotification(EVENT_TYPE.TAG_READ_EVENT, true);
                }
            }
            // The count never goes below 0. When it reaches 0, the tag read entry is deregistered
            // and removed. If the status count is also 0, UnRegisterForNotification stops both
            // threads as well.
            remove
            {
                //Make sure to remove the passed function alone
                RemoveFromReadEventHandler(ref m_ReadNotifyHandler, value);
                if (m_nReadEventHandlersAdded > 0)
                {
                    m_nReadEventHandlersAdded--;
                }

                if (m_nReadEventHandlersAdded == 0)
                {
                    UnRegisterForNotification(EVENT_TYPE.TAG_READ_EVENT);
                }
            }
        }

        /// <summary>
        /// StatusNotify event handler
        /// </summary>
        public event StatusNotifyHandler StatusNotify
        {
            // Mirrors ReadNotify. The first handler registers STATUS_EVENT, which creates no entry
            // of its own but natively registers every pending entry and starts the threads.
            add
            {
                AddToStatusEventHandler(ref m_StatusNotifyHandler, value);
                m_nStatusEventHandlersAdded++;

                if (m_nStatusEventHandlersAdded == 1)
                {
                    RegisterForNotification(EVENT_TYPE.STATUS_EVENT, true);
                }
            }
            // The count never goes below 0. At 0, the branch below runs.
            remove
            {
                //Make sure to remove the passed function alone
                RemoveFromStatusEventHandler(ref m_StatusNotifyHandler, value);
                if (m_nStatusEventHandlersAdded > 0)
                {
                    m_nStatusEventHandlersAdded--;
                }

                // At zero, UnRegisterForNotification(STATUS_EVENT) deregisters every registered
                // entry, including the internal disconnection one, and not just the status types.
                // The tag read entry stays while read handlers remain.
                if (m_nStatusEventHandlersAdded == 0)
                {
                    UnRegisterForNotification(EVENT_TYPE.STATUS_EVENT);
                }
            }
        }

        /// <summary>
        /// Always returns true. TAG_READ_EVENT gets a new EventInfo, registered natively before
        /// being added to the table, and threads start only while read handlers exist. Any other
        /// non-status type reuses the existing entry of that type, setting both notify flags, or
        /// adds a new one. A status call skips that step. Both then natively register every entry
        /// that wants notifying but is not yet registered, and start or wake the threads.
        /// </summary>
        internal bool RegisterForNotification(EVENT_TYPE eventType, bool notifyDotNetApp)
        {
            RFID_EVENT_TYPE rfidEventType;

            if (eventType == EVENT_TYPE.TAG_READ_EVENT)
            {
                // ConvertToRFIDEventTypeEnum maps TAG_READ_EVENT to the default
                // RFID_EVENT_TYPE.TAG_READ_EVENT.
                rfidEventType = ConvertToRFIDEventTypeEnum(eventType);
                EventInfo eventInfoTemp = new EventInfo();
                eventInfoTemp.m_eEventType = rfidEventType;
                eventInfoTemp.m_bNotifyDotNetApp = notifyDotNetApp;
                eventInfoTemp.m_bNotifyDotNetDll = true;

                RegisterEvent(ref eventInfoTemp);

                lock (m_AccessRegisteredEvents)
                {
                    // The key is the fresh native handle the EventInfo constructor created, so Add
                    // does not hit an existing key.
                    m_RegisteredEvents.Add(eventInfoTemp.m_hEventHandle, eventInfoTemp);
                }

                if (m_nReadEventHandlersAdded > 0)
                {
                    StartEventThreads();
                }
            }
            else
            {
                lock (m_AccessRegisteredEvents)
                {
                    // STATUS_EVENT has no entry of its own. It only triggers the pending
                    // registrations below.
                    if (eventType != EVENT_TYPE.STATUS_EVENT)
                    {
                        rfidEventType = ConvertToRFIDEventTypeEnum(eventType);
                        bool alreadyExists = false;
                        EventInfo eventInfo = null;

                        // Every entry of the type is updated, and eventInfo ends as the last one
                        // found.
                        foreach (System.Collections.DictionaryEntry de in m_RegisteredEvents)
                        {
                            if (((EventInfo)de.Value).m_eEventType == rfidEventType)
                            {
                                ((EventInfo)de.Value).m_bNotifyDotNetDll = true;
                                alreadyExists = true;

                                eventInfo = (EventInfo)de.Value;
                                eventInfo.m_bNotifyDotNetApp = notifyDotNetApp;
                            }
                        }

                        // A new entry gets a fresh handle from its constructor and is registered
                        // natively in the loop that follows.
                        if (!alreadyExists)
                        {
                            eventInfo = new EventInfo();
                            eventInfo.m_eEventType = rfidEventType;
                            eventInfo.m_bNotifyDotNetApp = notifyDotNetApp;
                            eventInfo.m_bNotifyDotNetDll = true;

                            lock (m_AccessRegisteredEvents)
                            {
                                m_RegisteredEvents.Add(eventInfo.m_hEventHandle, eventInfo);
                            }
                        }
                    }

                    if (m_RegisteredEvents.Count > 0)
                    {
                        // RegisterEvent changes only the entry's m_bIsRegistered flag, not the
                        // table, so enumeration continues safely.
                        foreach (System.Collections.DictionaryEntry de in m_RegisteredEvents)
                        {
                            if (!((EventInfo)de.Value).m_bIsRegistered && ((EventInfo)de.Value).m_bNotifyDotNetDll)
                            {
                                EventInfo eventInfoTemp = (EventInfo)de.Value;
                                RegisterEvent(ref eventInfoTemp);
                            }
                        }

                        // If the monitor thread is already running, this sets the rebuild event,
                        // so the monitor picks up the newly registered handle.
                        StartEventThreads();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Always returns true, and exceptions are swallowed. A non-status type deregisters its
        /// first matching entry and stops there, because UnRegisterEvent removes it from the table
        /// being enumerated. STATUS_EVENT acts only when no status handlers remain. Both counts at
        /// 0 stop the threads. The rebuild event is set in every successful path.
        /// </summary>
        internal bool UnRegisterForNotification(EVENT_TYPE eventTypes)
        {
            try
            {
                RFID_EVENT_TYPE rfidEventType;

                if (eventTypes == EVENT_TYPE.TAG_READ_EVENT)
                {
                    rfidEventType = ConvertToRFIDEventTypeEnum(eventTypes);
                    lock (m_AccessRegisteredEvents)
                    {
                        foreach (System.Collections.DictionaryEntry dicEntry in m_RegisteredEvents)
                        {
                            // Both notify flags are cleared on each matching entry passed. Only
                            // the first registered one is deregistered and removed, and the walk
                            // then ends.
                            if (((EventInfo)dicEntry.Value).m_eEventType == rfidEventType)
                            {
                                ((EventInfo)dicEntry.Value).m_bNotifyDotNetApp = false;
                                ((EventInfo)dicEntry.Value).m_bNotifyDotNetDll = false;

                                if (((EventInfo)dicEntry.Value).m_bIsRegistered)
                                {
                                    EventInfo eventInfo = (EventInfo)dicEntry.Value;
                                    UnRegisterEvent(ref eventInfo);
                                    // Leaving the loop right after UnRegisterEvent avoids calling
                                    // MoveNext on an enumerator whose table has just changed.
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    lock (m_AccessRegisteredEvents)
                    {
                        if (eventTypes != EVENT_TYPE.STATUS_EVENT)
                        {
                            rfidEventType = ConvertToRFIDEventTypeEnum(eventTypes);

                            foreach (System.Collections.DictionaryEntry dicEntry in m_RegisteredEvents)
                            {
                                // Unlike the tag read branch, this calls UnRegisterEvent even on
                                // an entry that is not registered, which still removes it from the
                                // table and closes its handle.
                                if (rfidEventType == ((EventInfo)dicEntry.Value).m_eEventType)
                                {
                                    EventInfo eventInfo = (EventInfo)dicEntry.Value;

                                    eventInfo.m_bNotifyDotNetApp = false;
                                    eventInfo.m_bNotifyDotNetDll = false;

                                    UnRegisterEvent(ref eventInfo);
                                    break;
                                }
                            }
                        }
                        else if (m_nStatusEventHandlersAdded == 0)
                        {
                            lock (m_AccessRegisteredEvents)
                            {
                                System.Collections.IDictionaryEnumerator enumerator = m_RegisteredEvents.GetEnumerator();
                                while (enumerator.MoveNext())
                                {
                                    if (((EventInfo)((System.Collections.DictionaryEntry)(enumerator.Current)).Value).m_bIsRegistered &&
                                        !(((EventInfo)((System.Collections.DictionaryEntry)(enumerator.Current)).Value).m_eEventType == RFID_EVENT_TYPE.TAG_READ_EVENT && m_nReadEventHandlersAdded > 0))
                                    {
                                        EventInfo tt = (EventInfo)((System.Collections.DictionaryEntry)(enumerator.Current)).Value;
                                        UnRegisterEvent(ref tt);
                                        // The removal inside UnRegisterEvent invalidates the
                                        // enumerator, so the walk restarts from the beginning. It
                                        // ends once no registered entry remains. Unregistered
                                        // entries, and the tag read entry while read handlers
                                        // remain, are skipped and stay in the table.
                                        enumerator = m_RegisteredEvents.GetEnumerator();
                                    }
                                }
                            }
                        }
                    }
                }

                // Trace for NotifyGPIEvent = false with no handlers: the GPI entry is removed,
                // both counts are 0, and StopEventThreads runs. If the threads exit, that call
                // unregisters the remaining entries too. The calls back into this method find both
                // running flags already false, so StopEventThreads does nothing further.
                if (m_nReadEventHandlersAdded == 0 && m_nStatusEventHandlersAdded == 0)
                {
                    StopEventThreads();
                }
                // Tells a running monitor thread to rebuild its wait list, leaving out the handles
                // just removed.
                CAPIAccess.SetEvent(m_hCancelAndReWaitEvent);
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }

            return true;
        }

        /// <summary>
        /// Registers the entry's native event with the reader. A non-success result goes to
        /// ProcessErrorCode.ThrowException. m_bIsRegistered is set only after both calls return.
        /// </summary>
        private void RegisterEvent(ref EventInfo eventInfo)
        {
            RFIDResults rfidStatus = CAPIAccess.RegisterEventNotification(m_hReaderHandle, eventInfo);
            if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
            {
                ProcessErrorCode.ThrowException(m_hReaderHandle, @"RegisterForNotification", rfidStatus, true);
            }
            eventInfo.m_bIsRegistered = true;
        }

        /// <summary>
        /// Caller must hold m_AccessRegisteredEvents and must not keep enumerating the table
        /// afterwards. The native deregistration is skipped when the reader is already lost or has
        /// disconnected itself. The entry is always marked unregistered, removed from the table and
        /// its handle closed. The handle is zeroed so the EventInfo finalizer does not close it
        /// again.
        /// </summary>
        private void UnRegisterEvent(ref EventInfo eventInfo)
        {
            if (m_RfidConnectionState != RfidConnectionState.CONNECTION_LOST && m_RfidConnectionState != RfidConnectionState.READER_INITIATED_DISCONNECTION)
            {
                RFIDResults rfidStatus = CAPIAccess.DeregisterEventNotification(m_hReaderHandle, eventInfo);
                if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, @"UnRegisterForNotification", rfidStatus, true);
                }
            }

            eventInfo.m_bIsRegistered = false;

            m_RegisteredEvents.Remove(eventInfo.m_hEventHandle);

            CAPIAccess.CloseHandle(eventInfo.m_hEventHandle);
            eventInfo.m_hEventHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Starts each worker thread at most once while its running flag is set. If the monitor is
        /// already running, it is told to rebuild its handle list instead. Both threads are
        /// background threads, so they do not keep the process alive.
        /// </summary>
        internal void StartEventThreads()
        {
            if (!m_bNotificationsMonitorThread_Running)
            {
                Thread thr = new Thread(new ThreadStart(NotificationsMonitorThread));
                thr.IsBackground = true;
                thr.Start();
                m_bNotificationsMonitorThread_Running = true;
            }
            else
            {
                CAPIAccess.SetEvent(m_hCancelAndReWaitEvent);
            }

            if (!m_bReadDataAndFireEventThread_Running)
            {
                Thread readandFireEventThread = new Thread(new ThreadStart(ReadDataAndFireEventThread));
                readandFireEventThread.IsBackground = true;
                readandFireEventThread.Start();
                m_bReadDataAndFireEventThread_Running = true;
            }
        }

        /// <summary>
        /// Signals abort, pauses 200, then waits up to MAX_WAIT for the read thread's final stop
        /// signal. A wait result of 0 means that signal came, so both threads have ended. If the
        /// wait gives any other result, the counts and registrations are left as they were. The
        /// abort event is reset in both cases, so threads can be started again.
        /// </summary>
        internal void StopEventThreads()
        {
            try
            {
                if (m_bNotificationsMonitorThread_Running || m_bReadDataAndFireEventThread_Running)
                {
                    CAPIAccess.SetEvent(m_hAbortWaitEvent);
                    Thread.Sleep(200);
                    uint waitRet = CAPIAccess.WaitForSingleObject(m_hStopThreadsWaitEvent, (uint)MAX_WAIT);
                    //If both threads have exited...
                    if (waitRet == 0)
                    {
                        // Manual reset, so it must be cleared here or the next StopEventThreads
                        // would return at once.
                        CAPIAccess.ResetEvent(m_hStopThreadsWaitEvent);
                        // Zeroing each count before its call means the status call takes its
                        // removal path and does not keep the tag read entry. Every registered
                        // entry goes, including the internal disconnection one.
                        m_nReadEventHandlersAdded = 0;
                        UnRegisterForNotification(EVENT_TYPE.TAG_READ_EVENT);

                        m_nStatusEventHandlersAdded = 0;
                        UnRegisterForNotification(EVENT_TYPE.STATUS_EVENT);
                    }
                    // Cleared only after the threads are gone, so a later StartEventThreads does
                    // not see an abort that was already signalled.
                    CAPIAccess.ResetEvent(m_hAbortWaitEvent);
                }
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }
        }

        /// <summary>
        /// Process Notifications
        /// </summary>
        private void NotificationsMonitorThread()
        {
            try
            {
                // A null array forces the handle list to be built on the first pass.
                IntPtr[] waitEvents = null;
                uint numWaitEvents = 0;

                // Ends when either thread has seen the abort event, which sets m_bAbortThreads.
                while (!m_bAbortThreads)
                {
                    lock (m_AccessRegisteredEvents)  //Prevent deadlocks in the Wait due to problems when 
                    {                               //unregistering with events appearing just afterwards.
                        //Initialise wait handle array
                        if (waitEvents == null || CAPIAccess.WaitForSingleObject(m_hCancelAndReWaitEvent, 0) == 0)
                        {
                            // Built on the first pass, and again whenever the rebuild flag was set
                            // while this thread was not waiting on it (e.g. while it queued an
                            // event), so the flag is never reset without a rebuild.
                            CAPIAccess.ResetEvent(m_hCancelAndReWaitEvent);
                            waitEvents = InitNotificationWaitHandles(waitEvents, ref numWaitEvents);
                        }
                    }

                    // Wait for one or more registered notifications
                    uint waitRet = CAPIAccess.WaitForMultipleObjects(numWaitEvents, waitEvents, false, (uint)MAX_WAIT);

                    // Index 0 is abort, 1 is rebuild, and 2 onward are registered entries. For
                    // example, with two registered entries, a return of 3 names the second. A
                    // timeout or failure result is not below the length, so it falls through and
                    // the loop waits again.
                    if (waitRet < waitEvents.Length)
                    {
                        switch (waitRet)
                        {
                            // Sets the shared abort flag, so the loop ends, and the finally block
                            // clears the monitor's running flag.
                            case (uint)0:
                                ///Kill thread
                                m_bAbortThreads = true;
                                continue;
                            // Rebuild request: the event is reset before the new list is read, so
                            // a registration that arrives in between sets it again.
                            case (uint)1:
                                //New type of event registered, so close this event handle and get new list of handles to wait on 
                                CAPIAccess.ResetEvent(m_hCancelAndReWaitEvent);
                                lock (m_AccessRegisteredEvents)
                                {
                                    waitEvents = InitNotificationWaitHandles(waitEvents, ref numWaitEvents);
                                }
                                continue;
                            // The signalled handle is looked up in the table. If its entry has
                            // already been removed, the lookup yields null, and the resulting
                            // exception drops that notification.
                            default:
                                // add this type of notification to a queue and fire it to the event handler thread
                                lock (m_AccessReceivedEvents)
                                {
                                    lock (m_AccessRegisteredEvents)
                                    {
                                        EventInfo eventInfo;
                                        try
                                        {
                                            eventInfo = (EventInfo)m_RegisteredEvents[waitEvents[waitRet]];
                                            m_ReceivedEvents.Enqueue(eventInfo.m_eEventType);
                                            CAPIAccess.SetEvent(m_hNotifyReadDataAndFireEventThread);
                                        }
                                        catch (Exception ex)
                                        {
                                            //Swallow; we do not want the App to break.
                                        }
                                    }
                                }
                                // Clears the manual-reset reader event after queueing, so the next
                                // wait blocks until the reader signals again.
                                CAPIAccess.ResetEvent(waitEvents[waitRet]);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }
            finally
            {
                // Lets the read thread's finally block go on to signal m_hStopThreadsWaitEvent.
                m_bNotificationsMonitorThread_Running = false;
            }
        }

        /// <summary>
        /// Ignores the array passed in and allocates one of table size plus 2. Only registered
        /// entries are filled, and numHandles counts the used slots. Example: three entries, two
        /// registered, give a length of 5 and numHandles 4; the last slot stays zero and is not
        /// waited on. Caller holds m_AccessRegisteredEvents.
        /// </summary>
        private IntPtr[] InitNotificationWaitHandles(IntPtr[] Handles, ref uint numHandles)
        {
            Handles = new IntPtr[m_RegisteredEvents.Count + 2];
            Handles[0] = m_hAbortWaitEvent;
            Handles[1] = m_hCancelAndReWaitEvent;
            numHandles = 2;

            foreach (System.Collections.DictionaryEntry dicEntry in m_RegisteredEvents)
            {
                if (((EventInfo)dicEntry.Value).m_bIsRegistered)
                {
                    Handles[numHandles++] = ((EventInfo)dicEntry.Value).m_hEventHandle;
                }
            }
            return Handles;
        }

        /// <summary>
        /// ReadNotifyCallBack: Drain out the tag buffer
        /// All Notification Callbacks: post a windows event message to the app with event data
        /// </summary>
        private void ReadDataAndFireEventThread()
        {
            try
            {
                // Wait indefinitely for a notification
                IntPtr[] waitEvents = new IntPtr[2];
                // The same manual-reset abort event the monitor waits on, so one signal ends both
                // threads.
                waitEvents[0] = m_hAbortWaitEvent;
                waitEvents[1] = m_hNotifyReadDataAndFireEventThread;

                // Runs only while the monitor thread is alive, since nothing else feeds the queue.
                while (!m_bAbortThreads && m_bNotificationsMonitorThread_Running)
                {
                    // Wait forever till event(s) gets signalled
                    uint waitRet = CAPIAccess.WaitForMultipleObjects((uint)waitEvents.Length, waitEvents, false, UInt32.MaxValue);

                    if (waitRet < waitEvents.Length)
                    {
                        switch (waitRet)
                        {
                            // Sets the shared abort flag and leaves the loop. The finally block
                            // then waits for the monitor to finish.
                            case (uint)0:
                                m_bAbortThreads = true;
                                continue;
                        }

                        // The reset comes before the drain, so an item enqueued after the last
                        // Dequeue sets the signal again and the next wait returns at once.
                        CAPIAccess.ResetEvent(m_hNotifyReadDataAndFireEventThread);

                        // Only this thread dequeues, so a count read above 0 without the lock
                        // still guarantees that Dequeue finds an item.
                        while (m_ReceivedEvents.Count > 0)
                        {
                            RFID_EVENT_TYPE eventType;

                            lock (m_AccessReceivedEvents)
                            {
                                eventType = (RFID_EVENT_TYPE)m_ReceivedEvents.Dequeue();
                            }

                            // A failure in one event drops that event only; the loop goes on with the next.
                            try
                            {
                                switch (eventType)
                                {
                                    // With tag data attached, GetReadTags is called repeatedly
                                    // until it returns null, and each tag in each batch raises its
                                    // own ReadNotify. For example, batches of 3 and 1 followed by
                                    // null give four calls.
                                    case RFID_EVENT_TYPE.TAG_READ_EVENT:
                                        if (m_bAttachTagDataWithReadEvent)
                                        {
                                            TagData[] tagData = null;
                                            while (true)
                                            {
                                                tagData = CAPIAccess.GetReadTags(m_hReaderHandle, 100, m_IsUTCClockSupported);
                                                if (tagData != null)
                                                {
                                                    for (int i = 0; i < tagData.Length; i++)
                                                    {
                                                        //Send the received event with tagData to App through window message
                                                        ReadEventData eventData = new ReadEventData(tagData[i]);

                                                        // dispatch the event to registered delegates
                                                        OnReadNotify(new ReadEventArgs(eventData));
                                                    }
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // dispatch the event to registered delegates
                                            OnReadNotify(new ReadEventArgs(new ReadEventData(null)));
                                        }
                                        break;

                                    // Access and inventory start/stop, buffer and sled events
                                    // carry no data. Each queued signal raises exactly one
                                    // StatusNotify of the matching type.
                                    case RFID_EVENT_TYPE.ACCESS_START_EVENT:
                                        StatusEventData eventStartAccessData = new StatusEventData();
                                        eventStartAccessData.StatusEventType = STATUS_EVENT_TYPE.ACCESS_START_EVENT;
                                        OnStatusNotify(new StatusEventArgs(eventStartAccessData));
                                        break;

                                    case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:
                                        StatusEventData eventStopAccessData = new StatusEventData();
                                        eventStopAccessData.StatusEventType = STATUS_EVENT_TYPE.ACCESS_STOP_EVENT;
                                        OnStatusNotify(new StatusEventArgs(eventStopAccessData));
                                        break;

                                    // Fetches antenna data until GetEventData reports anything but
                                    // success, raising one StatusNotify per success with a fresh
                                    // StatusEventData. One signal may therefore deliver several
                                    // events, or none.
                                    case RFID_EVENT_TYPE.ANTENNA_EVENT:
                                        StatusEventData eventAntennaData;
                                        RFIDResults rdrRetAntenna;
                                        while (true)
                                        {
                                            eventAntennaData = new StatusEventData();
                                            eventAntennaData.StatusEventType = STATUS_EVENT_TYPE.ANTENNA_EVENT;
                                            rdrRetAntenna = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventAntennaData.AntennaEventData);
                                            if (rdrRetAntenna != RFIDResults.RFID_API_SUCCESS)
                                                break;
                                            OnStatusNotify(new StatusEventArgs(eventAntennaData));
                                        }
                                        break;

                                    // One StatusNotify per queued signal; nothing is read from the
                                    // reader.
                                    case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                                        StatusEventData eventBufferFullWarningData = new StatusEventData();
                                        eventBufferFullWarningData.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                                        OnStatusNotify(new StatusEventArgs(eventBufferFullWarningData));
                                        break;

                                    case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:
                                        StatusEventData eventBufferFullData = new StatusEventData();
                                        eventBufferFullData.StatusEventType = STATUS_EVENT_TYPE.BUFFER_FULL_EVENT;
                                        OnStatusNotify(new StatusEventArgs(eventBufferFullData));
                                        break;

                                    // Same drain loop as the antenna case, filling GPIEventData
                                    // each time.
                                    case RFID_EVENT_TYPE.GPI_EVENT:
                                        StatusEventData eventGPIData;
                                        RFIDResults rdrRetGPI;
                                        while (true)
                                        {
                                            eventGPIData = new StatusEventData();
                                            eventGPIData.StatusEventType = STATUS_EVENT_TYPE.GPI_EVENT;
                                            rdrRetGPI = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventGPIData.GPIEventData);
                                            if (rdrRetGPI != RFIDResults.RFID_API_SUCCESS)
                                                break;
                                            OnStatusNotify(new StatusEventArgs(eventGPIData));
                                        }
                                        break;

                                    // Drains handheld trigger data the same way, one StatusNotify
                                    // per successful fetch.
                                    case RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                                        StatusEventData eventHandHeldData;
                                        RFIDResults rdrRetHandHeld;
                                        while (true)
                                        {
                                            eventHandHeldData = new StatusEventData();
                                            eventHandHeldData.StatusEventType = STATUS_EVENT_TYPE.HANDHELD_TRIGGER_EVENT;
                                            rdrRetHandHeld = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventHandHeldData.HandheldTriggerEventData);
                                            if (rdrRetHandHeld != RFIDResults.RFID_API_SUCCESS)
                                                break;
                                            OnStatusNotify(new StatusEventArgs(eventHandHeldData));
                                        }
                                        break;

                                    // Raised once per queued signal with no fetched data.
                                    case RFID_EVENT_TYPE.INVENTORY_START_EVENT:
                                        StatusEventData evenInvStrtData = new StatusEventData();
                                        evenInvStrtData.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_START_EVENT;
                                        OnStatusNotify(new StatusEventArgs(evenInvStrtData));
                                        break;

                                    case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:
                                        StatusEventData evenInvStopData = new StatusEventData();
                                        evenInvStopData.StatusEventType = STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT;
                                        OnStatusNotify(new StatusEventArgs(evenInvStopData));
                                        break;

                                    // Drains reader exception data until the fetch fails, one
                                    // StatusNotify per success.
                                    case RFID_EVENT_TYPE.READER_EXCEPTION_EVENT:
                                        StatusEventData eventReaderExceptionData;
                                        RFIDResults rdrRetReaderException;
                                        while (true)
                                        {
                                            eventReaderExceptionData = new StatusEventData();
                                            eventReaderExceptionData.StatusEventType = STATUS_EVENT_TYPE.READER_EXCEPTION_EVENT;
                                            rdrRetReaderException = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventReaderExceptionData.ReaderExceptionEventData);
                                            if (rdrRetReaderException != RFIDResults.RFID_API_SUCCESS)
                                                break;
                                            OnStatusNotify(new StatusEventArgs(eventReaderExceptionData));
                                        }
                                        break;

                                    // Fetched once. When the fetch fails, the event is dropped
                                    // without changing the state or notifying.
                                    case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                                        StatusEventData eventDissConnData = new StatusEventData();
                                        eventDissConnData.StatusEventType = STATUS_EVENT_TYPE.DISCONNECTION_EVENT;

                                        RFIDResults rdrRet = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventDissConnData.DisconnectionEventData);
                                        if (rdrRet == RFIDResults.RFID_API_SUCCESS)
                                        {
                                            DISCONNECTION_EVENT_TYPE disconnection_info = eventDissConnData.DisconnectionEventData.DisconnectEventInfo;
                                            // A READER_EXCEPTION disconnection still lets
                                            // UnRegisterEvent call native deregistration, because
                                            // only the other two states skip it. Any other value
                                            // leaves the state unchanged.
                                            switch (disconnection_info)
                                            {
                                                case DISCONNECTION_EVENT_TYPE.CONNECTION_LOST:
                                                    m_RfidConnectionState = RfidConnectionState.CONNECTION_LOST;
                                                    break;

                                                case DISCONNECTION_EVENT_TYPE.READER_EXCEPTION:
                                                    m_RfidConnectionState = RfidConnectionState.READER_EXCEPTION;
                                                    break;

                                                case DISCONNECTION_EVENT_TYPE.READER_INITIATED_DISCONNECTION:
                                                    m_RfidConnectionState = RfidConnectionState.READER_INITIATED_DISCONNECTION;
                                                    break;
                                            }

                                            // StatusNotify is raised only when the disconnection entry
                                            // has m_bNotifyDotNetApp set. The entry Init creates
                                            // internally does not raise it. This walk holds
                                            // m_AccessRegisteredEvents; the handlers run after it.
                                            bool notifyApp = false;
                                            lock (m_AccessRegisteredEvents)
                                            {
                                                foreach (System.Collections.DictionaryEntry dicEntry in m_RegisteredEvents)
                                                {
                                                    if (((EventInfo)dicEntry.Value).m_eEventType == RFID_EVENT_TYPE.DISCONNECTION_EVENT)
                                                    {
                                                        if (((EventInfo)dicEntry.Value).m_bNotifyDotNetApp)
                                                        { 
                                                            notifyApp = true;
                                                        } 
                                                    }
                                                }
                                            }
                                            if (notifyApp)
                                            {
                                                OnStatusNotify(new StatusEventArgs(eventDissConnData));
                                            }
                                        }

                                        break;

                                    // Drains EAS alarm data until the fetch fails, one
                                    // StatusNotify per success.
                                    case RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                                        StatusEventData eventEASAlarmEvent;
                                        RFIDResults rdrRetEASAlarmEvent;
                                        while (true)
                                        {
                                            eventEASAlarmEvent = new StatusEventData();
                                            eventEASAlarmEvent.StatusEventType = STATUS_EVENT_TYPE.NXP_EAS_ALARM_EVENT;
                                            rdrRetEASAlarmEvent = CAPIAccess.GetEventData(m_hReaderHandle, eventType, eventEASAlarmEvent.NXPEASAlarmEventData);
                                            if (rdrRetEASAlarmEvent != RFIDResults.RFID_API_SUCCESS)
                                                break;
                                            OnStatusNotify(new StatusEventArgs(eventEASAlarmEvent));
                                        }
                                        break;

                                    // Sled connect and disconnect are raised once per signal, with
                                    // no fetched data. Queued types that no case matches are
                                    // dropped.
                                    case RFID_EVENT_TYPE.SLED_CONNECTED_EVENT:
                                        StatusEventData evenSledConnectData = new StatusEventData();
                                        evenSledConnectData.StatusEventType = STATUS_EVENT_TYPE.SLED_CONNECTED_EVENT;
                                        OnStatusNotify(new StatusEventArgs(evenSledConnectData));
                                        break;

                                    case RFID_EVENT_TYPE.SLED_DISCONNECTED_EVENT:
                                        StatusEventData evenSledDisconnectData = new StatusEventData();
                                        evenSledDisconnectData.StatusEventType = STATUS_EVENT_TYPE.SLED_DISCONNECTED_EVENT;
                                        OnStatusNotify(new StatusEventArgs(evenSledDisconnectData));
                                        break;

                                } // end-of-switch (eventType)
                            }
                            catch (Exception ex)
                            {
                                //Swallow; we do not want the App to break.
                            }
                        } // end-of-while(m_ReceivedEvents.Count > 0)
                    } 
                }
            }
            catch (Exception ex)
            {
                //Swallow; we do not want the App to break.
            }
            finally
            {
                // Cleared first, then the thread waits for the monitor to exit before signalling
                // m_hStopThreadsWaitEvent. A true stop result in StopEventThreads thus means both
                // threads are gone. Clearing the abort flag last lets new threads run.
                m_bReadDataAndFireEventThread_Running = false;

                while (m_bNotificationsMonitorThread_Running)
                {
                    Thread.Sleep(100);
                }

                CAPIAccess.SetEvent(m_hStopThreadsWaitEvent);
                m_bAbortThreads = false;
            }
        }

        /// <summary>
        /// True registers, or reuses, this type's entry with application notification and starts or
        /// wakes the threads. False deregisters it. The flag is stored only after the call returns.
        /// </summary>
        public bool NotifyHandheldTriggerEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.HANDHELD_TRIGGER_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.HANDHELD_TRIGGER_EVENT);
                }
                m_bNotifyHandheldEvent = value;
            }
            get
            {
                return m_bNotifyHandheldEvent;
            }
        }

        /// <summary>
        /// Same pattern for GPI events. Data arrives through StatusNotify as GPIEventData.
        /// </summary>
        public bool NotifyGPIEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.GPI_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.GPI_EVENT);
                }
                m_bNotifyGPIEvent = value;
            }
            get
            {
                return m_bNotifyGPIEvent;
            }
        }

        /// <summary>
        /// Registers or removes the buffer-full-warning entry, then records the value.
        /// </summary>
        public bool NotifyBufferFullWarningEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                }
                m_bNotifyBufferFullWarningEvent = value;
            }
            get
            {
                return m_bNotifyBufferFullWarningEvent;
            }
        }

        /// <summary>
        /// Registers or removes the buffer-full entry, then records the value.
        /// </summary>
        public bool NotifyBufferFullEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.BUFFER_FULL_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.BUFFER_FULL_EVENT);
                }
                m_bNotifyBufferFullEvent = value;
            }
            get
            {
                return m_bNotifyBufferFullEvent;
            }
        }

        /// <summary>
        /// Antenna events arrive through StatusNotify with AntennaEventData filled.
        /// </summary>
        public bool NotifyAntennaEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.ANTENNA_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.ANTENNA_EVENT);
                }
                m_bNotifyAntennaEvent = value;
            }
            get
            {
                return m_bNotifyAntennaEvent;
            }
        }

        /// <summary>
        /// Registers or removes the inventory-start entry.
        /// </summary>
        public bool NotifyInventoryStartEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.INVENTORY_START_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.INVENTORY_START_EVENT);
                }
                m_bNotifyInventoryStartEvent = value;
            }
            get
            {
                return m_bNotifyInventoryStartEvent;
            }
        }

        /// <summary>
        /// Registers or removes the inventory-stop entry.
        /// </summary>
        public bool NotifyInventoryStopEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.INVENTORY_STOP_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.INVENTORY_STOP_EVENT);
                }
                m_bNotifyInventoryStopEvent = value;
            }
            get
            {
                return m_bNotifyInventoryStopEvent;
            }
        }

        /// <summary>
        /// Registers or removes the access-start entry.
        /// </summary>
        public bool NotifyAccessStartEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.ACCESS_START_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.ACCESS_START_EVENT);
                }
                m_bNotifyAccessStartEvent = value;
            }
            get
            {
                return m_bNotifyAccessStartEvent;
            }
        }

        /// <summary>
        /// Registers or removes the EAS alarm entry. Data arrives as NXPEASAlarmEventData.
        /// </summary>
        public bool NotifyEASAlarmEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.NXP_EAS_ALARM_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.NXP_EAS_ALARM_EVENT);
                }
                m_bNotifyEASAlarmEvent = value;
            }
            get
            {
                return m_bNotifyEASAlarmEvent;
            }
        }

        /// <summary>
        /// Registers or removes the access-stop entry.
        /// </summary>
        public bool NotifyAccessStopEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.ACCESS_STOP_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.ACCESS_STOP_EVENT);
                }
                m_bNotifyAccessStopEvent = value;
            }
            get
            {
                return m_bNotifyAccessStopEvent;
            }
        }

        /// <summary>
        /// Registers or removes the reader exception entry.
        /// </summary>
        public bool NotifyReaderExceptionEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.READER_EXCEPTION_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.READER_EXCEPTION_EVENT);
                }
                m_bNotifyReaderExceptionEvent = value;
            }
            get
            {
                return m_bNotifyReaderExceptionEvent;
            }
        }

        /// <summary>
        /// True reuses the entry Init made and sets its m_bNotifyDotNetApp, so disconnections start
        /// reaching StatusNotify. False deregisters and removes that single entry, so the internal
        /// disconnection tracking also stops until it is registered again.
        /// </summary>
        public bool NotifyReaderDisconnectEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.DISCONNECTION_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.DISCONNECTION_EVENT);
                }
                m_bNotifyReaderDisconnectEvent = value;
            }
            get
            {
                return m_bNotifyReaderDisconnectEvent;
            }
        }

        /// <summary>
        /// Registers or removes the sled-connected entry.
        /// </summary>
        public bool NotifySledConnectEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.SLED_CONNECTED_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.SLED_CONNECTED_EVENT);
                }
                m_bNotifySledConnectedEvent = value;
            }
            get
            {
                return m_bNotifySledConnectedEvent;
            }
        }

        /// <summary>
        /// Registers or removes the sled-disconnected entry.
        /// </summary>
        public bool NotifySledDisconnectEvent
        {
            set
            {
                if (value)
                {
                    RegisterForNotification(EVENT_TYPE.SLED_DISCONNECTED_EVENT, true);
                }
                else
                {
                    UnRegisterForNotification(EVENT_TYPE.SLED_DISCONNECTED_EVENT);
                }
                m_bNotifySledDisconnectedEvent = value;
            }
            get
            {
                return m_bNotifySledDisconnectedEvent;
            }
        }

        /// <summary>
        /// Only stores the value and causes no registration. The read thread reads it on the next
        /// TAG_READ_EVENT.
        /// </summary>
        public bool AttachTagDataWithReadEvent
        {
            set
            {
                m_bAttachTagDataWithReadEvent = value;
            }
            get
            {
                return m_bAttachTagDataWithReadEvent;
            }
        }

        /// <summary>
        /// Maps each listed EVENT_TYPE to the RFID_EVENT_TYPE of the same name. Every other value,
        /// including TAG_READ_EVENT, becomes TAG_READ_EVENT. Callers keep STATUS_EVENT away from
        /// this method.
        /// </summary>
        internal RFID_EVENT_TYPE ConvertToRFIDEventTypeEnum(EVENT_TYPE eventTypes)
        {
            switch (eventTypes)
            {
                case EVENT_TYPE.ACCESS_START_EVENT:
                    return RFID_EVENT_TYPE.ACCESS_START_EVENT;
                case EVENT_TYPE.ACCESS_STOP_EVENT:
                    return RFID_EVENT_TYPE.ACCESS_STOP_EVENT;
                case EVENT_TYPE.ANTENNA_EVENT:
                    return RFID_EVENT_TYPE.ANTENNA_EVENT;
                case EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                    return RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT;
                case EVENT_TYPE.BUFFER_FULL_EVENT: 
                    return RFID_EVENT_TYPE.BUFFER_FULL_EVENT;
                case EVENT_TYPE.GPI_EVENT:
                    return RFID_EVENT_TYPE.GPI_EVENT;
                case EVENT_TYPE.INVENTORY_START_EVENT:
                    return RFID_EVENT_TYPE.INVENTORY_START_EVENT;
                case EVENT_TYPE.INVENTORY_STOP_EVENT:
                    return RFID_EVENT_TYPE.INVENTORY_STOP_EVENT;
                case EVENT_TYPE.DISCONNECTION_EVENT:
                    return RFID_EVENT_TYPE.DISCONNECTION_EVENT;
                case EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                    return RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT;
                case EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                    return RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT;
                case EVENT_TYPE.READER_EXCEPTION_EVENT:
                    return RFID_EVENT_TYPE.READER_EXCEPTION_EVENT;
                case EVENT_TYPE.SLED_CONNECTED_EVENT:
                    return RFID_EVENT_TYPE.SLED_CONNECTED_EVENT;
                case EVENT_TYPE.SLED_DISCONNECTED_EVENT:
                    return RFID_EVENT_TYPE.SLED_DISCONNECTED_EVENT;
                default:
                    return RFID_EVENT_TYPE.TAG_READ_EVENT;
            }
        }

        /// <summary>
        /// Threads are stopped first, since they wait on the handles closed below. Each control
        /// handle is closed only if non-zero, then zeroed, so a second Dispose closes nothing.
        /// </summary>
        internal void Dispose()
        {
            StopEventThreads();

            if (m_hAbortWaitEvent != System.IntPtr.Zero)
            {
                CAPIAccess.CloseHandle(m_hAbortWaitEvent);
            }

            if (m_hCancelAndReWaitEvent != System.IntPtr.Zero)
            {
                CAPIAccess.CloseHandle(m_hCancelAndReWaitEvent);
            }

            if (m_hStopThreadsWaitEvent != System.IntPtr.Zero)
            {
                CAPIAccess.CloseHandle(m_hStopThreadsWaitEvent);
            }

            if (m_hNotifyReadDataAndFireEventThread != System.IntPtr.Zero)
            {
                CAPIAccess.CloseHandle(m_hNotifyReadDataAndFireEventThread);
            }

            m_hCancelAndReWaitEvent = IntPtr.Zero;
            m_hAbortWaitEvent = IntPtr.Zero;
            m_hStopThreadsWaitEvent = IntPtr.Zero;
            m_hNotifyReadDataAndFireEventThread = IntPtr.Zero;
            m_pTagDataStruct = IntPtr.Zero;

            //Finally set the RFID connection state to default value(This ensures that re-registering of any events in the Reader Class will not happen)
            m_RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
        }

        #region Class_ReadEventArgs
        /// <summary>
        /// Argument passed to ReadNotify handlers.
        /// </summary>
        public class ReadEventArgs : EventArgs
        {
            private ReadEventData m_ReadEventData;

            internal ReadEventArgs(ReadEventData readEventData)
            {
                m_ReadEventData = readEventData;
            }

            public ReadEventData ReadEventData
            {
                get
                {
                    return m_ReadEventData;
                }
            }
        }
        #endregion Class_ReadEventArgs

        #region Class_ReadEventData
        /// <summary>
        /// TagData is null when AttachTagDataWithReadEvent was false at the time the event was
        /// handled.
        /// </summary>
        public class ReadEventData
        {
            public TagData TagData;

            internal ReadEventData(TagData tagData)
            {
                TagData = tagData;
            }
        }
        #endregion Class_ReadEventData

        #region Class_StatusEventArgs
        /// <summary>
        /// Argument passed to StatusNotify handlers.
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            private StatusEventData m_StatusEventData;

            internal StatusEventArgs(StatusEventData statusEventData)
            {
                m_StatusEventData = statusEventData;
            }

            public StatusEventData StatusEventData
            {
                get
                {
                    return m_StatusEventData;
                }
            }
        }
        #endregion Class_StatusEventArgs

        #region Class_StatusEventData
        /// <summary>
        /// Every per-type data object is created up front, so GetEventData can fill whichever one
        /// the event type needs. Handlers should read only the part matching StatusEventType.
        /// </summary>
        public class StatusEventData
        {
            private STATUS_EVENT_TYPE m_StatusEventType;

            public HandheldTriggerEventData HandheldTriggerEventData;
            public GPIEventData GPIEventData;
            public BufferFullWarningEventData BufferFullWarningEventData;
            public AntennaEventData AntennaEventData;
            public InventoryStartEventData InventoryStartEventData;
            public InventoryStopEventData InventoryStopEventData;
            public AccessStartEventData AccessStartEventData;
            public AccessStopEventData AccessStopEventData;
            public DisconnectionEventData DisconnectionEventData;
            public ReaderExceptionEventData ReaderExceptionEventData;
            public NXPEASAlarmEventData NXPEASAlarmEventData;

            /// <summary>
            /// With every member non-null, a handler can read any part without a null check; parts
            /// that do not match the event type keep their defaults.
            /// </summary>
            internal StatusEventData()
            {
                //Initialise default objects
                HandheldTriggerEventData = new HandheldTriggerEventData();
                GPIEventData = new GPIEventData();
                BufferFullWarningEventData = new BufferFullWarningEventData();
                AntennaEventData = new AntennaEventData();
                InventoryStartEventData = new InventoryStartEventData();
                InventoryStopEventData = new InventoryStopEventData();
                AccessStartEventData = new AccessStartEventData();
                AccessStopEventData = new AccessStopEventData();
                DisconnectionEventData = new DisconnectionEventData();
                NXPEASAlarmEventData = new NXPEASAlarmEventData();
                ReaderExceptionEventData = new ReaderExceptionEventData();
            }

            /// <summary>
            /// Set by the read thread right after construction, before any data is fetched.
            /// </summary>
            public STATUS_EVENT_TYPE StatusEventType
            {
                get
                {
                    return m_StatusEventType;
                }
                set
                {
                    m_StatusEventType = value;
                }
            }
        }
        #endregion Class_StatusEventData

        #region Class_GPIEventData
        /// <summary>
        /// Holds a port number and state set through SetGPIEventData. Until then they read as 0 and
        /// false.
        /// </summary>
        public class GPIEventData
        {
            private ushort m_GPIPort;
            private bool m_bGPIEvent;

            internal GPIEventData()
            {
            }

            internal void SetGPIEventData(ushort gpiPort, bool gpiEvent)
            {
                m_GPIPort = gpiPort;
                m_bGPIEvent = gpiEvent;
            }

            public ushort PortNumber
            {
                get
                {
                    return m_GPIPort;
                }
            }

            /// Port has been activated (pin pulled to low).
            public bool GPIEvent
            {
                get
                {
                    return m_bGPIEvent;
                }
            }
        }
        #endregion Class_GPIEventData

        #region Class_HandheldTriggerEventData
        /// <summary>
        /// Trigger state set through SetHandheldTriggerEventData. It reads the enum's default until
        /// then.
        /// </summary>
        public class HandheldTriggerEventData
        {
            private HANDHELD_TRIGGER_EVENT_TYPE m_eHandheldEvent;

            internal HandheldTriggerEventData()
            {
            }

            internal void SetHandheldTriggerEventData(HANDHELD_TRIGGER_EVENT_TYPE handheldEvent)
            {
                m_eHandheldEvent = handheldEvent;
            }

            public HANDHELD_TRIGGER_EVENT_TYPE HandheldTriggerEvent
            {
                get
                {
                    return m_eHandheldEvent;
                }
            }
        }
        #endregion Class_HandheldTriggerEventData

        #region Class_BufferFullWarningEventData
        /// <summary>
        /// Carries no data; only the event type matters.
        /// </summary>
        public class BufferFullWarningEventData
        {
            internal BufferFullWarningEventData()
            {
            }
        }
        #endregion Class_BufferFullWarningEventData

        #region Class_AntennaEventData
        /// <summary>
        /// Antenna ID and event kind set through SetAntennaEventData.
        /// </summary>
        public class AntennaEventData
        {
            private ushort m_AntennaID;
            private ANTENNA_EVENT_TYPE m_AntennaEvent;

            internal AntennaEventData()
            {
            }

            internal void SetAntennaEventData(ushort antennaID, ANTENNA_EVENT_TYPE antennaEvent)
            {
                m_AntennaID = antennaID;
                m_AntennaEvent = antennaEvent;
            }

            /// If this is an antenna event, this is the ID of the antenna that activated the event.
            public ushort AntennaID
            {
                get
                {
                    return m_AntennaID;
                }
            }

            /// If this is an antenna event, this is how this event was triggered (attached or disconnected).
            public ANTENNA_EVENT_TYPE AntennaEvent
            {
                get
                {
                    return m_AntennaEvent;
                }
            }
        }
        #endregion Class_AntennaEventData

        #region Class_InventoryStartEventData
        /// <summary>
        /// Inventory and access start/stop classes carry no data.
        /// </summary>
        public class InventoryStartEventData
        {
            internal InventoryStartEventData()
            {
            }
        }
        #endregion Class_InventoryStartEventData

        #region Class_InventoryStopEventData
        public class InventoryStopEventData
        {
            internal InventoryStopEventData()
            {
            }
        }
        #endregion Class_InventoryStopEventData

        #region Class_AccessStartEventData
        public class AccessStartEventData
        {
            internal AccessStartEventData()
            {
            }
        }
        #endregion Class_AccessStartEventData

        #region Class_AccessStopEventData
        public class AccessStopEventData
        {
            internal AccessStopEventData()
            {
            }
        }
        #endregion Class_AccessStopEventData

        #region Class_ReaderExceptionEventData
        /// <summary>
        /// Both getters read from the stored READER_EXCEPTION_EVENT_DATA, and
        /// SetReaderExceptionEventData fills it field by field.
        /// </summary>
        public class ReaderExceptionEventData
        {
            private READER_EXCEPTION_EVENT_DATA m_ReaderExceptionEventData;

            internal ReaderExceptionEventData()
            {
            }

            public string ReaderExceptionEventInfo
            {
                get
                {
                    return m_ReaderExceptionEventData.exceptionInfo;
                }
            }

            public READER_EXCEPTION_EVENT_TYPE ReaderExceptionEventType
            {
                get
                {
                    return m_ReaderExceptionEventData.exceptionType;
                }
            }

            internal void SetReaderExceptionEventData(READER_EXCEPTION_EVENT_DATA readerExceptionEventData)
            {
                m_ReaderExceptionEventData.exceptionType = readerExceptionEventData.exceptionType;
                m_ReaderExceptionEventData.exceptionInfo = readerExceptionEventData.exceptionInfo;
            }
        }
        #endregion Class_ReaderExceptionEventData

        #region Class_DisconnectionEventData
        /// <summary>
        /// Its connection outcome is what the read thread maps to RfidConnectionState.
        /// </summary>
        public class DisconnectionEventData
        {
            private DISCONNECTION_EVENT_DATA m_DisconnectionEvent;

            internal DisconnectionEventData()
            {
            }

            public DISCONNECTION_EVENT_TYPE DisconnectEventInfo
            {
                get
                {
                    return m_DisconnectionEvent.eventInfo;
                }
            }

            internal void SetDisconnectionEventData(DISCONNECTION_EVENT_TYPE disconnectEventInfo)
            {
                m_DisconnectionEvent.eventInfo = disconnectEventInfo;
            }
        }
        #endregion Class_DisconnectionEventData

        #region Class_NXPEASAlarmEventData
        /// <summary>
        /// Alarm code and antenna ID set through setEASAlarmData.
        /// </summary>
        public class NXPEASAlarmEventData
        {
            private ulong m_EASAlarmCode;
            private ushort m_antennaID;

            internal NXPEASAlarmEventData()
            {
            }

            internal void setEASAlarmData(ulong AlarmCode, ushort AntennaID)
            {
                m_EASAlarmCode = AlarmCode;
                m_antennaID = AntennaID;
            }

            /// If this is an EAS Alarm event, this is the reason of the EAS Alarm Event.
            public ulong AlarmCode
            {
                get
                {
                    return m_EASAlarmCode;
                }
            }

            /// This is the ID of the antenna in which EAS alarm event has occured.
            public ushort AntennaID
            {
                get
                {
                    return m_antennaID;
                }
            }
        }
        #endregion Class_NXPEASAlarmEventData

        #region Class_EventInfo
        /// <summary>
        /// One registration entry per event type, except tag read, which gets a new entry on each
        /// registration. Its native handle is also its key in m_RegisteredEvents.
        /// m_bNotifyDotNetDll marks an entry for native registration, and m_bNotifyDotNetApp
        /// decides whether a disconnection reaches the application.
        /// </summary>
        internal class EventInfo
        {
            internal nint m_hEventHandle;
            internal RFID_EVENT_TYPE m_eEventType;

            //RegisterNotification is called
            internal bool m_bIsRegistered;

            //Customer have Subscribed to listen for the Notification
            internal bool m_bNotifyDotNetApp;

            //DLL have Subscribed to listen for the Notification
            internal bool m_bNotifyDotNetDll;

            /// <summary>
            /// Closes the handle only if UnRegisterEvent has not already closed and zeroed it.
            /// </summary>
            ~EventInfo()
            {
                if (m_hEventHandle != IntPtr.Zero)
                {
                    CAPIAccess.CloseHandle(m_hEventHandle);
                    m_hEventHandle = IntPtr.Zero;
                }
                m_bIsRegistered = false;
                m_bNotifyDotNetApp = false;
                m_bNotifyDotNetDll = false;
            }

            /// <summary>
            /// Creates a manual-reset, unsignalled native event. The monitor thread resets it after
            /// each signal.
            /// </summary>
            internal EventInfo()
            {
                m_hEventHandle = CAPIAccess.CreateEvent(IntPtr.Zero, 1, 0, null);
                m_bIsRegistered = false;
                m_bNotifyDotNetApp = false;
                m_bNotifyDotNetDll = false;
            }
        }
        #endregion Class_EventInfo

        #region Enum_STATUS_EVENT_TYPE
        /// <summary>
        /// Tells a StatusNotify handler which part of StatusEventData holds its data.
        /// </summary>
        public enum STATUS_EVENT_TYPE : int
        {
            GPI_EVENT = 0,
            BUFFER_FULL_WARNING_EVENT = 1,
            ANTENNA_EVENT = 2,
            INVENTORY_START_EVENT = 3,
            INVENTORY_STOP_EVENT = 4,
            ACCESS_START_EVENT = 5,
            ACCESS_STOP_EVENT = 6,
            DISCONNECTION_EVENT = 7,
            BUFFER_FULL_EVENT = 8,
            NXP_EAS_ALARM_EVENT = 9,
            READER_EXCEPTION_EVENT = 10,
            HANDHELD_TRIGGER_EVENT = 11,
            SLED_CONNECTED_EVENT = 12,
            SLED_DISCONNECTED_EVENT = 13
        }
        #endregion Enum_STATUS_EVENT_TYPE

        #region Delegate_ReadNotifyHandler
        /// <summary>
        /// The sender is the Events instance that raised the read.
        /// </summary>
        public delegate void ReadNotifyHandler(object sender, Events.ReadEventArgs e);
        #endregion Delegate_ReadNotifyHandler

        #region Delegate_StatusNotifyHandler
        /// <summary>
        /// The sender is the Events instance; the handler runs on the read thread.
        /// </summary>
        public delegate void StatusNotifyHandler(object sender, Events.StatusEventArgs e);
        #endregion Delegate_StatusNotifyHandler
    }
}
