using System;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Collections;
using System.Xml;
using System.Threading;

namespace TelbeLix
{
    /// <summary>
    /// Implementation of a reader connection transferring data over HTTP.
    /// </summary>
    internal class HttpTransport : ReaderTransport, IDisposable
    {
        public CommunicationSettings commSettings;

        HttpTransportServer transportServer;
        bool connected;

        /// <summary>
        /// The server-side object is not created here. It is fetched lazily in
        /// RegisterForTransportManagementEvents.
        /// </summary>
        public HttpTransport(CommunicationSettings commSettings)
        {
            this.commSettings = commSettings;
        }

        public CommunicationSettings GetCommunicationSettings()
        {
            return commSettings;
        }

        /// <summary>
        /// This gives the Http server's incoming port number..
        /// </summary>
        public int HostPortNumber
        {
            // Throws NullReferenceException until transportServer has been set by registering for
            // management events.
            get { return transportServer.HostPortNumber; }
        }

        public string HostIPAddress
        {
            get { return transportServer.HostIPAddress; }
        }

        public void RegisterForReaderNotifications(ReaderNotificationEventHandler
                        readerNotificationEventHandler)
        {
            if (transportServer != null)
            {
                transportServer.RegisterForReaderNotificationEvents(
                        readerNotificationEventHandler);
            }
        }

        public void UnRegisterForReaderNotifications(ReaderNotificationEventHandler
                        readerNotificationEventHandler)
        {
            if (transportServer != null)
            {
                transportServer.UnRegisterForReaderNotificationEvents(
                        readerNotificationEventHandler);
            }
        }

        /// <summary>
        /// Raised from SendCommand on I/O, dispose and socket failures when raiseEvent is true.
        /// </summary>
        public event ManagementEventHandler transportManagementEventHandler;

        /// <summary>
        /// Note: We'll follow the UnRegister and register methods,
        /// instead of keeping a local management handler list, even though
        /// we get management events in our event handler..
        /// Alternatively we could keep this list, and then notify the management
        /// events once the events are received, instead of notifying them from
        /// the management server..
        /// </summary>
        /// <param name="transportManagementEventHandler"></param>
        public void RegisterForTransportManagementEvents(ManagementEventHandler
                            transportManagementEventHandler)
        {
            // The handler is kept locally for SendCommand failures, and it is also forwarded to
            // the shared server.
            this.transportManagementEventHandler += transportManagementEventHandler;

            if (transportServer == null)
            {
                // Will be null if we switch between http & ble, post-creation..
                transportServer = HttpTransportServer.GetInstance();
            }

            if (transportServer != null)
            {
                transportServer.RegisterForReaderManagementEvents(
                        transportManagementEventHandler);
            }
        }

        public void UnRegisterForTransportManagementEvents(ManagementEventHandler
                            transportManagementEventHandler)
        {
            this.transportManagementEventHandler -= transportManagementEventHandler;

            if (transportServer != null)
            {
                transportServer.UnRegisterForReaderManagementEvents(
                        transportManagementEventHandler);
            }
        }

        /// <summary>
        /// Connect, Disconnect and Ping do nothing, because each command opens and closes its own
        /// socket. connected is never assigned here, so IsConnected returns false.
        /// </summary>
        public int Connect()
        {
            return 0;
        }

        public int Disconnect()
        {
            return 0;
        }

        public bool IsConnected()
        {
            return connected;
        }

        public bool Ping()
        {
            return true;
        }

        /// <summary>
        /// Method that eases the sending of a string command over the
        /// given socket and gets back the string response.
        /// This method raised ApiExceptions (which are intercepted in RfidReader)
        /// </summary>
        /// <param name="commandObject">The string command to send the reader.</param>
        /// <returns>The string response for the command.</returns>
        public object SendCommand(Object commandObject)
        {
            return SendCommand(commandObject, true);
        }

        /// <summary>
        /// Method that eases the sending of a string command over the
        /// given socket and gets back the string response.
        /// This method raised ApiExceptions (which are intercepted in RfidReader)
        /// </summary>
        /// <param name="command">The string command to send the reader.</param>
        /// <param name="raiseEvent">Whether to raise notification event on IO excpetion</param>
        /// <returns>The string response for the command.</returns>
        public object SendCommand(Object command, bool raiseEvent)
        {
            #region Http stuff
            string response = string.Empty;

            NetworkStream networkStream;
            Encoding utf8Encoding;
            byte[] utf8Bytes;

            lock (this)
            {
                try
                {
                    // The socket is created before the using block below. If Bind or Connect
                    // throws, it is not disposed by that block.
                    Socket socket = new Socket(
                                    System.Net.Sockets.AddressFamily.InterNetwork,
                                    System.Net.Sockets.SocketType.Stream,
                                    System.Net.Sockets.ProtocolType.IP);

                    // Set receive timeout
                    socket.ReceiveTimeout = commSettings.CommandTimeout;
                    // Binding with port 0 lets the OS choose the local port, while the chosen
                    // local address fixes which interface is used.
                    if (commSettings.GetLocalIpAddress() != null &&
                        !commSettings.GetLocalIpAddress().Equals(""))
                    {
                        //Igonore port number specified with IPAddress and bind just with IPAddress
                        socket.Bind(new System.Net.IPEndPoint(commSettings.GetLocalIpAddress(), 0));
                    }

                    if (commSettings.GetReaderIpAddress() != null)
                    {
                        //Connect to the server by hostname and port
                        socket.Connect(commSettings.GetReaderIpAddress(),
                                        commSettings.ReaderHttpPort);
                    }
                    else
                    {
                        throw new ApiException("No remote address specified.");
                    }

                    using (socket)
                    {
                        // false means no byte-order mark, so the reader receives only the command
                        // bytes.
                        utf8Encoding = new UTF8Encoding(false);
                        // The cast throws InvalidCastException when command is not a string. That
                        // exception is not among those caught below.
                        utf8Bytes = utf8Encoding.GetBytes((string)command);

                        networkStream = new NetworkStream(socket);

                        networkStream.Write(utf8Bytes, 0, utf8Bytes.Length);
                        networkStream.Flush();

                        //Set up to asynchronously read the response.
                        ReadState rs = new ReadState(networkStream);
                        using (rs)
                        {
                            // FinishRead keeps rearming the read until it gets zero bytes, which
                            // means the reader closed its side. The response is therefore complete
                            // only when the peer closes the connection.
                            networkStream.BeginRead(
                                rs.buffer, 0, rs.buffer.Length, FinishRead, rs);
                            // On timeout, rs is disposed when the using block exits. A FinishRead
                            // callback that arrives later sees isDisposed and does nothing.
                            bool isHandleSignalled
                                    = rs.doneHandle.WaitOne(commSettings.CommandTimeout, false);

                            if (!isHandleSignalled)
                            {
                                // Could not finish our command, due to timeout, receive..
                                string errMsg = "Timed out waiting for the reader response";
                                throw new XRTransportException(errMsg,
                                    (int)XRExceptionState.RESPONSE_TIMEOUT);
                            }

                            // The chunks are put together only after the done signal. Each chunk
                            // was added under lock(readState), so there is no concurrent append
                            // here.
                            response = rs.GetUtf8DecodedString();
                        }
                        networkStream.Close();
                    }
                    socket.Close();
                }
                catch (System.IO.IOException)
                {
                    if (raiseEvent == true)
                    {
                        if (transportManagementEventHandler != null)
                        {
                            transportManagementEventHandler(this,
                                new XRManagementEventArgs("RFIDReader",
                                                          "IPConnectivity",
                                                          (int)XRExceptionState.COMM_TIMEOUT));
                        }
                    }

                    string errMsg = "Lost connectivity to the reader";
                    throw new XRTransportException(errMsg,
                                (int)XRExceptionState.COMM_TIMEOUT);
                }
                catch (System.ObjectDisposedException)
                {
                    if (raiseEvent == true)
                    {
                        if (transportManagementEventHandler != null)
                            transportManagementEventHandler(this,
                                new XRManagementEventArgs("RFIDReader",
                                                          "IPConnectivity",
                                                          (int)XRExceptionState.COMM_TIMEOUT));
                    }
                    // The server is disposed..
                    string errMsg = "Lost connectivity to the reader";
                    throw new XRTransportException(errMsg,
                            (int)XRExceptionState.COMM_TIMEOUT);
                }
                catch (System.Net.Sockets.SocketException se)
                {
                    if (raiseEvent == true)
                    {
                        if (transportManagementEventHandler != null)
                        {
                            transportManagementEventHandler(this,
                                new XRManagementEventArgs("RFIDReader",
                                                          "IPConnectivity",
                                                          (int)XRExceptionState.COMM_TIMEOUT));
                        }
                    }

                    string api_message = "Error sending command to the reader\n"
                            + se.Message + " code - " + se.ErrorCode;
                    throw new XRTransportException(api_message, se);
                }
            }
            #endregion
            return response;
        }

        /// <summary>
        /// Runs on an I/O thread. Exceptions thrown here do not reach SendCommand, which only sees
        /// a timeout if done is never signalled.
        /// </summary>
        private static void FinishRead(IAsyncResult ar)
        {
            try
            {
                ReadState readState = (ReadState)ar.AsyncState;

                // Locking on readState, the same lock Dispose takes, keeps the callback from using
                // a closed handle.
                lock (readState)
                {
                    if (!readState.isDisposed)
                    {
                        NetworkStream networkStream = readState.stream;
                        // A zero-byte read means the peer closed its side. That is the only way
                        // done is set on success.
                        int bytesRead = networkStream.EndRead(ar);

                        if (bytesRead == 0)
                        {
                            readState.doneHandle.Set();
                            return;
                        }

                        // Each chunk is copied, because the shared buffer is overwritten by the
                        // next BeginRead.
                        byte[] tmp = new byte[bytesRead];
                        Array.Copy(readState.buffer, tmp, bytesRead);
                        readState.Buffers.Add(tmp);

                        networkStream.BeginRead(readState.buffer, 0,
                                readState.buffer.Length, FinishRead, readState);
                    }
                }
            }
            catch (System.IO.IOException)
            {
                string errMsg = "Lost connectivity to the reader";
                throw new XRTransportException(errMsg,
                                (int)XRExceptionState.COMM_TIMEOUT);
            }
            catch (System.ObjectDisposedException)
            {
                string errMsg = "Lost connectivity to the reader";
                throw new XRTransportException(errMsg,
                                (int)XRExceptionState.COMM_TIMEOUT);
            }
            catch (Exception e)
            {
                throw new XRTransportException(
                     "Error communicating to the reader." + e.Message, e);
            }
        }

        public override string ToString()
        {
            return commSettings.ReaderIpAddress;
        }

        private class ReadState : IDisposable
        {
            internal NetworkStream stream;
            internal System.Threading.ManualResetEvent doneHandle;
            internal byte[] buffer;
            internal ArrayList Buffers;
            internal bool isDisposed;

            /// <summary>
            /// The receive buffer is 4 KB, so longer replies arrive as several chunks in Buffers.
            /// </summary>
            internal ReadState(NetworkStream stream)
            {
                this.buffer = new byte[1024 * 4];
                this.stream = stream;
                this.doneHandle = new ManualResetEvent(false);
                this.Buffers = new ArrayList();
            }

            /// <summary>
            /// Decoding is done once on the joined bytes. Decoding chunk by chunk could split a
            /// multi-byte UTF-8 character at a 4096-byte boundary.
            /// </summary>
            internal string GetUtf8DecodedString()
            {
                //Calculate the total byte count
                int totalByteCount = 0;
                for (int i = 0; i < Buffers.Count; i++)
                {
                    totalByteCount += ((byte[])Buffers[i]).Length;
                }
                //Copy the data in to a single array
                byte[] result = new byte[totalByteCount];
                int pos = 0;
                for (int i = 0; i < Buffers.Count; i++)
                {
                    byte[] tmp = (byte[])Buffers[i];
                    Array.Copy(tmp, 0, result, pos, tmp.Length);
                    pos += tmp.Length;
                }

                return System.Text.Encoding.UTF8.GetString(result);
            }

            /// <summary>
            /// Setting isDisposed under the lock tells a late callback to stop rearming reads. The
            /// stream itself is closed by SendCommand.
            /// </summary>
            public void Dispose()
            {
                lock (this)
                {
                    doneHandle.Close();
                    isDisposed = true;
                }
            }
        }

        public void Dispose()
        {
            // Currently, no need to do anything here..
            // We'll close the connection, when each command is posted..
        }
    }
}
