using System;
using System.Collections;
using System.Threading;
using Symbol.Exceptions;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace Symbol.Barcode
{
	/// <summary><see cref="Symbol.Barcode.Actions"/>  provide the interface for actions
	/// performed by the scanner, including, reading barcodes, selecting decoders, 
	/// etc. In order to perform any actions, the scanner must be enabled.</summary>
	public class Actions : Symbol.Generic.Actions
	{
		#region Attributes

		private enum EventAction : uint
		{
			EVENT_PULSE = 0x00000001,
			EVENT_RESET = 0x00000002,
			EVENT_SET   = 0x00000003,
		};

		[ DllImport( "Coredll.dll", SetLastError = true )]
		internal static extern uint WaitForMultipleObjects( uint nCount, IntPtr[] lpHandles,
															   bool fWaitAll, uint dwMilliseconds );

		[ DllImport( "Coredll.dll", SetLastError = true )]
		internal static extern IntPtr  CreateEvent( IntPtr passZero, int manualReset, int initState, string name );

		[ DllImport( "Coredll.dll", SetLastError = true )]
		static extern private int EventModify( IntPtr hEvent, EventAction action );

		/// <summary><see cref="Symbol.Barcode.Reader"/> that this class operates on.</summary>
		private Reader		m_clsReader;

		/// <summary>Dispose state.</summary>
		private bool		m_bDisposed;

		/// <summary>The m_h close event.</summary>
		private ManualResetEvent m_hCloseEvent = new ManualResetEvent(true);

		/// <summary>The status thread running.</summary>
		internal bool StatusMonitoringThreadRunning;

		/// <summary>The m_b event firing thread running.</summary>
		internal bool m_bEventFiringThreadRunning;

		/// <summary>The m_h fire event.</summary>
		internal IntPtr m_hFireEvent = IntPtr.Zero;

		/// <summary>The m_h exit event firing thread.</summary>
		internal IntPtr m_hExitEventFiringThread = IntPtr.Zero;

		/// <summary>The m_h event firing done.</summary>
		private ManualResetEvent m_hEventFiringDone;

		/// <summary>The read mutex.</summary>
		private Mutex ReadMutex = new Mutex();

		/// <summary>The wait thread exit.</summary>
		private int MAX_WAIT_THREAD_EXIT = 1000;

		/// <summary>The m_b event firing done signalled.</summary>
		internal bool m_bEventFiringDoneSignalled = true;

		#endregion // Attributes

		#region Constructors

		/// <summary>Constructs a <see cref="Symbol.Barcode.Actions"/> instance associated with a specific reader.</summary>
		/// <param name="r"><see cref="Symbol.Barcode.Reader"/> associated with the <see cref="Symbol.Barcode.Actions"/> instance.</param>
		internal Actions( Reader r )
		{
			m_clsReader = r;
		}

		#endregion // Constructors

		#region Destructors

		/// <summary>Destructs a <see cref="Symbol.Barcode.Actions"/> instance.</summary>
		~Actions()
		{
			Dispose( false );
		}

		#endregion // Destructors

		#region Public Methods

		/// <summary>Release all resources used by this instance.</summary>
		public override void Dispose()
		{
			if( !m_bDisposed )
			{
				Dispose( true );
				GC.SuppressFinalize( this );
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>Release all resources used by this instance.</summary>
		/// <param name="disposing"></param>
		private void Dispose( bool disposing )
		{
			// Exceptions from Disable are swallowed so disposal and the finalizer always reach
			// m_bDisposed = true.
			try
			{
				Disable();
			}
			catch { }

			m_bDisposed = true;
		}

		#endregion //Public Methods

		#region Other Public Methods


		/// <summary>Enables access to the 1D scanner.</summary>
		public override void Enable()
		{
			if( m_clsReader.m_bEnabled ) 
				return;

			bool fOldCursor = Win32.WaitCursor;
			Win32.WaitCursor = true;

			try
			{
				if( !m_clsReader.Info.IsSimulating )
					m_clsReader.m_clsPInvokes.Enable();

				// The parameter objects are rebuilt on every enable, so settings held only in the
				// old objects are not carried over.
				m_clsReader.m_clsParameters = new ScanParamsAPI( m_clsReader );
				m_clsReader.m_clsDecoders = new DecoderAPI ( m_clsReader );
				m_clsReader.m_clsUPCEANParams = new UPCEANParamsAPI( m_clsReader );
				m_clsReader.m_clsVersion = new Version( m_clsReader );

				m_clsReader.m_clsReaderParameters = new ReaderParams( m_clsReader.m_hReader );
                            
				// Existing interface parameters are kept across enable cycles, because
				// GetParameters may have created them while the reader was disabled.
				if( m_clsReader.m_clsInterfaceParameters == null )
					m_clsReader.m_clsInterfaceParameters = new InterfaceParams( m_clsReader );

				try
				{
					// A failure here is ignored, and Enable still succeeds with m_clsRSM not
					// replaced.
					m_clsReader.m_clsRSM = new RSMAPI( m_clsReader );
				}
				catch { }

				m_clsReader.m_bEnabled = true;
                m_clsReader.m_bReading = false;

			}
			finally
			{
				Win32.WaitCursor = fOldCursor;
			}
		}


		/// <summary>Disables access to the 1D scanner.</summary>
		public override void Disable()
		{
			if( !m_clsReader.m_bEnabled)
				return;
			
			bool fOldCursor = Win32.WaitCursor;
			Win32.WaitCursor = true;

			try
			{
				// Pending reads are flushed before the driver is disabled.
				Flush();

				if( !m_clsReader.Info.IsSimulating )
					m_clsReader.m_clsPInvokes.Disable();

				// Cleared before waiting, because the status loop tests m_bEnabled to exit.
				// Without it the wait could not finish.
				m_clsReader.m_bEnabled = false;
			
				//Check to see if the status thread has terminated for sure.
				m_hCloseEvent.WaitOne();

				m_clsReader.StatusNotificationInitialized = false;
                m_clsReader.m_bReading = false;
			}
			finally
			{
				Win32.WaitCursor = fOldCursor;
			}
		}


		/// <summary>Reads a bar code with the given parameters.</summary>
		/// <param name="rd"><see cref="Symbol.Barcode.ReaderData"/> containing the form factor to read the bar code with and request data about the read.</param>
		public override void Read( Symbol.Generic.ReaderData rd )
		{
			if( !m_clsReader.m_bEnabled )
				throw new InvalidUsageException("The scanner not enabled, Call Enable() first.");

			//Configure the scanner's parameters.
			m_clsReader.m_clsParameters.SetParameters();
			m_clsReader.m_clsDecoders.SetParameters();
			m_clsReader.m_clsUPCEANParams.SetParameters();
			m_clsReader.m_clsReaderParameters.SetReaderParams();
			m_clsReader.m_clsInterfaceParameters.SetInterfaceParams();

			m_clsReader.m_clsReaderData = rd;
                        
			// StartReadThread returns false when a read is already outstanding on this ReaderData.
			if( ((ReaderData)rd).StartReadThread( this.m_clsReader ) )
			{
				// Gives the read thread 100 ms to start before returning.
				Thread.Sleep( 100 );
			}
			else
			{
				throw new InvalidRequestException("Read already pending");
			}
		}

		/// <summary>Flushes all pending reads.</summary>
		public override void Flush()
		{
			bool fOldCursor = Win32.WaitCursor;
			Win32.WaitCursor = true;

			try
			{
				// Returns early with no driver call when nothing is pending.
				if ( m_clsReader.Info.PendingReads == 0 ) 
				{
					return;
				}
				
				if ( !m_clsReader.Info.IsSimulating )
					m_clsReader.m_clsPInvokes.Flush();

				//If we don't wait for the read thread to exit the data returned is unintelligible
				while( m_clsReader.Info.PendingReads > 0 ) 
				{
					Thread.Sleep( 1 );
				}
			}
			finally
			{
				Win32.WaitCursor = fOldCursor;
			}
		}

		/// <summary>Cancels an requested read.</summary>
		/// <param name="rd"><see cref="Symbol.Barcode.ReaderData"/> to cancel.</param>
		public void CancelRead( Symbol.Barcode.ReaderData rd )
		{
			if( !m_clsReader.Info.IsSimulating )
			{
				m_clsReader.m_clsPInvokes.CancelRead( (uint) rd.RequestId );
                                
				// Polls at most 50 times at 20 ms, so it gives up after about 1000 ms even if
				// reads are still pending.
				int k = 0;
				while( m_clsReader.Info.PendingReads > 0 && k++ < 50 )
				{
					Thread.Sleep( 20 );
				}
			}
		}

		/// <summary>Toggles the state of the scanner's soft trigger.</summary>
		public void ToggleSoftTrigger()
		{
			if( !m_clsReader.m_bEnabled )
                throw new InvalidUsageException( "The scanner not enabled, Call Enable() first." );

			// Reading and writing SoftTrigger each go through Info, so toggling takes two driver
			// calls.
			m_clsReader.Info.SoftTrigger = !m_clsReader.Info.SoftTrigger;
		}


		/// <summary>Returns a new <see cref="Symbol.Barcode.ReaderData"/>.</summary>
		/// <returns><see cref="Symbol.Barcode.ReaderData"/> associated with the scanner.</returns>
		public override Symbol.Generic.ReaderData NewReaderData()
		{
			Symbol.Generic.ReaderData rd = 
				new Symbol.Barcode.ReaderData( ReaderDataTypes.Text, ReaderDataLengths.DefaultText ); 
			
			return rd;
		}

		/// <summary>This method sets the scanner parameters on the unit.</summary>
		public void SetParameters()
		{

			//How the parameters are set depends on what context they are being set in.
			//CASE I: The scanner is not enabled, only the interface parameters are set.
			if(!m_clsReader.m_bEnabled)
			{
				if(m_clsReader.m_clsInterfaceParameters.IsModified)
					m_clsReader.m_clsInterfaceParameters.SetInterfaceParams();

			//CASE II:	A read is pending, so first flush the pending read, and then start a new read. This will 
			//			SetParameters() as well.
			}
			else if(m_clsReader.Info.PendingReads > 0)
			{
				// A pending read is flushed, the parameters are applied, and the last ReaderData
				// is read again. Read then applies the parameters a second time.
				Flush();
				
				m_clsReader.m_clsParameters.SetParameters();
				m_clsReader.m_clsDecoders.SetParameters();
				m_clsReader.m_clsUPCEANParams.SetParameters();
				m_clsReader.m_clsReaderParameters.SetReaderParams();
				m_clsReader.m_clsInterfaceParameters.SetInterfaceParams();
				Read(m_clsReader.m_clsReaderData);

			//CASE III:	No read pending, just set the parameters.
			}
			else
			{
				m_clsReader.m_clsParameters.SetParameters();
				m_clsReader.m_clsDecoders.SetParameters();
				m_clsReader.m_clsUPCEANParams.SetParameters();
				m_clsReader.m_clsReaderParameters.SetReaderParams();
				m_clsReader.m_clsInterfaceParameters.SetInterfaceParams();
			}
		}


		/// <summary>This Method gets the Scalar1DScanner parameters from the unit if its enabled</summary>
		public void GetParameters()
		{
			//Added this if so you can get the Interface params without device being enabled
			if( !m_clsReader.m_bEnabled ) 
			{
				// A new InterfaceParams is only created here, not read from the device. An
				// existing one is refreshed.
				if( m_clsReader.m_clsInterfaceParameters == null )
				{
					m_clsReader.m_clsInterfaceParameters = new InterfaceParams(m_clsReader);
				}
				else
				{
					m_clsReader.m_clsInterfaceParameters.GetInterfaceParams();
				}
			}
            else
            {
                m_clsReader.m_clsParameters.GetScanParams();
			    m_clsReader.m_clsDecoders.GetParameters();
			    m_clsReader.m_clsUPCEANParams.GetParameters();
			    m_clsReader.m_clsReaderParameters.GetReaderParams();
			    m_clsReader.m_clsInterfaceParameters.GetInterfaceParams();
            }
		}

		/// <summary>This function will do a remote feedback using the given params</summary>
		public void DoRemoteFeedBack( RemoteFeedbackParams remoteFeedbackParams )
		{
			//Check to see if the scanner is enabled.
			if( !m_clsReader.m_bEnabled ) 
				throw new InvalidUsageException("The scanner not enabled, Call Enable() first.");

			if( !m_clsReader.Info.IsSimulating )
			{
				FEEDBACK_PARAMS fbp = new FEEDBACK_PARAMS();

				// Allocated and Used both equal the managed marshalled size of the struct.
				fbp.StructInfo.Allocated	= Marshal.SizeOf( typeof(FEEDBACK_PARAMS) );
				fbp.StructInfo.Used			= Marshal.SizeOf( typeof(FEEDBACK_PARAMS) );
				
				fbp.dwBeepTime           	= remoteFeedbackParams.m_nBeepTime;
				fbp.dwBeepFrequency		    = remoteFeedbackParams.m_nBeepFrequency;
				fbp.dwLedTime               = remoteFeedbackParams.m_nLEDTime;
				fbp.szWaveFile			    = remoteFeedbackParams.m_sWaveFile;
				// The pattern enums are passed as their numeric values. LEDPATTERN values from
				// 0x80 up are not single bit flags.
				fbp.dwBeepPattern		    = (uint)remoteFeedbackParams.m_eBeepPattern;
				fbp.dwLedPattern		    = (uint)remoteFeedbackParams.m_eLEDPattern;

				m_clsReader.m_clsPInvokes.SetRemoteFeedBack( ref fbp );
			}
		}

		#endregion  // Other Public Methods

		#region Internal Methods

		/// <summary>This function will get the current software trigger state</summary>
		internal bool GetSoftTrigger()
		{
			bool bValue = false;

			if( !m_clsReader.m_bEnabled ) 
				throw new InvalidUsageException("The scanner not enabled, Call Enable() first.");

			if( !m_clsReader.Info.IsSimulating )
				m_clsReader.m_clsPInvokes.GetSoftTrigger( ref bValue );

			return bValue;
		}




		/// <summary>This function will take the given value and the scanners software trigger setting</summary>
		internal void SetSoftTrigger(	bool bValue )
		{
			// No enabled check, unlike GetSoftTrigger.
			if( !m_clsReader.Info.IsSimulating )
				m_clsReader.m_clsPInvokes.SetSoftTrigger( bValue );					
		}


		/// <summary>This function will return a list of supported decoders</summary>
		internal void GetSupportedDecoders( ArrayList supportedDecodersList )
		{
			if( !m_clsReader.Info.IsSimulating )
			{ 
				DECODER_LIST dl = new DECODER_LIST();

				m_clsReader.m_clsPInvokes.GetSupportedDecoders( ref dl );

				supportedDecodersList.Clear();
			
				// Zero bytes are skipped, and POINTER, IMAGE, RESERVED_53 and CANPOSTAL are never
				// reported on hardware. The simulated list below does include POINTER.
				for( int i = 0; i < dl.Decoders.dwDecoderCount; i++ )
				{
					if( (int) dl.Decoders.Decoders[i] != 0 )
					{
						switch( (DecoderTypes) dl.Decoders.Decoders[i] )
						{
							case DecoderTypes.POINTER:   //Pointer not supported on 2D
							{
								break;
							}
							case DecoderTypes.IMAGE:  //Image not supported on 2D
							{
								break;
							}
							case DecoderTypes.RESERVED_53: //Not supported by current application
							{
								break;
							}
							case DecoderTypes.CANPOSTAL:  //Not supported by current application
							{
								break;
							}
							default:
							{
								supportedDecodersList.Add( (DecoderTypes)dl.Decoders.Decoders[i] );
								break;
							}
						}
					}
				} 
			}
			else
			{
				supportedDecodersList.Clear();
				supportedDecodersList.Add( DecoderTypes.UPCE0 );
				supportedDecodersList.Add( DecoderTypes.UPCA );
				supportedDecodersList.Add( DecoderTypes.MSI );
				supportedDecodersList.Add( DecoderTypes.EAN8 );
				supportedDecodersList.Add( DecoderTypes.EAN13 );
				supportedDecodersList.Add( DecoderTypes.CODABAR );
				supportedDecodersList.Add( DecoderTypes.CODE39 );
				supportedDecodersList.Add( DecoderTypes.D2OF5 );
				supportedDecodersList.Add( DecoderTypes.I2OF5 );
				supportedDecodersList.Add( DecoderTypes.CODE11 );
				supportedDecodersList.Add( DecoderTypes.CODE93 );
				supportedDecodersList.Add( DecoderTypes.CODE128 );
				supportedDecodersList.Add( DecoderTypes.PDF417 );
				supportedDecodersList.Add( DecoderTypes.TRIOPTIC39 );
				supportedDecodersList.Add( DecoderTypes.MICROPDF );
				supportedDecodersList.Add( DecoderTypes.WEBCODE );
				supportedDecodersList.Add( DecoderTypes.AZTEC );
				supportedDecodersList.Add( DecoderTypes.MICROQR );
				supportedDecodersList.Add( DecoderTypes.KOREAN_3OF5 );
				supportedDecodersList.Add( DecoderTypes.US4STATE );
				supportedDecodersList.Add( DecoderTypes.US4STATE_FICS );
				supportedDecodersList.Add( DecoderTypes.MATRIX_2OF5 );
				supportedDecodersList.Add( DecoderTypes.CHINESE_2OF5 );
				supportedDecodersList.Add( DecoderTypes.CUECODE );
				supportedDecodersList.Add( DecoderTypes.SIGNATURE );
				supportedDecodersList.Add( DecoderTypes.POINTER );
			}
		}


		/// <summary>This fuction will get the currently enabled decoder types</summary>
		internal void GetEnabledDecoders( ArrayList enabledDecodersList )
		{
			if( !m_clsReader.Info.IsSimulating )
			{
				DECODER_LIST dl = new DECODER_LIST();
				dl.StructInfo.Allocated = Marshal.SizeOf( dl );
				// Only the 8-byte header is marked used on input. Allocated tells the driver how
				// much room it may fill.
				dl.StructInfo.Used = 8;

				m_clsReader.m_clsPInvokes.GetEnabledDecoders( ref dl );
			
				enabledDecodersList.Clear();

				for( int i = 0; i < (int)dl.Decoders.dwDecoderCount; i++ )
				{
					if( (int) dl.Decoders.Decoders[i] != 0 )
					{
						enabledDecodersList.Add( (DecoderTypes)dl.Decoders.Decoders[i] );
					}
				}
			}
			else
			{
				// In simulation every supported decoder is reported as enabled.
				GetSupportedDecoders( enabledDecodersList );
			}
		}

		/// <summary>This fuction will set the enabled decoder types</summary>
		internal void SetEnabledDecoders( ArrayList enabledDecoders )
		{
			if( !m_clsReader.Info.IsSimulating )
			{
				DECODER_LIST dl = new DECODER_LIST();
				// Fixed at 128 slots. More than 128 enabled decoders throws
				// IndexOutOfRangeException before the driver call.
				dl.Decoders.Decoders = new byte[128];
				// Entries are cast to DecoderTypes and then to byte, so the list must hold
				// DecoderTypes values or the unboxing cast throws.
				dl.Decoders.dwDecoderCount = (uint) enabledDecoders.Count;
				for (int i = 0; i < enabledDecoders.Count; i++)
				{
					dl.Decoders.Decoders[i] = (byte)((DecoderTypes)(enabledDecoders[i]));
				}
				dl.StructInfo.Allocated = Marshal.SizeOf( dl );
				dl.StructInfo.Used = Marshal.SizeOf( dl );

				m_clsReader.m_clsPInvokes.SetEnabledDecoders( ref dl );
			}
		}


		/// <summary>This fuction will return Device specific info</summary>
		internal void GetDeviceInfo( Info info )
		{
			//Call the PINVOKE function
			DEVICE_INFO di = new DEVICE_INFO();
			m_clsReader.m_clsPInvokes.GetDeviceInfo( ref di );

			//Convert the results into something more usefull.
			int nSize = 0;
			// nSize tracks how many bytes of DEVICE_INFO the fields read so far occupy, starting
			// with the 8-byte struct header. It is then compared with StructInfo.Used to see
			// whether the driver filled the trailing field.
			nSize += 8;
			// Zero decoder bytes are skipped, so their array slots keep the default value 0, not a
			// removed entry. The array length always equals dwDecoderCount.
			info.m_Decoders = new DecoderTypes[ di.Decoders.dwDecoderCount ];
			for( int i = 0; i < di.Decoders.dwDecoderCount; i++ )
			{
				if( (int) di.Decoders.Decoders[i] != 0 )
				{
					info.m_Decoders[i] = (DecoderTypes)di.Decoders.Decoders[i];
				}
			}
			nSize += Marshal.SizeOf( typeof(DECODERS) );
			
			ArrayList sbw = new ArrayList();
			// NORMAL is always listed. Bit 1 adds NARROW and bit 2 adds WIDE, so
			// dwSupportedBeamWidths = 3 gives NORMAL, NARROW, WIDE.
			sbw.Add( BEAM_WIDTH.NORMAL );
			if( ( di.dwSupportedBeamWidths & 1 ) == 1 )
			{
				sbw.Add( BEAM_WIDTH.NARROW );
			}
			if( ( di.dwSupportedBeamWidths & 2 ) == 2 )
			{
				sbw.Add( BEAM_WIDTH.WIDE );
			}
			info.m_SupportedBeamWidths = (BEAM_WIDTH[])sbw.ToArray( typeof( BEAM_WIDTH ) );
			nSize += 4;

			info.m_bAimModeSupported = Convert.ToBoolean( di.bAimMode );
			nSize += 4;

			info.m_bDirectionSupported = Convert.ToBoolean( di.bDirection );
			nSize += 4;

			info.m_bFeedbackSupported = Convert.ToBoolean( di.bFeedback );
			nSize += 4;

			info.m_SupportedImageFormats = (int)di.dwSupportedImageFormats;
			nSize += 4;

			info.m_MaxImageRect.Left = di.MaxImageRect.left;
			info.m_MaxImageRect.Top = di.MaxImageRect.top;
			info.m_MaxImageRect.Right = di.MaxImageRect.right;
			info.m_MaxImageRect.Bottom = di.MaxImageRect.bottom;
			nSize += Marshal.SizeOf(typeof(RECT));

			info.m_bDPMCapable = Convert.ToBoolean( di.dwDPMCapable );
			nSize += 4;

			info.m_bViewFinderCapable = Convert.ToBoolean( di.bViewfinder );
			nSize += 4;

			// bAdaptiveScanning is read only if Used reaches at least 4 bytes past viewfinder. For
			// example, with a DECODERS size of D and a RECT size of 16, that needs Used >= 8 + D +
			// 20 + 16 + 8 + 4. Otherwise m_bAdaptiveScanning keeps its prior value.
			if( (di.StructInfo.Used - nSize) >= 4 )
			{
				info.m_bAdaptiveScanning = Convert.ToBoolean( di.bAdaptiveScanning );
			}
		}

		#endregion  // Internal Methods

		#region Private Methods

		#region Replacement for EVENT PInvokes

		/// <summary>This fuction will wait on the eventStatus and fireEvent to fire off scanner events.</summary>
		internal void StartEventFiringThread() 
		{
			if( !m_bEventFiringThreadRunning )
			{
				if(	m_clsReader.m_eStatus != null || m_clsReader.m_eRead != null ) 
				{
					m_clsReader.m_EventInvokeControl = new Control();
					m_clsReader.m_EventInvokeControl.CreateControl();
					m_clsReader.m_EventQ =  new ArrayList();
					m_bEventFiringDoneSignalled = false;

					// The flag is set here, before the thread starts, so a second call made before
					// EventFiringThread runs does not start a second thread. The handles it waits
					// on are created here too, so an event raised before the thread runs is kept.
					m_bEventFiringThreadRunning = true;

					// Both events are manual-reset (manualReset = 1) and start non-signalled. Each must be
					// reset explicitly after it wakes the wait, or WaitForMultipleObjects would return at
					// once on every pass.
					m_hFireEvent = CreateEvent( IntPtr.Zero, 1, 0, null );
					m_hExitEventFiringThread = CreateEvent( IntPtr.Zero, 1, 0, null );
					
					(new Thread( new ThreadStart(EventFiringThread) )).Start();
				}
			}
		}

		/// <summary>This function will stop the firing threads</summary>
		internal void StopEventFiringThread() 
		{
			// Requires both the running flag and the exit handle.
			if( m_bEventFiringThreadRunning && m_hExitEventFiringThread != IntPtr.Zero ) 
			{
				// Created before the exit event is set, so the thread finds it non-null when it
				// finishes and can signal completion through it.
				m_hEventFiringDone = new ManualResetEvent( false );

				SetEvent( m_hExitEventFiringThread );
					
				// Waits at most MAX_WAIT_THREAD_EXIT (1000 ms). On timeout,
				// m_bEventFiringDoneSignalled stays false and the thread may still be running when
				// this returns.
				if( m_hEventFiringDone.WaitOne( MAX_WAIT_THREAD_EXIT,false ) == true )	
				{
					m_bEventFiringDoneSignalled = true;
					m_hEventFiringDone.Reset();
				}
				
				m_hEventFiringDone = null;
			}
		}

		/// <summary>This function will be called by the parent device when an event occurs</summary>
		private void EventFiringThread() 
		{
			m_bEventFiringThreadRunning = true;

			IntPtr[] ht = new IntPtr[2];
			ht[0] = m_hFireEvent;
			ht[1] = m_hExitEventFiringThread;

			while(true) 
			{

				//Wait forever on either handle
				uint dwEvent = WaitForMultipleObjects( (uint)ht.Length,
															ht,
															false,
															uint.MaxValue );

            

				switch (dwEvent) 
				{
				
					case 0:		//Fire Event
					{
						// Reset before the queue is drained, so a SetEvent from a producer during
						// the drain leaves the event signalled and is not lost.
						ResetEvent( m_hFireEvent );
						
						if( m_clsReader.m_EventQ == null )
							break;

						while( true )
						{
							object o = null;

							// Only a peek. The item stays at the head while its handler runs on
							// the UI thread, so the lock is not held across Control.Invoke.
							lock( m_clsReader.m_EventQ )
							{
								if(m_clsReader.m_EventQ.Count>0)
									o = m_clsReader.m_EventQ[0];
							}

							if( o == null )
								break;

							//Tell UI we have Reads available to be read
							if( m_clsReader.m_eRead != null && m_clsReader.m_EventInvokeControl != null && ((EventQueueItem) o).objDataType == EventQueueItemType.BARCODE_DATA )
							{
								ControlInvoke( m_clsReader.m_EventInvokeControl, 
									m_clsReader.m_eRead, new object[] { this, new EventArgs() } );
							}
 
							if( m_clsReader.m_eStatus != null && m_clsReader.m_EventInvokeControl != null && ((EventQueueItem) o).objDataType == EventQueueItemType.STATUS_DATA )
							{
								ControlInvoke( m_clsReader.m_EventInvokeControl, m_clsReader.m_eStatus, new object[] { this, new EventArgs() } );
							}

							if( m_clsReader.m_EventQ != null )
							{
								lock (m_clsReader.m_EventQ)
								{
									// Removes the item only if it is still at the head. A Clear on
									// exit between the peek and this point would otherwise make
									// RemoveAt drop an unrelated item or throw.
									if( m_clsReader.m_EventQ.Count>0 && o == m_clsReader.m_EventQ[0])
										m_clsReader.m_EventQ.RemoveAt(0);
								}
							}
						}

						break;
					}
					
					case 1:		//Exit Event
					{
						//Required to move WAIT_OBJECT_0 to non signaled state
						ResetEvent( m_hExitEventFiringThread );

						if( m_clsReader.m_EventQ != null )
						{
							lock (m_clsReader.m_EventQ)
							{
								// Pending events are discarded, not delivered, when the thread
								// exits.
								m_clsReader.m_EventQ.Clear();
							}
							m_clsReader.m_EventQ = null;
						}

						if( m_hEventFiringDone != null )
						{
							m_hEventFiringDone.Set();
						}

						// Cleared last, after the done event is set, so StartEventFiringThread can
						// start a new thread only after this one has stopped using the queue.
						m_bEventFiringThreadRunning = false;
						return;
					}
					
					default:
						break;
				}
			}
		}

		internal class EventQueueItem
		{
			internal object objData;
			internal EventQueueItemType objDataType = EventQueueItemType.UNDEFINED;

			internal EventQueueItem(object obj, EventQueueItemType it)
			{
				this.objData = obj;
				this.objDataType = it;
			}
		}

		internal enum EventQueueItemType 
		{
			BARCODE_DATA, STATUS_DATA, UNDEFINED = 255
		}




		internal void ControlInvoke( Control control, Delegate method, params Object[] args) 
		{
			try
			{
				// Invoke blocks this worker thread until the handler finishes on the control's UI
				// thread.
				control.Invoke( method, args );
			}
			catch( ObjectDisposedException e )
			{
				Type type = null;
				try 
				{
					// Reading Handle on a disposed control throws ObjectDisposedException a second
					// time. Getting that same type back confirms the control is gone, and the
					// event is then dropped. Any other exception type rethrows the original
					// exception.
					IntPtr hWnd = control.Handle; //Triggers second ODE is window not created.
					hWnd = hWnd; //to eliminate compiler warning.
					throw e;      //Rethrow original exception
				}
				catch( Exception e1 )
				{
					type = e1.GetType();
					if(type.FullName != "System.ObjectDisposedException" )
						throw e;
				}
				//Control handle has been destroyed while trying to invoke.  This means we have lost the old scanner
				//so just drop the event - better to lose the event than hang and require a reboot
			}
			catch( NullReferenceException e )
			{
				//Control handle has been destroyed while trying to invoke.  This means we have lost the old scanner
				//so just drop the event - better to lose the event than hang and require a reboot
				//Also must check to see if the delegate is null because some callers follow the serialization method which
				//calls this within a BeginInvoke, which uses another thread, whant happens is sometimes the delegate
				//is set to null before we are able to run, so we need to check it.
				if( method != null)
				{
					throw e;
				}
			}
		}


		internal static bool SetEvent( IntPtr hEvent )
		{
			// EventModify returns nonzero on success, so the result converts straight to bool.
			return Convert.ToBoolean( EventModify( hEvent, Actions.EventAction.EVENT_SET ) );
		}

		internal static bool ResetEvent( IntPtr hEvent )
		{
			return Convert.ToBoolean( EventModify( hEvent, Actions.EventAction.EVENT_RESET ) );
		}

		#endregion // Replacement for Events.

		#region Status Monitoring Thread.

		internal void StartStatusThread()
		{
			if( StatusMonitoringThreadRunning == false )
			{
				// The flag is set after queuing, and StatusThread sets it again itself. Two calls
				// racing past the check could each queue a thread.
				ThreadPool.QueueUserWorkItem( new WaitCallback( StatusThread ) );
				StatusMonitoringThreadRunning = true;
			}
		}

		private void StatusThread( object state )
		{
			StatusMonitoringThreadRunning = true;

			//Reset the close event, a flag that we will set the WaitOne an Disable method is pending.
			m_hCloseEvent.Reset();

			EventTypes et = EventTypes.STATE_CHANGE;
			States st = States.BT_CONNECTION_STATE_CONNECTED;
			AccessBarcodeStatus a = new AccessBarcodeStatus();
			Results r = Results.SUCCESS;

			if( !m_clsReader.Info.IsSimulating )
			{
				if( !m_clsReader.StatusNotificationInitialized )
				{
					//Initialize the system
					r = m_clsReader.m_clsPInvokes.InitEvent();
					if( r == Results.SUCCESS )
					{
						m_clsReader.StatusNotificationInitialized = true;
					}
				}
			}

			// The loop ends on an ERROR event, on Disable, on a failed init, or when the status
			// handler is removed. Any of these then signals m_hCloseEvent below.
			while( et != EventTypes.ERROR && m_clsReader.m_bEnabled == true && r == Results.SUCCESS && m_clsReader.m_eStatus != null )
			{
				string strMessage = "Unknown" ;

				if( m_clsReader.Info.IsSimulating )
				{
					// Simulation emits a synthetic state change every 2000 ms, stepping through
					// States in enum order and wrapping from ERROR back to
					// BT_CONNECTION_STATE_CONNECTED.
					Thread.Sleep(2000);
					et = EventTypes.STATE_CHANGE;

					if( st == States.ERROR )
						st = States.BT_CONNECTION_STATE_CONNECTED;
					else
						st = st + 1;
				}
				else
				{
					// WaitEvent blocks until the driver reports an event. A false return ends the
					// loop, and Disable is then released.
					if( !m_clsReader.m_clsPInvokes.WaitEvent( a ) )
					{
						break;
					}

					et = (EventTypes)a[0];
					st = (States)a[1];

					if( et == EventTypes.STATE_CHANGE)
					{
						// Only AIMING and READY count as reading. Every other state change clears
						// m_bReading.
						if( ( st == States.AIMING ) || ( st == States.READY ) )
							m_clsReader.m_bReading = true;
						else
							m_clsReader.m_bReading = false;
					}
				}

 
				switch( et )
				{
					case EventTypes.ERROR:
						strMessage = "Event Error";
						break;
					case EventTypes.STATE_CHANGE:
						switch( st )
						{
							case States.BT_CONNECTION_STATE_CONNECTED:
								strMessage = "State = Stopped";
								break;
							case States.IDLE:
								strMessage = "State = Idle";
								break;
							case States.WAITING:
								strMessage = "State = Waiting";
								break;
							case States.READY:
								strMessage = "State = Ready";
								break;
							case States.AIMING:
								strMessage = "State = Aiming";
								break;
							case States.EMPTY:
								strMessage = "State = Gas Tank Empty";
								break;
						}
						break;	
					case EventTypes.ACTIVITY:
						strMessage = "Activity";
						break;
					case EventTypes.IMAGE_CAPTURE:
						strMessage = "Image Capture";
						break;
					case EventTypes.IMAGE_ERROR:
						strMessage = "Image Error";
						break;
					case EventTypes.SEQUENCE_START:
						strMessage = "Sequence Start";
						break;
					case EventTypes.SEQUENCE_CONTINUE:
						strMessage = "Sequence Continue";
						break;
					case EventTypes.SEQUENCE_FAIL:
						strMessage = "Sequence Fail";
						break;
					case EventTypes.SEQUENCE_ERROR:
						strMessage = "Sequence Error";
						break;
					case EventTypes.SEQUENCE_DUPLICATE:
						strMessage = "Sequence Duplicate";
						break;
					case EventTypes.SEQUENCE_INVALID:
						strMessage = "Sequence Invalid";
						break;
					case EventTypes.BT_CONNECTION_STATE_CHANGE:
						switch( st )
						{
							case States.BT_CONNECTION_STATE_DISCONNECTED:
								strMessage = "State = Bluetooth Scanner disconnected";
								break;
							case States.BT_CONNECTION_STATE_CONNECTED:
								strMessage = "State = Bluetooth Scanner connected";
								break;
						}
						break;
					default:
						// Unknown event types are not queued. The short sleep keeps repeated
						// unknown events from spinning the loop.
						Thread.Sleep( ( 100 ) );
						continue;
				}
				
				// The queue exists only while the event firing thread runs. Without it the status
				// event is dropped, not buffered.
				if( m_clsReader.m_eStatus != null && m_clsReader.m_EventQ != null )
				{
					lock( m_clsReader.m_EventQ )
					{
						m_clsReader.m_EventQ.Add( new Actions.EventQueueItem( new BarcodeStatus( et, st, strMessage ), EventQueueItemType.STATUS_DATA ) );
					}

					// Wakes EventFiringThread. The event is manual-reset, so several adds before
					// it wakes are delivered in one drain.
					SetEvent( m_hFireEvent );
				}			
			}

			// Set the event that should unblock Disable().
			m_hCloseEvent.Set();
			StatusMonitoringThreadRunning = false;		
		}

		#endregion


		public class RemoteFeedbackParams
		{
			internal uint m_nBeepTime;
			internal uint m_nBeepFrequency;
			internal uint m_nLEDTime;
			internal string m_sWaveFile = string.Empty;
			internal BEEPPATTERN m_eBeepPattern;
			internal LEDPATTERN m_eLEDPattern;				

			[ CLSCompliant( false ) ]
			public uint BeepTime
			{
				get
				{
					return m_nBeepTime;
				}
				set
				{
					m_nBeepTime = value;
				}
			}
			
			[ CLSCompliant(false) ]
			public uint BeepFrequency
			{
				get
				{
					return m_nBeepFrequency;
				}
				set
				{
					m_nBeepFrequency = value;
				}		
			}

			[ CLSCompliant(false) ]
			public uint LEDTime
			{
				get
				{
					return m_nLEDTime;
				}
				set
				{
					m_nLEDTime = value;
				}
			}

			public string WaveFile
			{
				get
				{
					return m_sWaveFile;
				}
				set
				{
					m_sWaveFile = value;
				}
			}

			public BEEPPATTERN BeepPattern
			{
				get
				{
					return m_eBeepPattern;
				}
				set
				{
					m_eBeepPattern = value;
				}
			}

			public LEDPATTERN LEDPattern
			{
				get
				{
					return m_eLEDPattern;
				}
				set
				{
					m_eLEDPattern = value;
				}
			}
		}


		/// <summary>The beep patterns that can be played with a remote feedback call.</summary>
		public enum BEEPPATTERN
		{
			BEEP_PATTERN_ONE_SHORT_HIGH = 0,
			BEEP_PATTERN_TWO_SHORT_HIGH = 1,
			BEEP_PATTERN_THREE_SHORT_HIGH = 2,
			BEEP_PATTERN_FOUR_SHORT_HIGH = 3,
			BEEP_PATTERN_FIVE_SHORT_HIGH = 4,
			BEEP_PATTERN_ONE_SHORT_LOW = 5,
			BEEP_PATTERN_TWO_SHORT_LOW = 6,
			BEEP_PATTERN_THREE_SHORT_LOW = 7,
			BEEP_PATTERN_FOUR_SHORT_LOW = 8,
			BEEP_PATTERN_FIVE_SHORT_LOW = 9,
			BEEP_PATTERN_ONE_LONG_HIGH = 10,
			BEEP_PATTERN_TWO_LONG_HIGH = 11,
			BEEP_PATTERN_THREE_LONG_HIGH = 12,
			BEEP_PATTERN_FOUR_LONG_HIGH = 13,
			BEEP_PATTERN_FIVE_LONG_HIGH = 14,
			BEEP_PATTERN_ONE_LONG_LOW = 15,
			BEEP_PATTERN_TWO_LONG_LOW = 16,
			BEEP_PATTERN_THREE_LONG_LOW = 17,
			BEEP_PATTERN_FOUR_LONG_LOW = 18,
			BEEP_PATTERN_FIVE_LONG_LOW = 19,
			BEEP_PATTERN_FAST_WARBLE = 20,
			BEEP_PATTERN_SLOW_WARBLE = 21,
			BEEP_PATTERN_MIX1 = 22,
			BEEP_PATTERN_MIX2 = 23,
			BEEP_PATTERN_MIX3 = 24,
			BEEP_PATTERN_MIX4 = 25,
		} ;

		/// <summary>The led patterns that can be played with a remote feedback call.</summary>
		public enum LEDPATTERN
		{
			LED_PATTERN_DECODE = 0x00000001,
			LED_PATTERN_LED1 = 0x00000002,
			LED_PATTERN_LED2 = 0x00000004,
			LED_PATTERN_LED3 = 0x00000008,
			LED_PATTERN_LED4 = 0x00000010,
			LED_PATTERN_LED5 = 0x00000020,
			LED_PATTERN_LED6 = 0x00000040,
			LED_PATTERN_BLACK = 0x00000080,
			LED_PATTERN_PULSE_GREEN = 0x00000081,
			LED_PATTERN_PULSE_YELLOW = 0x00000082,
			LED_PATTERN_PULSE_RED = 0x00000083,
			LED_PATTERN_GREEN = 0x00000084,
			LED_PATTERN_YELLOW = 0x00000085,
			LED_PATTERN_RED = 0x00000086,
			LED_PATTERN_ALT_GB = 0x00000087,
			LED_PATTERN_ALT_YB = 0x00000088,
			LED_PATTERN_ALT_RB = 0x00000089,
			LED_PATTERN_ALT_GY = 0x0000008A,
			LED_PATTERN_ALT_YR = 0x0000008B,
			LED_PATTERN_ALT_RG = 0x0000008C,
			LED_PATTERN_ALT_RYG	= 0x0000008D,
			LED_PATTERN_ALT_GYB	= 0x0000008E,
			LED_PATTERN_ALT_YRG = 0x0000008F,
			LED_PATTERN_ALT_RGB = 0x00000090,
			LED_PATTERN_ALT_RYGB = 0x00000091,
		}

		#endregion  // Private Methods
	}
}
