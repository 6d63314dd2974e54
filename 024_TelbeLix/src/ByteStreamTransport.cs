/*
 * Carries command and reply packets between the host and a reader over one TCP socket, pairing
 * each reply with the command that caused it. SendCommand records the command's opcode, writes the
 * packet and then blocks on a shared event. A background receive thread reads length-prefixed
 * packets, collects them until one marks the end of a reply, and sets that event when the reply's
 * opcode matches the pending command. Other replies are dropped, except input pin notifications,
 * which are decoded and passed to GPI status subscribers. Connect must succeed before commands
 * flow and also starts the receive thread, which reconnects by itself after transport errors;
 * Disconnect stops that thread before closing the stream and the socket.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;

namespace TelbeLix
{
    /// <summary>
    /// Manages the byte stream TCP socket connection
    /// </summary>
    class ByteStreamTransport : ReaderTransport, IDisposable
    {
        /// <summary>
        /// Minimum size of packets for response  
        /// </summary>
        const int minRespPacketLen = 7;
        /// <summary>
        /// Minimum size of packets for commands  
        /// </summary>

       const	int minCmdPacketLen = 6;

        /// <summary>
        /// Supplies the reader address, the byte stream port and CommandTimeout, which serves both
        /// as the socket receive timeout and as the longest wait for a reply.
        /// </summary>
        public CommunicationSettings commSettings;
        /// <summary>
        /// Set by the receive thread once a complete reply whose first packet carries curCmdOpCode
        /// has arrived; reset by SendCommand before it writes.
        /// </summary>
        ManualResetEvent executeEvent = new ManualResetEvent(false);
        /// <summary>
        /// Guards packets, curCmdOpCode and the reset of executeEvent, which SendCommand and the
        /// receive thread both touch.
        /// </summary>
        Object executeStateLock = new Object();
        /// <summary>
        /// Serializes SendCommand, so only one command waits for a reply at a time; there is only
        /// one curCmdOpCode slot and one packet list.
        /// </summary>
        Object cmdExecutionLock = new Object();
        /// <summary>
        /// Whole byte[] packets of the reply being assembled, in arrival order; null between
        /// replies and recreated by the receive thread when a packet arrives.
        /// </summary>
        IList packets = new ArrayList();
        int inputStatusNotification = (int)CommandOpCodes.INPUT_PIN_CHANGE_NOTIFICATION;
        /// <summary>
        /// -1 means no command is waiting; the receive thread then backs off 200 ms after a failed
        /// header read instead of retrying at once.
        /// </summary>
        int curCmdOpCode = -1;
        Socket clientSocket = null;
        NetworkStream stream;
        /// <summary>
        /// Becomes true when the socket connects and goes false only in Disconnect, after the
        /// socket closes without error.
        /// </summary>
        bool connected = false;
        /// <summary>
        /// At most one receive thread is kept; StartReceiveThread replaces it and StopReceiveThread
        /// clears it.
        /// </summary>
        Thread receiveResponseThread;
        private ILogger logger;

        private Object transportMgmtEventLock = new Object();
        private Object gpiStatusEventLock = new Object();

        /// <summary>
        /// Initializes the byte stream tranport
        /// </summary>
        public ByteStreamTransport(CommunicationSettings commSettings)
        {
            this.commSettings = commSettings;
            logger = Logger.GetInstance();
        }

        public CommunicationSettings GetCommunicationSettings()
        {
            return commSettings;
        }

        /// <summary>
        /// Goes through Disconnect, so it stops the receive thread and closes the stream and
        /// socket, and can throw XRTransportException if the socket close fails.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Transport / Connectivity Management Events
        /// </summary>
        private event ManagementEventHandler transportMgmtEventHandler;
        /// <summary>
        /// Changes are made under transportMgmtEventLock, so they cannot race with the invocation
        /// list snapshot taken in FireTransportMgmtEventsSync.
        /// </summary>
        public event ManagementEventHandler transportManagementEventHandler
        {
            add
            {
                lock (transportMgmtEventLock)
                {
                    transportMgmtEventHandler += value;
                }
            }
            remove
            {
                lock (transportMgmtEventLock)
                {
                    transportMgmtEventHandler -= value;
                }
            }
        }

        /// <summary>
        /// Transport / Connectivity Management Events 
        ///   - for P/Invoke Thunk usage
        /// </summary>
        public void RegisterForTransportManagementEvents(ManagementEventHandler transportManagementEventHandler)
        {
            lock (transportMgmtEventLock)
            {
                transportMgmtEventHandler += transportManagementEventHandler;
            }
        }

        /// <summary>
        /// Transport / Connectivity Management Events 
        ///   - for P/Invoke Thunk usage
        /// </summary>
        public void UnRegisterForTransportManagementEvents(ManagementEventHandler transportManagementEventHandler)
        {
            lock (transportMgmtEventLock)
            {
                transportMgmtEventHandler -= transportManagementEventHandler;
            }
        }
        /// <summary>
        /// FireTransportMgmtEvents
        /// </summary>
        private void FireTransportMgmtEventsSync(object eventContext, string eventArgsType, int eventArgsValue)
        {
            try
            {
                // This unlocked null check is only a fast exit; the list that actually gets called
                // is taken under the lock below.
                if (transportMgmtEventHandler == null)
                {
                    return;
                }

                XRManagementEventArgs args = new XRManagementEventArgs(eventContext, eventArgsType, eventArgsValue);
                Delegate[] eventDelegateList = null;

                lock (transportMgmtEventLock)
                {
                    // Handlers run from a snapshot outside the lock, so a handler that registers
                    // or unregisters does not deadlock and does not change this loop.
                    eventDelegateList = transportMgmtEventHandler.GetInvocationList();
                }

                foreach (Delegate oneEventDelegate in eventDelegateList)
                {
                    ManagementEventHandler eventHandler = (ManagementEventHandler)oneEventDelegate;
                    // Each handler runs in its own try, so one that throws neither stops the later
                    // handlers nor reaches the caller.
                    try
                    {
                        eventHandler(this, args);
                    }
                    catch
                    {;//ignore exceptions, we dont want someone elses problems to be reflected to us.
                    }
                }
            }
            catch
            { ;//ignore exceptions, we dont want someone elses problems to be reflected to us.
            }
        }

        //GPI Status Events
        private event GPIStatusEventHandler gpiStatusEventHandler;
        public void RegisterForGPIStatusEvents(GPIStatusEventHandler gpiStatusEventHandler)
        {
            lock (gpiStatusEventLock)
            {
                this.gpiStatusEventHandler += gpiStatusEventHandler;
            }
        }

        /// <summary>
        /// GPI Status Events 
        /// </summary>
        public void UnRegisterForGPIStatusEvents(GPIStatusEventHandler gpiStatusEventHandler)
        {
            lock (gpiStatusEventLock)
            {
                this.gpiStatusEventHandler -= gpiStatusEventHandler;
            }
        }
        /// <summary>
        /// FireGPIStatusEvent
        /// </summary>
        private void FireGPIStatusEventSync(bool[] inputPinsStatus)
        {
            try
            {
                if (gpiStatusEventHandler == null)
                {
                    return;
                }

                // A null or empty pin array raises no event.
                if (inputPinsStatus == null || inputPinsStatus.Length == 0)
                {
                    return;
                }

                GPIInternalStatusEventArgs args = new GPIInternalStatusEventArgs(inputPinsStatus);
                Delegate[] eventDelegateList = null;

                lock (gpiStatusEventLock)
                {
                    eventDelegateList = gpiStatusEventHandler.GetInvocationList();
                }

                foreach (Delegate oneEventDelegate in eventDelegateList)
                {
                    GPIStatusEventHandler eventHandler = (GPIStatusEventHandler)oneEventDelegate;
                    try
                    {
                        eventHandler(this, args);
                    }
                    catch
                    {;//ignore exceptions, we dont want someone elses problems to be reflected to us.
                    }
                }
            }
            catch
            { ;//ignore exceptions, we dont want someone elses problems to be reflected to us.
            }
        }

        private void StartReceiveThread()
        {
            // Called from the receive thread itself, the running thread just carries on.
            if (receiveResponseThread == Thread.CurrentThread)
            {
                return;
            }
            if (receiveResponseThread != null)
            {
                // A running thread is stopped first, so two receive threads never read the same
                // stream.
                StopReceiveThread();
            }
            receiveResponseThread = new Thread(new ThreadStart(this.ReceiveResponseThread));
            receiveResponseThread.Name = "ReceiveResponseThread";
            receiveResponseThread.Priority = ThreadPriority.Normal;
            receiveResponseThread.Start();
        }
        private void StopReceiveThread()
        {
            try
            {
                if (receiveResponseThread == null)
                {
                    return;
                }
                // Abort raises ThreadAbortException in ReceiveResponseThread, whose handler ends
                // the loop; Join waits at most 200 ms, and the reference is dropped either way.
                receiveResponseThread.Abort();
                receiveResponseThread.Join(200);
                receiveResponseThread = null;
            }
            catch
            {
            }
        }

        private void ReceiveResponseThread()
        {
            while (true)
            {
                try
                {
                    bool lastPacketReceived = false;
                    while (!lastPacketReceived)
                    {
                        byte[] respBuff = null;
                        try
                        {
                            // Reads the 3-byte header (minRespPacketLen - 4). ignoreException is
                            // true, so a receive timeout arrives here as a plain IOException and
                            // is simply retried instead of forcing a reconnect.
                            respBuff = ReadFromStream(minRespPacketLen - 4, true);
                        }
                        catch
                        {
                            // Any header read failure loops back. While idle or during
                            // GET_READER_STATUS a 200 ms pause comes first, so a missing stream,
                            // which fails at once, is not polled in a tight loop.
                            if (curCmdOpCode == -1 || curCmdOpCode == (int)CommandOpCodes.GET_READER_STATUS)
                            {
                                Thread.Sleep(200);
                            }
                            continue;
                        }

                        if (respBuff == null || respBuff.Length != minRespPacketLen - 4)
                        {
                            throw new XRTransportException("Error in receiveing response");
                        }
                        // Header byte 2 is the length of the whole packet minus one. For example,
                        // byte 2 = 9 gives a 10-byte packet, so 7 more bytes follow the 3-byte
                        // header.
                        Int16 fullPayLoadLen = (Int16)((Convert.ToInt16(respBuff[2]) + 1));
                        byte[] payLoad = null;
                        try
                        {
                            // Any failure here, including a length byte too small to leave
                            // anything to read, leaves payLoad null and is turned into the
                            // transport error below, which leads to a reconnect.
                            payLoad = ReadFromStream(fullPayLoadLen - (minRespPacketLen - 4), false);
                        }
                        catch
                        {
                        }
                        if (payLoad == null)
                        {
                            throw new XRTransportException("Error in receiving response");
                        }
                        if (payLoad.Length != fullPayLoadLen - (minRespPacketLen - 4))
                        {
                            throw new XRTransportException("Error in receiving response");
                        }
                        // Header and remainder are joined, so every stored packet is whole, with
                        // its opcode at index 3 and its flag byte at index 4.
                        byte[] fullRespPacket = new byte[fullPayLoadLen];
                        Array.Copy(respBuff, 0, fullRespPacket, 0, (minRespPacketLen - 4));
                        Array.Copy(payLoad, 0, fullRespPacket, (minRespPacketLen - 4), payLoad.Length);

                        lock (executeStateLock)
                        {
                            // The list is recreated here because SendCommand and the drop branch
                            // below both set it to null.
                            if (packets == null)
                            {
                                packets = new ArrayList();
                            }
                            packets.Add(fullRespPacket);
                        }

                        // payLoad[1] is packet byte 4. If bit 0 is set, more packets of the same
                        // reply follow; if it is clear, the reply is complete. For example, 0x01
                        // keeps reading and 0x00 stops.
                        if (((payLoad[1] & 0x1) == 0))
                        {
                            lastPacketReceived = true;
                        }
                    }
                    byte[] firstPacket;
                    lock (executeStateLock)
                    {
                        firstPacket = (byte[])packets[0];
                    }
                    // A multi-packet reply is matched on the opcode of its first packet only.
                    int opCode = firstPacket[3];
                    if (opCode == curCmdOpCode)
                    {
                        // Only signals here; SendCommand copies and clears the list, and this loop
                        // goes on to read the next reply.
                        executeEvent.Set();
                    }
                    else
                    {
                        // Packets of a reply nobody waits for are dropped, so the next reply
                        // starts the list.
                        lock (executeStateLock)
                        {
                            packets = null;
                        }
                        if (opCode == inputStatusNotification)
                        {
                            // The notification is decoded from the first packet it kept before the
                            // list was cleared.
                            ParseInputStatusNotification(firstPacket);
                        }
                    }
                }
                catch (XRTransportException)
                {
                    // Drops the stream and calls Connect, which reuses the existing socket, wraps
                    // a new NetworkStream and starts no second thread because it is called from
                    // this one. If Connect fails, the next header read fails too and the loop
                    // keeps retrying.
                    stream = null;
                    try
                    {
                        Connect();
                    }
                    catch
                    {
                    }
                }
                catch (OnDemandModeException)
                {
                    stream = null;
                    try
                    {
                        Connect();
                    }
                    catch
                    {
                    }
                }
                catch (ThreadAbortException)
                {
                    logger.Info("Exiting ReceiveResponseThread for byte stream protocol");
                    // ResetAbort cancels the automatic rethrow of the abort, so break can end the
                    // thread normally.
                    Thread.ResetAbort();
                    break;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// checks if the reader is connected on TCP
        /// </summary>
        public bool IsConnected()
        {
            // Reports the flag, not the live socket state; failed reconnects in the receive thread
            // leave it true.
            return connected;
        }

        /// <summary>
        /// Connect for TCP
        /// </summary>
        public int Connect()
        {
            // A new socket is built only when none exists; otherwise the socket is reused and only
            // the stream is rebuilt below.
            if (clientSocket == null)
            {
                try
                {
                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                    // With this timeout a blocked read in the receive thread returns with an
                    // IOException after CommandTimeout ms, and the header read loop then retries.
                    clientSocket.ReceiveTimeout = commSettings.CommandTimeout;
                    if (commSettings.GetReaderIpAddress() != null)
                        clientSocket.Connect(commSettings.GetReaderIpAddress(), commSettings.ReaderByteStreamPort);
                    else
                    {
                        CloseFailedSocket();
                        // Neither catch below matches ApiException, so it reaches the caller
                        // unchanged, with the socket already discarded.
                        throw new ApiException("No remote address specified.");
                    }
                    connected = true;
                }
                catch (ObjectDisposedException odex)
                {
                    // A socket disposed during connect is discarded and reported as lost
                    // connectivity with code 1.
                    CloseFailedSocket();
                    String excMsg = "failed to connect to the reader\n" + odex.Message;
                    throw new XRTransportException("Lost connectivity to the reader", 1);
                }
                catch (SocketException sex)
                {
                    // The socket is discarded, so the next Connect starts with a fresh one.
                    CloseFailedSocket();
                    String excMsg = "failed to connect to the reader\n" + sex.Message;
                    throw new XRTransportException(excMsg);
                }
            }
            // The stream is null on first connect and after the receive thread drops it on a
            // transport error.
            if (stream == null)
            {
                try
                {
                    stream = new NetworkStream(clientSocket);
                }
                catch (System.ObjectDisposedException odex)
                {
                    String excMsg = "TCP socket to the reader has been closed";
                    XRTransportException exception = new XRTransportException(excMsg, odex);
                    throw exception;
                }
                catch (System.InvalidOperationException ioex)
                {
                    XRTransportException exception = new XRTransportException("Reader not connected.", ioex);
                    throw (exception);
                }
            }
            // Every successful Connect from outside the receive thread restarts it and replaces
            // any running one.
            StartReceiveThread();
            // Returns 0 on success; every failure is thrown instead.
            return 0;
        }

        /// <summary>
        /// Closes a socket left over from a failed attempt, ignoring errors, and nulls the field so
        /// the next Connect builds a new socket.
        /// </summary>
        private void CloseFailedSocket()
        {
            try
            {
                if (clientSocket != null)
                {
                    clientSocket.Close();
                }
            }
            catch
            {
            }
            clientSocket = null;
        }

        /// <summary>
        /// Disconnect for TCP
        /// </summary>
        /// <returns></returns>
        public int Disconnect()
        {
            // first stop receive thread
            StopReceiveThread();

            // then destory streams.
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }

            // then destroy socket.
            if (clientSocket != null)
            {
                try
                {
                    clientSocket.Close();
                    clientSocket = null;
                    // connected is cleared only when Close succeeds; on a SocketException it stays
                    // true and the error is rethrown with the reader address.
                    connected = false;
                }
                catch (SocketException sex)
                {
                    throw new XRTransportException("Unable to close socket to the reader: " + commSettings.ReaderIpAddress, sex);
                }
            }
            return 0;
        }
        /// <summary>
        /// SendCommand on TCP
        /// </summary>
        public object SendCommand(object commandObject)
        {
            // With this overload, connectivity loss raises the transport management event as well
            // as throwing.
            return SendCommand(commandObject, true);
        }
        
        public object SendCommand(object commandObject, bool raiseEvent)
        {
            lock (cmdExecutionLock)
            {
                byte[] cmdPacket = (byte[])commandObject;
                // Byte 3 of the command is its opcode, which the reply must echo at the same
                // index.
                if (cmdPacket == null || cmdPacket.Length < minCmdPacketLen)
                {
                    throw new OnDemandModeException("Invalid cmd packet", null);
                }

                lock (executeStateLock)
                {
                    // Reset before writing, so a reply that arrives right after the write is
                    // neither missed nor mixed with packets from an earlier exchange.
                    executeEvent.Reset();
                    packets = null;
                    curCmdOpCode = cmdPacket[3];
                }

                // With no stream, a full Disconnect and Connect runs, which also restarts the
                // receive thread.
                if (stream == null)
                {
                    try
                    {
                        Disconnect();
                    }
                    catch
                    {
                    }
                    try
                    {
                        Connect();
                    }
                    catch
                    {
                        // Throws only when the socket is not connected; otherwise execution goes
                        // on, and with the stream still null the write is skipped and the call
                        // ends by timing out.
                        if (clientSocket == null || clientSocket.Connected == false)
                        {
                            if (raiseEvent)
                            {
                                // Subscribers receive context "RFIDReader", type "IPConnectivity"
                                // and value 1; raiseEvent false suppresses only this event, not
                                // the exception.
                                FireTransportMgmtEventsSync("RFIDReader", "IPConnectivity", 1);
                            }
                            throw new XRTransportException("Lost connectivity to the reader", 1);
                        }
                    }
                }
                if (stream != null)
                {
                    try
                    {
                        stream.Write(cmdPacket, 0, cmdPacket.Length);
                        stream.Flush();
                    }
                    catch (System.IO.IOException)
                    {
                        // A failed write gets one reconnect and one retry; a second failure is
                        // reported as lost connectivity.
                        try
                        {
                            Disconnect();
                        }
                        catch
                        {
                        }
                        try
                        {
                            Connect();
                            stream.Write(cmdPacket, 0, cmdPacket.Length);
                            stream.Flush();
                        }
                        catch
                        {
                            if (raiseEvent)
                            {
                                FireTransportMgmtEventsSync("RFIDReader", "IPConnectivity", 1);
                            }
                            throw new XRTransportException("Lost connectivity to the reader", 1);
                        }
                    }
                    catch (System.ObjectDisposedException)
                    {
                        // A disposed stream is not retried.
                        if (raiseEvent)
                            FireTransportMgmtEventsSync("RFIDReader", "IPConnectivity", 1);
                        throw new XRTransportException("Lost connectivity to the reader", 1);
                    }
                }

                // Waits up to CommandTimeout ms for the receive thread to match the reply.
                if (executeEvent.WaitOne(commSettings.CommandTimeout, false) == false)
                {
                    throw new OnDemandModeException("TIMEOUT", null);
                }
                IList rxPackets = null;
                lock (executeStateLock)
                {
                    if (packets == null || packets.Count == 0)
                    {
                        throw new OnDemandModeException("Invalid Response", null);
                    }
                    // Clearing the opcode makes the receive thread drop later replies with this
                    // opcode; the list is copied and nulled so the next reply starts empty.
                    curCmdOpCode = -1;
                    rxPackets = new ArrayList(packets);
                    packets = null;
                }
                // Returns an IList of whole byte[] packets in arrival order; a single-packet reply
                // gives one element.
                return rxPackets;
            }
        }

        private void ParseInputStatusNotification(byte[] rspPacket)
        {
            try
            {
                bool[] inputPinStatus = new bool[6];
                for (int i = 0; i < inputPinStatus.Length; i++)
                {
                    inputPinStatus[i] = false;
                }
                // Byte 5 is a pin bitmask, with bit n giving pin n. For example, 0x05 sets pins 0
                // and 2 true and the rest false; bits 6 and 7 are ignored.
                byte pinStatus = rspPacket[5];

                if ((pinStatus & 0x1) == 0x1)
                {
                    inputPinStatus[0] = true;
                }
                if ((pinStatus & 0x2) == 0x2)
                {
                    inputPinStatus[1] = true;
                }
                if ((pinStatus & 0x4) == 0x4)
                {
                    inputPinStatus[2] = true;
                }
                if ((pinStatus & 0x8) == 0x8)
                {
                    inputPinStatus[3] = true;
                }
                if ((pinStatus & 0x10) == 0x10)
                {
                    inputPinStatus[4] = true;
                }
                if ((pinStatus & 0x20) == 0x20)
                {
                    inputPinStatus[5] = true;
                }
                GPIInternalStatusEventArgs args = new GPIInternalStatusEventArgs(inputPinStatus);
                // The handler is called directly. With no subscriber the call on null throws and
                // is swallowed, so the notification is lost, and an exception from one handler
                // also skips any later ones.
                gpiStatusEventHandler(this, args);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ping
        /// </summary>
        public bool Ping()
        {
            // Always returns true and sends nothing to the reader.
            return true;
        }

        // TCP read packet
        private byte[] ReadFromStream(int totalBytesToRead, bool ignoreException)
        {
            // Read the first batch of the TcpServer response bytes.
            int bytesRead = 0;
            // Loops until exactly totalBytesToRead bytes are gathered. For example, asking for 3
            // bytes, getting 1, and then getting 2 more finishes after the second read with all 3
            // bytes in place.
            int bytesToRead = totalBytesToRead;
            bool readComplete = false;
            byte[] totalReadBuffer = new byte[totalBytesToRead];
            do
            {
                byte[] readBuffer = new byte[bytesToRead];
                int localBytesRead = 0;
                try
                {
                    // A null stream leaves the count at 0, which is then reported below as a
                    // closed connection.
                    if (stream != null)
                    {
                        localBytesRead = stream.Read(readBuffer, 0, readBuffer.Length);
                    }
                }
                catch (System.ArgumentNullException ane)
                {
                    throw new XRTransportException(ane.Message, ane);
                }
                catch (System.ArgumentOutOfRangeException aoore)
                {
                    throw new XRTransportException(aoore.Message, aoore);
                }
                catch (System.IO.IOException ioe)
                {
                    // Receive timeouts arrive as IOException; with ignoreException they are
                    // rethrown unchanged so the caller can retry, and otherwise they become a
                    // transport error with code 1.
                    if (ignoreException)
                    {
                        throw ioe;
                    }
                    throw new XRTransportException(ioe.Message, 1);
                }
                catch (System.ObjectDisposedException ode)
                {
                    throw new XRTransportException(ode.Message, 1);
                }
                try
                {
                    Array.Copy(readBuffer, 0, totalReadBuffer, bytesRead, localBytesRead);
                }
                catch (System.ArgumentNullException ane)
                {
                    throw new XRTransportException(ane.Message, ane);
                }
                catch (System.ArgumentOutOfRangeException aoore)
                {
                    throw new XRTransportException(aoore.Message, aoore);
                }
                catch (System.ArgumentException ae)
                {
                    throw new XRTransportException(ae.Message, ae);
                }

                // A read of zero bytes, or having no stream at all, is treated as the reader
                // closing the connection.
                if (localBytesRead == 0)
                {
                    throw new XRTransportException("Connection to the reader closed", 1);
                }
                // After a short read the next read fills only what is still missing, starting at
                // the offset already reached.
                if (localBytesRead != bytesToRead)
                {
                    bytesRead += localBytesRead;
                    bytesToRead -= localBytesRead;
                }
                else
                {
                    readComplete = true;
                }
            } while (!readComplete);
            return totalReadBuffer;
        }

    }
}
