/*
 * Builds LLRP request messages as byte arrays ready to send to a reader. Each formatter collects
 * the body as fixed-size fields and computes the total length as LLRPMessage.MIN_MSGBYTES_LENGTH
 * plus the body size. It then asks LLRPMessage for a header carrying that length, a message type
 * and a message ID, and appends the body with MergeByteArrays. The spec enable/start/delete and
 * report formatters take the message ID from the caller; the rest draw one from
 * LLRPMessage.GetMessageID. Vendor-specific commands are CUSTOM_MESSAGE bodies that start with a
 * 4-byte vendor ID and a 2-byte subtype. Most formatters rethrow any failure as
 * MsgFormatterException; the close-connection, read-mode-status and reader-time ones let
 * exceptions pass through unchanged.
 */
using System;
using System.Collections;

namespace TelbeLix
{
    /// <summary>
    /// Holds no fields. Every method is static and returns the complete message, header first, so
    /// the caller can send the result as one unit.
    /// </summary>
    internal class LLRPCmdFormatter
    {
        /// <summary>
        /// Enable and start differ only in the message type handed to FormatSpecCommands. The
        /// caller supplies the message ID instead of drawing one from GetMessageID.
        /// </summary>
        internal static byte[] FormatEnableROSpec(uint ROSpecID, uint messageID)
        {
            byte[] txBuff = FormatSpecCommands(LLRPMessageType.ENABLE_ROSPEC,
               ROSpecID, messageID);

            return txBuff;
        }

        internal static byte[] FormatStartROSpec(uint ROSpecID, uint messageID)
        {
            byte[] txBuff = FormatSpecCommands(LLRPMessageType.START_ROSPEC,
               ROSpecID, messageID);

            return txBuff;
        }

        /// <summary>
        /// Shared by the ROSpec and AccessSpec enable/start/delete formatters. The layout is the
        /// header followed by a 4-byte spec ID.
        /// </summary>
        internal static byte[] FormatSpecCommands(LLRPMessageType messageType,
            uint specID, uint messageID)
        {
            try
            {
                // The +4 must equal the 4 bytes produced for the spec ID below. If the body size
                // changes without this value, the header announces the wrong length.
                ushort totalMsgSize = (ushort)(LLRPMessage.MIN_MSGBYTES_LENGTH + 4);

                byte[] array1 = LLRPMessage.CreateMsgHeaderByteArray(messageType, totalMsgSize, messageID);

                // BitConverter gives the ID's bytes in machine byte order. They then pass through
                // a 32-bit BitArray and back to 4 bytes through LLRPMessage helpers, which decide
                // the order the bytes take on the wire.
                System.Collections.BitArray paramBitArray =
                    LLRPMessage.GetParamBitArray(32,
                                                 BitConverter.GetBytes(specID));
                byte[] array2 = LLRPMessage.GetByteArray(paramBitArray, 4);

                // Header first, then the spec ID, so the result is exactly MIN_MSGBYTES_LENGTH + 4
                // bytes long when the helpers return the sizes requested.
                byte[] array3 = LLRPMessage.MergeByteArrays(array1, array2);
                return array3;
            }
            catch (Exception e)
            {
                // Any failure, including one inside the LLRPMessage helpers, reaches the caller as
                // MsgFormatterException with the original exception kept as the inner one.
                throw new MsgFormatterException("Error in FormatSpecCommands", e);
            }
        }

        /// <summary>
        /// The body is 8 bytes: one report-mode byte, three zero bytes, then the 4-byte ROSpec ID.
        /// That is where the + 8 in msgLength comes from.
        /// </summary>
        internal static byte[] FormatGetReport(GetReportParameters reportParameters,
                                                uint messageID)
        {
            try
            {
                // Message Length
                ushort msgLength = (ushort)(LLRPMessage.MIN_MSGBYTES_LENGTH + 8);

                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.GET_REPORT, msgLength, messageID);

                // Get Report Mode
                byte reportMode = (byte)reportParameters.reportType;
                // Casting reportType to byte keeps only its low 8 bits. It goes through an 8-bit
                // BitArray and comes back as a single byte.
                BitArray reportModeArr = LLRPMessage.GetParamBitArray(8,
                                    new byte[1] { reportMode });
                // Byte Array
                byte[] reportModeByteArr = LLRPMessage.GetByteArray(reportModeArr, 1);

                // Add it to the header
                byte[] fullByteArr = LLRPMessage.MergeByteArrays(msgHeader, reportModeByteArr);

                // These three zero bytes place the ROSpec ID at offset 4 of the body, after the
                // mode byte. Dropping them would shift the ID and leave the header length 3 bytes
                // too large.
                byte[] paddingArr = { (byte)0x0, (byte)0x0, (byte)0x0 };

                // Append Reserved & Padding
                fullByteArr = LLRPMessage.MergeByteArrays(fullByteArr, paddingArr);

                // Same 32-bit conversion as the spec ID in FormatSpecCommands, so the same
                // byte-order rules apply.
                BitArray rOSpecIDArr = LLRPMessage.GetParamBitArray(32,
                                    BitConverter.GetBytes(reportParameters.rOSpecID));
                byte[] rOSpecIDByteArr = LLRPMessage.GetByteArray(rOSpecIDArr, 4);

                // Add it to the above array
                fullByteArr = LLRPMessage.MergeByteArrays(fullByteArr, rOSpecIDByteArr);

                return fullByteArr;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatGetReport : ", e);
            }
        }

        /// <summary>
        /// Unlike the spec commands, this formatter draws its own message ID. Its length comes from
        /// the serialized ROSpec rather than a fixed size.
        /// </summary>
        internal static byte[] FormatAddROSpec(ROSpecParameters parameters)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                // GetByteArray supplies the whole serialized ROSpec body. A null parameters object
                // throws here, and the catch wraps that in MsgFormatterException.
                byte[] rospecParams = parameters.GetByteArray();

                // The ushort cast keeps only the low 16 bits. The declared length therefore
                // matches the real size only while body plus header stays at or below 65535 bytes.
                ushort totalParamLength = (ushort)(rospecParams.Length + LLRPMessage.MIN_MSGBYTES_LENGTH);
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.ADD_ROSPEC, totalParamLength, messageID);
                byte[] fullMsg = new byte[msgHeader.Length + rospecParams.Length];

                // Header then ROSpec bytes; no padding or separator sits between them.
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, rospecParams);
                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatAddROSpec", e);
            }
        }

        /// <summary>
        /// The body is 4 bytes: a one-byte requested-data code followed by three reserved zero
        /// bytes.
        /// </summary>
        internal static byte[] FormatGetCapabilities(GetReaderCapReqData requestedData)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                byte[] reqData = new byte[1];

                // Only ALL and GeneralDeviceCapabilities are mapped. Any other value skips both
                // cases and leaves reqData[0] at 0. Convert.ToByte throws OverflowException for a
                // code above 255, which the catch wraps.
                switch (requestedData)
                {
                    case GetReaderCapReqData.ALL:
                        reqData[0] = Convert.ToByte((ushort)LLRPMessage.CapabilityType.ALL);
                        break;
                    case GetReaderCapReqData.GeneralDeviceCapabilities:
                        reqData[0] = Convert.ToByte((ushort)LLRPMessage.CapabilityType.GeneralDeviceCapabilities);
                        break;
                }

                // A new byte array is zero-filled, so these three bytes always go out as zeros.
                byte[] reserved = new byte[3];
                reqData = LLRPMessage.MergeByteArrays(reqData, reserved);

                // With the 4-byte body this is MIN_MSGBYTES_LENGTH + 4, the same total as a spec
                // command.
                ushort totalParamLength = (ushort)(reqData.Length + LLRPMessage.MIN_MSGBYTES_LENGTH);
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(
                                        LLRPMessageType.GET_READER_CAPABILITIES,
                                        totalParamLength,
                                        messageID);

                byte[] fullMsg = new byte[msgHeader.Length + reqData.Length];
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, reqData);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatGetCapabilities", e);
            }
        }

        /// <summary>
        /// Header only, with no body, so the declared length is exactly MIN_MSGBYTES_LENGTH.
        /// </summary>
        internal static byte[] FormatGetROSpecs()
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.GET_ROSPEC_SPECS, totalParamLength, messageID);
                return msgHeader;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatGetROSpecs", e);
            }
        }

        /// <summary>
        /// The body is every antenna-properties parameter in array order, followed by every
        /// antenna-configuration parameter. The header length is the minimum plus the sum of both
        /// groups.
        /// </summary>
        internal static byte[] FormatSetReaderConfig(AntennaPropertiesParam[] antennaProperties,
                    AntennaConfigurationParam[] antennaConfig)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalMsgLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                // Antenna properties..
                if (antennaProperties == null || antennaConfig == null)
                {
                    // This throw happens inside the try. The catch below therefore wraps it, and
                    // the caller sees "Error in FormatSetReaderConfig" with "Parameters null" as
                    // the inner exception.
                    throw new MsgFormatterException("Parameters null");
                }

                // Starts as null and grows by one serialized parameter per pass. With an empty
                // antennaProperties array it stays null, and reading its Length below throws; that
                // error ends up wrapped in MsgFormatterException.
                byte[] antnPropertiesArr = null;

                for (int i = 0; i < antennaProperties.Length; ++i)
                {
                    antnPropertiesArr = LLRPMessage.MergeByteArrays(antnPropertiesArr,
                                        antennaProperties[i].GetByteArray());
                }

                // Each group's length is added before the header is built, because the header must
                // carry the final total.
                totalMsgLength += (ushort)antnPropertiesArr.Length;

                // Antenna Configuration params..
                byte[] antnConfigArr = null;

                // Same accumulation as for antenna properties. An empty antennaConfig array leaves
                // antnConfigArr null and fails the same way at its Length.
                for (int i = 0; i < antennaConfig.Length; ++i)
                {
                    antnConfigArr = LLRPMessage.MergeByteArrays(antnConfigArr,
                                        antennaConfig[i].GetByteArray());
                }

                totalMsgLength += (ushort)antnConfigArr.Length;

                // Built only after both groups are measured. The merge order below (properties,
                // then configuration) must match the order the lengths were summed.
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.SET_READER_CONFIG, totalMsgLength, messageID);
                byte[] finalMsg = new byte[totalMsgLength];

                // Merge the Antenna Properties..
                finalMsg = LLRPMessage.MergeByteArrays(msgHeader, antnPropertiesArr);
                // And Antenna Configuration..
                finalMsg = LLRPMessage.MergeByteArrays(finalMsg, antnConfigArr);

                return finalMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatSetReaderConfig", e);
            }
        }

        /// <summary>
        /// The body is 8 bytes: one requested-data byte, a 2-byte antenna ID, one zero byte, a
        /// 2-byte GPI port number and two reserved zero bytes.
        /// </summary>
        internal static byte[] FormatGetReaderConfig(GetReaderConfigReqData reqData,
                ushort antennaID, ushort gpiPortNum)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] reqDataFld = new byte[1];
                // Casting keeps only the low 8 bits of the enum value.
                reqDataFld[0] = (byte)reqData;

                // On a little-endian machine antennaID 1 becomes the bytes 01 00, because
                // BitConverter follows machine byte order.
                byte[] antennaIDFld = BitConverter.GetBytes(antennaID);
                // A single zero byte sits between the antenna ID and the GPI port number, keeping
                // the port field 4 bytes into the body.
                byte gpiFldFirst = (byte)0x0;

                byte[] arrTobeAppended = null;
                arrTobeAppended = LLRPMessage.MergeByteArrays(reqDataFld,
                                    antennaIDFld);
                arrTobeAppended = LLRPMessage.MergeByteArrays(arrTobeAppended,
                                    new byte[1] { gpiFldFirst });

                byte[] gpiPortArr = BitConverter.GetBytes(gpiPortNum);
                byte[] gpiPortReserved = new byte[2];

                arrTobeAppended = LLRPMessage.MergeByteArrays(arrTobeAppended,
                                    gpiPortArr);
                arrTobeAppended = LLRPMessage.MergeByteArrays(arrTobeAppended,
                                    gpiPortReserved);

                // Adds the 8 appended bytes (1 + 2 + 1 + 2 + 2) to the minimum length.
                totalParamLength += (ushort)arrTobeAppended.Length;
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.GET_READER_CONFIG, totalParamLength, messageID);
                byte[] fullMsg = LLRPMessage.MergeByteArrays(msgHeader,
                                    arrTobeAppended);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatSpecCommands", e);
            }
        }

        /// <summary>
        /// Same pattern as FormatAddROSpec: a self-drawn message ID, and a length taken from the
        /// serialized AccessSpec. A null parameters object fails inside the try and is wrapped.
        /// </summary>
        internal static byte[] FormatAddAccessSpec(AccessSpecParameter parameters)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                byte[] accessSpecParams = parameters.GetByteArray();

                ushort totalParamLength = (ushort)(accessSpecParams.Length + LLRPMessage.MIN_MSGBYTES_LENGTH);
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.ADD_ACCESSSPEC, totalParamLength, messageID);
                byte[] fullMsg = new byte[msgHeader.Length + accessSpecParams.Length];

                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, accessSpecParams);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatAddAccessSpec", e);
            }
        }

        /// <summary>
        /// Reuses the 4-byte spec-ID layout with the ENABLE_ACCESSSPEC type. The message ID comes
        /// from the caller.
        /// </summary>
        internal static byte[] FormatEnableAccessSpec(uint accessSpecID, uint messageID)
        {
            byte[] txBuff = FormatSpecCommands(LLRPMessageType.ENABLE_ACCESSSPEC,
                                accessSpecID, messageID);
            return txBuff;
        }

        /// <summary>
        /// Same layout as enable, with the DELETE_ACCESSSPEC type.
        /// </summary>
        internal static byte[] FormatDeleteAccessSpec(uint accessSpecID, uint messageID)
        {
            byte[] txBuff = FormatSpecCommands(LLRPMessageType.DELETE_ACCESSSPEC,
                                accessSpecID, messageID);
            return txBuff;
        }

        /// <summary>
        /// Passes the caller's interval through unchanged, with the enable flag set to true.
        /// </summary>
        internal static byte[] FormatEnableSensor(
                LLRPMessageSubType msgSubtype, uint vendorID,
                Int32 timeIntervalMS)
        {
            bool isEnabled = true;

            return FormatSetSensor(msgSubtype, isEnabled, vendorID, timeIntervalMS);
        }

        internal static byte[] FormatDisableSensor(
                LLRPMessageSubType msgSubtype, uint vendorID)
        {
            // Disable has '0'
            bool isEnabled = false;
            // Disable sends an interval of -1. BitConverter writes it in two's complement as four
            // 0xFF bytes, so the body keeps the same 11-byte size as an enable.
            Int32 timeIntervalMS = (-1);

            return FormatSetSensor(msgSubtype, isEnabled,
                                   vendorID, timeIntervalMS);
        }

        /// <summary>
        /// The body is 11 bytes: vendor ID 4, subtype 2, enable flag 1 (BitConverter writes a bool
        /// as a single byte, 1 or 0), and interval 4.
        /// </summary>
        internal static byte[] FormatSetSensor(LLRPMessageSubType msgSubtype,
                bool enableSensor, uint vendorID, Int32 timeIntervalMS)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] vendorFld = BitConverter.GetBytes(vendorID);
                totalParamLength += (ushort)vendorFld.Length;

                byte[] subtypeFld = BitConverter.GetBytes((ushort)msgSubtype);
                totalParamLength += (ushort)subtypeFld.Length;

                byte[] isEnabledFld = BitConverter.GetBytes(enableSensor);
                totalParamLength += (ushort)isEnabledFld.Length;

                byte[] timeIntervalFld = BitConverter.GetBytes(timeIntervalMS);
                totalParamLength += (ushort)timeIntervalFld.Length;

                byte[] fullMsg = null;
                // The header is created after all four field sizes are summed. The merges below
                // must keep the same field order: vendor, subtype, flag, interval.
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE,
                        totalParamLength, messageID);
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, isEnabledFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, timeIntervalFld);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatSetSensor", e);
            }
        }

        /// <summary>
        /// Same as FormatDisableRFIDModule except that the flag written is true.
        /// </summary>
        internal static byte[] FormatEnableRFIDModule(
                LLRPMessageSubType msgSubtype, uint vendorID)
        {
            bool isRFIDEnabled = true;

            return FormatSetRFIDModule(msgSubtype, isRFIDEnabled,
                                       vendorID);
        }

        internal static byte[] FormatDisableRFIDModule(
                LLRPMessageSubType msgSubtype, uint vendorID)
        {
            // Disable has '0'
            bool isRFIDEnabled = false;

            return FormatSetRFIDModule(msgSubtype, isRFIDEnabled,
                                       vendorID);
        }

        /// <summary>
        /// The body is 7 bytes: vendor ID 4, subtype 2, and a one-byte enable flag. The length is
        /// MIN_MSGBYTES_LENGTH + 7.
        /// </summary>
        internal static byte[] FormatSetRFIDModule(LLRPMessageSubType msgSubtype,
                bool enableRFID, uint vendorID)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] vendorFld = BitConverter.GetBytes(vendorID);
                totalParamLength += (ushort)vendorFld.Length;

                byte[] subtypeFld = BitConverter.GetBytes((ushort)msgSubtype);
                totalParamLength += (ushort)subtypeFld.Length;

                byte[] isRFIDEnabled = BitConverter.GetBytes(enableRFID);
                totalParamLength += (ushort)isRFIDEnabled.Length;

                byte[] fullMsg = null;
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, isRFIDEnabled);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatSetRFIDModule", e);
            }
        }

        /// <summary>
        /// The body is 6 bytes, vendor ID and subtype only; no flag or value follows them.
        /// </summary>
        internal static byte[] FormatGetRFIDModuleStatus(
                    LLRPMessageSubType msgSubtype, uint vendorID)
        {
            try
            {
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] vendorFld = BitConverter.GetBytes(vendorID);
                totalParamLength += (ushort)vendorFld.Length;

                byte[] subtypeFld = BitConverter.GetBytes((ushort)msgSubtype);
                totalParamLength += (ushort)subtypeFld.Length;

                byte[] fullMsg = null;
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(
                                    LLRPMessageType.CUSTOM_MESSAGE,
                                    totalParamLength, messageID);
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);

                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatGetRFIDModuleStatus", e);
            }
        }

        /// <summary>
        /// The body is 6 bytes plus whatever TagMask.GetByteArray returns. A null tagFilter throws
        /// inside the try and is wrapped in MsgFormatterException.
        /// </summary>
        internal static byte[] FormatSetMask(LLRPMessageSubType msgSubtype,
                        uint vendorID, TagMask tagFilter)
        {
            try
            {
                byte[] fullMsg = null;
                uint messageID = LLRPMessage.GetMessageID();
                ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;

                byte[] vendorFld = BitConverter.GetBytes(vendorID);
                totalParamLength += (ushort)vendorFld.Length;

                byte[] subtypeFld = BitConverter.GetBytes((ushort)msgSubtype);
                totalParamLength += (ushort)subtypeFld.Length;

                // The mask's serialized length is counted before the header is built, so the
                // declared total follows the mask size.
                byte[] tagMaskBuff = tagFilter.GetByteArray();
                totalParamLength += (ushort)tagMaskBuff.Length;

                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
                fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);
                fullMsg = LLRPMessage.MergeByteArrays(fullMsg, tagMaskBuff);
                return fullMsg;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatSetMask", e);
            }
        }

        /// <summary>
        /// The body is 7 bytes: vendor ID, the fixed CLOSE_CONNECTION subtype, and a flag that is
        /// always true (one byte of 1). There is no try here, so any exception reaches the caller
        /// unwrapped.
        /// </summary>
        internal static byte[] FormatCloseConnection(uint vendorID)
        {
            bool closeConn = true;
            uint messageID = LLRPMessage.GetMessageID();
            ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
            byte[] vendorFld = BitConverter.GetBytes(vendorID);
            totalParamLength += (ushort)vendorFld.Length;
            byte[] subtypeFld = BitConverter.GetBytes((ushort)LLRPMessageSubType.CLOSE_CONNECTION);
            totalParamLength += (ushort)subtypeFld.Length;
            byte[] closeConnFld = BitConverter.GetBytes(closeConn);
            totalParamLength += (ushort)closeConnFld.Length;
            byte[] fullMsg = null;
            byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
            fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, closeConnFld);

            return fullMsg;
        }

        /// <summary>
        /// Body is vendor ID (4) and GET_READ_MODE_STATUS subtype (2). Exceptions are not wrapped.
        /// </summary>
        internal static byte[] FormatGetReadModeStatus(uint vendorID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
            byte[] vendorFld = BitConverter.GetBytes(vendorID);
            totalParamLength += (ushort)vendorFld.Length;
            byte[] subtypeFld = BitConverter.GetBytes((ushort)LLRPMessageSubType.GET_READ_MODE_STATUS);
            totalParamLength += (ushort)subtypeFld.Length;
            byte[] fullMsg = null;
            byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
            fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);

            return fullMsg;
        }

        /// <summary>
        /// Body is vendor ID (4) and GET_READER_TIME subtype (2). Exceptions are not wrapped.
        /// </summary>
        internal static byte[] FormatGetReaderTime(uint vendorID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
            byte[] vendorFld = BitConverter.GetBytes(vendorID);
            totalParamLength += (ushort)vendorFld.Length;
            byte[] subtypeFld = BitConverter.GetBytes((ushort)LLRPMessageSubType.GET_READER_TIME);
            totalParamLength += (ushort)subtypeFld.Length;
            byte[] fullMsg = null;
            byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
            fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);

            return fullMsg;
        }

        /// <summary>
        /// Body is vendor ID (4), SET_READER_TIME subtype (2), then the UTC timestamp parameter
        /// built from systemTime. How the string is parsed is left to UTCTimeStampParameter.
        /// </summary>
        internal static byte[] FormatSetReaderTime(uint vendorID, string systemTime)
        {
            // Not wrapped in try either. Anything UTCTimeStampParameter throws for an unusable
            // systemTime string propagates to the caller as is.
            uint messageID = LLRPMessage.GetMessageID();
            ushort totalParamLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
            // vendor filed
            byte[] vendorFld = BitConverter.GetBytes(vendorID);
            totalParamLength += (ushort)vendorFld.Length;
            // sub-type filed
            byte[] subtypeFld = BitConverter.GetBytes((ushort)LLRPMessageSubType.SET_READER_TIME);
            totalParamLength += (ushort)subtypeFld.Length;
            // date-time field
            UTCTimeStampParameter utcTimeStamp = new UTCTimeStampParameter();
            utcTimeStamp.dateTimeString = systemTime;
            byte[] systemTimeFld = utcTimeStamp.GetByteArray();
            // The length grows by whatever size the timestamp serializes to, so the header stays
            // consistent with that parameter's actual byte count.
            totalParamLength += (ushort)systemTimeFld.Length;

            byte[] fullMsg = null;
            byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.CUSTOM_MESSAGE, totalParamLength, messageID);
            fullMsg = LLRPMessage.MergeByteArrays(msgHeader, vendorFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, subtypeFld);
            fullMsg = LLRPMessage.MergeByteArrays(fullMsg, systemTimeFld);

            return fullMsg;
        }

        /// <summary>
        /// Same 8-byte layout as FormatGetReport: mode byte, three zero bytes, 4-byte ID. Here the
        /// ID field carries accessSpecID, and the caller supplies the message ID.
        /// </summary>
        internal static byte[] FormatGetAccessReport(GetReportParameters reportParams, uint msgID)
        {
            try
            {
                // Message Length
                ushort msgLength = (ushort)(LLRPMessage.MIN_MSGBYTES_LENGTH + 8);
                byte[] msgHeader = LLRPMessage.CreateMsgHeaderByteArray(LLRPMessageType.GET_REPORT, msgLength, msgID);

                // Get Report Mode
                byte reportMode = (byte)reportParams.reportType;
                BitArray reportModeArr = LLRPMessage.GetParamBitArray(8,
                                    new byte[1] { reportMode });
                byte[] reportModeByteArr = LLRPMessage.GetByteArray(reportModeArr, 1);
                byte[] fullByteArr = LLRPMessage.MergeByteArrays(msgHeader, reportModeByteArr);

                // Pad with reserved...
                byte[] paddingArr = { (byte)0x0, (byte)0x0, (byte)0x0 };
                fullByteArr = LLRPMessage.MergeByteArrays(fullByteArr, paddingArr);

                // Access Spec ID
                BitArray accessSpecIDArr = LLRPMessage.GetParamBitArray(32,
                                    BitConverter.GetBytes(reportParams.accessSpecID));
                // Converted through the same 32-bit BitArray round trip as the ROSpec ID, so both
                // report formatters put their ID at body offset 4 in the same byte order.
                byte[] accessSpecIDByteArr = LLRPMessage.GetByteArray(accessSpecIDArr, 4);
                fullByteArr = LLRPMessage.MergeByteArrays(fullByteArr, accessSpecIDByteArr);

                return fullByteArr;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in FormatGetAccessReport : ", e);
            }
        }
    }
}
