using System;
using System.Text;
using System.Timers;
using System.Threading;
using System.Collections;
using System.Resources;
using Symbol.WPAN.Bluetooth.RegAccess;

namespace Symbol.WPAN.Bluetooth
{
    #region PUBLIC CLASSES	
    public class RemoteDevices
    {
        private BTH_QUERY_ATTRIBUTES m_QueryAttributes = BTH_QUERY_ATTRIBUTES.BTP_DEVICE_ALL;
        internal ArrayList m_RemoteDevices = new ArrayList();
        private bool m_bDiscover;
        /// <summary>
        /// A non-empty name makes Refresh synchronous even with handlers attached.
        /// </summary>
        internal string m_SearchDeviceName = "";
        private Bluetooth m_Bluetooth;
        internal QueryClassOfDevice m_CODFilter;
        /// <summary>
        /// Default limits are 16 devices and a timeout of 10, both passed to the stack unchanged.
        /// </summary>
        private uint m_QueryMaxDevices = 16;
        private uint m_QueryTimeout = 10;
        //Event handlers.
        #region EVENT HANDLERS
        /// <summary>
        /// Delegate for the RefreshNotifyEvent event.
        /// </summary>
        public delegate void RefreshNotifyEventHandler(object sender, RefreshNotifyEventArgs eRefreshNotifyEventArg);		
		
        /// <summary>
        /// Return the handler for the RefreshNotifyEvent event.
        /// </summary>
        public event RefreshNotifyEventHandler RefreshNotify
        {
            add
            {	
                AddToEventHandler(ref m_RefreshNotifyHandler, value);
            }
            remove
            {
                RemoveFromEventHandler(ref m_RefreshNotifyHandler, value);                
                // Removing the last handler also asks any running background refresh to stop.
                if(m_nEventHandlersAdded == 0)
                {	
                    m_RefreshNotifyHandler = null;
                    RefreshCancel();
                }
            }
        } 

        private RefreshNotifyEventHandler m_RefreshNotifyHandler;
        /// <summary>
        /// Number of distinct delegates currently combined; only the two helper methods change it.
        /// </summary>
        internal int m_nEventHandlersAdded;
        #endregion

        /// <summary>
        /// Set after the worker starts and cleared by the worker when it ends. It prevents a second
        /// concurrent background refresh and is not locked.
        /// </summary>
        internal bool m_bRefreshThreadRunning = false;
        /// <summary>
        /// Created on the first asynchronous Refresh and reused after that. The worker sets it when
        /// a run ends, and Dispose waits on it.
        /// </summary>
        internal IntPtr m_hCancelWaitEvent = IntPtr.Zero;      
        /// <summary>
        /// Guards every read and write of the stack's m_bCancelRefresh and of
        /// Bluetooth.m_bIsDisposeCancel.
        /// </summary>
        internal readonly object m_AccessCancelFlag;
        internal bool m_bIsAsync = false;     

        internal RemoteDevices(Bluetooth BluetoothClass)
        {
            m_Bluetooth = BluetoothClass;
            m_CODFilter = new QueryClassOfDevice();          
            m_AccessCancelFlag = new object();
        }
        #region PUBLIC PROPERTIES
        /// <summary>
        /// Gets or sets the attributes used when querying for devices.
        /// </summary>
        public BTH_QUERY_ATTRIBUTES QueryAttributes
        {
            get
            {
                return m_QueryAttributes;
            }
            set
            {
                m_QueryAttributes = value;
            }
        }
        /// <summary>
        /// Gets or sets the maximum number of devices that RemoteDevice.Refresh method can return in a single call.
        /// </summary>
        public uint QueryMaxDevices
        {
            get
            {
                return m_QueryMaxDevices;
            }
            set
            {
                m_QueryMaxDevices = value;
            }
        }
        /// <summary>
        /// Gets or sets the maximum amount of time that the RemoteDevice.Refresh method should spend querying.
        /// </summary>
        /// <exception cref="System.Exception">
        /// If timeout value is greater than 255.
        /// </exception>
        public uint QueryTimeout
        {
            get
            {
                return m_QueryTimeout;
            }
            set
            {
                // The accepted range is 0 to 255.
                if ((value < 0 ) || (value > 255))
                {
                    throw new Exception("QueryTimeout : " +  Resources.GetString("ERROR_VALUEOUTOFRANGE"));
                }
                m_QueryTimeout = value;
            }
        }

        /// <summary>
        /// Gets the criteria used to search for devices.
        /// </summary>
        public QueryClassOfDevice QueryClassofDevice
        {
            get
            {
                return m_CODFilter;
            }
        }
        /// <summary>
        /// Gets the number of Bluetooth devices in local area. 
        /// </summary>
        public int Length
        {
            get
            {
                if (m_Bluetooth.IsEnabled == false)
                {
                    m_Bluetooth.Enable();
                }
                // Discovery runs on first use and again after the class filter changes; other
                // reads return the cached list.
                if (m_bDiscover == false || m_CODFilter.m_bIsCODChanged == true)
                {
                    Refresh();
                }
                return m_RemoteDevices.Count;
            }
        }
        /// <summary>
        /// Returns the RemoteDevice at the specified index.
        /// </summary>
        public RemoteDevice this[int index] 
        {
            get 
            {
                if (m_Bluetooth.IsEnabled == false)
                {
                    m_Bluetooth.Enable();
                }
                if (m_bDiscover == false || m_CODFilter.m_bIsCODChanged == true)
                {
                    Refresh();
                }
                return (RemoteDevice)m_RemoteDevices[index];
            }
        }
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// This method searches for Bluetooth devices in local area.
        /// </summary>
        public void Refresh() 
        {
            if (m_Bluetooth.IsEnabled == false)
            {
                m_Bluetooth.Enable();
            }
            // Asynchronous only when a handler is attached and no name search is pending.
            m_bIsAsync = (m_RefreshNotifyHandler != null) ? ((m_SearchDeviceName == "") ? true : false) : false;
            // If one or more event handlers are subscribed to this object then spawn a thread that searches
            // for available devices.

            // Note: Search by Device Name is an inherently Synchronous operation so even if the objest has event handlers
            // registered, return the results synchronously without invoking the EventHandler.
            if (m_bIsAsync == true)
            {
                if (m_hCancelWaitEvent == IntPtr.Zero)
                {
                    m_hCancelWaitEvent = Bluetooth.CreateEvent(IntPtr.Zero, 1, 0, null);
                }
                if (m_bRefreshThreadRunning == false)
                {
                    // Cleared before the thread starts so a cancel left from an earlier run does
                    // not stop this one. If a thread is already running, the call returns without
                    // starting another.
                    m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh = false;
                    Thread oRefreshThread = new Thread(new ThreadStart(RefreshThread));
                    oRefreshThread.Start();
                    m_bRefreshThreadRunning = true;
                }
            }
            else
            {
                // Blocks the caller for the whole discovery and raises no events.
                RefreshDevices();
            }
        }
        /// <summary>
        /// Cancels the Remote Device Search.
        /// </summary>
        public void RefreshCancel() 
        {
            lock(m_AccessCancelFlag)
            {                
                m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh = true;
            }            
        }

        /// <summary>
        /// Adds a custom device to the list of discovered devices.
        /// </summary>
        /// <param name="rd">The remote device that should be added to the local list.</param>
        ///<remarks>
        /// <para>
        /// An application must create a RemoteDevice object and set its properties prior to adding the device
        /// to the local discovery list for proper operation. Note that the UnPair method
        /// can be used with these custom devices. 
        /// </para>
        /// </remarks>
        /// <exception cref="System.Exception">
        /// If the device does not contain a friendly name and address.
        /// </exception>
        public void Add(RemoteDevice rd)
        {
            if (rd.Name == "" && rd.Address == "")
            {
                throw new Exception("Add : " + Resources.GetString("ERROR_ADDREMOTEDEVICE_FAIL"));
            }

            // The address must be six colon-separated hex bytes, such as "00:11:22:33:44:55". The
            // first pair goes to BD_ADDR5 and the last to BD_ADDR0. A malformed address throws
            // from the index or from Byte.Parse, after any matching entry has already been
            // removed.
            if (rd.Address != "")
            {
                // An entry with the same address, compared case-insensitively, is replaced, so at
                // most one entry exists per address. Entries with only a name are never replaced.
                for (int i = 0; i < m_RemoteDevices.Count; i++)
                {
                    if (string.Compare(((RemoteDevice)m_RemoteDevices[i]).Address, rd.Address, true) == 0)
                    {
                        m_RemoteDevices.RemoveAt(i);
                        break;
                    }
                }
                char[] c = new char[1];
                c[0] = ':';
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR0 = Byte.Parse(rd.Address.Split(c)[5],
                                                                System.Globalization.NumberStyles.HexNumber);
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR1 = Byte.Parse(rd.Address.Split(c)[4], 
                                                                System.Globalization.NumberStyles.HexNumber);
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR2 = Byte.Parse(rd.Address.Split(c)[3], 
                                                                System.Globalization.NumberStyles.HexNumber);
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR3 = Byte.Parse(rd.Address.Split(c)[2], 
                                                                System.Globalization.NumberStyles.HexNumber);
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR4 = Byte.Parse(rd.Address.Split(c)[1],
                                                               System.Globalization.NumberStyles.HexNumber);
                rd.m_ConnectionInfo.BD_ADDR.BD_ADDR5 = Byte.Parse(rd.Address.Split(c)[0],
                                                                System.Globalization.NumberStyles.HexNumber);
            }
            // The custom flag keeps the device in the list across refreshes.
            rd.m_IsCustomDevice = true;
            rd.m_Bluetooth = m_Bluetooth;
            m_RemoteDevices.Add(rd);            
        }

        /// <summary>
        /// Deletes the specified remote device from the list of devices.
        /// </summary>
        /// <param name="rd">The remote device that should be removed from the local list.</param>
        public void Delete(RemoteDevice rd)
        {
            // Matches by exact address when rd has one, otherwise by name. Only the first match is
            // removed.
            for (int i = 0; i < m_RemoteDevices.Count; i++)
            {
                if (rd.Address != "")
                {
                    if (((RemoteDevice)m_RemoteDevices[i]).Address == rd.Address)
                    {
                        m_RemoteDevices.Remove(m_RemoteDevices[i]);
                        break;
                    }
                }
                else if (((RemoteDevice)m_RemoteDevices[i]).Name == rd.Name)
                {
                    m_RemoteDevices.Remove(m_RemoteDevices[i]);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Deletes all the RemoteDevice entries in the list.
        /// </summary>
        public void DeleteAll()
        {
            m_RemoteDevices.Clear();
        }

        /// <summary>
        /// Unpairs all the RemoteDevice entries in the list
        /// </summary>
        public void UnPairAll()
        {            
            for (int i = 0; i < m_RemoteDevices.Count; i++)
            {
                ((RemoteDevice)m_RemoteDevices[i]).UnPair();
            }
        }        
        #endregion //PUBLIC METHODS
        #region PRIVATE METHODS
        /// <summary>
        /// In asynchronous mode this runs on a worker thread and calls handlers on that thread.
        /// Events arrive as STARTED, then INPROGRESS for each custom device, then COMPLETED or
        /// CANCELLED.
        /// </summary>
        private void RefreshDevices()
        {            
            RefreshNotifyEventArgs e;
            bool m_bCancelFlag = false;
            ArrayList CustomDeviceList = new ArrayList();
            if (m_bIsAsync == true)
            {
                e = new RefreshNotifyEventArgs(null, RefreshStatus.STARTED, 0, BluetoothResults.SUCCESS);
                RaiseRefreshNotify(e);
                lock(m_AccessCancelFlag)
                {
                    m_bCancelFlag = m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh;
                }                
                // A cancel before discovery ends the run right after STARTED. The list,
                // m_bDiscover and the filter flag keep their previous state.
                if (m_bCancelFlag == true)
                {
                    RaiseRefreshNotify(new RefreshNotifyEventArgs(null, RefreshStatus.CANCELLED, 0, BluetoothResults.SUCCESS));
                    return;
                }
            }
            // Custom devices are set aside with m_bIsDiscovered false, then passed to the stack
            // alongside the fresh list.
            for (int i = 0; i < m_RemoteDevices.Count;i++)
            {
                if (((RemoteDevice)m_RemoteDevices[i]).m_IsCustomDevice == true)
                {
                    ((RemoteDevice)m_RemoteDevices[i]).m_bIsDiscovered = false;
                    CustomDeviceList.Add(m_RemoteDevices[i]);
                }
            }
            // The field is replaced rather than cleared. Readers see only what the stack has added
            // so far until discovery returns.
            m_RemoteDevices = new ArrayList();            
            m_Bluetooth.m_TheBluetoothStack.DiscoverDevices(m_QueryAttributes, m_QueryTimeout, 
                                            m_QueryMaxDevices, m_SearchDeviceName, m_CODFilter, 
                                            ref m_RefreshNotifyHandler, m_AccessCancelFlag, m_Bluetooth, m_RemoteDevices, CustomDeviceList);
            // Set even when discovery was cancelled, so Length and the indexer will not refresh
            // again on their own.
            m_bDiscover = true;
            m_CODFilter.m_bIsCODChanged = false;
            if (m_bIsAsync == true)
            {
                lock(m_AccessCancelFlag)
                {
                    m_bCancelFlag = m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh;
                }
            }
            // Custom devices are appended after the discovered ones, and the count is the list
            // size after each append. For example, 3 discovered and 2 custom devices report counts
            // 4 and 5.
            for (int i = 0; i < CustomDeviceList.Count; i++)
            {
                m_RemoteDevices.Add(CustomDeviceList[i]);
                if ((m_bIsAsync) && !m_bCancelFlag)
                {
                    e = new RefreshNotifyEventArgs((RemoteDevice)m_RemoteDevices[(m_RemoteDevices.Count) - 1], RefreshStatus.INPROGRESS, m_RemoteDevices.Count, BluetoothResults.SUCCESS);
                    RaiseRefreshNotify(e);
                    lock(m_AccessCancelFlag)
                    {
                        m_bCancelFlag = m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh;
                    }
                }
            }
            if (m_bIsAsync == true)
            {
                if (m_bCancelFlag == false)
                {
                    RaiseRefreshNotify(new RefreshNotifyEventArgs(null, RefreshStatus.COMPLETED, m_RemoteDevices.Count, BluetoothResults.SUCCESS));
                }
                else
                {
                    bool isDisposeCancel;
                    lock(m_AccessCancelFlag)
                    {
                        isDisposeCancel = m_Bluetooth.m_bIsDisposeCancel;
                    }
                    // No CANCELLED event is raised when the cancel came from Dispose.
                    if (false == isDisposeCancel)
                    {
                        RaiseRefreshNotify(new RefreshNotifyEventArgs(null, RefreshStatus.CANCELLED, m_RemoteDevices.Count, BluetoothResults.SUCCESS));
                    }                    
                }
                // Cleared at the end of every asynchronous run that reaches discovery.
                lock(m_AccessCancelFlag)
                {
                    m_Bluetooth.m_TheBluetoothStack.m_bCancelRefresh = false;
                }
            }
            // A name search applies to one refresh only.
            m_SearchDeviceName = "";
        }
		
        /// <summary>
        /// Calls the handlers subscribed at this moment. The last handler may be removed while a
        /// refresh runs, so the field is read once and may be null.
        /// </summary>
        private void RaiseRefreshNotify(RefreshNotifyEventArgs e)
        {
            RefreshNotifyEventHandler handler = m_RefreshNotifyHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void RefreshThread()
        {
            RefreshDevices();
            // Lets Dispose know the worker has finished. The running flag is cleared only after
            // the signal.
            if (m_hCancelWaitEvent != IntPtr.Zero)
            {
                Bluetooth.EventModify(m_hCancelWaitEvent, Bluetooth.EventAction.EVENT_SET);
            }
            m_bRefreshThreadRunning = false;
        }
        /// <summary>
        /// 180000 ms, three minutes.
        /// </summary>
        internal const uint MAX_WAIT =  180000;
        #endregion
        //
        // Method to dynamically add or remove handlers to existing event

        private void AddToEventHandler(ref RefreshNotifyEventHandler ehBase, RefreshNotifyEventHandler ehAdd)
        {
            // Return if both pointers are null
            if(ehBase == null && ehAdd == null)
            {
                return;
            }
            // Fast path...
            if(ehBase == null && ehAdd != null)
            {
                ehBase = ehAdd;
                m_nEventHandlersAdded++;
                return;
            }
            // Add other event handler to existing event
            if( ehBase != null && ehAdd != null)
            {
                // A delegate already in the invocation list is ignored, and the count stays the
                // same.
                Delegate[] oDelegateChain = ehBase.GetInvocationList();
                foreach(Delegate d in oDelegateChain)
                {
                    RefreshNotifyEventHandler oDestEventHandler = 
                            (RefreshNotifyEventHandler)d;
                    if(ehAdd == oDestEventHandler)
                    {
                        // already present...
                        return;
                    }
                }
                ehBase = (RefreshNotifyEventHandler)System.Delegate.Combine(ehBase, ehAdd);
                m_nEventHandlersAdded++;
                return;
            }
            // remove all events
            if( ehBase != null && ehAdd == null)
            {
                // Adding null with handlers present removes all of them, decrementing the count
                // once per delegate.
                Delegate[] oDelegateChain = ehBase.GetInvocationList();
                foreach(Delegate d in oDelegateChain)
                {
                    RefreshNotifyEventHandler oDestEventHandler = 
                            (RefreshNotifyEventHandler)d;
                    ehBase = (RefreshNotifyEventHandler)System.Delegate.Remove(ehBase, oDestEventHandler);
                    m_nEventHandlersAdded--;
                }
            }
        }
        //
        // Method to dynamically remove handlers to existing event
        private void RemoveFromEventHandler(ref RefreshNotifyEventHandler ehBase, RefreshNotifyEventHandler ehRemove)
        {
            // Return if both pointers are null..
            if(ehBase == null && ehRemove == null)
            {
                return;
            }
            // if Null try to remove, nothing to remove..return..
            if( ehBase == null && ehRemove != null)
            {
                return;
            }
            // Remove event from existing event
            if( ehBase != null && ehRemove != null)
            {
                // Only entries equal to ehRemove are removed. Add prevents duplicates, so there is
                // at most one.
                Delegate[] oDelegateChain = ehBase.GetInvocationList();
                foreach(Delegate d in oDelegateChain)
                {
                    RefreshNotifyEventHandler oDestEventHandler = 
                            (RefreshNotifyEventHandler)d;
                    if(ehRemove == oDestEventHandler)
                    {
                        ehBase = (RefreshNotifyEventHandler)System.Delegate.Remove(ehBase, oDestEventHandler);
                        m_nEventHandlersAdded--;
                    }
                }
                return;
            }
            // remove all events
            if( ehBase != null && ehRemove == null)
            {
                // Removing null clears all handlers. The event accessor then sees a count of zero
                // and cancels any refresh.
                Delegate[] oDelegateChain = ehBase.GetInvocationList();
                foreach(Delegate d in oDelegateChain)
                {
                    RefreshNotifyEventHandler oDestEventHandler = 
                        (RefreshNotifyEventHandler)d;
                    ehBase = (RefreshNotifyEventHandler)System.Delegate.Remove(ehBase, oDestEventHandler);
                    m_nEventHandlersAdded--;
                }
            }
        }
    }

    /// <summary>
    /// Provides the arguments to the RemoteDevices.RefreshNotifyEvent event.
    /// </summary>
    public class RefreshNotifyEventArgs : EventArgs
    {
        /// <summary>
        /// RemoteDevice is null for STARTED, COMPLETED and CANCELLED. Count is 0 for STARTED and
        /// for an early cancel.
        /// </summary>
        private RemoteDevice m_RemoteDevice;
        private RefreshStatus m_Status;
        private int m_nCount;
        private BluetoothResults m_Result;

        internal RefreshNotifyEventArgs(RemoteDevice remoteDevice, RefreshStatus status, int count, BluetoothResults result)
        {
            m_RemoteDevice = remoteDevice;
            m_Status = status;
            m_nCount = count;
            m_Result = result;
        }
        /// <summary>
        ///  Gets the remote device attribute. 
        /// </summary>
        public RemoteDevice RemoteDevice
        {
            get
            {
                return m_RemoteDevice;
            }
        }
        /// <summary>
        ///  Gets the count of devices under refresh.
        /// </summary>
        public int Count
        {
            get
            {
                return m_nCount;
            }
        }
        /// <summary>
        /// Gets the status of remote device discovery.
        /// </summary>
        public RefreshStatus Status
        {
            get
            {
                return m_Status;
            }
        }
        /// <summary>
        /// Gets the result of remote devices discovery.
        /// </summary>
        public BluetoothResults Result
        {
            get
            {
                return m_Result;
            }
        }
    }
    #endregion
}
