using System;
using System.Collections;
using System.Text;

namespace TelbeLix
{
    /// <summary>
    /// The on-demand (synchronous) connection to an XR reader over the TCP byte stream (port 3000):
    /// full-field reads, antenna parameter blocks, reader status and the GPIO lines.
    ///
    /// Packets, as ByteStreamTransport frames them:
    ///   command:  0x01, node address 0, length - 1, opcode, flags 0, payload, checksum
    ///   response: 0x01, node address 0, length - 1, opcode, flags (bit 0: more packets follow),
    ///             status (0 = OK), payload, checksum
    /// The checksum is the low byte of the sum of all bytes before it. An input pin change comes
    /// unsolicited with opcode INPUT_PIN_CHANGE_NOTIFICATION and the pin bitmap in byte 5.
    ///
    /// Payloads (pins and ports are bitmaps, bit n for pin n; powers are 16 bit, high byte first):
    ///   GET_READER_STATUS    cmd: clear-reset flag; resp: major, minor, build, reset status,
    ///                        antenna 1-4 status, serial number (ASCII)
    ///   GET_PARAM_BLOCK      cmd: port; resp: port, read power, write power, EPC type mask, antenna
    ///                        combination, enabled
    ///   SET_PARAM_BLOCK      cmd: the same block
    ///   SET_SYSTEM_PARAMETER cmd: 1, port, active (antenna status) or 2, on (antenna check)
    ///   READ_FULL_FIELD      cmd: port; resp packets: records of tag type (0 Class-0, 1 Class-1,
    ///                        2 Gen-2), ID length, ID bytes
    ///   GET_PIN_LEVELS       resp: input bitmap, output bitmap
    ///   SET_OUTPUT_PINS      cmd: selected bitmap, values bitmap
    ///   NOTIFY_INPUT_PIN_CHANGE cmd: selected bitmap, minimum interval (100 ms units)
    /// </summary>
    internal class OnDemandReader
    {
        const byte START_BYTE = 0x01;
        const byte NODE_ADDRESS = 0x00;
        const int RESP_HEADER_LEN = 6;

        private ByteStreamTransport transport;
        private ILogger logger;

        public OnDemandReader(CommunicationSettings commSettings)
        {
            transport = (ByteStreamTransport)TransportFactory.GetReaderTransport(RFIDReader.ONDEMAND_MODE, commSettings);
            logger = Logger.GetInstance();
        }

        public void ConnectReader()
        {
            transport.Connect();
        }

        public void DisconnectReader()
        {
            transport.Disconnect();
        }

        public bool IsConnected()
        {
            return transport.IsConnected();
        }

        public void RegisterForManagementEvents(ManagementEventHandler handler)
        {
            transport.RegisterForTransportManagementEvents(handler);
        }

        public void UnRegisterForManagementEvents(ManagementEventHandler handler)
        {
            transport.UnRegisterForTransportManagementEvents(handler);
        }

        public void RegisterForGPIStatusEvents(GPIStatusEventHandler handler)
        {
            transport.RegisterForGPIStatusEvents(handler);
        }

        public void UnRegisterForGPIStatusEvents(GPIStatusEventHandler handler)
        {
            transport.UnRegisterForGPIStatusEvents(handler);
        }

        public XRReaderStatus GetXRReaderStatus(bool clearResetStatus)
        {
            byte[] payload = Execute(CommandOpCodes.GET_READER_STATUS, new byte[] { (byte)(clearResetStatus ? 1 : 0) });
            if (payload.Length < 8)
            {
                throw new ApiException("Invalid reader status received from the reader");
            }
            XRReaderStatus status = new XRReaderStatus();
            status.majorVersionNo = payload[0].ToString();
            status.minorVersionNo = payload[1].ToString();
            status.buildNo = payload[2].ToString();
            status.resetStatus = payload[3];
            status.antenna1Status = payload[4];
            status.antenna2Status = payload[5];
            status.antenna3Status = payload[6];
            status.antenna4Status = payload[7];
            status.serialNo = Encoding.ASCII.GetString(payload, 8, payload.Length - 8);
            return status;
        }

        public Antenna GetParameterBlock(int portNum)
        {
            byte[] payload = Execute(CommandOpCodes.GET_PARAM_BLOCK, new byte[] { (byte)portNum });
            if (payload.Length < 8)
            {
                throw new ApiException("Invalid parameter block received for antenna " + portNum);
            }
            Antenna antenna = new Antenna();
            antenna.PortNum = payload[0];
            antenna.ReadPowerGain = (payload[1] << 8) | payload[2];
            antenna.WritePowerGain = (payload[3] << 8) | payload[4];
            antenna.EpcType = payload[5];
            antenna.AntennaCombination = payload[6];
            antenna.Enabled = payload[7] != 0;
            return antenna;
        }

        public int SetParameterBlock(Antenna antenna)
        {
            byte[] block = new byte[] {
                (byte)antenna.PortNum,
                (byte)(antenna.ReadPowerGain >> 8), (byte)antenna.ReadPowerGain,
                (byte)(antenna.WritePowerGain >> 8), (byte)antenna.WritePowerGain,
                (byte)antenna.EpcType,
                (byte)antenna.AntennaCombination,
                (byte)(antenna.Enabled ? 1 : 0) };
            Execute(CommandOpCodes.SET_PARAM_BLOCK, block);
            return 0;
        }

        public void ConfigureAntennae(Hashtable antennae)
        {
            foreach (Antenna antenna in antennae.Values)
            {
                SetParameterBlock(antenna);
            }
        }

        public void SetAntennaStatus(int portNum, bool active)
        {
            Execute(CommandOpCodes.SET_SYSTEM_PARAMETER, new byte[] { 1, (byte)portNum, (byte)(active ? 1 : 0) });
        }

        public int SetAntennaCheck(bool enable)
        {
            Execute(CommandOpCodes.SET_SYSTEM_PARAMETER, new byte[] { 2, (byte)(enable ? 1 : 0) });
            return 0;
        }

        public TagList ReadFull(int portNum)
        {
            IList packets = Send(CommandOpCodes.READ_FULL_FIELD, new byte[] { (byte)portNum });
            TagList tags = new TagList();
            foreach (byte[] packet in packets)
            {
                CheckStatus(packet);
                int i = RESP_HEADER_LEN;
                int end = packet.Length - 1;
                while (i + 2 <= end)
                {
                    int tagType = packet[i];
                    int idLength = packet[i + 1];
                    byte[] id = new byte[idLength];
                    Array.Copy(packet, i + 2, id, 0, idLength);
                    i += 2 + idLength;

                    Tag tag = new Tag();
                    tag.TagIdBytes = id;
                    tag.TagId = BitConverter.ToString(id).Replace("-", "");
                    tag.TagLength = idLength;
                    tag.TagType = tagType == 0 ? RFIDReader.EPC_CLASS0 : (tagType == 1 ? RFIDReader.EPC_CLASS1 : RFIDReader.EPC_GEN2);
                    tag.TagSourcePort = portNum;
                    tag.TagSource = portNum.ToString();
                    tag.Timestamp = DateTime.Now;
                    tag.ReadCount = 1;
                    if (!tags.Contains(tag.TagId))
                    {
                        tags.Add(tag);
                    }
                }
            }
            return tags;
        }

        public void GetPinLevels(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            byte[] payload = Execute(CommandOpCodes.GET_PIN_LEVELS, new byte[0]);
            if (payload.Length < 2)
            {
                throw new ApiException("Invalid pin levels received from the reader");
            }
            inputPinsStatus = FromBitmap(payload[0], RFIDReader.NO_INPUT_LINES);
            outputPinsStatus = FromBitmap(payload[1], RFIDReader.NO_OUTPUT_LINES);
        }

        public void SetOutputPinLevels(bool[] selectedPins, bool[] setValues)
        {
            Execute(CommandOpCodes.SET_OUTPUT_PINS, new byte[] { ToBitmap(selectedPins), ToBitmap(setValues) });
        }

        public void SetInputChangeNotification(bool[] selectedPins, byte interval)
        {
            Execute(CommandOpCodes.NOTIFY_INPUT_PIN_CHANGE, new byte[] { ToBitmap(selectedPins), interval });
        }

        /// <summary>
        /// Gains are kept by the reader in decimal (milliwatt) form; AntennaConfig holds dBm.
        /// </summary>
        public static int ConvertDBPowerToDecimal(uint powerInDB)
        {
            return (int)Math.Round(Math.Pow(10.0, powerInDB / 10.0));
        }

        public static int ConvertDecimalPowerToDB(int decimalPower)
        {
            if (decimalPower <= 0)
            {
                return 0;
            }
            return (int)Math.Round(10.0 * Math.Log10(decimalPower));
        }

        private static byte ToBitmap(bool[] pins)
        {
            byte bitmap = 0;
            for (int i = 0; pins != null && i < pins.Length && i < 8; i++)
            {
                if (pins[i])
                {
                    bitmap |= (byte)(1 << i);
                }
            }
            return bitmap;
        }

        private static bool[] FromBitmap(byte bitmap, int count)
        {
            bool[] pins = new bool[count];
            for (int i = 0; i < count; i++)
            {
                pins[i] = (bitmap & (1 << i)) != 0;
            }
            return pins;
        }

        /// <summary>
        /// Sends one command and returns the reply packets. Transport failures come back as
        /// ApiException with the transport's exception inside (its message tells a TIMEOUT).
        /// </summary>
        private IList Send(CommandOpCodes opCode, byte[] payload)
        {
            byte[] packet = new byte[payload.Length + 6];
            packet[0] = START_BYTE;
            packet[1] = NODE_ADDRESS;
            packet[2] = (byte)(packet.Length - 1);
            packet[3] = (byte)opCode;
            packet[4] = 0;
            Array.Copy(payload, 0, packet, 5, payload.Length);
            int sum = 0;
            for (int i = 0; i < packet.Length - 1; i++)
            {
                sum += packet[i];
            }
            packet[packet.Length - 1] = (byte)sum;
            try
            {
                return (IList)transport.SendCommand(packet);
            }
            catch (ApiException e)
            {
                logger.Error("OnDemand command " + opCode + " failed: " + e.Message);
                throw new ApiException("OnDemand command " + opCode + " failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// Sends one command and returns the payload of its reply (several packets joined).
        /// </summary>
        private byte[] Execute(CommandOpCodes opCode, byte[] payload)
        {
            IList packets = Send(opCode, payload);
            ArrayList data = new ArrayList();
            foreach (byte[] packet in packets)
            {
                CheckStatus(packet);
                for (int i = RESP_HEADER_LEN; i < packet.Length - 1; i++)
                {
                    data.Add(packet[i]);
                }
            }
            return (byte[])data.ToArray(typeof(byte));
        }

        private static void CheckStatus(byte[] packet)
        {
            if (packet.Length < RESP_HEADER_LEN + 1)
            {
                throw new ApiException("Invalid response packet from the reader");
            }
            if (packet[5] != 0)
            {
                throw new ApiException("The reader refused command " + (CommandOpCodes)packet[3] + ", status " + packet[5], packet[5]);
            }
        }
    }
}
