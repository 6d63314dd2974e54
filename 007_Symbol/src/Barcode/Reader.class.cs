namespace Symbol.Barcode
{

	/// <summary>Reads a barcode reader
	/// </summary>
	public class Reader : API, System.IDisposable
	{
		internal System.IntPtr m_hReader = new System.IntPtr(0);
		internal System.Windows.Forms.Control m_EventInvokeControl;  // Placeholder so that fired events are dispatched to a control's dispatcher thread/message pump.
		internal bool m_bSimulating;					// Whether or not the object is simulating
		internal bool m_bEnabled;						// Whether or not the reader is enabled

		internal bool m_bReading;						// Reader.Start() is outstanding
		internal System.Collections.ArrayList m_PendingReads = new System.Collections.ArrayList();

		internal PInvokes m_clsPInvokes;				// Reference to the PInvokes class
		internal Info m_clsInfo;						// Reference to the Info class
		internal Version m_clsVersion;					// Reference to the Version class
		internal DecoderAPI m_clsDecoders;				// Reference to the Decoders class
		internal ScanParamsAPI m_clsParameters;			// Reference to the Parameters class
		internal UPCEANParamsAPI m_clsUPCEANParams;		// Reference to the UPCEAN General Parameters class
		internal RSMAPI m_clsRSM;						// Reference to the RSM class
		internal Actions m_clsActions;					// Reference to the Actions class
		internal InterfaceParams m_clsInterfaceParameters;		// Reference to the interface parameters class

		//Note value can be null, but it is accessed from another thread
		internal System.Collections.ArrayList m_EventQ;	// Queue of events for RDT (and other 3rd party?) applications.

		internal string m_sDeviceName;
		internal ReaderParams m_clsReaderParameters;	// Reference to the ReaderParameters class
		internal System.EventHandler m_eRead;			// keep track of attached delegates for reader read event notification
		internal System.EventHandler m_eStatus;			// keep track of attached delegates for reader status event notification
		private bool m_bDisposed;						// dispose status
		internal Symbol.Generic.ReaderData m_clsReaderData; // readerdata item
		internal bool StatusNotificationInitialized;


		/// <summary>Reader class contructor
		/// </summary>
		public Reader()
		{
			// This throws when no devices are available, because element zero is read without a
			// check.
			InitReader(Symbol.Barcode.Device.AvailableDevices[0].Text);
		}

		public Reader(string sReaderName)
		{
			InitReader(sReaderName);
		}

		/// <summary>Reader class contructor</summary>
		/// <param name="d">Generic device
		/// </param>
		public Reader(Symbol.Generic.Device d) 
		{
			InitReader(d.Text);
		}


		/// <summary> Clean up resources</summary>
		~Reader()
		{
			Dispose(false);
		}

		/// <summary>Preforms application-defined tasks associated with freeing, releasing, or resetting </summary>
		public void Dispose()
		{
			// The guard makes repeated Dispose calls harmless and keeps the handle from being
			// closed twice.
			if (! m_bDisposed) 
			{
				Dispose(true);

				// Take this object off the finalization queue and prevent finalization code for the object from executing a second time
				System.GC.SuppressFinalize(this);
			}
		}


		/// <summary>Cleans up all memory/resources associated with the class</summary>
		/// <remarks>Close this object or handle any exceptions if/when we have to use of the internal variables</remarks>
		private void Dispose(bool disposing)
		{
            try
            {
                if (disposing)
                {                
					//Note some of the variables below can be null, but it is accessed from another thread
					if (m_EventQ != null)
					{
						System.Threading.Monitor.Enter(m_EventQ);
						try
						{
							m_EventQ.Clear();	// Remove any events in the event queue
						}
						finally
						{
							System.Threading.Monitor.Exit(m_EventQ);
						}
					}
					// The firing thread is stopped before handlers are detached and the control
					// disposed, so no event gets dispatched to a disposed control.
					m_clsActions.StopEventFiringThread();  // Stop event firing thread
					// Delegates and the invoke control are left in place if the firing thread did
					// not signal that it finished, because that thread may still be calling them
					// or marshalling through the control.
					if (m_clsActions.m_bEventFiringDoneSignalled)  // Only clear delegates if event firing thread finished
					{
						if (m_eRead != null)
						{
							foreach(System.Delegate d in m_eRead.GetInvocationList())
							{
								System.EventHandler eh = (System.EventHandler) d;
								this.ReadNotify -= eh;
							}
							m_eRead = null;
						}
						if (m_eStatus != null)
						{
							foreach(System.Delegate d in m_eStatus.GetInvocationList())
							{
								System.EventHandler eh = (System.EventHandler) d;
								this.StatusNotify -= eh;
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

                // This cleanup runs on the finalizer path as well; only the managed event state
                // above is skipped when disposing is false.
                m_clsActions.Dispose();					// Dispose the Actions class

                // Don't close the device if we are only simulating opening to read ini files on the windows build
                if (!m_clsInfo.IsSimulating)
                {
                    // Close the device     
                    m_clsPInvokes.Close(ref m_hReader);
                }
                m_clsPInvokes.Dispose();					// Dispose the PInvokes class
            
            }
            catch{}

			// It is set even after a failure, so a second Dispose call does nothing.
			m_bDisposed = true;
		}


		/// <summary>
		/// This method will retreive the next available barcode information read from the Reader in a blocking manner.
		/// </summary>
		/// <returns>the next available barcode, or null if regular scanning has been cancelled.</returns>
		public Symbol.Barcode.ReaderData GetNextReaderData()
		{
			// A failed cast or any other error comes back as null, the same result as an empty
			// queue.
			try { return (ReaderData)GetNextReaderDataObject(); } 
			catch { return null; }
		}


		/// <summary>
		/// This method will retrieve the next available status notification occurring on the Reader.
		/// </summary>
		/// <returns>the next available status notification, or null if no more notifications exist at this time.</returns>
		public Symbol.Barcode.BarcodeStatus GetNextStatus()
		{
			try { return (BarcodeStatus)GetNextStatusObject(); } 
			catch { return null; }
		}

		public event System.EventHandler ReadNotify
		{
			add
			{
				AddToEventHandler(ref m_eRead, value);
				// Subscribing also starts the firing thread, so reads are delivered only once at
				// least one handler exists.
				m_clsActions.StartEventFiringThread();
			}
			remove
			{
				RemoveFromEventHandler(ref m_eRead, value);
			}
		}


		internal void AddToEventHandler(ref System.EventHandler ehBase, System.EventHandler ehAdd)
		{
			// If both are null, then we do nothing at all
			if (ehBase == null && ehAdd == null)
				return;

			// If the base is null, but the add delegate is not null, then we set the base to the add
			if (ehBase == null && ehAdd != null)
			{
				ehBase = ehAdd;
				return;
			}

			// If both are not null then we iterate through to the ehBase prior to adding so that we don't add the same event more than once (prevents duplicate methods from being called for a given event)
			if (ehBase != null && ehAdd != null)
			{
				// A handler that is already attached is not added again, so a second subscription
				// by the same method still produces only one call per event.
				System.Delegate[] Delegates = ehBase.GetInvocationList();  // Get the list of all methods attached to ehBase and iterate through each
				foreach (System.Delegate dgt in Delegates)
				{
					System.EventHandler eh = (System.EventHandler) dgt;  // Get the next delegate from the list
					// If delegate is same as one being added, do nothing
					if (ehAdd == eh)
						return;
				}
				// If entire list is searched and no add method match is found, then do the add
				ehBase = (System.EventHandler) System.Delegate.Combine(ehBase, ehAdd);
				return;
			}

			// If the base is not null but the add is null then we are requested to remove everything that's in the base
			if (ehBase != null && ehAdd == null)
			{
				System.Delegate[] Delegates = ehBase.GetInvocationList();  // Get the list of all methods attached to ehBase and iterate through each
				foreach (System.Delegate dgt in Delegates)
				{
					System.EventHandler eh = (System.EventHandler) dgt;  // Get the next delegate from the list
					ehBase = (System.EventHandler) System.Delegate.Remove(ehBase, eh);
				}
			}
		}


		internal void RemoveFromEventHandler(ref System.EventHandler ehBase, System.EventHandler ehRemove)
		{
			// If both are null, then we do nothing
			if (ehBase == null && ehRemove == null)
				return;

			if (ehBase == null && ehRemove != null)			// If nothing to remove, then do nothing
				return;

			if (ehBase != null && ehRemove != null)			// If our base is not null and the delegate to remove is not null we need to search for it
			{
				System.Delegate[] Delegates = ehBase.GetInvocationList();  // Get the list of all methods attached to ehBase and iterate through each
				foreach (System.Delegate dgt in Delegates)
				{
					System.EventHandler eh = (System.EventHandler) dgt;  // Get the next delegate from the list
					// If delegate is same as one being removed then remove it
					if (ehRemove == eh)
					{
						ehBase = (System.EventHandler) System.Delegate.Remove(ehBase, eh);
					}
				}
				return;
			}

			// If the base delegate is not null and the remove delegate was passed in as null then we remove everything in the base
			if (ehBase != null && ehRemove == null)
			{
				System.Delegate[] Delegates = ehBase.GetInvocationList();  // Get the list of all methods attached to ehBase and iterate through each
				foreach (System.Delegate dgt in Delegates)
				{
					System.EventHandler eh = (System.EventHandler) dgt;  // Get the next delegate from the list
					ehBase = (System.EventHandler) System.Delegate.Remove(ehBase, eh);
				}
			}
		}

		public event System.EventHandler StatusNotify
		{
			add
			{
				AddToEventHandler(ref m_eStatus, value);
				m_clsActions.StartEventFiringThread();
				m_clsActions.StartStatusThread();
				// The one-millisecond sleep yields so that the status thread can run before the
				// caller issues a status.
				System.Threading.Thread.Sleep(1);  // This will allow the status thread to wake up in case it is sleeping before someone issues a status before task swtiching is performed
			}

			remove
			{
				RemoveFromEventHandler(ref m_eStatus, value);
				System.Threading.Thread.Sleep(1);  // This will allow the status thread to wake up in case it is sleeping before someone issues a status before task swtiching is performed
			}
		}


		#region Properties
		/// <summary>parent class for actions
		/// </summary>
		public Actions Actions
		{
			get { return m_clsActions; }
		}

		/// <summary>readonly characteristics of the Reader
		/// </summary>
		public Info Info
		{
			get { return m_clsInfo; }
		}

		/// <summary>readonly version numbers of the libraries in use
		/// </summary>
		public Version Version
		{
			get { return m_clsVersion; }
		}

		/// <summary>human-readable representation of this class instance</summary>
		public override string Text
		{
			get { return ToString(); }
		}

		/// <summary>human-readable representation of this class instance</summary>
		public override string ToString()
		{
			return m_sDeviceName == null? "" : m_sDeviceName;
		}


		#endregion

		#region Sub-Classes

		/// <summary>active decoders in the Reader
		/// </summary>
		[Symbol.Attributes.PropertyClass(typeof(DecoderAPI), "Decoders")]
		[Symbol.Attributes.PropertyName("Code Types")]
		public DecoderAPI Decoders
		{
			get { return m_clsDecoders; }
		}

		/// <summary>parameters used while scanning</summary>
		[Symbol.Attributes.PropertyClass(typeof(ScanParamsAPI), "Parameters")]
		[Symbol.Attributes.PropertyName("Scan Parameters")]
		public ScanParamsAPI Parameters
		{
			get { return m_clsParameters; }
		}

		/// <summary>Collection Of BarcodeReader Parameters
		/// </summary>
		[Symbol.Attributes.PropertyClass(typeof(ReaderParams), "ReaderParameters")]
		[Symbol.Attributes.PropertyName("Reader Parameters")]
		public ReaderParams ReaderParameters
		{
			get { return m_clsReaderParameters; }
		}
	

		[Symbol.Attributes.PropertyClass(typeof(UPCEANParamsAPI), "UPCEAN")]
        [Symbol.Attributes.HelpText("Allows the UPC/EAN general parameters to be viewed and modified for the Reader.")]
        [Symbol.Attributes.PropertyName("UPC/EAN General")]
		public UPCEANParamsAPI UPCEAN
		{
			get { return m_clsUPCEANParams; }
		}

		/// <summary>
		/// Collection Of RSM Parameters
		/// </summary>
		[Symbol.Attributes.PropertyClass(typeof(RSMAPI), "RSM")]
		[Symbol.Attributes.PropertyName("RSM")]
		[Symbol.Attributes.HelpText("Allows the RSM (Remote Scanner Management) attributes of the scanner device to be viewed and modified for the Reader. The Reader must be enabled before accessing RSM attributes")]
		public RSMAPI RSM
		{
			get { return m_clsRSM; }
		}

		[Symbol.Attributes.PropertyClass(typeof(InterfaceParams), "InterfaceParameters")]
		[Symbol.Attributes.PropertyName("Interface Parameters")]
		public InterfaceParams InterfaceParameters
		{
			get
			{
				// The interface parameters object is built on first access, not during InitReader.
				if (m_clsInterfaceParameters == null)
				{
					m_clsInterfaceParameters = new InterfaceParams(this);
				}
				return m_clsInterfaceParameters;
			}
		}

		#endregion

		#region Save and Restore

		/// <summary>Saves all the member variables of this class and any subclasses</summary>
		/// <param name="bRecurseIntoSubClasses">Whether or not to recursively save information about subclasses.</param>
		/// <returns>An object containing all the saved information</returns>
		protected override object Save(bool bRecurseIntoSubClasses)
		{
			System.Collections.ArrayList arrSaveInfo = null;
			if (bRecurseIntoSubClasses == true)
			{
				arrSaveInfo = new System.Collections.ArrayList();
				arrSaveInfo.Add(m_clsDecoders.Changes.SaveEx(bRecurseIntoSubClasses));
				arrSaveInfo.Add(m_clsParameters.Changes.SaveEx(bRecurseIntoSubClasses));
				arrSaveInfo.Add(m_clsUPCEANParams.Changes.SaveEx(bRecurseIntoSubClasses));
			}
			// This is null when recursion is off, and Restore skips a null argument.
			return arrSaveInfo;  // Return whatever was saved locally
		}

		/// <summary>Restores all the member variables of this class and any subclasses</summary>
		/// <param name="SaveInfo">An object containing saved information saved with the Save method.</param>
		protected override void Restore(object SaveInfo)
		{
			if (SaveInfo != null)
			{
				try
				{
					System.Collections.ArrayList m_arrSaveInfo = (System.Collections.ArrayList)SaveInfo;
					// Data of any other shape is ignored silently; the three slots follow the
					// order Save writes them: decoders, scan parameters, UPC/EAN.
					if (m_arrSaveInfo.Count == 3)  // Only restore if the saved information has the expected number of items
					{
						if (m_arrSaveInfo[0] != null)
						{
							m_clsDecoders.Changes.Restore(m_arrSaveInfo[0]);
						}
						if (m_arrSaveInfo[1] != null)
						{
							m_clsParameters.Changes.Restore(m_arrSaveInfo[1]);
						}
						if (m_arrSaveInfo[2] != null)
						{
							m_clsUPCEANParams.Changes.Restore(m_arrSaveInfo[2]);
						}
					}
				}
				catch{}
			}
		}

		#endregion

		internal object GetNextReaderDataObject()
		{
			object objReaderData = null;
			if (m_EventQ != null)
			{
				System.Threading.Monitor.Enter(m_EventQ);
				try
				{
					if (m_EventQ.Count != 0)  // If there is an event to return to the application
					{
						foreach(Actions.EventQueueItem item in m_EventQ)
						{
							if (item.objDataType == Actions.EventQueueItemType.BARCODE_DATA)
							{
								objReaderData = item.objData;
								// Removing inside the foreach is sound only because of the break
								// right after it; going on with the loop would throw, since the
								// enumerator is invalidated.
								m_EventQ.Remove(item);
								break;
							}
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(m_EventQ);
				}
			}
			return objReaderData;
		}

		internal object GetNextStatusObject()
		{
			object objStatusData = null;
			if (m_EventQ != null)
			{
				System.Threading.Monitor.Enter(m_EventQ);
				try
				{
					if (m_EventQ.Count != 0)  // If there is an event to return to the application
					{
						foreach(Actions.EventQueueItem item in m_EventQ)
						{
							if (item.objDataType == Actions.EventQueueItemType.STATUS_DATA)
							{
								objStatusData = item.objData;
								// The break right after this removal is required: continuing to
								// enumerate the changed ArrayList would throw.
								m_EventQ.Remove(item);
								break;
							}
						}
					}
				}

				finally
				{
					System.Threading.Monitor.Exit(m_EventQ);
				}
			}
			return objStatusData;
		}

		private void InitReader(string sDeviceName)
		{			
			m_sDeviceName = sDeviceName;			// Save the device name			
			m_clsActions = new Actions(this);	// Instantiate the Actions class
			m_clsInfo = new Info(this);			// Instantiate the Info class
			m_clsPInvokes  = new PInvokes();	// Instantiate the PInvokes class
			// In simulation no device is opened, so m_hReader stays zero; Dispose skips the close
			// when Info reports simulating.
			if (m_sDeviceName == global::Symbol.Generic.Device.SIMULATE)
			{
				m_bSimulating = true;
			}
			else
			{
				m_clsPInvokes.Open(sDeviceName, ref m_hReader);	// Open the device
			}
		}
	}
}
