/*
 * Turns raw LLRP response byte arrays from a reader into status codes, error codes and result
 * objects such as tags, reader info, antenna settings, ROSpecs and event parameters. Most parsers
 * follow one pattern. They check that the array is at least a message header long and decode the
 * header through LLRPMessage.ParseHeaderRespByteArr. They compare the message type, and for custom
 * messages also the two-byte subtype at offset 12, with the expected one. They then report
 * success, read a four-byte error code, or pass the body to a parameter class's SetByteArray.
 * Nothing is shared between calls: results leave through out parameters and return values, and any
 * exception is rewrapped as a MsgParserException with the original as its inner exception.
 */
using System;
using System.Collections;
using System.Text;

namespace TelbeLix
{
    /// <summary>
    /// Has only static methods and no fields, so nothing carries over from one parse to the next;
    /// the caller picks the method that matches the request it sent.
    /// </summary>
    internal class LLRPResponseParser
    {
        #region  Operations

        /// <summary>
        /// Reports SUCCESS only when the type is START_ROSPEC_RESPONSE and the header's length
        /// field equals the bare header size, so the reader sent no body. A longer message of the
        /// right type is treated as an error, and ParseErrorResponse reads its four-byte code. Any
        /// other message type gives ROSPEC_ERROR while errorType stays No_Error, which tells a type
        /// mismatch apart from a failure the reader reported.
        /// </summary>
        internal static void ParseRespStartROSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                // A null or short array is rejected before any copy, because copying
                // MIN_MSGBYTES_LENGTH bytes would otherwise fail; this throw is caught below and
                // rewrapped like any other.
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }
                
                // Out arguments need no starting value, so these zeros are always overwritten once
                // the header parser returns.
                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                // Only the first MIN_MSGBYTES_LENGTH bytes go to the header parser; any error code
                // is read later from respByteArr itself.
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);
                // Set before the type check so that every path that does not throw leaves
                // errorType assigned; only the error branch overwrites it.
                errorType = ErrorCode.No_Error;
                if (msgType == LLRPMessageType.START_ROSPEC_RESPONSE)
                {
                    // The decision uses the length field from the header, not respByteArr.Length,
                    // so a header that announces a body counts as an error reply.
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;

            }
            catch (Exception ex)
            {
                // Rewrapping gives callers a single exception type; the real cause, including the
                // MsgParserException thrown above, stays reachable as InnerException.
                throw new MsgParserException("Error in ParseRespStartROSpec : ", ex);
            }
        }

        /// <summary>
        /// Applies the same rules for STOP_ROSPEC_RESPONSE: a header-only message is SUCCESS, a
        /// longer message of that type yields the reader's error code, and any other type yields
        /// ROSPEC_ERROR with No_Error.
        /// </summary>
        internal static void ParseRespStopROSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }
                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);
                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);
                errorType = ErrorCode.No_Error;
                if (msgType == LLRPMessageType.STOP_ROSPEC_RESPONSE)
                {
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespStopROSpec : ", ex);
            }
        }

        /// <summary>
        /// Checks ADD_ROSPEC_RESPONSE the same way as the start and stop parsers; the only
        /// difference is where errorType gets its default, which does not change the outcome.
        /// </summary>
        internal static void ParseRespAddROSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                errorType = ErrorCode.No_Error;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);
                if (msgType == LLRPMessageType.ADD_ROSPEC_RESPONSE)
                {
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespAddROSpec", ex);
            }
        }
        /// <summary>
        /// Follows the same rules for ENABLE_ROSPEC_RESPONSE: success only for a header-only reply
        /// of that type, the error code for a longer one, and ROSPEC_ERROR for any other type.
        /// </summary>
        internal static void ParseRespEnableROSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                errorType = ErrorCode.No_Error;
                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);
                if (msgType == LLRPMessageType.ENABLE_ROSPEC_RESPONSE)
                {
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespEnableROSpec : ", ex);
            }
        }

        /// <summary>
        /// Follows the same rules for DELETE_ROSPEC_RESPONSE; callers must check status, because no
        /// branch throws for a mismatched type.
        /// </summary>
        internal static void ParseRespDeleteROSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }
                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);
                errorType = ErrorCode.No_Error;
                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);
                if (msgType == LLRPMessageType.DELETE_ROSPEC_RESPONSE)
                {
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespDeleteROSpec : ", ex);
            }
        }

        /// <summary>
        /// Turns an RO access report, or a GET_REPORT message, into EPCTag objects. The actual
        /// array length picks the case first. Exactly a header means no tags and returns null with
        /// SUCCESS. A header plus four bytes is read as an error code and returns null. Anything
        /// longer is decoded as report data, and a bad type or parameter there throws.
        /// </summary>
        internal static IRFIDTag[] ParseROAccessReport(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }
                // Size of an error-only body: the 32-bit code that ParseErrorResponse reads at bit
                // 64.
                int errorResponseLength = 4;

                // These shortcuts test the array length before the message type is read, so, for
                // example, any header-plus-four-byte array goes to the error branch whatever its
                // type.
                if (respByteArr.Length == LLRPMessage.MIN_MSGBYTES_LENGTH)
                {
                    status = RespStatus.SUCCESS;
                    errorType = ErrorCode.No_Error;
                    return null;
                }
                else if (respByteArr.Length == (LLRPMessage.MIN_MSGBYTES_LENGTH + errorResponseLength))
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArr);
                    return null; 
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;

                int hdrLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
                byte[] headerByteArr = new byte[hdrLength];
                Array.Copy(respByteArr, headerByteArr, hdrLength);
               
                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);

                // GET_REPORT is accepted alongside RO_ACCESS_REPORT, so both message types share
                // this tag decoding.
                if ((msgType != LLRPMessageType.RO_ACCESS_REPORT ) && (msgType != LLRPMessageType.GET_REPORT))
                {
                    throw new MsgParserException("Message Type Mismatch : Expected RO_ACCESS_REPORT , Actual " + msgType.ToString());
                }
               
                // The header's declared length must at least cover the header itself, or the
                // message is rejected.
                if (msgLength < LLRPMessage.MIN_MSGBYTES_LENGTH)
                {
                    throw new MsgParserException("Message Length Invalid");
                }

                int paramHdrLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                status = RespStatus.SUCCESS;
                errorType = ErrorCode.No_Error;
                LLRPParamType paramType = (LLRPParamType)0;
                ushort paramLength = 0;
                byte[] paramHeader = new byte[paramHdrLength];
                // The first parameter header starts right after the message header, at offset
                // hdrLength.
                Array.Copy(respByteArr, hdrLength, paramHeader, 0, paramHdrLength);

                LLRPParameters.ParseParamHeaderByteArray(paramHeader, out paramType, out paramLength);

                // A body that does not open with report or tag data is treated as an error body:
                // its code is read into errorType and also put into the thrown exception's
                // message.
                if ((paramType != LLRPParamType.ROReportDataParameter) && (paramType != LLRPParamType.TagReportDataParameter))
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArr);
                    throw new MsgParserException("Message Type Mismatch: Expected ROReportDataParameter "+errorType.ToString());
                }
                if (paramLength < LLRPParameters.MIN_PARAMBYTES_LENGTH)
                {
                    throw new MsgParserException("Message Length Invalid");
                }

                int hdrStartPos = hdrLength;
                // Everything after the message header, including the parameter header just
                // checked, goes to ROReportDataParameter, which supplies the
                // TagReportDataParameter entries walked below.
                int objectLength = respByteArr.Length - hdrStartPos;
                ROReportDataParameter roReportDataParam = new ROReportDataParameter();

                byte[] tagDataArr = new byte[objectLength];
                Array.Copy(respByteArr, hdrStartPos, tagDataArr, 0, objectLength);
                
                roReportDataParam.SetByteArray(tagDataArr);
                int tagCount = roReportDataParam.tagReportDataParamArray.Length;
                // The array is built as EPCTag[] but returned as IRFIDTag[] through array
                // covariance, so storing any other IRFIDTag type into the returned array would
                // throw ArrayTypeMismatchException.
                EPCTag[] arrEPCTags = new EPCTag[tagCount];

                int i = 0;
                foreach (TagReportDataParameter eachTagReportDataParam in roReportDataParam.tagReportDataParamArray)
                {
                    EPCTag epcTag = new EPCTag(eachTagReportDataParam.epcDataParameter.epcTagSN);
                    // The antenna name is set only when the tag report carried ROSpec properties;
                    // for example, antennaID 3 becomes "Antenna3".
                    if (eachTagReportDataParam.roSpecProperties != null)
                    {
                        epcTag.SetAntennaName("Antenna" + eachTagReportDataParam.roSpecProperties.antennaID.ToString());
                    }
                    
                    DateTime time = new DateTime((long)eachTagReportDataParam.utcTimeStampParam.microSeconds);
                    epcTag.SetLastSeenTime(time);
                                          
                    // Tag type codes 0, 1 and 2 map to Class 0, Class 1 and Class 1 Gen2; any
                    // other code leaves TagType as the EPCTag constructor set it.
                    switch ((byte)eachTagReportDataParam.epcDataParameter.epcTagType)
                    { 
                        case (byte)0: epcTag.TagType = TagType.EPCClass0;break;
                        case (byte)1: epcTag.TagType = TagType.EPCClass1;break;
                        case (byte)2: epcTag.TagType = TagType.EPCClass1_GEN2;break;
                    }
                   
                    arrEPCTags[i] = epcTag;
                    i++;
                }
                return arrEPCTags;

            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseROAccessReport : ", ex);
            }
        }

        /// <summary>
        /// Builds a ReaderInfo from a GET_READER_CAPABILITIES_RESPONSE. A header-only message is
        /// reported as M_MissingParameter, because a capabilities reply must carry data. A header
        /// plus four bytes is read as an error code. In both error cases the default ReaderInfo is
        /// returned, not null. Any other message type throws.
        /// </summary>
        internal static ReaderInfo ParseRespGetReaderCapabilities(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
           
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;

                int errorResponseLength = 4;
                // A default instance, returned on the error paths, so a call that does not throw
                // always yields a non-null ReaderInfo.
                ReaderInfo readerInfo = new ReaderInfo();
                status = RespStatus.SUCCESS;

                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                byte[] byteArrAfterHeader = null;
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);
                errorType = ErrorCode.No_Error;

                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);

                if (msgType == LLRPMessageType.GET_READER_CAPABILITIES_RESPONSE)
                {
                    // A body-less reply carries no capability data, so it is reported as a missing
                    // parameter rather than as success.
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ErrorCode.M_MissingParameter;
                    }
                    else if (respByteArr.Length == (LLRPMessage.MIN_MSGBYTES_LENGTH + errorResponseLength))
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                    else
                    {
                        GeneralDeviceCapabilitiesParam deviceCapability = new GeneralDeviceCapabilitiesParam();
                        // The body starts at byte 8; for example, a 60-byte response gives a
                        // 52-byte payload for GeneralDeviceCapabilitiesParam.
                        int payloadLen = respByteArr.Length - 8;
                        byteArrAfterHeader = new byte[payloadLen];
                        Array.Copy(respByteArr, 8, byteArrAfterHeader, 0, payloadLen);

                        deviceCapability.SetByteArray(byteArrAfterHeader);
                        System.Text.ASCIIEncoding encodingStr = new System.Text.ASCIIEncoding();
                        string manufacturerName = "";
                        string modelName = "";
                        string firmwareVersion = "";
                        if (deviceCapability != null)
                        {
                            manufacturerName = Convert.ToString(deviceCapability.Device_ManufacturerName);
                            modelName = Convert.ToString(deviceCapability.Model_Name);
                            if (modelName == null) modelName = string.Empty;
                            // Firmware bytes are decoded as ASCII, and ASCIIEncoding turns any
                            // byte above 127 into '?'.
                            firmwareVersion = encodingStr.GetString(deviceCapability.firmwareVersion.firmwareVersion);
                            if (firmwareVersion == null) firmwareVersion = string.Empty;
                            // Only firmware, serial number, model and manufacturer come from the
                            // capabilities parameter; the last three ReaderInfo arguments are
                            // passed as empty strings.
                            readerInfo = new ReaderInfo(firmwareVersion, deviceCapability.Device_SerialNumber,
                                 modelName, manufacturerName, "", "", "");
                        }
                    }
                }
                else
                {
                    // Unlike the ROSpec parsers, a wrong message type here throws instead of
                    // returning ROSPEC_ERROR.
                    throw new MsgParserException("Message Type Mismatch : Expected GetReaderCapabilitiesResponse , Actual " + msgType.ToString());
                }

                return readerInfo;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseGetReaderCapResp : ", ex);
            }
        }

        /// <summary>
        /// Applies the header-only-means-success rule to SET_READER_CONFIG_RESPONSE; a longer reply
        /// of that type yields the reader's error code, and another type yields ROSPEC_ERROR.
        /// </summary>
        internal static void ParseRespSetReaderConfig(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);

                errorType = ErrorCode.No_Error;

                if (msgType == LLRPMessageType.SET_READER_CONFIG_RESPONSE)
                {
                    if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                        status = RespStatus.SUCCESS;
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ParseErrorResponse(respByteArr);
                    }
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespSetReaderConfig : ", ex);
            }
        }

        /// <summary>
        /// Collects AntennaPropertiesParam and AntennaConfigurationParam entries from a
        /// GET_READER_CONFIG_RESPONSE body in two passes. The first pass walks the parameter
        /// headers and counts each kind so that arrays of exact size can be made. The second pass
        /// walks again, decoding and storing each one. Both outputs stay null on the error paths
        /// and whenever either count is zero.
        /// </summary>
        internal static void ParseRespGetReaderConfig(byte[] respByteArr, out RespStatus status, out ErrorCode errorType,
             out AntennaPropertiesParam[] antenaProperties, out AntennaConfigurationParam[] antenaConfig)
        {
            try
            {
                int hdrlengtah = LLRPMessage.MIN_MSGBYTES_LENGTH;
                int paramHdrLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
                errorType = ErrorCode.No_Error;
                int errorResponseLength = 4;
                antenaProperties = null;
                antenaConfig = null;
                // Outputs get their success defaults first, so the early returns below only need
                // to overwrite status and errorType.
                status = RespStatus.SUCCESS;

                if ((respByteArr == null) || (respByteArr.Length < hdrlengtah))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                // A header plus four bytes is read as an error code before the message type is
                // even checked.
                if (respByteArr.Length == (hdrlengtah + errorResponseLength))
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArr);
                    return;
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[hdrlengtah];

                Array.Copy(respByteArr, headerByteArr, hdrlengtah);
                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);

                // A wrong message type is also read as an error body: the four bytes at bit offset
                // 64 become errorType.
                if (msgType != LLRPMessageType.GET_READER_CONFIG_RESPONSE)
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArr);
                    return;
                }

                int objectLength = respByteArr.Length - hdrlengtah;
                byte[] byteArrAfterHeader = new byte[objectLength];
                Array.Copy(respByteArr, hdrlengtah, byteArrAfterHeader, 0, objectLength);

                ushort totParamLength = 0;
                LLRPParamType paramType;
                int paramStartIndex = 0;
                byte[] paramHeader = new byte[4];
                int antennaPropParamCount = 0;
                int antennConfParamCount = 0;
                int indx = 0;
                // Parameters lie back to back, and each header's length covers the whole block
                // including the header, so adding it reaches the next block; for example, lengths
                // 20 and 34 put headers at body offsets 0 and 20, and the walk stops at 54 if that
                // is the body size.
                while (indx < objectLength)
                {
                    // A header is copied only when a whole one is left in the body.
                    if (objectLength >= paramStartIndex + paramHdrLength)
                    {
                        Array.Copy(byteArrAfterHeader, paramStartIndex, paramHeader, 0, paramHdrLength);
                    }
                    LLRPParameters.ParseParamHeaderByteArray(paramHeader, out paramType, out totParamLength);
                    switch ((LLRPParamType)paramType)
                    {
                        case LLRPParamType.AntennaPropertiesParam: antennaPropParamCount++; break;
                        case LLRPParamType.AntennaConfigurationParam: antennConfParamCount++; break;
                    }

                    paramStartIndex += totParamLength;
                    // A zero length would never move the walk forward, so it ends the count
                    // instead of looping forever.
                    if (totParamLength == 0) break;
                    indx += totParamLength;
                }

                // Arrays are built only when both kinds were found; if either count is zero, both
                // outputs stay null and no parameter is decoded.
                if (antennConfParamCount != 0 && antennaPropParamCount != 0)
                {
                    antenaProperties = new AntennaPropertiesParam[antennaPropParamCount];
                    antenaConfig = new AntennaConfigurationParam[antennConfParamCount];

                    totParamLength = 0;
                    paramStartIndex = 0;
                    byte[] paramByteArr = null;
                    int propertyIndx = 0;
                    int configIndx = 0;
                    // Both cursors advance by the length just read through the for-loop increment;
                    // each continue in the switch jumps to that increment, and other parameter
                    // types fall through to the same step.
                    for (int i = 0; i < objectLength; paramStartIndex += totParamLength, i += totParamLength)
                    {
                        Array.Copy(byteArrAfterHeader, paramStartIndex, paramHeader, 0, paramHdrLength);
                        LLRPParameters.ParseParamHeaderByteArray(paramHeader, out paramType, out totParamLength);
                        if (totParamLength == 0) break;
                        // Each block is copied whole, header included, before its SetByteArray
                        // decodes it.
                        paramByteArr = new byte[(int)totParamLength];
                        Array.Copy(byteArrAfterHeader, paramStartIndex, paramByteArr, 0, (int)totParamLength);
                        switch ((LLRPParamType)paramType)
                        {
                            case LLRPParamType.AntennaPropertiesParam:
                                antenaProperties[propertyIndx] = new AntennaPropertiesParam();
                                antenaProperties[propertyIndx].SetByteArray(paramByteArr);
                                propertyIndx++;
                                continue;
                            case LLRPParamType.AntennaConfigurationParam:
                                antenaConfig[configIndx] = new AntennaConfigurationParam();
                                antenaConfig[configIndx].SetByteArray(paramByteArr);
                                configIndx++;
                                continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespGetReaderConfig : ", ex);
            }
        }



        /// <summary>
        /// Reads the error code from the 32 bits starting at bit 64, which are bytes 8 to 11 of the
        /// message, and casts them to ErrorCode. Those bytes must exist in the array.
        /// BitConverter.ToUInt32 uses the machine's byte order, so the bytes that GetParamByteArray
        /// returns decide the value.
        /// </summary>
        private static ErrorCode ParseErrorResponse(byte[] respByteArr)
        {

            // BitArray takes bits from each byte in turn, lowest bit first, so bit offset 64 is
            // the first bit of byte 8.
            BitArray bitArr = new BitArray(respByteArr);
            byte[] errByteArr = LLRPMessage.GetParamByteArray(bitArr, 64, 32, typeof(uint));
            return (ErrorCode)BitConverter.ToUInt32(errByteArr, 0);
        }

        /// <summary>
        /// Splits a GET_ROSPEC_SPECS_RESPONSE body into one ROSpecParameters per block, walking
        /// from the end of the header up to the length given in the header. A wrong message type
        /// returns null with ROSPEC_ERROR; the right type with no body returns an empty array.
        /// </summary>
        internal static ROSpecParameters[] ParseRespGetROSpecs(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                ROSpecParameters[] roSpecs = null;

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);
                errorType = ErrorCode.No_Error;

                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);

                if (msgType == LLRPMessageType.GET_ROSPEC_SPECS_RESPONSE)
                {
                    // The header-length constant is reused as the size of each block's leading
                    // bytes, and the message-header parser reads each block's length from them.
                    int paramHeaderByteLength = LLRPMessage.MIN_MSGBYTES_LENGTH;
                    int indx = paramHeaderByteLength;
                    ushort paramLength = 0;
                    byte[] paramHeaderData = new byte[paramHeaderByteLength];
                    byte[] paramTotal = null;

                    ROSpecParameters roSpec = null;
                    ArrayList specList = new ArrayList();


                    // The walk is bounded by the header's message length, not respByteArr.Length;
                    // for example, blocks of 40 and 52 bytes move indx forward by 40 and then by
                    // 52 until it reaches msgLength.
                    while (indx < msgLength)
                    {
                        Buffer.BlockCopy(respByteArr, indx, paramHeaderData, 0, paramHeaderByteLength);  
                        // This overwrites msgType and msgID with values taken from the block; only
                        // paramLength is used afterwards.
                        LLRPMessage.ParseHeaderRespByteArr(paramHeaderData, out msgType, out paramLength, out msgID);

                        // A zero length would never move indx, so it is treated as corrupt input
                        // and thrown.
                        if (paramLength == 0)
                        {
                            throw new MsgParserException("Parameter Length Invalid");
                        }

                        paramTotal = new byte[(int)paramLength];

                        // Buffer.BlockCopy throws if a block claims more bytes than respByteArr
                        // holds, and the catch turns that into a MsgParserException.
                        Buffer.BlockCopy(respByteArr, indx, paramTotal, 0, paramLength);

                        roSpec = new ROSpecParameters();
                        roSpec.SetByteArray(paramTotal);
                        specList.Add(roSpec);
                        indx += paramLength;
                    }

                    // The ArrayList is copied into a typed array, so callers receive
                    // ROSpecParameters[] rather than objects.
                    roSpecs = new ROSpecParameters[specList.Count];

                    for (int i = 0; i < specList.Count; i++)
                    {
                        roSpecs[i] = (ROSpecParameters)specList[i];
                    }

                    status = RespStatus.SUCCESS;
                }
                else
                    status = RespStatus.ROSPEC_ERROR;
                // Null after a type mismatch; otherwise an array, which may be empty.
                return roSpecs;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespGetROSpecs : ", ex);
            }
        }

        /// <summary>
        /// Used for AccessSpec responses without checking the message type, so success depends only
        /// on the header's length field equalling the bare header size; anything longer is read as
        /// an error code at bit 64.
        /// </summary>
        internal static void ParseRespAccessSpec(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {

            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                errorType = ErrorCode.No_Error;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] hdrByte = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, hdrByte, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(respByteArr, out msgType, out msgLength, out msgID);
                if (msgLength == LLRPMessage.MIN_MSGBYTES_LENGTH)
                    status = RespStatus.SUCCESS;
                else
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArr);
                }
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespAddROSpec", ex);
            }
        }
        #endregion

        #region Custom Operations
        /// <summary>
        /// Checks a CUSTOM_MESSAGE reply whose two-byte subtype at offset 12 must equal msgSubType.
        /// A message length of 14, which ends right after the subtype, means success. Any other
        /// length means the four bytes at offset 14 hold the error code. A different subtype, or a
        /// non-custom type, gives M_UnsupportedMessage.
        /// </summary>
        internal static void ParseRespCustomMessage(byte[] respByteArr, LLRPMessageSubType msgSubType, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);
                errorType = ErrorCode.No_Error;
                // Holds the four-byte error code that follows the subtype in a failure reply.
                byte[] byteArrError = new byte[4];
                if (msgType == LLRPMessageType.CUSTOM_MESSAGE)
                {
                    byte[] byteArrSubType = new byte[2];
                    // The subtype sits at bytes 12 and 13 and is read in the machine's byte order;
                    // an array shorter than 14 bytes makes this copy throw, and the catch rewraps
                    // that.
                    Array.Copy(respByteArr, 12, byteArrSubType, 0, 2);
                    LLRPMessageSubType subRespType = (LLRPMessageSubType)BitConverter.ToUInt16(byteArrSubType, 0);
                   
                        if (msgSubType == subRespType)
                        {
                            if (msgLength == 14)
                            {
                                status = RespStatus.SUCCESS;
                            }
                            else
                            {
                                status = RespStatus.ROSPEC_ERROR;
                                // The code is read directly at offset 14 rather than through
                                // ParseErrorResponse, which reads at offset 8; this needs at least
                                // 18 bytes in respByteArr.
                                Array.Copy(respByteArr, 14, byteArrError, 0, 4);
                                errorType = (ErrorCode)BitConverter.ToUInt32(byteArrError, 0);

                            }
                        }
                        else
                        {
                            status = RespStatus.ROSPEC_ERROR;
                            errorType = ErrorCode.M_UnsupportedMessage;
                        }
                    
                }
                else
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ErrorCode.M_UnsupportedMessage;

                }
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespCustomMessage : ", ex);
            }
        }

        /// <summary>
        /// Uses the same subtype check as ParseRespCustomMessage, but a 15-byte message carries one
        /// status byte at offset 14, and that byte becomes the returned bool. Any other length is
        /// an error whose code sits at offset 14. The returned bool is false on every error path.
        /// </summary>
        internal static bool ParseRespGetRFIDModuleStatus(byte[] respByteArr, LLRPMessageSubType msgSubType, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                bool rfidStatus = false;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);
                errorType = ErrorCode.No_Error;
                byte[] byteArrError = new byte[4];
                if (msgType == LLRPMessageType.CUSTOM_MESSAGE)
                {
                    byte[] byteArrSubType = new byte[2];
                    Array.Copy(respByteArr, 12, byteArrSubType, 0, 2);
                    LLRPMessageSubType subRespType = (LLRPMessageSubType)BitConverter.ToUInt16(byteArrSubType, 0);

                    if (msgSubType == subRespType)
                    {
                        if (msgLength == 15)
                        {
                            status = RespStatus.SUCCESS;
                            byte[] byteArrStatus = new byte[1];
                            Array.Copy(respByteArr, 14, byteArrStatus, 0, 1);
                            // BitConverter.ToBoolean gives true for any nonzero byte, for example
                            // 0x01 or 0xFF, and false only for zero.
                            rfidStatus = BitConverter.ToBoolean(byteArrStatus, 0);

                        }
                        else
                        {
                            status = RespStatus.ROSPEC_ERROR;
                            Array.Copy(respByteArr, 14, byteArrError, 0, 4);
                            errorType = (ErrorCode)BitConverter.ToUInt32(byteArrError, 0);

                        }
                    }
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ErrorCode.M_UnsupportedMessage;
                    }

                }
                else
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ErrorCode.M_UnsupportedMessage;

                }

                // False unless a successful reply carried a nonzero status byte.
                return rfidStatus;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespRFIDModuleStatus : ", ex);
            }
        }

        /// <summary>
        /// Works like the module-status parser, but the expected subtype is fixed to
        /// GET_READ_MODE_STATUS_RESPONSE instead of being passed in; byte 14 of a 15-byte message
        /// is the read-mode flag, and false is returned on every error path.
        /// </summary>
        internal static bool ParseRespGetReadModeStatus(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                bool readMode = false;
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);
                errorType = ErrorCode.No_Error;
                byte[] byteArrError = new byte[4];
                if (msgType == LLRPMessageType.CUSTOM_MESSAGE)
                {
                    byte[] byteArrSubType = new byte[2];
                    Array.Copy(respByteArr, 12, byteArrSubType, 0, 2);
                    LLRPMessageSubType subRespType = (LLRPMessageSubType)BitConverter.ToUInt16(byteArrSubType, 0);

                    if (LLRPMessageSubType.GET_READ_MODE_STATUS_RESPONSE == subRespType)
                    {
                        if (msgLength == 15)
                        {
                            status = RespStatus.SUCCESS;
                            byte[] byteArrStatus = new byte[1];
                            Array.Copy(respByteArr, 14, byteArrStatus, 0, 1);
                            readMode = BitConverter.ToBoolean(byteArrStatus, 0);

                        }
                        else
                        {
                            status = RespStatus.ROSPEC_ERROR;
                            Array.Copy(respByteArr, 14, byteArrError, 0, 4);
                            errorType = (ErrorCode)BitConverter.ToUInt32(byteArrError, 0);

                        }
                    }
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ErrorCode.M_UnsupportedMessage;
                    }

                }
                else
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ErrorCode.M_UnsupportedMessage;

                }

                return readMode;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespRFIDModuleStatus : ", ex);
            }
        }
        

        /// <summary>
        /// Reads a GET_READER_TIME_RESPONSE custom message. Any message length above 15 is taken to
        /// carry a timestamp parameter running from offset 14 to the end of the array. A length of
        /// 15 or less is taken to carry an error code at offset 14. On the error paths the newly
        /// constructed UTCTimeStampParameter is returned without SetByteArray being called, not
        /// null.
        /// </summary>
        internal static UTCTimeStampParameter ParseRespGetReaderTime(byte[] respByteArr, out RespStatus status, out ErrorCode errorType)
        {
            try
            {
                if ((respByteArr == null) || (respByteArr.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }

                LLRPMessageType msgType = (LLRPMessageType)0;
                ushort msgLength = 0;
                uint msgID = 0;
                UTCTimeStampParameter time=new UTCTimeStampParameter();
                byte[] headerByteArr = new byte[LLRPMessage.MIN_MSGBYTES_LENGTH];
                Array.Copy(respByteArr, headerByteArr, LLRPMessage.MIN_MSGBYTES_LENGTH);

                LLRPMessage.ParseHeaderRespByteArr(headerByteArr, out msgType, out msgLength, out msgID);
                errorType = ErrorCode.No_Error;
                byte[] byteArrError = new byte[4];
                if (msgType == LLRPMessageType.CUSTOM_MESSAGE)
                {
                    byte[] byteArrSubType = new byte[2];
                    Array.Copy(respByteArr, 12, byteArrSubType, 0, 2);
                    LLRPMessageSubType subRespType = (LLRPMessageSubType)BitConverter.ToUInt16(byteArrSubType, 0);

                    if (LLRPMessageSubType.GET_READER_TIME_RESPONSE == subRespType)
                    {
                        if (msgLength > 15)
                        {
                            status = RespStatus.SUCCESS;
                            // Takes the rest of the array rather than msgLength minus 14 bytes;
                            // for example, a 26-byte array gives a 12-byte buffer.
                            byte[] timeByteArr = new byte[respByteArr.Length - 14];
                            Array.Copy(respByteArr, 14, timeByteArr, 0, timeByteArr.Length);
                            time.SetByteArray(timeByteArr);

                        }
                        else
                        {
                            status = RespStatus.ROSPEC_ERROR;
                            Array.Copy(respByteArr, 14, byteArrError, 0, 4);
                            errorType = (ErrorCode)BitConverter.ToUInt32(byteArrError, 0);

                        }
                    }
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                        errorType = ErrorCode.M_UnsupportedMessage;
                    }

                }
                else
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ErrorCode.M_UnsupportedMessage;

                }

                return time;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseRespRFIDModuleStatus : ", ex);
            }
        }
     

        /// <summary>
        /// Decodes a READER_EVENT_NOTIFICATION whose first parameter is a CustomParameter into a
        /// MotionEventParam or a ProximityEventParam. The choice depends on the 32-bit subtype at
        /// bytes 8 to 11 of that parameter. Other custom subtypes, non-custom parameters and other
        /// message types give ROSPEC_ERROR and return null.
        /// </summary>
        internal static CustomParameter ParseReaderEventNotification(byte[] respByteArray, out RespStatus status, out ErrorCode errorType)
        {
            // Outputs default to success and a null parameter, so every path that does not throw
            // returns assigned values.
            CustomParameter eventParam = null;
            errorType = ErrorCode.No_Error;
            status = RespStatus.SUCCESS;
            try
            {

                LLRPMessageType msgType = (LLRPMessageType)0;
                LLRPParamType paramType = (LLRPParamType)0;

                LLRPParamSubType paramSubType = LLRPParamSubType.ProximityEventParam;

                ushort msgLength = 0;
                uint msgID = 0;
                LLRPMessage.ParseHeaderRespByteArr(respByteArray, out msgType, out msgLength, out msgID);

                // A 12-byte message is treated as an error reply, and its code is read from bytes
                // 8 to 11.
                if (msgLength == 12)
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(respByteArray);
                }
                else
                {

                    // The parameter bytes run from the end of the message header to the end of the
                    // array.
                    int eventParamLength = respByteArray.Length - 8;
                    byte[] eventDataArr = new byte[eventParamLength];
                    Buffer.BlockCopy(respByteArray, LLRPMessage.MIN_MSGBYTES_LENGTH, eventDataArr, 0, eventParamLength);

                    if (msgType == LLRPMessageType.READER_EVENT_NOTIFICATION)
                    {
                        // msgLength is reused here to hold the parameter length and is not read
                        // again.
                        LLRPParameters.ParseParamHeaderByteArray(eventDataArr, out paramType, out msgLength);
                        if (paramType == LLRPParamType.CustomParameter)
                        {

                            // The subtype is read from bits 64 to 95 of the parameter, the same
                            // way ParseErrorResponse reads a message's error code.
                            BitArray eventDataArray = new BitArray(eventDataArr);
                            byte[] eventValueArray = LLRPMessage.GetParamByteArray(eventDataArray, 64, 32, typeof(uint));
                            paramSubType = (LLRPParamSubType)BitConverter.ToUInt32(eventValueArray, 0);
                            switch (paramSubType)
                            {
                                case LLRPParamSubType.MotionEventParam:
                                    // The constructor arguments are zeros; SetByteArray then
                                    // receives the whole parameter, header included.
                                    eventParam = new MotionEventParam(0, 0,0);
                                    eventParam.SetByteArray(eventDataArr);
                                    break;
                                case LLRPParamSubType.ProximityEventParam:
                                    eventParam = new ProximityEventParam(0);
                                    eventParam.SetByteArray(eventDataArr);
                                    break;
                                // Any other custom subtype is reported as P_UnsupportedParameter,
                                // and null is returned.
                                default:
                                    status = RespStatus.ROSPEC_ERROR;
                                    errorType = ErrorCode.P_UnsupportedParameter;
                                    break;
                            }
                          
                           
                        }
                        else
                        {
                            // A non-custom first parameter, or a message type other than an event
                            // notification below, sets ROSPEC_ERROR but leaves errorType at
                            // No_Error.
                            status = RespStatus.ROSPEC_ERROR;
                        }

                    }
                    else
                    {
                        status = RespStatus.ROSPEC_ERROR;
                    }
                }
                // An unsupported or non-custom event also returns null, with the status set above.
                return eventParam;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseReaderEventNotification : ", ex);
            }
        }
        #endregion
        #region V6 Methods
        /// <summary>
        /// Turns an access report into EPCTags, each carrying read data from the matching op-spec
        /// result. It uses the same array-length shortcuts as ParseROAccessReport, then decodes
        /// everything after the header as one AccessReportDataParameter. Entry i of epcData is
        /// paired with entry i of opSpecParameter, so both must hold at least resultParameterCount
        /// entries.
        /// </summary>
        internal static IRFIDTag[] ParseAccessReport(byte[] responsePacket, out RespStatus status, out ErrorCode errorType)
        {
            status = RespStatus.SUCCESS;
            errorType = ErrorCode.No_Error;
            IRFIDTag[] tagData = null;
            try
            {
                if ((responsePacket == null) || (responsePacket.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Invalid response byte array");
                }
                int errorResponseLength = 4;
                if (responsePacket.Length == LLRPMessage.MIN_MSGBYTES_LENGTH)
                {
                    status = RespStatus.SUCCESS;
                    errorType = ErrorCode.No_Error;
                    return null;
                }
                else if (responsePacket.Length == (LLRPMessage.MIN_MSGBYTES_LENGTH + errorResponseLength))
                {
                    status = RespStatus.ROSPEC_ERROR;
                    errorType = ParseErrorResponse(responsePacket);
                    return null;
                }

                byte[] paramDataArr = new byte[responsePacket.Length - LLRPMessage.MIN_MSGBYTES_LENGTH];
                Buffer.BlockCopy(responsePacket, LLRPMessage.MIN_MSGBYTES_LENGTH, paramDataArr, 0, paramDataArr.Length);

                LLRPParamType paramType = LLRPParamType.TagReportDataParameter;
                // This starting value is replaced by the header parser's output on the next line.
                ushort paramLength = (ushort)(responsePacket.Length - LLRPMessage.MIN_MSGBYTES_LENGTH);
                LLRPParameters.ParseParamHeaderByteArray(paramDataArr, out paramType, out paramLength);
                AccessReportDataParameter accessRepDataParam = new AccessReportDataParameter(0);
                // Throws only when both checks fail: either a TagReportData type or a length equal
                // to the body size is enough to carry on.
                if (paramType != LLRPParamType.TagReportDataParameter && paramLength != (responsePacket.Length-LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new MsgParserException("Error in ParseROAccessReport");
                }

                accessRepDataParam.SetByteArray(paramDataArr);
                tagData = new IRFIDTag[accessRepDataParam.resultParameterCount];
                EPCTag[] arrEPCTags = new EPCTag[accessRepDataParam.resultParameterCount];
                for (int i = 0; i < accessRepDataParam.resultParameterCount; i++)
                {
                    // Each tag is built from the serial number of the matching EPC data entry; tag
                    // type codes 0 to 2 map as in ParseROAccessReport, and other codes leave the
                    // default.
                    arrEPCTags[i] = new EPCTag(accessRepDataParam.epcData[i].epcTagSN);
                   
                    switch ((byte)accessRepDataParam.epcData[i].epcTagType)
                    {
                        case (byte)0: arrEPCTags[i].TagType = TagType.EPCClass0; break;
                        case (byte)1: arrEPCTags[i].TagType = TagType.EPCClass1; break;
                        case (byte)2: arrEPCTags[i].TagType = TagType.EPCClass1_GEN2; break;
                    }
                    // Each op-spec result must have a readResult; a missing one raises
                    // NullReferenceException, which the catch rewraps.
                    arrEPCTags[i].SetTagData(accessRepDataParam.opSpecParameter[i].readResult.readData);
                }
                 // The EPCTag[] reaches the caller as IRFIDTag[] through array covariance, as in
                 // ParseROAccessReport.
                 tagData=arrEPCTags;
                return tagData;
            }
            catch (Exception ex)
            {
                throw new MsgParserException("Error in ParseROAccessReport : ", ex);
            }
        }

        #endregion
    }
}
