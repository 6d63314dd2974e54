/*
 * Carries LLRP binary messages to and from a reader over one TCP socket, pairing each sent command
 * with its reply and turning other incoming messages into reader events. SendCommand runs one
 * command at a time under cmdExecutionLock: it records the expected reply type and message ID,
 * connects if needed, writes the bytes and then waits on the PacketStore for the reply. A
 * background receive thread, started by Connect, reads each message as a fixed-size header plus
 * the remaining length that header declares. It then either queues the message for SendCommand or
 * hands it to FireEvents, which reports tags and sensor changes through ReaderRD5000. Connect,
 * Disconnect and the receive thread share the socket, the stream and the connected flag, mostly
 * under clientSocketLock.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Threading;


namespace TelbeLix
{
    /// <summary>
    /// Internal class to transport LLRP binary messages
    /// </summary>
    internal class LLRPByteStreamTransport : IDisposable
	{
        /// <summary>
        /// Only stores the settings, reader, packet store and logger; no socket is opened until
        /// Connect or SendCommand runs.
        /// </summary>
        public LLRPByteStreamTransport(LLRPCommunicationSettings commSettings, ReaderRD5000 readerRD5000)
        {
			this.commSettings = commSettings;
            this.readerRD5000 = readerRD5000;
            packetStore = new PacketStore();
            logger = Logger.GetInstance();
        }

        public LLRPCommunicationSettings GetCommunicationSettings()
        {
            return this.commSettings;
        }

        #region Dispose
        //This Dispose method is called explicitly by the users. So managed and unmanaged resources are cleaned.
        public void Dispose()
        {
            // Disposing stops the receive thread and closes the stream and socket through
            // Disconnect.
            Disconnect();
        }
        #endregion

        /// <summary>
        /// Always returns true without touching the socket, so the result says nothing about
        /// whether the reader is reachable.
        /// </summary>
        public bool Ping()
        {
            return true;
        }

        /// <summary>
        /// Reads the connected flag under clientSocketLock, so the call waits while Connect,
        /// Disconnect or the receive thread's error path holds that lock.
        /// </summary>
        public bool IsConnected()
        {
            bool ret;
            //wait for any command execution to be completed
            lock (clientSocketLock)
            {
                ret = connected;
            }

            return ret;
        }

        /// <summary>
        /// Opens the TCP connection if it is not already open and starts the receive thread;
        /// returns 0 on success and throws TransportException otherwise.
        /// </summary>
        public int Connect()
        {
            // A half-open state (no stream, no socket, or a socket reported as not connected) is
            // first torn down through Disconnect, which also stops any running receive thread, so
            // the rebuild below starts from nothing.
            if ((stream == null) || (clientSocket == null) || (false == clientSocket.Connected))
            {
                this.Disconnect();
                connected = false;
            }

            // This check is made outside the lock, so an already-open connection returns at once
            // without blocking.
            if (connected)
            {
                return 0;
            }

            lock (clientSocketLock)
            {
                //Initialize the socket, network stream
                try
                {
                    if ((clientSocket == null) || (false == clientSocket.Connected))
                    {
                        try
                        {
                            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                            // The receive timeout is the command timeout, so each blocking read on
                            // the stream gives up after that many milliseconds (15000 by default
                            // in LLRPCommunicationSettings) and throws instead of waiting forever.
                            clientSocket.ReceiveTimeout = commSettings.CommandTimeout;

                            // NoDelay sends small command packets at once instead of batching
                            // them, and the disabled linger option lets Close return without
                            // waiting for unsent data.
                            clientSocket.NoDelay = true;
                            clientSocket.LingerState = new LingerOption(false, 0);

                            // if no RemoteAddress is specified, then ...
                            if (commSettings.GetReaderIpAddress() != null)
                            {
                                // The address string is parsed twice, once for the null check and
                                // once for the connect; a malformed address throws from the parse
                                // and is wrapped as a connect failure below.
                                clientSocket.Connect(commSettings.GetReaderIpAddress(), commSettings.ReaderByteStreamPort);
                            }
                            else
                            {
                                throw new TransportException("No remote address specified.");
                            }

                            // connected is set before the stream exists; the receive thread waits
                            // on this flag, not on the stream.
                            connected = true;
                        }
                        catch (Exception e)
                        {
                            throw new TransportException("Failed to connect to the reader ", e);
                        }
                    }

                    if (null == stream)
                    {
                        try
                        {
                            // The one NetworkStream is used both by SendCommand for writing and by
                            // the receive thread for reading.
                            stream = new NetworkStream(clientSocket);
                        }
                        catch (ObjectDisposedException ode)
                        {
                            string strErrorMsg = "TCP socket to the reader has been closed";
                            throw new TransportException(strErrorMsg, ode);
                        }
                        catch (Exception e)
                        {
                            throw new TransportException("Reader not connected.", e);
                        }
                    }

                    // Starting the thread replaces any receive thread already running, so only one
                    // thread reads the stream.
                    StartReceiveThread();

                    return 0;
                }
                catch (TransportException e)
                {
                    // the exception was thrown above. pass it along as is
                    throw e;
                }
                catch (Exception e)
                {
                    // some other error has occurred
                    throw new TransportException("Reader not connected.", e);
                }
            }
        }

        /// <summary>
        /// Stops the receive thread before closing the stream and then the socket, the reverse of
        /// the order Connect builds them; returns 0, and throws CommunicationException only when
        /// closing the socket fails.
        /// </summary>
        public int Disconnect()
        {
            lock (clientSocketLock)
            {
                StopReceiveThread();

                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }

                if (clientSocket != null)
                {
                    //Close underlying socket
                    try
                    {
                        clientSocket.Close();
                        clientSocket = null;
                        // connected is only cleared here when a socket existed and closed without
                        // a SocketException.
                        connected = false;
                    }
                    catch (SocketException e)
                    {
                        throw new CommunicationException(
                            "Unable to close socket to the reader: " + commSettings.ReaderIpAddress, e);
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Sends one LLRP command given as a byte array and returns an IList holding the single
        /// reply packet, or throws CommunicationException, TimeoutException or TransportException.
        /// </summary>
        public object SendCommand(object commandObject)
        {
            byte[] sendBuf = null;
            LLRPMessageType cmdOpCode;
            UInt16 bytesCount = LLRPMessage.MIN_MSGBYTES_LENGTH;
            UInt32 messageId; 
            //wait for any command execution to be completed
            lock (cmdExecutionLock)
            {
                logger.Verbose("Entering SendCommand()");
                // validate the command packet
                sendBuf = (byte[])commandObject;

                // A commandObject that is not a byte[] already failed the cast above with
                // InvalidCastException; a null buffer or one shorter than minPacketLen bytes is
                // rejected here before anything is sent.
                if ((sendBuf == null) || (sendBuf.Length < minPacketLen))
                {
                    throw new InvalidParameterException("Invalid cmd packet");
                }

                executeEvent.Reset();
                packets = null;

                bytesCount = LLRPMessage.MIN_MSGBYTES_LENGTH;
                // The header of the outgoing buffer supplies the command type and message ID used
                // to match the reply; the length written to bytesCount is not used afterwards.
                LLRPMessage.ParseHeaderRespByteArr(sendBuf, out cmdOpCode, out bytesCount, out messageId);

                curCmdOpCode = cmdOpCode;
                // These fields must be set before the command is written, so before the reply can
                // arrive, because IsEventResponse on the receive thread compares each incoming
                // packet against them. A reply that does not match is treated as an event.
                curMessageType = cmdOpCode;
                // The expected reply type is looked up from the command type. A command type
                // missing from msgTypeCmdRespHash makes this cast throw.
                curRetMessageType = (LLRPMessageType)ReaderRD5000.msgTypeCmdRespHash[curMessageType];
                curMessageID = messageId;
                try
                {
                    // Connect returns at once when the link is up, so this only reconnects after a
                    // lost or never-opened connection.
                    Connect();
                }
                catch (Exception ex)
                {
                    logger.Verbose("SendCommand():Unable to send cmd : Lost connectivity to the reader. Error :" + ex.Message);
                    throw new CommunicationException("Lost connectivity to the reader", ex);
                }

                try
                {
                    stream.Write(sendBuf, 0, sendBuf.Length);
                    stream.Flush();
                    logger.Verbose("SendCommand() : Command sent : MsgType:" + cmdOpCode + "MsgID : " + messageId);
                }
                catch (System.IO.IOException ex)
                {
                    logger.Verbose("SendCommand() ; Unable to send the command. Error :" + ex.Message);
                    throw new CommunicationException("Unable to send the command : ", ex);
                }

                IList respPkt = null;

                try
                {
                    // Signals waitObj, the event the receive thread waits on while connected is
                    // false.
                    Pulse();

                    respPkt = new ArrayList();
                    // Waits up to CommandTimeout milliseconds for the reply matching this
                    // command's type and message ID; an LLRPException from the store is reported
                    // as a TimeoutException.
                    RespPacket respPacket = packetStore.Deque(commSettings.CommandTimeout, cmdOpCode, (int)messageId);
                    respPkt.Add(respPacket);
                }
                catch (LLRPException ex)
                {
                    throw new TimeoutException("No Response from reader :", ex);
                }
                catch (Exception ex)
                {
                    logger.Verbose("SendCommand() : Error in receiving response from the reader : " + ex.Message);
                    throw new TransportException("No Response from reader : ", ex);
                }
                finally
                {
                    // The expected type, opcode and message ID are reset even on failure, so a late
                    // reply is then routed as an event rather than matched to a later command.
                    curMessageType = LLRPMessageType.UNKNOWN_MESSAGE;
                    curCmdOpCode = LLRPMessageType.UNKNOWN_MESSAGE;
                    this.curMessageID = 0;
                }
                logger.Verbose("Leaving SendCommand()");
                return respPkt;
            }
        }

        #region Private members
        /// <summary>
        /// Any previous receive thread is stopped first so two threads never read the same stream
        /// at once.
        /// </summary>
        private void StartReceiveThread()
        {
            if (null != receiveResponseThread)
            {
                this.StopReceiveThread();
            }

            this.receiveResponseThread = new Thread(this.ReceiveResponseThread);
            this.receiveResponseThread.Name = "ReceiveResponseThread";
            this.receiveResponseThread.Priority = ThreadPriority.Normal;
            this.receiveResponseThread.Start();
        }

        /// <summary>
        /// Aborts the receive thread and waits at most 200 ms for it to end; any exception from the
        /// abort or join is swallowed so Disconnect can go on closing the stream and socket.
        /// </summary>
        private void StopReceiveThread()
        {
            try
            {
                if (this.receiveResponseThread == null)
                {
                    return;
                }
                this.receiveResponseThread.Abort();
                this.receiveResponseThread.Join(200);
                this.receiveResponseThread = null; // Actually just blow it away. ;)
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loops until aborted or until a read error arrives while already disconnected; each pass
        /// reads one whole LLRP message and routes it to the PacketStore or to FireEvents.
        /// </summary>
        private void ReceiveResponseThread()
        {
            // wait for socket connection to be established
            while (true)
            {
                // The thread idles here until Connect has marked the link up, waiting on waitObj
                // while connected is false.
                lock (receiveResponseLock)
                {
                    while (false == connected)
                    {
                        try
                        {
                            waitObj.WaitOne();
                        }
                        catch
                        {
                        }
                    }
                }// critical section

                try
                {
                    // Each message is read in two steps: a header of MIN_MSGBYTES_LENGTH bytes,
                    // then the remainder whose size the header declares.
                    UInt16 bytesToRead = LLRPMessage.MIN_MSGBYTES_LENGTH;
                    UInt16 totBytesToRead = LLRPMessage.MIN_MSGBYTES_LENGTH;
                    LLRPMessageType respMsgType = LLRPMessageType.UNKNOWN_MESSAGE;
                    byte[] headerBuffer = null;

                    LLRPMessageType OIMsgType;
                    UInt32 messageId;
                    byte[] residualBuffer = null;
                    RespPacket respPacket;

                    headerBuffer = null;

                    try
                    {
                        headerBuffer = this.ReadFromStream(bytesToRead);
                    }
                    catch
                    {
                        // A read that times out or fails goes back to reading; with no command
                        // outstanding, the thread pauses 200 ms first instead of spinning.
                        if ( curCmdOpCode == LLRPMessageType.UNKNOWN_MESSAGE)
                        {
                            Thread.Sleep(200);
                        }

                        continue;
                    }

                    // A short or missing header throws into the general catch below, which
                    // disconnects.
                    if ((headerBuffer == null) || (headerBuffer.Length != bytesToRead))
                    {
                        logger.Verbose("ReceiveResponseThread(): Error in receiving Response");
                        throw new TransportException("Error in receiving response");
                    }

                    LLRPMessage.ParseHeaderRespByteArr(headerBuffer, out OIMsgType, out totBytesToRead, out messageId);
                    respMsgType = OIMsgType;

                    respPacket = new RespPacket(headerBuffer);
                    // The total length comes from RespPacket's own reading of the header and
                    // replaces the value from ParseHeaderRespByteArr; for a message of total
                    // length N, N minus the header length more bytes are read as the residual.
                    totBytesToRead = respPacket.GetMsgLenInBytes();

                    // A message no longer than its header needs no second read.
                    if (totBytesToRead > bytesToRead)
                    {
                        residualBuffer = this.ReadFromStream(totBytesToRead - bytesToRead);
                        if (residualBuffer == null || residualBuffer.Length != (totBytesToRead - bytesToRead))
                        {
                            logger.Verbose("ReceiveResponseThread(): Error in receiving residual bytes");
                            throw new TransportException("Error in receiving response");
                        }
                        logger.Verbose("ReceiveResponseThread(): Residual bytes received successfully.");
                        respPacket.SetResidual(residualBuffer);
                    }

                    // The type used for routing is taken from the complete packet.
                    OIMsgType = respPacket.GetMsgType();
                    logger.Verbose("ReceiveResponseThread(): Response received for  " + OIMsgType.ToString());

                    // Only a reply whose type and ID match the outstanding command goes to the
                    // PacketStore for SendCommand; everything else, including a reply arriving
                    // after SendCommand has reset its fields, is handled as an event.
                    if (this.IsEventResponse(OIMsgType, respPacket.GetMsgID()))
                    {
                        //FireEvent
                        this.FireEvents(respPacket);
                        logger.Verbose("ReceiveResponseThread(): Response for  " + OIMsgType.ToString() + " : Fired event");
                    }
                    else
                    {
                        packetStore.Enque(respPacket);
                        logger.Verbose("ReceiveResponseThread(): Response for  " + OIMsgType.ToString() + " : respPacket enqued");
                    }
                }
                catch (ThreadAbortException)
                {
                    // the thread was terminated
                    logger.Verbose("ReceiveResponseThread(): Terminated");
                    // ResetAbort stops the abort from being raised again at the end of this catch,
                    // so the loop can leave through break.
                    Thread.ResetAbort();
                    break;
                }
                catch (Exception ex)
                {
                    logger.Verbose("ReceiveResponseThread(): Exception : " + ex.Message);
                    //cleanup
                    //shutdown the socket
                    lock (clientSocketLock)
                    {
                        // If the link is already down the thread ends here; otherwise Disconnect
                        // is called under the same lock and its exceptions are ignored.
                        if (false == connected)
                        {
                            break;
                        }

                        try
                        {
                            logger.Verbose("ReceiveResponseThread(): Disconnecting reader transport.");
                            Disconnect();
                        }
                        catch
                        {
                        }
                    }// critical section
                }
            }// outer block
        }


        /// <summary>
        /// Example: with a command of message ID 7 outstanding, a message of the expected reply
        /// type with ID 7 returns false, while the same type with ID 8, or another type with ID 7,
        /// returns true.
        /// </summary>
        private bool IsEventResponse(LLRPMessageType msgType, UInt32 msgID)
        {
            if ((msgType == curRetMessageType) && (msgID == curMessageID))
            {
                return false; //reponse for send command
            }
            return true;
        }

        /// <summary>
        /// Only RO_ACCESS_REPORT and READER_EVENT_NOTIFICATION produce events; other unmatched
        /// messages are dropped, and any exception is swallowed so the receive loop keeps running.
        /// </summary>
        private void FireEvents(RespPacket pkt)
        {
            try
            {
                LLRPMessageType msgType = pkt.GetMsgType();
                switch (msgType)
                {
                    case LLRPMessageType.RO_ACCESS_REPORT:
                        {
                            ParseContReadResponse(pkt.GetWholePacket());
                        }
                        break;
                    case LLRPMessageType.READER_EVENT_NOTIFICATION:
                        {
                            ParseReaderEventNotification(pkt.GetWholePacket());
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //////////////////////////////////////////////////////////////////////////
        #region Others

        private bool IsStarted()
        {
            // True when a receive thread object exists, whether or not that thread is still
            // running.
            if (null == this.receiveResponseThread)
            {
                return false;
            }
            return true;
        }

        private void Pulse()
        {
            // Takes receiveResponseLock, the lock the receive thread holds while it waits for
            // connected, before setting waitObj; errors from Set are ignored.
            lock (receiveResponseLock)
            {
                try
                {
                    waitObj.Set();
                }
                catch
                {
                }
            }
        }
        #endregion
        ManualResetEvent executeEvent = new ManualResetEvent(false);
        IList packets = new ArrayList(); //This holds the resp packets and it is completed by receive thread
        /// <summary>
        /// UNKNOWN_MESSAGE whenever no command is outstanding; the receive thread checks this to
        /// decide whether to pause after a failed read.
        /// </summary>
        private LLRPMessageType curCmdOpCode = LLRPMessageType.UNKNOWN_MESSAGE;
        private object executeStateLock = new object();
        /// <summary>
        /// Lets only one SendCommand run at a time, so the current-command fields describe at most
        /// one outstanding command.
        /// </summary>
        private object cmdExecutionLock = new object();
        /// <summary>
        /// Guards the socket, stream and connected flag in Connect, Disconnect, IsConnected and the
        /// receive thread's error path.
        /// </summary>
        private object clientSocketLock = new object();
        /// <summary>
        /// A manual-reset event; nothing in this class resets it, so once set it stays signalled.
        /// </summary>
        ManualResetEvent waitObj = new ManualResetEvent(false);
        private LLRPMessageType curMessageType = LLRPMessageType.UNKNOWN_MESSAGE;
        /// <summary>
        /// The reply type expected for the outstanding command, taken from
        /// ReaderRD5000.msgTypeCmdRespHash; IsEventResponse compares incoming messages against it.
        /// </summary>
        private LLRPMessageType curRetMessageType = LLRPMessageType.UNKNOWN_MESSAGE;
        private Object receiveResponseLock = new object();
        #endregion
        // members
        #region Private
        private LLRPCommunicationSettings commSettings;
        private Socket clientSocket;
        private NetworkStream stream;
        private bool connected;

        // threads
        private Thread receiveResponseThread;
        /// <summary>
        /// Minimum length in bytes of a command buffer that SendCommand accepts.
        /// </summary>
        private const int minPacketLen = 8;
        private ReaderRD5000 readerRD5000;
        private PacketStore packetStore;
        /// <summary>
        /// Message ID of the outstanding command, reset to 0 when SendCommand finishes.
        /// </summary>
        private UInt32 curMessageID;
        private ILogger logger;
        #endregion

        // internal methods
        #region Private


        private byte[] ReadFromStream(Int32 totalBytesToRead)
        {
            // Reads exactly totalBytesToRead bytes by repeating reads until the buffer is full.
            // Example: for 10 bytes, a first read of 4 copies to offset 0 and leaves 6, then a
            // read of 6 copies to offset 4 and finishes.
            int byteRead = 0;
            int bytesToRead = totalBytesToRead;
            bool readDone = false;
            byte[] packet = new byte[totalBytesToRead];
            int nRetry = 0;
            int MaxRetry = 20;

            // A zero-length request returns an empty array without reading.
            if (totalBytesToRead == 0)
            {
                return packet;
            }

            do
            {
                byte[] pkt = new byte[bytesToRead];
                int bR = 0;

                try
                {
                    // With no stream, bR stays 0 and the attempt counts toward the retry limit.
                    if (null != stream)
                    {
                        bR = stream.Read(pkt, 0, pkt.Length);
                    }
                }
                catch (Exception e)
                {
                    // Read errors, including receive timeouts, become CommunicationException,
                    // which the receive thread's header read catches before trying again.
                    throw new CommunicationException("Error in reading from stream", e);
                }

                if (bR == 0)
                {
                    nRetry++;
                    // Twenty consecutive reads returning no bytes end the read with
                    // CommunicationException.
                    if (nRetry >= MaxRetry)
                    {
                        throw new CommunicationException("No data read from stream");
                    }
                }
                else
                {
                    // Any data resets the retry count, so the limit applies only to consecutive
                    // empty reads.
                    nRetry = 0;
                    try
                    {
                        Array.Copy(pkt, 0, packet, byteRead, bR);
                    }
                    catch (Exception e)
                    {
                        throw new CommunicationException("Buffer copy error", e);
                    }
                    if (bR != bytesToRead)
                    {
                        byteRead += bR;
                        bytesToRead -= bR;
                    }
                    else
                    {
                        readDone = true;
                    }
                }
            } while (!readDone);
            return packet;
        }

        /// <summary>
        /// Decodes the tag list from an RO_ACCESS_REPORT and passes it to readerRD5000; the parse
        /// status and error code are not checked, and any exception is swallowed.
        /// </summary>
        private void ParseContReadResponse(byte[] respByteArray)
        {
            try
            {
                IRFIDTag[] tagData = null;

                RespStatus respStatus = RespStatus.SUCCESS;
                ErrorCode errorCode = ErrorCode.No_Error;

                tagData = LLRPResponseParser.ParseROAccessReport(respByteArray, out respStatus, out errorCode);
                readerRD5000.FireTagReadEventSync(tagData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes a READER_EVENT_NOTIFICATION and passes motion events' X, Y and Z values or
        /// proximity events' value to readerRD5000; other subtypes are ignored and exceptions are
        /// swallowed.
        /// </summary>
        private void ParseReaderEventNotification(byte[] respByteArray)
        {
            try
            {
                RespStatus respStatus = RespStatus.SUCCESS;
                ErrorCode errorCode = ErrorCode.No_Error;

                CustomParameter eventParam = LLRPResponseParser.ParseReaderEventNotification(respByteArray, out respStatus, out errorCode);
                switch (eventParam.ParamSubType)
                {
                    case LLRPParamSubType.MotionEventParam:
                        {
                            MotionEventParam motionEvent = (MotionEventParam)eventParam;
                            readerRD5000.FireMotionSensorEventSync(motionEvent.XMotion, motionEvent.YMotion, motionEvent.ZMotion);
                            break;
                        }
                    case LLRPParamSubType.ProximityEventParam:
                        {
                            ProximityEventParam proximityEvent = (ProximityEventParam)eventParam;
                            readerRD5000.FireProximitySensorEventSync(proximityEvent.Proximity);
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
