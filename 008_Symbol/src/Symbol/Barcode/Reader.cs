namespace Symbol.Barcode
{
	using Generic = Symbol.Generic;
	using System;
	using PropertyName = Symbol.Attributes.PropertyNameAttribute;
	using PropertyClass = Symbol.Attributes.PropertyClassAttribute;
	using HelpText = Symbol.Attributes.HelpTextAttribute;
	using System.Windows.Forms;
	using System.Collections;

	/// <summary>
	/// Provides a complete access to the Barcode Reader facilities and functionalities to work on both Windows
	/// Mobile and Windows CE platforms.
	/// </summary>
	[Symbol.Attributes.FriendlyName("Barcode Reader")]
	public class Reader : API, IDisposable
	{
		// MEMBERS
		internal IntPtr m_hReader = new IntPtr(0);
        internal ArrayList m_PendingReads = new ArrayList();
        internal Control m_EventInvokeControl = null;
		internal bool m_bSimulating = false;
		internal bool m_bEnabled = false;
		internal bool m_bReading = false;					
		internal PInvokes m_clsPInvokes = null;
		internal Info m_clsInfo = null;
		internal Version m_clsVersion = null;
		internal DecoderAPI m_clsDecoders = null;
		internal ScanParamsAPI m_clsParameters = null;
		internal UPCEANParamsAPI m_clsUPCEANParams = null;
		internal RSMAPI m_clsRSM = null;
		internal Actions m_clsActions = null;
		internal ArrayList m_EventQ = null;		
		internal string m_sDeviceName = null;
		internal ReaderParams m_clsReaderParameters = null;					
		internal EventHandler m_eRead = null;
		internal EventHandler m_eStatus = null;
        bool m_bDisposed = false;
		internal Generic.ReaderData m_clsReaderData = null;
		internal bool StatusNotificationInitialized = false;
		internal InterfaceParams m_clsInterfaceParameters = null;

		/// <summary>
		/// Creates a Reader object with the default session id.
		/// </summary>
		public Reader()
		{
			// Opens the first entry of Device.AvailableDevices.
			InitReader(Device.AvailableDevices[0].Text);
		}

		/// <summary>
		/// Creates a Reader object with user supplied session id.
		/// </summary>
        /// <param name="sReaderName">Name of the session to be created</param>
        public Reader(string sReaderName)
		{
			InitReader(sReaderName);
		}

        /// <summary>
		/// Creates a Reader object with the Device supplied.
		/// </summary>
        public Reader(Symbol.Generic.Device d)
        {
            InitReader(d.Text);
        }

		/// <summary>
		/// Releases the session and all resources assigned to the Reader object.
		/// </summary>
		~Reader()
		{
            Dispose(false);

        }

        /// <summary>
        /// Cleanup all the resource allocated to the Reader object.
        /// </summary>
        public void Dispose()
        {
            // After the first call SuppressFinalize stops the finalizer, so Dispose(false) never
            // runs on an object that was disposed explicitly.
            if (m_bDisposed == false)
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Runs from both Dispose() and the finalizer. Managed cleanup (queue, handlers, invoke
        /// control) happens only when disposing is true, but Actions is disposed and the native
        /// handle closed on both paths. Any exception is swallowed and the object is still marked
        /// disposed, so cleanup can be partial.
        /// </summary>
        private void Dispose(bool disposing)
        {
            
            try
            {
                if (disposing)
                {
                    // The queue is cleared under the same lock the Get*Object readers use, so a
                    // concurrent reader sees either the old items or an empty queue.
                    if (m_EventQ != null)
                    {
                        lock (m_EventQ)
                        {
                            m_EventQ.Clear();
                        }
                    }
                    Actions.StopEventFiringThread();

                    // Handlers are unhooked and the invoke control is disposed only once the
                    // event-firing thread reports it has finished; otherwise they stay attached so
                    // no handler is removed while it may still be firing.
                    if (Actions.m_bEventFiringDoneSignalled )
                    {
                        if (m_eRead != null)
                        {
                            foreach (Delegate del in m_eRead.GetInvocationList())
                            {
                                EventHandler ReadNotifyHandler = (EventHandler)del;
                                ReadNotify -= ReadNotifyHandler;
                            }
                            m_eRead = null;
                        }
                        if (m_eStatus != null)
                        {
                            foreach (Delegate del in m_eStatus.GetInvocationList())
                            {
                                EventHandler StatusNotifyHandler = (EventHandler)del;
                                StatusNotify -= StatusNotifyHandler;
                            }
                            m_eStatus = null;
                        }
                        if (m_EventInvokeControl != null)
                        {
                            m_EventInvokeControl.Dispose();
                            m_EventInvokeControl = null;
                        }
                    }
                }
                Actions.Dispose();

                // A simulated reader never opened a handle, so there is nothing to close.
                if (!Info.IsSimulating)
                {
                    m_clsPInvokes.Close(ref m_hReader);
                }
                m_clsPInvokes.Dispose();


            }
            catch { }

            m_bDisposed = true;

        }

		/// <summary>
		/// Gets the next reader data in the device's input buffer to process and
		/// removes it from the queue.
		/// </summary>
		/// <returns>
		/// The next reader data in the device's input queue to process.
		/// </returns>
		public ReaderData GetNextReaderData()
		{
		    // A failed cast is turned into null, so null can mean an empty queue, no barcode data
		    // queued, or an item of an unexpected type.
		    try
			{
				return (Symbol.Barcode.ReaderData)GetNextReaderDataObject();
			}
			catch
			{
				return null;
			}		
		}
	

		/// <summary>
		/// Gets the next device status in the device's input buffer to process and
		/// removes it from the queue.
		/// </summary>
		/// <returns>
		/// The next device status in the device's input queue to process.
		/// </returns>	
		public BarcodeStatus GetNextStatus()
		{
			// Like GetNextReaderData, any failure is reported as null.
			try
			{
				return (BarcodeStatus)GetNextStatusObject();
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// Occurs when the next barcode data is available in the device's input queue.
		/// </summary>
		public event EventHandler ReadNotify
		{
			add 
			{
				AddToEventHandler(ref m_eRead, value);
				// The event-firing thread is started on every subscription; unsubscribing does not
				// stop it.
				Actions.StartEventFiringThread();
			}
	
			remove 
			{ 
				RemoveFromEventHandler(ref m_eRead, value);
			}
		}


        /// <summary>
        /// A handler already in the invocation list is not added again, so subscribing the same
        /// delegate twice still yields one call per event.
        /// </summary>
        internal void AddToEventHandler(ref EventHandler ehBase, EventHandler ehAdd)
        {
            if (ehBase == null && ehAdd == null) return;
            if (ehBase == null && ehAdd != null)
            {
                ehBase = ehAdd;
                return;
            }
            if (ehBase != null && ehAdd != null)
            {
                Delegate[] dels = ehBase.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    EventHandler eh = (EventHandler) del;
                    if (ehAdd == eh)
                    {
                        return;
                    }
                }
                ehBase = (EventHandler) System.Delegate.Combine(ehBase, ehAdd);
                return;
            }
            if (ehBase != null && ehAdd == null)
            {
                Delegate[] dels = ehBase.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    EventHandler eh = (EventHandler) del;
                    ehBase = (EventHandler)System.Delegate.Remove(ehBase, eh);
                }
            }
        }
        internal void RemoveFromEventHandler(ref EventHandler ehBase, EventHandler ehRemove)
        {
            if (ehBase == null && ehRemove == null) return;
            if (ehBase == null && ehRemove != null)
            {
                return;
            }
            if (ehBase != null && ehRemove != null)
            {
                Delegate[] dels = ehBase.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    EventHandler eh = (EventHandler) del;
                    // Because AddToEventHandler refuses duplicates, at most one entry matches
                    // here.
                    if (ehRemove == eh)
                    {
                        ehBase = (EventHandler) System.Delegate.Remove(ehBase, del);
                    }
                }
                return;
            }
            // Removing null clears every handler from the list.
            if (ehBase != null && ehRemove == null)
            {
                Delegate[] dels = ehBase.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    EventHandler eh = (EventHandler) del;
                    ehBase = (EventHandler)System.Delegate.Remove(ehBase, eh);
                }
            }
        }
		/// <summary>
		/// Occurs when a next device status information is available in the device's input queue.
		/// </summary>
		public event EventHandler StatusNotify
		{
			add 
			{ 
				AddToEventHandler(ref m_eStatus, value);
                Actions.StartEventFiringThread();
                // Status delivery needs both the firing thread and the status thread.
                Actions.StartStatusThread();
                // Sleep(1) gives up the rest of the time slice so the newly started threads get a
                // chance to run.
                System.Threading.Thread.Sleep(1);
			}
	
			remove 
			{
                RemoveFromEventHandler(ref m_eStatus, value);
                System.Threading.Thread.Sleep(1);
            }
		}

		/// <summary>
		/// Allows actions (like read, cancel) to be performed on Reader class.
		/// </summary>
		public Actions Actions
		{
			get
			{
				return m_clsActions;
			}
		}

		/// <summary>
		/// Allows viewing of intrinsic properties of Reader class.
		/// </summary>
		public Info Info
		{
			get
			{
				return m_clsInfo;
			}
		}

		/// <summary>
		/// Allows viewing of various version numbers.
		/// </summary>
		public Version Version
		{
			get
			{
				return m_clsVersion;
			}
		}

		/// <summary>
		/// Provides minimum device information on the Reader.
		/// </summary>
		public override string Text
		{
			get
			{
				return ToString();
			}
		}

		/// <summary>
		/// Returns a string containing minimum device information about the scanner.
		/// </summary>
		/// <returns>
		/// A string containing minimum device information.
		/// </returns>
		public override string ToString()
		{
			// Returns an empty string rather than null when no device name is set.
			if (m_sDeviceName != null)
			{
				return m_sDeviceName;
			}
			return "";
		}

		/// <summary>
		/// Allows all decoder parameters to be viewed and modified for the Reader.
		/// </summary>
		[PropertyClass(typeof(DecoderAPI), "Decoders"), PropertyName("Code Types")]
		public DecoderAPI Decoders
		{
			get
			{
				return m_clsDecoders;
			}
		}

		/// <summary>
		/// Allows the scan parameters to be viewed and modified for the Reader.
		/// </summary>
		[PropertyName("Scan Parameters"), PropertyClass(typeof(ScanParamsAPI), "Parameters")]
		public ScanParamsAPI Parameters
		{
			get
			{
				return m_clsParameters;
			}
		}
		
		/// <summary>
		/// Allows the Reader parameters to be viewed and modified for the Reader.
		///</summary>
		[PropertyClass(typeof(ReaderParams), "ReaderParameters"), PropertyName("Reader Parameters")]
		public ReaderParams ReaderParameters
		{
			get
			{
				return m_clsReaderParameters;
			}
		}

		/// <summary>
		/// Allows the UPC/EAN general parameters to be viewed and modified for the Reader.
		/// </summary>
		[PropertyName("UPC/EAN General")]
		[PropertyClass(typeof(UPCEANParamsAPI), "UPCEAN")]
		[HelpText("Allows the UPC/EAN general parameters to be viewed and modified for the Reader.")]
		public UPCEANParamsAPI UPCEAN
		{
			get
			{
				return m_clsUPCEANParams;
			}
		}


		/// <summary>
		/// Allows RSM parameters to be viewed and modified for the Reader.
		/// </summary>
		[PropertyClass(typeof(RSMAPI), "RSM"), PropertyName("RSM")]
		[HelpText("Allows the RSM (Remote Scanner Management) attributes of the scanner device to be viewed and modified for the Reader. The Reader must be enabled before accessing RSM attributes")]
		public RSMAPI RSM
		{
			get
			{
				return m_clsRSM;
			}
		}

		/// <summary>
		/// Allows Interface parameters to be viewed and modified for the Reader.
		/// </summary>
		[PropertyName("Interface Parameters"), PropertyClass(typeof(InterfaceParams), "InterfaceParameters")]
		public InterfaceParams InterfaceParameters
		{
			get
			{
				// Created on first access rather than in InitReader.
				if (m_clsInterfaceParameters == null)
				{
					m_clsInterfaceParameters = new InterfaceParams(this);
				}
				return m_clsInterfaceParameters;
			}
		}

        #region Save/Restore
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            ArrayList sL = null;
            // Returns null unless sub-classes are included. The order is decoders, scan
            // parameters, UPC/EAN, and Restore reads the entries back by these same indexes, so
            // both must change together.
            if (bRecurseIntoSubClasses)
            {
                sL = new ArrayList();
                sL.Add(m_clsDecoders.Changes.SaveEx(bRecurseIntoSubClasses));
                sL.Add(m_clsParameters.Changes.SaveEx(bRecurseIntoSubClasses));
                sL.Add(m_clsUPCEANParams.Changes.SaveEx(bRecurseIntoSubClasses));
            }
            return sL;
        }
        protected override void Restore(object SaveInfo)
        {
            if (SaveInfo != null)
            {
                try
                {
                    ArrayList sL = (ArrayList)SaveInfo;
                    // A list that does not hold exactly three entries is ignored. Null entries are
                    // skipped, and an exception partway through leaves the earlier entries already
                    // restored.
                    if (sL.Count ==3)
                    {
                        if (sL[0] != null)
                        {
                            m_clsDecoders.Changes.Restore(sL[0]);
                        }
                        if (sL[1] != null)
                        {
                            m_clsParameters.Changes.Restore(sL[1]);
                        }
                        if (sL[2] != null)
                        {
                            m_clsUPCEANParams.Changes.Restore(sL[2]);
                        }
                    }
                }
                catch
                {
                    //Do Nothing
                }
            }
        }
        #endregion Save/Restore

        internal object GetNextReaderDataObject()
        {
            object objData = null;
            // Returns null when there is no queue, the queue is empty, or no item of this type is
            // queued.
            if (m_EventQ != null)
            {               
                lock (m_EventQ)
                {
                    if (m_EventQ.Count > 0)
                    {
                        // Takes the first READER_DATA item and skips status items ahead of it. The
                        // loop must break right after Remove, because changing the ArrayList
                        // invalidates the enumerator.
                        foreach (Actions.EventQueueItem temp in m_EventQ)
                        {
                            if (temp.objDataType == Actions.EventQueueItemType.READER_DATA)
                            {
                                objData = temp.objData;
                                m_EventQ.Remove(temp);
                                break;
                            }
                        }
                    }
                }
            }
            return objData;
        }

        internal object GetNextStatusObject()
        {
            object objData = null;
            if (m_EventQ != null)
            {				
					lock (m_EventQ)
                    {
                        if (m_EventQ.Count > 0)
                        {
                            // Same pattern as GetNextReaderDataObject: first STATUS_DATA item wins
                            // and the break after Remove keeps the enumerator from running on a
                            // modified list.
                            foreach (Actions.EventQueueItem temp in m_EventQ)
                            {
                                if (temp.objDataType == Actions.EventQueueItemType.STATUS_DATA)
                                {
                                    objData = temp.objData;
                                    m_EventQ.Remove(temp);
                                    break;
                                }
                            }
                        }
                    }								
            }
            return objData;
        }

		private void InitReader(string sDeviceName)
		{
			m_sDeviceName = sDeviceName;
			// Actions and Info are created before the device is opened, so they exist even when
			// Open fails or the reader is simulated.
			m_clsActions = new Actions(this);
			m_clsInfo = new Info(this);
			m_clsPInvokes = new PInvokes();			
						
			// The simulate name skips Open, so m_hReader stays zero.
			if (m_sDeviceName == Generic.Device.SIMULATE)
			{
				m_bSimulating = true;
			}
			else
			{
				m_clsPInvokes.Open(sDeviceName, ref m_hReader);
			}
		}
		
	}
}
