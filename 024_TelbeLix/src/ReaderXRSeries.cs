/*
 * Connects the library's Reader base class to one networked RFID reader. Connection settings come
 * either from an XML config checked against an embedded schema or from constructor arguments, and
 * Init builds an RFIDReader and an HttpTransportServer that share one CommunicationSettings.
 * Connect starts the local HTTP listener, logs in to the reader and wires handlers for tag,
 * management and input-pin events. Tag notifications on the listener are routed by reader IP
 * through tagNotificationHandlers to the autonomous reader, whose tag lists come back through
 * ProcessReaderTagEvents as EPCTag objects named after the configured antennas. Init must run
 * before Connect, and Connect before anything that needs m_Antennas or autonomousReader; reads,
 * writes, locks, antenna changes and mode switches run under executeLock.
 */
namespace TelbeLix
{
    using System;
    using System.Net;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using System.Threading;
    using System.Diagnostics;
    using System.Text;
    using System.Text.RegularExpressions;
    /// <summary>
    /// Reader subclass whose state has two parts: settings fields, filled before Init, and live
    /// objects (rfidReader, httpServer, autonomousReader) created by Init and Connect. Public
    /// operations first check that m_ReaderStatus is ONLINE and then turn reader-library failures
    /// into the library's exception types; many report a timeout text in the message as
    /// ReaderException("TIMEOUT").
    /// </summary>
    internal class ReaderXRSeries : Reader 
    {
        #region Private members
        //Fields
        HttpTransportServer httpServer;
        /// <summary>
        /// Set in Connect from rfidReader.AutonomousReader and null before the first Connect, so
        /// NTPServer, ReaderCycleTimeInMS and the EnableReadPoint step of SetAntennaConfiguration
        /// need a connected reader. SetReaderInfo and Disconnect check it for null before use.
        /// </summary>
        AutonomousReader autonomousReader;
        /// <summary>
        /// Created in Init from ipAddress, httpPort and tcpPort and shared by rfidReader and
        /// httpServer. Connect later copies its credentials into rfidReader and uses its
        /// ReaderIpAddress as the routing key in tagNotificationHandlers.
        /// </summary>
        CommunicationSettings comSettings;
        /// <summary>
        /// Local address on which Connect starts the HTTP listener; Init also stores its text in
        /// comSettings.LocalIpAddress. ReadConfig fills it, the long constructor fills it from its
        /// string argument, and the short constructor fills it from a DNS lookup of the local host.
        /// </summary>
        private IPAddress notificationAddress;
        /// <summary>
        /// Command channel to the device, built in Init with the read mode current at that moment.
        /// Every device command in this class goes through it, so a failed Init leaves it null and
        /// those commands unusable.
        /// </summary>
        private RFIDReader rfidReader;

        //Events and handlers
        ReaderNotificationEventHandler readerNotificationEventHandler;
        /// <summary>
        /// Created in Connect and passed to autonomousReader.RegisterForTagEvents; Disconnect hands
        /// this same instance to UnRegisterForTagEvents, so it must not be replaced between the two
        /// calls.
        /// </summary>
        TagReadEventHandler tagReadEventHandler;
        /// <summary>
        /// Created in Connect and registered through rfidReader.RegisterForManagementEvents; it
        /// forwards to ProcessManagementEvents.
        /// </summary>
        ManagementEventHandler mgmtEventHandler;
        /// <summary>
        /// Created in Connect and handed to the device by both EnableInputStatusNotification
        /// overloads; DisableInputStatusNotification passes the same instance to unregister it.
        /// </summary>
        GPIStatusEventHandler gpiEventHandler;

        //Dictionary to store the notification handlers for each autonomousreader
        private Dictionary<string, IXRSeriesReader> tagNotificationHandlers = new Dictionary<string, IXRSeriesReader>();

        /// <summary>
        /// Reader address as text. It stays empty unless ReadConfig or a constructor sets it, and
        /// Init copies whatever it holds into comSettings without further checks.
        /// </summary>
        private string ipAddress = String.Empty;
        /// <summary>
        /// Default ports: HTTP 80, TCP 3000 and notification 4000. They remain in effect when
        /// nothing overrides them, and the short constructor sets the HTTP and notification ports
        /// back to these same values.
        /// </summary>
        private int httpPort = 80;
        private int tcpPort = 3000;
        private int notificationPort = 4000;
        /// <summary>
        /// Milliseconds. Only Init reads it, copying it into comSettings.CommandTimeout; later
        /// changes through the CommandTimeout property act on the live reader and do not touch this
        /// field.
        /// </summary>
        private int commandTimeout = 15000;
        /// <summary>
        /// Fallback credentials. A config file or the long constructor replaces them, and the short
        /// constructor assigns the same pair again explicitly.
        /// </summary>
        private string userName = "admin";
        private string password="change";
        /// <summary>
        /// Serializes Init, Connect, Disconnect, mode switches, reads, writes, locks and antenna
        /// changes. As a field initializer it exists even while the base constructor runs. Monitor
        /// locks are reentrant, which lets Connect call Disconnect while it still holds this lock.
        /// </summary>
        private Object executeLock = new Object();

        // Schema used to validate the reader configuration file
        internal static string XSDString
        {
            // Returns the same schema text on every call; ReadConfig encodes it as ASCII and gives
            // it to Reader.ValidateXML before it parses the config.
            get
            {
                return m_XSDValidateStr;
            }
        }
        private static string m_XSDValidateStr =   @"<?xml version='1.0' encoding='utf-8' ?>
                            <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
                            <xs:simpleType name='ipV4AddrType'>
                                <xs:restriction base='xs:string'>
                                    <xs:pattern value='[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}' />
                                </xs:restriction>
                            </xs:simpleType>
                            <xs:complexType name='CommunicationSettingsType'>
                                <xs:all maxOccurs='1' minOccurs='1'>
                                    <xs:element name='IPAddress' type='ipV4AddrType' />
                                    <xs:element name='TcpPort' type='xs:integer' />
                                    <xs:element name='HttpPort' type='xs:integer' />
                                    <xs:element name='NotificationPort' type='xs:integer' />
                                    <xs:element name='NotificationAddress' type='ipV4AddrType' />
                                </xs:all>
                            </xs:complexType>
	                        <xs:simpleType name='ReaderNameType'>
		                        <xs:restriction base='xs:string'>
			                        <xs:pattern value='[a-zA-Z\d\-_# ]*' />
			                        <xs:minLength value='1' />
			                        <xs:maxLength value='32' />
		                        </xs:restriction>
	                        </xs:simpleType>
	                        <xs:simpleType name='DescriptionType'>
		                        <xs:restriction base='xs:string'>
			                        <xs:minLength value='1' />
			                        <xs:maxLength value='32' />
		                        </xs:restriction>
	                        </xs:simpleType>
                            <xs:complexType name='AuthentificationType'>
                                <xs:all maxOccurs='1' minOccurs='1'>
                                    <xs:element name='UserName' type='ReaderNameType' />
                                    <xs:element name='Password' type='ReaderNameType' />
                                </xs:all>
                            </xs:complexType>
                            <xs:complexType name='ReaderInfoType'>
                                <xs:all maxOccurs='1' minOccurs='0'>
                                    <xs:element name='ReaderName' type='ReaderNameType' />	
                                    <xs:element name='Description' type='DescriptionType' />
                                    <xs:element name='Model' type='xs:string' />
                                </xs:all>
                            </xs:complexType>
                            <xs:element name='ReaderConfig'>
                                <xs:complexType>
                                    <xs:all>
                                        <xs:element name='CommunicationSettings' type='CommunicationSettingsType' maxOccurs='1' minOccurs='1' />
                                        <xs:element name='Authentification' type='AuthentificationType' maxOccurs='1' minOccurs='1' />
                                        <xs:element name='ReaderInfo' type='ReaderInfoType' maxOccurs='1' minOccurs='0' />
                                    </xs:all>
                                </xs:complexType>
                            </xs:element>
                            </xs:schema>";
        #endregion

        #region Constructor

        /// <summary>
        ///  Constructor for ReaderXRSeries
        /// </summary>
        //
        // Summary:
        //      Reads the TCP connection and comm setting information from config file and
        //      initializes the reader.
        //
        // Parameters: 
        //      @readerName     - Logical name for the reader
        //      @configFile     - Stream from the config file
        //
        // Return Value:
        //      Object of type ReaderXRSeries.
        //
        // Remarks:
        //      None.
        //
        public ReaderXRSeries(string readerName, Stream configStream)
            : base(readerName, configStream)
        {
            // Note :- Init was called in base class constructor
            Reader.logger.Info(base.m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
            // C# runs this class's field initializers before the base constructor. So executeLock
            // and the default ports already exist while base construction runs overrides such as
            // Init, and values those overrides assign are not reset afterwards.
            Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + " Notification Port : " + notificationPort.ToString());
        }

        /// <summary>
        ///  Constructor for ReaderXRSeries
        /// </summary>
        // Summary:
        //      Reads the TCP connection and comm setting information from config file and
        //      initializes the reader.
        //
        // Parameters: 
        //      @readerName     - Logical name for the reader
        //      @configFile     - Filepath containing config file
        //
        // Return Value:
        //      Object of type ReaderXRSeries.
        //
        // Remarks:
        //      None.
        public ReaderXRSeries(string readerName, string configStream) 
            : base(readerName, configStream)
        {
            // Note :- Init was called in base class constructor
            Reader.logger.Info(base.m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
            // Same construction order as the stream constructor; the string argument goes to the
            // base constructor unchanged, and the log lines read the fields that base construction
            // left behind.
            Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + " Notification Port : " + notificationPort.ToString());
        }

        // Summary:
        //      Creates a Reader object with the specified parameters. 
        //
        // Parameters: 
        //      @readerName     - Logical name for the reader
        //      @ipAddress      - Reader IP address
        //      @httpPort       - Reader's HTTP socket port
        //      @tcpPort        - TCP sokcet port
        //      @notificationAddress   - Host IP address
        //      @notificationPort      - Host HTTP port
        //      @username       - username for authentification
        //      @password       - Password for authentification
        //
        // Return Value:
        //      Object of type ReaderXRSeries.
        //
        // Remarks:
        //      None.
        public ReaderXRSeries(string readerName, string ipAddress, int httpPort, int tcpPort,
            string notificationAddress, int notificationPort,
            string userName, string password)
            : base(readerName)
        {
            // Every argument is validated and stored before Init, because Init builds comSettings,
            // rfidReader and httpServer from these fields. The first invalid argument stops
            // construction through the catch below.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Initializing Reader...");
                                
                //Validate and set IP address.
                Reader.ValidateIpAddress(ipAddress);
                this.ipAddress = ipAddress;

                // Validate and set port number.
                Reader.ValidatePort(httpPort);
                this.httpPort = httpPort;

                // Validate and set port number.
                Reader.ValidatePort(tcpPort);
                this.tcpPort = tcpPort;
                // Set the notification address
                Reader.ValidateIpAddress(notificationAddress);
                // The text has already passed ValidateIpAddress. IPAddress.Parse turns it into the
                // object that Init stores as text in comSettings and that Connect starts the
                // listener on.
                this.notificationAddress = IPAddress.Parse(notificationAddress);

                Reader.ValidatePort(notificationPort);
                this.notificationPort = notificationPort;

                // Validate and set the UserName
                ReaderXRSeries.ValidateUsername(userName);
                // ValidateUsername accepts only 1 to 32 ASCII letters and digits; for example,
                // "reader_1" is rejected because the match stops at the underscore.
                this.userName = userName;

                //  Validate and set the Password
                ReaderXRSeries.ValidatePassword(password);
                this.password = password;

                // Initialize.
                Init();
                // ipAddress, httpPort, tcpPort, notificationAddress and notificationPort here are
                // the parameters, which shadow the fields. They log the same values the fields now
                // hold; notificationAddress is the original string.
                Reader.logger.Info(base.m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
                Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + " Notification Port : " + notificationPort.ToString());
                ReaderFactory.logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (Exception e)
            {
                // Any failure, including a validation exception, is logged together with its stack
                // and any inner exception, then rethrown as a ReaderException that carries the
                // original as InnerException.
                ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + e.Message);
                ReaderFactory.logger.Error("Error " + e.StackTrace); 
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + e.InnerException.Message);
                    ReaderFactory.logger.Error("Error " + e.InnerException.StackTrace); 
                }
                throw new ReaderException("Error in constructing ReaderXRSeries", e);
            }
        }

        /// <summary>
        /// Intialises the parameters with ipaddress and port number 
        /// </summary>
        /// <example> 
        ///  <code>
        /// 
        ///         reader = new ReaderXRSeries("reader1","203.0.113.10",3030);
        ///         reader.Connect();
        ///         
        /// </code>
        /// </example>
        public ReaderXRSeries(string readerName, string ipAddress, int tcpPort)
            : base(readerName)
        {
            // Only the reader address and TCP port come from the caller. The HTTP port,
            // notification port and credentials are fixed defaults, and the notification address
            // is taken from the local host's DNS entry before Init builds the reader objects.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Initializing Reader...");

                // Validate and set IP address.
                Reader.ValidateIpAddress(ipAddress);
                this.ipAddress = ipAddress;

                // Validate and set port number.
                Reader.ValidatePort(tcpPort);
                this.tcpPort = tcpPort;

                // Set the httpPort
                this.httpPort = 80;

                //Set the notificationPort
                this.notificationPort = 4000;

                //Set the notification Address
                System.Net.IPHostEntry he = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                // The first IPv4 address the local host resolves to, or the first address if there
                // is none, becomes the address the reader sends notifications to. On a host with
                // several interfaces this is whichever comes first in the DNS list.
                notificationAddress = Array.Find(he.AddressList, a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) ?? he.AddressList[0];
                // If the host entry has no addresses at all, the AddressList[0] fallback in the
                // previous statement throws, and construction ends in the ReaderException below.
                // The credentials set here are the same defaults as the field initializers.
                this.userName = "admin";
                this.password = "change";

                // Initialize.
                Init();
                // httpPort and notificationPort in this line are the fields, because this
                // constructor has no parameters with those names; ipAddress and tcpPort are the
                // parameters.
                Reader.logger.Info(base.m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
                Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + " Notification Port : " + notificationPort.ToString());
                ReaderFactory.logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + e.Message);
                ReaderFactory.logger.Error("Error " + e.StackTrace);
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + e.InnerException.Message);
                    ReaderFactory.logger.Error("Error " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in constructing ReaderXRSeries", e);
            }
        }

        #endregion

        #region Private methods

        // Summary:
        //      Initializes the reader parameters to the correct values.
        //
        // Parameters:
        //      None.
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.
        void InitReaderCapability()
        {
            // The capability set is fixed for this reader type. Beeper, continuous read and FastID
            // are reported as supported, and every other flag as unsupported. Any exception from
            // the ReaderCapability constructor is discarded, which leaves m_ReaderCapability as it
            // was.
            try
            {
                //  Set reader capability.
                Boolean isBeeperSupported = true;
                Boolean isContReadSupported = true;
                Boolean isEmbX1000RFModule = false;
                Boolean isEmbXX611 = false;
                Boolean isEmbXR1000 = false;
                Boolean isFastIDSupported = true;
                Boolean isFastSearchSupported = false;
                Boolean isLoss = false;
                Boolean isReadPointSupported = false;
                Boolean isSameTagOperAllowSupported = false;
                Boolean isSecurityAccessIDSupported = false;
                m_ReaderCapability = new ReaderCapability(
                                                                isBeeperSupported,
                                                                isContReadSupported,
                                                                isEmbX1000RFModule,
                                                                isEmbXX611,
                                                                isEmbXR1000,
                                                                isFastIDSupported,
                                                                isFastSearchSupported,
                                                                isLoss,
                                                                isReadPointSupported,
                                                                isSameTagOperAllowSupported,
                                                                isSecurityAccessIDSupported);
            }
            catch { }
        }


        /// <summary>
        /// Callback for the HTTP listener. It looks up args.reader in tagNotificationHandlers,
        /// where Connect registers the autonomous reader under the reader's IP address, and calls
        /// notify on the match. A notification with any other key is dropped silently.
        /// </summary>
        private void handleTagNotification(object source, ReaderNotificationEventArgs args)
        {
            if (this.tagNotificationHandlers.ContainsKey(args.reader))
            {
                this.tagNotificationHandlers[args.reader].notify();
            }
        }


        // Summary:
        //      Process the RFID_TAG_READ_EVENT and creates tag objects 
        //      for each tag .Invokes the appropriate events for the 
        //      tags based on whether the readmode is OnDemand or Continous
        //
        // Parameters:
        //      @reader - Symbol.Rfid.RFIDReader reader instance
        //      @tags - Symbol.Rfid.Tag[] .Array of read tags.
        //
        // Return Value:
        //      None.
        private void ProcessReaderTagEvents(object reader, TagListArgs args)
        {
            // Tag-list callback registered with the autonomous reader in Connect. A null or empty
            // list does nothing. Otherwise the list is copied into an array in list order and
            // converted by CreateEpcTags without reading the device clock, so each tag keeps its
            // own timestamp. The result is raised as a tag-read event, asynchronously when
            // ReaderFactory.FullFramework is set and synchronously otherwise.
            try
            {
                if (args.tagList == null || args.tagList.Count == 0)
                {
                    return;
                }
                TelbeLix.Tag[] tagsRead = new TelbeLix.Tag[args.tagList.Count];
                int k = 0;
                // foreach casts each element to Tag. An element of another type would throw, and
                // the catch below would swallow it, dropping the whole batch without an event.
                foreach (Tag oTag in args.tagList)
                {
                    tagsRead[k++] = oTag;
                }
                IRFIDTag[] rfidTags;
                {
                    rfidTags = this.CreateEpcTags(tagsRead);
                }
                if (ReaderFactory.FullFramework)
                {
                    FireTagReadEventAsync(rfidTags);
                }
                else
                {
                    FireTagReadEventSync(rfidTags);
                }
            }
            catch { }
        }

        /// <summary>
        /// Processes Input Status Change Event  
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="args"></param>

        private void ProcessInputStatusChangeEvents(object reader, GPIInternalStatusEventArgs args)
        {
            // Forwards the reader's pin-status payload unchanged as an input-status event:
            // asynchronously on the full framework and synchronously otherwise. Any exception
            // raised while firing is caught and discarded here.
            try
            {
                if (ReaderFactory.FullFramework)
                {
                    FireInputStatusChangeEventASync(args.gpiStatus);
                }
                else
                {
                    FireInputStatusChangeEventSync(args.gpiStatus);
                }
            }
            catch { }
        }

        /// <summary>
        /// Processes management events
        /// </summary>
        /// <param name="reader">Reader sending the event</param>
        /// <param name="args"></param>
        private void ProcessManagementEvents(object reader, XRManagementEventArgs args)
        {
            // Both branches raise the management event synchronously on the callback's thread, and
            // the event arguments are not passed on. Any exception is discarded.
            try
            {
               if (ReaderFactory.FullFramework)
                {
                    FireManagementEventSync();
                }
                else
                {
                  
                    FireManagementEventSync();

                } 
            }
            catch { }
        }


        // Summary:
        //      Creates EPCTag objects for each of the tags passed in
        //      as a parameter. Parameters such as EPC, RSSI , Timestamp
        //      are retrieved from the tag object for the read tag.
        //
        // Parameters:
        //      @rfidTags - Symbol.Rfid.Tag[].Tags read
        //      Librarytypes.EPCTag[] - EPCTag[] created for the tags read.
        //
        // Return Value:
        //      None.
        // 
        // Remarks:
        //      None.
        private EPCTag[] CreateEpcTags(TelbeLix.Tag[] rfidTags)
        {
            // Event-path overload: each tag keeps its own Timestamp as LastSeen, and the device is
            // not asked for its time.
            return CreateEpcTags(rfidTags, false);
        }

        /// <summary>
        /// Builds one EPCTag per input tag, in the same order. With getTime set, a single
        /// device-clock reading is taken up front and stamped on every tag of the batch as
        /// LastSeen; if that call fails, each tag falls back to its own Timestamp. Each tag also
        /// gets a tag type from its protocol string, this reader's name and an antenna name.
        /// </summary>
        private EPCTag[] CreateEpcTags(TelbeLix.Tag[] rfidTags, bool getTime)
        {
            DateTime now = DateTime.Now;
            if (getTime)
            {
                try
                {
                    now = rfidReader.GetDeviceDateTime();
                }
                catch
                {
                    // Fall back to the tag's own timestamp.
                    getTime = false;
                }
            }

            // For each tag create a corresponding EPCTag object.
            EPCTag[] epcTags = new EPCTag[rfidTags.Length];
            EPCTag epcTag = null;
            int index = 0;

            foreach (TelbeLix.Tag rfidTag in rfidTags)
            {
                // A binary ID is used directly when the reader supplied one. Otherwise the hex
                // TagId text is decoded two characters per byte.
                if (rfidTag.TagIdBytes != null)
                {
                    epcTag = new EPCTag(rfidTag.TagIdBytes);
                }
                else
                {
                    String tagHexId = rfidTag.TagId;
                    // Example: TagId "3A0F" gives the two bytes 0x3A and 0x0F. With an odd-length
                    // string the final Substring(i, 2) throws, and a non-hex pair makes
                    // Convert.ToByte throw; either one ends the conversion of the whole batch.
                    byte[] b = new byte[tagHexId.Length / 2];
                    int i = 0, j = 0;
                    while (i < tagHexId.Length)
                    {
                        b[j] = Convert.ToByte(tagHexId.Substring(i, 2), 16);
                        i += 2;
                        j++;
                    }
                    epcTag = new EPCTag(b);
                }
                if (getTime)
                {
                    epcTag.LastSeen = now;
                }
                else
                {
                    epcTag.LastSeen = rfidTag.Timestamp.Value;
                }
                // GetTagType maps the protocol text; anything other than its three known strings
                // becomes EPCClass1.
                epcTag.TagType = this.GetTagType(rfidTag.TagType);
                epcTag.SetReaderName(base.m_ReaderName);
                // The antenna name defaults to "Antenna" followed by the tag source. It is
                // replaced only when a configured antenna's port number text equals the tag source.
                string antPort = "Antenna" + rfidTag.TagSource.ToString();
                // Relies on m_Antennas having been filled by SetAntennas during Connect.
                // SetAntennas gives an unnamed antenna the same "Antenna" + port form, so for tag
                // source 2 the fallback "Antenna2" and a default configured name coincide.
                foreach (AntennaConfig item in m_Antennas)
                {
                    if(item.PortNumber.ToString() == rfidTag.TagSource.ToString())
                    {
                        antPort = item.AntennaName;
                        break;
                    }
                }
                epcTag.SetAntennaName(antPort);
                epcTags[index] = epcTag;
                index++; 
            }
            return epcTags;
        }

        // Summary:
        //      Sets the Reader Info corresponding to the reader.
        //
        // Parameters:
        //      None.
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.
        protected override void SetReaderInfo()
        {
            // Requires rfidReader and ONLINE status, which is why Connect sets ONLINE before
            // calling it. The serial number comes from the autonomous reader when there is one and
            // is empty otherwise; the firmware version is fetched from the device. Every failure,
            // the two precondition checks included, is logged and not rethrown, and m_ReaderInfo
            // then keeps its previous value.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Entering SetReaderInfo...");
                if (rfidReader == null)
                    throw new CommunicationException("Reader is not Initialized");

                if (this.ReaderStatus != ReaderStatus.ONLINE)
                    throw new CommunicationException("Reader is not connected");

                string serialNo = string.Empty;
                if (this.autonomousReader != null)
                    serialNo = autonomousReader.ReaderSN;

                //read device info.
                m_ReaderInfo = new ReaderInfo(rfidReader.GetFirmwareVersion(),
                                                serialNo,
                                                m_Model.ToString(),
                                                m_Vendor,
                                                String.Empty,
                                                String.Empty,
                                                String.Empty);
                ReaderFactory.logger.Info(m_ReaderName + ": Leaving SetReaderInfo...");
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetReaderInfo() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Gets the TagType based on the tag protocol
        /// </summary>
        /// <param name="tagProtocol"></param>
        /// <returns></returns>
        private TagType GetTagType(String tagProtocol)
        {
            // A C# string switch sends null to the default branch, so a null protocol, like any
            // text other than "Class-1", "Gen-2" or "Class-0", gives EPCClass1. The initial value
            // is overwritten on every path.
            TagType tagType = TagType.EPCClass1_GEN2;
            switch (tagProtocol)
            {
                case "Class-1":
                    tagType = TagType.EPCClass1;
                    break;
                case "Gen-2":
                    tagType = TagType.EPCClass1_GEN2;
                    break;
                case "Class-0":
                    tagType = TagType.EPCClass0;
                    break;
                default:
                    tagType = TagType.EPCClass1;
                    break;

            }
            return tagType;
        }

        /// <summary>
        /// Encodes a tag-type list as a bit set: EPCClass0 adds 1, EPCClass1 adds 2 and
        /// EPCClass1_GEN2 adds 4. For example, {EPCClass1, EPCClass1_GEN2} gives 6. The full set 7
        /// is sent as 0, and SetAntennas decodes 0 as all three classes. Other tag types, such as
        /// ISO180006B, add nothing.
        /// </summary>
        private int GetEPCType(TagType[] tagTypesArr)
        {
            int epcType = 0;
            ArrayList arrList = new ArrayList(tagTypesArr);
            if (arrList.Contains(TagType.EPCClass0))
                epcType += 1;
            if (arrList.Contains(TagType.EPCClass1))
                epcType += 2;
            if (arrList.Contains(TagType.EPCClass1_GEN2))
                epcType += 4;
           
            if (epcType == 7)
                epcType = 0;
            return epcType;
        }
        /// <summary>
        /// Pushes m_ReaderName and m_ReaderDescription to the device, validating each one first. A
        /// validation failure surfaces as InvalidParameterException; a device failure is logged and
        /// replaced by a CommunicationException without the original as inner exception. Connect
        /// calls this after SetAntennas, so a failure here makes Connect disconnect and report
        /// ERROR.
        /// </summary>
        private void SetReaderNameDescription()
        {
            // Copy the reader name and description to the reader.
            ValidateReaderName(base.m_ReaderName);
            try
            {
                rfidReader.ReaderName = base.m_ReaderName;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetReaderNameDescription() Error : " + e.Message);
                throw new CommunicationException("Error in setting ReaderName.");
            }

            ValidateReaderDesc(m_ReaderDescription);
            try
            {
                rfidReader.ReaderDescription = m_ReaderDescription;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetReaderNameDescription() Error : " + e.Message);
                throw new CommunicationException("Error in setting ReaderDescription.");
            }
        }
      
        /// <summary>
        /// To Validate ReaderName.
        /// </summary>
        /// <param name="readerName">ReaderName to be validated</param>
        /// <remarks>
        /// <para>
        /// The Readername cannot be Empty and should be 1 to 32 characters in length in the format [a-zA-Z\d\-_# ]
        /// </para>
        /// </remarks>
        internal override void ValidateReaderName(string readerName)
        {
            // Regex.Match returns the leftmost match, and the starred class can match zero
            // characters, so the match starts at index 0. Its length equals the string length only
            // when every character is allowed. Example: "Dock 1" matches fully (6 = 6), while
            // "ab!cd" matches only "ab" (2 ≠ 5) and is rejected.
            string pattern = @"[a-zA-Z\d\-_# ]*";
            if (readerName == null || readerName == String.Empty)
            {
                throw new InvalidParameterException("Invalid Reader Name: Cannot be Empty");
            }
            if (readerName.Length > 32)
            {
                throw new InvalidParameterException("Invalid Reader Name: The valid length of the string is 1 to 32");
            }
            if (Regex.Match(readerName, pattern).Length == readerName.Length)
            {
                return;
            }
            throw new InvalidParameterException("Invalid Reader Name.");
        }

        /// <summary>
        /// To Validate ReaderDescription.
        /// </summary>
        /// <param name="readerdesc">ReaderDescription to be validated</param>
        /// <remarks>
        /// <para>
        /// The ReaderDescription should be up to 32 characters in length
        /// </para>
        /// </remarks>
        internal override void ValidateReaderDesc(string readerdesc)
        {
            // Same leftmost-match length test, with a $-anchored pattern: word characters and
            // whitespace that end in a word character, optionally followed by one period and
            // trailing whitespace. "Dock door 1." passes. In "a,b" the match is only "b" (1 ≠ 3),
            // so it fails. An empty string passes, because the pattern matches zero characters at
            // the end.
            string pattern = @"([\w\s]*\w)?([.]?\s*)$";
            if (readerdesc.Length > 32)
            {
                throw new InvalidParameterException("Invalid Reader Description : The valid length of the string is 1 to 32");
            }
            if (Regex.Match(readerdesc, pattern).Length == readerdesc.Length)
            {
                return;
            }
            throw new InvalidParameterException("Invalid Reader Description");
        }

        /// <summary>
        /// To Validate Username.
        /// </summary>
        /// <param name="username">Username to be validated</param>
        /// <remarks>
        /// <para>
        /// The username cannot be Empty and should be 1 to 32 characters in length in the format [a-zA-Z\d)]
        /// </para>
        /// </remarks>
        internal static void ValidateUsername(string username)
        {
            // Checks the full string by the same leftmost-match test, limited to ASCII letters and
            // digits. "user2" passes, while "us er" matches only "us" (2 ≠ 5) and is rejected.
            string pattern = @"[a-zA-Z\d]*";
            if (username == null || username == String.Empty)
            {
                throw new InvalidParameterException("Invalid Username: Cannot be Empty");
            }
            if (username.Length > 32)
            {
                throw new InvalidParameterException("Invalid Username: The valid length of the string is 1 to 32");
            }
            if (Regex.Match(username, pattern).Length == username.Length)
            {
                return;
            }
            throw new InvalidParameterException("Invalid Username.Only Alphanumeric values are accepted");
        }

        /// <summary>
        /// To Validate Password.
        /// </summary>
        /// <param name="password">Password to be validated</param>
        /// <remarks>
        /// <para>
        /// The password cannot be Empty and should be 1 to 32 characters in length in the format [a-zA-Z\d)]
        /// </para>
        /// </remarks>
        internal static void ValidatePassword(string password)
        {
            // Same rules as ValidateUsername: 1 to 32 characters, letters and digits only. For
            // example, "pa55" passes, and "pa-55" matches only "pa" and is rejected.
            string pattern = @"[a-zA-Z\d]*";
            if (password == null || password == String.Empty)
            {
                throw new InvalidParameterException("Invalid Password: Cannot be Empty");
            }
            if (password.Length > 32)
            {
                throw new InvalidParameterException("Invalid Password: The valid length of the string is 1 to 32");
            }
            if (Regex.Match(password, pattern).Length == password.Length)
            {
                return;
            }
            throw new InvalidParameterException("Invalid Password.Only Alphanumeric values are accepted");
        }

        /// <summary>
        /// Validates the stream against XSDString first, then rewinds and parses it, so the stream
        /// must support Seek. The schema requires every CommunicationSettings and Authentification
        /// element, so each Item(0) lookup for them finds a node. Values are stored in fields only;
        /// Init is what turns them into reader objects. Any failure is logged and rethrown as
        /// ReaderException.
        /// </summary>
        protected override void ReadConfig(Stream configStream)
        {
            try
            {
                // A null stream is rejected before validation, and the catch below wraps this
                // rejection like any other error.
                if (configStream == null)
                {
                    throw new InvalidParameterException("Invalid config file");
                }
                // Validate configStream against the XSD 
                MemoryStream msStream = new MemoryStream(Encoding.ASCII.GetBytes(XSDString));
                // XmlReader over the embedded schema text, encoded as ASCII; Reader.ValidateXML
                // receives it together with a StreamReader over the config stream.
                XmlReader xReader = XmlReader.Create(msStream); ;
                Reader.ValidateXML(xReader, new StreamReader(configStream));
                // Reset the cofigStream to begining after the Validation
                configStream.Seek(0, SeekOrigin.Begin);

                // Parse ConfigStream
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode node = null;
                xmlDoc.Load(configStream);

                // Fill the communication settings.
                node = xmlDoc.GetElementsByTagName("IPAddress").Item(0);
                // Kept as text; Init passes it unchanged to CommunicationSettings.
                ipAddress = node.InnerText.Trim();

                node = xmlDoc.GetElementsByTagName("TcpPort").Item(0);
                // The schema accepts any xs:integer, but Convert.ToInt32 throws OverflowException
                // for text outside the Int32 range, such as 99999999999, and that ends in the
                // ReaderException below.
                tcpPort = Convert.ToInt32(node.InnerText.Trim());

                node = xmlDoc.GetElementsByTagName("HttpPort").Item(0);
                httpPort = Convert.ToInt32(node.InnerText.Trim());

                node = xmlDoc.GetElementsByTagName("NotificationPort").Item(0);
                notificationPort = Convert.ToInt32(node.InnerText.Trim());

                node = xmlDoc.GetElementsByTagName("NotificationAddress").Item(0);
                // Stored as an IPAddress object; Init and Connect turn it back into text for
                // comSettings and for the listener.
                notificationAddress = IPAddress.Parse(node.InnerText.Trim());
                if (notificationAddress == null)
                    throw new ReaderException("Error in setting notification address.");

                // Fill the auth info.
                node = xmlDoc.GetElementsByTagName("UserName").Item(0);
                // Read as trimmed text. The schema has already limited UserName and Password to 1
                // to 32 characters from its allowed set.
                userName = node.InnerText.Trim();

                node = xmlDoc.GetElementsByTagName("Password").Item(0);
                password = node.InnerText.Trim();

                // Fill the Reader Info.
                try
                {
                    // ReaderInfo is optional. If Description is absent, node is null, and the
                    // NullReferenceException is swallowed, which keeps the current description and
                    // model. If Description exists but Model is not a ReaderModel name, the new
                    // description is kept and Enum.Parse's exception is swallowed. ReaderName
                    // inside ReaderInfo is not read here.
                    node = xmlDoc.GetElementsByTagName("Description").Item(0);
                    m_ReaderDescription = node.InnerText.Trim();

                    node = xmlDoc.GetElementsByTagName("Model").Item(0);
                    m_Model = (ReaderModel)Enum.Parse(typeof(ReaderModel), node.InnerText.Trim());
                }
                catch { }
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": Error in Reading Config File:" + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Error in Reading Config File:" + e.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace); 
                }
                throw new ReaderException("Error in setting configuration.", e);
            }
        }
        
        /// <summary>
        /// Builds the live objects from the settings fields under executeLock, in this order: power
        /// limits, capabilities and supported tag types; comSettings with address, ports, timeout,
        /// local endpoint and credentials; rfidReader in autonomous or on-demand mode according to
        /// m_ReadMode; then an HttpTransportServer over the same comSettings. Any failure is logged
        /// with its stack and wrapped as ReaderException.
        /// </summary>
        protected override void Init()
        {
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Entering Init...");
                lock (executeLock)
                {
                    // Set receivePowerLevel and transmitPowerLevel.
                    m_txMax = 30;
                    m_txMin = 16;
                    InitReaderCapability();
                    // Written through the Reader type, so this static list of supported tag types
                    // is shared by every reader instance, not only this one.
                    Reader.m_TagTypesSupported = new TagType[]{TagType.EPCClass0, TagType.EPCClass1, TagType.EPCClass1_GEN2 };
                    comSettings = new CommunicationSettings(ipAddress, httpPort, tcpPort);
                    string hostName = Dns.GetHostName();
                    IPHostEntry host = Dns.GetHostEntry(hostName);

                    // Initialize the user specified parameters.
                    
                    comSettings.CommandTimeout = this.commandTimeout;
                    // The local address and HTTP port stored here describe the listener side;
                    // httpServer shares this comSettings, and Connect starts it on
                    // notificationAddress.
                    comSettings.LocalIpAddress = notificationAddress.ToString();
                    comSettings.LocalHttpPort = this.notificationPort;
                    comSettings.UserName = this.userName;
                    comSettings.Password = this.password;
                    // The mode is fixed when rfidReader is built; later switches go through
                    // SetMode in StartContRead and StopContRead.
                    string readMode = m_ReadMode == ReadMode.AUTONOMOUS ? RFIDReader.AUTONOMOUS_MODE : RFIDReader.ONDEMAND_MODE;
                    rfidReader = new RFIDReader(m_ReaderName, readMode, comSettings);
                    httpServer = new HttpTransportServer(comSettings);
                }
                ReaderFactory.logger.Info(m_ReaderName + ": Leaving Init...");
            }
            catch (Exception exc)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": Error in Init : " + exc.StackTrace);
                throw new ReaderException("Error in Initializing Reader.", exc);
            }
        }

        // Summary:
        //      Sets the read mode to autonomous .
        // Parameters:
        //      None.
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.
        protected override void StartContRead()
        {
            // Switches the device into autonomous mode under executeLock, for a reader that is
            // ONLINE. The outer handlers log and rethrow any ReaderException unchanged, so TIMEOUT
            // reaches the caller as it is; any other exception is wrapped as "Error in setting
            // Autonomous mode".
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": StartContRead : Started ");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                lock (executeLock)
                {
                    try
                    {
                        // Set to autonomous mode.
                        
                       rfidReader.SetMode("Autonomous");
                    }
                    catch (ApiException e)
                    {
                        // Only an ApiException whose message contains "Timed out" is turned into
                        // TIMEOUT. Any other ApiException reverts to ondemand mode and is
                        // reported as an internal error.
                        if (e.Message.Contains("Timed out"))
                        {
                            ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                            throw new ReaderException("TIMEOUT");
                        }
                        m_ReadMode = ReadMode.ONDEMAND;
                        throw new InternalErrorException("Error in Starting Autonomous mode", e);
                    }
                    catch (Exception e)
                    {
                        // Revert to ondemand mode.
                        m_ReadMode = ReadMode.ONDEMAND;
                        // Reached only for failures that are not ApiException. An exception thrown
                        // inside the ApiException handler above skips this sibling handler and
                        // goes to the outer try.
                        throw new InternalErrorException("Error in Starting Autonomous mode", e);
                    }
             
                }
                ReaderFactory.logger.Info(m_ReaderName + ": StartContRead : Completed Successfully....... ");
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + e.Message);
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + e.InnerException.Message);
                }
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StartContRead : Error : " + e.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting Autonomous mode", e);
            }
        }

        // Summary:
        //      Sets the read mode to OnDemand .
        //
        // Parameters:
        //      None.
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.
        protected override  void StopContRead()
        {
            // Two steps under executeLock. First SetMode("OnDemand"), where any failure becomes
            // InternalErrorException without the original. Then ConfigureAntennae, whose failures
            // leave the reader in on-demand mode: a timeout becomes ReaderException("TIMEOUT"),
            // other ApiExceptions are dropped without logging, and other exceptions are only
            // logged, so the method returns normally.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": StopContRead : Started.........");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                lock (executeLock)
                {
                    try
                    {
                        rfidReader.SetMode("OnDemand");
                    }
                    catch (Exception)
                    {
                        throw new InternalErrorException("Unable to disable polling.");
                    }

                    try
                    {
                        // Runs only after the mode switch has succeeded.
                        rfidReader.ConfigureAntennae();
                        ReaderFactory.logger.Info(m_ReaderName + ": StopContRead : Completed Successfully.........");
                    }
                    catch (ApiException e)
                    {
                        if (e.Message.Contains("Timed out"))
                        {
                            ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                            throw new ReaderException("TIMEOUT");
                        }
                    }
                    catch (Exception e)
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error in ConfigureAntennae" + e.Message);
                        ReaderFactory.logger.Error(m_ReaderName + ": Error" + e.StackTrace); 
                    }
                }
            }
            catch (ApiException e)
            {
                if (e.Message.Contains("Timed out"))
                {
                    ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                    throw new ReaderException("TIMEOUT");
                }
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StoptContRead : Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error : " + e.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                if (e.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": StopContRead : Error : " + e.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting Ondemand mode", e);
            }
        }

        /// <summary>
        /// Polls the reader's antenna state. When CheckAntennaStatus returns true, m_Antennas is
        /// rebuilt through SetAntennas. Returns true whenever no exception occurs. A failure inside
        /// SetAntennas is caught here as well and re-reported with only its message.
        /// </summary>
        protected override Boolean CheckReaderStatus()
        {
            try
            {
                bool indicator = rfidReader.CheckAntennaStatus();
                if (indicator)
                {
                    SetAntennas();
                }
                return true;
            }
            catch (TransportException te)
            {
                throw new CommunicationException(te.Message);
            }
            catch (ApiException e)
            {
                // An ApiException that wraps a TransportException counts as a lost connection,
                // like a direct TransportException. Other ApiExceptions become
                // InternalErrorException, keeping only the message.
                if (e.InnerException != null && e.InnerException is TransportException)
                {
                    throw new CommunicationException(e.Message);
                }
                throw new InternalErrorException(e.Message);
            }
            catch (Exception e)
            {
                throw new InternalErrorException(e.Message);
            }
        }

        /// <summary>
        /// Reader's IP address
        /// </summary>
        public override string IpAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// TCP socket port number.
        /// </summary>
        public override string TcpPort
        {
            get
            {
                // Ports are exposed as decimal text; the default TCP port, for example, gives
                // "3000".
                return tcpPort.ToString();
            }
        }

        /// <summary>
        /// HTTP socket port number.
        /// </summary>
        public override string HttpPort
        {
            get
            {
                return httpPort.ToString();
            }
        }

        /// <summary>
        /// Notification Port number
        /// </summary>
        public override string NotificationPort
        {
            get
            {
                return notificationPort.ToString();
            }
        }

        /// <summary>
        /// NTP server's IP address
        /// </summary>
        public override string NTPServer
        {
            get
            {
                // Needs a prior successful Connect, which is what sets autonomousReader.
                return autonomousReader.NTPServer;
            }
        }

        /// <summary>
        /// Reader's name.
        /// </summary>
        public override  String ReaderName
        {
            get
            {
                return m_ReaderName;
            }
        }

        /// <summary>
        /// Description of the Reader.
        /// </summary>
        public override String ReaderDescription
        {
            get
            {
                return m_ReaderDescription;
            }
        }

        /// <summary>
        /// Number of milliseconds between read cycles. 
        /// <para><b>Default value : 30s. </b></para>
        /// </summary>
        public override long ReaderCycleTimeInMS
        {
            get
            {
                // The value is retrieved from the reader itself.
                return autonomousReader.DuplicateEliminationTime;
            }
            // Clamps the value to 30000..120000 ms before storing it as the autonomous reader's
            // duplicate elimination time: 10000 becomes 30000, 200000 becomes 120000, and 45000 is
            // kept. Like the getter, it needs the autonomousReader set by Connect.
            set
            {
                if (value < 30000L)
                {
                    autonomousReader.DuplicateEliminationTime = 30000L;
                    return;
                }
                if (value > 120000L)
                {
                    autonomousReader.DuplicateEliminationTime = 120000L;
                    return;
                }
                autonomousReader.DuplicateEliminationTime = value;
            }
        }

        /// <summary>
        /// The length of time the host will wait for a response from the reader
        /// for an issued command.
        /// </summary>
        public override int CommandTimeout
        {
            // Throws until Init has created rfidReader. Both accessors work on the live reader's
            // CommunicationParams; the commandTimeout field is not updated by either.
            get
            {
                if (this.rfidReader == null)
                    throw new ReaderException("Reader not connected.");
                return this.rfidReader.CommunicationParams.CommandTimeout;
            }
            set
            {
                if (this.rfidReader == null)
                    throw new ReaderException("Reader not connected.");
                this.rfidReader.CommunicationParams.CommandTimeout = value;
            }
        }

        /// <summary>
        /// Date time of the Reader.
        /// </summary>
        public override DateTime DateTime
        {
            get
            {
                // Convert.ToDateTime converts whatever GetDateTime returns. If that is text, it is
                // parsed with the current culture's date format.
                DateTime dt = Convert.ToDateTime(rfidReader.GetDateTime());
                return dt;
            }
        }

     
        /// <summary>
        /// Number of GPIs, zero for readers that do not support General Purpose Inputs.
        /// </summary>
        public override int NumberOfGPIs
        {
            get { return m_NumGPIs; }
        }


        /// <summary>
        /// Number of GPOs, zero for readers that do not support General Purpose Outputs.
        /// </summary>
        public override int NumberOfGPOs
        {
            get { return m_NumGPOs; }
        }

        public override AntennaConfig GetAntennaConfiguration(string antennaName)
        {
            return base.GetAntennaConfiguration(antennaName);
        }

        /// <summary>
        /// Rebuilds m_Antennas from the device's antenna table, one AntennaConfig per Hashtable
        /// entry in the table's enumeration order. Each antenna's EpcType bit set (1 = EPCClass0, 2
        /// = EPCClass1, 4 = EPCClass1_GEN2, 8 = ISO180006B) becomes a tag-type list, the read and
        /// write gains are converted to dB, and an empty name becomes "Antenna" plus the port
        /// number. Any failure is logged and reported as CommunicationException without the
        /// original exception.
        /// </summary>
        protected override void SetAntennas()
        {
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": SetAntennas: Started");
                Hashtable antennae = rfidReader.GetAntennae();
                if (antennae == null)
                    throw new InternalErrorException("No antenna found.");

                // m_Antennas is replaced before the loop, so a failure part-way leaves the
                // remaining slots null. An empty table gives a zero-length array, which
                // SetAntennaConfiguration rejects.
                m_Antennas = new AntennaConfig[antennae.Count];
                int count = 0;
                foreach (DictionaryEntry entry in antennae)
                {
                    Antenna oAntenna = (Antenna)entry.Value;
                    ArrayList arrTagTypes = new ArrayList();
                    // Examples: 6 = 4 + 2 gives EPCClass1_GEN2 and EPCClass1, and 11 = 8 + 2 + 1
                    // gives EPCClass0, EPCClass1 and ISO180006B. 0 yields the same three classes
                    // as 7, matching GetEPCType, which sends the full set as 0. 15 and any other
                    // unlisted value leave the list empty.
                    switch (oAntenna.EpcType)
                    {
                        case 7:
                            arrTagTypes.Add(TagType.EPCClass0);
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        case 1:
                            arrTagTypes.Add(TagType.EPCClass0);
                            break;
                        case 2:
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        case 3:
                            arrTagTypes.Add(TagType.EPCClass0);
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        case 4:
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            break;
                        case 5:
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.EPCClass0);
                            break;
                        case 6:
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        case 0:
                            arrTagTypes.Add(TagType.EPCClass0);
                            arrTagTypes.Add(TagType.EPCClass1);
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            break;
                        case 8:
                            arrTagTypes.Add(TagType.ISO180006B);
                            break;
                        case 9:
                            arrTagTypes.Add(TagType.ISO180006B);
                            arrTagTypes.Add(TagType.EPCClass0);
                            break;
                        case 10:
                            arrTagTypes.Add(TagType.ISO180006B);
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        case 11:
                            arrTagTypes.Add(TagType.EPCClass0);
                            arrTagTypes.Add(TagType.EPCClass1);
                            arrTagTypes.Add(TagType.ISO180006B);
                            break;
                        case 13:
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.EPCClass0);
                            arrTagTypes.Add(TagType.ISO180006B);
                            break;
                        case 12:
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.ISO180006B);
                            break;
                        case 14:
                            arrTagTypes.Add(TagType.ISO180006B);
                            arrTagTypes.Add(TagType.EPCClass1_GEN2);
                            arrTagTypes.Add(TagType.EPCClass1);
                            break;
                        default:
                            break;
                    }
                    String name = oAntenna.AntennaName;
                    if (name == null || name == String.Empty)
                    {
                        // Same form as the fallback in CreateEpcTags; port 2, for example, gives
                        // "Antenna2".
                        name = "Antenna" + oAntenna.PortNum;
                    }

                    // OnDemandReader converts the device's decimal gain to dB, and the result is
                    // cast to uint for AntennaConfig.
                    uint readPowerInDB =(uint) OnDemandReader.ConvertDecimalPowerToDB(oAntenna.ReadPowerGain);
                    uint writePowerInDB = (uint) OnDemandReader.ConvertDecimalPowerToDB(oAntenna.WritePowerGain);
                    AntennaConfig antConfig = new AntennaConfig(name,
                            (TagType[])arrTagTypes.ToArray(typeof(TagType)),
                            readPowerInDB,
                            writePowerInDB,true,
                            oAntenna.Enabled);
                    // The port number is set separately from the constructor; CreateEpcTags
                    // matches tag sources against it, and SetAntennaConfiguration uses it to find
                    // the read point.
                    antConfig.SetPortNumber(oAntenna.PortNum);
                    m_Antennas[count++] = antConfig;
                }
                ReaderFactory.logger.Info(m_ReaderName + ": SetAntennae: Completed Successfully");
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetAntennas() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new CommunicationException("Error in setting Antenna configuration.");
            }
        }

        /// <summary>
        /// Applies a new configuration to an existing antenna, found by name, on an ONLINE reader
        /// in on-demand mode. After ValidateAntennaConfig it finds the name's slot in m_Antennas
        /// and the port's read point in ReadPointMap, switches the read point, rewrites the device
        /// antenna's name, port, enabled flag, EpcType and read gain, stores antennaConfig in
        /// m_Antennas, and raises a management event if the enabled state changed.
        /// </summary>
        public override void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {

            string antennaName = antennaConfig.AntennaName;

            // ONLINE and on-demand mode are checked before any validation; in autonomous mode no
            // antenna change is accepted.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new ReaderException("Reader is not connected");
            }

            if (m_ReadMode == ReadMode.AUTONOMOUS)
            {
                throw new CommunicationException("Cannot change the Antennaconfiguration in Autonomous mode.");
            }

            ValidateAntennaConfig(antennaConfig);
            lock (executeLock)
            {
                // m_Antennas is filled by SetAntennas during Connect. ValidateAntennaConfig has
                // already searched it for the name; the search is repeated here to obtain
                // arrayIndex.
                if (m_Antennas == null || m_Antennas.Length == 0)
                {
                    throw new ReaderException("Antenna settings  not initialized.");
                }

                bool nameFound = false;

                //
                // First check to see antenna config valid.
                //
                int arrayIndex = 0;
                for (arrayIndex = 0; arrayIndex < m_Antennas.Length; arrayIndex++)
                {
                    if (antennaConfig.AntennaName == m_Antennas[arrayIndex].AntennaName)
                    {
                        nameFound = true;
                        break;
                    }
                }
                if (!nameFound)
                {
                    throw new InvalidParameterException("Antenna with AntennaName = " + antennaConfig.AntennaName
                        + "does not exist");
                }
                //
                // Set the antenna parameters with the readpoints.
                Dictionary<Int32, String> map = rfidReader.AutonomousReader.ReadPointMap;
                // ReadPointMap maps a port number to the read-point name that EnableReadPoint
                // takes. A port missing from it is rejected before anything changes on the device.
                if (map == null || !map.ContainsKey(antennaConfig.PortNumber))
                {
                    throw new InvalidParameterException("Antenna with specified port not found");
                }

                try
                {
                    // Read first so that wasEnabled holds the device's state before this call; it
                    // is compared with the new state at the end to decide whether to raise a
                    // management event.
                    Antenna antenna1 = rfidReader.GetAntenna(antennaConfig.PortNumber);
                    Boolean wasEnabled = antenna1.Enabled;

                    // newState is the inverse of IsEnabled, and it is what EnableReadPoint
                    // receives. Example: a config with IsEnabled false gives true, and the
                    // inventory is then cleared; IsEnabled true gives false, with no clearing.
                    Boolean newState = !antennaConfig.IsEnabled;
                    autonomousReader.EnableReadPoint(map[antennaConfig.PortNumber], newState);
                    if (newState)
                    {
                        // if we are disabling an antenna clear the tags
                        // from the inventory

                        rfidReader.ClearTagsFromInventory();
                    }
                    m_Antennas[arrayIndex].IsEnabled = antennaConfig.IsEnabled;
                    //
                    //Get the existing Antenna. 
                    Antenna antenna = rfidReader.GetAntenna(antennaConfig.PortNumber);
                    antenna.AntennaName = antennaConfig.AntennaName;
                    antenna.PortNum = antennaConfig.PortNumber;
                    antenna.Enabled = antennaConfig.IsEnabled;
                    // TagTypesInUse is encoded by GetEPCType; {EPCClass0, EPCClass1}, for example,
                    // gives 3.
                    antenna.EpcType = GetEPCType(antennaConfig.TagTypesInUse);
                    // The device's read gain is set from TxPower, converted from dB to the decimal
                    // form.
                    antenna.ReadPowerGain = OnDemandReader.ConvertDBPowerToDecimal(antennaConfig.TxPower);
                    rfidReader.SetAntennaParams(antenna);
                    // The caller's object replaces the cached entry, so later reads of m_Antennas
                    // return the same instance the caller holds.
                    m_Antennas[arrayIndex] = antennaConfig;
                    if (wasEnabled != antenna.Enabled)
                    {
                        // Fired only when the enabled flag actually changed, for example when an
                        // enabled antenna is disabled.
                        FireManagementEventAsync();
                    }
                }
                catch (ApiException e)
                {
                    // Only an ApiException whose message contains "TIMEOUT" is rethrown. Other API
                    // errors are reported as ReaderException, though part of the update may already have been applied.
                    if (e.Message.Contains("TIMEOUT"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + "TimeOut");
                        throw e;
                    }
                    throw new ReaderException("Error in SetAntennaConfiguration : " + e.Message);
                }
                catch (Exception e)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": SetAntennaConfiguration() : Error : " + e.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                    if (e.InnerException != null)
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":" + e.InnerException.Message);
                        ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.InnerException.StackTrace);
                    }
                    throw new ReaderException("Error in SetAntennaConfiguration : " + e.Message);
                }
            }
        }
        /// <summary>
        /// Checks in this order: a non-empty name present in m_Antennas; a non-empty TagTypesInUse
        /// with no duplicates and at most five entries; a port from 1 to 8; TxPower and RxPower
        /// from 16 to 30. InvalidParameterException is logged and rethrown. Anything else, such as
        /// the NullReferenceException when m_Antennas has not been filled yet, is logged and turned
        /// into InvalidParameterException.
        /// </summary>
        private void ValidateAntennaConfig(AntennaConfig antennaConfig)
        {
            try
            {
                bool Flag = false;
                string name = antennaConfig.AntennaName;

                if (name == null || name == String.Empty)
                {
                    throw new InvalidParameterException("Antenna name cannot be empty.");
                }

                int i = 0;
                for (i = 0; i < m_Antennas.Length; i++)
                {
                    if (name == m_Antennas[i].AntennaName)
                    {
                        Flag = true;
                        break;
                    }
                }
                //
                if (!Flag)
                {
                    throw new InvalidParameterException("Antenna with AntennaName = " + name + "does not exist");
                }

                TagType[] tagTypes = antennaConfig.TagTypesInUse;
                if (tagTypes == null || tagTypes.Length == 0)
                {
                    throw new InvalidParameterException("TagtypesInUse cannot be empty");
                }

                // ArrayList.Contains compares the boxed enum values with Equals, so a duplicate is
                // found by value; {EPCClass1, EPCClass1}, for example, fails at its second entry.
                ArrayList arrList = new ArrayList();
                for (int n = 0; n < antennaConfig.TagTypesInUse.Length; n++)
                {
                    if (!arrList.Contains(antennaConfig.TagTypesInUse[n]))
                        arrList.Add(antennaConfig.TagTypesInUse[n]);
                    else
                        throw new InvalidParameterException("Invalid Tag types");
                }

                if (arrList.Count == 0 || arrList.Count > 5)
                {
                    throw new InvalidParameterException("Invalid Tag Types");
                }

                // The 1 to 8 range is checked on the raw PortNumber for every model; the per-model
                // limits in the write and lock methods are separate.
                if (antennaConfig.PortNumber < 1 || antennaConfig.PortNumber > 8)
                {
                    throw new InvalidParameterException(" supports: RD5000......1 Antenna Ports\n XR400/440...4 Antenna Ports\n...XR480...4/8 Dual/Single Port");
                }

                if (antennaConfig.TxPower < 16 ||
                    antennaConfig.TxPower > 30)
                {
                    throw new InvalidParameterException("Antenna TxPower must be in the range 16 to 30");
                }
                if (antennaConfig.RxPower < 16 ||
                    antennaConfig.RxPower > 30)
                {
                    throw new InvalidParameterException("Antenna RxPower must be in the range 16 to 30");
                }

            }
            catch (InvalidParameterException e)
            {
                Reader.logger.Error(m_ReaderName + ":ValidateAntennaConfig() Error : " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                Reader.logger.Error(m_ReaderName + ":ValidateAntennaConfig() Error : " + e.Message);
                throw new InvalidParameterException("Invalid Antenna Configuration:" + e);
            }

        }
        #endregion   

        #region Public Methods 

        /// <summary>
        ///     Connect to reader.This method starts the httpserver and connects to the 
        ///     reader. When connected the reader name , description , antenna 
        ///     configurations and reader information are set.The event handlers 
        ///     are registered for reader,tag, management ,gpi events.
        /// </summary>
        public override void Connect()
        {
            // The whole connection sequence holds executeLock, and its order matters. The listener
            // and the notification handler exist before the device login. autonomousReader is
            // taken from the connected rfidReader. The status becomes ONLINE before SetAntennas,
            // SetReaderNameDescription and SetReaderInfo run.
            lock (executeLock)
            {
                try
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Connecting Reader...");
                    // The listener is started on the notification address. Init must have run,
                    // otherwise httpServer is null and the catch below takes over.
                    httpServer.StartHttpTransportServer(notificationAddress.ToString());
                    // create event handlers.
                    readerNotificationEventHandler = new ReaderNotificationEventHandler(this.handleTagNotification);
                    tagReadEventHandler = new TagReadEventHandler(this.ProcessReaderTagEvents);
                    gpiEventHandler = new GPIStatusEventHandler(this.ProcessInputStatusChangeEvents);
                    mgmtEventHandler = new ManagementEventHandler(this.ProcessManagementEvents);

                    //register for reader notification
                    httpServer.RegisterForReaderNotificationEvents(readerNotificationEventHandler);

                    // Connect to reader
                    rfidReader.UserName = this.comSettings.UserName;
                    rfidReader.Password = this.comSettings.Password;
                    rfidReader.ConnectReader();

                    //
                    // Get the autonomous reader and register for its tag events
                    autonomousReader = (AutonomousReader)rfidReader.AutonomousReader;
                    // Keyed by comSettings.ReaderIpAddress, the key handleTagNotification compares
                    // with args.reader. The indexer overwrites an existing entry, so a repeated
                    // Connect replaces the registration instead of adding a second one.
                    this.tagNotificationHandlers[comSettings.ReaderIpAddress] = autonomousReader;
                    autonomousReader.RegisterForTagEvents(tagReadEventHandler);

                    // Register for Management Event
                    rfidReader.RegisterForManagementEvents(mgmtEventHandler);
                    // ONLINE is set before the calls below because SetReaderInfo checks it.
                    // SetAntennas also has to run before tag events reach CreateEpcTags, which
                    // names antennas from m_Antennas.
                    m_ReaderStatus = ReaderStatus.ONLINE;
                    SetAntennas();
                    SetReaderNameDescription(); 
                    SetReaderInfo();
                    StartStatusMonitorThread();
                    FireManagementEventAsync();
                    Reader.logger.Info(base.m_ReaderName + ": IPAddress : " + ipAddress.ToString() + " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
                    Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + " Notification Port : " + notificationPort.ToString());
                    ReaderFactory.logger.Info(m_ReaderName + ": Reader Connected...");
                }
                catch (Exception e)
                {
                    // Cleanup on failure. Disconnect runs under the same lock, which Monitor
                    // allows because it is reentrant; it unregisters whatever was registered, sets
                    // OFFLINE and waits two seconds. ERROR then overwrites OFFLINE before the
                    // ReaderException is thrown.
                    Disconnect(); 
                    m_ReaderStatus = ReaderStatus.ERROR;
                    ReaderFactory.logger.Error(m_ReaderName + ": Connect() Error : " + e.Message);
                    ReaderFactory.logger.Error("Error " + e.StackTrace); 
                    throw new ReaderException("Error in connecting with the reader", e);
                }
            }
        }

        /// <summary>
        ///     Stops the HttpServer and unregisters the event handlers.
        /// </summary>
        public override void Disconnect()
        {
            // Tears down in this order: status monitor, notification handler, tag handler, device
            // session, HTTP listener. The null checks let it run after a partial Connect. The
            // status becomes OFFLINE and a management event is raised; the thread then sleeps two
            // seconds while still holding executeLock, so other locked calls wait at least that
            // long. A failure is logged and leaves the status ERROR, with nothing rethrown.
            lock (executeLock)
            {
                try
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Disconnecting Reader...");
                    StopStatusMonitorThread(); 
                    if (httpServer != null)
                        httpServer.UnRegisterForReaderNotificationEvents(readerNotificationEventHandler);
                    if (autonomousReader != null)
                        autonomousReader.UnRegisterForTagEvents(tagReadEventHandler);

                    if (rfidReader != null)
                       rfidReader.DisconnectReader();
                  

                    if (httpServer != null)
                       httpServer.StopHttpTransportServer();

                    m_ReaderStatus = ReaderStatus.OFFLINE;
                    FireManagementEventAsync();
                    Thread.Sleep(2000);
                    ReaderFactory.logger.Info(m_ReaderName + ": Reader Disconnected...");
                }
                catch (Exception e)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Disconnect() Error : " + e.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                    m_ReaderStatus = ReaderStatus.ERROR;
                }
            }
        }
     
      
        // Summary:
        //      Performs a OnDemand read to read the tags present.
        //      The read mode should be set to onDemand .
        //
        // Parameters:
        //      None.
        //
        // Return Value:
        //      IRFIDTag[] - list of tags ,empty list if no tags found.
        //
        // Remarks:
        //      None.
        public override IRFIDTag[] GetTags(int antennaPort)
        {
            // On-demand read from a single port under executeLock. ONLINE is checked before the
            // try, so its CommunicationException reaches the caller directly. A null or empty
            // result gives an empty array; otherwise the tags are converted with the device clock
            // as LastSeen.
            ReaderFactory.logger.Info(m_ReaderName + ": Get Tags: Started");
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            EPCTag[] epcTags = null;
            TagList tagsList = null;
         
            try
            {
                lock (executeLock)
                {
                    epcTags = null;
                    tagsList = null;
                    try
                    {
                        tagsList = rfidReader.ReadTags(antennaPort);
                    }
                    catch (Exception e)
                    {
                        // Only TIMEOUT text in the inner exception counts as a timeout here; any
                        // other read failure is reported as "Error in reading Tags", with the
                        // original attached.
                        if (e.InnerException != null && e.InnerException.Message.Contains("TIMEOUT"))
                        {
                            ReaderFactory.logger.Error(m_ReaderName + "TimeOut");
                            throw new ReaderException("TIMEOUT");
                        }
                        else
                        {
                            ReaderFactory.logger.Error(m_ReaderName + e);
                            throw new ReaderException("Error in reading Tags", e);
                        }
                    }
                    if (tagsList == null || tagsList.Count == 0)
                    {
                        ReaderFactory.logger.Info(m_ReaderName + ": Get Tags(): No Tag found");
                        return new IRFIDTag[0];
                    }
                    TelbeLix.Tag[] tagsRead = new TelbeLix.Tag[tagsList.Count];
                    int i = 0;
                    foreach (TelbeLix.Tag tTag in tagsList)
                    {
                        tagsRead[i++] = tTag;
                    }
                    epcTags = this.CreateEpcTags(tagsRead, true);
                    ReaderFactory.logger.Info(m_ReaderName + ": Get Tags: Executed Succesfully");
                    return epcTags;
                }
            }
            catch (ReaderException e)
            {
                // throw e rethrows the same ReaderException object, but its stack trace restarts
                // at this point.
                throw e;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": GetTags() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new ReaderException("Error in reading Tags", e);
            }
        }

        // Summary:
        //      Performs a OnDemand read to read the tags present.
        //      The read mode should be set to onDemand .
        //
        // Parameters:
        //      None.
        //
        // Return Value:
        //      IRFIDTag[] - list of tags ,empty list if no tags found.
        //
        // Remarks:
        //      None.
        public override IRFIDTag[] GetTags()
        {
            // Reads every antenna in turn, one ReadTags call per key of the device's antenna
            // table, and concatenates the converted tags in the table's enumeration order. Inside
            // the loop only TIMEOUT text, in the top-level or the inner message, aborts the whole
            // call. Any other read failure skips that port, and a conversion failure drops that
            // port's tags.
            ArrayList al;
            Hashtable ants;
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Get Tags: Started");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                lock (executeLock)
                {
                    al = new ArrayList();

                    // Perform an individual OnDemand read for each antenna.
                    ants = rfidReader.GetAntennae();

                    foreach (DictionaryEntry de in ants)
                    {
                        try
                        {
                            TagList tagsList = null;
                            try
                            {
                                // Casting de.Key to int unboxes it, so the key must be a boxed
                                // Int32. Any other key type throws InvalidCastException, which the
                                // per-antenna catch-all swallows.
                                tagsList = rfidReader.ReadTags((int)de.Key);
                            }
                            catch (Exception e)
                            {
                                if(e.Message.Contains("TIMEOUT"))
                                {
                                    ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                    throw new ReaderException("TIMEOUT");
                                }
                                if (e.InnerException != null && e.InnerException.Message.Contains("TIMEOUT"))
                                {
                                    ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                                    throw new ReaderException("TIMEOUT");
                                }

                            }
                            if (tagsList == null || tagsList.Count == 0)
                            {
                                continue;
                            }
                            TelbeLix.Tag[] tagsRead = new TelbeLix.Tag[tagsList.Count];
                            int i = 0;
                            foreach (TelbeLix.Tag tTag in tagsList)
                            {
                                tagsRead[i++] = tTag;
                            }
                            EPCTag[] epcTags = null;
                            try
                            {
                                 epcTags = this.CreateEpcTags(tagsRead, true);
                            }
                            catch { }
                            if (epcTags != null && epcTags.Length > 0)
                            {
                                al.AddRange(epcTags);
                            }
                        }
                        catch (ReaderException ex)
                        {
                            // Rethrown so that a TIMEOUT leaves the loop; the bare catch below
                            // would otherwise swallow it.
                            throw ex;
                        }
                        catch { }
                    }
                    ReaderFactory.logger.Info(m_ReaderName + ": Get Tags: Executed Succesfully");
                    // If no antenna returns tags, the result is an empty typed array, not null.
                    return (IRFIDTag[])al.ToArray(typeof(IRFIDTag));
                }
            }
            catch (ReaderException ex)
            {
                throw ex;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": GetTags() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new ReaderException("Error in reading Tags", e);
            }
        }

        // Summary:
        //      Writes a new TagID  to the tag in the field.
        //
        // Parameters:
        //      @hexTagId - string : The hex representation of the tagid to be written.E.g: "123568" .
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.
        public override void WriteTagID(string hexTagId, AntennaConfig antenna)
        {
            // Writes a new ID through the port described by an AntennaConfig. The port sent to the
            // device is PortNumber + 1, so PortNumber 0 writes on port 1. For ReaderModel.XR400
            // and XR440 the shifted value must lie in 1 to 4, for XR480 and XR450 in 1 to 8, and
            // other models skip the range check. Connected and enabled state come from the
            // caller's AntennaConfig and are not queried from the device.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": WriteTagId: Started");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                if (IsValidHexTagID(hexTagId))
                {
                    // PortNumber is read only after SetPortNo has been assigned the antenna name.
                    antenna.SetPortNo = antenna.AntennaName;
                    Int32 antennaPort = antenna.PortNumber + 1;
                    //Validate antennas
                    ReaderModel readerModel = m_Model;
                    switch (m_Model)
                    {
                        case ReaderModel.XR400: 
                        case ReaderModel.XR440:
                            if (antennaPort < 1 || antennaPort > 4)
                                throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is between 1 to 4");
                            break;
                        case ReaderModel.XR480: 
                        case ReaderModel.XR450:
                            if (antennaPort < 1 || antennaPort > 8)
                                throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is between 1 to 8");
                            break;
                    }
                    
                    if (!antenna.IsConnected)
                        throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is not connected.",antennaPort));
                    if (!antenna.IsEnabled)
                        throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is disabled.",antennaPort));

                    lock (executeLock)
                    {

                        try
                        {
                            // Same WriteTag call as LockTag except for the first two flags, which
                            // LockTag passes as false and true.
                            rfidReader.WriteTag(hexTagId, antennaPort, true, false, false);
                        }
                        catch (ApiException e)
                        {
                            if (e.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            // An ApiException with ErrorCode 0 and no timeout text is not
                            // rethrown, and the method goes on to log success.
                            if (e.ErrorCode != 0)
                            {
                                throw new ReaderException("Failed to write TagID : " + e.Message);
                            }
                        }
                    }
                }
                ReaderFactory.logger.Info(m_ReaderName + ": WriteTagId: Executed Successfully");
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new ReaderException("Error in writing TagID ", e);
            }
        }

        // Summary:
        //      Writes a new TagID  to the tag in the field.
        //
        // Parameters:
        //      @hexTagId - string : The hex representation of the tagid to be written.E.g: "123568" .
        //
        // Return Value:
        //      None.
        //
        // Remarks:
        //      None.

        public override void WriteTagID(string hexTagId, Int32 antennaPort)
        {
            // Same write as the AntennaConfig overload, but the port is used as given, without the
            // +1 shift, and the antenna's state comes from rfidReader.GetAntenna. A NOT_CONNECTED
            // status or a disabled antenna is rejected; when GetAntenna returns null, both checks
            // are skipped and the write is still attempted.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": WriteTagId: Started");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                if (IsValidHexTagID(hexTagId))
                {
                    //Validate antennas
                    ReaderModel readerModel = m_Model;
                    switch (m_Model)
                    {
                        case ReaderModel.XR400: 
                        case ReaderModel.XR440:
                            if (antennaPort < 1 || antennaPort > 4)
                                throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is between 1 to 4");
                            break;
                        case ReaderModel.XR480: 
                        case ReaderModel.XR450:
                            if (antennaPort < 1 || antennaPort > 8)
                                throw new InvalidParameterException("Failed to write tag: Invalid Antenna Port.\n Antennaport number expected is between 1 to 8");
                            break;
                    }
                    Antenna antenna = rfidReader.GetAntenna(antennaPort);
                    if (antenna != null)
                    {
                        if (antenna.AntennaStatus == (int)AntennaStatus.NOT_CONNECTED)
                            throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is not connected.",antennaPort));
                        if (!antenna.Enabled)
                            throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is disabled.",antennaPort));
                    }
                    lock (executeLock)
                    {

                        try
                        {
                            rfidReader.WriteTag(hexTagId, antennaPort, true, false, false);
                        }
                        catch (ApiException e)
                        {
                            if (e.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + "TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.ErrorCode != 0)
                            {
                                throw new ReaderException("Failed to write TagID : " + e.Message);
                            }
                        }
                    }
                }
                ReaderFactory.logger.Info(m_ReaderName + ": WriteTagId: Executed Successfully");
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                // Unlike the AntennaConfig overload, the message embeds e.ToString() and no inner
                // exception is attached.
                throw new ReaderException("Failed to write TagID " + e.ToString());
            }
        }

        //
        // Summary:
        //      Go to Secured State.Writing to the tag's EPC memory is not possible after this operation.
        // Parameters:
        //      @hexTagId - string : The hex representation of the tagid in the tag to be locked.
        //      antennaPort - antennaport to use for the operation .
        // Return Value:
        //      None.
        //
        public override void LockTag(String hexTagId, Int32 antennaPort)
        {
            // Locks a tag through a port number used as given, with the same model range checks
            // and device-side antenna checks as WriteTagID(string, Int32). The device call is
            // WriteTag with the flags false, true, false, and the hex ID names the tag to be
            // locked.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": LockTag: Started");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                if (IsValidHexTagID(hexTagId))
                {
                    //Validate antennas
                    ReaderModel readerModel = m_Model;
                    switch (m_Model)
                    {
                        case ReaderModel.XR400: 
                        case ReaderModel.XR440:
                            if (antennaPort < 1 || antennaPort > 4)
                                throw new InvalidParameterException("Error in Locking tag: Invalid AntennaPort.\n Antennaport number expected is between 1 to 4");
                            break;
                        case ReaderModel.XR480: 
                        case ReaderModel.XR450:
                            if (antennaPort < 1 || antennaPort > 8)
                                throw new InvalidParameterException("Error in Locking tag: Invalid AntennaPort.\n Antennaport number expected is between 1 to 8");
                            break;
                    }
                    Antenna antenna = rfidReader.GetAntenna(antennaPort);
                    if (antenna != null)
                    {
                        if (antenna.AntennaStatus == (int)AntennaStatus.NOT_CONNECTED)
                            throw new InvalidParameterException(string.Format("Failed to lock tag:Antenna port {0} is not connected.",antennaPort));
                        if (!antenna.Enabled)
                            throw new InvalidParameterException(string.Format("Failed to lock tag:Antenna port {0} is disabled.",antennaPort));
                    }
                    lock (executeLock)
                    {
                        try
                        {
                            rfidReader.WriteTag(hexTagId, antennaPort, false, true, false);
                        }
                        catch (ApiException e)
                        {
                            
                            if (e.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            // As in the write methods, an ApiException with ErrorCode 0 and no
                            // timeout text is passed over, and success is logged.
                            if (e.ErrorCode != 0)
                            {
                                throw new ReaderException("Failed to  Lock tag : " + e.Message);
                            }
                        }
                    }
                }
                ReaderFactory.logger.Info(m_ReaderName + ": LockTag: Executed Successfully");
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": LockTag() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": WriteTagID() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace);
                throw new ReaderException("Failed to  Lock tag " + e.ToString());
            }
           
        }

        //
        // Summary:
        //      Go to Secured State.Writing to the tag's EPC memory is not possible after this operation.
        // Parameters:
        //      @hexTagId - string : The hex representation of the tagid in the tag to be locked.
        //      antennaPort - antennaport to use for the operation .
        // Return Value:
        //      None.
        //
        
        public override void LockTag(string hexTagId, AntennaConfig antenna)
        {
            // Lock counterpart of WriteTagID(string, AntennaConfig): the port is PortNumber + 1
            // and is range-checked per model, connected and enabled state come from the caller's
            // config, and the device call uses the lock flags false, true, false.
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": LockTag: Started");
                if (m_ReaderStatus != ReaderStatus.ONLINE)
                {
                    throw new CommunicationException("Reader is disconnected");
                }
                if (IsValidHexTagID(hexTagId))
                {
                    antenna.SetPortNo = antenna.AntennaName;
                    Int32 antennaPort = antenna.PortNumber + 1;
                    //Validate antennas
                    ReaderModel readerModel = m_Model;
                    switch (m_Model)
                    {
                        case ReaderModel.XR400: 
                        case ReaderModel.XR440:
                            if (antennaPort < 1 || antennaPort > 4)
                                throw new InvalidParameterException("Error in Locking tag: Invalid AntennaPort.\n Antennaport number expected is between 1 to 4");
                            break;
                        case ReaderModel.XR480: 
                        case ReaderModel.XR450:
                            if (antennaPort < 1 || antennaPort > 8)
                                throw new InvalidParameterException("Error in Locking tag: Invalid AntennaPort.\n Antennaport number expected is between 1 to 8");
                            break;
                    }

                    if (!antenna.IsConnected)
                        throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is not connected.",antennaPort));
                    if (!antenna.IsEnabled)
                        throw new InvalidParameterException(string.Format("Failed to write tag:Antenna port {0} is disabled.",antennaPort));
                    lock (executeLock)
                    {
                        try
                        {
                            rfidReader.WriteTag(hexTagId, antennaPort, false, true, false);
                        }
                        catch (ApiException e)
                        {

                            if (e.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                            {
                                ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                                throw new ReaderException("TIMEOUT");
                            }
                            if (e.ErrorCode != 0)
                            {
                                throw new ReaderException("Failed to  Lock tag : " + e.Message);
                            }
                        }
                    }
                }
                ReaderFactory.logger.Info(m_ReaderName + ": LockTag: Executed Successfully");
            }
            catch (ReaderException e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": LockTag() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": LockTag() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new ReaderException("Failed to  Lock tag : ", e);
            }
        }


        /// <summary>
        /// Gets the IO status of input pins and output pins.
        /// </summary>
        /// <param name="inputPinsStatus">IOPinStatus[]</param>
        /// <param name="outputPinsStatus">IoPinStatus[]</param>
        public override void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus)
        {
            // Fills two six-entry arrays in which index i holds pin (IOPins)i and its level.
            // ONLINE is checked before the try, so that CommunicationException escapes unwrapped.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": GetIOStatus: Started");
                bool[] inPins = null;
                bool[] outPins = null;
                inputPinsStatus = new IOPinStatus[6];
                outputPinsStatus = new IOPinStatus[6];

                // A GetPinLevels failure with TIMEOUT text, in the top-level or the inner message,
                // becomes ReaderException("TIMEOUT"). Other failures are not rethrown here; inPins
                // then stays null, the loop below fails, and the outer handler reports it as
                // InternalErrorException.
                try
                {
                    rfidReader.GetPinLevels(out inPins, out outPins);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("TIMEOUT"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                       
                    }
                                
                    if (ex.InnerException != null && ex.InnerException.Message.Contains("TIMEOUT"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                        
                    }
                }

                // Indices 0 to 5 of each level array are read, so a reader that reports fewer than
                // six pins causes IndexOutOfRangeException, which is reported as
                // InternalErrorException.
                for (int i = 0; i < 6; i++)
                {
                    inputPinsStatus[i].pin = (IOPins)i;
                    inputPinsStatus[i].pinStatus = inPins[i];
                }
                for (int i = 0; i < 6; i++)
                {
                    outputPinsStatus[i].pin = (IOPins)i;
                    outputPinsStatus[i].pinStatus = outPins[i];            
                    
                }

                ReaderFactory.logger.Info(m_ReaderName + ": GetIOStatus: Executed successfully");

            }
            catch (ReaderException re)
            {
                throw re;
            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": GetIOStatus() Error : " + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace); 
                throw new InternalErrorException("Error in Getting IO Status", ex);
            }
        }

        /// <summary>
        /// Gets the IO status of input pins and output pins.
        /// </summary>
        /// <param name="inputPinsStatus">bool[] .True corresponds to high and False to low.</param>
        /// <param name="outputPinsStatus">bool[] .True corresponds to high and False to low.</param>
        public override void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            // Pass-through: the arrays come straight from GetPinLevels, and exceptions propagate
            // without timeout translation or wrapping.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            ReaderFactory.logger.Info(m_ReaderName + ": GetIOStatus : Started");
            rfidReader.GetPinLevels(out inputPinsStatus, out outputPinsStatus);
            ReaderFactory.logger.Info(m_ReaderName + ": GetIOStatus :Executed Successfully");


        }


        /// <summary>
        /// Sets the output status for specified pins.
        /// </summary>
        /// <param name="selectedPins">bool[] containing charectersticsof the pin to be set.</param>
        /// <param name="setValues">bool[] containing the state of pins to be set.</param>
        public override void SetOutputStatus(bool[] selectedPins, bool[] setValues)
        {
            // selectedPins and setValues go to the device unchanged, position by position. A
            // failure without timeout text is rethrown and ends as InternalErrorException.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": SetOutputStatus : Started");
                
                try
                {
                    rfidReader.SetOutputPinLevels(selectedPins, setValues);
                }
                catch (Exception e)
                {
                    // A failure that does not mention "Timed out" is rethrown and reported as an
                    // internal error.
                    if (e.Message.Contains("Timed out"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                    if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                    {
                        throw new ReaderException("TIMEOUT");
                    }
                    throw;
                }
                ReaderFactory.logger.Info(m_ReaderName + ": SetOutputStatus :Executed Successfully");
            }
            catch (ReaderException they)
            {
                throw they;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetOutputStatus() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new InternalErrorException("Error in Setting Output Status", e);
            }
        }

        /// <summary>
        /// Converts the pin list into the two six-slot arrays that SetOutputPinLevels takes.
        /// Example: pin 2 high and pin 4 low give selectedPins F,F,T,F,T,F and setValues
        /// F,F,T,F,F,F. Pins not listed stay unselected, a pin listed twice keeps its last value,
        /// and a pin value of 6 or more throws IndexOutOfRangeException, which is reported as
        /// InternalErrorException.
        /// </summary>
        public override void SetOutputStatus(IOPinStatus[] outputPinStatus)
        {
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": SetOutputStatus : Started");
                bool[] selectedPins = new bool[6];
                bool[] setValues = new bool[6];
                foreach (IOPinStatus ps in outputPinStatus)
                {
                    selectedPins[(int)ps.pin] = true;
                    setValues[(int)ps.pin] = ps.pinStatus;
                }
                // In this overload a failure without timeout text is not rethrown, so the method
                // logs success and returns.
                try
                {
                    rfidReader.SetOutputPinLevels(selectedPins, setValues);
                }
                catch (Exception e)
                {
                    if (e.Message.Contains("Timed out"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                    if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                }
                ReaderFactory.logger.Info(m_ReaderName + ": SetOutputStatus :Executed Successfully");
            }
            catch (ReaderException re)
            {
                throw re;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": SetOutputStatus() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new InternalErrorException("Error in Setting Output Status", e);
            }
        }
        /// <summary>
        /// Enable input status notification.
        /// </summary>
        /// <param name="selectedPins">bool[] containing charectersticsof the pin for which Notification are to be enabled.</param>
        /// <param name="intervalMS">The period in milliseconds after which notification must be sent to the host.</param>
        public override void EnableInputStatusNotification(bool[] selectedPins, int intervalMS)
        {
            // Checks ONLINE, a non-null pin array and an interval from 100 to 25500 ms, then
            // registers gpiEventHandler, created in Connect, with the device; pin-status events
            // then arrive at ProcessInputStatusChangeEvents. This overload recognises timeouts by
            // the text "TIMEOUT", and other failures are wrapped as InternalErrorException.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            if (selectedPins == null)
            {
                throw new InvalidParameterException("No pins selected");
            }
            if (intervalMS < 100 || intervalMS > 25500)
            {
                throw new InvalidParameterException("The range for time interval is 100 ms to 25500 ms.");
            }
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": EnableInputStatusNotification :Started");
                try
                {
                    rfidReader.EnableInputStatusNotification(selectedPins, intervalMS, gpiEventHandler);
                }
                catch (Exception e)
                {
                    if (e.Message.Contains("TIMEOUT"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                    if (e.InnerException != null && e.InnerException.Message.Contains("TIMEOUT"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                    throw;
                }
                ReaderFactory.logger.Info(m_ReaderName + ": EnableInputStatusNotification :Executed Successfully");
            }
            catch (ReaderException re)
            {
                throw re;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": EnableInputStatusNotification() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new InternalErrorException("Error in Enable InputStatus Notification", e);
            }
        }

        /// <summary>
        /// Enable input notification method.
        /// </summary>
        /// <param name="selectedPins">The array containing the input pins for which notification are to be enabled.</param>
        /// <param name="intervalMS">The period in milliseconds after which notification must be sent to host.</param>
        public override void EnableInputStatusNotification(IOPins[] selectedPins, int intervalMS)
        {
            // Checks the interval before the pin list, then turns the list into a six-slot mask:
            // (IOPins)0 and (IOPins)3 give T,F,F,T,F,F. A pin value of 6 or more throws inside the
            // try and is wrapped as InternalErrorException. This overload recognises timeouts by
            // the text "Timed out".
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }

            if (intervalMS < 100 || intervalMS > 25500)
            {
                throw new InvalidParameterException("The range for time interval is 100 ms to 25500 ms.");
            }
            if (selectedPins == null)
            {
                throw new InvalidParameterException("No pins selected");
            }
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": EnableInputStatusNotification :Started");
                bool[] booleanPins = new bool[6];
                foreach (IOPins ioPin in selectedPins)
                {
                    booleanPins[(int)ioPin] = true;
                }
                try
                {
                    rfidReader.EnableInputStatusNotification(booleanPins, intervalMS, gpiEventHandler);
                }
                catch (Exception e)
                {
                    if (e.Message.Contains("Timed out"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                      
                    }
                    if (e.InnerException != null && e.InnerException.Message.Contains("Timed out"))
                    {
                        ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                        throw new ReaderException("TIMEOUT");
                    }
                    throw;
                }
                ReaderFactory.logger.Info(m_ReaderName + ": EnableInputStatusNotification :Executed Successfully");
            }
            catch (ReaderException re)
            {
                throw re;
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": EnableInputStatusNotification() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new InternalErrorException("Error in Enable InputStatus Notification", e);
            }
        }

        /// <summary>
        /// Disable input status notification.
        /// </summary>
        ///  <remarks>This method will disable all notifications.</remarks>
        public override void DisableInputStatusNotification()
        {
            // Unregisters gpiEventHandler from the device. An ApiException without TIMEOUT text is
            // not rethrown; other exceptions become InternalErrorException.
            if (m_ReaderStatus != ReaderStatus.ONLINE)
            {
                throw new CommunicationException("Reader is disconnected");
            }
            
            try
            {
                rfidReader.DisableInputStatusNotification(gpiEventHandler);
            }
            catch (ApiException e)
            {
                if (e.Message.Contains("TIMEOUT"))
                {
                    ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                    throw new ReaderException("TIMEOUT");
                }
                if (e.InnerException != null && e.InnerException.Message.Contains("TIMEOUT"))
                {
                    ReaderFactory.logger.Error(m_ReaderName + ":TimeOut");
                    throw new ReaderException("TIMEOUT");
                }
            }
            catch (Exception e)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": DisableInputStatusNotification() Error : " + e.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + e.StackTrace); 
                throw new InternalErrorException("Error in Disable InputStatus Notification", e);
            }
        }
        /// <summary>
        /// The parsed IPAddress, whereas the listener is started with its text form; it is null
        /// only while no constructor or ReadConfig has assigned it.
        /// </summary>
        public override IPAddress NotificationAddress
        {
            get
            {
                return notificationAddress;
            }
        }
        #endregion
    }
}
