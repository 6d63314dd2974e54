/*
 * Holds the reader's IPv4 address and byte-stream port, the host's local address, and the command
 * timeout that LLRPByteStreamTransport uses for its socket receive timeout and its reply wait.
 * Every constructor sets the timeout to 15000 ms, and the port stays 3000 unless the
 * three-argument constructor supplies one. The two Get methods turn the dotted address strings
 * into IPAddress values and return null when no string was set.
 */
using System;
using System.Net;


namespace TelbeLix
{
    /// <summary>
    /// LLRP Communication Settings
    /// </summary>
    internal class LLRPCommunicationSettings
    {
        public LLRPCommunicationSettings()
        {
            this.commandTimeout = 15000;
        }

        public LLRPCommunicationSettings(string readerIpAddress, string localIpAddress)
        {
            // save the connection parameters
            this.readerIpAddress = readerIpAddress;
            this.localIpAddress = localIpAddress;

            this.commandTimeout = 15000;
        }
        public LLRPCommunicationSettings(string readerIpAddress, int readerByteStreamPort, string localIpAddress)
        {
            // save the connection parameters
            this.readerIpAddress = readerIpAddress;
            this.readerByteStreamPort = readerByteStreamPort;
            this.localIpAddress = localIpAddress;

            this.commandTimeout = 15000;
        }


        public string ReaderIpAddress
        {
            get { return readerIpAddress; }
            set { readerIpAddress = value; }
        }

        public int ReaderByteStreamPort
        {
            get { return readerByteStreamPort; }
            set { readerByteStreamPort = value; }
        }

        public string LocalIpAddress
        {
            get { return localIpAddress; }
            set { localIpAddress = value; }
        }

        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        public IPAddress GetReaderIpAddress()
        {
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
        /// Parses LocalIpAddress the same way as GetReaderIpAddress, with the same results for
        /// short, long or invalid strings.
        /// </summary>
        public IPAddress GetLocalIpAddress()
        {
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
        private int readerByteStreamPort = 3000;
        private string localIpAddress;
        private int commandTimeout;
    }
}
