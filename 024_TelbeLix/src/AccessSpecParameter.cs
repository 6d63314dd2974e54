/*
 * Serializes and parses one access-spec parameter for the binary reader protocol and exposes its
 * nested settings as flat properties. GetByteArray writes the fixed fields, then the stop trigger
 * and access command. It then prepends a type/length header, because the total length is known
 * only after the body is built. SetByteArray reads the fixed fields at set bit offsets after a
 * 4-byte header and slices the nested parameters out by offset. It hands each slice to that
 * parameter's own SetByteArray. The properties read and write straight through to the nested
 * objects, so they share one state with the encoder.
 */
using System;
using System.Collections;

namespace TelbeLix
{
	/// <summary>
	/// Holds the access-spec fields plus one stop-trigger and one access-command child, all encoded
	/// inside a single parameter.
	/// </summary>
	internal class AccessSpecParameter: LLRPParameters
	{
		
		/// <summary>
		/// Both children are created with the object, so the pass-through properties and
		/// GetByteArray find them non-null unless they are replaced.
		/// </summary>
		internal AccessSpecStopTriggerParameter accessSpecStopTrigger = new AccessSpecStopTriggerParameter();
        internal AccessCommandParameter accessCmdParameter = new AccessCommandParameter();
	
		/// <summary>
		/// On the wire these take 4, 2, 1 and 1 bytes, in this order, right after the header (bytes
		/// 4-11).
		/// </summary>
		internal uint accessSpecID;
        internal ushort antennaID;
        internal byte protocolID;
        internal bool currentState;
        public AccessSpecParameter()
		{
		}

		// encoder for AccessSpecParameter
		internal byte[] GetByteArray()
		{
			
			// temp starts as null and grows with each MergeByteArrays call, so the field order
			// here fixes the byte layout that SetByteArray expects.
			byte[] temp = null;
			// The length starts at the header size, so the value written into the header counts
			// the header as well as the body.
			int paramLength = MIN_PARAMBYTES_LENGTH;
			
			// accessSpecID
			BitArray tempBits = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(this.accessSpecID));
			byte[] arr = new byte[4];
			tempBits.CopyTo(arr, 0);
			temp = LLRPMessage.MergeByteArrays(temp, arr);

            // antenna ID
            tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.antennaID));
            arr = new byte[TypeConstants.byteCount2byte];
            tempBits.CopyTo(arr, 0);
            temp = LLRPMessage.MergeByteArrays(temp, arr);

            // protocolID
            tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount8bit, BitConverter.GetBytes((short)this.protocolID));
            // protocolID is widened to short only to get bytes for GetParamBitArray; just 8 bits
            // are kept and packed into one byte.
            byte[] bytes = LLRPMessage.GetByteArray(tempBits, TypeConstants.byteCount1byte);
            temp = LLRPMessage.MergeByteArrays(temp, bytes);

            //currentState (bool)
            byte[] tempByte = BitConverter.GetBytes(this.currentState);
            // BitConverter.GetBytes(bool) yields a single byte, so currentState fills byte 11 and
            // the stop trigger starts at byte 12.
            temp = LLRPMessage.MergeByteArrays(temp, tempByte);

			// AccessSpecStopTrigger
			byte[] tempbyte = this.accessSpecStopTrigger.GetByteArray();
			temp = LLRPMessage.MergeByteArrays(temp, tempbyte);

			// AccessCommand
			tempbyte = this.accessCmdParameter.GetByteArray();
			temp = LLRPMessage.MergeByteArrays(temp, tempbyte);

			// AccessSpecParameter
			paramLength += temp.Length;
			// The header is built last because it needs the finished body length; merging it in
			// front puts the fixed fields at offset 4.
			byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.AccessSpecParameter, (ushort)paramLength);
			temp = LLRPMessage.MergeByteArrays(headerBytes,temp);

			return temp;
		}

		// parser for AccessSpecParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            // Any failure inside, including a too-short input, is rethrown as MsgParserException
            // with the original as its inner exception.
            try
            {
			BitArray tempBits = new BitArray(paramByteArray);
			
			// AccessSpecID
			byte[] temp = new byte[4];
			// Bit offset 32 skips the 4-byte header; antenna, protocol and state follow at bits
			// 64, 80 and 88 (bytes 8, 10, 11).
			temp = LLRPMessage.GetParamByteArray(tempBits, 32, 32, typeof(uint));
            this.accessSpecID = BitConverter.ToUInt32(temp,0);

            // AntennaID
            temp = new byte[TypeConstants.byteCount2byte];
            temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount64bit, TypeConstants.bitCount16bit, typeof(ushort));
            this.antennaID = BitConverter.ToUInt16(temp, 0);

            // ProtocolID
            temp = new byte[TypeConstants.byteCount1byte];
            temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount80bit, TypeConstants.bitCount8bit, typeof(byte));
            this.protocolID = temp[0];

            // CurrentState - bool
            temp = new byte[TypeConstants.byteCount1byte];
            temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount88bit, TypeConstants.bitCount8bit, typeof(byte));
            this.currentState = BitConverter.ToBoolean(temp, 0);

			// AccessSpecStopTrigger
            byte[] tempAccess = new byte[8];
            // The stop trigger is taken as a fixed 8-byte block at byte 12 (4-byte header, type,
            // reserved byte, 2-byte count), so the access command starts at byte 20.
            Buffer.BlockCopy(paramByteArray, 12, tempAccess, 0, 8);
            this.accessSpecStopTrigger.SetByteArray(tempAccess);

			// AccessCommand
            byte[] accessCommand = new byte[2];

            // Bytes 22-23 are the length field of the access command header that starts at byte 20
            // (2 type bytes, then 2 length bytes).
            Buffer.BlockCopy(paramByteArray, 22, accessCommand, 0, 2);
            accessCommand = LLRPMessage.GetParamByteArray(new BitArray(accessCommand), 0, 16, typeof(ushort));
            int addedLen = BitConverter.ToUInt16(accessCommand, 0);
            // The declared length must fit in what remains after byte 20; e.g. a 60-byte input
            // allows at most 40.
            if (addedLen > paramByteArray.Length - 20)
                throw new ArgumentOutOfRangeException("paramByteArray");

            accessCommand = new byte[addedLen];
            // The copy starts at byte 20, not 22, so the child receives its own full header as
            // well as its body.
            Buffer.BlockCopy(paramByteArray, 20, accessCommand, 0, accessCommand.Length);
            this.accessCmdParameter.SetByteArray(accessCommand);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in AccessSpecParameter SetByteArray: ", e);
            }
		}

        /// <summary>
        /// Exposed functions to users
        /// These funcitons make calls to nested message classes
        /// </summary>

        // AccessSpecParam
        internal ushort OperationCount
        {
            // The operation count and stop type live only in the stop-trigger child; these
            // properties are views onto it.
            get { return this.accessSpecStopTrigger.operationCount; }
            set { this.accessSpecStopTrigger.operationCount = value; }
        }

        // AccessSpecStopTrigger
        internal AccessSpecStopTriggerType StopTriggerType
        {
            get { return this.accessSpecStopTrigger.stopTriggerType; }
            set { this.accessSpecStopTrigger.stopTriggerType = value; }
        }

        // AccessCommand
        internal OpSpecID OPSpecID
        {
            // Set this before AccessPassword, MemoryBank, WordCount or WordPointer, because those
            // pick their target from the stored op-spec ID.
            get { return accessCmdParameter.opSpecParameter.opSpecID; }
            set { accessCmdParameter.opSpecParameter.opSpecID = value; }
        }

        internal UInt32 AccessPassword
        {
            get
            {
                // Only ReadParameterID routes to the read parameter; every other ID value,
                // including an unset default, reads and writes the write parameter.
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    return accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.accessPassword;
                else
                    return accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.accessPassword;
            }
            set
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.accessPassword = value;
                else
                    accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.accessPassword = value;
            }
        }

        internal byte MemoryBank
        {
            get
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    return accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.memoryBank;
                else
                    return accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.memoryBank;
            }
            set
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.memoryBank = value;
                else
                    accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.memoryBank = value;
            }
        }

        internal UInt16 WordCount
        {
            get
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    return accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.wordCount;
                else
                    return accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.wordCount;
            }
            set
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.wordCount = value;
                else
                    accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.wordCount = value;
            }
        }

        internal UInt16 WordPointer
        {
            get
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    return accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.wordPointer;
                else
                    return accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.wordPointer;
            }
            set
            {
                if (accessCmdParameter.opSpecParameter.opSpecID == OpSpecID.ReadParameterID)
                    accessCmdParameter.opSpecParameter.c1g2ReadSpecParameter.wordPointer = value;
                else
                    accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.wordPointer = value;
            }
        }

        internal BitArray WriteData
        {
            // Unlike the properties above, WriteData ignores the op-spec ID and always targets the
            // write parameter.
            get { return accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.writeData; }
            set { accessCmdParameter.opSpecParameter.c1g2WriteSpecParameter.writeData = value; }
        }

        // C1G2TagSpecParam
        internal byte TagMaskMemoryBank
        {
            // These six properties go through the access command to its tag spec's single
            // target-tag pattern.
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.memoryBank; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.memoryBank = value; }
        }

        internal bool TagMaskMatch
        {
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.match; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.match = value; }
        }

        internal UInt16 TagMaskPointer
        {
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMaskPointer; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMaskPointer = value; }
        }

        internal UInt16 TagMaskLength
        {
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMasklength; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMasklength = value; }
        }

        internal BitArray TagMask
        {
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMask; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagMask = value; }
        }

        internal BitArray TagMaskData
        {
            get { return accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagData; }
            set { accessCmdParameter.tagSpecParameter.c1g2TagPattern.tagData = value; }
        }
    }
}
