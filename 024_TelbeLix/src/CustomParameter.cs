using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace TelbeLix
{
    internal class CustomParameter
    {
        #region Variables
        /// <summary>
        /// Defaults to the shared vendor id and is overwritten only when parsing a received
        /// parameter.
        /// </summary>
        uint vendorID = LLRPMessage.vendorID;
        protected LLRPParamSubType paramSubType;
        #endregion

        #region Others
        internal CustomParameter(LLRPParamSubType paramSubType)
        {
            this.paramSubType = paramSubType;
        }

        internal virtual void SetByteArray(byte[] paramByteArray)
        {
            //Assumpton: u r receivd complete parameter bytearray
            try
            {
                // BitArray numbers bits from the least significant bit of byte 0. Bits 32-63
                // (bytes 4-7) hold the vendor id and bits 64-95 (bytes 8-11) hold the subtype.
                BitArray bitArr = new BitArray(paramByteArray);

                //extract vendor id

                byte[] tempBytes = LLRPMessage.GetParamByteArray(bitArr, 32, 32, typeof(UInt32));
                vendorID = BitConverter.ToUInt32(tempBytes, 0);

                //extract param subtype

                byte[] parambytes = LLRPMessage.GetParamByteArray(bitArr, 64, 32, typeof(UInt32));
                this.paramSubType = (LLRPParamSubType)BitConverter.ToUInt32(parambytes, 0);
            }
            catch (Exception ex)
            {
                // Any failure, including an input too short for these offsets, is reported as
                // MsgParserException.
                throw new MsgParserException("Error in SetByteArray CustomParameter:" + ex.Message);
            }
        }
        /// <summary>
        /// Builds the custom parameter header followed by vendor id and subtype.
        /// </summary>
        /// <param name="msgLength">The length of the parameter which is already formatted must be passed.
        /// This value is updated and used for the header.</param>
        protected byte[] GetByteArray(UInt16 msgLength)
        {
            try
            {
                // The vendor id and subtype are 32 bits each and are serialized in that order,
                // forming the 8 bytes that follow the header.
                BitArray vendorIDArr = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(VendorID));
                BitArray substypeArr = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes((int)ParamSubType));
                BitArray vendorSubtypeArr = LLRPMessage.MergeBitArrays(vendorIDArr, substypeArr);

                ///Convert all these param data also to byte array and then perform desired operations                                
                byte[] subDataByteArr = LLRPMessage.GetByteArray(vendorSubtypeArr, 8);

                // The caller's length already counts the header and its own payload. Adding these
                // 8 bytes makes the header carry the full parameter size.
                msgLength += (UInt16)subDataByteArr.Length;
                byte[] headerByteArr = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.CustomParameter, msgLength);

                //Now add param header byte array with sub param data array so that
                //caller can add these array in parent which is atleast custom param.
                byte[] totalParamByteArr = LLRPMessage.MergeByteArrays(headerByteArr, subDataByteArr);
                return totalParamByteArr;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in Formatting CustomParameter:" + ex.Message);
            }
        }


        #endregion

        #region Properties
        internal LLRPParamSubType ParamSubType
        {
            get { return paramSubType; }
        }

        internal uint VendorID
        {
            get { return vendorID; }
        }

        #endregion

    }

    internal class ProximityEventParam : CustomParameter
    {
        #region Variables
        ushort proximity;
        #endregion

        #region Others
        internal ProximityEventParam(ushort proximity)
            : base(LLRPParamSubType.ProximityEventParam)
        {
            this.proximity = proximity;
        }

        internal override void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                //get vendor id and param subType
                base.SetByteArray(paramByteArray);

                BitArray bitArr = new BitArray(paramByteArray);

                //Extract required parameters

                byte[] byteArray = new byte[2];
                // Proximity is the 16 bits right after the subtype: bits 96-111, bytes 12-13.
                byteArray = LLRPMessage.GetParamByteArray(bitArr, 96, 16, typeof(UInt16));
                proximity = BitConverter.ToUInt16(byteArray, 0);

            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in SetByteArray ProximityEventParam:" + ex.Message);
            }
        }

        internal byte[] GetByteArray()
        {
            //Assumption params contain valid values

            //TLV parameter holds the smaller params in msb first order
            // So ultimately must be build in this particular order
            try
            {
                // Total length is MIN_PARAMBYTES_LENGTH plus 2 payload bytes, plus 8 more added by
                // the base for vendor id and subtype.
                UInt16 msgLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

                BitArray proxBit = LLRPMessage.GetParamBitArray(16, BitConverter.GetBytes(Proximity));

                ///Convert all these param data also to byte array at one shot
                byte[] subDataByteArr = new byte[2];
                // A 16-bit BitArray fills exactly the 2-byte buffer.
                proxBit.CopyTo(subDataByteArr, 0);

                //Add msg length of subparams into total
                msgLength += (UInt16)subDataByteArr.Length;

                //get custom param header= 4bytes of Type +2bytes MsgLength
                byte[] headerByteArray = GetByteArray(msgLength);

                //Now add param header byte array with sub param data array so that
                //caller can add these array in parent which is atleast custom param.
                byte[] totalParamByteArr = LLRPMessage.MergeByteArrays(headerByteArray, subDataByteArr);

                return totalParamByteArr;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in Formatting ProximityEventParam:" + ex.Message);
            }
        }
        #endregion

        #region Properties
        internal ushort Proximity
        {
            get { return proximity; }
        }
        #endregion

    }

    internal class MotionEventParam : CustomParameter
    {
        #region Variables
        ushort xMotion;
        ushort yMotion;
        ushort zMotion;
        #endregion

        #region Others
        internal MotionEventParam(ushort xMotion, ushort yMotion, ushort zMotion)
            : base(LLRPParamSubType.MotionEventParam)
        {
            this.xMotion = xMotion;
            this.yMotion = yMotion;
            this.zMotion = zMotion;

        }

        internal override void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                //get vendor id and param subType
                base.SetByteArray(paramByteArray);

                BitArray bitArr = new BitArray(paramByteArray);

                //Extract required parameters

                byte[] byteArray = new byte[2];
                // x, y and z are consecutive 16-bit fields at bits 96, 112 and 128 (bytes 12-13,
                // 14-15, 16-17). They must be read in this order to match the encoding.
                byteArray = LLRPMessage.GetParamByteArray(bitArr, 96, 16, typeof(UInt16));
                xMotion = BitConverter.ToUInt16(byteArray, 0);

                byteArray = LLRPMessage.GetParamByteArray(bitArr, 112, 16, typeof(UInt16));
                yMotion = BitConverter.ToUInt16(byteArray, 0);

                byteArray = LLRPMessage.GetParamByteArray(bitArr, 128, 16, typeof(UInt16));
                zMotion = BitConverter.ToUInt16(byteArray, 0);
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in SetByteArray ProximityEventParam:" + ex.Message);
            }
        }

        internal byte[] GetByteArray()
        {
            //Assumption params contain valid values

            //TLV parameter holds the smaller params in msb first order
            // So ultimately must be build in this particular order
            try
            {
                // Total length is MIN_PARAMBYTES_LENGTH plus 6 payload bytes plus 8 bytes added by
                // the base.
                UInt16 msgLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

                //Place Smaller Params one after another in msb bit order
                byte[] subDataByteArr = new byte[6];

                BitArray motionBit;

                motionBit = LLRPMessage.GetParamBitArray(16, BitConverter.GetBytes(XMotion));
                // x, y and z land at byte offsets 0, 2 and 4, the same order the parser expects.
                motionBit.CopyTo(subDataByteArr, 0);

                motionBit = LLRPMessage.GetParamBitArray(16, BitConverter.GetBytes(YMotion));
                motionBit.CopyTo(subDataByteArr, 2);

                motionBit = LLRPMessage.GetParamBitArray(16, BitConverter.GetBytes(ZMotion));
                motionBit.CopyTo(subDataByteArr, 4);

                //Add msg length of subparams into total
                msgLength += (UInt16)subDataByteArr.Length;

                //get custom param header= 4bytes of Type +2bytes MsgLength
                byte[] headerByteArray = GetByteArray(msgLength);

                //Now add param header byte array with sub param data array so that
                //caller can add these array in parent which is atleast custom param.
                byte[] totalParamByteArr = LLRPMessage.MergeByteArrays(headerByteArray, subDataByteArr);

                return totalParamByteArr;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in Formatting MotionEventParam:" + ex.Message);
            }
        }
        #endregion

        #region Properties
        internal ushort XMotion
        {
            get { return xMotion; }
        }

        internal ushort YMotion
        {
            get { return yMotion; }
        }

        internal ushort ZMotion
        {
            get { return zMotion; }
        }
        
        #endregion

    }

    /// <summary>
    /// Implementation of TagMask 
    /// </summary>
    internal class TagMask : CustomParameter
    {
        #region Variables
        int bitLength;
        /// <summary>
        /// -1 marks a pointer that was never set. The parameterless constructor keeps it, and
        /// leaves enableMask false.
        /// </summary>
        int bitPointer = -1;
        byte[] maskBytes;
        bool enableMask;
        #endregion
        #region Properties
        /// <summary>
        ///Gets and sets the Bit length for the Tag filter. 
        ///The valid range is [0 -1024] 
        /// </summary>
        public int BitLength
        {
            get { return bitLength; }
            internal set { bitLength = value; }
        }

        /// <summary>
        ///Gets and sets the Bit Pointer for the tag filter.
        ///The valid range is [0 - 4096]
        /// </summary>
        public int BitPointer
        {
            get { return bitPointer; }
            internal set { bitPointer = value; }
        }

        /// <summary>
        ///Indicates if tag filtering is enabled.
        /// </summary>
        public bool EnableMask
        {
            get { return enableMask; }
            internal set { enableMask = value; }
        }

        /// <summary>
        /// Gets the Bit pattern that is used as mask for the tag filter
        /// </summary>
        public byte[] MaskBytes
        {
            get { return maskBytes; }
            internal set { maskBytes = value; }
        }
        #endregion
        #region Others
        internal TagMask(int bitLength, int bitPointer, byte[] maskBytes, bool enableMask)
            : base(LLRPParamSubType.TagMask)
        {
            this.bitLength = bitLength;
            this.bitPointer = bitPointer;
            this.maskBytes = maskBytes;
            this.enableMask = enableMask;
        }

        internal TagMask()
            : base(LLRPParamSubType.TagMask)
        {
            
        }
        /// <summary>
        /// Returns a readable description of the tag mask.
        /// </summary>
        /// <returns>The mask settings as text</returns>
        public override string ToString()
        {
            string str = string.Empty;
            try
            {
                str = "EnableMask : " + this.enableMask + "\n" +
                       "BitLength : " + this.bitLength.ToString() + "\n" +
                       " BitPointer : " + this.bitPointer.ToString() + "\n" +
                       " MaskBytes : ";
                // Mask bytes are printed in hex separated by tabs, e.g. {0x0A, 0xFF} gives
                // "A\tFF\t".
                if (this.maskBytes != null && this.maskBytes.Length != 0)
                {
                    foreach (byte eachByte in this.maskBytes)
                    {
                        str = str + eachByte.ToString("X") + "\t";
                    }
                    return str;
                }
                else
                {
                    str += "Not defined";
                    return str;
                }
            }
            catch
            {
                return str;
            }         
        }

        internal bool CheckMask(byte[] tagSN)
        {
            /*Logic for filtering is,Equals operation on the byte arrays: tagSN & MaskBytes.
              Should check rigt now,if MaskBytes is defined as per the prerquisites.
              MaskBytes: Should be defined in param ctr
               I-Check if mask filter is enabled.
               II-Check for Valid  bitpointer & bitLength values.
               III-Check for valid MaskBytes values(not null)
               If any of the above fails,then error should be returned without performing filtering
               Once the above prerequisites are done,start filtering.
                1-Perform bitLength,bitPointer check for invalid ranges in Tag SN.
                1-Checks if filtering is byte oriented.If true, equals check the bytes specify in the bitArray.
	            2-If Not,check if the start bit falls inside the first byte (starting from left) of data in bitArray 
		        3-Then check if the given bits are equals to the bit array.
             */
            //Check if valid tag SN is specified
            if (!enableMask)
            {//Non error as filter itself is disabled.
                // With filtering disabled every tag passes, and none of the checks below run.
                return true;
            }

            if (tagSN == null || tagSN.Length == 0)
            {
                throw new InvalidParameterException("Error in filtering :Invalid TagSN");
            }
            if (bitLength == 0)
            {
                throw new InvalidParameterException("Error in filtering : bitLength is set to 0");
            }
            if (maskBytes == null || maskBytes.Length == 0)
            {
                throw new InvalidParameterException("Error in filtering : mask bytes not specified.");
            }
            // A pointer on a byte boundary, e.g. 16, lets matching start at a whole tag byte, here
            // tagSN[2].
            if (bitPointer % 8 == 0) // Filtering is byte oriented
            {
                if (bitLength % 8 == 0) // Filtering bytes can be done directly without reversing
                {
                    // Example: bitPointer 16 and bitLength 24 compares tagSN[2..4] with
                    // maskBytes[0..2]. A tagSN shorter than that throws IndexOutOfRangeException.
                    int tagSNStartVal = bitPointer / 8;
                    int maskValIterator = 0;
                    for (int i = tagSNStartVal; i < (bitLength / 8) + (bitPointer / 8); i++, maskValIterator++)
                    {
                        if (tagSN[i] != maskBytes[maskValIterator])
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else // Even if bit pointer is byte oriented, since bit length is not byte oriented
                     //We are required to extract bits from TagSN byte & compare
                     // Since byte arry is 8 bits extract from remaining bits from next byte as well
                     // (bitlength % 8 = bits remaining)
                {
                    BitArray bitSN = new BitArray(tagSN);
                    BitArray bitMask = new BitArray(maskBytes);
                    //Perform checking
                    int bitIndex = 0;
                    if (BitConverter.IsLittleEndian)
                    {
                        // Walks from the last masked bit back to bitPointer. bitIndex runs from
                        // bitLength-1 down to 0 in step with it.
                        bitIndex = bitLength - 1;
                        for (int i = ((bitLength - 1) + bitPointer); i >= bitPointer; i--)
                        {
                            if (bitSN[i] != bitMask[bitIndex])
                            {
                                return false;
                            }
                            bitIndex--;
                        }
                    }
                    else
                    {
                        for (int i = bitPointer; i < bitLength; i++)
                        {
                            if (bitSN[i] != bitMask[i])
                            {
                                return false;
                            }
                        }

                    }
                }
            }
            else
            {
                int tagSNStartVal = bitPointer / 8;
                // Math.Round uses banker's rounding. Example: bitLength 12 gives Round(1.5)=2, and
                // since 12%8=4<5 it becomes 3. bitLength 10 gives Round(1.25)=1, then 2.
                int arrayEndVal = (int)Math.Round(bitLength / 8d);
                if ((bitLength % 8 != 0) && (bitLength % 8 < 5))
                {
                    arrayEndVal++;
                }
                // The masked bits start at bit (bitPointer % 8) of the first copied byte.
                arrayEndVal = Math.Max(arrayEndVal, ((bitPointer % 8) + bitLength + 7) / 8);

                //Getting the 8 bits,required for scanning
                byte[] bitArray = new byte[arrayEndVal];
                // Copies arrayEndVal bytes starting at the byte that holds bitPointer. This throws
                // ArgumentException when tagSN has fewer bytes than that.
                Array.Copy(tagSN, tagSNStartVal, bitArray, 0, arrayEndVal);
                BitArray bitSN = null;
                BitArray bitMask = null;
                if (BitConverter.IsLittleEndian)
                {
                    bitSN = new BitArray(bitArray.Length * 8);
                    bitMask = new BitArray(maskBytes.Length * 8);
                    //Perform checking
                    int bitIterator = 0;
                    foreach (byte val in bitArray)
                    {
                        BitArray tempArr = new BitArray(new byte[] { val });
                        // Reversing each byte puts its most significant bit at index 0, so bit
                        // order follows the byte order on the wire.
                        tempArr = LLRPMessage.ReverseBitArray(tempArr);
                        for (int j = 0; j < tempArr.Count; j++)
                        {
                            bitSN[bitIterator++] = tempArr[j];
                        }
                    }
                    bitIterator = 0;
                    foreach (byte val in maskBytes)
                    {
                        BitArray tempArr = new BitArray(new byte[] { val });
                        tempArr = LLRPMessage.ReverseBitArray(tempArr);
                        for (int j = 0; j < tempArr.Count; j++)
                        {
                            bitMask[bitIterator++] = tempArr[j];
                        }
                    }
                }
                else
                {
                    bitSN = new BitArray(bitArray);
                    bitMask = new BitArray(maskBytes);
                }
                //Extract & compare the bits
                int bitPtr = bitPointer % 8;
                //Perform checking
                for (int index = 0; index < bitLength; index++)
                {
                    if (bitSN[bitPtr] != bitMask[index])
                    {
                        return false;
                    }
                    bitPtr++;
                }
                return true;
            }
            // Reached by the byte-aligned pointer with non-byte length when no bit differed.
            return true;
        }
        internal override void SetByteArray(byte[] paramByteArray)
        {
        }
        internal byte[] GetByteArray()
        {
            return null;
        }
        #endregion
    }
}
