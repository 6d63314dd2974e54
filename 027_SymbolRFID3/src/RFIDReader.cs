using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates an RFID reader.
	/// </summary>
	public class RFIDReader 
	{



		#region Constructors and related functions

		/// <summary>
		/// Count of lock data fields used by tag lock operations.
		/// </summary>
		internal const int NUM_LOCK_DATA_FIELDS = 5;
		
		internal IntPtr				m_hReaderHandle						= (IntPtr)0;

		// RFIDReader properties
		private uint				m_nPort								= 0;
		/// <summary>
		/// Passed unchanged to the native connect and accept calls, so it only takes effect on the
		/// next connection.
		/// </summary>
		private uint				m_nTimeout							= 0;
		private string				m_sHostName							= null;

		private bool				m_bDisposed							= false;
		private bool				m_bIsConnected						= false;

		// member classes
		private Config				m_Config							= null;
		private Actions				m_Actions							= null;
		private Events				m_Events							= null;
		private ReaderCapabilities	m_ReaderCapabilities				= null;
		private VersionInfo			m_VersionInfo						= null;
		IntPtr						m_pTagDataStruct					= IntPtr.Zero;

		/// <summary>
		/// Constructor for RFIDReader class.
		/// Initializes member variables not initialized by constructor for inbanded parameters.
		/// </summary>
		public RFIDReader()
		{
			InitRFID();
		}

		/// <summary>
		/// Constructor for RFIDReader class.
		/// Initializes member variables not initialized by constructor for outbanded parameters.
		/// </summary>
		/// <param name="hostName">DNS name or IP Address of RFID Reader</param>
		/// <param name="port">Service port to connect with on the RFID Reader</param>
		/// <param name="timeoutMilliseconds">Timeout threshold in milliseconds, for methods on this object dealing with communication with the RFID Reader</param>
		public RFIDReader(string hostName, uint port, uint timeoutMilliseconds)
		{
			m_sHostName = hostName;
			m_nPort = port;
			m_nTimeout = timeoutMilliseconds;
			// Every property getter except the connection settings throws until Connect or
			// AcceptConnection runs.
			m_bDisposed = true;
		}

		/// <summary>
		/// Creates each member object only if it is missing, so calling this again on reconnect
		/// reuses the existing instances.
		/// </summary>
		private void InitRFID()
		{
			m_hReaderHandle = IntPtr.Zero;
			m_bDisposed = false;
			m_bIsConnected = false;
			
			if (m_Events == null)
			{
				this.m_Events = new Events();
			}
			
			if (m_Config == null)
			{
				this.m_Config = new Config();
			}
			
			if (m_Actions == null)
			{
				this.m_Actions = new Actions();
			}

			if (m_VersionInfo == null)
			{
				this.m_VersionInfo = new VersionInfo();
			}

			if (m_ReaderCapabilities == null)
			{
				this.m_ReaderCapabilities = new ReaderCapabilities();
			}
			
		}

		/// <summary>
		/// Each member object gets its own copy of the handle, so every one of them must be updated
		/// after any new connection.
		/// </summary>
		private void PostConnectInitialize()
		{
			m_bIsConnected = true;
			m_Events.RfidConnectionState = RfidConnectionState.CONNECTED;			
			
			// Pass handles to the RFIDReader properties
			m_ReaderCapabilities.m_hReaderHandle					= m_hReaderHandle;
			m_Config.m_hReaderHandle                                = m_hReaderHandle;
			m_Actions.m_hReaderHandle                               = m_hReaderHandle;
			m_Actions.Inventory.m_hReaderHandle						= m_hReaderHandle;
			m_Actions.TagAccess.m_hReaderHandle						= m_hReaderHandle;
            m_Actions.TagLocationing.m_hReaderHandle                = m_hReaderHandle;
            m_Actions.PortalDirectionality.m_hReaderHandle          = m_hReaderHandle;
            m_Actions.PreFilters.m_hReaderHandle                    = m_hReaderHandle;

			m_Events.m_hReaderHandle                                = m_hReaderHandle;
            m_Events.m_sHostName                                    = m_sHostName;

			m_VersionInfo.m_hReaderHandle							= m_hReaderHandle;

			m_Actions.TagAccess.OperationSequence.m_hReaderHandle	= m_hReaderHandle;

			m_Actions.TagAccess.NXP.m_hReaderHandle					= m_hReaderHandle;
			m_Actions.TagAccess.Fujitsu.m_hReaderHandle				= m_hReaderHandle;
			m_Actions.TagAccess.Impinj.m_hReaderHandle				= m_hReaderHandle;

			// Capabilities must be read before Config gets them and before the trace level is set,
			// because the later steps depend on them.
			m_ReaderCapabilities.GetReaderCaps();
			m_Config.m_ReaderCaps = m_ReaderCapabilities;
			m_Config.TraceLevel = TRACE_LEVEL.TRACE_LEVEL_OFF;

			// Config calls InitTagStorage back whenever tag storage settings change, so the tag
			// buffer is allocated again.
			m_Config.Init(new Config.TagStorageSettingsChangeHandler(this.InitTagStorage));
			m_Actions.Init();
			m_Events.Init();
			m_Actions.TagAccess.Init();
			m_Actions.TagAccess.OperationSequence.Init();

			// InitTagStorage goes through the Actions and Events properties, which throw unless
			// the reader is already marked connected, so it must follow the state change above.
			InitTagStorage();
			m_Actions.m_IsUTCClockSupported						= m_Config.m_ReaderCaps.IsUTCClockSupported;
			m_Actions.TagAccess.m_IsUTCClockSupported			= m_Config.m_ReaderCaps.IsUTCClockSupported;
			m_Events.m_IsUTCClockSupported						= m_Config.m_ReaderCaps.IsUTCClockSupported;

			m_Actions.TagAccess.NXP.m_IsUTCClockSupported		= m_Config.m_ReaderCaps.IsUTCClockSupported;
			m_Actions.TagAccess.Fujitsu.m_IsUTCClockSupported	= m_Config.m_ReaderCaps.IsUTCClockSupported;
			m_Actions.TagAccess.Impinj.m_IsUTCClockSupported	= m_Config.m_ReaderCaps.IsUTCClockSupported;
		}

		/// <summary>
		/// Destructor for RFIDReader class.
		/// </summary>
		~RFIDReader()
		{
			Dispose(false);
		}

		///<summary>
		/// Disposer for RFIDReader class.
		/// </summary>
		public void Dispose()
		{
			if (m_bDisposed)
			{
				throw new System.Exception("Dispose : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}
			Dispose(true);
		}
		/// <summary>
		/// Passing true only disconnects; passing false releases the member objects and the tag
		/// buffer. Either way the object ends up marked disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!m_bDisposed)
			{
				if (disposing)
				{
					if (this.IsConnected)
					{
						this.Disconnect();
					}
				}
				else
				{
					// Member objects are set to null after release, so any later access through
					// them throws NullReferenceException.
					m_Events.Dispose();
					m_Events = null;

					m_Config.Dispose();
					m_Config = null;

					m_Actions.Dispose();
					m_Actions = null;
			
					m_VersionInfo.Dispose();
					m_VersionInfo = null;
			
					m_ReaderCapabilities.Dispose();
					m_ReaderCapabilities = null;
					if(m_pTagDataStruct != IntPtr.Zero)
					{
						// The tag buffer is freed through the reader handle, so this must run
						// before the native disconnect.
						CAPIAccess.DeallocateTag(m_hReaderHandle, m_pTagDataStruct);
						m_pTagDataStruct = IntPtr.Zero;
					}
				}
				m_bDisposed = true;
				
			}
		}

		#endregion
		#region Properties
		/// <summary>
		/// Service port of RFID Reader.
		/// Can be specified only before connection
		/// </summary>
		public uint Port
		{
			set 
			{ 
				m_nPort = value;
			}
			get
			{
				return(m_nPort);
			}
		}

		/// <summary>
		/// Timeout for RFID Reader communications, in milliseconds.
		/// Can be specified only before connection
		/// </summary>
		public uint TimeoutMilliseconds
		{
			set 
			{ 
				m_nTimeout = value;			
			}
			get
			{
				return(m_nTimeout);
			}
		}

		/// <summary>
		/// The hostname of the RFID Reader
		/// </summary>
		public string HostName
		{
			set 
			{ 
				m_sHostName = value;
			}
			get
			{
				return(m_sHostName);
			}
		}

		/// <summary>
		/// Indicates whether the RFIDReader is connected(ready for operations) or not(disconnected).
		/// </summary>
		public bool IsConnected
		{
			// Recomputes the flag on every read from the disposed state and the event connection
			// state.
			get
			{
				if (m_bDisposed)
				{
					m_bIsConnected = false;
				}
				else if (m_Events.RfidConnectionState == RfidConnectionState.CONNECTED)
				{
					m_bIsConnected = true;
				}
				else
				{
					m_bIsConnected = false;
				}
				return (m_bIsConnected);
			}
		}


		/// <summary>
		/// Access the config settings of the RFIDReader
		/// </summary>
		public Config Config 
		{
			get 
			{ 
				
				if (m_bDisposed)
				{
					throw new InvalidUsageException("Config : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}
				if (!IsConnected)
				{
					throw new InvalidUsageException("Config : ", Resources.GetString("ERROR_READER_NOTCONNECTED"));
				}
				return(m_Config);
			}
		}
		
		/// <summary>
		/// Access the actions that can be performed with the RFIDReader
		/// </summary>
		public Actions Actions 
		{
			get 
			{
				
				if (m_bDisposed)
				{
					throw new InvalidUsageException("Actions : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}
				if (!IsConnected)
				{
					throw new InvalidUsageException("Actions : ", Resources.GetString("ERROR_READER_NOTCONNECTED"));
				}
				return(m_Actions);
			}
		}

		/// <summary>
		/// Access the events enabled for the RFIDReader
		/// </summary>
		public Events Events 
		{
			get 
			{
				
				if (m_bDisposed)
				{
					throw new InvalidUsageException("Events : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}
				if (!IsConnected)
				{
					throw new InvalidUsageException("Events : ", Resources.GetString("ERROR_READER_NOTCONNECTED"));
				}
				return(m_Events);
			}
		}

		/// <summary>
		/// Access the reader capabilities of the RFIDReader
		/// </summary>
		public ReaderCapabilities ReaderCapabilities
		{
			get 
			{
				
				if (m_bDisposed)
				{
					throw new InvalidUsageException("ReaderCapabilites : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}
				if (!IsConnected)
				{
					throw new InvalidUsageException("ReaderCapabilites : ", Resources.GetString("ERROR_READER_NOTCONNECTED"));
				}
				return(m_ReaderCapabilities);
			}

			
		}

		public VersionInfo VersionInfo 
		{
			get 
			{   
				if (m_bDisposed)
				{
					throw new InvalidUsageException("VersionInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}
				if (!IsConnected)
				{
					throw new InvalidUsageException("VersionInfo : ", Resources.GetString("ERROR_READER_NOTCONNECTED"));
				}
				return(m_VersionInfo);
			}

		}
		#endregion

		/// <summary>
		/// Internal method that initialises the data structure to hold returned tag information
		/// </summary>
		internal void InitTagStorage()
		{
			// Any existing buffer is freed before a new one is allocated, so only one buffer is
			// held per reader.
			if(m_pTagDataStruct == IntPtr.Zero)
			{
				m_pTagDataStruct = CAPIAccess.AllocateTag(m_hReaderHandle);
			}
			else
			{
				CAPIAccess.DeallocateTag(m_hReaderHandle, m_pTagDataStruct);
				m_pTagDataStruct = CAPIAccess.AllocateTag(m_hReaderHandle);
			}
			// All three consumers get the same pointer, so they must all be given the new one
			// after each reallocation.
			this.Actions.InitTagStorage(ref m_pTagDataStruct);
			this.Events.InitTagStorage(ref m_pTagDataStruct);
			this.Actions.TagAccess.InitTagStorage(ref m_pTagDataStruct);
		
		}

		/// <summary>
		/// Method to connect to an RFID Reader with specified settings(outbanded). 
		/// Can be called only in the connection idle state
		/// You can connect to an RFID Reader with specified settings(outbanded) by specifying the same when you create a raf::rfid::RFIDReader 
		/// or by changing the settings of an existing RFIDReader.
		/// </summary>
		public void Connect()
		{
			// InitRFID runs first, so Connect also works on an object created with host, port and
			// timeout values.
			IntPtr hPreviousHandle = m_hReaderHandle;
			InitRFID();
			if (m_bDisposed)
			{
				throw new InvalidUsageException("Connect : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// A reader-initiated disconnection counts as idle, so it allows a fresh connect.
			if (m_Events.RfidConnectionState != RfidConnectionState.CONNECTION_IDLE 
				&& m_Events.RfidConnectionState != RfidConnectionState.READER_INITIATED_DISCONNECTION)
			{
				m_hReaderHandle = hPreviousHandle;
				throw new InvalidUsageException("Connect : ", Resources.GetString("ERROR_CONNECTION_NOT_IDLE"));
			}
			
			RFIDResults results = CAPIAccess.Connect(ref m_hReaderHandle, m_sHostName, m_nPort, m_nTimeout, IntPtr.Zero);
		
			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				PostConnectInitialize();
			}
			else
			{
				// After a failure the object is disposed, but the next Connect call starts from
				// InitRFID again.
				Dispose();
				m_Events.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
				// Passing true asks the exception to fetch the reader's last error information.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "Connect", results, true);
			}
		}

		/// <summary>
		/// Method to connect to an RFID Reader with specified settings(inbanded)
		/// Can be called only in the connection idle state
		/// </summary>
		public void AcceptConnection(Socket readerSocket)
		{
  
			IntPtr hPreviousHandle = m_hReaderHandle;
			InitRFID();
			if (m_bDisposed)
			{
				throw new InvalidUsageException("Accept : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			if (m_Events.RfidConnectionState != RfidConnectionState.CONNECTION_IDLE 
				&& m_Events.RfidConnectionState != RfidConnectionState.READER_INITIATED_DISCONNECTION)
			{
				m_hReaderHandle = hPreviousHandle;
				throw new InvalidUsageException("Accept : ", Resources.GetString("ERROR_CONNECTION_NOT_IDLE"));
			}

			RFIDResults results = RFIDResults.RFID_API_SUCCESS;
			// A null or unconnected socket fails with RFID_INVALID_SOCKET without calling the
			// native layer.
			if (readerSocket == null || (readerSocket.Connected == false))
			{
				results = RFIDResults.RFID_INVALID_SOCKET;
			}
			else
			{
				results = CAPIAccess.AcceptConnection(ref m_hReaderHandle, readerSocket, m_nTimeout, IntPtr.Zero);
			}
			
			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				// Host and port come from the accepted socket, so HostName and Port show the
				// remote peer afterwards.
				m_sHostName = ((System.Net.IPEndPoint)readerSocket.RemoteEndPoint).Address.ToString();
				m_nPort = (uint)((System.Net.IPEndPoint)readerSocket.RemoteEndPoint).Port;
				PostConnectInitialize();
			}
			else
			{
				Dispose();
				m_Events.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
				ProcessErrorCode.ThrowException(m_hReaderHandle, "AcceptConnection", results, true);
			}
		}

		/// <summary>
		/// Method to reconnect to an RFID Reader that had an unrequested disconnection
		/// Can be called only after a SOURCE_NON_SPECIFIC, ABORT_NOTIFY unrequested disconnection.
		/// </summary>
		public void Reconnect()
		{
			if (m_bDisposed)
			{
				throw new InvalidUsageException("Reconnect : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// Reconnect keeps the existing handle, so it needs a connection state other than idle.
			if (m_Events.RfidConnectionState == RfidConnectionState.CONNECTION_IDLE)
			{
				throw new InvalidUsageException("Reconnect : ", Resources.GetString("ERROR_RECONNECTION_STATE_IDLE"));
			}
			
			RFIDResults results = CAPIAccess.Reconnect(m_hReaderHandle);
		
			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				m_bIsConnected = true;
				m_Events.RfidConnectionState = RfidConnectionState.CONNECTED;	
			}
			else
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "Reconnect", results, true);
			}
		}

		/// <summary>
		/// Method to disconnect from the RFID Reader
		/// </summary>
		public void Disconnect()
		{
			if (m_bDisposed)
			{
				throw new InvalidUsageException("Disconnect : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// Member objects are released before the native disconnect, and the object stays
			// disposed even if the disconnect fails.
			Dispose(false);
			
			RFIDResults results = CAPIAccess.Disconnect(m_hReaderHandle);
			
			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				m_bIsConnected = false;
			}
			else
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "Disconnect", results, true);
			}
		}	
	}
}
