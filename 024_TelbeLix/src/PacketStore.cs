#region

using System;
using System.Collections;
using System.Text;
using System.Threading;

#endregion

namespace TelbeLix
{
    /// <summary>
    /// This PacketStore class represents the Response Packet
    /// that is recieved from the RFID Device.
    /// PacketStore is a queue of Packets.
    /// All the received data is stored in the packetStore.
    /// This is a thread safe implementation of Queue that will allow
    /// consumers(EnQue/write into the Queue) and 
    /// publishers(DeQue/read from the Queue)
    /// to enter the queue simultaneously.
    /// </summary>
    internal class PacketStore
    {
        /// <summary>
        /// The MaximumPacketSize allowed in the packetStore.
        /// </summary>
        private static int MAX_PACKET_SIZE = 30;
        
        /// <summary>
        /// PacketsStore variables
        /// </summary>
        private ArrayList packets = new ArrayList();
        /// <summary>
        /// Set by abort and cleared by the next Enque. Deque reads it without the lock, so a check
        /// can race with a concurrent abort.
        /// </summary>
        private bool aborted;
        private object queueLock = new object();
        /// <summary>
        /// Auto-reset event: one Set releases only one waiting Deque, and the event then resets. A
        /// packet added while nobody waits leaves the event signalled for the next wait.
        /// </summary>
        private AutoResetEvent packetRecievedEvent = new AutoResetEvent(false);
        
        private ILogger logger;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public PacketStore()
        {
            logger = Logger.GetInstance();
        }

        /// <summary>
        /// Enque method 
        /// to push the RFID Response Packet into the PacketStore Queue.
        /// </summary>
        /// <param name="samplePacket">Packet to be added into the Queue.</param>
        public void Enque(RespPacket samplePacket)
        {
            // The size check runs outside the lock, so two threads can pass it together. The limit
            // is also exceeded by one before this throws: Count must be above 30, so 31 packets
            // fit.
            if (packets.Count > MAX_PACKET_SIZE)
            {
                throw new System.Exception("Max size reached");
            }
            lock (queueLock)
            {
                // A newly arrived packet cancels an earlier abort, so the store becomes usable
                // again without being recreated.
                aborted = false;
                packets.Add(samplePacket);
                packetRecievedEvent.Set();
            }
        }

        /// <summary>
        /// IsEmpty check
        /// that the packetStore Queue is empty.
        /// </summary>
        /// <returns>True if the Queue is empty. False, otherwise.</returns>
        public bool IsEmpty()
        {
            lock (queueLock)
            {
                if (packets.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dequeue the RespPacket from the PacketStore.
        /// </summary>
        /// <param name="timeOut">TimeOut value to wait for the packet.</param>
        /// <param name="msgType">Expected Message Type.</param>
        /// <param name="expMsgID">Expected MessageID.</param>
        /// <returns>Response Packet that matches the Expected Message type and Expected Message ID.</returns>
        public RespPacket Deque(int timeOut, LLRPMessageType msgType, int expMsgID)
        {
            RespPacket packet = null;

            try
            {
                // Fails fast after abort instead of waiting the full timeout.
                if (aborted)
                {
                    throw new LLRPException("Aborted");
                }

                	// Checks packets that are already queued first, because the event may have
                	// been consumed by an earlier wait even though a matching packet is present.
                	if ( !IsEmpty() )
                 	{
                  		packet = SearchAndRemove(msgType, expMsgID);
                  		if (packet != null)
                  		{
                  			// The packet's own signal is consumed here, so it cannot end the next
                  			// wait before that command's reply has come.
                  			packetRecievedEvent.Reset();
                  			return packet;
                  		}
                  	}
                
                try
                {
                    // Waits again for the rest of the timeout whenever a wake-up brings no
                    // matching packet; stops on abort or when the time runs out.
                    int start = Environment.TickCount;
                    while (true)
                    {
                        int remaining = timeOut;
                        if (timeOut >= 0)
                        {
                            remaining = Math.Max(0, timeOut - (Environment.TickCount - start));
                        }
                        if (!packetRecievedEvent.WaitOne(remaining, false) || aborted)
                        {
                            break;
                        }
                        packet = SearchAndRemove(msgType, expMsgID);
                        if (packet != null)
                        {
                            return packet;
                        }
                    }
				}
                catch {}
                // An abort sets the event and clears the list, so a woken waiter lands here and
                // reports a timeout.
                if (packets == null || packets.Count == 0)
                {
                    throw new LLRPException("Packet TimeOut.");
                }
                packet = SearchAndRemove(msgType, expMsgID);
                if (packet != null)
                {
                    return packet;
                }
                throw new LLRPException("No Packet Exception.");
            }
            catch (InternalErrorException)
            {
                throw new LLRPException("Packet TimeOut.");
            }
            catch (LLRPException)
            {
                throw new InternalErrorException("No Packet Exception.");
            }
            catch (Exception)
            {
                throw new InternalErrorException("Packet Internal Exception.");
            }
        }

        /// <summary>
        /// Finds and removes the first matching packet. The search and the removal take the lock
        /// separately, so the Contains recheck covers a packet taken by another thread in between.
        /// </summary>
        public RespPacket SearchAndRemove(LLRPMessageType msgType, int expMsgID)
        {
            try
            {
                RespPacket searchObj = SearchPacketOfMsgType(msgType, expMsgID);
                lock (queueLock)
                {
                    if (searchObj != null)
                    {
                        // Search through all the items in the collection for the ResPacket
                        if (packets.Contains(searchObj))
                        {
                            packets.Remove(searchObj);
                            return (RespPacket)searchObj;
                        }
                        return null;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Clears every pending packet and wakes one waiter, which then fails. Later Deque calls
        /// fail at once until the next Enque.
        /// </summary>
        public void abort()
        {
            lock (queueLock)
            {
                aborted = true;
                packetRecievedEvent.Set();
                packets.Clear();
            }
        }

        public string display()
        {
            StringBuilder str = new StringBuilder();
            lock (queueLock)
            {
                if (packets == null || packets.Count == 0)
                {
                    return " NO Packets Found ";
                }

                int count = 0;
                foreach (RespPacket respPkt in packets)
                {
                    str.Append(" CNT = ");
                    str.Append(count++);
                    str.Append(respPkt.ToString());
                    str.Append("\n");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// No bounds check is made; an out-of-range index throws ArgumentOutOfRangeException from
        /// ArrayList.
        /// </summary>
        public RespPacket peck(int index)
        {
            lock (queueLock)
            {
                RespPacket obj = (RespPacket)packets[index];
                return obj;
            }
        }

        /// <summary>
        /// The sent command type is mapped to its expected response type through ReaderRD5000's
        /// table. A command type missing from that table gives null, and the call on it then
        /// throws.
        /// </summary>
        public RespPacket SearchPacketOfMsgType(LLRPMessageType sentMsgType, int expMsgID)
        {
            RespPacket respPacket = null;

            // get the Response message type for the given sentMsgType req.
            LLRPMessageType RespMsgType =
                (LLRPMessageType)
                (ReaderRD5000.msgTypeCmdRespHash[sentMsgType]);
            lock (queueLock)
            {
                foreach (RespPacket packet in packets)
                {
                    if ((RespMsgType).Equals(packet.GetMsgType()) &&
                        (expMsgID == packet.GetMsgID()))
                    {
                        respPacket = packet;
                        break;
                    }
                }
            }
            return respPacket;
        }

        public bool isNull()
        {
            lock (queueLock)
            {
                if (packets == null)
                {
                    return true;
                }
            }
            return false;
        }

        public int size()
        {
            lock (queueLock)
            {
                return packets.Count;
            }
        }

        /// <summary>
        /// Unlike peck, this reads without taking the lock.
        /// </summary>
        public RespPacket get(int index)
        {
            RespPacket resp = null;

            try
            {
                resp = (RespPacket)packets[index];
            }
            catch (Exception e)
            {
                throw e;
            }
            return resp;
        }
    }
}
