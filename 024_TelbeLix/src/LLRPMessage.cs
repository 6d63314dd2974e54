/*
 * Packs and unpacks the 8-byte message header and provides the bit and byte helpers the parameter
 * classes use for serialization. Fields travel as BitArrays, whose bit 0 is the lowest bit of byte
 * 0. Values are cut to their bit width with GetParamBitArray, joined with MergeBitArrays and
 * turned into bytes with GetByteArray, while parsing runs the other way through GetParamByteArray.
 * The header layout is bits 0-2 reserved, 3-5 version, 6-15 message type, 16-31 length and 32-63
 * message ID. reservedVal, version and messageID are static and shared, and ParseHeaderRespByteArr
 * overwrites the first two with whatever it last read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TelbeLix
{
    class LLRPMessage
    {
        internal static byte reservedVal = 0;  //Reserved value
        /// <summary>
        /// Written into every header CreateMsgHeaderByteArray builds, and replaced by the version
        /// field of each header ParseHeaderRespByteArr parses.
        /// </summary>
        internal static byte version = 1;    // Current version
        internal static ushort MAX_OPCODE_VAL = 1023;    // 10 bits
        internal static ushort MIN_MSGBYTES_LENGTH = 8;  // 4 bytes = Reserved + Ver + CmdCode, 4 bytes = msgLength

        /// <summary>
        /// Shared counter behind GetMessageID; it starts at 0, so the first ID issued is 1.
        /// </summary>
        private static uint messageID = 0;
        internal static uint vendorID = 1001;
        internal const int BITS_IN_A_BYTE = 8;

        /// <summary>
        /// What GET_READER_CAPABILITIES asks for (the byte after the header).
        /// </summary>
        internal enum CapabilityType : ushort
        {
            ALL = 0,
            GeneralDeviceCapabilities = 1
        }


        /// <summary>
        /// Each call bumps the shared counter before returning it, so successive calls return 1, 2,
        /// 3 and so on.
        /// </summary>
        internal static uint GetMessageID()
        {
            // Auto-increment and return
            messageID++;
            if ((messageID > UInt32.MaxValue) || (messageID < 0))
                messageID = 1;
            return messageID;
        }

        // Creates the Msg Header byte array and returns the same. 
        internal static byte[] CreateMsgHeaderByteArray(LLRPMessageType messageType, UInt16 msgLength, uint messageID)
        {
            // The 10-bit message type field holds at most 1023; larger types are rejected here
            // instead of being cut down by GetParamBitArray.
            if (((ushort)messageType) > MAX_OPCODE_VAL)
                throw new ArgumentOutOfRangeException("Message Type cannot be greater than 10 bits = 1023");

            // Reserved - 3 bits, values 0
            const int resvdValLengthInBits = 3;
            // Only the low 3 bits of the byte are kept, so the reserved and version values must
            // fit in 0 to 7.
            BitArray resvdBits = LLRPMessage.GetParamBitArray(resvdValLengthInBits, new byte[] { reservedVal });

            // Version - 3 bits, current value is 1
            const int verValLengthInBits = 3;
            BitArray verValBits = LLRPMessage.GetParamBitArray(verValLengthInBits, new byte[] { version });

            // Append reserved and version...
            BitArray rVerBits = LLRPMessage.MergeBitArrays(resvdBits, verValBits);

            // Message Type - 10 bits
            BitArray cmdOpCodeBits = LLRPMessage.GetParamBitArray(10, BitConverter.GetBytes((UInt16)messageType));

            // Append command op code
            BitArray rVerCmdBits = LLRPMessage.MergeBitArrays(rVerBits, cmdOpCodeBits);

            // Message Length - 2 bytes
            BitArray msgLengthBits = LLRPMessage.GetParamBitArray(16, BitConverter.GetBytes(msgLength));

            // Append message length
            BitArray msgByteArrBits = LLRPMessage.MergeBitArrays(rVerCmdBits, msgLengthBits);

            // Message Id - 4 bytes
            BitArray msgIDBits = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(messageID));

            // Append the message ID bytes
            BitArray finalhdrbits = LLRPMessage.MergeBitArrays(msgByteArrBits, msgIDBits);

            // Convert the bit array to byte array
            byte[] msgByteArr = LLRPMessage.GetByteArray(finalhdrbits, MIN_MSGBYTES_LENGTH);

            // The packed fields total 3 + 3 + 10 + 16 + 32 = 64 bits, exactly the 8 bytes
            // requested, so GetByteArray's size check passes for every accepted message type.
            return msgByteArr;
        }


        /// <summary>
        /// Reverses the bits in place through a temporary list and returns the same instance it was
        /// given, so the caller's array is changed.
        /// </summary>
        internal static BitArray ReverseBitArray(BitArray newbitarray)
        {
            ArrayList reverseArray = new ArrayList(newbitarray.Length);
            foreach (bool bit in newbitarray)
                reverseArray.Add(bit);

            reverseArray.Reverse();

            for (int i = 0; i < reverseArray.Count; ++i)
                newbitarray[i] = (bool)reverseArray[i];

            return newbitarray;
        }

        /// <summary>
        /// On little-endian hosts copies the lowest bitArraylen bits of bytes, least significant
        /// first; for example the byte 1 with length 3 gives true, false, false, and a 10-bit
        /// message type keeps bits 0-9 of its two bytes.
        /// </summary>
        internal static BitArray GetParamBitArray(int bitArraylen, byte[] bytes)
        {
            BitArray intbits = new BitArray(bytes);
            BitArray newbits = new BitArray(bitArraylen);

            int i = 0;
            if (BitConverter.IsLittleEndian)
            {
                for (int ind = 0; ind < bitArraylen; ++ind)
                    newbits[i++] = intbits[ind];
            }
            else
            {
                for (int ind = intbits.Length; ind >= intbits.Length - bitArraylen; --ind)
                    newbits[i++] = intbits[ind];
            }
            return newbits;
        }

        /// <summary>
        /// Concatenates first then second into a new array; when one side is null the other is
        /// returned itself rather than copied, and when both are null the result is null.
        /// </summary>
        internal static BitArray MergeBitArrays(BitArray firstBitArray, BitArray secondBitArray)
        {
            BitArray mergedBitArray = null;

            if (firstBitArray == null && secondBitArray == null)
                return mergedBitArray;

            if (firstBitArray == null)
            {
                mergedBitArray = secondBitArray;
                return mergedBitArray;
            }

            if (secondBitArray == null)
            {
                mergedBitArray = firstBitArray;
                return mergedBitArray;
            }

            int totalLen = firstBitArray.Length + secondBitArray.Length;
            mergedBitArray = new BitArray(totalLen);
            int i = 0;
            for (int j = 0; j < firstBitArray.Count; j++)
            {
                mergedBitArray[i] = firstBitArray[j];
                ++i;
            }

            for (int j = 0; j < secondBitArray.Count; j++)
            {
                mergedBitArray[i] = secondBitArray[j];
                ++i;
            }
            return mergedBitArray;
        }

        /// <summary>
        /// Null inputs count as empty, so merging null with null returns a zero-length array; this
        /// lets callers start from a null accumulator and keep appending.
        /// </summary>
        internal static byte[] MergeByteArrays(byte[] firstResponseByteArray, byte[] secondResponseByteArray)
        {

            ArrayList testBytes = new ArrayList();
            if (firstResponseByteArray != null)
                testBytes.AddRange(firstResponseByteArray);
            if (secondResponseByteArray != null)
                testBytes.AddRange(secondResponseByteArray);
            byte[] mergedByteArray = (byte[])testBytes.ToArray(typeof(byte));
            return mergedByteArray;
        }



        /// <summary>
        /// Joins four arrays in the order reserved, version, opcode, length; unlike MergeBitArrays,
        /// none of them may be null.
        /// </summary>
        internal static BitArray MergeBitArray(BitArray resvd, BitArray ver, BitArray cmdopcode, BitArray msgLengthBits)
        {
            int totalLen = resvd.Length + ver.Length + cmdopcode.Length + msgLengthBits.Length;
            BitArray mergedMsgHeaderBits = new BitArray(totalLen);

            int i = 0;
            for (int j = 0; j < resvd.Length; j++)
            {
                mergedMsgHeaderBits[i++] = resvd[j];
            }

            for (int j = 0; j < ver.Length; j++)
            {
                mergedMsgHeaderBits[i++] = ver[j];
            }

            for (int j = 0; j < cmdopcode.Length; j++)
            {
                mergedMsgHeaderBits[i++] = cmdopcode[j];
            }

            for (int j = 0; j < msgLengthBits.Length; j++)
            {
                mergedMsgHeaderBits[i++] = msgLengthBits[j];
            }

            return mergedMsgHeaderBits;
        }

        /// <summary>
        /// The check compares whole bytes only: 10 bits into 2 bytes passes because 10 / 8 = 1. The
        /// result is byteArrLength long, and bytes past the copied bits stay zero, so 10 bits into
        /// 4 bytes leave bytes 2 and 3 at zero.
        /// </summary>
        internal static byte[] GetByteArray(BitArray bits, int byteArrLength)
        {
            if (bits.Length / 8 > byteArrLength)
                throw new ArgumentOutOfRangeException("No of bits are less than required.");

            byte[] answer = new byte[byteArrLength];
            bits.CopyTo(answer, 0);
            return answer;
        }



        /// <summary>
        /// Reads only the 10-bit type at bit 6 without parsing the rest of the header. An array
        /// shorter than the 8-byte header is rejected first, and other failures are rethrown with
        /// only the inner exception's message.
        /// </summary>
        internal static LLRPMessageType GetMessageType(byte[] msgByteArray)
        {
            LLRPMessageType msgType = LLRPMessageType.START_ROSPEC; // Dummy initialize
            if (msgByteArray.Length < MIN_MSGBYTES_LENGTH)
                throw new InvalidParameterException("Invalid message byte array");

            try
            {
                BitArray msgByteArrBits = new BitArray(msgByteArray);
                byte[] messageTypeBytes = GetParamByteArray(msgByteArrBits, 6, 10, typeof(UInt16)); // Size of reserved+version fields = 6 bits; Message Type = 10 bits
                msgType = (LLRPMessageType)BitConverter.ToUInt16(messageTypeBytes, 0);
                return msgType;
            }
            catch (Exception ex)
            {
                throw new InvalidParameterException("Error in getting MessageType:" + ex.Message);
            }
        }

        // Parses the Response byte array and fills the remaining output parameters. The remaining body of the 
        // message can then be examined for the specific Message Type parsing.
        // Header Length = 8 bytes. Bits[0-2]: Reserved, Bits[3-5]: Version, Bits[6-15]: Msg Type, Bytes[2-3]: Message Length in bytes, Bytes[4-7]: Message ID
        internal static void ParseHeaderRespByteArr(byte[] msgHeaderByteArr, out LLRPMessageType msgType, out UInt16 msgLenInBytes, out uint msgID)
        {
            try
            {
                // Each field is read at its fixed bit offset; reserved and version go into the
                // shared statics, so the next header CreateMsgHeaderByteArray builds reuses the
                // values read here.
                BitArray msgHeaderBits = new BitArray(msgHeaderByteArr);
                byte[] reservedBytes = GetParamByteArray(msgHeaderBits, 0, 3, typeof(Byte));
                reservedVal = reservedBytes[0];

                byte[] verBytes = GetParamByteArray(msgHeaderBits, 3, 3, typeof(Byte));
                version = verBytes[0];

                byte[] messageTypeBytes = GetParamByteArray(msgHeaderBits, 6, 10, typeof(UInt16));
                msgType = (LLRPMessageType)BitConverter.ToUInt16(messageTypeBytes, 0);

                byte[] msgLengthBytes = GetParamByteArray(msgHeaderBits, 16, 16, typeof(UInt16));
                msgLenInBytes = BitConverter.ToUInt16(msgLengthBytes, 0);

                byte[] msgIDBytes = GetParamByteArray(msgHeaderBits, 32, 32, typeof(UInt32));
                msgID = BitConverter.ToUInt32(msgIDBytes, 0);
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseHeaderRespByteArr", ex);
            }
        }

        /// <summary>
        /// Copies paramBitsLen bits from startIndex and packs them into a 1, 2 or 4 byte array
        /// chosen by paramType, ready for BitConverter. For example, startIndex 16 with 16 bits and
        /// UInt16 returns the two length bytes. Asking for bits beyond the end of the source array
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static byte[] GetParamByteArray(BitArray respHeaderBitArr, int startIndex, int paramBitsLen, Type paramType)
        {
            int numArrayBytes = 0;
            if (paramType == typeof(Byte))
                numArrayBytes = 1;
            else if (paramType == typeof(UInt16))
                numArrayBytes = 2;
            else if (paramType == typeof(UInt32))
                numArrayBytes = 4;
            else
                throw new NotSupportedException("Type not supported in msg header");

            BitArray paramBits = new BitArray(paramBitsLen);
            int j = 0;
            for (int i = startIndex; i < startIndex + paramBitsLen; ++i)
                paramBits[j++] = respHeaderBitArr[i];

            // On big-endian hosts the extracted bits are reversed before packing.
            if (!BitConverter.IsLittleEndian)
                paramBits = LLRPMessage.ReverseBitArray(paramBits);

            byte[] paramBytes = LLRPMessage.GetByteArray(paramBits, numArrayBytes);

            return paramBytes;
        }
    }
}
