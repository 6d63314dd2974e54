/*
 * Drives an RD5000 RFID reader over LLRP. Each command is built by LLRPCmdFormatter, sent through
 * a single LLRPByteStreamTransport, and only the first packet of the reply is parsed by
 * LLRPResponseParser. Construction loads the IP address and port, from an XML config or from
 * explicit arguments. Init builds the transport and two ROSpec definitions, and Connect opens the
 * transport, registers the ROSpecs through InitRFIDReader, pushes the host clock and starts status
 * monitoring. On-demand reads enable and start one ROSpec and then fetch a report, continuous
 * reads drive the other ROSpec, and tag reads and writes add, enable and then delete a temporary
 * AccessSpec. Reader status, read mode, the RFID module flag, the sensor flags and the cached
 * antennas are shared state, and many exchanges are serialized on executeLock.
 */
using System;
using System.Collections;
using System.Threading;

// Xml Dependencies 
using System.Xml;

using System.Text.RegularExpressions;
using System.IO;
using System.Net;

namespace TelbeLix
{
    /// <summary>
    /// This class represent the RD5000 RFID Reader.
    /// </summary>
    internal class ReaderRD5000 : Reader
    {
        /// <summary>
        /// private const uint ID for specifying RoSpecAuto
        /// </summary>
        private const uint idRoSpecAuto = 2;

        /// <summary>
        /// private const uint ID for specifying RoSpecOnDemand
        /// </summary>
        private const uint idRoSpecOnDemand = 1;
        
        /// <summary>
        /// static Hashtable containing the mapping of LLRP Commands and corresponding Response types.
        /// </summary>
        internal static Hashtable msgTypeCmdRespHash = new Hashtable();

        /// <summary>
        /// The single transport every command goes through. It is created in Init and is null until
        /// then, which AddRoSpec, AddAccessSpec, CheckReaderStatus and CommandTimeout test before
        /// use. Other helpers dereference it directly, so they must only run after Init.
        /// </summary>
        LLRPByteStreamTransport transport = null;

        /// <summary>
        ///  To represent autonomous ROSpec.
        /// </summary>
        private ROSpecParameters roSpecAuto = null;

        /// <summary>
        ///  To represent ondemand ROSpec.
        /// </summary>
        private ROSpecParameters roSpecOnDemand = null;

        /// <summary>
        /// RFID Module Status of the RD5000
        /// </summary>
        private bool rfidModule = false;

        /// <summary>
        /// Property to Set Rfid Module Status.
        /// </summary>
        private bool RfidModuleStatus
        {
            get
            {
                return rfidModule;
            }
            set
            {
                // A refresh happens only on a change from false to true. With the module newly on,
                // the antenna list and reader info are read back from the device. Setting true
                // again, or setting false, only stores the value and sends nothing. Disconnect,
                // DisableRFIDModule and CheckReaderStatus rely on this to clear the flag without
                // any traffic.
                if ((rfidModule != value) && (value != false))
                {
                    // The flag is stored before the refresh calls because SetAntennas returns at
                    // once while RfidModuleStatus still reads false. Moving this assignment below
                    // them would leave m_Antennas unfilled.
                    rfidModule = value;
                    // Failures in either refresh are logged and swallowed, so the setter does not
                    // propagate device errors. The second refresh still runs when the first one
                    // fails.
                    try
                    {
                        SetAntennas();
                    }
                    catch (Exception err)
                    {
                        logger.Info(m_ReaderName + ": EnableRFIDModule : Unable to set Antennae" + err.Message);
                    }
                    try
                    {
                        SetReaderInfo();
                    }
                    catch (Exception e)
                    {
                        logger.Info(m_ReaderName + ": EnableRFIDModule : Unable to set ReaderInfo" + e.Message);
                    }
                }
                else
                {
                    rfidModule = value;
                }
            }
        }

        /// <summary>
        /// To set CommunicationSettings to be initialized for connection to be set.
        /// </summary>
        private LLRPCommunicationSettings comSettings = null;

        /// <summary>
        /// Flag to control ProximitySensor.
        /// </summary>
        private bool isProximitySensorOn = false;

        /// <summary>
        /// Flag to control MotionSensor.
        /// </summary>
        private bool isMotionSensorOn = false;

       
        /// <summary>
        /// Static Method to fill hash tables mapping LLRP Commands to corresponding Response types.
        /// </summary>
        private static void FillMsgTypeCmdRespHash()
        {
            // Fills a map from each LLRP request type to the message type expected in reply.
            // GET_REPORT maps to RO_ACCESS_REPORT, and CUSTOM_MESSAGE maps to itself because
            // vendor replies come back as custom messages. An exception part way through is
            // swallowed, which would leave the table partly filled.
            try
            {
            msgTypeCmdRespHash[LLRPMessageType.START_ROSPEC] = LLRPMessageType.START_ROSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.ADD_ROSPEC] = LLRPMessageType.ADD_ROSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.ENABLE_ROSPEC] = LLRPMessageType.ENABLE_ROSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.STOP_ROSPEC] = LLRPMessageType.STOP_ROSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.GET_ROSPEC_SPECS] = LLRPMessageType.GET_ROSPEC_SPECS_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.DELETE_ROSPEC] = LLRPMessageType.DELETE_ROSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.GET_REPORT] = LLRPMessageType.RO_ACCESS_REPORT;
            msgTypeCmdRespHash[LLRPMessageType.GET_READER_CAPABILITIES] = LLRPMessageType.GET_READER_CAPABILITIES_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.SET_READER_CONFIG] = LLRPMessageType.SET_READER_CONFIG_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.GET_READER_CONFIG] = LLRPMessageType.GET_READER_CONFIG_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.ADD_ACCESSSPEC] = LLRPMessageType.ADD_ACCESSSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.ENABLE_ACCESSSPEC] = LLRPMessageType.ENABLE_ACCESSSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.DISABLE_ACCESSSPEC] = LLRPMessageType.DISABLE_ACCESSSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.DELETE_ACCESSSPEC] = LLRPMessageType.DELETE_ACCESSSPEC_RESPONSE;
            msgTypeCmdRespHash[LLRPMessageType.CUSTOM_MESSAGE] = LLRPMessageType.CUSTOM_MESSAGE;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Schema that ReadConfig validates a config stream against before reading any value. The
        /// root is ReaderConfig, holding one EthernetSettings and an optional ReaderInfo with
        /// ReaderName, Description and Model. EthernetSettings must contain an IPAddress and an
        /// integer TcpPort. The IPAddress pattern limits each of the four dot-separated groups to
        /// one to three digits and does not check numeric ranges.
        /// </summary>
        static string m_XSDValidateStr = 
        @"<?xml version='1.0' encoding='utf-8' ?>
            <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
	            <xs:simpleType name='ipV4AddrType'>
		            <xs:restriction base='xs:string'>
			            <xs:pattern value='[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}' />
		            </xs:restriction>
	            </xs:simpleType>
	            <xs:complexType name='EthernetSettingsType'>
		            <xs:all maxOccurs='1' minOccurs='1'>
			            <xs:element name='IPAddress' type='ipV4AddrType' />
			            <xs:element name='TcpPort' type='xs:integer' />
		            </xs:all>
	            </xs:complexType>
	            <xs:complexType name='ReaderInfoType'>
		            <xs:all maxOccurs='1' minOccurs='0'>
			            <xs:element name='ReaderName' type='xs:string' />
			            <xs:element name='Description' type='xs:string' />
			            <xs:element name='Model' type='xs:string' />
		            </xs:all>
	            </xs:complexType>
	            <xs:element name='ReaderConfig'>
		            <xs:complexType>
			            <xs:all>
				            <xs:element name='EthernetSettings' type='EthernetSettingsType' maxOccurs='1' minOccurs='1' />
				            <xs:element name='ReaderInfo' type='ReaderInfoType' maxOccurs='1' minOccurs='0' />
			            </xs:all>
		            </xs:complexType>
	            </xs:element>
            </xs:schema>"; 
        /// <summary>
        /// This func returns string containg XML schema definition for RD5000.
        /// </summary>
        internal static string XSDString
        {
            // Returns the same schema text that ReadConfig validates against, so outside code can
            // check a config with the identical rules.
            get
            {
                return m_XSDValidateStr;
            }
        }


        /// <summary>
        /// Static Constructor 
        /// </summary>
        static ReaderRD5000()
        {
            // A static constructor runs once, before the first use of the type, so the
            // command-to-response table is filled before any instance sends anything.
            FillMsgTypeCmdRespHash();
        }
       
        /// <summary>
        /// Non static Constructor to intialize RD5000.
        /// </summary>
        public ReaderRD5000(string readerName, Stream configStream):base(readerName, configStream)
        {
            // C# runs field initializers such as tcpPort = 4000 before the base constructor is
            // called. Any values the base constructor stores through this class's overrides, for
            // example ReadConfig, are therefore not reset afterwards, and the log line below
            // reports them.
            try
            {
                logger.Info(m_ReaderName + ": Initializing Reader...");  
                // m_Model is assigned after the base constructor returns. It therefore replaces
                // any model parsed from the config during base construction, and the reader always
                // reports RD5000.
                m_Model = ReaderModel.RD5000;
                m_ReadMode = ReadMode.ONDEMAND;
                SetTagTypesSupported( );
                logger.Info(m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " TCPPortNumber : " + tcpPort.ToString() );
                logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (ReaderException e1)
            {
                // A ReaderException is logged and rethrown as the same object. Any other exception
                // is wrapped below, so callers of this constructor see only ReaderException types.
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.Message);
                logger.Error("Error" + e1.StackTrace);
                if (e1.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.InnerException.Message);
                    logger.Error("Error" + e1.InnerException.StackTrace);
                }
                throw e1;
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.Message);
                logger.Error("Error" + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.InnerException.Message);
                    logger.Error("Error" + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in constructing ReaderRD5000", e);
            }
        }

        /// <summary>
        /// constructor to intialize RD5000.
        /// </summary>
        public ReaderRD5000(string readerName, string configStream): base(readerName, configStream) 
        {
            // Same steps as the Stream overload, except that the config is handed to the base
            // constructor as a string. Errors are logged at Info level and then translated the
            // same way.
            try
            {
                logger.Info(m_ReaderName + ": Initializing Reader...");
                m_Model = ReaderModel.RD5000;
                m_ReadMode = ReadMode.ONDEMAND;
                SetTagTypesSupported( );
                logger.Info(m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " TCPPortNumber : " + tcpPort.ToString() );
                logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (ReaderException e1)
            {
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.Message);
                logger.Error("Error" + e1.StackTrace);
                if (e1.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.InnerException.Message);
                    logger.Error("Error" + e1.InnerException.StackTrace);
                }
                throw e1;
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.Message);
                logger.Info("Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.InnerException.Message);
                    logger.Info("Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in constructing ReaderRD5000", e);
            }
        }

        // IP of the reader
        private string ipAddress = String.Empty;
        // Port to be used of the reader
        private int tcpPort = 4000;
        /// <summary>
        /// Filled from the optional COMPort and BaudRate config elements when they are present.
        /// Otherwise the defaults shown here stay.
        /// </summary>
        private string comPort = "COM7";
        private string baudRate = "57600";
        /// <summary>
        /// Guards exchanges on the shared transport so that a request and its reply from one thread
        /// are not interleaved with another thread's. Monitor locks are re-entrant for the same
        /// thread, so methods that hold this lock, such as Connect, can call helpers that lock it
        /// again.
        /// </summary>
        private object executeLock = new object();
        /// <summary>
        /// Last interval passed to EnableProximitySensor, and 1000 ms until then. It is stored even
        /// when the enable command later fails.
        /// </summary>
        private int proximityTimeIntervalMS = 1000;
        /// <summary>
        /// Last interval passed to EnableMotionSensor, and 1000 ms until then. Like the proximity
        /// interval, it is stored before the command is sent.
        /// </summary>
        private int motionTimeIntervalMS = 1000;

        /// <summary>
        /// Non static Constructor to intialize RD5000.
        /// </summary>
        /// <param name="readerName">Name of the Reader</param>
        /// <param name="ipAddress">IP Address of the reader (e.g., "192.168.0.20").</param>
        /// <param name="port">TCP Port to connect to the reader (e.g., 5084, 5085).</param>
        public ReaderRD5000(string readerName, string ipAddress, int port) : base(readerName)
        {
            // Unlike the config constructors, this path validates the address and port itself and
            // calls Init directly, since no config stream supplies them. A timeout or validation
            // failure escapes after logging.
            try
            {
                logger.Info(m_ReaderName + ": Initializing Reader...");   
                logger.Info(m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " TCPPortNumber : " + tcpPort.ToString() );
                m_Model = ReaderModel.RD5000;
                //Validate ipAddress and port
                ValidateIpAddress(ipAddress);
                // Each value is stored only after its own validation passes. A rejected port
                // therefore throws after ipAddress is already set, but before Init, so no
                // transport is created.
                this.ipAddress = ipAddress;
                ValidatePort(port);
                this.tcpPort = port;
                // Init must follow both assignments because it copies ipAddress and tcpPort into
                // the communication settings from which the transport is built.
                Init();
                m_ReadMode = ReadMode.ONDEMAND;
                SetTagTypesSupported( );
                logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (ReaderException e1)
            {
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.Message);
                logger.Error("Error" + e1.StackTrace);
                if (e1.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e1.InnerException.Message);
                    logger.Error("Error" + e1.InnerException.StackTrace);
                }
                throw e1;
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.Message);
                logger.Info("Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in constructing ReaderRD5000: " + e.InnerException.Message);
                    logger.Info("Error " + e.InnerException.StackTrace);
                }
                // In this constructor, exceptions that are not ReaderException are rethrown
                // unchanged rather than wrapped, unlike the two config constructors.
                throw e;
            }
        }

        /// <summary>
        /// The array is assigned through the type name, so it is a static field on Reader shared by
        /// every reader instance in the process, not this reader alone. Each constructor overwrites
        /// it with the same four types.
        /// </summary>
        private void SetTagTypesSupported()
        {
            Reader.m_TagTypesSupported = new TagType[] { TagType.EPCClass0, TagType.EPCClass1, 
                                                            TagType.EPClass0_PLUS, TagType.EPCClass1_GEN2};
        }
		#region Internal Methods
        ///<summary>
        /// Function to set Reader Info for the RD5000
        /// </summary>
        protected override void SetReaderInfo()
        {
            try
            {
                // ONLINE is required. InitRFIDReader sets it before it calls this method, and the
                // RfidModuleStatus setter reaches this method only after a connection exists.
                if (ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is not connected");
                }
                // Requests general device capabilities and keeps the parsed result as
                // m_ReaderInfo. No lock is taken here, so callers that need serialization must
                // hold executeLock.
                m_ReaderInfo = GetReaderCap(GetReaderCapReqData.GeneralDeviceCapabilities);
            }
            catch (LLRPException le)
            {
                logger.Info(m_ReaderName + ": SetReaderInfo: Error " + le.Message);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": Error in SetReaderInfo " + e.Message);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": Error in SetReaderInfo " + e.InnerException.Message);
                }
                throw new InternalErrorException("Error in Setting ReaderInfo : " + e.Message);
            }
            
        }

        /// <summary>
        /// Follows the shape shared by the command helpers below. It formats the request, rejects a
        /// missing or too-short byte array, sends it, takes the first packet of the reply list,
        /// parses it, and throws when the parser reports ROSPEC_ERROR.
        /// </summary>
        private ReaderInfo GetReaderCap(GetReaderCapReqData reqData)
        {
            // The ID returned here is not passed to the formatter or used anywhere else in this
            // method.
            LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;

            commandBytes = LLRPCmdFormatter.FormatGetCapabilities(reqData);

            // Rejects a null array, or one shorter than LLRPMessage.MIN_MSGBYTES_LENGTH, before
            // anything reaches the transport. Bad formatter output therefore fails locally instead
            // of on the device.
            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Commnd byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException ce)
            {
                throw new CommunicationException("Failed to send cmd Get reader capabilitites ", ce);
            }

            // Only the first packet in the list is parsed. Any further packets the transport
            // returns are ignored.
            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode;
            ReaderInfo readerInfo ; readerInfo = new ReaderInfo();

            readerInfo = LLRPResponseParser.ParseRespGetReaderCapabilities(wholeRespPacket, out statusType, out eCode);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Enable ROspec:" + eCode.ToString());
            }

            return readerInfo;
        }

        /// <summary>
        /// Holds executeLock for the whole exchange. SetAntennaConfiguration is its only caller in
        /// this class and relies on the returned status being SUCCESS before it updates the cached
        /// antennas.
        /// </summary>
        private RespStatus SetReaderConfig(AntennaPropertiesParam[] antennaeProperties, AntennaConfigurationParam[] antennaeConfig)
        {
            lock (executeLock)
            {
                LLRPMessage.GetMessageID();
                byte[] commandBytes = null;
                RespStatus statusType = RespStatus.ROSPEC_ERROR;

                commandBytes = LLRPCmdFormatter.FormatSetReaderConfig(antennaeProperties, antennaeConfig);

                if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
                {
                    throw new InvalidParameterException("Invalid Commnd byte array");
                }
                IList respList = null;
                try
                {
                    respList = (IList)transport.SendCommand(commandBytes);
                }
                catch (System.TimeoutException te)
                {
                    String respProc = "TimeOut Error";
                    throw new LLRPException(respProc, te);
                }
                catch (CommunicationException ce)
                {
                    throw new CommunicationException("Failed to send cmd Set Reader Config ", ce);
                }

                if ((respList == null) || (respList.Count == 0))
                {
                    throw new CommunicationException("Failed to receive response from the reader. ");
                }

                RespPacket resp = (RespPacket)respList[0];

                byte[] wholeRespPacket = resp.GetWholePacket();

                ErrorCode eCode;
                // The reply carries no payload of interest; only the status and error code are
                // taken from it.
                LLRPResponseParser.ParseRespSetReaderConfig(wholeRespPacket, out statusType, out eCode);

                if (statusType == RespStatus.ROSPEC_ERROR)
                {
                    throw new InternalErrorException("Failed to Enable ROspec:" + eCode.ToString());
                }

                return statusType;
            }
            
        }

        /// <summary>
        /// Unlike the other helpers, this one wraps any send failure other than a timeout as a
        /// CommunicationException, not only transport CommunicationExceptions. It takes no lock.
        /// </summary>
        private void GetReaderConfig(GetReaderConfigReqData reqData, ushort antennaID, ushort gpiPortNum, out AntennaPropertiesParam[] antennaeProperties, out AntennaConfigurationParam[] antennaeConfig)
        {
            LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;

            // SetAntennas calls this with GetReaderConfigReqData.All, antenna ID 1 and GPI port 0.
            commandBytes = LLRPCmdFormatter.FormatGetReaderConfig(reqData, antennaID, gpiPortNum);

            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Command byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (Exception e)
            {
                string errMsg = "Failed to issue command Get Reader Config" + 
                                e.Message;
                throw new CommunicationException(errMsg, e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode;
            // Both out arrays come straight from the parser. SetAntennas treats a null in either
            // one as having no device configuration and falls back to defaults.
            LLRPResponseParser.ParseRespGetReaderConfig(wholeRespPacket, out statusType, out eCode,out antennaeProperties,out antennaeConfig);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Get Reader Config:" + eCode.ToString());
            }
        }

        /// <summary>
        /// Encodes the selected tag classes as bit flags: Class0 adds 1, Class1 adds 2 and Gen2
        /// adds 4. For example, Class1 plus Gen2 gives 6 and Class0 alone gives 1. EPClass0_PLUS
        /// adds nothing.
        /// </summary>
        private int GetEPCType(ArrayList tagTypes)
        {
            int epcType = 0;

            if (tagTypes.Contains(TagType.EPCClass0))
            {
                epcType += 1;
            }
            if (tagTypes.Contains(TagType.EPCClass1))
            {
                epcType += 2;
            }
            if (tagTypes.Contains(TagType.EPCClass1_GEN2))
            {
                epcType += 4;
            }

            // All three classes together sum to 1 + 2 + 4 = 7, which is reported as 0. An empty
            // list also yields 0, so 0 stands for either all three classes or none.
            if (epcType == 7)
            {
                epcType = 0;
            }

            return epcType;
        }

        /// <summary>
        /// Reports a fixed capability set for this model. The exciter, antenna ports and RFID
        /// module are present. Motion and proximity sensors, battery, charging, button, shift
        /// position and I/O pins are reported absent. All eleven arguments are bool, so their order
        /// in the constructor call decides their meaning.
        /// </summary>
        private void InitReaderCapability()
        {
            try
            {
                bool hasExciterCapability = true;
                bool hasAntennaPortCapability = true;
                bool hasMotionSensor = false;
                bool hasProximitySensor = false;
                bool hasBatteryStatus = false;
                bool hasChargingStatusNotification = false;
                bool hasButtonNotification =false;
                bool hasShiftPositionNotification = false;
                bool hasInputpins = false;
                bool hasOutputpins = false;
                bool hasRFIDModule = true;
                m_ReaderCapability = new ReaderCapability(hasExciterCapability,
                                                            hasAntennaPortCapability,
                                                            hasMotionSensor,
                                                            hasProximitySensor,
                                                            hasBatteryStatus,
                                                            hasChargingStatusNotification,
                                                            hasButtonNotification,
                                                            hasShiftPositionNotification,
                                                            hasInputpins,
                                                            hasOutputpins,
                                                            hasRFIDModule);

              }
            catch (Exception)
            {
                // A failure leaves m_ReaderCapability as it was and is not reported.
                return;
            }
        }

        /// <summary>
        /// Expands the reader's EPC classes into API tag types. CLASS0 yields both EPCClass0 and
        /// EPClass0_PLUS, so a list of CLASS0 and CLASS1_GEN2 becomes three entries. Values outside
        /// the three cases are dropped. The list must hold only EPCTagType values, or ToArray
        /// throws InvalidCastException.
        /// </summary>
        private ArrayList ConvertEPCTagTypeToTagType(ArrayList tagTypesList)
        {
            ArrayList ret = new ArrayList();

            foreach (EPCTagType val in (EPCTagType[])tagTypesList.ToArray(typeof(EPCTagType)))
            {
                switch (val)
                {
                    case EPCTagType.CLASS0:
                        ret.Add(TagType.EPCClass0);
                        ret.Add(TagType.EPClass0_PLUS);
                        break;
                    case EPCTagType.CLASS1:
                        ret.Add(TagType.EPCClass1);
                        break;
                    case EPCTagType.CLASS1_GEN2:
                        ret.Add(TagType.EPCClass1_GEN2);
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Always replaces whatever the reference held with a new ROSpec that has a periodic start
        /// trigger. The value passed as stopDuration becomes StartTriggerPeriodMS. Init passes 1
        /// for the autonomous spec and 0 for the on-demand spec.
        /// </summary>
        internal void InitROSpec(ref ROSpecParameters parameter, uint stopDuration, uint specID)
        {
            parameter = new ROSpecParameters();
            parameter.ROStartTriggerType = ROSpecStartTriggerType.Periodic;
            parameter.StartTriggerPeriodMS = stopDuration;
            parameter.roSpecID = specID;

        }

        /// <summary>
        /// Called by Connect after the transport connects, and by CheckReaderStatus after an
        /// internal error other than a disabled module. It registers both ROSpecs, marks the reader
        /// ONLINE, reads module and read-mode state, and refreshes reader info and antennas.
        /// </summary>
        internal void InitRFIDReader()
        {
            try
            {
                // Both specs must exist on the device before anything enables, starts, stops or
                // deletes them by ID. AddRoSpec returns SUCCESS without sending when a spec is
                // null.
                AddRoSpec(roSpecAuto);
                AddRoSpec(roSpecOnDemand);

                // ONLINE is set here, before the module and mode queries, because
                // GetRFIDModuleStatus and GetReadModeStatus throw while the status is anything
                // else.
                m_ReaderStatus = ReaderStatus.ONLINE;
                try
                {
                    // A failed query leaves the flag unchanged. Going through the property means
                    // that a change from false to true also refreshes antennas and reader info at
                    // this point.
                    RfidModuleStatus = GetRFIDModuleStatus();
                }
                catch
                {

                }
                // With the module off, the mode is forced to on-demand. With it on, a previous
                // AUTONOMOUS is kept only if the device reports that continuous reading is active.
                // Any other mode is set to on-demand.
                if (!RfidModuleStatus)
                {
                    m_ReadMode = ReadMode.ONDEMAND;
                }
                else
                {
                    try
                    {
                        if (m_ReadMode == ReadMode.AUTONOMOUS)
                        {
                            // The mode is set to ONDEMAND first, so a query failure swallowed
                            // below leaves on-demand rather than a stale AUTONOMOUS.
                            m_ReadMode = ReadMode.ONDEMAND;
                            if (GetReadModeStatus())
                            {
                                m_ReadMode = ReadMode.AUTONOMOUS;
                            }
                        }
                        else
                            ReadMode = ReadMode.ONDEMAND;
                    }
                    catch
                    {

                    }
               }
            }
            catch (Exception e)
            {
                // Only failures in adding the specs, or other errors not already swallowed, reach
                // this point. They are rethrown as CommunicationException, and the refreshes below
                // do not run.
                logger.Info(m_ReaderName + ": Error in InitRFIDReader() : " + e.Message);
                throw new CommunicationException("Error in initializing Reader Settings", e);
            }

            // Reader info and antennas are refreshed again whatever happened above, and failures
            // are ignored. They may already have been refreshed once by the RfidModuleStatus
            // setter.
            try
            {
                SetReaderInfo();   
            }
            catch
            { }
            try
            {
                SetAntennas();
            }
            catch
            { }

        }

        /// <summary>
        /// Checks that the transport is connected rather than checking ReaderStatus. This lets
        /// InitRFIDReader call it before ONLINE is set.
        /// </summary>
        internal RespStatus AddRoSpec(ROSpecParameters parameter)
        {
            if (transport == null || (transport.IsConnected() == false))
            {
                throw new CommunicationException("Reader is disconnected");
            }
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.SUCCESS;
            ErrorCode errorType = ErrorCode.No_Error;
            // A null spec returns SUCCESS without any traffic, so the caller cannot tell it apart
            // from a real add.
            if (parameter != null)
            {
                commandBytes = LLRPCmdFormatter.FormatAddROSpec(parameter);
            }
            else
            {
                return statusType;
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException ce)
            {
                string errMsg = "Failed to send command AddROSpec ''\n" +
                                ce.Message;
                throw new CommunicationException(errMsg, ce);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            // The parser fills both outs, and only ROSPEC_ERROR is treated as failure. The error
            // code is appended to the exception text as its enum name.
            LLRPResponseParser.ParseRespAddROSpec(wholeRespPacket, out statusType, out errorType);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Unable to Add RO Spec:" + errorType.ToString());
            }

            return statusType;
        }

        /// <summary>
        /// Only Disconnect calls this, once for each spec ID, inside a try whose failures are
        /// logged and skipped.
        /// </summary>
        private RespStatus DeleteROSpecs(uint roSpecID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;

            // FormatSpecCommands takes the message type, so one formatter serves DELETE_ROSPEC,
            // STOP_ROSPEC, ENABLE_ACCESSSPEC and DELETE_ACCESSSPEC with only the ID changing.
            commandBytes = LLRPCmdFormatter.FormatSpecCommands(LLRPMessageType.DELETE_ROSPEC, roSpecID, messageID);

            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Commnd byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                throw new CommunicationException("Failed to send cmd DeleteROSpec", e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode;

            LLRPResponseParser.ParseRespDeleteROSpec(wholeRespPacket, out statusType, out eCode);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Delete ROspec:" + eCode.ToString());
            }

            return statusType;
        }

        /// <summary>
        /// Enabling is the step that reveals a disabled RFID module, which is reported as an
        /// InternalErrorException with the text RFID Module is disabled. CheckReaderStatus matches
        /// that exact text to clear the module flag instead of re-initializing, so the wording must
        /// not change.
        /// </summary>
        internal RespStatus EnableROSpec(uint roSpecID)
        {
            //generate messageID
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;

            commandBytes = LLRPCmdFormatter.FormatEnableROSpec(roSpecID, messageID);

            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Command byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                throw new CommunicationException("Failed to send cmd EnableROSpec", e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode;

            LLRPResponseParser.ParseRespEnableROSpec(wholeRespPacket, out statusType, out eCode);
            // The module check comes before the status check, so the specific message wins even
            // when the status is also ROSPEC_ERROR.
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Enable ROspec:" + eCode.ToString());
            }

            return statusType;
        }


        /// <summary>
        /// Sent after EnableROSpec for the same ID, both by the no-argument GetTags and by
        /// StartContRead. A disabled module produces the same message text as in EnableROSpec.
        /// </summary>
        internal RespStatus StartROSpec(uint roSpecID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = LLRPCmdFormatter.FormatStartROSpec(roSpecID, messageID);
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {

                throw new CommunicationException("Failed to execute cmd StartROSpec", e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            // The starting values are overwritten by the parser's outs.
            RespStatus statusType = RespStatus.SUCCESS;
            ErrorCode eCode = ErrorCode.No_Error;

            LLRPResponseParser.ParseRespStartROSpec(wholeRespPacket, out statusType, out eCode);
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Unable to  StartROSpec:" + eCode.ToString());
            }

            return statusType;
        }
        /// <summary>
        /// StopContRead uses this on the autonomous spec. Only STOP_ROSPEC is sent, and the spec
        /// stays registered on the device for the next StartContRead.
        /// </summary>
        internal RespStatus StopROSpec(uint roSpecID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.SUCCESS;

            commandBytes = LLRPCmdFormatter.FormatSpecCommands(LLRPMessageType.STOP_ROSPEC, roSpecID, messageID);

            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                string errMsg  = "Failed to execute command StopROSpec";
                throw new CommunicationException(errMsg, e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode = ErrorCode.No_Error;

            LLRPResponseParser.ParseRespStopROSpec(wholeRespPacket, out statusType, out eCode);
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Unable to set StopROSpec:" + eCode.ToString());
            }

            return statusType;
        }

        /// <summary>
        /// Lists the ROSpecs the device holds. The out status is whatever the parser produced, and
        /// ROSPEC_ERROR throws before return, so a caller that gets a result never sees that
        /// status.
        /// </summary>
        internal ROSpecParameters[] GetROSpecs(out RespStatus status)
        {
            LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            status = RespStatus.SUCCESS;
            ROSpecParameters[] roSpec = null;

            commandBytes = LLRPCmdFormatter.FormatGetROSpecs();

            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                string errMsg = "Failed to execute command GetROSpecs";
                throw new CommunicationException(errMsg, e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode = ErrorCode.No_Error;

            roSpec = LLRPResponseParser.ParseRespGetROSpecs(wholeRespPacket, out status, out eCode);
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (status == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Unable to set StopROSpec:" + eCode.ToString());
            }

            return roSpec;
        }


        /// <summary>
        /// Used by the no-argument GetTags after the on-demand spec has been started. The parser
        /// turns the RO_ACCESS_REPORT into tag objects and also sets the out status.
        /// </summary>
        internal IRFIDTag[] GetReport(GetReportParameters reportParams, out RespStatus status)
        {
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            status = RespStatus.SUCCESS;
            ErrorCode eCode = ErrorCode.No_Error;

            commandBytes = LLRPCmdFormatter.FormatGetReport(reportParams, messageID);

            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (CommunicationException e)
            {
                string errMsg = "Failed to issue command 'GetTags()'\n" + 
                                e.Message;
                throw new CommunicationException(errMsg, e);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();


            // A disabled module is checked before the status, as in the other ROSpec helpers, so
            // the module message takes precedence.
            IRFIDTag[] respData = LLRPResponseParser.ParseROAccessReport(wholeRespPacket, out status, out eCode);
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (status == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Get Tags:" + eCode.ToString());
            }
            return respData;

           
        }

        /// <summary>
        /// Has the same connectivity guard, and the same SUCCESS shortcut for a null parameter, as
        /// AddRoSpec. The three tag-access methods call it under executeLock.
        /// </summary>
        internal RespStatus AddAccessSpec(AccessSpecParameter parameter)
        {
            if (transport == null || (transport.IsConnected() == false))
            {
                throw new CommunicationException("Reader is disconnected");
            }

            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.SUCCESS;
            ErrorCode errorType = ErrorCode.No_Error;
            if (parameter != null)
            {
                commandBytes = LLRPCmdFormatter.FormatAddAccessSpec(parameter);
            }
            else
            {
                return statusType;
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException ce)
            {
                string errMsg = "Failed to send command AddAccessSpec ''\n" +
                                ce.Message;
                throw new CommunicationException(errMsg, ce);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            // ParseRespAccessSpec parses the add, enable and delete access-spec replies alike.
            LLRPResponseParser.ParseRespAccessSpec(wholeRespPacket, out statusType, out errorType);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Unable to Add Access Spec:" + errorType.ToString());
            }

            return statusType;
        }

        /// <summary>
        /// Three failure texts are distinguished: RFID Module is disabled, the
        /// write-without-verification text ending in could not be verified, and a generic enable
        /// failure. Antenna_DisabledError is not raised here; it reaches the caller through
        /// errorType, unless the status is ROSPEC_ERROR.
        /// </summary>
        internal RespStatus EnableAccessSpec(uint accessSpecID, out ErrorCode errorType)
        {
            //generate messageID
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;
            errorType = ErrorCode.No_Error;
            commandBytes = LLRPCmdFormatter.FormatSpecCommands(LLRPMessageType.ENABLE_ACCESSSPEC, accessSpecID, messageID);
            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Commnd byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                throw new CommunicationException("Failed to send cmd EnableAccessSpec", e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            LLRPResponseParser.ParseRespAccessSpec(wholeRespPacket, out statusType, out errorType);
            if (errorType == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (errorType == ErrorCode.RFID_WriteWithoutVerification)
            {
                throw new InternalErrorException("Tag was written, but written data could not be verified");
            }
            // When the status is ROSPEC_ERROR, the enum name of errorType is appended to the
            // message. For example, ErrorCode.Antenna_DisabledError yields a message ending in
            // Antenna_DisabledError, which the catch blocks of WriteTag, WriteTagID and GetTags
            // search for.
            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Enable AccessSpec:" + errorType.ToString());
            }

            return statusType;
        }

        /// <summary>
        /// Called from the finally blocks of GetTags(TagDataLoc), WriteTag and WriteTagID. It
        /// removes the temporary spec whether or not the tag operation succeeded.
        /// </summary>
        internal RespStatus DeleteAccessSpec(uint accessSpecID)
        {
            uint messageID = LLRPMessage.GetMessageID();
            byte[] commandBytes = null;
            RespStatus statusType = RespStatus.ROSPEC_ERROR;

            commandBytes = LLRPCmdFormatter.FormatSpecCommands(LLRPMessageType.DELETE_ACCESSSPEC, accessSpecID, messageID);

            if ((commandBytes == null) || (commandBytes.Length < LLRPMessage.MIN_MSGBYTES_LENGTH))
            {
                throw new InvalidParameterException("Invalid Commnd byte array");
            }
            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (System.TimeoutException te)
            {
                String respProc = "TimeOut Error";
                throw new LLRPException(respProc, te);
            }
            catch (CommunicationException e)
            {
                throw new CommunicationException("Failed to send cmd DeleteAccessSpec", e);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            RespPacket resp = (RespPacket)respList[0];

            byte[] wholeRespPacket = resp.GetWholePacket();

            ErrorCode eCode;

            LLRPResponseParser.ParseRespAccessSpec(wholeRespPacket, out statusType, out eCode);

            if (statusType == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Delete AccessSpec:" + eCode.ToString());
            }

            return statusType;
        }

		#endregion

        #region Protected Methods
		/// <summary>
		/// Validates the stream against the schema, rewinds it, then loads it as XML and reads the
		/// values. Any failure is logged and rethrown as a ReaderException with message Error in
		/// setting configuration.
		/// </summary>
		protected override void ReadConfig(Stream configStream)
		{
            try
            {
                // A null stream is rejected here. The outer catch wraps this like every other
                // failure.
                if (configStream == null)
                {
                    throw new InvalidParameterException("Invalid config file");
                }

                // The schema is read from its ASCII bytes through an XmlReader, and ValidateXML
                // reads the config through a StreamReader positioned at the current stream offset.
                MemoryStream mStr = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(m_XSDValidateStr));
                XmlReader xmlXSDReader = XmlReader.Create(mStr);
                ValidateXML(xmlXSDReader, new StreamReader(configStream));

                // Validation consumes the stream, so Seek rewinds it for XmlDocument.Load. The
                // stream must be seekable, or Seek throws NotSupportedException, which ends up as
                // ReaderException.
                configStream.Seek(0, SeekOrigin.Begin);

                XmlDocument document = new XmlDocument();
                XmlNode node = null;
                document.Load(configStream);

                // IPAddress and TcpPort are required. A missing element leaves node null, and the
                // resulting exception becomes a ReaderException. The port text must parse as an
                // Int32.
                node = (XmlNode)document.GetElementsByTagName("IPAddress").Item(0);
                ipAddress = node.InnerText.Trim();

                node = (XmlNode)document.GetElementsByTagName("TcpPort").Item(0);
                tcpPort = Convert.ToInt32(node.InnerText.Trim());

                // The optional fields are read in sequence inside one swallowed try, so the first
                // missing element stops the rest. For example, without COMPort, the fields
                // BaudRate, Description and Model all keep their previous values.
                try
                {
                    node = (XmlNode)document.GetElementsByTagName("COMPort").Item(0);
                    comPort = node.InnerText.Trim();

                    node = (XmlNode)document.GetElementsByTagName("BaudRate").Item(0);
                    baudRate = node.InnerText.Trim();

                    node = (XmlNode)document.GetElementsByTagName("Description").Item(0);
                    m_ReaderDescription = node.InnerText.Trim();

                    node = (XmlNode)document.GetElementsByTagName("Model").Item(0);
                    // The Model text must name a ReaderModel member. Otherwise Enum.Parse throws,
                    // and the failure is swallowed with the other optional fields.
                    m_Model = (ReaderModel)Enum.Parse(typeof(ReaderModel), node.InnerText.Trim());
                }
                catch
                {

                }
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": Error in Reading Config File:" + e.Message);
                logger.Error(m_ReaderName + ": Error:" + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": Error in Reading Config File:" + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error:" + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting configuration.", e);
            }
		}

		/// <summary>
		/// Builds the per-connection objects under executeLock without sending anything: TX power
		/// bounds, capabilities, communication settings, the transport and both ROSpec definitions.
		/// Connect opens the transport later.
		/// </summary>
		protected override void Init()
		{
            try
            {
                lock (executeLock)
                {
                    // These bounds, 18 to 30, match the TxPower range that ValidateAntennaConfig
                    // enforces.
                    m_txMax = 30;
                    m_txMin = 18;
                    InitReaderCapability();
                    comSettings = new LLRPCommunicationSettings();
                    // The local address is the first entry that the DNS lookup of this host's own
                    // name returns. AddressList can include IPv6 addresses and any interface, and
                    // a host with no addresses makes the index throw, which becomes
                    // ReaderException.
                    String strHostName = Dns.GetHostName();
                    IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);
                    comSettings.LocalIpAddress = ipEntry.AddressList[0].ToString();
                    comSettings.ReaderIpAddress = this.ipAddress;
                    comSettings.ReaderByteStreamPort = this.tcpPort;
                    // The transport keeps this settings object, which CommandTimeout later reads
                    // and writes.
                    transport = new LLRPByteStreamTransport(comSettings, this);
                    // The autonomous spec gets period value 1 and ID 2, and the on-demand spec
                    // gets 0 and ID 1. These IDs are what every later enable, start, stop and
                    // delete uses.
                    InitROSpec(ref roSpecAuto, 1, idRoSpecAuto);
                    InitROSpec(ref roSpecOnDemand, 0, idRoSpecOnDemand);
                }
            }
            catch (Exception e)
            {
                throw new ReaderException("Error in Initializing Reader.", e);
            }
		}
		/// <summary>
		/// Starts continuous reading. The ONLINE and module checks run outside the lock. Under the
		/// lock, the autonomous spec is created and added if it is null, then enabled and started
		/// by its ID.
		/// </summary>
		protected override void StartContRead()
        {
            //in continuous mode
            logger.Info(m_ReaderName + ": StartContRead : Started ");
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }

            if (!RfidModuleStatus)
            {
                throw new CommunicationException("Reader RFID Module is disabled");
            }
            lock (executeLock)
            {
                try
                {
                    RespStatus statusType = RespStatus.SUCCESS;

                    // roSpecAuto is null only if Init never completed. Creating and adding it here
                    // lets the enable and start below reference a spec that exists on the device.
                    if (roSpecAuto == null)
                    {
                        InitROSpec(ref roSpecAuto, 1, idRoSpecAuto);
                        statusType = AddRoSpec(roSpecAuto);
                        if (statusType == RespStatus.ROSPEC_ERROR)
                        {
                            throw new InternalErrorException("Unable to ADD_RO_SPEC");
                        }
                    }
                    EnableROSpec(roSpecAuto.roSpecID);
                    StartROSpec(roSpecAuto.roSpecID);

                    logger.Info(m_ReaderName + ": StartContRead : Completed Successfully....... ");
                }
                catch (CommunicationException ce)
                {
                    logger.Error(m_ReaderName + ": StartContRead : Error : " + ce.Message);
                    logger.Error(m_ReaderName + ": Error:" + ce.StackTrace);
                    if (ce.InnerException != null)
                    {
                        logger.Error(m_ReaderName + ": StartContRead : Error : " + ce.InnerException.Message);
                        logger.Error(m_ReaderName + ": Error:" + ce.InnerException.StackTrace);
                    }
                    // After a communication or general failure, the read mode falls back to
                    // ONDEMAND. A timeout, handled in the next catch, leaves the mode as it was.
                    m_ReadMode = ReadMode.ONDEMAND;
                    string errMsg = "Error in setting Autonomous mode";
                    throw new CommunicationException(errMsg, ce);
                }
                catch (LLRPException le)
                {
                    logger.Error(m_ReaderName + ": StartContRead: Error " + le.Message);
                    logger.Error(m_ReaderName + ": Error:" + le.StackTrace);
                    throw new ReaderException("TimeOut", le);
                }
                catch (Exception e)
                {
                    logger.Error(m_ReaderName + ": StartContRead : Error : " + e.Message);
                    logger.Error(m_ReaderName + ": Error:" + e.StackTrace);
                    if (e.InnerException != null)
                    {
                        logger.Error(m_ReaderName + ": StartContRead : Error : " + e.InnerException.Message);
                        logger.Error(m_ReaderName + ": Error:" + e.InnerException.StackTrace);
                    }
                    m_ReadMode = ReadMode.ONDEMAND;
                    throw new InternalErrorException("Error in setting Autonomous mode", e);
                }
            }

		}

        /// <summary>
        /// Stops continuous reading with the same guards as StartContRead. It recreates and re-adds
        /// the autonomous spec if it is null, then sends only STOP_ROSPEC for it.
        /// </summary>
        protected override void StopContRead()
        {
            logger.Info(m_ReaderName + ": StopContRead : Started.........");
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }

            if (!RfidModuleStatus)
            {
                throw new CommunicationException("Reader RFID Module is disabled");
            }
            lock (executeLock)
            {
                try
                {
                    RespStatus statusType = RespStatus.SUCCESS;
                    if (roSpecAuto == null)
                    {
                        InitROSpec(ref roSpecAuto, 1, idRoSpecAuto);
                        roSpecAuto.roSpecID = idRoSpecAuto;
                        statusType = AddRoSpec(roSpecAuto);
                        if (statusType == RespStatus.ROSPEC_ERROR)
                        {
                            throw new InternalErrorException("Unable to ADD_RO_SPEC");
                        }
                    }
                    StopROSpec(roSpecAuto.roSpecID);
                    logger.Info(m_ReaderName + ": StopContRead : Completed Successfully.........");
                  }
                catch (CommunicationException ce)
                {
                    logger.Error(m_ReaderName + ": StopContRead : Error : " + ce.Message);
                    logger.Error(m_ReaderName + ": Error:" + ce.StackTrace);
                    if (ce.InnerException != null)
                    {
                        logger.Error(m_ReaderName + ": StopContRead : Error : " + ce.InnerException.Message);
                        logger.Error(m_ReaderName + ": Error:" + ce.InnerException.StackTrace);
                    }
                    // As in StartContRead, a communication or general failure falls back to
                    // ONDEMAND, while a timeout leaves the mode untouched.
                    m_ReadMode = ReadMode.ONDEMAND;
                    string errMsg = "Error in setting Ondemand mode";
                    throw new CommunicationException(errMsg, ce);
                }
                catch (LLRPException le)
                {
                    logger.Error(m_ReaderName + ": StopContRead: Error " + le.Message);
                    logger.Error(m_ReaderName + ": Error:" + le.StackTrace);
                    throw new ReaderException("TimeOut", le);
                }
                catch (Exception e)
                {
                    logger.Error(m_ReaderName + ": StopContRead : Error : " + e.Message);
                    logger.Error(m_ReaderName + ": Error:" + e.StackTrace);
                    if (e.InnerException != null)
                    {
                        logger.Error(m_ReaderName + ": StopContRead : Error : " + e.InnerException.Message);
                        logger.Error(m_ReaderName + "Error: " + e.InnerException.StackTrace);
                    }
                    m_ReadMode = ReadMode.ONDEMAND;
                    throw new InternalErrorException("Error in setting Ondemand mode", e);
                }
            }
		}

		/// <summary>
		/// Status probe in which enabling the on-demand spec serves as the round trip. Success
		/// marks the module on and re-reads the read mode. An InternalErrorException means the
		/// reader answered, so true is still returned. A CommunicationException clears sensor and
		/// module flags and propagates. Any other error re-reads the mode and throws
		/// InternalErrorException.
		/// </summary>
		protected override bool CheckReaderStatus()
		{
            
            if (transport == null)
            {
                throw new CommunicationException("Reader not initialized");
            }
			RespStatus status;
			try{
                if (roSpecOnDemand == null)
                {
                    throw new CommunicationException("Reader not initialized");
                }
                // The lock covers only the enable exchange. The property setter and
                // GetReadModeStatus below run after it is released, and GetReadModeStatus takes
                // the lock again.
                lock (executeLock)
                {
                    status = EnableROSpec(roSpecOnDemand.roSpecID);
                }
                // This refreshes antennas and reader info only if the flag was previously false,
                // as the setter does on any false-to-true change.
                RfidModuleStatus = true;
                try
                {
                    // The mode is reset before the query, so a swallowed failure leaves on-demand.
                    m_ReadMode = ReadMode.ONDEMAND;
                    if (GetReadModeStatus())
                    {
                        m_ReadMode = ReadMode.AUTONOMOUS;
                    }
                }
                catch
                {

                }
                return true;
			}
			catch(CommunicationException e)
			{
                isProximitySensorOn = false;
                isMotionSensorOn = false;
                RfidModuleStatus = false;
                m_ReadMode = ReadMode.ONDEMAND;
                throw e;
			}
			catch(InternalErrorException ie)
			{
				// Matches the exact text that the ROSpec and access helpers throw for a disabled
				// module. Any other internal error re-runs InitRFIDReader, which re-adds both
				// specs and re-reads state, and an exception from it propagates out of this catch.
				if(ie.Message.Contains("RFID Module is disabled"))
				{
					RfidModuleStatus = false;
				}
				else
				{
					InitRFIDReader();
				}
				return true;

			}
			catch(Exception e)
			{
                try
                {
                    m_ReadMode = ReadMode.ONDEMAND;
                    if (GetReadModeStatus())
                    {
                        m_ReadMode = ReadMode.AUTONOMOUS;
                    }
                }
                catch
                {

                }
                throw new InternalErrorException(e.Message);
			}

		}

		/// <summary>
		/// Raises the base management event first, then an RFID status event that carries the
		/// current module flag.
		/// </summary>
		protected override void FireManagementEventAsync()
		{
			base.FireManagementEventAsync();
			FireRFIDStatusMonitorEventAsync(RfidModuleStatus);
		}
       
		#endregion
        #region Public Properties
       	public override AntennaConfig[] Antennas
		{
			get
			{
				// m_Antennas is filled by SetAntennas only while the module is on. The first check
				// gives the more specific message when a disabled module is why the cache is
				// empty.
				if(m_Antennas == null && !RfidModuleStatus)
				{
					throw new ReaderException("Antennae not initialized as reader RFIDModule is disabled");
				}
				if(m_Antennas == null)
				{
					throw new ReaderException("Antennae not initialized");
				}
				return m_Antennas;
			}
		}
		
		public override String IpAddress
		{
            get
            {
                return ipAddress;
            }


		}
        /// <summary>
        /// Returned as text from the int field, which is 4000 unless config or the IP constructor
        /// changed it.
        /// </summary>
        public override String TcpPort
        {
            get
            {
                return tcpPort.ToString();
            }
        }
        /// <summary>
        /// This model has no HTTP, notification or NTP settings. These getters, and
        /// ReaderCycleTimeInMS, throw instead of returning a value.
        /// </summary>
        public override String HttpPort
        {
            get
            {
                throw new NotImplementedException("Not Implemented in this model");
            }

        }
        public override String NotificationPort
        {
            get
            {
                throw new NotImplementedException("Not Implemented in this model");
            }
        }
        public override String NTPServer
		{
			get
			{
				throw new NotImplementedException("Not Implemented in this model");
			}
		}
		public override String ReaderName
		{
			get
			{
				return m_ReaderName;
			}
		}
		public override String ReaderDescription
		{
			get
			{
				return m_ReaderDescription;
			}
		}
		public override System.Int64 ReaderCycleTimeInMS
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Each get and set is a full round trip to the reader under executeLock, and both throw
		/// CommunicationException when not ONLINE. Connect sets it to the host's local time.
		/// </summary>
		public override DateTime DateTime
		{
			get
			{
				return GetReaderTime();
			}
			set
			{
				SetReaderTime(value);
			}
		}




        /// <summary>
        /// Reflects the last successful enable or disable. CheckReaderStatus and failed
        /// module-status queries also clear it.
        /// </summary>
        public override bool IsProximitySensorOn
        {
            get
            {
                return isProximitySensorOn;
            }
        }
        public override bool IsMotionSensorOn
            
        {
            get
            {
                return isMotionSensorOn;
            }
        }
        public override int ProximityTimeIntervalMS
            
        {
            get
            {
                return proximityTimeIntervalMS;
            }
        }

        public override int MotionTimeIntervalMS
        {
            get
            {
                return motionTimeIntervalMS;
            }
        }
        /// <summary>
        /// Reads and writes the timeout on the settings object held by the transport, so a change
        /// applies to later sends. It throws until Init has created the transport.
        /// </summary>
        public override int CommandTimeout
		{
			get
			{
				if (transport == null)
				{
					throw new ReaderException("Reader not connected.");
				}

				return transport.GetCommunicationSettings().CommandTimeout;
			}
			set
			{
				if (transport == null)
				{
					throw new ReaderException("Reader not connected.");
				}

				transport.GetCommunicationSettings().CommandTimeout = value;
			}
		}
        #endregion
        #region Public Methods
        /// <summary>
        /// Rebuilds the two-entry m_Antennas cache from the device. It returns without change while
        /// the module is off, so the cache keeps whatever it held.
        /// </summary>
        protected override void SetAntennas()
        {
            try
            {
                if (!RfidModuleStatus)
                {
                    return;
                }
                AntennaPropertiesParam[] antennaProperties = null;
                AntennaConfigurationParam[] antennaConfig = null;

                GetReaderConfig(GetReaderConfigReqData.All, 1, 0, out antennaProperties, out antennaConfig);

                // The cache always has exactly two entries, matching the two ports that
                // ValidateAntennaConfig accepts.
                m_Antennas = new AntennaConfig[2];

                ArrayList tagTypes = new ArrayList();
                tagTypes.Add(TagType.EPCClass1_GEN2);

                // Without device data, both antennas default to Gen2 only at power 25. Antenna1 is
                // enabled and Antenna2 is disabled.
                if ((antennaConfig == null) || (antennaProperties == null))
                {
                    m_Antennas[0] = new AntennaConfig("Antenna1", (TagType[])tagTypes.ToArray(typeof(TagType)), 25, 0, true);
                    m_Antennas[1] = new AntennaConfig("Antenna2", (TagType[])tagTypes.ToArray(typeof(TagType)), 25, 0, false);


                    // Port numbers are zero-based: Antenna1 is port 0 and Antenna2 is port 1.
                    // WriteTagID later adds 1 to the port to get the antenna ID.
                    m_Antennas[0].SetPortNumber(0);
                    m_Antennas[1].SetPortNumber(1);
                }
                else
                {
                    tagTypes.Clear();
                    // With device data, only the first two entries of each array are read, so the
                    // parser must return at least two. Power comes from each antenna's transmitter
                    // settings, and the connected flag fills both trailing constructor arguments.
                    tagTypes = ConvertEPCTagTypeToTagType(antennaConfig[0].tagTypeSupported);
                    m_Antennas[0] = new AntennaConfig("Antenna1", (TagType[])tagTypes.ToArray(typeof(TagType)), (uint)antennaConfig[0].rfTransmitterSettings.rfTransmitPower, 0, antennaProperties[0].antennaConnected, antennaProperties[0].antennaConnected);
                    tagTypes.Clear();
                    tagTypes = ConvertEPCTagTypeToTagType(antennaConfig[1].tagTypeSupported);
                    m_Antennas[1] = new AntennaConfig("Antenna2", (TagType[])tagTypes.ToArray(typeof(TagType)), (uint)antennaConfig[1].rfTransmitterSettings.rfTransmitPower, 0, antennaProperties[1].antennaConnected, antennaProperties[1].antennaConnected);

                    m_Antennas[0].SetPortNumber(0);
                    m_Antennas[1].SetPortNumber(1);
                }
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": SetAntenna: Error " + le.Message);
                logger.Error(m_ReaderName + ":Error:" + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": Error in SetAntennas() " + e.Message);
                logger.Error(m_ReaderName + ": Error :" + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": Error in SetAntennas() " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error: " + e.InnerException.StackTrace);
                }
                throw new CommunicationException("Error in setting Antenna configuration.");
            }
        }
        /// <summary>
        /// Sends a full two-antenna SET_READER_CONFIG built from the cached antennas, with the
        /// entry named in antennaConfig overridden. On SUCCESS it copies the new values into the
        /// cache. The cache must be populated, because the antenna at the other port is re-sent
        /// from it.
        /// </summary>
        public override void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {
            AntennaPropertiesParam[] antennaProperties = new AntennaPropertiesParam[2];
            AntennaConfigurationParam[] antennaConfigParams = new AntennaConfigurationParam[2];
            String strAntennaName = antennaConfig.AntennaName;

            // The antenna name is assigned to SetPortNo before validation, which then requires
            // PortNumber to be 0 or 1.
            antennaConfig.SetPortNo = strAntennaName;
            logger.Info(m_ReaderName + ": SetAntennaConfiguration: Initializing......");
            // Validation runs before the online and module checks, so invalid input is reported
            // even while disconnected.
            ValidateAntennaConfig(antennaConfig);
            try
            {
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Error in Setting Antenna Configuration:Reader is not connected");
                }

                if (!RfidModuleStatus)
                {
                    throw new CommunicationException("Error in Setting Antenna Configuration:Reader RFIDModule is disabled");
                }

                // Changes are refused in autonomous mode. Callers must stop continuous reading
                // first.
                if (m_ReadMode == ReadMode.AUTONOMOUS)
                {
                    throw new ReaderException("Cannot change the AntennaConfiguration in Autonomous mode.");
                }
                // The arrays start from the cached values, so the antenna not being changed is
                // sent with its current enable state and power.
                for (int i = 0; i < 2; i++)
                {
                    antennaProperties[i] = new AntennaPropertiesParam();
                    antennaProperties[i].antennaConnected = m_Antennas[i].IsEnabled;
                    
                    antennaConfigParams[i] = new AntennaConfigurationParam();
                    antennaConfigParams[i].rfTransmitterSettings.rfTransmitPower = (ushort)m_Antennas[i].TxPower;
                }

                //Set antenna properties
                if (strAntennaName.Contains("1"))
                {
                    // The antenna is matched by substring. A name containing 1 is treated as
                    // antenna 1, and otherwise a name containing 2 as antenna 2, so Antenna1 and
                    // Antenna2 resolve to ports 0 and 1.
                    antennaProperties[0].antennaConnected = antennaConfig.IsEnabled;
                    antennaConfigParams[0].rfTransmitterSettings.rfTransmitPower =
                        (ushort)antennaConfig.TxPower;
                }
                else if (strAntennaName.Contains("2"))
                {
                    antennaProperties[1].antennaConnected = antennaConfig.IsEnabled; 
                    antennaConfigParams[1].rfTransmitterSettings.rfTransmitPower =
                        (ushort)antennaConfig.TxPower;
                }

                TagType[] tagTypesSupported;
                for (int i = 0; i < 2; i++)
                {
                    // Tag types for the named antenna come from antennaConfig only when
                    // IsConnected is true. Otherwise the cached types are sent. Class0 and Class0
                    // plus both map to CLASS0, so a list with both adds CLASS0 twice.
                    if (antennaConfig.AntennaName.Contains((i + 1).ToString()) && antennaConfig.IsConnected)
                    {
                        tagTypesSupported = antennaConfig.TagTypesInUse;
                    }
                    else
                    {
                        tagTypesSupported = m_Antennas[i].TagTypesInUse;
                    }

                    foreach (TagType tagTypeValue in tagTypesSupported)
                    {
                        switch (tagTypeValue)
                        {
                            case TagType.EPCClass0:
                            case TagType.EPClass0_PLUS:
                                antennaConfigParams[i].tagTypeSupported.Add(EPCTagType.CLASS0);
                                break;
                            case TagType.EPCClass1:
                                antennaConfigParams[i].tagTypeSupported.Add(EPCTagType.CLASS1);
                                break;
                            case TagType.EPCClass1_GEN2:
                                antennaConfigParams[i].tagTypeSupported.Add(EPCTagType.CLASS1_GEN2);
                                break;
                            default:
                                break;
                        }
                    }
                }

                RespStatus status;
                //Invoke SetReaderConfigcmd.
                try
                {
                    // Any exception from SetReaderConfig, including a timeout LLRPException, is
                    // replaced here by a plain ReaderException. A failed send therefore reaches
                    // the caller through the ReaderException handler below.
                    status = SetReaderConfig(antennaProperties, antennaConfigParams);
                    if (status == RespStatus.SUCCESS)
                    {
                        //Update CurrentProfile To.
                        if (strAntennaName.Contains("1"))
                        {
                            // The cache is updated only after the device has accepted the change,
                            // which keeps m_Antennas in step with the reader.
                            m_Antennas[0].IsEnabled = antennaConfig.IsEnabled;
                            m_Antennas[0].TagTypesInUse = antennaConfig.TagTypesInUse;
                            m_Antennas[0].TxPower = antennaConfig.TxPower;
                            m_Antennas[0].SetPortNumber(0);
                        }
                        else if (strAntennaName.Contains("2"))
                        {
                            m_Antennas[1].IsEnabled = antennaConfig.IsEnabled;
                            m_Antennas[1].TagTypesInUse = antennaConfig.TagTypesInUse;
                            m_Antennas[1].TxPower = antennaConfig.TxPower;
                            m_Antennas[1].SetPortNumber(1);
                        }
                    }
                    else
                    {
                        throw new ReaderException("Error in Setting Antenna Configuration  ");
                    }
                }
                catch
                {
                    throw new ReaderException("Error in Setting Antenna Configuration  ");
                }
                logger.Info(m_ReaderName + ": SetAntennaConfiguration: Initialised......");
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": SetAntennaConfiguration: Error " + le.Message);
                logger.Error(m_ReaderName + "Error " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (ReaderException re)
            {
                logger.Error(m_ReaderName + ": SetAntennaConfiguration : Error : " + re.Message);
                logger.Error(m_ReaderName + "Error " + re.StackTrace);
                if (re.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": SetAntennaConfiguration : Error : " + re.InnerException.Message);
                    logger.Error(m_ReaderName + "Error " + re.InnerException.StackTrace);
                }
                throw re;
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": SetAntennaConfiguration : Error : " + e.Message);
                logger.Error(m_ReaderName + "Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": SetAntennaConfiguration : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + "Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in Setting Antenna Configuration : ", e);
            }
        }
        /// <summary>
        /// Order matters. The transport must connect before InitRFIDReader sends ADD_ROSPEC, and
        /// InitRFIDReader sets ONLINE, which the DateTime setter requires.
        /// </summary>
        public override void Connect()
        {
            base.Connect();
            lock (executeLock)
            {
                try
                {
                    logger.Info(m_ReaderName + ": Connecting Reader...");       
                    transport.Connect();
                    InitRFIDReader();
                    // Pushes the host's local clock to the reader through SetReaderTime.
                    DateTime = System.DateTime.Now;
                    //Start read status monitor thread.
                    StartStatusMonitorThread();
                    FireManagementEventAsync();
                    logger.Info(m_ReaderName + ": Reader Connected...");
                    logger.Info(m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " TCPPortNumber : " + tcpPort.ToString() );
                }
                catch (Exception e)
                {
                    logger.Error(m_ReaderName + ": Error in connecting reader." + e.Message);
                    logger.Error(m_ReaderName + ": Error in connecting reader." + e.Message);
                    logger.Error(m_ReaderName + ": Error " + e.StackTrace);
                    if (e.InnerException != null)
                    {
                        logger.Error(m_ReaderName + "Error " + e.InnerException.StackTrace);
                        logger.Error(e.InnerException.Message);
                    }
                    // On any failure the connection is torn down and the status is then set to
                    // ERROR, replacing the OFFLINE that Disconnect sets. Disconnect locks
                    // executeLock again on the same thread, which the re-entrant lock allows.
                    Disconnect();
                    m_ReaderStatus = ReaderStatus.ERROR;
                    throw new ReaderException("Error in connecting with the reader", e);
                }
            }
        }

        /// <summary>
        /// Best-effort teardown. It stops monitoring and, while the transport is connected, deletes
        /// both ROSpecs and disables both sensors. It then sends the close-connection message,
        /// closes the transport and marks OFFLINE. Only a failure in those last steps leaves the
        /// status at ERROR.
        /// </summary>
        public override void Disconnect()
        {
            base.Disconnect();
            lock (executeLock)
            {
                logger.Info(m_ReaderName + ": Disconnecting reader.");
                try
                {
                    try
                    {
                        //stop status thread
                        StopStatusMonitorThread();

                        //delete ROSpecs
                        if (transport.IsConnected())
                        {
                            // These steps share one try, so the first failure skips the rest of
                            // this block. The error is logged and teardown continues with
                            // CloseConnection.
                            DeleteROSpecs(roSpecAuto.roSpecID);
                            DeleteROSpecs(roSpecOnDemand.roSpecID);
                            DisableMotionSensor();
                            DisableProximitySensor();
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(m_ReaderName + ": Error in disconnecting reader." + e.Message);
                        logger.Error(m_ReaderName + ": Error" + e.StackTrace);
                        if (e.InnerException != null)
                        {
                            logger.Error(m_ReaderName + "Error " + e.StackTrace);
                            logger.Error(m_ReaderName + ":" + e.InnerException.Message);
                        }
                    }
                    try
                    {
                        CloseConnection();
                    }
                    catch (Exception ce)
                    {
                        logger.Error(m_ReaderName + ": Error in disconnecting reader." + ce.Message);
                    }
                    // Reached even when the close message failed, because that failure is caught
                    // just above.
                    transport.Disconnect();
                    m_ReaderStatus = ReaderStatus.OFFLINE;
                    // Clears the module flag locally without sending anything to the device.
                    RfidModuleStatus = false;
                    FireManagementEventAsync();
                    // Sleeps one second while still holding executeLock, so other commands wait at
                    // least that long too.
                    Thread.Sleep(1000);
                    logger.Info(m_ReaderName + ": Reader Disconnected.");
                }
                catch (Exception e)
                {
                    logger.Error(m_ReaderName + ": Error in disconnecting reader." + e.Message);
                    logger.Error(m_ReaderName + ":" + e.StackTrace);
                    if (e.InnerException != null)
                    {
                        logger.Error(m_ReaderName + ":" + e.InnerException.Message);
                        logger.Error(m_ReaderName + ":" + e.InnerException.StackTrace);
                    }
                    m_ReaderStatus = ReaderStatus.ERROR;
                }
            }
        }

        /// <summary>
        /// Sends the vendor close-connection custom message. A CommunicationException on send is
        /// logged and leaves the reply list null, which then raises TransportException. A dropped
        /// link therefore still ends in an exception, which Disconnect logs.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
            logger.Info(m_ReaderName + ": CloseConnection : Started.......... ");
            lock (executeLock)
                {
                    byte[] commandBytes = LLRPCmdFormatter.FormatCloseConnection(LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException)
                    {
                        // ignore communication level error
                        logger.Info(m_ReaderName + ": CloseConnection: Reader Disconnected");
                    }
                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new TransportException("CloseConnection: Reader Disconnected");
                    }

                    RespPacket resp = (RespPacket)respList[0];
                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode errorType = ErrorCode.No_Error;

                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.CLOSE_CONNECTION_RESPONSE, out statusType, out errorType);

                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Close Connection: " + errorType.ToString());
                    }
                }
                
                
             logger.Info(m_ReaderName + ": CloseConnection : Completed Successfully......... ");
            }
            catch (ReaderException e)
            {
                logger.Info(m_ReaderName + ": CloseConnection : Error : " + e.Message);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": CloseConnection : Error : " + e.InnerException.Message);
                }
                throw;
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": CloseConnection : Error : " + e.Message);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": CloseConnection : Error : " + e.InnerException.Message);
                }
                throw new ReaderException("Error in CloseConnection", e);
            }
        }

        /// <summary>
        /// On-demand inventory, run entirely under executeLock. It enables and then starts the
        /// on-demand spec and fetches an RO report. It returns null only if a step returns a status
        /// other than SUCCESS without throwing.
        /// </summary>
        public override IRFIDTag[] GetTags()
        {
            
            uint roSpecID;
            uint messageID;
            RespStatus status;
            try
            {
            logger.Info(m_ReaderName + ": GetTags: Started.........");    
            lock (executeLock)
            {
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                if (!RfidModuleStatus)
                {
                    throw new CommunicationException("RFID Module is disabled");
                }
                // roSpecOnDemand must have been created by Init. The ONLINE check above ensures
                // that Connect has run.
                roSpecID = roSpecOnDemand.roSpecID;
                messageID = 0;
                //get tags.
                status = RespStatus.SUCCESS;

                status = EnableROSpec(roSpecID);
                if (status == RespStatus.SUCCESS)
                {
                    status = StartROSpec(roSpecID);
                }

                if (status == RespStatus.SUCCESS)
                {
                    // The report parameters carry the on-demand spec's ID and the messageID of 0
                    // set above.
                    GetReportParameters reportParams = new GetReportParameters(ReportType.ROReport, roSpecID, messageID);
                    IRFIDTag[] respData = GetReport(reportParams, out status);
                    logger.Info(m_ReaderName + ": GetTags: Completed Successfully.........");
                    return respData;
                }

                return null;
            
            }
            }
            catch (LLRPException le)
            {
            // Timeouts become ReaderException TimeOut. ReaderException types pass through
            // unchanged, and any other failure is wrapped with message Error in reading Tags.
            logger.Error(m_ReaderName + ": GetTags: Error " + le.Message);
            logger.Error(m_ReaderName + ":  Error " + le.StackTrace);
            throw new ReaderException("TimeOut", le);

            }
            catch (ReaderException re)
            {
                logger.Error(m_ReaderName + ": GetTags: Error " + re.Message);
                logger.Error(m_ReaderName + ": Error " + re.StackTrace);
                if (re.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": GetTags: Error " + re.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error " + re.InnerException.StackTrace);
                }
                throw re;
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": GetTags: Error " + e.Message);
                logger.Error(m_ReaderName + ": Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": GetTags: Error " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in reading Tags", e);
            }                        
        }

        /// <summary>
        /// Reads tag memory through a temporary AccessSpec. The steps are add, enable and fetch the
        /// access report under executeLock, then delete in finally. bCleanup becomes true only
        /// after a successful add, so a failed add is not followed by a delete.
        /// </summary>
        public override IRFIDTag[] GetTags(TagDataLoc dataLoc)
        {
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            if (!RfidModuleStatus)
            {
                throw new CommunicationException("RFID Module is disabled");
            }
            IRFIDTag[] respTagData = null;
            AccessSpecParameter accessSpecParams = null;
            bool bCleanup = false;
            try
            {
                logger.Info(m_ReaderName + ": Read Data : Started...........");
                accessSpecParams = new AccessSpecParameter();

                RespStatus status;
                ErrorCode errorType;
                status = RespStatus.SUCCESS;
                lock (executeLock)
                {
                    accessSpecParams.antennaID = 0;
                    // ID 2 keeps the read spec apart from the write specs, which use ID 1.
                    accessSpecParams.accessSpecID = 2;
                    // With an OperationCount stop trigger and a count of 1, the spec ends after
                    // one operation.
                    accessSpecParams.OperationCount = 1;
                    accessSpecParams.StopTriggerType = AccessSpecStopTriggerType.OperationCount;
                    accessSpecParams.currentState = false;
                    accessSpecParams.protocolID = 1;
                    accessSpecParams.OPSpecID = OpSpecID.ReadParameterID;
                    accessSpecParams.AccessPassword = 0;
                    // MemBank is cast through int to byte, so only its low eight bits reach the
                    // command.
                    accessSpecParams.MemoryBank = (byte)(int)dataLoc.MemBank;
                    accessSpecParams.WordCount = dataLoc.WordCount;
                    accessSpecParams.WordPointer = dataLoc.WordPointer;

                    status = AddAccessSpec(accessSpecParams);
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Error in Adding Access Spec");
                    }
                    bCleanup = true;
                    errorType = ErrorCode.No_Error;

                    //enable access spec
                    status = EnableAccessSpec(accessSpecParams.accessSpecID, out errorType);
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new ReaderException("Error in reading TagData");
                    }
                    // The report is requested with ROSpec ID 0 and the access spec's ID, and
                    // parsed by GetAccessReport.
                    respTagData = GetAccessReport(new GetReportParameters(ReportType.AccessReport, 0, accessSpecParams.accessSpecID));
                    
                }            
                logger.Info(m_ReaderName + ": ReadData: Completed Successfully...........");
                return respTagData;
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": ReadData: Error " + le.Message);
                logger.Error(m_ReaderName + ":Error " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (ReaderException re)
            {
                logger.Error(m_ReaderName + ": ReadData: Error " + re.Message);
                logger.Error(m_ReaderName + ":Error " + re.StackTrace);
                if (re.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": ReadData: Error " + re.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + re.InnerException.StackTrace);
                }
                // Only the text Antenna_DisabledError gets a specific message. Every other reader
                // exception becomes Error in ReadData without an inner exception.
                if (re.Message.Contains("Antenna_DisabledError"))
                {
                    throw new ReaderException("Failed to ReadData :Antenna is disabled");
                }
                throw new ReaderException("Error in ReadData ");
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": ReadData: Error " + e.Message);
                logger.Error(m_ReaderName + ":Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": ReadData: Error " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in ReadData ", e);
            }
            finally
            {
                if (bCleanup)
                {

                    try
                    {
                        // Deletion takes the lock again after the main block has released it. A
                        // failure is only logged and does not replace the result or the exception
                        // in flight.
                        lock (executeLock)
                        {
                            DeleteAccessSpec(accessSpecParams.accessSpecID);
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(m_ReaderName + ": ReadData: Error in DeleteAccessSpec : " + e.Message);
                        logger.Error(m_ReaderName + ":" + e.StackTrace);
                        if (e.InnerException != null)
                        {
                            logger.Info(m_ReaderName + ": ReadData: Error DeleteAccessSpec : " + e.InnerException.Message);
                            logger.Info(m_ReaderName + ":" + e.InnerException.StackTrace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to write data to the given memory location of a tag on rd5000
        /// </summary>
        public override bool WriteTag(TagDataLoc dataLoc, byte[] tagData)
        {
            // Writes tagData to the given memory location through access spec ID 1. It returns
            // true once the enable succeeds and throws on every failure, so false is never
            // returned.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            if (!RfidModuleStatus)
            {
                throw new CommunicationException("RFID Module is disabled");
            }
            AccessSpecParameter accessSpecParams = null;
            bool bCleanup = false;
            try
            {
                logger.Info(m_ReaderName + ": WriteTagID: Started...........");
                accessSpecParams = new AccessSpecParameter();

                RespStatus status = RespStatus.SUCCESS;
                lock (executeLock)
                {
                    accessSpecParams.antennaID = 0;
                    accessSpecParams.accessSpecID = 1;
                    accessSpecParams.OperationCount = 1;
                    accessSpecParams.StopTriggerType = AccessSpecStopTriggerType.OperationCount;
                    accessSpecParams.currentState = false;
                    accessSpecParams.protocolID = 1;
                    accessSpecParams.OPSpecID = OpSpecID.WriteParameterID;
                    accessSpecParams.AccessPassword = 0;
                    accessSpecParams.MemoryBank = (byte)dataLoc.MemBank;
                    accessSpecParams.WordCount = dataLoc.WordCount;
                    accessSpecParams.WordPointer = dataLoc.WordPointer;
                    // BitArray(byte[]) stores the bits of each byte least significant first.
                    // LLRPCmdFormatter decides how they are laid out on the wire.
                    accessSpecParams.WriteData = new BitArray(tagData);

                    status = AddAccessSpec(accessSpecParams);
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Error in Adding Access Spec");
                    }
                    bCleanup = true;
                    ErrorCode errorType = ErrorCode.No_Error;

                    //enable access spec
                    status = EnableAccessSpec(accessSpecParams.accessSpecID, out errorType);
                    // A disabled antenna is raised with its enum name as the message, so the catch
                    // below can match that text and report it specifically.
                    if (errorType == ErrorCode.Antenna_DisabledError)
                    {
                        throw new InternalErrorException("Antenna_DisabledError");
                    }
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new ReaderException("Error in writing Tag");
                    }
                    return true;
                }
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": WriteTag: Error " + le.Message);
                logger.Error(m_ReaderName + ":Error " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (ReaderException re)
            {
                logger.Error(m_ReaderName + ": WriteTag: Error " + re.Message);
                logger.Error(m_ReaderName + ":Error " + re.StackTrace);
                if (re.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": WriteTag: Error " + re.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + re.InnerException.StackTrace);
                }
                if (re.Message.Contains("Antenna_DisabledError"))
                {
                    throw new ReaderException("Failed to write Tag: Antenna is disabled");
                }
                throw new ReaderException("Error in writing Tag ");
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": WriteTag: Error " + e.Message);
                logger.Error(m_ReaderName + ":Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": WriteTag: Error " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in writing Tag", e);
            }
            finally
            {
                if (bCleanup)
                {
                    // Deletes the temporary spec after success or failure. Errors here are only
                    // logged.
                    try
                    {
                        DeleteAccessSpec(accessSpecParams.accessSpecID);
                    }
                    catch (Exception e)
                    {
                        logger.Error(m_ReaderName + ": WriteTagID: Error in DeleteAccessSpec : " + e.Message);
                        logger.Error(m_ReaderName + ":" + e.StackTrace);
                        if (e.InnerException != null)
                        {
                            logger.Info(m_ReaderName + ": WriteTagID: Error DeleteAccessSpec : " + e.InnerException.Message);
                            logger.Info(m_ReaderName + ":" + e.InnerException.StackTrace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the access report for the spec named in reportParams and parses tag data from
        /// the first packet. GetTags(TagDataLoc) is its only caller.
        /// </summary>
        private IRFIDTag[] GetAccessReport(GetReportParameters reportParams)
        {
            uint messageID = LLRPMessage.GetMessageID();
            RespStatus status = RespStatus.SUCCESS;
            ErrorCode eCode = ErrorCode.No_Error;

            byte[] commandBytes = LLRPCmdFormatter.FormatGetAccessReport(reportParams, messageID);

            IList respList = null;
            try
            {
                respList = (IList)transport.SendCommand(commandBytes);
            }
            catch (CommunicationException e)
            {
                throw new CommunicationException("Failed to issue command 'GetTags()'\n" + e.Message, e);
            }
            catch (System.TimeoutException te)
            {
                throw new LLRPException("TimeOut Error", te);
            }

            if ((respList == null) || (respList.Count == 0))
            {
                throw new CommunicationException("Failed to receive response from the reader. ");
            }

            byte[] wholeRespPacket = ((RespPacket)respList[0]).GetWholePacket();

            IRFIDTag[] tagData = LLRPResponseParser.ParseAccessReport(wholeRespPacket, out status, out eCode);
            if (eCode == ErrorCode.RFID_DisabledError)
            {
                throw new InternalErrorException("RFID Module is disabled");
            }
            if (status == RespStatus.ROSPEC_ERROR)
            {
                throw new InternalErrorException("Failed to Get Tag Data:" + eCode.ToString());
            }
            return tagData;
        }

        /// <summary>
        /// Function to write tag on rd5000
        /// </summary>
        public override void WriteTagID(string tagID, int antennaPort)
        {
            // Turns hex digit pairs into bytes and writes them to the EPC bank through the private
            // overload. When IsValidHexTagID returns false, nothing is written. With an odd length
            // the last digit is dropped: for example, ABC yields the single byte 0xAB.
            if (IsValidHexTagID(tagID))
            {
                // Only ports 0 and 1 are accepted, matching the two cached antennas. This is
                // checked after the hex check.
                if (antennaPort < 0 || antennaPort > 1)
                {
                    throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is 0 or 1");
                }

                char[] charTagID = tagID.ToCharArray();
                ArrayList tagIDArrayList = new ArrayList();
                for (int i = 0; i < charTagID.Length - 1; i += 2)
                {
                    char[] uHex = new char[2];
                    uHex[0] = charTagID[i];
                    uHex[1] = charTagID[i + 1];
                    string uHexStr = new string(uHex);
                    // Each pair is parsed in base 16, so 1F becomes 31 and FF becomes 255.
                    byte uHexByte = Convert.ToByte(uHexStr, 16);
                    tagIDArrayList.Add(uHexByte);
                }
                byte[] byteTagID = (byte[])tagIDArrayList.ToArray(typeof(byte));
                WriteTagID(TagType.EPCClass1_GEN2, antennaPort, byteTagID);
            }
        }
        /// <summary>
        /// Same conversion as the port overload, but the port comes from antennaConfig after
        /// SetPortNo has been set from its name.
        /// </summary>
        public override void WriteTagID(string hexTagID, AntennaConfig antennaConfig)
        {

            if (IsValidHexTagID(hexTagID))
            {
                antennaConfig.SetPortNo = antennaConfig.AntennaName;
                if (antennaConfig.PortNumber < 0 || antennaConfig.PortNumber > 1)
                {
                    throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is 0 or 1");
                }
                char[] charTagID = hexTagID.ToCharArray();
                ArrayList tagIDArrayList = new ArrayList();
                for (int i = 0; i < charTagID.Length - 1; i += 2)
                {
                    char[] uHex = new char[2];
                    uHex[0] = charTagID[i];
                    uHex[1] = charTagID[i + 1];
                    string uHexStr = new string(uHex);
                    byte uHexByte = Convert.ToByte(uHexStr, 16);
                    tagIDArrayList.Add(uHexByte);
                }
                byte[] byteTagID = (byte[])tagIDArrayList.ToArray(typeof(byte));
                WriteTagID(TagType.EPCClass1_GEN2, antennaConfig.PortNumber, byteTagID);
            }
        }

        /// <summary>
        /// Uses port 0, which becomes antenna ID 1 in the private overload.
        /// </summary>
        public override void WriteTagID(TagType tagType, byte[] tagID)
        {
            WriteTagID(tagType,0, tagID);
        }
        /// <summary>
        /// Writes six 16-bit words to the EPC bank starting at word 2, so tagID should hold 12
        /// bytes: 6 words of 16 bits is 96 bits, or 12 bytes. Access spec ID 1 is used and is
        /// deleted in finally after a successful add.
        /// </summary>
        private void WriteTagID(TagType tagType, int antennaPort, byte[] tagID)
        {
            if (m_ReaderStatus != ReaderStatus.ONLINE)
		    {
			    throw new CommunicationException("Reader is disconnected");
		    }
		    if (!RfidModuleStatus)
		    {
			    throw new CommunicationException("RFID Module is disabled");
		    }
            AccessSpecParameter accessSpecParams = null;
            bool bCleanup = false;
            try
            {
                // The result of the byte-array IsValidHexTagID is not tested, so only an exception
                // from it stops the write.
                IsValidHexTagID(tagID);
                logger.Info(m_ReaderName + ": WriteTagID: Started...........");
                accessSpecParams = new AccessSpecParameter();

                RespStatus status;
                lock (executeLock)
                {
                    // Port 0 is antenna 1 on the wire ("Antenna1"); antenna ID 0 would be every antenna.
                    accessSpecParams.antennaID = (ushort)(antennaPort + 1);
                    accessSpecParams.accessSpecID = 1;
                    accessSpecParams.OperationCount = 1;
                    accessSpecParams.StopTriggerType = AccessSpecStopTriggerType.OperationCount;
                    accessSpecParams.currentState = false;
                    accessSpecParams.protocolID = 1;
                    accessSpecParams.OPSpecID = OpSpecID.WriteParameterID;
                    accessSpecParams.AccessPassword = 0;
                    //The value 1 = EPC ID, i.e., write to the EPC bank
                    accessSpecParams.MemoryBank = (byte)1;
                    //The value 6 means that the Write operation will write 6 16-bit words
                    accessSpecParams.WordCount = 6;
                    //The value 2 means that the Write operation will begin at word 0x0002 of the EPC bank.
                    accessSpecParams.WordPointer = 2;
                    //Instruct the client what data is to be written for this Write Access Spec
                    accessSpecParams.WriteData = new BitArray(tagID);

                    status = AddAccessSpec(accessSpecParams);
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Error in Adding Access Spec");
                    }
                    bCleanup = true;
                    ErrorCode errorType = ErrorCode.No_Error;

                    //enable access spec
                    status = EnableAccessSpec(accessSpecParams.accessSpecID, out errorType);
                    // Antenna_DisabledError is raised as its name so the catch below can give a
                    // specific message. Otherwise ROSPEC_ERROR becomes a generic write failure.
                    if (errorType == ErrorCode.Antenna_DisabledError)
                    {
                        throw new InternalErrorException("Antenna_DisabledError");
                    }
                    if (status == RespStatus.ROSPEC_ERROR)
                    {
                        throw new ReaderException("Error in writing TagID");
                    }
                }
                logger.Info(m_ReaderName + ": WriteTagID: Completed Successfully...........");
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": WriteTagID: Error " + le.Message);
                logger.Error(m_ReaderName + ":Error " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (ReaderException re)
            {
                logger.Error(m_ReaderName + ": WriteTagID: Error " + re.Message);
                logger.Error(m_ReaderName + ":Error " + re.StackTrace);
                if (re.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": WriteTagID: Error " + re.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + re.InnerException.StackTrace);
                }
                if (re.Message.Contains("Antenna_DisabledError"))
                {
                    throw new ReaderException("Failed to write TagId: Antenna is disabled");
                }
                // For a write without verification, the original message is kept, so the caller
                // learns that the tag was written but not confirmed.
                if (re.Message.Contains("could not be verified"))
                {
                    throw new ReaderException("Failed to write TagId: " + re.Message);
                }
                throw new ReaderException("Error in writing TagID ");
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": WriteTagID: Error " + e.Message);
                logger.Error(m_ReaderName + ":Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": WriteTagID: Error " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ":Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in writing TagID", e);
            }
            finally
            {
                if (bCleanup)
                {
                    try
                    {
                        lock (executeLock)
                        {
                            DeleteAccessSpec(accessSpecParams.accessSpecID);
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(m_ReaderName + ": WriteTagID: Error in DeleteAccessSpec : " + e.Message);
                        logger.Error(m_ReaderName + ":" + e.StackTrace);
                        if (e.InnerException != null)
                        {
                            logger.Info(m_ReaderName + ": WriteTagID: Error DeleteAccessSpec : " + e.InnerException.Message);
                            logger.Info(m_ReaderName + ":" + e.InnerException.StackTrace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every I/O pin overload here throws NotSupportedException, consistent with
        /// InitReaderCapability reporting no input or output pins for this model.
        /// </summary>
        public override void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void SetOutputStatus(bool[] selectedPins, bool[] setValues)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void SetOutputStatus(IOPinStatus[] outputPinStatus)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void EnableInputStatusNotification(bool[] selectedPins, int intervalMS)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void EnableInputStatusNotification(IOPins[] SelectedPins, int intervalMS)
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        public override void DisableInputStatusNotification()
        {
            //Not supported for RD5000. 
            throw new NotSupportedException("Not supported for this model");
        }

        /// <summary>
        /// Stores the interval before sending, so ProximityTimeIntervalMS reports it even when the
        /// command fails. The flag is set true after parsing and reset to false if the reply is an
        /// error or any exception occurs.
        /// </summary>
        public override void EnableProximitySensor(int timeIntervalMS)
        {
            try
            {
                logger.Info(m_ReaderName + ": EnableProximitySensor : Started.......... ");
                lock(executeLock)
                {
                    if(m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    proximityTimeIntervalMS = timeIntervalMS;
                    byte[] commandBytes = LLRPCmdFormatter.FormatEnableSensor(LLRPMessageSubType.SET_PROXIMITY_SENSOR, LLRPMessage.vendorID, timeIntervalMS);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;

                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_PROXIMITY_SENSOR_RESPONSE, out statusType, out eCode);
                    // The flag is set before the status check and cleared again just below when
                    // the reply reports ROSPEC_ERROR.
                    isProximitySensorOn = true;
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        isProximitySensorOn = false;
                        throw new InternalErrorException("Failed to Enable Proximity Sensor: " + eCode.ToString());
                    }
                }
                logger.Info(m_ReaderName + ": EnableProximitySensor : Completed Successfully......... ");
        }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": EnableProximitySensor: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
        {
                logger.Error(m_ReaderName + ": EnableProximitySensor : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": EnableProximitySensor : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                isProximitySensorOn = false;
            throw new ReaderException("Error in Enabling Proximity Sensor", e);
        }
        }

        /// <summary>
        /// Sends the vendor proximity-sensor message in its disable form, with the same subtype as
        /// enable. The flag is cleared only after a successful reply, and on failure it keeps its
        /// old value.
        /// </summary>
        public override void DisableProximitySensor()
        {
            try
            {
                logger.Info(m_ReaderName + ": DisableProximitySensor : Started......... ");
            lock (executeLock)
            {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatDisableSensor(LLRPMessageSubType.SET_PROXIMITY_SENSOR, LLRPMessage.vendorID);
                    IList respList = null;
                try
                {
                        respList = (IList)transport.SendCommand(commandBytes);
                }
                catch (System.TimeoutException te)
                {
                    String respProc = "TimeOut Error";
                    throw new LLRPException(respProc, te);
                }
                catch (CommunicationException ce)
                {
                    string errMsg = "Failed to issue command " +
                                    ce.Message;
                    throw new CommunicationException(errMsg, ce);
                }

                if ((respList == null) || (respList.Count == 0))
                {
                    throw new CommunicationException("Failed to receive response from the reader. ");
                }

                RespPacket resp = (RespPacket)respList[0];

                byte[] wholeRespPacket = resp.GetWholePacket();

                RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_PROXIMITY_SENSOR_RESPONSE, out statusType, out eCode);
                if (statusType == RespStatus.ROSPEC_ERROR)
                {
                    throw new InternalErrorException("Failed to Disable Proximity Sensor: " + eCode.ToString());
                }
                isProximitySensorOn = false;
            }
                logger.Info(m_ReaderName + ": DisableProximitySensor : Completed Successfully......... ");
        }
            catch (LLRPException le)
            {
                logger.Info(m_ReaderName + ": DisableProximitySensor: Error " + le.Message);
                logger.Info(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
        {
                logger.Error(m_ReaderName + ": DisableProximitySensor : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": DisableProximitySensor : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in Disabling Proximity Sensor", e);
        }
        }

        /// <summary>
        /// Mirrors EnableProximitySensor for the motion sensor. The interval is stored first, the
        /// flag is set after parsing, and the flag is cleared on an error reply or an exception.
        /// </summary>
        public override void EnableMotionSensor(int timeIntervalMS)
        {
            try
            {
                logger.Info(m_ReaderName + ": EnableMotionSensor : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    motionTimeIntervalMS = timeIntervalMS;
                    byte[] commandBytes = LLRPCmdFormatter.FormatEnableSensor( LLRPMessageSubType.SET_MOTION_SENSOR, LLRPMessage.vendorID, timeIntervalMS);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                            ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }
                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_MOTION_SENSOR_RESPONSE, out statusType, out eCode);
                    isMotionSensorOn = true;
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        isMotionSensorOn = false;
                        throw new InternalErrorException("Failed to Enable Motion Sensor: " + eCode.ToString());
                    }
                }
                logger.Info(m_ReaderName + ": EnableMotionSensor : Completed Successfully......... ");
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": EnableMotionSensor: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": EnableMotionSensor : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": EnableMotionSensor : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                isMotionSensorOn = false;
                throw new ReaderException("Error in Enabling Motion Sensor", e);
            }
        }

        /// <summary>
        /// Mirrors DisableProximitySensor. The motion flag is cleared only after the reader accepts
        /// the disable message.
        /// </summary>
        public override void DisableMotionSensor()
        {
            try
            {
                logger.Info(m_ReaderName + ": DisableMotionSensor : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatDisableSensor(LLRPMessageSubType.SET_MOTION_SENSOR, LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_MOTION_SENSOR_RESPONSE, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Disable Motion Sensor: " + eCode.ToString());
                    }
                    isMotionSensorOn = false;
            }
                logger.Info(m_ReaderName + ": DisableMotionSensor : Completed Successfully........ ");
        }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": DisableMotionSensor: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": DisableMotionSensor : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": DisableMotionSensor : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in Disabling Motion Sensor", e);
            }
        }

        /// <summary>
        /// Sends the vendor module-on message and, on success, sets RfidModuleStatus. The property
        /// setter already refreshes antennas and reader info when the flag was false. The extra
        /// refresh below runs outside the lock, and only while m_Antennas is still null.
        /// </summary>
        public override void EnableRFIDModule()
        {
            try
            {
                logger.Info(m_ReaderName + ": EnableRFIDModule : Started.......... ");
                lock(executeLock)
                {
                    if(m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatEnableRFIDModule(LLRPMessageSubType.SET_RFID_MODULE, LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_RFID_MODULE_RESPONSE, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Enable RFID Module: " + eCode.ToString());
                    }
                    // Setting this inside the lock means the setter's device queries run while
                    // executeLock is held.
                    RfidModuleStatus = true;
                }
            logger.Info(m_ReaderName + ": EnableRFIDModule : Completed Successfully......... ");
                if (m_Antennas == null)
                {
                    try
                    {
                        SetAntennas();
                    }
                    catch (Exception err)
                    {
                        logger.Error(m_ReaderName + ": EnableRFIDModule : Unable to set Antennae" + err.Message);
                        logger.Error(m_ReaderName + ": Error : " + err.StackTrace);
                    }
                    try
                    {
                        SetReaderInfo();
                    }
                    catch (Exception e)
	                {

                        logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                        logger.Error(m_ReaderName + ": EnableRFIDModule : Unable to set Antennae" + e.Message);
	                }
                }
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": EnableRFIDModule: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": EnableRFIDModule : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                    logger.Info(m_ReaderName + ": EnableRFIDModule : Error : " + e.InnerException.Message);
                }
                // On any failure, the proximity sensor flag is also cleared before the exception
                // is wrapped.
                isProximitySensorOn = false;
                throw new ReaderException("Error in Enabling RFIDModule", e);
            }
        }

        /// <summary>
        /// Sends the vendor module-off message. After a successful reply, the module flag is
        /// cleared and an AUTONOMOUS mode falls back to ONDEMAND, which changes only the local mode
        /// field.
        /// </summary>
        public override void DisableRFIDModule()
        {
            try
            {
                logger.Info(m_ReaderName + ": DisableRFIDModule : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatDisableRFIDModule(LLRPMessageSubType.SET_RFID_MODULE, LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_RFID_MODULE_RESPONSE, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Disable RFID Module: " + eCode.ToString());
                    }
                    RfidModuleStatus = false;//as on disable dont get ReaderInfo
                    try
                    {
                        if (m_ReadMode == ReadMode.AUTONOMOUS)
                        {
                            m_ReadMode = ReadMode.ONDEMAND;
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(m_ReaderName + ": Error in Setting Autonomous Mode:" + e.Message);
                        logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                    }
                }
                logger.Info(m_ReaderName + ": Disable RFID Module : Completed Successfully........ ");
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": DisableRFID Module: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": Disable RFID Module : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": Disable RFID Module : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in Disabling RFID Module", e);
            }
        }

        /// <summary>
        /// The public entry adds the ONLINE check. CheckRFIDModuleStatus itself does not check
        /// status, which lets InitRFIDReader call this right after setting ONLINE.
        /// </summary>
        public override bool GetRFIDModuleStatus()
        {
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            return CheckRFIDModuleStatus();
        }
        /// <summary>
        /// Queries the module state under executeLock. Every failure clears both sensor flags
        /// before propagating. ReaderException types are rethrown unchanged, timeouts become
        /// ReaderException TimeOut, and other errors are wrapped.
        /// </summary>
        private bool CheckRFIDModuleStatus()
        {
            try
            {
                logger.Info(m_ReaderName + ": GetRFIDModuleStatus : Started.......... ");
                lock (executeLock)
                {

                    byte[] commandBytes = LLRPCmdFormatter.FormatGetRFIDModuleStatus(LLRPMessageSubType.GET_RFID_MODULE_STATUS, LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;

                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        // An empty reply raises TransportException here, where most helpers raise
                        // CommunicationException.
                        throw new TransportException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;

                    bool status = LLRPResponseParser.ParseRespGetRFIDModuleStatus(wholeRespPacket, LLRPMessageSubType.GET_RFID_MODULE_STATUS_RESPONSE, out statusType, out eCode);

                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to GetRFIDModuleStatus: " + eCode.ToString());
                    }
                    
                    logger.Info(m_ReaderName + ": GetRFIDModuleStatus : Completed Successfully......... ");
                    return status;
                }
            }
            catch (ReaderException e)
            {
                logger.Error(m_ReaderName + ": GetRFIDModuleStatus : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Error(m_ReaderName + ": GetRFIDModuleStatus : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                isProximitySensorOn = false;
                isMotionSensorOn = false;
                throw;
            }
            catch (LLRPException le)
            {
                logger.Error(m_ReaderName + ": GetRFIDModuleStatus: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Error(m_ReaderName + ": GetRFIDModuleStatus : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": GetRFIDModuleStatus : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                isProximitySensorOn = false;
                isMotionSensorOn = false;
                throw new ReaderException("Error in GetRFIDModuleStatus", e);
            }
        }

        /// <summary>
        /// Asks the reader whether continuous reading is active; a true result makes callers set
        /// AUTONOMOUS. ONLINE is checked before taking the lock and again inside it, since the
        /// status can change while this thread waits.
        /// </summary>
        private bool GetReadModeStatus()
        {
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            try
            {
                bool readMode = false;
                logger.Verbose(m_ReaderName + ":GetReadModeStatus : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatGetReadModeStatus(LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;

                    readMode = LLRPResponseParser.ParseRespGetReadModeStatus(wholeRespPacket, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Get Read Mode Status: " + eCode.ToString());
                    }
                }
                logger.Verbose(m_ReaderName + ":GetReadModeStatus: Completed Successfully........ ");
                // Failures are wrapped as ReaderException. InitRFIDReader and CheckReaderStatus
                // swallow them and keep the on-demand mode they set beforehand.
                return readMode;
            }
            catch (LLRPException le)
            {
                logger.Info(m_ReaderName + ": GetReadModeStatus: Error " + le.Message);
                logger.Error(m_ReaderName + ": Error : " + le.StackTrace);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": GetReadModeStatus : Error : " + e.Message);
                logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": GetReadModeStatus : Error : " + e.InnerException.Message);
                    logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in GetReadModeStatus", e);
            }
        }

        /// <summary>
        /// Reads the reader clock and parses the reply with Convert.ToDateTime under the invariant
        /// culture, the format SetReaderTime sends.
        /// </summary>
        private DateTime GetReaderTime()
        {
            // Checked before the lock and again inside it, as in GetReadModeStatus.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            
            try
            {
                UTCTimeStampParameter UTCTimeStampPara = new UTCTimeStampParameter();
                logger.Info(m_ReaderName + ": GetReaderTime : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }

                    byte[] commandBytes = LLRPCmdFormatter.FormatGetReaderTime(LLRPMessage.vendorID);
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;

                    UTCTimeStampPara = LLRPResponseParser.ParseRespGetReaderTime(wholeRespPacket, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Get Reader time : " + eCode.ToString());
                    }
                }
                logger.Info(m_ReaderName + ": GetReaderTime: Completed Successfully........ ");
                // Parsing fails with FormatException when the reader's text is not a date the
                // invariant culture accepts. The catch below then wraps it as ReaderException.
                return Convert.ToDateTime (UTCTimeStampPara.dateTimeString, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (LLRPException le)
            {
                logger.Info(m_ReaderName + ": GetReaderTime: Error " + le.Message);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": GetReaderTime : Error : " + e.Message);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": GetReaderTime : Error : " + e.InnerException.Message);
                }
                throw new ReaderException("Error in GetReaderTime", e);
            }

        }

        private void SetReaderTime(DateTime sysTime)
        {
            // Sends sysTime as month, day, four-digit year and 24-hour time, with no offset or
            // time zone. Connect passes local time, so the reader receives the host's wall clock.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            try
            {
                logger.Info(m_ReaderName + ": SetReaderTime : Started......... ");
                lock (executeLock)
                {
                    if (m_ReaderStatus != ReaderStatus.ONLINE)
                    {
                        throw new CommunicationException("Reader is disconnected");
                    }
                    // ToString with a custom format uses the given culture's date separator for
                    // "/"; the invariant culture keeps it a slash whatever the host culture is.
                    byte[] commandBytes = LLRPCmdFormatter.FormatSetReaderTime(LLRPMessage.vendorID, sysTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                    IList respList = null;
                    try
                    {
                        respList = (IList)transport.SendCommand(commandBytes);
                    }
                    catch (System.TimeoutException te)
                    {
                        String respProc = "TimeOut Error";
                        throw new LLRPException(respProc, te);
                    }
                    catch (CommunicationException ce)
                    {
                        string errMsg = "Failed to issue command " +
                                        ce.Message;
                        throw new CommunicationException(errMsg, ce);
                    }

                    if ((respList == null) || (respList.Count == 0))
                    {
                        throw new CommunicationException("Failed to receive response from the reader. ");
                    }

                    RespPacket resp = (RespPacket)respList[0];

                    byte[] wholeRespPacket = resp.GetWholePacket();

                    RespStatus statusType = RespStatus.SUCCESS;
                    ErrorCode eCode = ErrorCode.No_Error;
                    // The reply is parsed as a custom message of subtype SET_READER_TIME_RESPONSE,
                    // and only the status is checked.
                    LLRPResponseParser.ParseRespCustomMessage(wholeRespPacket, LLRPMessageSubType.SET_READER_TIME_RESPONSE, out statusType, out eCode);
                    if (statusType == RespStatus.ROSPEC_ERROR)
                    {
                        throw new InternalErrorException("Failed to Set Reader time : " + eCode.ToString());
                    }
                }
                logger.Info(m_ReaderName + ": GetReaderTime: Completed Successfully........ ");
            }
            catch (LLRPException le)                                                                           
            {
                logger.Info(m_ReaderName + ": GetReaderTime: Error " + le.Message);
                throw new ReaderException("TimeOut", le);
            }
            catch (Exception e)
            {
                logger.Info(m_ReaderName + ": GetReaderTime : Error : " + e.Message);
                if (e.InnerException != null)
                {
                    logger.Info(m_ReaderName + ": GetReaderTime : Error : " + e.InnerException.Message);
                }
                throw new ReaderException("Error in GetReaderTime", e);
            }

        }
        #endregion

        #region Validate Methods
        
      internal override void ValidateReaderName(string readerName)
         {
                // Accepts names of 1 to 50 characters made of letters, digits, hyphen, underscore,
                // hash, dot and space. Match returns the leftmost match, which for this pattern
                // starts at index 0. The name passes only if that match covers every character:
                // Dock-1 matches all 6, while Dock/1 matches only 4 and is rejected.
                string strRegEx = "[a-zA-Z\\d\\-_#. ]*";
                Regex validator = new Regex(strRegEx);
                if (readerName == null || readerName == string.Empty)
                {
                    throw new InvalidParameterException("Invalid Reader Name: Cannot be Empty");
                }
                if (readerName.Length > 50)
                {
                    throw new InvalidParameterException("Invalid Reader Name: The valid length of the string is 1 to 50");
                }
                if (validator.Match(readerName).Length == readerName.Length)
                {
                    return;
                }
                throw new InvalidParameterException("Invalid ReaderName.");
            }


       internal override void ValidateReaderDesc(string readerdesc)
        {
            // Allows word characters and whitespace ending in a word character, then an optional
            // dot and trailing whitespace, anchored at the end. A description passes only when the
            // leftmost match spans the whole string: Main gate. passes, while in Main-gate the
            // match starts after the hyphen, so 4 is not 9 and it fails. An empty description
            // passes, since both lengths are 0.
            string strRegEx = @"(?:[\w\s]*\w)?[.]?\s*$";

            // The length is read before any null test, so a null description throws
            // NullReferenceException here.
            if (readerdesc.Length > 50)
            {
                throw new InvalidParameterException("Invalid Reader Description : The valid length of the string is 1 to 50");
            }
            Regex validator = new Regex(strRegEx);
            if (validator.Match(readerdesc).Length == readerdesc.Length)
            {
                return;
            }
            throw new InvalidParameterException("Invalid Reader description");
        }


       /// <summary>
       /// Checks, in order: a non-empty name that exactly matches a cached antenna name, at least
       /// one tag type with no duplicates and at most four, port 0 or 1, TxPower from 18 to 30, and
       /// RxPower 0. m_Antennas must be populated; when it is null the loop throws, and that comes
       /// back as InvalidParameterException.
       /// </summary>
       private void ValidateAntennaConfig(AntennaConfig antennaConfig)
	   {
		   try {

			   bool bValidName = false;
			   string strAntennaName = antennaConfig.AntennaName;
			   if(strAntennaName == null || strAntennaName == string.Empty)
			   {
				   throw new InvalidParameterException("Antenna name cannot be empty.");
			   }
            int i;
			   // The comparison is exact and case-sensitive, so antenna1 does not match Antenna1.
			   for(i = 0; i<m_Antennas.Length;i++)
			   {
				   if(strAntennaName == m_Antennas[i].AntennaName)
				   {
					   bValidName = true;
					   break;
				   }
			   }
			   if(!bValidName)
			   {
				   throw new InvalidParameterException("Antenna with AntennaName = "+strAntennaName+"does not exist");
			   }
			   if(antennaConfig.TagTypesInUse == null || antennaConfig.TagTypesInUse.Length == 0)
			   {
				   throw new InvalidParameterException("TagtypesInUse cannot be empty");
			   }

			   ArrayList tagTypes = new ArrayList();
			   for(i=0;i<antennaConfig.TagTypesInUse.Length;i++)
			   {
				   // Duplicates are rejected as they are met. For example, Gen2, Class1, Gen2
				   // throws on the third entry.
				   if(tagTypes.Contains(antennaConfig.TagTypesInUse[i]) == false)
				   {
					   tagTypes.Add(antennaConfig.TagTypesInUse[i]);
				   }
				   else
				   {
					   throw new InvalidParameterException("Invalid Tag types");
				   }
			   }

			   if(tagTypes.Count == 0 || tagTypes.Count > 4)
			   {
				   throw new InvalidParameterException("Invalid Tag Types");
			   }

			   if(antennaConfig.PortNumber < 0 || antennaConfig.PortNumber > 1)
			   {
				   throw new InvalidParameterException("RD5000 supports only 2 antenna ports");
			   }

			   // Same bounds as m_txMin and m_txMax set in Init, so 18 and 30 themselves are
			   // accepted.
			   if(antennaConfig.TxPower < 18 || antennaConfig.TxPower > 30)
			   {
				   throw new InvalidParameterException("Antenna TxPower must be in the range 18 to 30");
			   }

			   if(antennaConfig.RxPower != 0)
			   {
				   throw new InvalidParameterException("Antenna RxPower cannot be set as RxPower property is not supported by RD5000");
			   }
		   } catch(InvalidParameterException ice)
		   {
			   logger.Error(m_ReaderName + ":ValidateAntennaConfig() Error : " + ice.Message);
               // throw without an operand rethrows the validation error with its original stack
               // trace. Any other exception is wrapped below with its text appended.
               throw ;
		   }
		   catch(Exception e)
		   {
			   logger.Error(m_ReaderName + ":ValidateAntennaConfig() Error : " + e.Message);
               throw new InvalidParameterException("Invalid Antenna Configuration:"+ e);
		   }
	   }

        #endregion
        
    } 
}
