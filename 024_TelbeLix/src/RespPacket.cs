using System;

namespace TelbeLix
{
    /// <summary>
    /// Packet to be received from reader as part of LLRP communication
    /// </summary>
    /// 
    class RespPacket
    {
        private LLRPMessageType msgType;
        /// <summary>
        /// Starts at the header length, so the constructor requires exactly MIN_MSGBYTES_LENGTH
        /// bytes. Parsing then overwrites it with the total message length.
        /// </summary>
        private ushort msgLenInBytes = LLRPMessage.MIN_MSGBYTES_LENGTH;
        private uint msgID;
        private byte[] packetResidual;
        /// <summary>
        /// Keeps the header size after msgLenInBytes holds the total, because the residual length
        /// is total minus header.
        /// </summary>
        int headerLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
        byte[] m_header;
        internal RespPacket(byte[] header)
        {
            m_header = header;
            try
            {
                if (header == null || header.Length != msgLenInBytes)
                {
                    throw new TransportException("Error in receiveing response");
                }
                LLRPMessage.ParseHeaderRespByteArr(header, out msgType, out msgLenInBytes, out msgID);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Sets the residual part of the packet
        /// </summary>
        /// <param name="residual"></param>
        internal void SetResidual(byte[] residual)
        {
            try
            {
                packetResidual = residual;
                // The field is assigned before the check, so a rejected residual is still stored
                // when TransportException is thrown.
                if (packetResidual == null || packetResidual.Length != (msgLenInBytes - headerLength))
                {
                    throw new TransportException("Error in receiving response");
                }
            }
            catch (Exception ex)
            {
                throw new TransportException(ex.Message);
            }
        }
        /// <summary>
        /// Getter for message Type
        /// </summary>
        /// <returns></returns>
        internal LLRPMessageType GetMsgType()
        {
            return msgType;
        }
        /// <summary>
        /// Getter for message length
        /// </summary>
        /// <returns></returns>
        internal ushort GetMsgLenInBytes()
        {
            return msgLenInBytes;
        }
        /// <summary>
        /// Getter for message ID
        /// </summary>
        /// <returns></returns>
        internal uint GetMsgID()
        {
            return msgID;
        }
        /// <summary>
        /// Getter for residual part of the packet
        /// </summary>
        /// <returns></returns>
        internal byte[] GetResidualPacket()
        {
            return packetResidual;
        }

        /// <summary>
        /// Make a whole array out of the header and the residual and return it
        /// </summary>
        /// <returns></returns>
        internal byte[] GetWholePacket()
        {
            byte[] wholePacket = null;
            try
            {
                // An empty header, or a non-null residual of length zero, gives null rather than
                // the header alone. Any copy error also gives null.
                if (packetResidual != null)
                {
                    if (m_header.Length != 0 && packetResidual.Length != 0)
                    {
                        wholePacket = new byte[m_header.Length + packetResidual.Length];
                        System.Buffer.BlockCopy(m_header, 0, wholePacket, 0, m_header.Length );
                        System.Buffer.BlockCopy(packetResidual, 0, wholePacket, m_header.Length, packetResidual.Length);
                    }
                }
                else
                {
                    if (m_header.Length != 0)
                    {
                        wholePacket = new byte[m_header.Length];
                        System.Buffer.BlockCopy(m_header, 0, wholePacket, 0, m_header.Length);
                    }
                }
            }
            catch { }
            return wholePacket;
        }
    }
}
