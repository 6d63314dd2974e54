#region

using System;
using System.Collections;
using System.Text;

#endregion

namespace TelbeLix
{
    /// <summary>
    /// Defines all the LLRP Parameters.
    /// </summary>
    internal class LLRPParameters
    {
        /// <summary>
        /// Static and overwritten by every header parse. It is shared across all instances and
        /// threads, so a parsed value also ends up in later headers created here.
        /// </summary>
        private static byte reserved = 0x0;

        // Length of the parameter's header in bytes: 16 bits length + 6 bits reserved+ 10 bits of TLV
        internal static ushort MIN_PARAMBYTES_LENGTH = 4;

        protected LLRPParamType llrpParamType = LLRPParamType.CustomParameter;

        /// <summary>
        /// Creates a Header byte array from the supplied parameter type and paramLength.
        /// </summary>
        /// <param name="paramType">Type of parameter which determines the bitfield to be set in the Byte array.</param>
        /// <param name="paramLength">Total length of the parameter.</param>
        /// <returns>byte[] The Header byte array.</returns>
        internal static byte[] CreateParamHeaderByteArray(LLRPParamType paramType, ushort paramLength)
        {
            // Header layout is 6 reserved bits, a 10-bit type and a 16-bit total length, which
            // makes 4 bytes. For example, a parameter with a 4-byte body gets a length of 8.
            try
            {
                // The type must fit in 10 bits, so the highest value is 1023.
                if ((ushort)paramType > LLRPMessage.MAX_OPCODE_VAL)
                {
                    throw new ArgumentOutOfRangeException("Parameter Type cannot be greater than 10 bits = 1023");
                }

                BitArray resBitArr = LLRPMessage.GetParamBitArray(6, new byte[1] {reserved});
                BitArray paramTypeBitArr = LLRPMessage.GetParamBitArray(10, BitConverter.GetBytes((ushort)paramType));
                BitArray paramHeader = LLRPMessage.MergeBitArrays(resBitArr, paramTypeBitArr);
                BitArray paramLenBitArr =
                    LLRPMessage.GetParamBitArray(
                        sizeof(ushort) * LLRPMessage.BITS_IN_A_BYTE,
                        BitConverter.GetBytes(paramLength));
                paramHeader = LLRPMessage.MergeBitArrays(paramHeader, paramLenBitArr);

                //We set the length of the Header here it is fixed to 4 bytes.
                byte[] ResultArray = LLRPMessage.GetByteArray(paramHeader, MIN_PARAMBYTES_LENGTH);
                return ResultArray;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in CreateParamHeaderByteArray", e);
            }
        }

        /// <summary>
        /// Parses the Header byte array supplied to get the Parameter type and length of the complete parameter.
        /// </summary>
        /// <param name="paramHeaderByteArray">Input Header having the type and lenth information.</param>
        /// <param name="paramType">Parameter Type.</param>
        /// <param name="paramLength">Length of the Header.</param>
        internal static void ParseParamHeaderByteArray(byte[] paramHeaderByteArray,
                                                       out LLRPParamType paramType,
                                                       out ushort paramLength)
        {
            try
            {
                BitArray paramHeader = new BitArray(paramHeaderByteArray);
                
				// Bit offsets in the header: reserved bits 0 to 5, type bits 6 to 15, length bits
				// 16 to 31.
				byte[] resByteArr = LLRPMessage.GetParamByteArray(paramHeader, 0, 6, typeof(byte));
				reserved = resByteArr[0];
				byte[] paramTypeByteArr = LLRPMessage.GetParamByteArray(paramHeader, 6, 10, typeof(ushort));
                paramType = (LLRPParamType) BitConverter.ToUInt16(paramTypeByteArr, 0);
                byte[] paramLenByteArr = LLRPMessage.GetParamByteArray(paramHeader, 16, 16, typeof(ushort));               
                paramLength = BitConverter.ToUInt16(paramLenByteArr, 0);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in ParseParamHeaderByteArray: ", e);
            }
        }
    }

    #region ROSpec Parameters

    /// <summary>
    /// This ROSpecParameters class represents the ROSpec that contains the parameters needed to start and Stop the inventory.
    /// </summary>
    #endregion

    internal class ROSpecParameters : LLRPParameters
    {
        // ROSpecID is a 32-bit read-only field uniquely identifies ROSpec
        internal uint roSpecID = 0x00000001;

        // ROSpec Priority Values 0 - Highest Priority 7 - Lowest Priority (Default).
        internal Priority priority;

        // Property of every ROSpec Created. 
        //There can be only one active at any given time among all the ROSpecs Created.
        internal ROSpecState currentState;

        // Defines the properties of the RO such as Duration of the RO such as Immediate, Periodic and External
        // and the trigger Conditions for it to Stop Such as Duration of RO, No of Tags Read, or an external Trigger.
        internal ROBoundarySpecParameters roBoundarySpecs = new ROBoundarySpecParameters();

        // The actual instructions for Inventory. 
        // Comprised of the Type of Inventory, Antennas involved and Stop Trigger for the Inventory.
        internal AISpecParameters aiSpecsParam = new AISpecParameters();

        /// <summary>
        /// Default Constructor.
        /// </summary>
        internal ROSpecParameters()
        {
        }

        /// <summary>
        /// Shortcut into the nested periodic trigger. It only affects output when
        /// ROStartTriggerType is Periodic.
        /// </summary>
        internal uint StartTriggerPeriodMS
        {
            get { return this.roBoundarySpecs.roStartTrigger.periodicTrigger.periodMS; }
            set { this.roBoundarySpecs.roStartTrigger.periodicTrigger.periodMS = value; }
        }

        internal ROSpecStartTriggerType ROStartTriggerType
        {
            get { return this.roBoundarySpecs.roStartTrigger.startTriggerType; }
            set { this.roBoundarySpecs.roStartTrigger.startTriggerType = value; }
        }

        /// <summary>
        /// Returns the ByteArray describing the ROSpec.
        /// </summary>
        /// <returns>Entire ROSpec ByteArray.</returns>
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] ResultArray = null;
                ArrayList srcBitArray = new ArrayList();
                int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH; //Header length

                //Building ROSpecID
                BitArray rospecIDBitArr = LLRPMessage.GetParamBitArray(32, BitConverter.GetBytes(roSpecID));
                byte[] byteArr = new byte[4];
                rospecIDBitArr.CopyTo(byteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                //Building Priority
                BitArray priorityBitArr =
                    LLRPMessage.GetParamBitArray(sizeof(byte) * LLRPMessage.BITS_IN_A_BYTE, BitConverter.GetBytes(
                                                                                                (int)priority));
                byteArr = new byte[1];
                priorityBitArr.CopyTo(byteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                //Building CurrentState
                BitArray currStateBitArr =
                    LLRPMessage.GetParamBitArray(sizeof(byte) * LLRPMessage.BITS_IN_A_BYTE, BitConverter.GetBytes(
                                                                                                (int)currentState));
                byteArr = new byte[1];
                currStateBitArr.CopyTo(byteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);
                
                // Two zero bytes keep the nested parameters aligned on 4 bytes.
                byteArr = new byte[2];
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                //Building ROBoundarySpecs
                byte[] roBoundaryByteArr = this.roBoundarySpecs.GetByteArray();
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, roBoundaryByteArr);
                //Building AISpecs
                byte[] aiSpecsByteArr = this.aiSpecsParam.GetByteArray();
                // AISpecParameters.GetByteArray returns null, so at present this adds nothing
                // beyond what MergeByteArrays does with a null array.
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, aiSpecsByteArr);

                paramLength = paramLength + ResultArray.Length;

                //Building Header
                byte[] headerParameter = CreateParamHeaderByteArray(LLRPParamType.ROSpecParameter,
                                                                    (ushort)paramLength);
                // The header is built last because its length field needs the finished body size.
                ResultArray = LLRPMessage.MergeByteArrays(headerParameter, ResultArray);

                return ResultArray;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in ROSpecParameters GetByteArray: ", e);
            }
        }

        /// <summary>
        /// Set the ROSpec Details from the supplied byte[].
        /// </summary>
        /// <param name="paramByteArray">Incoming byte array.</param>
        internal void SetByteArray(byte[] paramByteArray)
        {
            // Offsets are in bits from the start of the array, header included: ID at bit 32,
            // priority at 64, state at 72.
            try
            {
                BitArray bitArr = new BitArray(paramByteArray);
                byte[] temp = new byte[4];
                temp = LLRPMessage.GetParamByteArray(bitArr, 32, 32, typeof(uint));
                roSpecID = BitConverter.ToUInt32(temp, 0);
                byte[] temp1 = new byte[1];
                temp1 = LLRPMessage.GetParamByteArray(bitArr, 64, 8, typeof(byte));
                priority = (Priority)Convert.ToInt16(temp1[0]);
                byte[] tempCurState = new byte[1];
                tempCurState = LLRPMessage.GetParamByteArray(bitArr, 72, 8, typeof(byte));
                currentState = (ROSpecState)Convert.ToInt16(tempCurState[0]);
                byte[] startROSpec = new byte[2];
                // Reads the length field of the nested boundary spec at bytes 14 to 15. That
                // spec's own header starts at byte 12.
                Array.Copy(paramByteArray, 14, startROSpec, 0, 2);

                startROSpec = LLRPMessage.GetParamByteArray(new BitArray(startROSpec), 0, 16, typeof(ushort));
                int startROSpecLen = BitConverter.ToInt16(startROSpec, 0);
                byte[] ROBoundry = new byte[startROSpecLen];
                Array.Copy(paramByteArray, 12, ROBoundry, 0, startROSpecLen);
                this.roBoundarySpecs.SetByteArray(ROBoundry);

                // The length of a following AI spec is read but never applied.
                if (paramByteArray.Length > 14 + startROSpecLen + 2)
                {
                    startROSpec = new byte[2];
                    Array.Copy(paramByteArray, 14 + startROSpecLen + 2, startROSpec, 0, 2);
                    startROSpec = LLRPMessage.GetParamByteArray(new BitArray(startROSpec), 0, 16, typeof(ushort));
                    int aiSpecLen = BitConverter.ToInt16(startROSpec, 0);
                }
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in ROSpecParameters SetByteArray: ", e);
            }
        }
    }

    /// <summary>
    /// This ROBoundarySpecParameters class of type ROSpecParameters contains the RO Start and Stop Triggers.
    /// </summary>
    internal class ROBoundarySpecParameters : LLRPParameters
    {
        /// <summary>
        /// Contains the RO Start Trigger i.e. Type of Start Trigger for RO.
        /// </summary>
        internal ROSpecStartTrigger roStartTrigger = new ROSpecStartTrigger();

        /// <summary>
        /// Contains the RO Stop Trigger i.e. Type of Stop Trigger for RO.
        /// </summary>
        internal ROSpecStopTrigger roStopTrigger = new ROSpecStopTrigger();

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ROBoundarySpecParameters()
        {
        }

        /// <summary>
        /// Builds the ByteArray to be sent to the RFID Device.
        /// Gets from complete ByteArray structure built from the Start and Stop Trigger ByteArrays.
        /// </summary>
        /// <returns>Entire ROBoundarySpecParameters ByteArray.</returns>
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] ResultArray = null;
                int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH; //Header length

                //RO Start Trigger Byte Array.
                byte[] roStartByteArr = this.roStartTrigger.GetByteArray();
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, roStartByteArr);

                //RO Stop Trigger Byte Array.
                byte[] roStopByteArr = this.roStopTrigger.GetByteArray();
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, roStopByteArr);

                paramLength = paramLength + ResultArray.Length;

                //Building Header
                byte[] headerParameter = CreateParamHeaderByteArray(LLRPParamType.ROBoundarySpecParameter,
                                                                    (ushort)paramLength);
                ResultArray = LLRPMessage.MergeByteArrays(headerParameter, ResultArray);

                return ResultArray;
            }
            catch (Exception exp)
            {
                throw new MsgFormatterException("Error in ROBoundarySpecParameters GetByteArray: ", exp);
            }
        }

        /// <summary>
        /// Parses the given entire ROBoundarySpecParameters bytearray and constructs the properites.
        /// </summary>
        /// <param name="paramByteArray">ByteArray containing the ROBoundarySpec properties.</param>
        internal void SetByteArray(byte[] paramByteArray)
        {
            // Parse errors are swallowed here, so a malformed boundary spec leaves the triggers
            // with their previous values.
            LLRPParamType type = LLRPParamType.ROSpecStartTrigger;
            ushort length = 0;
            try
            {
                //Format of the paramByteArray - 4bytes header +
                //type (2bytes) + length (2bytes) + RO Start length + RO Stop length.
                byte[] tmp = new byte[paramByteArray.Length - 4];
                Array.Copy(paramByteArray, 4, tmp, 0, tmp.Length);
                LLRPParameters.ParseParamHeaderByteArray(tmp, out type, out length);
                int roStartLen = length;
                byte[] roStartByteArr = new byte[roStartLen];
                // The stop trigger takes all the remaining bytes. For example, 36 bytes of body
                // with a 12-byte start trigger leaves 24 bytes.
                roStartLen = tmp.Length - roStartLen;
                byte[] roStopByteArr = new byte[roStartLen];
                Array.Copy(paramByteArray, 4, roStartByteArr, 0, roStartByteArr.Length);
                LLRPParameters.ParseParamHeaderByteArray(tmp, out type, out length);
                Array.Copy(paramByteArray, roStartByteArr.Length + 4, roStopByteArr, 0, roStopByteArr.Length);
                this.roStartTrigger.SetByteArray(roStartByteArr);
                this.roStopTrigger.SetByteArray(roStopByteArr);
            }
            catch
            {
            }
        }
    }


    /// <summary>
    /// This ROSpecStartTrigger class of type ROBoundarySpecParameters contains the RFID RO Start Trigger.
    /// </summary>
    internal class ROSpecStartTrigger : LLRPParameters
    {
        /// <summary>
        /// Start trigger type. May be Null, 
        /// Immediate, Periodic, or GPI.
        /// </summary>
        internal ROSpecStartTriggerType startTriggerType = ROSpecStartTriggerType.Immediate;

        /// <summary>
        /// Periodic trigger value. <see cref="ROSpecStartTriggerType">Periodic trigger</see>
        /// </summary>
        internal PeriodicTriggerValue periodicTrigger = new PeriodicTriggerValue(0);

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ROSpecStartTrigger()
        {
        }

        /// <summary>
        /// Builds the Start trigger ByteArray. The trigger type may be Null, Immediate, Periodic, or GPI.
        /// </summary>
        /// <returns>The entire ByteArry built for the content supplied by the application.</returns>
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] ResultArray = null;
                byte[] periodicTriggerBArray = null;
                int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH; //Header length

                //Building the TriggerType
                BitArray triggerTypeBitArr =
                    LLRPMessage.GetParamBitArray(sizeof(byte) * LLRPMessage.BITS_IN_A_BYTE,
                                                 BitConverter.GetBytes((short)(byte)startTriggerType));
                byte[] byteArr = new byte[1];
                triggerTypeBitArr.CopyTo(byteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                //Adding the reserved 3 bytes for alignment.
                byte[] reserver = new byte[3];
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, reserver);

                switch (startTriggerType)
                {
                    default:
                        // nothing to do
                        break;
                    case ROSpecStartTriggerType.Periodic:
                        periodicTriggerBArray = this.periodicTrigger.GetByteArray();
                        ResultArray = LLRPMessage.MergeByteArrays(ResultArray, periodicTriggerBArray);
                        break;
                }

                //Setting the size of the whole Start Trigger ByteArray.
                paramLength = paramLength + ResultArray.Length;

                //Adding the Start Trigger Header Information.
                byte[] headerParameter = CreateParamHeaderByteArray(LLRPParamType.ROSpecStartTrigger,
                                                                    (ushort)paramLength);
                ResultArray = LLRPMessage.MergeByteArrays(headerParameter, ResultArray);

                return ResultArray;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in ROSpecStartTrigger GetByteArray: ", e);
            }
        }

        /// <summary>
        /// Parses the supplied byte array consisting of the ROSpecStartTrigger information into local properties.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                BitArray BitTriggerType = new BitArray(paramByteArray);
                byte[] bArr2 = new byte[1];
                bArr2 = LLRPMessage.GetParamByteArray(BitTriggerType, 32, 8, typeof(byte));
                // Offset 32 bits skips the 4-byte header. The periodic value is copied from byte 8
                // and takes 8 bytes: its header plus a 4-byte period.
                startTriggerType = (ROSpecStartTriggerType)bArr2[0];
                switch (startTriggerType)
                {
                    case ROSpecStartTriggerType.Immediate:
                        break;
                    case ROSpecStartTriggerType.Periodic:
                        byte[] triggData = new byte[8];
                        Array.Copy(paramByteArray, 8, triggData, 0, triggData.Length);
                        periodicTrigger.SetByteArray(triggData);
                        break;
                }
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in ROSpecStartTrigger SetByteArray: ", e);
            }
        }
    }

    /// <summary>
    /// This ROSpecStopTrigger class of type ROBoundarySpecParameters contains the RFID RO Stop Trigger.
    /// </summary>
    internal class ROSpecStopTrigger : LLRPParameters
    {
        /// <summary>Stop Trigger Type.</summary>
        internal ROSpecStopTriggerType stopTriggerType;

        /// <summary>Duration Trigger Value.</summary>
        internal uint durationTriggerValue;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ROSpecStopTrigger()
        {
        }

        /// <summary>
        /// Builds the ByteArray to be sent to the RFID Device corresponding to RO Stop Trigger.
        /// </summary>
        /// <returns>Returns the entire RO Stop Trigger bytearry that has to  be Sent to the Device.</returns>
        internal byte[] GetByteArray()
        {
            try
            {
                byte[] ResultArray = null;
                int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH; //Header length

                //Building Stop Trigger Type
                BitArray triggerTypeBitArr =
                    LLRPMessage.GetParamBitArray(sizeof(byte) * LLRPMessage.BITS_IN_A_BYTE,
                                                 BitConverter.GetBytes((short)(byte)stopTriggerType));
                byte[] byteArr = new byte[1];
                triggerTypeBitArr.CopyTo(byteArr, 0);

                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                //Adding the reserved 3 bytes for alignment.
                byte[] reserver = new byte[3];
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, reserver);

                // Duration Trigger
                BitArray triggerDurVal =
                    LLRPMessage.GetParamBitArray(sizeof(uint) * LLRPMessage.BITS_IN_A_BYTE,
                                                 BitConverter.GetBytes(durationTriggerValue));
                byte[] trigDurByteArr = new byte[4];
                triggerDurVal.CopyTo(trigDurByteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, trigDurByteArr);

                switch (stopTriggerType)
                {
                    default:
                        // Nothing
                        break;
                    case ROSpecStopTriggerType.Duration:
                        // nothing to do
                        break;
                }

                paramLength = paramLength + ResultArray.Length;

                //Building Header
                byte[] headerParameter = CreateParamHeaderByteArray(LLRPParamType.ROSpecStopTrigger,
                                                                    (ushort)paramLength);
                ResultArray = LLRPMessage.MergeByteArrays(headerParameter, ResultArray);

                return ResultArray;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in ROSpecStopTriggerType GetByteArray: ", e);
            }
        }

        /// <summary>
        /// Parses the ByteArray from the RFID Device.
        /// </summary>
        /// <param name="paramByteArray">Entire ROSpec Stop Trigger ByteArray.</param>
        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                BitArray BitTriggerType = new BitArray(paramByteArray);
                byte[] bArr2 = new byte[1];
                bArr2 = LLRPMessage.GetParamByteArray(BitTriggerType, 32, 8, typeof(byte));
                stopTriggerType = (ROSpecStopTriggerType)bArr2[0];

                byte[] durVal = new byte[1];
                // The duration is at bit 64, which is byte 8, just after the header, the type and
                // the reserved bytes.
                durVal = LLRPMessage.GetParamByteArray(BitTriggerType, 64, 32, typeof(uint));
                durationTriggerValue = BitConverter.ToUInt32(durVal, 0);

                switch (stopTriggerType)
                {
                    default:
                        // nothing to do
                        break;
                    case ROSpecStopTriggerType.Duration:
                        break;
                }
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in ROSpecStopTriggerType SetByteArray: ", e);
            }
        }
    }

    /// <summary>
    /// Only periodMS is written; utcTime is never serialized. The encoded form is an 8-byte header
    /// plus period.
    /// </summary>
    internal struct PeriodicTriggerValue
    {
        internal uint periodMS;
        private UTCTimeStampParameter utcTime;

        internal PeriodicTriggerValue(uint periodMS)
        {
            this.periodMS = periodMS;
            this.utcTime = new UTCTimeStampParameter(0);
        }

        internal byte[] GetByteArray()
        {
            try
            {
                byte[] ResultArray = null;
                int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH; //Header length

                //Building Hold for Period
                BitArray holdForPeriodBitArr =
                    LLRPMessage.GetParamBitArray(sizeof(uint) * LLRPMessage.BITS_IN_A_BYTE,
                                                 BitConverter.GetBytes(periodMS));
                byte[] byteArr = new byte[4];
                holdForPeriodBitArr.CopyTo(byteArr, 0);
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, byteArr);

                paramLength = paramLength + ResultArray.Length;

                //Building Header
                byte[] headerParameter = CreateParamHeaderByteArray(LLRPParamType.PeriodicTriggerValue,
                                                                    (ushort)paramLength);
                ResultArray = LLRPMessage.MergeByteArrays(headerParameter, ResultArray);
                return ResultArray;
            }
            catch (Exception e)
            {
                throw new MsgFormatterException("Error in PeriodicTriggerValue GetByteArray: ", e);
            }
        }

        private static byte[] CreateParamHeaderByteArray(LLRPParamType paramType, ushort paramLength)
        {
            return LLRPParameters.CreateParamHeaderByteArray(paramType, paramLength);
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
            try
            {
                BitArray hFPeriod = new BitArray(paramByteArray);
                byte[] temp2 = new byte[4];
                temp2 = LLRPMessage.GetParamByteArray(hFPeriod, 32, 32, typeof(uint));
                periodMS = BitConverter.ToUInt32(temp2, 0);
            }
            catch (Exception e)
            {
                throw new MsgParserException("Error in PeriodicTriggerValue SetByteArray: ", e);
            }
        }
    }

    internal class AISpecParameters : LLRPParameters
    {
        internal AISpecStopTriggerParameters aiSpecStopTrigger = new AISpecStopTriggerParameters();
        internal ushort noOfAntennae = 1;
        internal ushort[] antennaIDs = new ushort[1];
        internal InventoryParameterSpecs invParamsSpecs = new InventoryParameterSpecs();

        public AISpecParameters()
        {
        }

        /// <summary>
        /// Always returns null, so an encoded ROSpec carries no AI spec content.
        /// </summary>
        internal byte[] GetByteArray()
        {
            return null;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
        }
    }

    internal class AISpecStopTriggerParameters : LLRPParameters
    {
        internal AISpecStopTriggerType stopTriggerTyp;

        internal uint durationTrigger;

        internal TagObservationTrigger tagObsrvation = new TagObservationTrigger();

        public AISpecStopTriggerParameters()
        {
        }

        /// <summary>
        /// Size is 4 header + 1 type + 3 reserved + 4 duration = 12 bytes, plus the tag observation
        /// parameter of 16 bytes when used, for a total of 28.
        /// </summary>
        internal byte[] GetByteArray()
        {
            // Length of the parameter's header in bytes: 16 bits length + 6 bits reserved+ 10 bits of TLV
            int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;
            byte[] gpiDataArray = null;
            byte[] tagObservData = null;

            //1 Byte - AISpecStopTrigger
            byte stopAISpec = (byte)stopTriggerTyp;
            paramLength = paramLength + sizeof(byte);

            //3 Bytes - 24Bits - Reserved
            byte[] reserved24Bits = new byte[3] { 0, 0, 0 };
            paramLength = paramLength + 3;

            //Building the RoDurationTrig Value
            byte[] prD = new byte[4];
            prD = BitConverter.GetBytes(durationTrigger);
            paramLength = paramLength + 4;

            switch (stopTriggerTyp)
            {
                case AISpecStopTriggerType.TagObservation:
                    tagObservData = tagObsrvation.GetByteArray();
                    paramLength = paramLength + tagObservData.Length;
                    break;
            }

            //Building HeaderParameter
            byte[] headerParameter = CreateParamHeaderByteArray
                (LLRPParamType.AISpecStopTriggerParameters, (ushort)paramLength);


            byte[] ResultArray = new byte[paramLength];
            headerParameter.CopyTo(ResultArray, 0);
            ResultArray[headerParameter.Length] = stopAISpec;
            ResultArray[headerParameter.Length + 1] = reserved24Bits[0];
            ResultArray[headerParameter.Length + 2] = reserved24Bits[1];
            ResultArray[headerParameter.Length + 3] = reserved24Bits[2];
            prD.CopyTo(ResultArray, headerParameter.Length + 1 + 3);
            // gpiDataArray is never assigned, so this branch is never taken.
            if (stopTriggerTyp == AISpecStopTriggerType.GPIwithtimeout && gpiDataArray != null)
            {
                gpiDataArray.CopyTo(ResultArray, headerParameter.Length + 1 + reserved24Bits.Length + prD.Length);
            }
            if (stopTriggerTyp == AISpecStopTriggerType.TagObservation)
            {
                tagObservData.CopyTo(ResultArray, headerParameter.Length + 1 + reserved24Bits.Length + prD.Length);
            }

            //ResultArray contains the Complete ByteArray for Inventory
            return ResultArray;
        }

        /// <summary>
        /// Fixed offsets: type at byte 4, duration at bytes 8 to 11, and any nested trigger from
        /// byte 12. The input must hold at least 12 bytes, or 28 for TagObservation.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] gpiTrigger = new byte[12];
            byte[] tagObsrv = new byte[16];
            byte[] temp2 = new byte[4];

            //1 Byte - AISpecStopTrigger
            byte x = paramByteArray[4];
            stopTriggerTyp = (AISpecStopTriggerType)x;

            //Building the duration trigger(4bytes)
            Array.Copy(paramByteArray, 8, temp2, 0, 4);
            durationTrigger = BitConverter.ToUInt32(temp2, 0);

            if (stopTriggerTyp == AISpecStopTriggerType.GPIwithtimeout)
            {
                Array.Copy(paramByteArray, 12, gpiTrigger, 0, gpiTrigger.Length);
            }

            if (stopTriggerTyp == AISpecStopTriggerType.TagObservation)
            {
                Array.Copy(paramByteArray, 12, tagObsrv, 0, tagObsrv.Length);
                tagObsrvation.SetByteArray(tagObsrv);
            }
        }
    }

    /// <summary>
    /// Encoded as a fixed 16 bytes: header 4, then type, tag count, attempts and idle time at 2
    /// bytes each, then a 4-byte timeout. BitConverter uses host byte order, which is little-endian
    /// on .NET Framework on x86.
    /// </summary>
    internal struct TagObservationTrigger
    {
        internal TagObsTriggerType triggerType;
        internal ushort numberOfTags;
        internal ushort numberOfAttempts;
        internal ushort idleTime;
        internal uint timeout;

        /// <summary>
        /// Tag-count form; the attempt count is left at 0.
        /// </summary>
        public TagObservationTrigger(TagObsTriggerType triggerType, ushort NoOfTags, ushort IdleTime, uint TimeOut)
        {
            this.triggerType = triggerType;
            this.numberOfTags = NoOfTags;
            this.numberOfAttempts = 0;
            this.timeout = TimeOut;
            this.idleTime = IdleTime;
        }

        /// <summary>
        /// Attempt-count form; the tag count and idle time are left at 0.
        /// </summary>
        public TagObservationTrigger(TagObsTriggerType triggerType, ushort NoOfAttempts, uint TimeOut)
        {
            this.triggerType = triggerType;
            this.numberOfTags = 0;
            this.numberOfAttempts = NoOfAttempts;
            this.timeout = TimeOut;
            this.idleTime = 0;
        }

        internal byte[] GetByteArray()
        {
            // Length of the parameter's header in bytes: 16 bits length + 6 bits reserved+ 10 bits of TLV
            int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            //2 Byte - Trigger Type
            byte[] triggerType = new byte[2];
            triggerType = BitConverter.GetBytes((ushort)this.triggerType);
            paramLength = paramLength + sizeof(ushort);

            //2 Byte - No. of the Tags
            byte[] numberTags = new byte[2];
            numberTags = BitConverter.GetBytes(this.numberOfTags);
            paramLength = paramLength + sizeof(ushort);

            //2 Byte - No. of Attempts
            byte[] numberAttempts = new byte[2];
            numberAttempts = BitConverter.GetBytes(this.numberOfAttempts);
            paramLength = paramLength + sizeof(ushort);

            //2 Byte - Idle Time
            byte[] idleTime = new byte[2];
            idleTime = BitConverter.GetBytes(this.idleTime);
            paramLength = paramLength + sizeof(ushort);

            //4 Byte - Timeout
            byte[] timeout = new byte[4];
            timeout = BitConverter.GetBytes(this.timeout);
            paramLength = paramLength + sizeof(uint);
            

            //Building HeaderParameter
            byte[] headerParameter = LLRPParameters.CreateParamHeaderByteArray(LLRPParamType.TagObservationTrigger, (ushort) paramLength);

            byte[] resultArray = new byte[paramLength];
            headerParameter.CopyTo(resultArray, 0);
            triggerType.CopyTo(resultArray, headerParameter.Length);
            numberTags.CopyTo(resultArray, headerParameter.Length + triggerType.Length); ;
            numberAttempts.CopyTo(resultArray, headerParameter.Length + triggerType.Length + numberTags.Length); ;
            idleTime.CopyTo(resultArray, headerParameter.Length + triggerType.Length + numberTags.Length + numberAttempts.Length); ;
            timeout.CopyTo(resultArray, headerParameter.Length + triggerType.Length + numberTags.Length + numberAttempts.Length + idleTime.Length); ;

            //ResultArray contains the Complete ByteArray for Inventory
            return resultArray;
        }

        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] triggerType = new byte[2];
            byte[] NoTags = new byte[2];
            byte[] NoAttempts = new byte[2];
            byte[] IdleTime = new byte[2];
            byte[] timeout = new byte[4];

            Array.Copy(paramByteArray, 4, triggerType, 0, 2);
            Array.Copy(paramByteArray, 4 + 2, NoTags, 0, 2);
            Array.Copy(paramByteArray, 4 + 2 + 2, NoAttempts, 0, 2);
            Array.Copy(paramByteArray, 4 + 2 + 2 + 2, IdleTime, 0, 2);
            Array.Copy(paramByteArray, 4 + 2 + 2 + 2 + 2, timeout, 0, 4);

            this.triggerType = (TagObsTriggerType)BitConverter.ToInt16(triggerType, 0);
            this.numberOfTags = BitConverter.ToUInt16(NoTags, 0);
            this.numberOfAttempts = BitConverter.ToUInt16(NoAttempts, 0);
            this.idleTime = BitConverter.ToUInt16(IdleTime, 0);
            this.timeout = BitConverter.ToUInt32(timeout, 0);
        }
    }

    internal class InventoryParameterSpecs : LLRPParameters
    {
        internal int inventoryParameterSpecID = 1;
        internal int protocolID = 1;
        internal RFTransmitterParameters rfTransmitterSettings = new RFTransmitterParameters(1, 0, 63);
        internal RFReceiverParameters rfReceiverSettings = new RFReceiverParameters(0);
        internal InventoryCommandParameter airProtocolInvCmdSettings = new InventoryCommandParameter();

        /// <summary>
        /// Layout is header, ID (4), protocol ID (4), transmitter, receiver, then the inventory
        /// command only when protocolID is 1.
        /// </summary>
        internal byte[] GetByteArray()
        {
            // Length of the parameter's header in bytes
            // 16 bits length + 6 bits reserved + 10 bits of TLV
            int paramLength = LLRPParameters.MIN_PARAMBYTES_LENGTH;

            //Id
            byte[] id = new byte[4];
            id = BitConverter.GetBytes(inventoryParameterSpecID);
            paramLength = paramLength + id.Length;

            //Protocol ID
            byte[] protocolID = new byte[4];
            protocolID = BitConverter.GetBytes(this.protocolID);
            paramLength = paramLength + protocolID.Length;

            //RF Transmitter
            byte[] transmitterParam = this.rfTransmitterSettings.GetByteArray();
            paramLength = paramLength + transmitterParam.Length;

            //RF Receiver
            byte[] receiverParam = this.rfReceiverSettings.GetByteArray();
            paramLength = paramLength + receiverParam.Length;

            byte[] airProtocolSpecParamBarray;
            switch (this.protocolID)
            {
                case 1:
                    airProtocolSpecParamBarray = this.airProtocolInvCmdSettings.GetByteArray();
                    paramLength = paramLength + airProtocolSpecParamBarray.Length;
                    break;
                default:
                    airProtocolSpecParamBarray = new byte[0];
                    break;
            }

            byte[] ResultArray;
            byte[] headerParameter = 
                CreateParamHeaderByteArray
                    (LLRPParamType.InventoryParameterSpecParameter, (ushort)paramLength);
            

            // This allocation is replaced by the merges that follow; the final size comes from the
            // merged arrays.
            ResultArray = new byte[paramLength];

            paramLength = 0;
            ResultArray = LLRPMessage.MergeByteArrays(headerParameter, id);
            ResultArray = LLRPMessage.MergeByteArrays(ResultArray, protocolID);
            ResultArray = LLRPMessage.MergeByteArrays(ResultArray, transmitterParam);
            ResultArray = LLRPMessage.MergeByteArrays(ResultArray, receiverParam);
            if (this.protocolID == 1)
            {
                ResultArray = LLRPMessage.MergeByteArrays(ResultArray, airProtocolSpecParamBarray);
            }

            return ResultArray;
        }

        /// <summary>
        /// Assumes a fixed 12-byte transmitter at byte 12 and an 8-byte receiver at byte 24. The
        /// input must hold at least 32 bytes, and the inventory command is not parsed.
        /// </summary>
        internal void SetByteArray(byte[] paramByteArray)
        {
            byte[] id = new byte[4];
            Array.Copy(paramByteArray, 4, id, 0, 4);
            this.inventoryParameterSpecID = BitConverter.ToInt32(id, 0);

            byte[] protocol_id = new byte[4];
            Array.Copy(paramByteArray, 1 * 4 + 4, protocol_id, 0, 4);
            this.protocolID = BitConverter.ToInt32(protocol_id, 0);

            byte[] rfTransmitterByteArr = new byte[12];
            Array.Copy(paramByteArray, 3 * 4, rfTransmitterByteArr, 0, 12);
            this.rfTransmitterSettings.SetByteArray(rfTransmitterByteArr);

            byte[] rfReceiverByteArr = new byte[8];
            Array.Copy(paramByteArray, 6 * 4, rfReceiverByteArr, 0, 8);
            this.rfReceiverSettings.SetByteArray(rfReceiverByteArr);
        }
    }
}
