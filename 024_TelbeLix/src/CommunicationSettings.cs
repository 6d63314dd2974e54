using System;
using System.Net;


namespace TelbeLix
{
    /// <summary>
    /// Communication settings for the reader
    /// </summary>
    internal class CommunicationSettings
    {
        private int readerByteStreamPort = 3000;
        private int readerHttpPort = 80;
        private int localHttpPort = 8989;
		
		/// <summary>
		/// This constructor leaves commandTimeout at 0, unlike the three-argument one that sets
		/// 15000. If 0 reaches Socket.ReceiveTimeout, the reads wait with no time limit.
		/// </summary>
		public CommunicationSettings()
		{
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ipaddress">The IP Address of the reader</param>
        /// <param name="port">The port to be used for HTTP communications, typically 80</param>
        /// <param name="byteStreamPort">The port used for TCP communications, typically, 3000</param>
        public CommunicationSettings(string ipaddress, int port, int byteStreamPort)
        {
            readerIpAddress = ipaddress;
            readerHttpPort = port;
            readerByteStreamPort = byteStreamPort;
            // 15000 ms is the same default used by LLRPCommunicationSettings.
            commandTimeout = 15000;
        }

        /// <summary>
        /// The IP Address of the reader
        /// </summary>
        public string ReaderIpAddress
        {
            get { return readerIpAddress; }
            set { readerIpAddress = value; }
        }

        /// <summary>
        /// The port used by LLRP/Byte stream communication
        /// </summary>
        public int ReaderByteStreamPort
        {
            get { return readerByteStreamPort; }
            set { readerByteStreamPort = value; }
        }

        /// <summary>
        /// The port used by HTTP communications.
        /// </summary>
        public int ReaderHttpPort
        {
            get { return readerHttpPort; }
            set { readerHttpPort = value; }
        }

        /// <summary>
        /// The local address of the HOST machine. Used to determine communications channel
        /// </summary>
        public string LocalIpAddress
        {
            get { return localIpAddress; }
            set { localIpAddress = value; }
        }

        /// <summary>
        /// The local port.
        /// </summary>
        public int LocalHttpPort
        {
            get { return localHttpPort; }
            set { localHttpPort = value; }
        }

        /// <summary>
        /// The username to use for HTTP authentication. Unused for Byte-stream communication.
        /// </summary>
        public string UserName
        {
            // UserName and Password are kept as plain strings in memory.
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// The password to used for HTTP authentication. Unused for Byte-stream communication.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// The Command Execution Timeout, provided to enable Byte-stream message/response exchange.
        /// </summary>
        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// Helper member to get the IP Address structure
        /// </summary>
        /// <returns></returns>
        public IPAddress GetReaderIpAddress()
        {
            // Only dotted IPv4 text is accepted. Host names or IPv6 text make Byte.Parse throw,
            // and more than four parts overflow the four-byte array. A null address returns null,
            // which the transport rejects with "No remote address specified."
            IPAddress ipAddress = null;
            if (readerIpAddress != null)
            {
                int i = 0;
                byte[] b = new byte[4];
                foreach (string it in readerIpAddress.Split('.'))
                {
                    b[i++] = System.Byte.Parse(it);
                }
                ipAddress = new IPAddress(b);
            }
            return ipAddress;
        }

        /// <summary>
        /// Helper member to get the IP Address structure
        /// </summary>
        /// <returns></returns>
        public IPAddress GetLocalIpAddress()
        {
            // Uses the same parsing rules as GetReaderIpAddress, applied to LocalIpAddress.
            IPAddress ipAddress = null;
            if (this.LocalIpAddress != null)
            {
                int i = 0;
                byte[] b = new byte[4];
                foreach (string it in this.LocalIpAddress.Split('.'))
                {
                    b[i++] = System.Byte.Parse(it);
                }
                ipAddress = new IPAddress(b);
            }
            return ipAddress;
        }

        private string readerIpAddress;
        private string localIpAddress;
        private string userName;
        private string password;
        private int commandTimeout;
    }
}
