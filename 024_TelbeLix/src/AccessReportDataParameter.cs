/*
 * Builds and parses a parameter that pairs one access spec ID with a list of results, each result
 * being an EPC data parameter followed by a C1G2 op spec result parameter. GetByteArray writes the
 * ID, the result count and then each pair in index order, then puts a parameter header in front
 * whose length covers header plus body. SetByteArray walks the same layout back, using each
 * sub-parameter's own length field to find where the next one starts. Both directions use the
 * LLRPMessage helpers for bit packing and byte merging, and wrap any failure in
 * MsgFormatterException.
 */
using System;
using System.Collections;

namespace TelbeLix
{
    class AccessReportDataParameter : LLRPParameters
    {
        internal uint accessSpecID;
        internal uint resultParameterCount;
        internal EPCDataParameter[] epcData;
        internal C1G2OpSpecResultParameter[] opSpecParameter;

        /// <summary>
        /// Preallocates resultParameterCount placeholder pairs (EPC data with no bytes, op spec
        /// result holding a NoResponse read result) so GetByteArray can run before real results are
        /// assigned; callers replace entries by index.
        /// </summary>
        internal AccessReportDataParameter(uint resultParameterCount)
        {
            epcData = new EPCDataParameter[resultParameterCount];
            opSpecParameter = new C1G2OpSpecResultParameter[resultParameterCount];
            this.resultParameterCount = resultParameterCount;
            for (int i = 0; i < resultParameterCount; i++)
            {
                // Tag type parameter isn't supported yet...
                epcData[i] = new EPCDataParameter(null, EPCTagType.EPC64);
                // Default to Read result.
                opSpecParameter[i] = new C1G2OpSpecResultParameter(2, new C1G2ReadOpSpecResultParameter(null, C1G2ReadResult.NoResponse));
            }
        }
        internal byte[] GetByteArray()
        {
            byte[] msgByteArr = null;
            // The header length is counted first and the body length is added later, so the length
            // written into the header covers the whole parameter.
            int totalByteLen = MIN_PARAMBYTES_LENGTH;
            try
            {
                // Takes the low 32 bits in the order BitConverter produced them, so the four bytes
                // come out in the host's byte order.
                BitArray accessSpecIDBits = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(accessSpecID));
                byte[] accessSpecIDBytes = new byte[4];
                accessSpecIDBits.CopyTo(accessSpecIDBytes, 0);
                msgByteArr = LLRPMessage.MergeByteArrays(msgByteArr, accessSpecIDBytes);
                BitArray resultParameterCountBits = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(resultParameterCount));
                byte[] resultParameterCountBytes = new byte[4];
                resultParameterCountBits.CopyTo(resultParameterCountBytes, 0);
                msgByteArr = LLRPMessage.MergeByteArrays(msgByteArr, resultParameterCountBytes);

                // Pairs are written interleaved (EPC data then op spec result for each i), which
                // is the order SetByteArray reads them back; both arrays must hold at least
                // resultParameterCount entries.
                for (int i = 0; i < resultParameterCount; i++)
                {
                    byte[] epcDataBytes = epcData[i].GetByteArray();
                    msgByteArr = LLRPMessage.MergeByteArrays(msgByteArr, epcDataBytes);
                    byte[] opSpecParameterBytes = opSpecParameter[i].GetByteArray();
                    msgByteArr = LLRPMessage.MergeByteArrays(msgByteArr, opSpecParameterBytes);
                }

                totalByteLen += msgByteArr.Length;
                // The UInt16 cast keeps only the low 16 bits, so a parameter longer than 65535
                // bytes would carry a wrapped length.
                byte[] msgHeaderByteArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.TagReportDataParameter, (UInt16)totalByteLen);
                msgByteArr = LLRPMessage.MergeByteArrays(msgHeaderByteArray, msgByteArr);
                return msgByteArr;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in AccessReportDataParameter GetByteArray: ", ex);
            }
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
            BitArray respBitArr = new BitArray(paramByteArray);
            try
            {
                byte[] accessSpecIDBytes = new byte[4];
                // Bit offset 32 skips the four-byte parameter header, so the ID is read from bytes
                // 4 to 7 and the count from bytes 8 to 11.
                accessSpecIDBytes = LLRPMessage.GetParamByteArray(respBitArr, 32, 32, typeof(UInt32));
                accessSpecID = BitConverter.ToUInt32(accessSpecIDBytes, 0);
                byte[] resultParameterCountBytes = new byte[4];
                resultParameterCountBytes = LLRPMessage.GetParamByteArray(respBitArr, 64, 32, typeof(UInt32));
                resultParameterCount = BitConverter.ToUInt32(resultParameterCountBytes, 0);

                // Results start after the 4-byte header, 4-byte ID and 4-byte count. Example for
                // the check below: a 28-byte array leaves 16 bytes, 16 / 8 = 2, so a count of 3 is
                // rejected before any array is allocated.
                int index = 12;
                // Each result carries an EPC data parameter and an op spec result parameter, each with a 4 byte header.
                if (resultParameterCount > (uint)((paramByteArray.Length - index) / 8))
                    throw new ArgumentOutOfRangeException("Result parameter count exceeds the parameter data length.");

                epcData = new EPCDataParameter[resultParameterCount];
                opSpecParameter = new C1G2OpSpecResultParameter[resultParameterCount];
                for (int i = 0; i < resultParameterCount; i++)
                {
                    byte[] paramLengthBytes = new byte[2];
                    // Bytes 2 and 3 of each sub-parameter hold its total length including its own
                    // header, so the copy starts at index and index then advances by that length.
                    Buffer.BlockCopy(paramByteArray, index + 2, paramLengthBytes, 0, 2);
                    UInt16 paramLength = BitConverter.ToUInt16(paramLengthBytes, 0);
                    byte[] materialByteArray = new byte[paramLength];
                    Buffer.BlockCopy(paramByteArray, index, materialByteArray, 0, paramLength);
                    epcData[i] = new EPCDataParameter();
                    epcData[i].SetByteArray(materialByteArray);

                    index += paramLength;

                    byte[] paramLength2Bytes = new byte[2];
                    Buffer.BlockCopy(paramByteArray, index + 2, paramLength2Bytes, 0, 2);
                    UInt16 paramLength2 = BitConverter.ToUInt16(paramLength2Bytes, 0);
                    byte[] materialByteArray2 = new byte[paramLength2];
                    Buffer.BlockCopy(paramByteArray, index, materialByteArray2, 0, materialByteArray2.Length);
                    // The Success read result only gives SetByteArray an object to fill; the next
                    // call overwrites it from the received bytes.
                    opSpecParameter[i] = new C1G2OpSpecResultParameter(2, new C1G2ReadOpSpecResultParameter(null, C1G2ReadResult.Success));

                    opSpecParameter[i].SetByteArray(materialByteArray2);

                    index += paramLength2;
                }
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in AccessReportDataParameter SetByteArray: ", ex);
            }
        }
    }
}
