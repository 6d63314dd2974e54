/*
 * Encodes and decodes the nested parameters of an access spec: stop trigger, access command, tag
 * spec, op spec, read and write operations, tag pattern, and read results. Every encoder builds
 * its body field by field with MergeByteArrays and then prepends a header from
 * CreateParamHeaderByteArray. The header's length includes the header itself. Every parser
 * receives a byte array that begins with its own 4-byte header and reads fields at fixed bit
 * offsets from the array start. Container parsers read a child's length from that child's header
 * at offset +2 and copy the child, header included, to pass down. Parse failures surface as
 * MsgParserException and encode failures, where caught, as MsgFormatterException.
 */
using System;
using System.Collections;

namespace TelbeLix
{
    #region AccessSpecStopTriggerParameter
    /// <summary>
    /// class AccessSpecStopTriggerParameter
    /// </summary> 
    /// 
    internal class AccessSpecStopTriggerParameter : LLRPParameters
	{
		/// <summary>
		/// Encoded as one byte at byte 4, followed by a reserved zero byte and then this 2-byte
		/// count at bytes 6-7.
		/// </summary>
		internal AccessSpecStopTriggerType stopTriggerType;
		internal ushort operationCount;
		
		// encoder for AccessSpecStopParameter
		internal byte[] GetByteArray()
		{
            try
            {
                // The encoded result is always 8 bytes: 4 header bytes plus 4 body bytes.
                byte[] temp = null;
                int paramLength = MIN_PARAMBYTES_LENGTH;

                // StopParamTriggerType
                System.Collections.BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount8bit, BitConverter.GetBytes((short)(byte)stopTriggerType));
                byte[] bytes = new byte[TypeConstants.byteCount1byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // Reserved
                bytes = new byte[TypeConstants.byteCount1byte];
                // A fresh byte array is all zeros, which fills the reserved byte.
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // Operation Count
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(operationCount));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // AccessSpecStopTrigger
                paramLength += temp.Length;
                // Length is MIN_PARAMBYTES_LENGTH plus the 4 body bytes; the header goes in front
                // so the fields land at the offsets SetByteArray reads.
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.AccessSpecStopTrigger, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in AccessSpecStopTriggerParameter GetByteArray: ", e);
            }
		}
		
		// parser for AccessSpecStopTriggerParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // Parameter Stop Param Trigger
                byte[] temp = new byte[1];
                // Bit 32 is byte 4, the first byte after the header; the operation count is read
                // from bit 48 (bytes 6-7), skipping the reserved byte.
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit, TypeConstants.bitCount8bit, typeof(byte));
                this.stopTriggerType = (AccessSpecStopTriggerType)temp[0];

                // Operation Count
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount48bit, TypeConstants.bitCount16bit, typeof(UInt16));
                this.operationCount = BitConverter.ToUInt16(temp, 0);
             }
            catch (Exception e)
            {
                throw new MsgParserException("Error in AccessSpecStopTriggerParameter SetByteArray: ", e);
            }

		}	// end SetByteArray

	}
    #endregion

    #region AccessCommandParameter
    /// <summary>
    /// class AccessCommandParameter
    /// </summary> 
    /// 
    internal class AccessCommandParameter : LLRPParameters
	{
		/// <summary>
		/// The tag spec is encoded first and the op spec second; SetByteArray relies on that order
		/// to find the op spec after the tag spec.
		/// </summary>
		internal C1G2TagSpecParameter tagSpecParameter = new C1G2TagSpecParameter();
		internal C1G2OpSpecParameter opSpecParameter = new C1G2OpSpecParameter();

		internal byte[] GetByteArray()
		{
			byte[] temp = null;
			byte[] arr = null;
			int paramLength = MIN_PARAMBYTES_LENGTH;

			// Each child returns its own header and body, so the result is header, tag spec, then
			// op spec.
			byte[] tempbyte = this.tagSpecParameter.GetByteArray();
			temp = LLRPMessage.MergeByteArrays(temp, tempbyte);

			arr = this.opSpecParameter.GetByteArray();
			temp = LLRPMessage.MergeByteArrays(temp, arr);
			
			// AccessCommandParameter
			paramLength += temp.Length;
			byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.AccessCommandParameter, (ushort)paramLength);
			temp = LLRPMessage.MergeByteArrays(headerBytes,temp);

			return temp;
		}

		// parser for AccessCommandParameter
        internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
			BitArray tempBits = new BitArray(paramByteArray);

			// C1G2TagSpecParameter
            byte[] size = new byte[2];
            // Bytes 6-7 hold the length field of the tag spec, whose header begins right after
            // this parameter's 4-byte header.
            Buffer.BlockCopy(paramByteArray, 6, size, 0, 2);
            size = LLRPMessage.GetParamByteArray(new BitArray(size), 0, 16, typeof(ushort));
            int addedLen = BitConverter.ToUInt16(size, 0);
            // The tag spec's length must fit after this header; otherwise the copy below would
            // read past the input.
            if (addedLen > paramByteArray.Length - MIN_PARAMBYTES_LENGTH)
                throw new ArgumentOutOfRangeException("paramByteArray");
            byte[] accessCommand = new byte[addedLen];
            Buffer.BlockCopy(paramByteArray, MIN_PARAMBYTES_LENGTH, accessCommand, 0, addedLen);
            this.tagSpecParameter.SetByteArray(accessCommand);

            // The op spec starts where the tag spec ends; e.g. a 20-byte tag spec puts it at byte
            // 24, with its length at bytes 26-27.
            int offset = MIN_PARAMBYTES_LENGTH + addedLen;
            byte[] accessCommand1 = null;
            Buffer.BlockCopy(paramByteArray, offset+2, size, 0, 2);
            size = LLRPMessage.GetParamByteArray(new BitArray(size), 0, 16, typeof(ushort));
            addedLen = BitConverter.ToUInt16(size, 0);
            // The op spec's declared length must fit between its start and the end of the input.
            if (addedLen > paramByteArray.Length - offset)
                throw new ArgumentOutOfRangeException("paramByteArray");
            accessCommand1 = new byte[addedLen];
            Buffer.BlockCopy(paramByteArray, offset, accessCommand1, 0, addedLen);
            
            this.opSpecParameter.SetByteArray(accessCommand1);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in AccessCommandParameter SetByteArray: ", e);
            }
		}
	}
    #endregion

    #region C1G2TagSpecParameter
    /// <summary>
    /// class C1G2TagSpecParameter
    /// </summary> 
    /// 
    internal class C1G2TagSpecParameter : LLRPParameters
	{
		/// <summary>
		/// A tag spec holds exactly one target-tag pattern in this code; the encoder writes only
		/// that child after the header.
		/// </summary>
		internal C1G2TargetTagParameter c1g2TagPattern = new C1G2TargetTagParameter();

		internal byte[] GetByteArray()
		{
			byte[] temp = null;
			int paramLength = MIN_PARAMBYTES_LENGTH;
			
			byte[] tempByte = this.c1g2TagPattern.GetByteArray();
			temp = LLRPMessage.MergeByteArrays(temp, tempByte);

			// C1G2TagSpecParameter
			paramLength += temp.Length;
			byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2TagSpecParameter, (ushort)paramLength);
			temp = LLRPMessage.MergeByteArrays(headerBytes,temp);

			return temp;
		}

		// parser for C1G2TagSpecParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
                BitArray tempBits = new BitArray(paramByteArray);
                // Everything after the 4-byte header is treated as the target-tag parameter, which
                // keeps its own header for its parser.
                int tempLength = paramByteArray.Length - MIN_PARAMBYTES_LENGTH;
                byte[] temp = new byte[tempLength];

                Buffer.BlockCopy(paramByteArray, 4, temp, 0, tempLength);

                this.c1g2TagPattern.SetByteArray(temp);
            }

            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2TagSpecParameter SetByteArray: ", e);
            }	
		}
	}
    #endregion


    #region C1G2OpSpecParameter       
    /// <summary>
    /// class C1G2OpSpecParameter
    /// </summary> 
    /// 
    internal class C1G2OpSpecParameter : LLRPParameters
	{
		/// <summary>
		/// Chooses which child the encoder writes and which one the parser fills; IDs other than
		/// the write and read IDs get no child.
		/// </summary>
		internal OpSpecID opSpecID;

		internal C1G2WriteParameter c1g2WriteSpecParameter = new C1G2WriteParameter();
		internal C1G2ReadParameter c1g2ReadSpecParameter = new C1G2ReadParameter();
	
		internal byte[] GetByteArray()
		{
			byte[] temp = null;
			int paramLength = MIN_PARAMBYTES_LENGTH;
			
			// Op Specid
			BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount32bit, BitConverter.GetBytes((uint)this.opSpecID));
			byte[] bytes = new byte[TypeConstants.byteCount4byte];
			tempBits.CopyTo(bytes,0);
			temp = LLRPMessage.MergeByteArrays(temp,bytes);

			// op spec param
			if(this.opSpecID == OpSpecID.WriteParameterID)
			{
				byte[] tempByte = this.c1g2WriteSpecParameter.GetByteArray();
				temp = LLRPMessage.MergeByteArrays(temp,tempByte);
			}

			if(this.opSpecID == OpSpecID.ReadParameterID)
			{
				byte[] tempByte = this.c1g2ReadSpecParameter.GetByteArray();
				temp = LLRPMessage.MergeByteArrays(temp,tempByte);
			}


			// C1G2OpSpecParameter
			paramLength += temp.Length;
			byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2OpSpecParameter, (ushort)paramLength);
			temp = LLRPMessage.MergeByteArrays(headerBytes,temp);

			return temp;
		}

		// parser for C1G2OpSpecParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
			BitArray tempBits = new BitArray(paramByteArray);

			// OpSpecId
			byte[] temp = new byte[4];
			// The ID is read first because it decides below which child receives the sliced bytes.
			temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit, TypeConstants.bitCount32bit, typeof(uint));
			this.opSpecID = (OpSpecID)BitConverter.ToUInt32(temp,0);

            byte[] size = new byte[2];
            // Bytes 10-11 are the length field of the child that starts at byte 8.
            Buffer.BlockCopy(paramByteArray, 10, size, 0, 2);
            size = LLRPMessage.GetParamByteArray(new BitArray(size), 0, 16, typeof(ushort));
            int addedLen = BitConverter.ToUInt16(size, 0);
            // The child's declared length must fit after byte 8; e.g. a 30-byte input allows at
            // most 22.
            if (addedLen > paramByteArray.Length - 8)
                throw new ArgumentOutOfRangeException("paramByteArray");

            byte[] accessCommand = new byte[addedLen];
            Buffer.BlockCopy(paramByteArray, 8, accessCommand, 0, addedLen);

			// The child bytes are copied for any ID but handed on only for the write or read ID;
			// otherwise they are dropped.
			if(this.opSpecID == OpSpecID.WriteParameterID)
			{
				this.c1g2WriteSpecParameter.SetByteArray(accessCommand);
			}

			if(this.opSpecID == OpSpecID.ReadParameterID)
			{
				this.c1g2ReadSpecParameter.SetByteArray(accessCommand);
			}
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2OpSpecParameter SetByteArray: ", e);
            }
		}
	}

    #endregion

    #region C1G2WriteParameter
    /// <summary>
    /// class C1G2WriteParameter
    /// </summary> 
    /// 
    internal class C1G2WriteParameter : LLRPParameters
	{
		/// <summary>
		/// Layout after the header: memory bank (4 bytes), word pointer, word count, write data,
		/// and access password last.
		/// </summary>
		internal ushort wordPointer;
		internal ushort wordCount;
		internal uint accessPassword;
		internal byte memoryBank;
		/// <summary>
		/// Defaults to one zero byte so the encoder has data to write when nothing was set.
		/// </summary>
		internal BitArray writeData = new BitArray(8, false);

		internal byte[] GetByteArray()
		{
            try
            {
                byte[] temp = null;
                int paramLength = MIN_PARAMBYTES_LENGTH;

                // Memory Bank
                BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount2bit, new byte[] { this.memoryBank } );
                byte[] bytes = LLRPMessage.GetByteArray(tempBits, TypeConstants.byteCount4byte);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // WordPointer
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.wordPointer));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // WordCount
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.wordCount));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // WriteData
                bytes = LLRPMessage.GetByteArray(this.writeData, this.writeData.Length/8);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // AccessPassword
               tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount32bit, BitConverter.GetBytes(this.accessPassword));
                bytes = new byte[TypeConstants.byteCount4byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // C1G2WriteParameter
                paramLength += temp.Length;
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2WriteParameter, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in C1G2WriteParameter GetByteArray: ", e);
            }
		}

		// parser for C1G2WriteParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // Memory Bank
                byte[] temp = new byte[1];
                // Offsets here match the encoder: bank at bit 32, pointer at bit 64, count at bit
                // 80, and data from byte 12.
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit, TypeConstants.bitCount8bit, typeof(byte));
                this.memoryBank = temp[0];

                // WordPointer
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount64bit, TypeConstants.bitCount16bit, typeof(UInt16));
                this.wordPointer = BitConverter.ToUInt16(temp, 0);

                // WordCount
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount80bit, TypeConstants.bitCount16bit, typeof(UInt16));
                this.wordCount = BitConverter.ToUInt16(temp, 0);

                // WriteData
                byte[] writedata = new byte[this.wordCount * 2];
                Buffer.BlockCopy(paramByteArray, 12, writedata, 0, writedata.Length);
                this.writeData = LLRPMessage.GetParamBitArray(this.wordCount * 16, writedata);

                // AccessPassword
                temp = new byte[4];
                // The password sits after 96 fixed bits and the data; with wordCount 2 the data is
                // 32 bits, so the password is read from bit 128 (byte 16).
                temp = LLRPMessage.GetParamByteArray(tempBits, 96 + this.writeData.Length, TypeConstants.bitCount32bit, typeof(uint));
                this.accessPassword = BitConverter.ToUInt32(temp, 0);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2WriteParameter SetByteArray: ", e);
            }
		}
	}
    #endregion

    #region C1G2ReadParameter
    /// <summary>
    /// class C1G2ReadParameter
    /// </summary> 
    /// 
    internal class C1G2ReadParameter : LLRPParameters
	{
		/// <summary>
		/// Read layout after the header: memory bank (4 bytes), then word count, then word pointer,
		/// then access password, with no data field.
		/// </summary>
		internal ushort wordPointer;
		internal ushort wordCount;
		internal uint accessPassword;
		internal byte memoryBank;

		internal byte[] GetByteArray()
		{
            try
            {
                byte[] temp = null;
                int paramLength = MIN_PARAMBYTES_LENGTH;

                // Memory Bank
                BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount2bit, new byte[] { this.memoryBank } );
                // Like the write parameter, the bank is cut to 2 bits and padded to 4 bytes,
                // putting word count at bytes 8-9.
                byte[] bytes = LLRPMessage.GetByteArray(tempBits, TypeConstants.byteCount4byte);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // WordCount
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.wordCount));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // WordPointer
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.wordPointer));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // AccessPassword
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount32bit, BitConverter.GetBytes(this.accessPassword));
                bytes = new byte[TypeConstants.byteCount4byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // C1G2ReadParameter
                paramLength += temp.Length;
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2ReadParameter, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in C1G2ReadParameter GetByteArray: ", e);
            }
		}

		// parser for C1G2ReadParameter
		internal void SetByteArray(byte[] paramByteArray)
		{
            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // Memory Bank
                byte[] temp = new byte[1];
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit, TypeConstants.bitCount8bit, typeof(byte));
                this.memoryBank = temp[0];

                 // WordPointer
                temp = new byte[2];
                // The pointer is read from bit 80 and the count from bit 64, matching the
                // encoder's count-then-pointer order.
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount80bit, TypeConstants.bitCount16bit, typeof(UInt16));
                this.wordPointer = BitConverter.ToUInt16(temp, 0);
                
                // WordCount
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount64bit, TypeConstants.bitCount16bit, typeof(UInt16));
                this.wordCount = BitConverter.ToUInt16(temp, 0);
  
                // AccessPassword
                temp = new byte[4];
                // With no data field, the password is at a fixed bit 96 (bytes 12-15).
                temp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount96bit, TypeConstants.bitCount32bit, typeof(uint));
                this.accessPassword = BitConverter.ToUInt32(temp, 0);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2ReadParameter SetByteArray: ", e);
            }
		}
	}
    #endregion

    #region C1G2TargetTagParameter
    /// <summary>
    /// class C1G2TargetTagParameter
    /// </summary> 
    /// 
    internal class C1G2TargetTagParameter: LLRPParameters
	{
		/// <summary>
		/// Layout after the header: bank (1 byte), match (3 bytes), mask pointer (2), mask length
		/// (2), then mask bytes and data bytes.
		/// </summary>
		internal byte memoryBank;
		internal bool match;
		internal ushort tagMaskPointer;
		internal ushort tagMasklength;
		/// <summary>
		/// Both default to one zero byte; the encoder writes Length/8 bytes of each whatever
		/// tagMasklength holds.
		/// </summary>
		internal BitArray tagMask = new BitArray(8, false);
		internal BitArray tagData = new BitArray(8, false);

		internal byte[] GetByteArray()
		{
            try
            {
                byte[] temp = null;
                int paramLength = MIN_PARAMBYTES_LENGTH;

                // Memory Bank
                BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount8bit, BitConverter.GetBytes((short)this.memoryBank));
                byte[] bytes = new byte[TypeConstants.byteCount1byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // Match, encoded in 3 octets
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount1bit, BitConverter.GetBytes(this.match));
                bytes = LLRPMessage.GetByteArray(tempBits, TypeConstants.byteCount3byte);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // TagMaskPointer
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.tagMaskPointer));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // TagMaskLength
                tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount16bit, BitConverter.GetBytes(this.tagMasklength));
                bytes = new byte[TypeConstants.byteCount2byte];
                tempBits.CopyTo(bytes, 0);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // TagMask
                bytes = LLRPMessage.GetByteArray(this.tagMask, this.tagMask.Length/8);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // TagData
                bytes = LLRPMessage.GetByteArray(this.tagData, this.tagData.Length/8);
                temp = LLRPMessage.MergeByteArrays(temp, bytes);

                // C1G2TargetTagParameter
                paramLength += temp.Length;
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2TargetTagParameter, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in C1G2TargetTagParameter GetByteArray: ", e);
            }
		}

		// parser for C1G2TargetTagParameter
		internal void SetByteArray(byte[] paramByteArray)
		{	
            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // MemoryBank
                byte[] temp = new byte[1];
                temp = LLRPMessage.GetParamByteArray(tempBits, 32, 8, typeof(byte));
                this.memoryBank = temp[0];

                // Match
                temp = new byte[1];
                // Only the first byte of the 3-byte match block is read; BitConverter.ToBoolean
                // gives true for any non-zero byte.
                temp = LLRPMessage.GetParamByteArray(tempBits, 40, 8, typeof(byte));

                this.match = BitConverter.ToBoolean(temp, 0);

                // TagMaskPointer
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, 64, TypeConstants.bitCount16bit, typeof(UInt16));
                this.tagMaskPointer = BitConverter.ToUInt16(temp, 0);

                // TagMaskLength
                temp = new byte[2];
                temp = LLRPMessage.GetParamByteArray(tempBits, 80, TypeConstants.bitCount16bit, typeof(UInt16));
                this.tagMasklength = BitConverter.ToUInt16(temp, 0);

                // TagMask
                byte[] mask = new byte[this.tagMasklength/8];
                Buffer.BlockCopy(paramByteArray, 12, mask, 0, this.tagMasklength/8);
                this.tagMask = LLRPMessage.GetParamBitArray(this.tagMasklength, mask);

                // TagData
                byte[] data = new byte[this.tagMasklength/8];
                // The data starts right after the mask; with a 16-bit mask it occupies bytes
                // 14-15.
                Buffer.BlockCopy(paramByteArray, 12+mask.Length, data, 0, this.tagMasklength/8);
                this.tagData = LLRPMessage.GetParamBitArray(this.tagMasklength, data);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2TargetTagParameter SetByteArray: ",e);
            }
		}
	}
    #endregion

    #region C1G2OpSpecResultParameter
    /// <summary>
    /// class C1G2OpSpecResultParameter
    /// </summary> 
    /// 
    internal class C1G2OpSpecResultParameter : LLRPParameters
    {

        #region internal structures

        /// <summary>
        /// Private, so it is set only through the constructor or SetByteArray.
        /// </summary>
        private uint opSpecID;
        internal C1G2ReadOpSpecResultParameter readResult;

        #endregion


        /// <summary>
        /// The read result must be supplied here; both GetByteArray and SetByteArray call into it
        /// directly.
        /// </summary>
        internal C1G2OpSpecResultParameter(uint opSpecId,
                            C1G2ReadOpSpecResultParameter readResult)
        {

            this.readResult = readResult;
            this.opSpecID = opSpecId;
        }


        #region parameter encoder

        // C1G2OpSpecResultParameter
        internal byte[] GetByteArray()
        {
            byte[] temp = null;
            int paramLength = MIN_PARAMBYTES_LENGTH;

            try
            {
                // op spec id
                byte[] tempByte = new byte[TypeConstants.byteCount4byte];
                // The ID becomes a 4-byte field right after the header.
                BitArray tempBits = LLRPMessage.GetParamBitArray(TypeConstants.bitCount32bit,BitConverter.GetBytes(this.opSpecID));
                tempBits.CopyTo(tempByte, 0);
                temp = LLRPMessage.MergeByteArrays(temp,tempByte);
                // The length is added piece by piece here rather than from temp.Length; the totals
                // match because each piece is added once.
                paramLength += TypeConstants.byteCount4byte;

                // read result
                byte [] tempReadResult = this.readResult.GetByteArray();
                temp = LLRPMessage.MergeByteArrays(temp,tempReadResult);
                paramLength += tempReadResult.Length;

                // parameter type and length
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2OpSpecResultParameter, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in C1G2ReadOpSpecResultParameter GetByteArray: ", e);
            }
        }
        #endregion

        #region parameter parser

        // parser for C1G2OpSpecResultParameter
        internal void SetByteArray(byte[] paramByteArray)
        {

            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // op spec id
                byte[] tempByte = new byte[TypeConstants.byteCount4byte];
                // Bit 32 skips the header; the ID fills bytes 4-7.
                tempByte = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit,TypeConstants.bitCount32bit, typeof(uint));
                this.opSpecID = (BitConverter.ToUInt32(tempByte, 0));
                // Everything after byte 8 is taken to be the read result; no length field is
                // checked here.
                int dataLength = paramByteArray.Length - 8;

                // Read Result
                byte[] tempReadResultData = new byte[dataLength];
                Buffer.BlockCopy(paramByteArray, 8, tempReadResultData, 0, tempReadResultData.Length);
                // The existing readResult object is refilled in place instead of being replaced.
                this.readResult.SetByteArray(tempReadResultData);

            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2ReadOpSpecResultParameter SetByteArray: ", e);
            }
        }

        #endregion
    }
    #endregion

    #region C1G2ReadOpSpecResultParameter
    /// <summary>
    /// class C1G2ReadOpSpecResultParameter
    /// </summary> 
    /// 
    internal class C1G2ReadOpSpecResultParameter : LLRPParameters
    {

        #region internal structures

        internal C1G2ReadResult result;
        internal byte[] readData;
        
        #endregion

        /// <summary>
        /// A null readData forces the NoResponse result whatever is passed in; readData is then
        /// stored as null.
        /// </summary>
        internal C1G2ReadOpSpecResultParameter(byte[] readData,
                            C1G2ReadResult result)
        {

            // missing read data means the tag did not respond
            if (readData == null)
            {
                this.result = C1G2ReadResult.NoResponse;

            }
            else
            {
                this.result = result;	
            }
            this.readData = readData;
        }


        #region parameter encoder

        // C1G2ReadOpSpecResultParameter
        internal byte[] GetByteArray()
        {
            byte[] temp = null;
            int paramLength = MIN_PARAMBYTES_LENGTH;

            try
            {
                //// read result
                byte[] tempbyte = new byte[TypeConstants.byteCount4byte];
                // The result code takes the first byte of a 4-byte block, and the other 3 bytes
                // stay zero, so read data starts at byte 8.
                tempbyte[0] = (byte)this.result;
                // temp is still null here, so the merge just yields the 4-byte block.
                temp = LLRPMessage.MergeByteArrays(tempbyte,temp);
                paramLength += TypeConstants.byteCount4byte;

                // read data
                if (this.readData != null)
                {
                    paramLength += readData.Length;
                    temp = LLRPMessage.MergeByteArrays(temp, readData);
                }

                // parameter type and length
                byte[] headerBytes = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.C1G2ReadOpSpecResultParameter, (ushort)paramLength);
                temp = LLRPMessage.MergeByteArrays(headerBytes, temp);

                return temp;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in C1G2ReadOpSpecResultParameter GetByteArray: ", e);
            }
        }
        #endregion

        #region parameter parser

        // parser for C1G2ReadOpSpecResultParameter
        internal void SetByteArray(byte[] paramByteArray)
        {

            try
            {
                BitArray tempBits = new BitArray(paramByteArray);

                // Read Result
                byte[] tempReadResultOp = new byte[1];
                // The result code is the byte right after the header; bytes 5-7 of the block are
                // skipped.
                tempReadResultOp = LLRPMessage.GetParamByteArray(tempBits, TypeConstants.bitCount32bit, TypeConstants.bitCount8bit, typeof(byte));
                this.result = (C1G2ReadResult)tempReadResultOp[0];

                // All bytes from offset 8 to the end become read data; an 8-byte input yields an
                // empty array.
                int dataLength = paramByteArray.Length - 8;
                byte[] tempReadResultData = new byte[dataLength];
                Buffer.BlockCopy(paramByteArray, 8, tempReadResultData, 0, tempReadResultData.Length);
                // The data is passed through a bit array of exactly its own bit length and copied
                // back into a new array of the same byte count.
                BitArray bits = LLRPMessage.GetParamBitArray(tempReadResultData.Length*8, tempReadResultData);
                this.readData = new byte[bits.Length / 8];
                bits.CopyTo(this.readData, 0);

            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in C1G2ReadOpSpecResultParameter SetByteArray: ", e);
            }
        }

        #endregion
    }
    #endregion

}// end namespace
