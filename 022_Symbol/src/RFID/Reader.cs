/*
 * Wraps a native RFID reader for Windows CE and exposes it as managed objects and events. Reader
 * opens the native handle in InitReader, marks its Device as open and owns message windows that
 * turn native window messages into ReadNotify and TriggerNotify events. ReaderData runs one
 * inventory read on a thread-pool thread against the reader's handle and reports completion
 * through Reader.RaiseEvent; TagList and Tag then copy the native tag records into managed values.
 * RFIDTagTypes and the AllTags, Class0Tags, Class0PlusTags, Class1Tags and Gen2Tags wrappers read
 * and write per-type settings as capability values keyed by CapIDs, all through the same
 * m_hReader. A Reader must be built before any of these wrappers use its handle, and disposal
 * waits on wait handles so that a read or event in flight can finish first.
 */
namespace Symbol.RFID
{
	using System;
	using System.Collections;
	using System.Threading;
	using Symbol.Generic;
	using Symbol.Marshaller;
	using Microsoft.WindowsCE.Forms;
	 
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/ClassSummary/*' />
	public class Reader : Symbol.Generic.Reader  
	{
		#region private variables
		/// <summary>
		/// Set true as the last step of InitReader and cleared early in Dispose(bool), so it is
		/// true only between a completed open and the start of teardown.
		/// </summary>
		internal bool			m_bAllowEvents  = false;
		internal bool			m_bIsEnabled;
		/// <summary>
		/// Count of reads in progress on this reader, kept at 0 or 1: ReaderData.StartReadThread
		/// moves it from 0 to 1 with Interlocked.CompareExchange and ReadThread decrements it in
		/// its finally block, so a second start while a read runs returns false.
		/// </summary>
		internal int			m_nStarted;
		/// <summary>
		/// Native handle from RFIDMarshal.Open in InitReader; every capability getter and setter in
		/// this file passes it, and Dispose(bool) closes it.
		/// </summary>
		internal IntPtr			m_hReader;
		internal Device			m_clsDevice;
		internal TriggerMessageWindow m_clsTriggerMW;
		/// <summary>
		/// ReaderData objects whose ReadThread is running; each adds itself on entry and removes
		/// itself on completion or in its finally block.
		/// </summary>
		internal ArrayList		m_PendingReads;
		internal RFIDParams		m_clsParameters;
		internal Version		m_clsVersion;
		Info					m_clsInfo;
		Queue					m_EventQ;
		AutoResetEvent			m_hEvent;
		/// <summary>
		/// Created signaled in the constructor; Dispose(bool) waits on it after clearing
		/// m_bAllowEvents, so disposal blocks only while it is reset.
		/// </summary>
		ManualResetEvent		m_hCloseEvent;
		/// <summary>
		/// Set at the end of Dispose(bool) even when a teardown step threw, so the public Dispose
		/// runs the teardown only once.
		/// </summary>
		bool					m_bDisposed;
		/// <summary>
		/// Filled by RFIDMarshal.EnableTriggerMessage when the first TriggerNotify handler is
		/// added; zero after that call counts as failure, and it is put back to zero when the last
		/// handler is removed.
		/// </summary>
		IntPtr					m_hStage2Handle;
		/// <summary>
		/// Handlers for ReadNotify, kept through the SymbolMessageWindow add and remove helpers and
		/// invoked by OnReadNotify.
		/// </summary>
		EventHandler			m_eRead;
		/// <summary>
		/// Handler chain for TriggerNotify; whether it is null decides when native trigger messages
		/// are switched on and off.
		/// </summary>
		TriggerEventHandler		m_eStage2Notify;
		#endregion

		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/TriggerEventHandler/*' />
		public delegate void TriggerEventHandler( Object sender, TriggerEventArgs e );

		#region constructor
		//-----------------------------------------------------------------
		// Opens the first available device.
		public Reader() : this( Device.AvailableDevices[0] )
		{
		}
		//-----------------------------------------------------------------
		public Reader( Device clsDevice )
		{
			// Everything that InitReader and Dispose(bool) rely on is created first; if InitReader
			// throws, for example because the device is already open, the finalizer still runs
			// Dispose(false), whose errors are swallowed.
			m_PendingReads = new ArrayList();
			m_hCloseEvent = new ManualResetEvent( true );
			m_EventQ = new Queue();
			m_hEvent = new AutoResetEvent( false );
			InitReader( clsDevice );
		}
		//-----------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Constructor1/*' />
		~Reader()
		{
			// The finalizer releases the native handle only. The managed windows and the device
			// object are left to their own finalization.
			Dispose( false );
		}
		#endregion
		//-----------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Dispose1/*' />
		public override void Dispose() 
		{
			// A second call finds the flag set by Dispose(bool) and does nothing.
			if( !m_bDisposed )
			{
				Dispose( true );
				// The native handle is already closed at this point, so the finalizer, which would
				// run Dispose(false) again, is skipped.
				GC.SuppressFinalize( this );
			}
		}
		//-----------------------------------------------------------------
		private void Dispose( bool disposing )
		{
			// All steps share one try with an empty catch, so a step that throws skips the rest of
			// the block, yet m_bDisposed is still set afterwards.
			try
			{
				// Actions goes first, while m_hReader is still open.
				Actions.Dispose();		// special case, RFID dedicated thread

				// Events are switched off before the wait on m_hCloseEvent, which holds disposal
				// until that handle is signaled.
				m_bAllowEvents = false;
				m_hCloseEvent.WaitOne();
				if( disposing )
				{
					// Only an explicit Dispose touches the windows and the device; on the
					// finalizer path those managed objects are left alone.
					if( m_clsTriggerMW != null ) m_clsTriggerMW.Dispose() ;
					if( m_clsReadMW != null ) m_clsReadMW.Dispose() ;
					// Clearing IsOpen lets a later Reader open the same Device, since InitReader
					// throws while it is true; with m_clsDevice null, ToString and Text return an
					// empty string.
					m_clsDevice.IsOpen = false;
					m_clsDevice = null;
				}
				// The native handle is closed on both the explicit and the finalizer path.
				RFIDMarshal.Close( m_hReader );
			}
			catch 
			{}
			m_bDisposed = true;
		}
		//-----------------------------------------------------------------
		// Gets Text Value of the Symbol.RFID.Reader status
		//-----------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Text/*' />
		public override string Text 
		{
			get
			{
				// Same text as ToString, so it follows the device name and becomes empty after an
				// explicit Dispose.
				return this.ToString();
			}
		}
		//-----------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/ToString2/*' />
		public override String ToString()
		{
			// m_clsDevice is null after an explicit Dispose, in which case the empty string is
			// returned.
			if( m_clsDevice != null )
			{
				return( m_clsDevice.DeviceName ) ;
			}
			return( "" ) ;
		}
		//-----------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/ReadNotifyReg/*' />
		public override event EventHandler ReadNotify
		{
			add
			{
				// Subscriptions go through the shared SymbolMessageWindow helper on m_eRead;
				// OnReadNotify calls them when the read window reports a finished read.
				SymbolMessageWindow.AddToEventHandler( ref m_eRead, value );
			}
			remove
			{
				SymbolMessageWindow.RemoveFromEventHandler( ref m_eRead, value );
			}
		}
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/TriggerNotify0/*' />
        public event TriggerEventHandler TriggerNotify
        {
            add
            {

                // A null handler is ignored, so it cannot switch on native trigger messaging by
                // itself.
                if (value == null)
                {
                    return;
                }
                // Only the first subscription sets up messaging: it creates the trigger window if
                // none exists and asks the native layer to post UM_NOTIFY2 with mask 0xFF00; later
                // subscriptions only extend the chain.
                if (m_eStage2Notify == null)
                {
                    m_eStage2Notify += value;
                    if (m_clsTriggerMW == null)
                    {
                        // The window calls OnTriggerNotify, which invokes the chain as it is when
                        // the message arrives, so handlers added later also receive events.
                        m_clsTriggerMW = new TriggerMessageWindow(new TriggerMessageWindow.MessageWindowNotify(this.OnTriggerNotify));
                    }
                    RFIDMarshal.EnableTriggerMessage(this, ref m_hStage2Handle, true, TriggerMessageWindow.UM_NOTIFY2, 0xFF00);

                    // A zero handle after the call is taken as refusal by the native side, and the
                    // subscriber gets an exception.
                    if (m_hStage2Handle == IntPtr.Zero)
                    {
                        throw new Exception("Unable to create TriggerMessageWindow!");
                    }
                }
                else
                {
                    m_eStage2Notify += value;
                }
            }
            remove
            {
                m_eStage2Notify -= value;
                // When the last handler leaves, messaging is switched off, the handle zeroed and
                // the window disposed, so the next subscription goes through the full setup in add
                // again.
                if (m_eStage2Notify == null)
                {
                    RFIDMarshal.EnableTriggerMessage(this, ref m_hStage2Handle, false, TriggerMessageWindow.UM_NOTIFY2, 0xFF00);
                    m_hStage2Handle = IntPtr.Zero;
                    m_clsTriggerMW.Dispose();
                    m_clsTriggerMW = null;
                }
            }
        }
        //------------------------------------------------------------------------
        private void OnTriggerNotify( Object sender, TriggerEventArgs e )
        {
            // The field is copied to a local so that a handler removed on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            TriggerEventHandler handler = m_eStage2Notify;
            if (handler != null)
                handler(sender, e);
        }
        /// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Info/*' />
        public Info Info
		{
			get
			{
				// Created once in InitReader and returned as stored.
				return( m_clsInfo ) ;
			}
		}
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Parameters/*' />
		public RFIDParams Parameters
		{
			get
			{
				// InitReader does not assign m_clsParameters, so this getter throws
				// ArgumentNullException until the field is set.
				if( m_clsParameters == null )
					throw new ArgumentNullException("Parameters", "Not enabled");
				return( m_clsParameters ) ;
			}
		}
		//-------------------------------------------------------------------
		// Location of Actual and Capability Methods/Properties
		//-------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Actions/*' />
		public Actions Actions
		{
			get
			{
				// m_clsActions receives a new Actions in InitReader; the cast exposes it with its
				// RFID type.
				return( (Actions)m_clsActions ) ;
			}
		}
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Version/*' />
		public Version Version
		{
			get
			{
				// Returned as stored; InitReader does not build a Version, so this is null until
				// the field is assigned.
				return( m_clsVersion ) ;
			}
		}
		//-------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Save/*' />
		protected override Object Save( bool bRecurseIntoSubClasses )
		{
			ArrayList al = null;
			// Gives null without recursion and an empty list with it; Restore does nothing with
			// either, since null is skipped and an empty list holds no pairs.
			if( bRecurseIntoSubClasses )
				al = new ArrayList();		// not yet supported

			return al;
		}
		//-------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/Restore/*' />
		protected override void Restore( Object SaveInfo )
		{
			// Expects pairs: an API object at each even index and its saved change data at the
			// next odd index. A list with an odd count is ignored whole, a pair with a null member
			// is skipped, and any cast or restore error ends the loop silently; a four-item list
			// with no nulls restores two APIs.
			if( SaveInfo != null )
			{
				try
				{
					ArrayList al = (ArrayList)SaveInfo;
					if( (al.Count % 2) == 0 )
					{
						for( int i=0; i<al.Count; i+=2 )
						{
							if( (al[i] != null) &&
								(al[i+1] != null) )
							{
								API api = (API)al[i];
								api.Changes.Restore( al[i+1] );
							}
						}
					}
				}
				catch 
				{}
			}
		}
		//-------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Reader"]/OnReadNotify/*' />
		protected virtual void OnReadNotify( EventArgs e )
		{
			// Reached through the read window created in InitReader; with no subscribers nothing
			// happens.
			if( m_eRead != null )
				m_eRead( this, e );
		}
		//------------------------------------------------------------------
		internal void RaiseEvent( Object o )
		{
			// Called by ReaderData.ReadThread on a pool thread; it hands the finished ReaderData
			// to the read window, which InitReader built with OnReadNotify as its callback.
			m_clsReadMW.DoNotify( o );
		}
		//-------------------------------------------------------------------
		internal void InitReader( Device clsDevice )
		{
			// The open check comes before RFIDMarshal.Open, so a second Reader on a Device already
			// in use fails without taking a native handle.
			if( clsDevice.IsOpen == true )
				throw new ArgumentException( "Device Open" );
			m_hReader = RFIDMarshal.Open();
			m_clsDevice = clsDevice;
			m_clsDevice.IsOpen = true;
			// Actions, Info and the read window are created after the handle is stored and the
			// device marked open, since each is given this reader.
			m_clsActions = new Actions( this );
			m_clsInfo = new Info( this );
			m_clsReadMW = new SymbolMessageWindow( new SymbolMessageWindow.MessageWindowNotify(this.OnReadNotify) );
			// Events are allowed only once every member above is in place.
			m_bAllowEvents = true;
		}
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="TriggerEventArgs"]/ClassSummary/*' />
	public class TriggerEventArgs : EventArgs
	{
		#region Private variables
		private TriggerState m_prevState;
		private TriggerState m_newState;
		#endregion

		#region constructor
		//----------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TriggerEventArgs"]/Constructor1/*' />
		public TriggerEventArgs(TriggerState newState, TriggerState prevState)
		{
			// The new state is the first constructor argument, matching the call in
			// TriggerMessageWindow.WndProc.
			m_prevState = prevState;
			m_newState = newState;
		}
		#endregion

		#region Public properties
		//----------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TriggerEventArgs"]/PreviousState/*' />
		public TriggerState PreviousState
		{
			get
			{
				return m_prevState;
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TriggerEventArgs"]/NewState/*' />
		public TriggerState NewState
		{
			get
			{
				return m_newState;
			}
		}
		#endregion
	}
	//************************************************************************
	internal class TriggerMessageWindow : MessageWindow1
	{
		/// <summary>
		/// Message number given to RFIDMarshal.EnableTriggerMessage by Reader.TriggerNotify and
		/// matched in WndProc.
		/// </summary>
		public const int UM_NOTIFY2         = 1298 ;                 // trigger changed messaging

		//------------------------------------------------------------------------
		public delegate void MessageWindowNotify( Object sender, TriggerEventArgs e );
        /// <summary>
        /// Callback set at construction; Reader passes its OnTriggerNotify.
        /// </summary>
        MessageWindowNotify m_delMWN = null;


		//----------------------------------------------------------------------------
		public TriggerMessageWindow(MessageWindowNotify mwn)
		{
			m_delMWN = mwn;
		}

		//------------------------------------------------------------------------
		static internal TriggerState GetState(UInt32 uStatus) 
		{
			// The high byte is tested first and wins: 0x0100 and 0x0101 both give STAGE2, 0x0001
			// gives STAGE1 and 0 gives RELEASED; bits above 0xFFFF play no part.
			if ((uStatus & 0xFF00) != 0)
				return TriggerState.STAGE2;

			if ((uStatus & 0x00FF) != 0)
				return TriggerState.STAGE1;

			return TriggerState.RELEASED;

		}

		//------------------------------------------------------------------------
		protected override void WndProc(ref Message m)
		{
			UInt32 state;
			UInt32 prevState;
			switch(m.Msg)
			{
				case UM_NOTIFY2:
					// Without a callback the message skips event creation but still reaches the
					// base window procedure below.
					if( m_delMWN == null )
						break;

					// WParam holds the new status and LParam the previous one; going through int
					// keeps the low 32 bits unchanged in the UInt32.
					state = (UInt32)(int) m.WParam;
					prevState = (UInt32)(int) m.LParam;

					TriggerEventArgs e = new TriggerEventArgs(TriggerMessageWindow.GetState(state), TriggerMessageWindow.GetState(prevState));

					m_delMWN( this, e );
					break;
			}

			// Every message, UM_NOTIFY2 included, also goes to the base window procedure.
			base.WndProc (ref m);
		}
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/ClassSummary/*' />
	public class ReaderData : Symbol.Generic.ReaderData
	{
		#region Private variables
		internal const int DEFAULT_NUM_TAGS = 200;			// applies to TagList capacity

		Results				m_Result       = Results.SUCCESS;
		RFIDResults			m_Error								= RFIDResults.SUCCESS;
		TagList				m_TagList									= null;
		Reader				m_clsReader									= null;
		String				m_sSourceText								= "";
		String				m_sEventText								= "";
		/// <summary>
		/// True from StartReadThread until ReadThread's finally block; while true, StartReadThread
		/// returns false and Dispose asks the reader's Actions to flush.
		/// </summary>
		bool				m_bReadPending								= false;
		int					m_nNumTags									= 0;
		/// <summary>
		/// Set when a read starts and cleared by Dispose; ReadThread raises the completion event
		/// only while it is still true, so disposing during a read suppresses that notification.
		/// </summary>
		bool				m_bAllowReads								= false;
		System.DateTime		m_dtTimeStamp								= new System.DateTime();
		/// <summary>
		/// ClearInventory writes only the Next flag; StartReadThread copies it into the Current
		/// flag, so a change made while a read runs takes effect on the following read.
		/// </summary>
		bool				m_bClearCurrentInventory					= true;
		bool				m_bClearNextInventory						= true;
		bool				m_bDisposed									= false;
		/// <summary>
		/// Created on the first StartReadThread and reused for every later read of this object.
		/// </summary>
		WaitCallback		m_delReadThread								= null;
		/// <summary>
		/// Starts signaled so Dispose does not block when no read ever ran; ReadThread resets it on
		/// entry and sets it in its finally block.
		/// </summary>
		ManualResetEvent	m_hCloseThreadEvent							= new System.Threading.ManualResetEvent( true );
		#endregion
		#region constructor
		//----------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Constructor1/*' />
		public ReaderData()
		{
			// The capacity is both the MaxTags value and the size of the native tag array that
			// each read fills.
			m_nNumTags = DEFAULT_NUM_TAGS;
			m_TagList = new TagList( DEFAULT_NUM_TAGS );
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Constructor2/*' />
		public ReaderData( int numTags )
		{
			m_nNumTags = numTags;
			m_TagList = new TagList( numTags );
		}
		//------------------------------------------------------------------------
		~ReaderData()
		{
			Dispose( false );
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Dispose2/*' />
		public override void Dispose() 
		{
			// As in Reader, a repeated call does nothing once Dispose(bool) has set the flag.
			if( !m_bDisposed )
			{
				Dispose( true );
				GC.SuppressFinalize( this );
			}
		}
		//------------------------------------------------------------------------
		private void Dispose( bool disposing )
		{
			try
			{
				// A pending read is first flushed through the reader's Actions; the wait then
				// blocks until ReadThread's finally block signals, so disposal does not finish
				// while the pool thread still uses this object.
				if( m_bReadPending && (m_clsReader != null) && (m_clsReader.Actions != null) )
					m_clsReader.Actions.Flush();
				m_bAllowReads = false;
				m_hCloseThreadEvent.WaitOne();
			}
			catch
			{}
			m_bDisposed = true;
		}
		#endregion
		#region Public properties
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Text/*' />
		public override String Text
		{
			get
			{
				// Always empty for RFID data; tag content is read through TagList.
				return( String.Empty );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Source/*' />
		public override String Source
		{
			get
			{
				// Empty until a read runs; then the device's friendly name in upper case, a colon,
				// and its device name.
				return( m_sSourceText );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/TimeStamp/*' />
		public override DateTime TimeStamp 
		{
			get
			{
				// Default DateTime until the first read completes; it is taken after the native
				// read returns, not when the read starts.
				return( m_dtTimeStamp );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/TagList/*' />
		public TagList TagList
		{
			get
			{
				return( m_TagList );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/MaxTags/*' />
		public int MaxTags
		{
			get
			{
				// The capacity given at construction, fixed for the life of the object.
				return( m_nNumTags );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/ClearInventory/*' />
		public bool ClearInventory
		{
			set
			{
				m_bClearNextInventory = value;
			}
			get
			{
				return( m_bClearNextInventory );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/EventStatus/*' />
		public String EventStatus
		{
			get
			{
				return( m_sEventText );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/HasReader/*' />
		public bool HasReader
		{
			get
			{
				// m_clsReader is set by StartReadThread, even by a call that then returns false
				// because the reader is busy.
				if( m_clsReader == null )
					return( false );
				else
					return( true );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/IsPending/*' />
		public bool IsPending
		{
			get
			{
				// Still true while ReadNotify handlers run, since ReadThread clears it only in its
				// finally block.
				return( m_bReadPending );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Result/*' />
		public override Results Result
		{
			get
			{
				return( m_Result );
			}
			set
			{
				// Public setter; ReadThread overwrites the value at the start and end of each
				// read.
				m_Result = value;
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="ReaderData"]/Error/*' />
		public RFIDResults Error
		{
			get
			{
				// SUCCESS unless the last read ended with OperationFailureException, in which case
				// it holds that exception's Result.
				return( m_Error );
			}
		}
		#endregion

		#region Internal methods
		//------------------------------------------------------------------------
		internal new bool StartReadThread( Symbol.Generic.Reader TheReader )
		{
			// Two gates keep reads from overlapping: this object's own pending flag, then the
			// reader-wide m_nStarted, which only one caller can move from 0 to 1; another
			// ReaderData on the same busy reader gets false.
			if( m_bReadPending == true )
				return( false );							// already pending

			// The cast throws InvalidCastException for a Symbol.Generic.Reader that is not an RFID
			// Reader.
			m_clsReader = (Reader)TheReader ;

			if( Interlocked.CompareExchange( ref m_clsReader.m_nStarted, 1, 0 ) == 1 )
				return( false );							// for some RFR, can't support multiple-reads

			if( m_delReadThread == null )
				m_delReadThread = new WaitCallback( ReadThread );
            // State is set before queuing, so IsPending is already true when this returns true,
            // and the clear choice is fixed for this read.
            m_bAllowReads = true;
            m_bClearCurrentInventory = m_bClearNextInventory;
            m_bReadPending = true;
            ThreadPool.QueueUserWorkItem(m_delReadThread);
            return (true);
		}
		#endregion
		#region Private methods
		//------------------------------------------------------------------------
		void ReadThread(Object state)
		{
			try
			{
				try
				{
					// Reset first, so a Dispose from now on waits for this read to end.
					m_hCloseThreadEvent.Reset();
					m_clsReader.m_PendingReads.Add( this );		// for cancel
					m_sEventText = "Read Pending";
					m_Result = Results.OPERATION_IN_PROGRESS;
					m_Error = RFIDResults.SUCCESS;
					if( HasReader == true )
					{
						// Source is built as FRIENDLYNAME:DeviceName before the read starts.
						m_sSourceText = m_clsReader.m_clsDevice.FriendlyName.ToUpper()+":"+m_clsReader.m_clsDevice.DeviceName ;
						// Fills the TagList's native array in place, passing the clear flag
						// captured by StartReadThread.
						RFIDMarshal.ReadTagInventoryArray(m_clsReader.m_hReader, m_TagList.m_AccessTagList, m_bClearCurrentInventory, 7, new byte[] { 0, 0, 0, 0, 0, 0, 0 });
					}

					// Timestamp and completion status are set only when the native call returns
					// without throwing.
					m_dtTimeStamp = DateTime.Now;
					m_sEventText = "Read Complete";
					m_Result = Results.SUCCESS;
					// Removed from the pending list before the event is raised; the event is
					// skipped if Dispose cleared m_bAllowReads meanwhile.
					m_clsReader.m_PendingReads.Remove( this );
					if( m_bAllowReads == true )
						m_clsReader.RaiseEvent( this );
				}

				catch( Symbol.Exceptions.OperationFailureException Ex )
				{
					// A failed native read is reported as CANCELED with the native code in Error,
					// and no event is raised.
					m_sEventText = "Read Canceled";
					m_Result = Results.CANCELED;
					m_Error = (RFIDResults)Ex.Result;
				}
				catch( System.ObjectDisposedException )
				{}
			}

			finally
			{
				// Runs on every path, including ObjectDisposedException, which is dropped without
				// touching the status fields; the second removal covers failure paths that skipped
				// the first, and the close event is set before m_nStarted is lowered.
				m_bReadPending = false;
				if( m_clsReader.m_PendingReads.Count > 0 )
					m_clsReader.m_PendingReads.Remove( this );
 				m_hCloseThreadEvent.Set() ;
				Interlocked.Decrement( ref m_clsReader.m_nStarted );
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/ClassSummary/*' />
	public class TagList
	{
		#region constructors
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/Constructor1/*' />
		internal TagList( int nNumTags )
		{
			// The native list is sized once; every read through the owning ReaderData refills this
			// same list.
			m_AccessTagList = new AccessTagList( nNumTags );
		}
		#endregion
		#region Public properties

		//internal properties
		internal AccessTagList m_AccessTagList	= null;

		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/TotalTags/*' />
		public int TotalTags
		{
			get
			{
				// Each count is read from the native list's header on every access, so it reflects
				// the latest read into the list.
				return( (int)m_AccessTagList[AccessTagList.m_nTotalTags] );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/TotalReads/*' />
		public int TotalReads
		{
			get
			{

				return( (int)m_AccessTagList[AccessTagList.m_nTotalReads] );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/NewTags/*' />
		public int NewTags
		{
			get
			{
				return( (int)m_AccessTagList[AccessTagList.m_nNewTags] );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/ReadTimeMS/*' />
		public int ReadTimeMS
		{
			get
			{
				return( (int)m_AccessTagList[AccessTagList.m_nReadTimeMS] );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagList"]/Item/*' />
		public Tag this[int nIndex]
		{
			get
			{
				// Builds a new Tag on every call from the record at nIndex; status, antenna and
				// data length are narrowed to bytes.
				AccessTag clsAccessTag = ((AccessTagList.AccessTagArray)m_AccessTagList[AccessTagList.m_TagArray]).GetAccessTag( nIndex );
				AccessTag.AccessSystemTime clsSeen = (AccessTag.AccessSystemTime)clsAccessTag[AccessTag.m_LastSeen];
				Tag clsTag = new Tag();
				clsTag.m_nStatus = (byte)clsAccessTag[AccessTag.m_nStatus];
				clsTag.m_nAntennaNum = (byte)clsAccessTag[AccessTag.m_nAntennaNum];
				clsTag.m_nDataLength = (byte)clsAccessTag[AccessTag.m_nDataLength];
				// Copied, as the next read fills the record's ID in place.
				((AccessTagID)clsAccessTag[AccessTag.m_TagID]).TAGID.CopyTo( clsTag.m_TagID, 0 );
				// LastSeen is assembled from the record's system-time fields; DateTime's
				// constructor throws ArgumentOutOfRangeException if they do not form a valid date,
				// such as a month of 0.
				clsTag.m_LastSeen = new DateTime( (int)clsSeen[AccessTag.AccessSystemTime.m_nYear], (int)clsSeen[AccessTag.AccessSystemTime.m_nMonth],
					(int)clsSeen[AccessTag.AccessSystemTime.m_nDay], (int)clsSeen[AccessTag.AccessSystemTime.m_nHour], (int)clsSeen[AccessTag.AccessSystemTime.m_nMinute],
					(int)clsSeen[AccessTag.AccessSystemTime.m_nSecond], (int)clsSeen[AccessTag.AccessSystemTime.m_nMilliseconds] );
				clsTag.m_nReadCount = (int)clsAccessTag[AccessTag.m_nReadCount];
				clsTag.m_nType = (int)clsAccessTag[AccessTag.m_nType];
				return( clsTag );
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/ClassSummary/*' />
    public class Tag
    {
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/enumTagStatus/*' />
        public enum TagStatus : byte
        {
            /// <summary>
            /// Values are cast directly from the status byte of the native record.
            /// </summary>
            RFID_GETTAG_OK = 0,
            RFID_GETTAG_NOTAG,
            RFID_GETTAG_COLLISION,
            RFID_GETTAG_CRCERROR
        }

        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/enumTagTypes/*' />
        public enum Types
        {
            /// <summary>
            /// The numeric values index the arrays in RFIDTagTypes, so EPC_CLASS0 to EPC_CLASSG2
            /// must stay at 1 to 4, with OTHER at 0, the slot those arrays never fill.
            /// </summary>
            OTHER = 0,
            EPC_CLASS0,
            EPC_CLASS0PLUS,
            EPC_CLASS1,
            EPC_CLASSG2
        }

        private const int RFID_MAX_TAG_ID_LENGTH = 17;               //((128/8) + 1)
        /// <summary>
        /// Array length in RFIDTagTypes and byte size of the native capability buffers; 5 covers
        /// indices 0 to 4, OTHER through EPC_CLASSG2.
        /// </summary>
        internal const int RFID_TAG_TYPE_MAXINDEX = 5;
        //internal properties
        internal Byte m_nStatus;
        internal Byte m_nAntennaNum;
        internal Byte m_nDataLength;
        /// <summary>
        /// Fixed-size buffer filled by the TagList indexer; ToString uses only the first
        /// m_nDataLength bytes.
        /// </summary>
        internal Byte[] m_TagID;
        internal DateTime m_LastSeen;
        internal int m_nReadCount;
        internal int m_nType;

        //-------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/Constructor/*' />
        public Tag()
        {
            m_TagID = new Byte[RFID_MAX_TAG_ID_LENGTH];
        }

        //-------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/Status/*' />
        public TagStatus Status
        {
            get
            {
                return (TagStatus)m_nStatus;
            }
        }
        //-------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/AntennaNumber/*' />
        public Byte AntennaNumber
        {
            get
            {
                return (m_nAntennaNum);
            }
        }
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/DataLength/*' />
        public Byte DataLength
        {
            get
            {
                return (m_nDataLength);
            }
        }
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/ToString2/*' />
        public override string ToString()
        {
            String sBuff = "";
            // Each byte becomes two upper-case hex digits: length 3 with bytes 0x0A, 0xFF, 0x01
            // gives 0AFF01, and length 0 gives an empty string.
            for(int i = 0; i < m_nDataLength; ++i)
                sBuff += m_TagID[i].ToString("X2");  // hex string

            return (sBuff);
        }
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/TagID/*' />
        public Byte[] TagID
        {
            get
            {
                // Returns the Tag's own buffer, so changes made by a caller show up in later
                // ToString results.
                return (m_TagID);
            }

        }
         //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/LastSeen/*' />
        public DateTime LastSeen
        {
            get
            {
                return (m_LastSeen);
            }
        }
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/ReadCount/*' />
        public int ReadCount
        {
            get
            {
                return (m_nReadCount);
            }
        }
        //------------------------------------------------------------------------
        /// <include file='Comments.xml' path='RFID/Class[@name="Tag"]/Type/*' />
        public Types Type
        {
            get
            {
                return (Types)m_nType;
            }
        }
		//-------------------------------------------------------------------------
	}

	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/ClassSummary/*' />
	public class TagMask 
	{
		//internal properties
		internal AccessTagMask m_AccessTagMask = null;
		#region constructors
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/Constructor1/*' />
		public TagMask() 
		{
			// Starts from the native mask structure's defaults.
			m_AccessTagMask = new AccessTagMask();
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/Constructor2/*' />
		public TagMask( byte BitLength, byte BitStartOffset, byte[] MaskBytes )
		{
			// Writes the bit length, the start offset and the mask bytes into the native mask
			// structure, the bytes through the TAGID setter of its AccessTagID.
			m_AccessTagMask = new AccessTagMask(); 
			m_AccessTagMask[AccessTagMask.m_nBitLen] = BitLength;
			m_AccessTagMask[AccessTagMask.m_nBitStartOffset] = BitStartOffset;
			((AccessTagID)m_AccessTagMask[AccessTagMask.m_TagID]).TAGID = MaskBytes;
		}
		#endregion
		#region Public properties
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/BitLength/*' />
		public byte BitLength
		{
			get
			{
				return( (byte)m_AccessTagMask[AccessTagMask.m_nBitLen] );
			}
			set
			{
				m_AccessTagMask[AccessTagMask.m_nBitLen] = value;
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/BitStartOffset/*' />
		public byte BitStartOffset
		{
			get
			{
				return( (byte)m_AccessTagMask[AccessTagMask.m_nBitStartOffset] );
			}
			set
			{
				m_AccessTagMask[AccessTagMask.m_nBitStartOffset] = value;
			}
		}
		//-------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="TagMask"]/MaskBytes/*' />
		public byte[] MaskBytes
		{
			get
			{
				// Reads back through the same native structure that the constructor and setter
				// write.
				return( ((AccessTagID)m_AccessTagMask[AccessTagMask.m_TagID]).TAGID );
			}
			set
			{
				((AccessTagID)m_AccessTagMask[AccessTagMask.m_TagID]).TAGID = value;
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="RFIDTagTypes"]/ClassSummary/*' />
	internal class RFIDTagTypes
	{
		#region private variables
		/// <summary>
		/// Byte values stored in m_enabledTypes and sent to the device; IsEnabled counts any
		/// non-zero byte read back as enabled.
		/// </summary>
		private enum EnabledFlag : byte
		{
			Disabled	= 0,
			Enabled		= 1
		}
		Reader m_clsReader;
		// make array[RFID_TAG_TYPE_MAXINDEX]
		bool[] m_supportedTypes = new bool[Tag.RFID_TAG_TYPE_MAXINDEX];
		/// <summary>
		/// Cached copy of the device's enabled flags indexed by Tag.Types; setEnabledTypes writes
		/// the whole cache, so every change also resends the cached flags of the other three types.
		/// </summary>
		byte[] m_enabledTypes = new byte[Tag.RFID_TAG_TYPE_MAXINDEX];
		#endregion

		#region constructors
		//--------------------------------------------------------------------
		internal RFIDTagTypes( Reader clsReader )
		{
			m_clsReader = clsReader;
			// Supported types are read once here and never refreshed; enabled types are read again
			// on every IsEnabled.
			initSupportedTypes();
			initEnabledTypes();	
		}
		#endregion

		#region Private methods
		//--------------------------------------------------------------------
		void initSupportedTypes()
		{
			// The capability is read into a five-byte native buffer with flags from offset 1; each
			// unmarshal call returns the next offset, so bytes 1 to 4 land at EPC_CLASS0 through
			// EPC_CLASSG2.
			IntPtr pValue = SymbolMarshal.AllocHGlobal(Tag.RFID_TAG_TYPE_MAXINDEX);
			UInt32 nSizeMax = Tag.RFID_TAG_TYPE_MAXINDEX;
			UInt32 nSizeCurrent = Tag.RFID_TAG_TYPE_MAXINDEX;
			RFIDMarshal.GetCapCurrValue( m_clsReader.m_hReader,
				(int)CapIDs.RFID_TAGCAP_SUPPORTED_TYPES,
				nSizeMax, nSizeCurrent, pValue);
			int offset=1;
			byte bval = 0;
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref bval );
			// Any non-zero byte means supported; the OTHER slot stays false.
			m_supportedTypes[(int)Tag.Types.EPC_CLASS0] = (bval!=0) ? true : false;
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref bval );
			m_supportedTypes[(int)Tag.Types.EPC_CLASS0PLUS] = (bval!=0) ? true : false;
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref bval );
			m_supportedTypes[(int)Tag.Types.EPC_CLASS1] = (bval!=0) ? true : false;
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref bval );
			m_supportedTypes[(int)Tag.Types.EPC_CLASSG2] = (bval!=0) ? true : false;
			SymbolMarshal.FreeHGlobal(pValue);
		}
		//--------------------------------------------------------------------
		void initEnabledTypes()
		{
			IntPtr pValue = SymbolMarshal.AllocHGlobal(Tag.RFID_TAG_TYPE_MAXINDEX);
			uint nSizeMax = Tag.RFID_TAG_TYPE_MAXINDEX;
			uint nSizeCurrent = Tag.RFID_TAG_TYPE_MAXINDEX;
			RFIDMarshal.GetCapCurrValue( m_clsReader.m_hReader,
				(int)CapIDs.RFID_TAGCAP_ENABLED_TYPES,
				nSizeMax, nSizeCurrent, pValue);
			int offset=1;
			// Bytes are copied as they are, without mapping them to 0 or 1.
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref m_enabledTypes[(int)Tag.Types.EPC_CLASS0] );
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref m_enabledTypes[(int)Tag.Types.EPC_CLASS0PLUS] );
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref m_enabledTypes[(int)Tag.Types.EPC_CLASS1] );
			offset = SymbolMarshal.UnmarshalByteFrom( pValue, offset, ref m_enabledTypes[(int)Tag.Types.EPC_CLASSG2] );
			SymbolMarshal.FreeHGlobal(pValue);
		}
		//--------------------------------------------------------------------
		void setEnabledTypes()
		{
			// Builds the layout initEnabledTypes reads, bytes 1 to 4, and writes it back in one
			// call, so all four types are sent on every change.
			IntPtr pValue = SymbolMarshal.AllocHGlobal(Tag.RFID_TAG_TYPE_MAXINDEX);
			uint nSizeMax = Tag.RFID_TAG_TYPE_MAXINDEX;
			uint nSizeCurrent = Tag.RFID_TAG_TYPE_MAXINDEX;
			int offset=1;
			offset = SymbolMarshal.MarshalByteTo( pValue, offset, m_enabledTypes[(int)Tag.Types.EPC_CLASS0] );
			offset = SymbolMarshal.MarshalByteTo( pValue, offset, m_enabledTypes[(int)Tag.Types.EPC_CLASS0PLUS] );
			offset = SymbolMarshal.MarshalByteTo( pValue, offset, m_enabledTypes[(int)Tag.Types.EPC_CLASS1] );
			offset = SymbolMarshal.MarshalByteTo( pValue, offset, m_enabledTypes[(int)Tag.Types.EPC_CLASSG2] );
			RFIDMarshal.SetCapCurrValue( m_clsReader.m_hReader,
				(int)CapIDs.RFID_TAGCAP_ENABLED_TYPES,
				nSizeMax, nSizeCurrent, pValue);
			SymbolMarshal.FreeHGlobal(pValue);
		}
		#endregion

		#region Public methods
		//--------------------------------------------------------------------
		public bool IsSupported(byte EPCType)
		{
			// EPCType indexes the array directly, so a value above 4 throws
			// IndexOutOfRangeException.
			return( m_supportedTypes[EPCType] );
		}
		//--------------------------------------------------------------------
		public bool IsEnabled(byte EPCType)
		{
			// Reading from the device first picks up changes made elsewhere and refreshes the
			// cache that later Enable and Disable calls send back.
			initEnabledTypes();		// refresh
			return( (m_enabledTypes[EPCType] != (byte)EnabledFlag.Disabled) ? true : false );
		}
		//--------------------------------------------------------------------
		public void Enable(byte EPCType)
		{
			// An unsupported type is ignored, with no write to the device.
			if (IsSupported(EPCType))
			{
				m_enabledTypes[EPCType] = (byte)EnabledFlag.Enabled;
				setEnabledTypes();
			}
		}
		//--------------------------------------------------------------------
		public void EnableAll()
		{
			// Counts down from EPC_CLASSG2 to EPC_CLASS0 and stops before OTHER; unsupported types
			// keep their cached value, and one write sends the result.
			for( byte i=(byte)Tag.Types.EPC_CLASSG2; i>(byte)Tag.Types.OTHER; i-- )
			{
				if( this.IsSupported(i) == true )
					m_enabledTypes[i] = (byte)EnabledFlag.Enabled;		
			}
			setEnabledTypes();
		}
		//--------------------------------------------------------------------
		public void Disable(byte EPCType)
		{
			// Unlike Enable, no support check is made.
			m_enabledTypes[EPCType] = (byte)EnabledFlag.Disabled;
			setEnabledTypes();
		}
		//--------------------------------------------------------------------
		public void DisableAll()
		{
			// dis/re/able all tag types (Enabled = false)
			for( int i=(int)Tag.Types.EPC_CLASSG2; i>(int)Tag.Types.OTHER; i-- )
				m_enabledTypes[i] = (byte)EnabledFlag.Disabled;		
			// All four flags are cleared in the cache first, then sent in a single write.
			setEnabledTypes();
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="AllTags"]/ClassSummary/*' />
	public class AllTags
	{
		#region private variables
		RFIDTagTypes m_clsRFIDTagTypes;
		#endregion
		#region constructor
		//-----------------------------------------------------------------------
		internal AllTags( RFIDTagTypes clsRFIDTagTypes )
		{
			m_clsRFIDTagTypes = clsRFIDTagTypes;
		}
		#endregion
		#region Public properties
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="AllTags"]/Enabled1/*' />
		public bool Enabled
		{
			set
			{
				// Write only: true enables every supported type and false disables all four.
				if( value == true )
					m_clsRFIDTagTypes.EnableAll();
				else
					m_clsRFIDTagTypes.DisableAll();
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/ClassSummary/*' />
	public class Class0Tags
	{
		#region constants
		internal const int EPCType = (int)Tag.Types.EPC_CLASS0;

		/// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/enumSingulationIDs/*' />
		public enum SingulationIDs : byte
		{
			ID0,
			ID1,
			ID2
		}
		#endregion

		#region private variables
		RFIDTagTypes m_clsRFIDTagTypes;
		Reader m_clsReader;
		#endregion

		#region constructor
		//-----------------------------------------------------------------------
		// constructor
		//-----------------------------------------------------------------------
		internal Class0Tags( RFIDTagTypes clsRFIDTagTypes, Reader clsReader )
		{
			m_clsRFIDTagTypes = clsRFIDTagTypes;
			m_clsReader = clsReader;
		}
		#endregion

		#region Public properties
		//------------------------------------------------------------------------
		// Gets or sets the Boolean value indicating whether the tag type is enabled
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/Enabled1/*' />
		public bool Enabled
		{
			get
			{
				// Every read queries the device through the refresh in IsEnabled.
				return( m_clsRFIDTagTypes.IsEnabled(EPCType) );
			}
			set
			{
				if( value == true )
					m_clsRFIDTagTypes.Enable(EPCType);
				else
					m_clsRFIDTagTypes.Disable(EPCType);
			}
		}

		//------------------------------------------------------------------------
		// Determines whether the tag type is supported by the API
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/IsSupported/*' />
		public bool IsSupported
		{
			get
			{
				return( m_clsRFIDTagTypes.IsSupported(EPCType) );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/Singulation/*' />
        public SingulationIDs Singulation
        {
            /// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/Singulation/getAccessor/*' />
            get
            {
                UInt32 nValue = 0;
                // Reads a one-byte capability value and narrows it to the enum, so a stored 2
                // returns ID2.
                RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, (int)CapIDs.RFID_TAGCAP_C0_SINGULATION_FIELD, 1, ref nValue);
                return ((SingulationIDs)(byte)nValue);
            }

            /// <include file='Comments.xml' path='RFID/Class[@name="Class0Tags"]/Singulation/setAccessor/*' />
            set
            {
                UInt32 nValue = (UInt32)value;
                RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, (int)CapIDs.RFID_TAGCAP_C0_SINGULATION_FIELD, 1, ref nValue);
            }
        }
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Class0PlusTags"]/ClassSummary/*' />
	public class Class0PlusTags
	{
		#region constants
		internal const int EPCType		   = (int)Tag.Types.EPC_CLASS0PLUS;
		#endregion

		#region private variables
		RFIDTagTypes m_clsRFIDTagTypes;
		#endregion

		#region constructor
		//-----------------------------------------------------------------------
		// constructor
		//-----------------------------------------------------------------------
		internal Class0PlusTags( RFIDTagTypes clsRFIDTagTypes )
		{
			// Shares the reader's RFIDTagTypes instance, so its cache is the one every wrapper
			// writes back.
			m_clsRFIDTagTypes = clsRFIDTagTypes;
		}
		#endregion
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class0PlusTags"]/Enabled1/*' />
		#region Public properties
        public bool Enabled
		{
			get
			{
				return( m_clsRFIDTagTypes.IsEnabled(EPCType) );
			}
			set
			{
				if( value == true )
					m_clsRFIDTagTypes.Enable(EPCType);
				else
					m_clsRFIDTagTypes.Disable(EPCType);
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class0PlusTags"]/IsSupported/*' />
        public bool IsSupported
		{
			get
			{
				return( m_clsRFIDTagTypes.IsSupported(EPCType) );
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Class1Tags"]/ClassSummary/*' />
	public class Class1Tags
	{
		#region constants
		internal const int EPCType = (int)Tag.Types.EPC_CLASS1;
		#endregion

		#region private variables
		RFIDTagTypes m_clsRFIDTagTypes;
		#endregion

		#region constructor
		//--------------------------------------------------------------------
		// constructor
		//--------------------------------------------------------------------
		internal Class1Tags(RFIDTagTypes clsRFIDTagTypes)
		{
			// Same shared RFIDTagTypes instance as the other tag wrappers.
			m_clsRFIDTagTypes = clsRFIDTagTypes;
		}
		#endregion

		#region Public properties
		//------------------------------------------------------------------------
		// Gets or sets the Boolean value indicating whether the tag type is enabled
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class1Tags"]/Enabled1/*' />
		public bool Enabled
		{
			get
			{
				return( m_clsRFIDTagTypes.IsEnabled(EPCType) );
			}
			set
			{
				if( value == true )
					m_clsRFIDTagTypes.Enable(EPCType);
				else
					m_clsRFIDTagTypes.Disable(EPCType);
			}
		}
		//------------------------------------------------------------------------
		// Determines whether the tag type is supported by the API
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Class1Tags"]/IsSupported/*' />
		public bool IsSupported
		{
			get
			{
				return( m_clsRFIDTagTypes.IsSupported(EPCType) );
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/ClassSummary/*' />
	public class Gen2Tags
	{
		#region constants
		internal const int EPCType = (int)Tag.Types.EPC_CLASSG2;

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumInventoriedFlag/*' />
		public enum InventoriedFlag
		{
			FlagA = 0,
			FlagB = 1
		}

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumMemOffsets/*' />
		public enum MemOffsets
		{
			KillPassword   = 0,
			AccessPassword = 32,
		}

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumMemoryBank/*' />
		public enum MemoryBank
		{
			Reserved = 0,
			EPC      = 1,
			TID      = 2,
			User     = 3
		}

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumSel/*' />
		public enum Sel
		{
			IgnoreSel = 0,
			SelNotSet = 2,
			SelSet    = 3,
		}

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumSession/*' />
		public enum Session
		{
			S0,
			S1,
			S2,
			S3
		}

		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/enumWriteOptions/*' />
		public enum WriteOptions
		{
			None            = 0,
			BlockWrite      = 1,
			BlockEraseFirst = 2,
			ProgramEPC      = 4
		}

		#endregion

		#region private variables
		Reader m_clsReader;
		RFIDTagTypes m_clsRFIDTagTypes;
		#endregion

		#region constructor
		//--------------------------------------------------------------------
		// constructor
		//--------------------------------------------------------------------
		internal Gen2Tags( RFIDTagTypes clsRFIDTagTypes, Reader clsReader )
		{
			// The reader handle is used for the Gen2 capability values; type enabling goes through
			// the shared RFIDTagTypes.
			m_clsRFIDTagTypes = clsRFIDTagTypes;
			m_clsReader = clsReader;
		}
		#endregion

		#region Public properties
		//------------------------------------------------------------------------
		// Gets or sets the Boolean value indicating whether the tag type is enabled
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/Enabled1/*' />
		public bool Enabled
		{
			get
			{
				return( m_clsRFIDTagTypes.IsEnabled(EPCType) );
			}
			set
			{
				if( value == true )
					m_clsRFIDTagTypes.Enable(EPCType);
				else
					m_clsRFIDTagTypes.Disable(EPCType);
			}
		}
		//------------------------------------------------------------------------
		// Determines whether the tag type is supported by the API
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/IsSupported/*' />
		public bool IsSupported
		{
			get
			{
				return( m_clsRFIDTagTypes.IsSupported(EPCType) );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/SelectFlag/*' />
		public Sel SelectFlag
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_SEL, 1, ref nValue );
				// The UInt32 is cast through int to the enum without a range check, so an unlisted
				// number such as 1 becomes an unnamed Sel value.
				return ((Sel) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_SEL, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/SessionID/*' />
		public Session SessionID
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_SESSION, 1, ref nValue );
				return ((Session) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_SESSION, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/Target/*' />
		public InventoriedFlag Target
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_TARGET, 1, ref nValue );
				return ((InventoriedFlag) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_TARGET, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/StartQ/*' />
		public Byte StartQ
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_START_Q, 1, ref nValue );
				// One-byte capability; the value is narrowed to Byte on read and widened to UInt32
				// on write.
				return ((Byte) nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_READCAP_G2_START_Q, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/MemBank/*' />
		public MemoryBank MemBank
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_MEM_BANK, 1, ref nValue );
				return ((MemoryBank) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_MEM_BANK, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/SelectMemBank/*' />
		public MemoryBank SelectMemBank
		{
			get
			{
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_SELECT_MEM_BANK, 1, ref nValue );
				return ((MemoryBank) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_SELECT_MEM_BANK, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/MemOffset/*' />
		public int MemOffset
		{
			get
			{
				UInt32 nValue = 0;
				// Unlike the other Gen2 values, this one is two bytes wide.
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_WORD_POINTER, 2, ref nValue );
				return ((int) nValue);
			}
			set
			{
				// Negative values are rejected before the cast, which would otherwise turn -1 into
				// 4294967295.
				if( value < 0 )
					throw new Symbol.Exceptions.InvalidUsageException("Setting Illegal value for Get2Tags.MemOffset");
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_WORD_POINTER, 2, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/WriteOption/*' />
		public WriteOptions WriteOption
		{
			get
			{
				// The values are distinct bits, so a combination such as BlockWrite with
				// ProgramEPC, 1 | 4 = 5, passes through the casts intact.
				UInt32 nValue = 0;
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_WRITECAP_G2_WRITE_OPTIONS, 1, ref nValue );
				return ((WriteOptions) (int)nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_WRITECAP_G2_WRITE_OPTIONS, 1, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/AccessPassword/*' />
		public int AccessPassword
		{
			get
			{
				UInt32 nValue = 0;
				// Four bytes wide; the int and UInt32 casts keep the bit pattern, so -1 is sent as
				// 0xFFFFFFFF and read back as -1.
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_ACCESS_PASSWORD, 4, ref nValue );
				return ((int) nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_ACCESS_PASSWORD, 4, ref nValue );
			}
		}
		//------------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Gen2Tags"]/KillPassword/*' />
		public int KillPassword
		{
			get
			{
				UInt32 nValue = 0;
				// Same four-byte handling as AccessPassword.
				RFIDMarshal.GetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_KILL_PASSWORD, 4, ref nValue );
				return ((int) nValue);
			}
			set
			{
				UInt32 nValue = (UInt32) value;
				RFIDMarshal.SetCapCurrOneValue( m_clsReader.m_hReader,
					(int)CapIDs.RFID_TAGCAP_G2_KILL_PASSWORD, 4, ref nValue );
			}
		}
		#endregion	
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/ClassSummary/*' />
	public class Version
	{
		#region private variables
		String m_sAPIVersion = "";
		String m_sFWVersion = "";
		String m_sFWMfgDateCode = "";
		String m_sFWSerialInfo = "";
		String m_sAsmVersion = "";
		Reader m_clsReader;
		#endregion

		#region constructor
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/Constructor1/*' />
		public Version( Reader r )
		{
			m_clsReader = r;

			// extract version information from caps
			AccessCaps acl = new AccessCaps();
			// The capabilities are read once here, so later property reads return this snapshot.
			RFIDMarshal.GetCaps( m_clsReader.m_hReader, acl );
			m_sAPIVersion = acl[AccessCaps.m_sAPIVersionString];
			m_sFWVersion  = acl[AccessCaps.m_sFirmwareVersion];
			m_sFWMfgDateCode = acl[AccessCaps.m_sMfgDateCode];
			m_sFWSerialInfo = acl[AccessCaps.m_sSerialInfo];
			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
			m_sAsmVersion = myAssemblyName.Version.ToString(3);
		}
		#endregion
		#region Public properties
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/APIVersion/*' />
		public String APIVersion
		{
			get
			{
				return( m_sAPIVersion );
			}
		}
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/FWVersion/*' />
		public String FWVersion
		{
			get
			{
				return( m_sFWVersion );
			}
		}
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/FWMfgDate/*' />
		public String FWMfgDate
		{
			get
			{
				return( m_sFWMfgDateCode );
			}
		}
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/SerialNumber/*' />
		public String SerialNumber
		{
			get
			{
				return( m_sFWSerialInfo );
			}
		}
		//-----------------------------------------------------------------------
		/// <include file='Comments.xml' path='RFID/Class[@name="Version"]/Assembly/*' />
		public String Assembly
		{
			get
			{
				return( m_sAsmVersion );
			}
		}
		#endregion
	}
	//************************************************************************
	/// <include file='Comments.xml' path='RFID/Enum[@name="CapIDs"]/EnumSummary/*' />
	public enum CapIDs
	{
		/// <summary>
		/// Each value is passed as an int capability ID to the RFIDMarshal get and set calls, so
		/// the numbers, including the jump from 11 to 24, must match what the native layer expects.
		/// </summary>
		RFID_INFCAP_SUPPORTEDCAPS	= 0,
		RFID_READCAP_RF_ATTENUATION	= 1,
		RFID_READCAP_EVENTNAME		= 2,
		RFID_READCAP_EVENTTAGPTR	= 3,	// no longer supported
		RFID_WRITECAP_RF_ATTENUATION	= 4,
		RFID_WRITECAP_TAGTYPE		= 5,
		RFID_TAGCAP_LOCKCODE		= 6,	// deprecated
		RFID_TAGCAP_SUPPORTED_TYPES	= 7,
		RFID_TAGCAP_ENABLED_TYPES	= 8,
		RFID_DEVCAP_IP_NAME			= 9,
		RFID_DEVCAP_IP_PORT			= 10,
		RFID_TAGCAP_C0_SINGULATION_FIELD	= 11,	//a.k.a. "id", changed to tag capability

		RFID_READCAP_G2_SEL = 24,
		RFID_READCAP_G2_SESSION = 25,
		RFID_READCAP_G2_TARGET = 26,
		RFID_READCAP_G2_START_Q = 27,
		RFID_TAGCAP_G2_SELECT_MEM_BANK=28,
		RFID_TAGCAP_G2_MEM_BANK=29,
		RFID_TAGCAP_G2_WORD_POINTER=30,
		RFID_WRITECAP_G2_WRITE_OPTIONS=31,
		RFID_WRITECAP_G2_LOCK_OPTIONS=32,
		RFID_WRITECAP_G2_LOCK_MASK=33,
		RFID_WRITECAP_G2_LOCK_ACTION=34,
		RFID_TAGCAP_G2_ACCESS_PASSWORD=35,
		RFID_TAGCAP_G2_KILL_PASSWORD=36,


		RFID_TOTAL_CAPS			= 37		// keep this last
	}
}
