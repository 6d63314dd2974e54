/*
 * Holds LLRP connection settings (whether the radio is a client, a TCP port and a host server IP)
 * and passes them to and from the reader through CAPIAccess. LLRPConnection keeps one
 * LLRPConnectionConfig as a cache. The Config getter has the native layer refill that object by
 * ref and returns it. The setter sends a new object and then caches it. Starting and ending the
 * connection are each a single native call. Every native result other than RFID_API_SUCCESS goes
 * to ProcessErrorCode.ThrowException with the reader handle and a label naming the operation.
 */
#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents the LLRP connection configuration.
    /// </summary>
    public class LLRPConnectionConfig
    {
        #region Private Data
        private bool m_IsClient;
        private uint m_Port;
        private string m_HostServerIP;
        #endregion // Private Data

        #region Constructor / Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LLRPConnectionConfig()
        {
            // The defaults are port 0, IsClient false, and an empty IP string rather than null.
            m_Port = 0;
            m_IsClient = false;
            m_HostServerIP = String.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isCient">Radio is client</param>
        /// <param name="port">TCP Port</param>
        /// <param name="hostServerIP">Host server IP</param>
        public LLRPConnectionConfig(bool isCient, uint port, string hostServerIP)
        {
            // The arguments are stored as given with no checks, so a null hostServerIP stays null.
            m_Port = port;
            m_IsClient = isCient;
            m_HostServerIP = hostServerIP;
        }
        #endregion // Constructor / Destructor

        #region Public Methods
        /// <summary>
        /// TCP port property.
        /// </summary>
        public uint Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        /// <summary>
        /// IsClient property.
        /// </summary>
        public bool IsClient
        {
            get { return m_IsClient; }
            set { m_IsClient = value; }
        }

        /// <summary>
        /// Host server IP property.
        /// </summary>
        public string HostServerIP
        {
            get { return m_HostServerIP; }
            set { m_HostServerIP = value; }
        }
        #endregion // Public Methods
    }

    /// <summary>
    /// This class represents LLRP Connection.
    /// </summary>
    public class LLRPConnection
    {
        #region Private Data
        /// <summary>
        /// Nothing in this class assigns this handle, so it stays IntPtr.Zero until code in the
        /// same assembly sets it; every native call here uses it.
        /// </summary>
        internal IntPtr m_hReaderManagementHandle;
        private LLRPConnectionConfig m_LLRPConnectionConfig;
        #endregion // Private Data

        #region Constructor / Destructor
        internal LLRPConnection()
        {
            if (m_LLRPConnectionConfig == null)
            {
                // Gives the Config getter an existing object for the native call to fill by ref.
                m_LLRPConnectionConfig = new LLRPConnectionConfig();
            }
        }
        #endregion // Constructor / Destructor

        #region Public Methods
        /// <summary>
        /// LLRP Connection config.
        /// </summary>
        public LLRPConnectionConfig Config
        {
            get
            {
                LLRPConnectionConfig config = new LLRPConnectionConfig();
                // The cached field, not the local, is passed by ref, so the returned config is
                // whatever the native call left in it.
                RFIDResults results = CAPIAccess.GetLLRPConnectionConfig(m_hReaderManagementHandle, ref m_LLRPConnectionConfig);
                if (results != RFIDResults.RFID_API_SUCCESS)
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Config", results, true);
                return m_LLRPConnectionConfig;
            }
            set
            {
                RFIDResults results = CAPIAccess.SetLLRPConnectionConfig(m_hReaderManagementHandle, ref value);
                if (results != RFIDResults.RFID_API_SUCCESS)
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Config", results, true);
                // Caching comes after the native set, so the getter's next call starts from the
                // object just sent.
                m_LLRPConnectionConfig = value;
            }
        }

        /// <summary>
        /// This method shall allow user to initiate LLRP connection from device.
        /// </summary>
        public void InitiateFromReader()
        {
            // Errors carry the qualified label LLRPConnection.InitiateFromReader, unlike the
            // shorter Config label that the property uses.
            RFIDResults results = CAPIAccess.InitiateLLRPConnectionFromReader(m_hReaderManagementHandle, IntPtr.Zero);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "LLRPConnection.InitiateFromReader", results, true);
        }

        /// <summary>
        /// This method shall allow user to disconnect LLRP connection from device.
        /// </summary>
        public void DisconnectFromReader()
        {
            RFIDResults results = CAPIAccess.DisconnectLLRPConnectionFromReader(m_hReaderManagementHandle);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "LLRPConnection.DisconnectFromReader", results, true);
        }
        #endregion // Public Methods
    }
}
