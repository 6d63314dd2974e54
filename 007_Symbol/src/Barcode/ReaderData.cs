/*
 * Holds the outcome of one barcode read and runs that read on a thread-pool thread.
 * StartReadThread attaches the reader, allocates a native scan buffer unless the reader is
 * simulating, marks the object pending and queues ReadThread. ReadThread lists the object in the
 * reader's m_PendingReads while it waits and stores the result. It then queues a BARCODE_DATA item
 * on the reader's event queue and signals m_hFireEvent. The data type chosen at construction
 * decides whether Text or RawData can be read.
 */
using System;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	public class ReaderData : Symbol.Generic.ReaderData
	{
		#region PrivateVariables
		internal uint							m_uAllocSize = 0;
		internal uint							m_uRequestId = 0;
		internal string							m_sScanText = "";
		internal IntPtr							m_ipScanBuffer = SymbolMarshal.NULL;
		internal uint							m_uLength = 0;
		internal bool							m_bMultiPart = false;
		internal byte[]							m_ScanBytes = null;
		internal ReaderDataTypes				m_ReaderDataType = ReaderDataTypes.Text;
		internal DecoderTypes					m_dtDecoderType;
		internal string							m_sSource = "";
		internal System.DateTime				m_TimeStamp = System.DateTime.Now;
		internal int							m_nBufferSize = 0;
		internal ReaderData.AuxiliaryData		m_AuxiliaryData = null;
		private string							m_sEvent = "";
		/// <summary>
		/// Counter behind simulated scan text: the first simulated read yields "1", the next "2".
		/// </summary>
		private int								m_nSimScan = 0;
		/// <summary>
		/// Stays cancelled until a read thread stores a real result.
		/// </summary>
		private Results							m_resResults = Results.E_SCN_READCANCELLED;
		private Reader							m_clsReader = null;
		private bool							m_bPending = false;
		private bool							m_bDisposed = false;
		/// <summary>
		/// Per-instance lock held around queuing and signalling, so two completions of the same
		/// object cannot interleave those steps.
		/// </summary>
		private object							RaiseEventLockObject = new object();
		#endregion PrivateVariables

		public ReaderData(ReaderDataTypes ReaderDataType, int nBufferSize)
		{
			m_ReaderDataType = ReaderDataType;
			m_nBufferSize = nBufferSize;
			// Aux data takes the same text-or-raw choice, so its Text and RawData throw in the
			// same cases as the main data.
			m_AuxiliaryData = new ReaderData.AuxiliaryData((ReaderDataTypes.Text == ReaderDataType));
		}

		public ReaderData(ReaderDataTypes ReaderDataType, ReaderDataLengths nBufferSize)
		{
			m_ReaderDataType = ReaderDataType;
			m_nBufferSize = (int) nBufferSize;
			m_AuxiliaryData = new ReaderData.AuxiliaryData((ReaderDataTypes.Text == ReaderDataType));
		}
		
		~ReaderData()
		{
			Dispose(false);
		}

		public override void Dispose()
		{
			if (m_bDisposed == false)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Releases the native scan buffer through the attached reader, but skips the release when
		/// simulating or when no reader is attached; errors from the release are swallowed. The
		/// pointer is cleared whenever it was set, so IsAllocated turns false.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.IsAllocated == true)
			{
				if (this.HasReader == true && m_clsReader.Info.IsSimulating == false)
				{
					try
					{
						m_clsReader.m_clsPInvokes.DeallocateScanBuffer(m_ipScanBuffer);
					}
					catch
					{}
				}
				m_ipScanBuffer = SymbolMarshal.NULL;
			}
			m_bDisposed = true;
		}


		#region PublicProperties
		public bool IsText
		{
			get { return (m_ReaderDataType == ReaderDataTypes.Text); }
		}

		public bool IsPending
		{
			get { return m_bPending; }
		}

		public bool IsAllocated
		{
			get	{ return (m_ipScanBuffer != SymbolMarshal.NULL); }
		}

		public int BufferSize
		{
			get { return m_nBufferSize; }
		}

		public override string Text
		{
			get { return this.ToString(); }
		}

		public byte[] RawData
		{
			get 
			{ 
				if (this.IsText == false)
				{
					return m_ScanBytes;
				}
				else
				{
					throw new InvalidDataTypeException();
				}
			}
		}

		public override string Source
		{
			get {return m_sSource;}
		}

		public override System.DateTime TimeStamp
		{
			get {return m_TimeStamp;}
		}

		public DecoderTypes Type
		{
			get {return m_dtDecoderType;}
		}

		/// <summary>
		/// Two-digit uppercase hex of the decoder value, so a value of 10 gives "0x0A".
		/// </summary>
		public string TypeHex
		{
			get { return "0x" + ((int)m_dtDecoderType).ToString("X2"); }
		}

		public int Length
		{
			get {return (int) m_uLength;}
		}

		public bool MultiPart
		{
			get {return m_bMultiPart;}
		}
		
		public ReaderData.AuxiliaryData AuxData
		{
			get {return m_AuxiliaryData;}
		}

		public string Event
		{
			get {return m_sEvent;}
		}

		public bool HasReader
		{
			get {return (m_clsReader == null) ? false : true;}
		}

		public int RequestId
		{
			get {return (int) m_uRequestId;}
			set {m_uRequestId = (uint) value;}
		}

		public override Results Result
		{
			get {return m_resResults;}
			set {m_resResults = value;}
		}

		public override string ToString()
		{
			if (this.IsText == true)
			{
				return m_sScanText;
			}
			else
			{
				throw new InvalidDataTypeException();
			}
		}
		#endregion PublicProperties

		/// <summary>
		/// Returns false and changes nothing if a read is already pending. An already allocated
		/// buffer is reused, and m_uAllocSize receives the size reported back by the allocation.
		/// </summary>
		internal bool StartReadThread(Reader clsReader)
		{
			if (this.IsPending == true)
			{
				return false;
			}
			m_clsReader = clsReader;
			if (m_clsReader.Info.IsSimulating == false && this.IsAllocated == false)
			{
				m_ipScanBuffer = m_clsReader.m_clsPInvokes.AllocateScanBuffer(this.IsText, m_nBufferSize, ref m_uAllocSize);
			}
			m_bPending = true;
			System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(this.ReadThread));
			return true;
		}

		internal void ReadThread(object state)
		{
            Results res = Results.SUCCESS;
			// Listed before the blocking wait and removed again once the result is stored, so the
			// reader's list holds only reads in progress.
			lock (m_clsReader.m_PendingReads) m_clsReader.m_PendingReads.Add(this);
			if (this.HasReader == true && m_clsReader.Info.IsSimulating == false)
			{
				res = m_clsReader.m_clsPInvokes.ReadLabelWait(this);
			}
			else
			{
				// Simulation waits half a second and makes up a UPCE0 result with counting text
				// and zero length.
				System.Threading.Thread.Sleep(500);
				m_sScanText = (++m_nSimScan).ToString();
				m_dtDecoderType = DecoderTypes.UPCE0;
				m_sSource = "SIM1:Simulated";
				m_uLength = 0;
				m_TimeStamp = System.DateTime.Now;
			}
			m_sEvent = "Scan Complete";
			this.Result = res;
			// Result and scan data are written before pending is cleared.
			m_bPending = false;
			lock (m_clsReader.m_PendingReads) m_clsReader.m_PendingReads.Remove(this);
			System.Threading.Monitor.Enter(RaiseEventLockObject);
			try
			{
				// Nothing is queued when there is no read handler or no event queue; the result
				// then stays only in this object.
				if (m_clsReader.m_eRead != null && m_clsReader.m_EventQ != null)
				{
					System.Threading.Monitor.Enter(m_clsReader.m_EventQ);
					try
					{
						m_clsReader.m_EventQ.Add(new Actions.EventQueueItem(this, Actions.EventQueueItemType.BARCODE_DATA));
					}
					finally { System.Threading.Monitor.Exit(m_clsReader.m_EventQ); }
					Actions.SetEvent(m_clsReader.m_clsActions.m_hFireEvent);
				}
			}
			finally { System.Threading.Monitor.Exit(RaiseEventLockObject); }
		}

		/// <summary>
		/// Auxiliary payload that follows its parent's text-or-raw rule: Text and ToString work
		/// only in text mode, RawData only otherwise.
		/// </summary>
		public class AuxiliaryData
		{
			#region PrivateVariables
			internal byte[]							m_AuxBytes = null;
			internal uint							m_uAuxLength = 0;
			internal bool							m_bText;
			internal string							m_sAuxText = "";
			#endregion PrivateVariables

			#region PublicProperties
			internal AuxiliaryData(bool bText)
			{
				m_bText = bText;
			}

			public string Text
			{
				get { return this.ToString(); }
			}

			public byte[] RawData
			{
				get 
				{ 
					if (m_bText == false)
					{
						return m_AuxBytes;
					}
					else
					{
						throw new InvalidDataTypeException();
					}
				}
			}

			public int Length
			{
				get {return (int) m_uAuxLength;}
			}

			public override string ToString()
			{
				if (m_bText == true)
				{
					return m_sAuxText;
				}
				else
				{
					throw new InvalidDataTypeException();
				}
			}
			#endregion PublicProperties
		}
	}
}
