/*
 * Converts a set of LLRP-style reader parameters to and from byte arrays. Each type's GetByteArray
 * builds a header with LLRPParameters.CreateParamHeaderByteArray, sized by a running total of its
 * fields, then chains LLRPMessage.MergeByteArrays to append the fields in a fixed order. Its
 * SetByteArray reads the same fields back from fixed offsets. Composite types nest: a report holds
 * tag reports, each holding EPC data, a timestamp and ROSpec properties, and a report spec holds a
 * content selector holding an EPC memory selector. Numbers go through BitConverter in the
 * machine's byte order, and flags are packed with BitArray. Most parsers assume four-byte headers
 * and fixed child sizes, so changing one layout means changing the matching offsets in its own
 * parser and in every parent that slices it.
 */
using System;
using System.Collections;

namespace TelbeLix
{
    #region Stucture Definitions

    /// <summary>
    /// Survey request for one antenna: the antenna, a frequency range and a nested stop trigger,
    /// which is serialized last.
    /// </summary>
    internal struct RfSurveySpecParameter
    {
        #region members
        internal UInt16 rfAntennaID;
        internal UInt32 rfStartFrequency;
        internal UInt32 rfEndFrequency;
        /// <summary>
        /// Nested parameter whose bytes follow the frequencies; SetByteArray always reads it as a
        /// fixed 16-byte block.
        /// </summary>
        internal RFSurveyStopTriggerParam rfStopTrigParam;
        #endregion
        #region constructors
        internal RfSurveySpecParameter(UInt16 antennaID, UInt32 startFreq, UInt32 endFreq,
                                        RFSurveyStopTriggerParam rfStopTrigParam)
        {
            rfAntennaID = antennaID;
            rfStartFrequency = startFreq;
            rfEndFrequency = endFreq;
            this.rfStopTrigParam = rfStopTrigParam;
        }
        #endregion
        #region Byte Array Methods
        /// <summary>
        /// Writes the header, the antenna ID (2 bytes), two zero reserved bytes, the start and end
        /// frequency (4 bytes each) and then the trigger's own bytes. totalLen starts at the header
        /// size and adds each piece, so the header's length field covers the whole parameter. With
        /// a four-byte header and a 16-byte trigger that is 4 + 2 + 2 + 4 + 4 + 16 = 32.
        /// </summary>
        internal byte[] GetByteArray()
        {
            byte[] bytearray;


            int totalLen = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            byte[] rfAntennaIDArray = new byte[2];
            rfAntennaIDArray = (BitConverter.GetBytes(this.rfAntennaID));
            totalLen += 2;
            // The two zero bytes put the frequencies at offsets 8 and 12, which is where
            // SetByteArray reads them.
            byte[] reserved = new byte[2];
            totalLen += 2;

            byte[] rfStartFrequencyArray = new byte[4];
            rfStartFrequencyArray = (BitConverter.GetBytes(this.rfStartFrequency));
            totalLen += 4;

            byte[] rfEndFrequencyArray = new byte[4];
            rfEndFrequencyArray = (BitConverter.GetBytes(this.rfEndFrequency));
            totalLen += 4;

            byte[] rfStopTrigParamArray = new byte[4];
            // The trigger's actual returned length, not the four-byte allocation above, is what
            // goes into totalLen.
            rfStopTrigParamArray = rfStopTrigParam.GetByteArray();
            totalLen += rfStopTrigParamArray.Length;

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.RfSurveySpecParameter, (UInt16)(totalLen));
            bytearray = new byte[totalLen];

            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, rfAntennaIDArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, reserved);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, rfStartFrequencyArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, rfEndFrequencyArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, rfStopTrigParamArray);

            return bytearray;
        }

        /// <summary>
        /// Reads fixed offsets that assume a four-byte header: the antenna at 4, the start
        /// frequency at 8 (skipping the reserved pair at 6), the end frequency at 12 and the
        /// 16-byte trigger at 16. The header is not checked. Without a try/catch, input shorter
        /// than 32 bytes makes Array.Copy throw ArgumentException directly to the caller.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] rfAntennaIDArray = new byte[2];
            byte[] rfStartFrequencyArray = new byte[4];
            byte[] rfEndFrequencyArray = new byte[4];
            byte[] rfStopTrigParamArray = new byte[16];

            Array.Copy(paramByteArray, 4, rfAntennaIDArray, 0, 2);
            Array.Copy(paramByteArray, 8, rfStartFrequencyArray, 0, 4);
            Array.Copy(paramByteArray, 12, rfEndFrequencyArray, 0, 4);
            Array.Copy(paramByteArray, 16, rfStopTrigParamArray, 0, 16);

            rfAntennaID = BitConverter.ToUInt16(rfAntennaIDArray, 0);
            rfStartFrequency = BitConverter.ToUInt32(rfStartFrequencyArray, 0);
            rfEndFrequency = BitConverter.ToUInt32(rfEndFrequencyArray, 0);
            // This is a struct method on a field of this instance, so the nested trigger is
            // updated in place.
            rfStopTrigParam.SetByteArray(rfStopTrigParamArray);
        }
        #endregion

    }

    /// <summary>
    /// Stop condition for a survey, made of a trigger type, a duration and an iteration count, each
    /// four bytes after the header.
    /// </summary>
    internal struct RFSurveyStopTriggerParam
    {
        #region members
        internal Int32 rfStopTriggerType;
        internal UInt32 rfDuration;
        internal UInt32 rfIterationCount;
        #endregion

        #region constructors
        internal RFSurveyStopTriggerParam(Int32 stopTriggerType, UInt32 duration, UInt32 iterationCnt)
        {
            rfStopTriggerType = stopTriggerType;
            rfDuration = duration;
            rfIterationCount = iterationCnt;
        }
        #endregion

        #region Byte Array Methods
        /// <summary>
        /// Writes the header followed by three four-byte values, so the length field is the header
        /// size plus 12. That is the 16 bytes RfSurveySpecParameter.SetByteArray slices when the
        /// header is four bytes.
        /// </summary>
        internal byte[] GetByteArray()
        {
            byte[] bytearray;


            int totalLen = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            byte[] rfStopTriggerTypeArray = new byte[4];
            rfStopTriggerTypeArray = (BitConverter.GetBytes(this.rfStopTriggerType));
            totalLen += 4;

            byte[] rfDurationArray = new byte[4];
            rfDurationArray = (BitConverter.GetBytes(this.rfDuration));
            totalLen += 4;

            byte[] rfIterationCountArray = new byte[4];
            rfIterationCountArray = (BitConverter.GetBytes(this.rfIterationCount));
            totalLen += 4;

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.RFSurveySpecStopTriggerParameter, (UInt16)(totalLen));
            bytearray = new byte[totalLen];

            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, rfStopTriggerTypeArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, rfDurationArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, rfIterationCountArray);

            return bytearray;
        }

        /// <summary>
        /// Offsets 4, 8 and 12 mirror GetByteArray under a four-byte header, and bytes past 16 are
        /// ignored. The type is read back as a signed value, the same way it was written.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] rfStopTriggerTypeArray = new byte[4];
            byte[] rfDurationArray = new byte[4];
            byte[] rfIterationCountArray = new byte[4];


            Array.Copy(paramByteArray, 4, rfStopTriggerTypeArray, 0, 4);
            Array.Copy(paramByteArray, 8, rfDurationArray, 0, 4);
            Array.Copy(paramByteArray, 12, rfIterationCountArray, 0, 4);

            rfStopTriggerType = BitConverter.ToInt32(rfStopTriggerTypeArray, 0);
            rfDuration = BitConverter.ToUInt32(rfDurationArray, 0);
            rfIterationCount = BitConverter.ToUInt32(rfIterationCountArray, 0);

        }
        #endregion
    }
    #region RfMode parameters

    /// <summary>
    /// Transmit settings for an RF mode. The constructor takes the channel index first, but the
    /// byte layout puts the hop table ID first.
    /// </summary>
    internal struct RFTransmitterParameters
    {
        internal UInt16 rfTxChannelIndex;
        internal UInt16 rfTxHopTableID;
        internal UInt16 rfTransmitPower;

        internal RFTransmitterParameters(UInt16 channelIndex, UInt16 hopTableID, UInt16 transmitPower)
        {
            this.rfTxChannelIndex = channelIndex;
            this.rfTxHopTableID = hopTableID;
            this.rfTransmitPower = transmitPower;
        }

        #region Byte Array Methods
        /// <summary>
        /// The layout after the header is hop table ID, channel index, transmit power and two zero
        /// reserved bytes, each two bytes, so the length is the header size plus 8. Any failure is
        /// rethrown as MsgFormatterException with the original as the inner exception.
        /// </summary>
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] bytearray;


                int totalLen = LLRPParameters.MIN_PARAMBYTES_LENGTH;

                byte[] rfTxHopTableIDArray = new byte[2];
                rfTxHopTableIDArray = (BitConverter.GetBytes(this.rfTxHopTableID));
                totalLen += 2;

                byte[] rfTxChannelIndexArray = new byte[2];
                rfTxChannelIndexArray = (BitConverter.GetBytes(this.rfTxChannelIndex));
                totalLen += 2;

                byte[] rfTransmitPowerIndex = new byte[2];
                rfTransmitPowerIndex = (BitConverter.GetBytes(this.rfTransmitPower));
                totalLen += 2;
                byte[] reserved = new byte[2];
                reserved = BitConverter.GetBytes((UInt16)0);
                totalLen += 2;

                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.RFTransmitterParameter, (UInt16)(totalLen));
                bytearray = new byte[totalLen];

                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, rfTxHopTableIDArray);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, rfTxChannelIndexArray);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, rfTransmitPowerIndex);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, reserved);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in RfTransmitter Get byte Array", ex);


            }
        }

        /// <summary>
        /// Reads the hop table ID, channel index and power in the same order as GetByteArray,
        /// starting just past the header, and skips the reserved pair. Null or empty input raises
        /// LLRPException inside the try, and the catch wraps every exception. Callers therefore see
        /// only MsgParserException, including when a short array makes Array.Copy fail.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                if ((paramByteArray == null) || (paramByteArray.Length == 0))
                {
                    throw new LLRPException("ParamByteArray null ");
                }


                byte[] rfTxHopTableIDArray = new byte[2];
                // The start offset comes from the header constant, while the other parsers here
                // hard-code 4; both must agree for the layouts to line up.
                int startIndex = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                Array.Copy(paramByteArray, startIndex, rfTxHopTableIDArray, 0, 2);
                this.rfTxHopTableID = BitConverter.ToUInt16(rfTxHopTableIDArray, 0);
                startIndex += 2;

                byte[] rfTxChannelIndexArray = new byte[2];
                Array.Copy(paramByteArray, startIndex, rfTxChannelIndexArray, 0, 2);
                this.rfTxChannelIndex = BitConverter.ToUInt16(rfTxChannelIndexArray, 0);
                startIndex += 2;

                byte[] rfTransmitPowerIndex = new byte[2];
                Array.Copy(paramByteArray, startIndex, rfTransmitPowerIndex, 0, 2);
                this.rfTransmitPower = BitConverter.ToUInt16(rfTransmitPowerIndex, 0);
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in Rftransmitter Set byte Array ", ex);
            }
        }
  #endregion

    }


    /// <summary>
    /// Receiver sensitivity, kept in a 32-bit field but carried in two bytes.
    /// </summary>
    internal struct RFReceiverParameters
    {
        internal UInt32 receiverSensitivity;

        internal RFReceiverParameters(UInt32 sensitivity)
        {
            this.receiverSensitivity = sensitivity;
        }

        #region ByteArray Methods
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] bytearray;

                int totalLen = LLRPParameters.MIN_PARAMBYTES_LENGTH;

                byte[] receiverSensitivityArray = new byte[2];
                // The cast keeps only the low 16 bits. A sensitivity of 70000 goes out as 4464
                // (70000 − 65536), and SetByteArray then reads back 4464.
                receiverSensitivityArray = BitConverter.GetBytes(
                    (UInt16)(this.receiverSensitivity));
                totalLen += 2;

                byte[] reserved = new byte[2];
                reserved = BitConverter.GetBytes((UInt16)0);
                totalLen += 2;

                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                    LLRPParamType.RFReceiverParameter,
                    (UInt16)(totalLen));
                bytearray = new byte[totalLen];

                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, receiverSensitivityArray);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, reserved);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in RFReceiverParameters GetByteArray: ", ex);

            }
        }
        /// <summary>
        /// Reads the two sensitivity bytes at offset 4 and widens them into the 32-bit field,
        /// ignoring the reserved pair. Null, empty and short input all end up as
        /// MsgParserException.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                if ((paramByteArray == null) || (paramByteArray.Length == 0))
                {
                    throw new LLRPException("ParamByteArray null ");
                }

                byte[] receiverSensitivityArray = new byte[2];
                Array.Copy(paramByteArray, 4, receiverSensitivityArray, 0, 2);
                UInt16 receiverSensitivity = BitConverter.ToUInt16(receiverSensitivityArray, 0);
                this.receiverSensitivity = receiverSensitivity;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in RFReceiverParameters GetByteArray: ", ex);
            }
        }
 #endregion

    }
    #endregion
    /// <summary>
    /// Timestamp carried both as a 64-bit count and as a 19-character text form derived from that
    /// count.
    /// </summary>
    internal struct UTCTimeStampParameter
    {
        #region members
        internal UInt64 microSeconds;
        /// <summary>
        /// This is null in a default-constructed instance; GetByteArray fills it in on first use.
        /// </summary>
        internal String dateTimeString; //utcTimeStamp converted as a string

        #endregion

        #region constructors
        /// <summary>
        /// new DateTime(long) treats the count as ticks and throws ArgumentOutOfRangeException
        /// above DateTime.MaxValue.Ticks, so an oversized count fails here. The format string
        /// yields 19 characters, the size of the text field.
        /// </summary>
        internal UTCTimeStampParameter(UInt64 microSecs)
        {
            microSeconds = microSecs;
            DateTime tmpTime = new DateTime((long)microSeconds);
            dateTimeString = tmpTime.ToString("MM/dd/yyyy HH:mm:ss");
        }
        #endregion

        #region Byte Array Methods
        /// <summary>
        /// Fills in the text if it is missing, then writes the header, the eight-byte count and the
        /// ASCII text passed through LLRPMessage.GetByteArray with size 19. The header's length
        /// field is 12. The returned array holds header, count and text, the 31-byte block that
        /// TagReportDataParameter.SetByteArray copies.
        /// </summary>
        internal byte[] GetByteArray()
        {
            try
            {
                // An instance made with new UTCTimeStampParameter() has count 0 and no text, so
                // the text is built from tick 0, which is midnight on 1 January of year 1.
                if (dateTimeString == null)
                {
                    DateTime tmpTime = new DateTime((long)microSeconds);
                    dateTimeString = tmpTime.ToString("MM/dd/yyyy HH:mm:ss");
                }

                byte[] bytearray = new byte[31];
                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                                            LLRPParamType.UTCTimeStampParameter, (UInt16)(12));
                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, BitConverter.GetBytes((UInt64)microSeconds));


                byte[] dateTimeArray = new byte[19];
                BitArray bitTemp = new BitArray(System.Text.Encoding.ASCII.GetBytes(dateTimeString));
                dateTimeArray = LLRPMessage.GetByteArray(bitTemp, 19);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, dateTimeArray);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in UTCTimeStampParameter GetByteArray: ", ex);

            }
        }

        /// <summary>
        /// Takes the count from offsets 4–11 and the text from offsets 12–30, so the input must be
        /// at least 31 bytes; the header's length is not consulted. Both pieces go through the same
        /// BitArray and LLRPMessage.GetByteArray step that GetByteArray uses. The text is decoded
        /// as ASCII but never parsed, so the count and text are not checked against each other.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                if (paramByteArray == null || (paramByteArray.Length == 0))
                {
                    throw new LLRPException("ParamByteArray null in UTCTimeStampParameter.SetByteArray");
                }
                byte[] uSecsArray = new byte[8];
                Array.Copy(paramByteArray, 4, uSecsArray, 0, 8);
                BitArray ba = new BitArray(uSecsArray);
                uSecsArray = LLRPMessage.GetByteArray(ba, 8);
                microSeconds = BitConverter.ToUInt64(uSecsArray, 0);

                byte[] dateTimeArray = new byte[19];
                Array.Copy(paramByteArray, 12, dateTimeArray, 0, 19);
                BitArray bta = new BitArray(dateTimeArray);
                dateTimeArray = LLRPMessage.GetByteArray(bta, 19);
                dateTimeString = System.Text.Encoding.ASCII.GetString(dateTimeArray, 0, dateTimeArray.Length);
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in UTCTimeStampParameter SetByteArray: ", ex);
            }
        }
        #endregion
    }
    #endregion

    #region EPCData structure
    /// <summary>
    /// Tag identity parameter: a one-byte tag type followed by a serial number of any length, so
    /// its size varies from tag to tag.
    /// </summary>
    internal class EPCDataParameter : LLRPParameters
    {
        #region members
        internal byte[] epcTagSN;  //EPC Serial Number
        internal EPCTagType epcTagType; //EPC Tag Type
        #endregion
        #region constructors
        /// <summary>
        /// The default is a one-byte serial and CLASS1_GEN2, so GetByteArray works before any data
        /// has been parsed in.
        /// </summary>
        internal EPCDataParameter()
        {
            epcTagSN = new byte[1];
            epcTagType = EPCTagType.CLASS1_GEN2;
        }

        /// <summary>
        /// Stores the caller's array reference, not a copy, so later edits to that array show up in
        /// the serialized bytes.
        /// </summary>
        internal EPCDataParameter(byte[] epcTagSN, EPCTagType tagType)
        {
            this.epcTagSN = epcTagSN;
            this.epcTagType = tagType;
        }

        #endregion

        #region Byte Array Methods
        /// <summary>
        /// The length is header size + 1 type byte + serial length. A 12-byte EPC with a four-byte
        /// header gives 4 + 1 + 12 = 17. The UInt16 cast wraps without error for serials too long
        /// to fit.
        /// </summary>
        internal byte[] GetByteArray()
        {
            try
            {
                UInt16 totalLength;
                totalLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                totalLength = (UInt16)(totalLength + this.epcTagSN.Length + 1);
                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.EPCDataParameter, totalLength);
                byte[] bytearray = new byte[(int)totalLength];
                // The enum value is truncated to a single byte.
                byte tagTypeByteArray = ((byte)this.epcTagType);
                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, new byte[1] { tagTypeByteArray });
                byte[] tagSNByteArray = this.epcTagSN;
                bytearray = LLRPMessage.MergeByteArrays(bytearray, tagSNByteArray);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in EPCDataParameter GetByteArray: ", ex);
            }
        }

        /// <summary>
        /// Parses the header for the full length, takes the tag type from byte 4, and takes the
        /// serial from the bytes after it: length − header − 1 of them. With length 17 and a
        /// four-byte header, that is 12 serial bytes at offsets 5–16. Bytes past the header's
        /// length are ignored, and failures are wrapped in MsgFormatterException.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                LLRPParamType paramtype = base.llrpParamType;
                UInt16 length = default(UInt16);
                byte[] headerArray = new byte[4];
                Array.Copy(paramByteArray, 0, headerArray, 0, 4);
                // The parsed parameter type is not compared with the EPC data type; only the
                // length is used.
                ParseParamHeaderByteArray(headerArray, out paramtype, out length);

                epcTagType = (EPCTagType)paramByteArray[4];
                // If the header length is smaller than the header plus the type byte, this size is
                // negative and the allocation throws, which the catch wraps.
                epcTagSN = new byte[length - MIN_PARAMBYTES_LENGTH - 1];
                Array.Copy(paramByteArray, MIN_PARAMBYTES_LENGTH + 1, epcTagSN, 0, epcTagSN.Length);
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in EPCDataParameter SetByteArray: ", ex);
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Records which ROSpec, inventory spec and antenna produced a tag: three four-byte IDs, a
    /// two-byte antenna ID and two reserved bytes, 16 payload bytes in all.
    /// </summary>
    internal class ROSpecPropertiesParameter : LLRPParameters
    {
        #region members
        internal UInt32 roSpecID;
        /// <summary>
        /// This field and the next are private, and in this code only SetByteArray assigns them.
        /// </summary>
        UInt32 specIndex_Reserved;
        UInt32 inventoryParameterSpecID;
        internal UInt16 antennaID;

        #endregion

        #region ByteArray Methods
        /// <summary>
        /// Adds each field's BitConverter length to tmpLength, giving the header size + 16. With a
        /// four-byte header that is the 20 bytes TagReportDataParameter.SetByteArray copies.
        /// </summary>
        internal byte[] GetByteArray()
        {
            UInt16 tmpLength = (UInt16)LLRPParameters.MIN_PARAMBYTES_LENGTH;
            byte[] roSpecIDArray = BitConverter.GetBytes(roSpecID);
            tmpLength += (UInt16)(roSpecIDArray.Length);
            byte[] specIndexArray = BitConverter.GetBytes(specIndex_Reserved);
            tmpLength += (UInt16)(specIndexArray.Length);
            byte[] inventoryParameterSpecIDArray = BitConverter.GetBytes(inventoryParameterSpecID);
            tmpLength += (UInt16)(inventoryParameterSpecIDArray.Length);
            byte[] antennaIDArray = BitConverter.GetBytes(antennaID);
            tmpLength += (UInt16)(antennaIDArray.Length);
            byte[] reserved = new byte[2];
            reserved = BitConverter.GetBytes((UInt16)0);
            tmpLength += (UInt16)(reserved.Length);


            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                LLRPParamType.ROSpecPropertiesParameter, tmpLength);
            byte[] bytearray = new byte[(int)tmpLength];

            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, roSpecIDArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, specIndexArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, inventoryParameterSpecIDArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, antennaIDArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, reserved);


            return bytearray;
        }

        /// <summary>
        /// Walks an index from the end of the header through the three IDs and the antenna ID; the
        /// trailing reserved pair is not read. Without a try/catch, short input raises Array.Copy's
        /// ArgumentException directly.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            int index = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            byte[] roSpecIDArray = new byte[4];
            Array.Copy(paramByteArray, index, roSpecIDArray, 0, 4);
            roSpecID = BitConverter.ToUInt32(roSpecIDArray, 0);
            index += roSpecIDArray.Length;

            byte[] specIndexArray = new byte[4];
            Array.Copy(paramByteArray, index, specIndexArray, 0, 4);
            specIndex_Reserved = BitConverter.ToUInt32(specIndexArray, 0);
            index += specIndexArray.Length;

            byte[] inventoryParameterSpecIDArray = new byte[4];
            Array.Copy(paramByteArray, index, inventoryParameterSpecIDArray, 0, 4);
            inventoryParameterSpecID = BitConverter.ToUInt32(inventoryParameterSpecIDArray, 0);
            index += inventoryParameterSpecIDArray.Length;

            byte[] antennaIDArray = new byte[2];
            Array.Copy(paramByteArray, index, antennaIDArray, 0, 2);
            antennaID = BitConverter.ToUInt16(antennaIDArray, 0);
        }
        #endregion
    }

    #region ROReportData structure
    /// <summary>
    /// Report container: a header followed by any number of back-to-back sub-parameters, of which
    /// only tag reports are kept.
    /// </summary>
    internal class ROReportDataParameter : LLRPParameters
    {
        #region members
        /// <summary>
        /// Null until assigned. GetByteArray needs it non-null, and SetByteArray creates or extends
        /// it.
        /// </summary>
        internal TagReportDataParameter[] tagReportDataParamArray;
        #endregion

        #region constructors
        internal ROReportDataParameter()
        {
        }
        internal ROReportDataParameter(TagReportDataParameter[] tagReportDataParam)
        {
            tagReportDataParamArray = tagReportDataParam;
        }
        #endregion

        #region ByteArray Methods
        /// <summary>
        /// Concatenates each tag report's bytes in array order behind one header whose length is
        /// the header size plus their sum. An empty array yields only a header. A null array or
        /// element throws, which is rethrown as MsgFormatterException, and the UInt16 total wraps
        /// above 65535 bytes.
        /// </summary>
        internal byte[] GetByteArray()
        {
            try
            {
                UInt16 totalLength;
                totalLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                // The ArrayList holds boxed bytes; ToArray(typeof(byte)) unboxes them into one
                // contiguous array.
                ArrayList mainTagList = new ArrayList();
                foreach (TagReportDataParameter tRPData in tagReportDataParamArray)
                {
                    mainTagList.AddRange(tRPData.GetByteArray());
                }
                byte[] tagReportArray = (byte[])mainTagList.ToArray(typeof(byte));
                totalLength = (UInt16)(totalLength + tagReportArray.Length);
                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.ROReportDataParameter, totalLength);
                byte[] bytearray = new byte[(int)totalLength];
                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, tagReportArray);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in ROReportDataParameter GetByteArray: ", ex);

            }
        }

        /// <summary>
        /// Skips the first four bytes as the outer header and scans the rest as back-to-back
        /// sub-parameters, each sized by its own header. The outer header's length field is not
        /// used; the whole input array is scanned. Every error, including the length check below,
        /// surfaces as MsgParserException.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                int stPosition = 4;
                int totalLength = (paramByteArray.Length) - MIN_PARAMBYTES_LENGTH;
                byte[] paramByteArrayData = new byte[totalLength];
                byte[] headerArray = new byte[4];

                LLRPParamType paramtype = llrpParamType;
                UInt16 length = 0;
                int currLen = 0;
                int tagCount = 0; //Counter to store number of Tags

                Array.Copy(paramByteArray, stPosition, paramByteArrayData, 0, totalLength);
                stPosition = 0;
                // The loop ends only when the consumed bytes exactly equal the body length. The
                // check below makes each step advance by at least MIN_PARAMBYTES_LENGTH without
                // overshooting, and fewer than four leftover bytes make the header copy throw.
                while (currLen != totalLength)
                {
                    Array.Copy(paramByteArrayData, stPosition, headerArray, 0, 4);
                    ParseParamHeaderByteArray(headerArray, out paramtype, out length);
                    // Rejects a length shorter than a header, which would stall the scan, or
                    // longer than what remains, which would read past the body. For example, with
                    // a 40-byte body, 30 bytes consumed and a sub-length of 12, the parameter is
                    // rejected.
                    if ((length < MIN_PARAMBYTES_LENGTH) || (length > totalLength - currLen))
                    {
                        throw new LLRPException("Invalid parameter length in ROReportDataParameter.SetByteArray");
                    }

                    switch (paramtype)
                    {
                        case LLRPParamType.TagReportDataParameter:
                        {
                            // Each tag report is copied out whole, its header included, and parsed
                            // by a fresh TagReportDataParameter.
                            byte[] tagParamArray = new byte[length];
                            Array.Copy(paramByteArrayData, stPosition, tagParamArray, 0, length);
                            // The array grows by one slot per report, copying the earlier entries
                            // each time, so three reports give sizes 1, 2 and 3.
                            if (tagReportDataParamArray != null)
                            {
                                TagReportDataParameter[] tmpArray = tagReportDataParamArray;
                                tagReportDataParamArray = new TagReportDataParameter[tagCount + 1];
                                tmpArray.CopyTo(tagReportDataParamArray, 0);
                                tagReportDataParamArray[tagCount] = new TagReportDataParameter();
                                tagReportDataParamArray[tagCount].SetByteArray(tagParamArray);
                                tagCount++;

                            }
                            else
                            {
                                tagReportDataParamArray = new TagReportDataParameter[1];
                                tagReportDataParamArray[0] = new TagReportDataParameter();
                                tagReportDataParamArray[0].SetByteArray(tagParamArray);
                                tagCount++;
                            }

                        }
                            break;
                        // Other parameter types are stepped over by their length and not kept.
                        default:
                            break;
                    }

                    stPosition += length;
                    currLen += length;

                }
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ROReportDataParameter SetByteArray: ", ex);

            }

        }
        #endregion
    }
    #endregion
    #region TagReportData structure
    /// <summary>
    /// One tag sighting: EPC data, a UTC timestamp and ROSpec properties, always serialized in that
    /// order with none of them optional.
    /// </summary>
    internal class TagReportDataParameter : LLRPParameters
    {
        #region members

       

        /// <summary>
        /// Null after the parameterless constructor. GetByteArray needs it set, and SetByteArray
        /// creates it if it is missing.
        /// </summary>
        internal EPCDataParameter epcDataParameter; //Mandatory
        /// <summary>
        /// Default struct value with count 0 and no text; GetByteArray builds the text when it
        /// runs.
        /// </summary>
        internal UTCTimeStampParameter utcTimeStampParam = new UTCTimeStampParameter();//UTC Timestamp
        internal ROSpecPropertiesParameter roSpecProperties = new ROSpecPropertiesParameter();

        #endregion
        #region constructors
        internal TagReportDataParameter()
        {
        }
        internal TagReportDataParameter(byte[] tagSN, EPCTagType tagType)
        {
            epcDataParameter = new EPCDataParameter(tagSN, tagType);
        }
        internal TagReportDataParameter(byte[] tagSN, byte[] tagData)
        {

        }

        #endregion

        #region Byte Array Methods
        /// <summary>
        /// The total is the header size plus each child's full byte length. With a 12-byte EPC and
        /// four-byte headers that is 4 + 17 + 31 + 20 = 72. A null epcDataParameter throws, which
        /// is rethrown as MsgFormatterException.
        /// </summary>
        internal byte[] GetByteArray()
        {
            try
            {
                UInt16 totalLength;
                totalLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                byte[] epcTagArr = epcDataParameter.GetByteArray();
                totalLength = (UInt16)(totalLength + epcTagArr.Length);

                byte[] utcTimeStampArr = utcTimeStampParam.GetByteArray();
                totalLength = (UInt16)(totalLength + utcTimeStampArr.Length);

                byte[] roSpecPropArr = roSpecProperties.GetByteArray();
                totalLength = (UInt16)(totalLength + roSpecPropArr.Length);



                byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.TagReportDataParameter, totalLength);
                byte[] bytearray = new byte[(int)totalLength];

                bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, epcTagArr);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, utcTimeStampArr);
                bytearray = LLRPMessage.MergeByteArrays(bytearray, roSpecPropArr);

                return bytearray;
            }
            catch (Exception ex)
            {
                throw new MsgFormatterException("Error in TagReportDataParameter GetByteArray: ", ex);
            }
        }

        /// <summary>
        /// Reads the EPC child's header at offset 4 to learn its length, then slices the EPC data,
        /// a fixed 31-byte timestamp and a fixed 20-byte ROSpec block in that order. The outer
        /// header and the child types are not checked, so the input must follow exactly the order
        /// GetByteArray writes. In the 72-byte example the slices are bytes 4–20, 21–51 and 52–71.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            UInt16 tempLength = 0;
            int currentLength = 0;
            LLRPParamType parameterType = LLRPParamType.CustomParameter;
            try
            {
                if ((paramByteArray == null) || (paramByteArray.Length == 0))
                {
                    throw new LLRPException("ParamByteArray null in TagReportDataParameter.SetByteArray");
                }
                byte[] paramTypeArray = new byte[4];
                // These four bytes are the EPC child's header, not this parameter's own header.
                Array.Copy(paramByteArray, 4, paramTypeArray, 0, 4);
                ParseParamHeaderByteArray(paramTypeArray, out parameterType, out tempLength);

                currentLength = tempLength;

                byte[] roSpecPropArray = new byte[20];
                byte[] epcDataArray = new byte[currentLength];
                byte[] utcTimeStampArray = new byte[31];

                Array.Copy(paramByteArray, 4, epcDataArray, 0, currentLength);
                Array.Copy(paramByteArray, 4 + currentLength, utcTimeStampArray, 0, 31);
                Array.Copy(paramByteArray, 4 + currentLength + utcTimeStampArray.Length, roSpecPropArray, 0, 20);
                // An existing EPCDataParameter is reused and overwritten rather than replaced.
                if (epcDataParameter == null) { epcDataParameter = new EPCDataParameter(); }
                epcDataParameter.SetByteArray(epcDataArray);
                // utcTimeStampParam is a struct field, so this call updates it in place.
                utcTimeStampParam.SetByteArray(utcTimeStampArray);
                roSpecProperties.SetByteArray(roSpecPropArray);
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in TagReportDataParameter SetByteArray: ", ex);
            }
        }
        #endregion
    }
    #endregion
    #region Rf Survey report structure
    internal class RfSurveyReportDataParameter : LLRPParameters
    {
        #region ByteArray Methods
        internal byte[] GetByteArray()
        {
            UInt16 totalLength = MIN_PARAMBYTES_LENGTH;
            return null;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
        }
        #endregion

    }
    #endregion
    #region ROReportSpecParameters structure

    /// <summary>
    /// Report settings: a trigger, a tag count and a nested content selector.
    /// </summary>
    internal class ROReportSpecParameters : LLRPParameters
    {
        #region members
        internal ROReportTrigger reportTriggerType;
        internal UInt16 noOfTags;
        internal ROReportContentSelectorParameter reportContents
                = new ROReportContentSelectorParameter();
        #endregion
        #region ByteArray Methods

        /// <summary>
        /// The layout is header, a two-byte trigger slot, the two-byte tag count at offset 6 and
        /// then the selector's bytes, so the length is the header size + 4 + the selector's length.
        /// </summary>
        internal byte[] GetByteArray()
        {
            int totalLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            byte[] reportTriggerTypeArray = new byte[2];
            UInt16 temp = (UInt16)(this.reportTriggerType);
            // Only the low byte goes into slot 0 and slot 1 stays zero, so trigger values above
            // 255 lose their upper bits.
            reportTriggerTypeArray[0] = (byte)temp;
            totalLength += reportTriggerTypeArray.Length;

            byte[] noOfTagsArray = new byte[2];
            noOfTagsArray = BitConverter.GetBytes(noOfTags);
            totalLength += noOfTagsArray.Length;

            byte[] reportContentsArray = reportContents.GetByteArray();
            totalLength += reportContentsArray.Length;

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                LLRPParamType.ROReportSpecParameters, (UInt16)totalLength);
            byte[] bytearray = new byte[totalLength];
            paramHeaderArray.CopyTo(bytearray, 0);
            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, reportTriggerTypeArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, noOfTagsArray);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, reportContentsArray);
            return bytearray;
        }

        /// <summary>
        /// Reads the trigger from the single byte at offset 4, the tag count at 6 and the selector
        /// as a fixed 16-byte block at 8. That block matches a selector with four-byte headers: 4 +
        /// 4 flag bytes + the 8-byte memory selector. Without a try/catch, short input throws
        /// ArgumentException directly.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] reportTriggerTypeArray = new byte[1];
            byte[] noOfTagsArray = new byte[2];
            byte[] reportContentStsArray = new byte[16];

            Array.Copy(paramByteArray, 4, reportTriggerTypeArray, 0, 1);
            Array.Copy(paramByteArray, 6, noOfTagsArray, 0, 2);
            Array.Copy(paramByteArray, 8, reportContentStsArray, 0, 16);

            // The byte is cast to the enum without a range check, so unknown trigger values pass
            // through unchanged.
            reportTriggerType = (ROReportTrigger)reportTriggerTypeArray[0];
            noOfTags = BitConverter.ToUInt16(noOfTagsArray, 0);//This holds the maximum number of tags
            reportContents.SetByteArray(reportContentStsArray);
        }
        #endregion

    }

    #endregion
    #region ROSpecReportContentSelector Structure

    /// <summary>
    /// Selects which report fields are wanted: seven flags, all on by default, plus an EPC memory
    /// selector that defaults to PC and CRC on.
    /// </summary>
    internal class ROReportContentSelectorParameter : LLRPParameters
    {
        #region members
        internal bool enableROSpecProperties = true;
        internal bool enableRFProperties = true;
        internal bool enableObservationdetails = true;
        internal bool enableAccumulationProperties = true;
        internal bool enableAirProtocolProperties = true;
        internal bool enableROCompletionDetails = true;
        internal bool enableSingulationDetails = true;

        internal C1G2EPCMemorySelector SpecificEPCMemorySelector = new C1G2EPCMemorySelector(true, true);
        #endregion
        #region Byte Array Methods
        /// <summary>
        /// Packs the flags into the low seven bits of one byte, from enableROSpecProperties in bit
        /// 0 to enableSingulationDetails in bit 6, because BitArray.CopyTo fills each byte from its
        /// least significant bit. All flags on gives 0x7F, and only the ROSpec and RF flags gives
        /// 0x03. The byte is padded to four with zeros, and the memory selector's bytes follow.
        /// </summary>
        internal byte[] GetByteArray()
        {
            int totalLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            byte[] reportContentsArray = new byte[1];
            BitArray reportContentsStatusArray = new BitArray(new bool[7] 
                                    {this.enableROSpecProperties, 
                                        this.enableRFProperties,
                                        this.enableObservationdetails,
                                        this.enableAccumulationProperties,
                                        this.enableAirProtocolProperties,
                                        this.enableROCompletionDetails,
                                        this.enableSingulationDetails
                                    });

            reportContentsStatusArray.CopyTo(reportContentsArray, 0);
            byte reportContentsByte = reportContentsArray[0];

            byte[] reportContentsFull = new byte[4];
            reportContentsFull[0] = reportContentsByte;
            totalLength += 4;

            byte[] specificMemorySelector = SpecificEPCMemorySelector.GetByteArray();

            totalLength += specificMemorySelector.Length;

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                LLRPParamType.ROReportContentSpecParameter, (UInt16)(totalLength));
            byte[] bytearray = new byte[totalLength];

            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, reportContentsFull);
            bytearray = LLRPMessage.MergeByteArrays(bytearray, specificMemorySelector);

            return bytearray;
        }

        /// <summary>
        /// Reads bits 0–6 of the byte at offset 4 back in the same order, and reads the memory
        /// selector from offsets 8–15. Bit 7 and offsets 5–7 are ignored.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] reportContentsStatusArray = new byte[1];
            Array.Copy(paramByteArray, 4, reportContentsStatusArray, 0, 1);

            BitArray ba = new BitArray(reportContentsStatusArray);
            enableROSpecProperties = (bool)ba[0];
            enableRFProperties = (bool)ba[1];
            enableObservationdetails = (bool)ba[2];
            enableAccumulationProperties = (bool)ba[3];
            enableAirProtocolProperties = (bool)ba[4];
            enableROCompletionDetails = (bool)ba[5];
            enableSingulationDetails = (bool)ba[6];
            byte[] selectorArray = new byte[8];
            Array.Copy(paramByteArray, 8, selectorArray, 0, 8);
            // SpecificEPCMemorySelector is a struct field, so the call updates this instance's
            // copy in place.
            SpecificEPCMemorySelector.SetByteArray(selectorArray);
        }
        #endregion
    }
    #endregion

    #region Inventory Command Structures
    /// <summary>
    /// Inventory command whose byte form carries only the state-aware flag.
    /// </summary>
    internal class InventoryCommandParameter : LLRPParameters
    {
        #region members
        //LLRP 1.9.4 1 bit Extension....
        //reserved 7 bits
        internal bool tagInventoryStateAware;
        internal C1G2Filter c1g2Filter = new C1G2Filter();
        internal C1G2RFControl c1G2RFParam = new C1G2RFControl(00);
        internal C1G2SingulationControl c1g2SingulationCtrl = new C1G2SingulationControl();
        #endregion

        #region ByteArray Methods
        /// <summary>
        /// Writes a header whose length field is 8, followed by one byte with
        /// tagInventoryStateAware in bit 7 and the other seven bits zero.
        /// </summary>
        internal new byte[] GetByteArray()
        {
            byte[] bytearray = new byte[8];

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                LLRPParamType.C1G2InventoryCommand, 8);
            BitArray tagInvStateArray = new BitArray(8);
            // Index 7 becomes the most significant bit (0x80) of the byte after CopyTo.
            tagInvStateArray.Set(7, tagInventoryStateAware);
            byte[] tagInvStateUInt16Array = new byte[1];
            tagInvStateArray.CopyTo(tagInvStateUInt16Array, 0);
            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, tagInvStateUInt16Array);

            return bytearray;
        }

        /// <summary>
        /// Reads bit 7 of byte 4, the same position GetByteArray writes, and ignores the other
        /// bits.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] tagInvStateByte = new byte[1];
            Array.Copy(paramByteArray, 4, tagInvStateByte, 0, 1);
            BitArray ba = new BitArray(tagInvStateByte);
            this.tagInventoryStateAware = ba[7];
        }
 #endregion
    }
    /// <summary>
    /// Two flags requesting the tag's PC and CRC. The constructor takes PC first, but the packed
    /// byte puts CRC first.
    /// </summary>
    internal struct C1G2EPCMemorySelector
    {
        internal bool enablePC;
        internal bool enableCRC;

        internal C1G2EPCMemorySelector(bool PC, bool CRC)
        {
            enableCRC = CRC;
            enablePC = PC;
        }
        #region ByteArray Methods
        /// <summary>
        /// CRC goes into bit 0 and PC into bit 1, so both on gives 0x03 and PC alone gives 0x02.
        /// The byte is padded to four and follows a header whose length field is 8, making eight
        /// bytes with a four-byte header.
        /// </summary>
        internal byte[] GetByteArray()
        {
            byte[] bytearray = new byte[8];

            byte[] epcPCCRCArray = new byte[1];
            BitArray epcPCCRCBArray = new BitArray(new bool[2] { enableCRC, enablePC });
            epcPCCRCBArray.CopyTo(epcPCCRCArray, 0);
            byte epcPCCRCByte = epcPCCRCArray[0];

            byte[] epcPCCRCFull = new byte[4];
            epcPCCRCFull[0] = epcPCCRCByte;

            byte[] paramHeaderArray = LLRPParameters.CreateParamHeaderByteArray(
                LLRPParamType.C1G2EPCMemorySelector, 8);
            bytearray = LLRPMessage.MergeByteArrays(paramHeaderArray, epcPCCRCFull);

            return bytearray;
        }

        /// <summary>
        /// Copies four bytes from offset 4 but uses only the first: bit 0 becomes CRC and bit 1
        /// becomes PC, matching GetByteArray.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] dataByte = new byte[4];
            Array.Copy(paramByteArray, 4, dataByte, 0, 4);

            byte[] dataBitFlags = new byte[1];
            dataBitFlags[0] = dataByte[0];

            BitArray ba = new BitArray(dataBitFlags);
            this.enableCRC = ba[0];
            this.enablePC = ba[1];
        }
 #endregion
    }

    /// <summary>
    /// Holds a default mask over the EPC bank at pointer 0 with length 1 and eight cleared bits, a
    /// state-aware filter (0, 1) and a state-unaware filter (0).
    /// </summary>
    internal class C1G2Filter : LLRPParameters
    {
        // Indicates if its a singular tag inventory has to be done
        private C1G2TagInventoryMask targetTagMask = new C1G2TagInventoryMask(C1G2TagMemoryBank.EPC, 0, 1, new BitArray(8, false));
        // used to select a tag based on flags in stateAware mode
        private C1G2TagInventoryStateAwareFilterAction stateAwareFilter = new C1G2TagInventoryStateAwareFilterAction(0, 1);
        // used to select a tag based on flags in stateUnaware mode
        private C1G2TagInventoryStateUnawareFilterAction stateUnAwareFilter = new C1G2TagInventoryStateUnawareFilterAction(0);

        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] cmdByteArray)
        {
        }
        #endregion

    }
    /// <summary>
    /// Target and action are kept as plain Int32 values without a range check; C1G2Filter's default
    /// passes target 0 and action 1.
    /// </summary>
    internal struct C1G2TagInventoryStateAwareFilterAction
    {
        // to select the inventoried flag for the selected session for a tag
        internal Int32 target;
        // to specify the inventoried flag to match and the inventoried flag to use in the inventory round
        internal Int32 action;

        internal C1G2TagInventoryStateAwareFilterAction(Int32 stateAwareFilterTarget, Int32 stateAwareFilterAction)
        {
            this.target = stateAwareFilterTarget;
            this.action = stateAwareFilterAction;
        }

        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] cmdByteArray)
        {
        }
        #endregion
    }
    /// <summary>
    /// A single action value; C1G2Filter's default passes 0.
    /// </summary>
    internal struct C1G2TagInventoryStateUnawareFilterAction
    {
        // to specify the action to be performed during session invenroty
        internal Int32 action;

        internal C1G2TagInventoryStateUnawareFilterAction(Int32 stateUnawareFilterAction)
        {
            action = stateUnawareFilterAction;
        }
        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] cmdByteArray)
        {
        }
        #endregion
    }

    internal struct C1G2TagInventoryMask
    {
        // valid values EPC = 01b,TID = 10b, TOD = 11b
        C1G2TagMemoryBank memBank;
        UInt16 pointer;
        UInt16 length;
        BitArray tagMask;

        /// <summary>
        /// The mask is copied into a new BitArray, so later changes to the caller's array do not
        /// affect this instance.
        /// </summary>
        internal C1G2TagInventoryMask(C1G2TagMemoryBank TagmemBank, UInt16 dataPointer, UInt16 dataLength, BitArray tagMask)
        {
            memBank = TagmemBank;
            pointer = dataPointer;
            length = dataLength;
            this.tagMask = new BitArray(tagMask);
        }
        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
        }
        #endregion
    }


    /// <summary>
    /// Holds one state-aware singulation action created with both values 0.
    /// </summary>
    internal class C1G2SingulationControl : LLRPParameters
    {
        private C1G2TagInventoryStateAwareSingulationAction tagInvStateAwareSingulationAction = new C1G2TagInventoryStateAwareSingulationAction(0, 0);
        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
        }
        #endregion

    }
    internal struct C1G2TagInventoryStateAwareSingulationAction
    {
        // Specifies inventoried flag the tag participates in tagInvestigation
        private Int32 i_State;
        // to specify sl flag the tags are expected to match durin gtag investigation
        private Int32 s_Sl;

        /// <summary>
        /// Stores both values as given, with no range check.
        /// </summary>
        internal C1G2TagInventoryStateAwareSingulationAction(Int32 iState, Int32 sSL)
        {
            i_State = iState;
            s_Sl = sSL;
        }
        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
        }
        #endregion
    }

    internal struct C1G2RFControl
    {
        // Specifies the Rf and BDR value
        private UInt32 modeIndex;
        /// <summary>
        /// InventoryCommandParameter creates this with mode index 0.
        /// </summary>
        internal C1G2RFControl(UInt32 rfModeInd)
        {
            modeIndex = rfModeInd;
        }
        #region Byte Array Methods
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] cmdByteArray)
        {
        }
        #endregion
    }
    #endregion

    internal struct LLRPErrorParameter
    {
        private ErrorCode errorNo;
        /// <summary>
        /// The int is cast to ErrorCode without validation, and C# enum casts accept values that
        /// match no named member.
        /// </summary>
        public LLRPErrorParameter(int error)
        {
            errorNo = (ErrorCode)error;
        }
    }
}
