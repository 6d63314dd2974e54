using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Net;
using System.IO;
using System.Globalization;


namespace TelbeLix
{
    /// <summary>
    /// HttpTransportServer represents the transport channel that receives notifications pushed by the reader.
    /// </summary>
    internal class HttpTransportServer : IDisposable
    {
        /// <summary>
        /// Backlog passed to Listen; the operating system may cap it lower.
        /// </summary>
        private const int c_maxPendingConnections = 200;

        private const string c_strAck = "<?xml version='1.0'?><Vellarex><HostAck/></Vellarex>";

        private const string READER_DEVICE = "RFIDReader";

        private const string LINK_CONNECTIVITY = "IPConnectivity";

        /// <summary>
        /// Singleton instance of the http transport server.
        /// </summary>
		private static HttpTransportServer httpTransportServer;

        private int hostPortNum;

        private string hostIpAddress;

        #region Events

        event ReaderNotificationEventHandler readerNotificationEventHandler;

        event ManagementEventHandler managementEventHandler;

        #endregion

        private CommunicationSettings commSettings;

        private ILogger logger;

        private Thread receiver;

        private Socket httpServerSocket;

        private bool httpServerRunning;

        private bool shuttingDown;

        private AutoResetEvent clientConnectEvent = new AutoResetEvent(false);


        public static HttpTransportServer GetInstance()
        {
            return httpTransportServer;
        }


        /// <summary>
        /// Create an instance of HttpTransportServer object.
        /// </summary>
        /// <param name="commSettings">Communication settings of the reader.</param>
        public HttpTransportServer(CommunicationSettings commSettings)
        {
            this.commSettings = commSettings;
            // Each new instance replaces the one GetInstance returns; GetInstance returns null
            // until the first construction.
            httpTransportServer = this;
            logger = Logger.GetInstance();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~HttpTransportServer()
        {
        }

        /// <summary>
        /// Gets IP address of http server.
        /// </summary>
        public string HostIPAddress
        {
            get { return hostIpAddress; }
        }

        /// <summary>
        /// Gets host port of http server
        /// </summary>
        public int HostPortNumber
        {
            get { return hostPortNum; }
        }

        /// <summary>
        /// returns the status of HTTP transport server
        /// </summary>
        /// <returns></returns>
        public bool IsHttpServerRunning()
        {
            return httpServerRunning;
        }

        /// <summary>
        /// Start Http transport server.
        /// </summary> throws TransportException
        public void StartHttpTransportServer(string notificationAdress)
        {
            // Cleared on every start so that a receive thread started after an earlier stop does
            // not exit at once.
            shuttingDown = false;
            try
            {
                // A second start while running changes nothing beyond the shuttingDown reset and
                // the success log.
                if (!httpServerRunning)
                {
                    // Bind server to a given port and ip
                    string hostName = System.Net.Dns.GetHostName();
                    // The first address for the host name, used only when no notification address
                    // is given.
                    IPAddress ipAddress = System.Net.Dns.GetHostEntry(hostName).AddressList[0];
                    //if user has provided local host IP adress take it 
                    if (notificationAdress != string.Empty)
                    {
                        // A null address also reaches here; Parse throws and the start fails with
                        // XRTransportException.
                        ipAddress = IPAddress.Parse(notificationAdress);
                    }
                    // Create the listening socket, of the family of the address it binds to
                    httpServerSocket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    httpServerSocket.Bind(new IPEndPoint(ipAddress, commSettings.LocalHttpPort));
                    hostIpAddress = ipAddress.ToString();
                    // Read back from the bound socket: when LocalHttpPort is 0 the system picks a
                    // free port, and HostPortNumber reports that one while the log below shows the
                    // configured value.
                    hostPortNum = ((IPEndPoint)httpServerSocket.LocalEndPoint).Port;
                    httpServerSocket.Blocking = true;
                    // Start listening to server
                    httpServerSocket.Listen(c_maxPendingConnections);
                    // Set before the thread starts so IsHttpServerRunning is already true when
                    // receive runs.
                    httpServerRunning = true;
                    logger.Info("Starting http server at: " + ipAddress.ToString() + "@" + commSettings.LocalHttpPort);

                    receiver = new Thread(receive);
                    receiver.Name = "NORTHWIND_RFID_HTTP_SERVER";
                    // A background thread does not keep the process alive on exit.
                    receiver.IsBackground = true;
                    receiver.Start();
                }
            }
            catch (Exception ex)
            {
                throw new XRTransportException("Failed to start HTTP server. " + ex.Message, ex);
            }
            logger.Info("Http server successfully started");
        }

        /// <summary>
        /// Register notification listener so that the transport can notify the registered listeners
        /// </summary>
        public void RegisterForReaderNotificationEvents(ReaderNotificationEventHandler readerNotificationEventHandler)
        {
            logger.Info("transport registers for reader notifications");
            // A handler registered twice is called twice per notification; unregistering a handler
            // that is not registered does nothing.
            this.readerNotificationEventHandler += readerNotificationEventHandler;
        }

        /// <summary>
        /// Unregister notification listener
        /// </summary>
        public void UnRegisterForReaderNotificationEvents(ReaderNotificationEventHandler readerNotificationEventHandler)
        {
            this.readerNotificationEventHandler -= readerNotificationEventHandler;
        }

        /// <summary>
        /// Register management listener so that the transport can notify the registered listeners
        /// </summary>
        public void RegisterForReaderManagementEvents(ManagementEventHandler managementEventHandler)
        {
            this.managementEventHandler += managementEventHandler;
        }

        /// <summary>
        /// Unregister management listener
        /// </summary>
        public void UnRegisterForReaderManagementEvents(ManagementEventHandler managementEventHandler)
        {
            this.managementEventHandler -= managementEventHandler;
        }

        /// <summary>
        /// Stop Http transport server.
        /// </summary> throws TransportException
        public void StopHttpTransportServer()
        {
            // Set before the socket is closed so that exceptions the closed socket raises in
            // receive are treated as shutdown and not rethrown.
            shuttingDown = true;

            if (httpServerSocket != null)
            {
                try
                {
                    httpServerSocket.Close();
                }
                catch (Exception e)
                {
                    throw new XRTransportException("Failed to stop Http Server. " + e.Message, e);
                }
            }

            if (receiver != null)
            {
                try
                {
                    // Gives the receive loop up to one second to leave on its own before it is
                    // aborted.
                    receiver.Join(new TimeSpan(0,0,1));
                    if (receiver.IsAlive)
                    {
                        receiver.Abort();
                    }
                    receiver = null;
                }
                catch (ArgumentOutOfRangeException e)
                {
                    throw new XRTransportException("Failed to stop Http Server. " + e.Message, e);
                }
                catch (ThreadStateException e)
                {
                    throw new ApiException("Failed to stop Http Server. " + e.Message, e);
                }
            }

            httpServerRunning = false;
        }

        /// <summary>
        /// stop http transport server
        /// </summary>
        public void Dispose()
        {
            StopHttpTransportServer();
        }

        private void socketCallback(IAsyncResult result)
        {
            try
            {
                // obtain the accepted socket which carries the session between now and connection close
                Socket tempSocket = httpServerSocket.EndAccept(result);
                // Releases the receive loop to post the next accept before this client is
                // processed, so a slow reader does not hold up the next connection.
                clientConnectEvent.Set();
                // Each connection runs on a thread pool thread, which takes ownership of the
                // accepted socket and disposes it.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessMessagesForClient), tempSocket);
               
            }
            catch (Exception)
            {
                clientConnectEvent.Set();
            }
        }

        /// <summary>
        /// Receives reader notifications.
        /// </summary>
        private void receive()
        {
            AsyncCallback socketCallbackHandler = new AsyncCallback(socketCallback);
            logger.Info("Starting to accept connections @ " + HostPortNumber);
            while (true)
            {
                if (shuttingDown)
                {
                    return;
                }
                try
                {
                    httpServerSocket.BeginAccept(socketCallbackHandler, null);
                    // Blocks until socketCallback has accepted a connection or failed to, so only
                    // one BeginAccept is outstanding at a time; without the wait the loop would
                    // post accepts with no bound.
                    clientConnectEvent.WaitOne();
                }
                catch (SocketException socketException)
                {
                    if (shuttingDown)
                    {
                        break; //when shuttingdown we will get abort exception
                    }
                    throw new XRTransportException("Error while receiving notifications from the reader. Socket closed.", socketException);
                }
                catch (ObjectDisposedException disposedException)
                {
                    if (shuttingDown)
                    {
                        break; //when shuttingdown we will get abort exception
                    }
                    throw new XRTransportException("Error while receiving notifications from the reader. Socket closed.", disposedException);
                }
                catch (ThreadAbortException)
                {
                    logger.Warning("Closing receive thread");
                    // Cancels the automatic rethrow of the abort so the thread ends through the
                    // break below.
                    Thread.ResetAbort();
                    break;
                }
                catch (Exception e)
                {
                    if (shuttingDown)
                    {
                        break;
                    }
                    throw new XRTransportException("Error while receiving notifications from the reader. " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// processing notification read line by line
        /// </summary>
        private void ProcessMessagesForClient(object clientObj)
        {
            Socket tempclientSocket = (Socket)clientObj;
            try
            {
                using (tempclientSocket)
                {
                    // With lingering off, Close returns at once and any unsent data is still sent
                    // in the background.
                    tempclientSocket.LingerState = new LingerOption(false, 0);
                    //readClient notification request
                    string clientAddress = ((IPEndPoint)tempclientSocket.RemoteEndPoint).Address.ToString();
                    logger.Verbose("Got a request from the client " + clientAddress);
                    NetworkStream reqstrm = new NetworkStream(tempclientSocket);
                    StreamReader reader = new StreamReader(reqstrm);
                    StreamWriter writer = new StreamWriter(reqstrm, System.Text.Encoding.ASCII);
                    string notifyRequest = null;
                    // Only the request line is read; headers and body are left unread. It is null
                    // when the client closes before sending a line, and then no ack is sent, but
                    // subscribers are still notified.
                    notifyRequest = reader.ReadLine();
                    logger.Verbose("Notify request from the device  " + clientAddress + " " + notifyRequest);
                    // Sending Ack to Reader
                    if(notifyRequest!= null)
                    {
                        string strAck = string.Empty;
                        // HTTP/1.0 with Connection: close and no Content-Length, so the reader
                        // finds the end of the response when the connection closes. The invariant
                        // culture keeps day and month names in English whatever the thread culture
                        // is.
                        strAck = "HTTP/1.0 200 OK\r\n" +
                                       "Date: " + DateTime.UtcNow.ToString("ddd, dd MMM yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo) + " GMT \r\n" +
                                          "Server: Northwind Transport Server(v0.0.1)\r\n" +
                                              "Connection: close\r\n" +
                                                  "Content-Type: text/html\r\n\r\n"
                                                   + c_strAck;

                        writer.Write(strAck.Trim());
                        // Appends a CRLF followed by the writer's own NewLine.
                        writer.WriteLine("\r\n");
                        writer.Flush();
                    }
                    // Notify Reader Notification Events 
                    if (readerNotificationEventHandler != null)
                    {
                        // Runs on the pool thread while the socket is still open; subscribers
                        // receive only the reader's IP address.
                        readerNotificationEventHandler(this, new ReaderNotificationEventArgs(clientAddress));
                    }
                    else
                    {
                        logger.Info("not notifying");
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (writer != null)
                    {
                        writer.Close();
                    }
                    if (reqstrm != null)
                    {
                        reqstrm.Close();
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                //Notify management event to reader
                if (managementEventHandler != null)
                {
                    // Socket failures and use of a disposed socket are both reported as the
                    // reader's link being disconnected.
                    managementEventHandler(this, new XRManagementEventArgs(READER_DEVICE, LINK_CONNECTIVITY, XRManagementStatus.Disconnected));
                }
            }
            catch (SocketException )
            {
                //Notify management event to reader
                if (managementEventHandler != null)
                {
                    managementEventHandler(this, new XRManagementEventArgs(READER_DEVICE, LINK_CONNECTIVITY, XRManagementStatus.Disconnected));
                }
            }
            catch (Exception e)
            {
                // Any other error, including one thrown by a subscriber, is logged and swallowed
                // so it does not escape the pool thread.
                logger.Warning("Error while processing reader notification. " + e.Message);
            }
        }
    }
}
