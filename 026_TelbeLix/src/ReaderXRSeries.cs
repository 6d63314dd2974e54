/*
 * Holds the connection settings of XR400-family readers and fills them either from an XML
 * configuration or from constructor arguments. ReadConfig checks the configuration against the
 * schema in m_XSDValidateStr, rewinds the stream and copies each element into the fields; the
 * explicit constructors instead run each argument through a Validate method before storing it and
 * then call Init. The name, description, username and password checks use an unanchored Regex and
 * require the first match to span the whole string. Failures are logged through
 * ReaderFactory.logger and rethrown as ReaderException with the original as inner exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;

namespace TelbeLix
{
    
    
    ///Class inherits the Reader and provides the specific behavior for ReaderXR400 family.
    
    
    internal class ReaderXRSeries : Reader
    {
        private static string m_XSDValidateStr = @"<?xml version='1.0' encoding='utf-8' ?>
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

        /// <summary>
        /// Has no initializer, so it stays null until a constructor or ReadConfig assigns it; the
        /// constructors' logging calls ToString on it.
        /// </summary>
        private  IPAddress notificationAddress;
        /// <summary>
        /// Stays empty until a constructor or ReadConfig sets it; IpAddress returns it as stored.
        /// </summary>
        private string ipAddress= string.Empty;
        /// <summary>
        /// Field initializers run before the base constructor call, so these defaults are already
        /// in place when base construction starts, and any value assigned during it is kept.
        /// </summary>
        private int httpPort = 80;
        private int tcpPort = 3000;
        private int notificationPort = 4000;
        private int commandTimeout = 15000;
        /// <summary>
        /// Default credentials, which the three-argument constructor also assigns again explicitly.
        /// </summary>
        private string userName = "admin";
        private string password = "change";
        /// <summary>
        /// 30000 ms, i.e. 30 seconds, until ReaderCycleTimeInMS is set.
        /// </summary>
        private long readerCycleTimeInMS = 30000L;
        private object executeLock = new object();

        /// Constructor.
        /// <param Name="readerName">Name for the Reader.</param>
        /// <param Name="configStream">Configuration Stream</param>
        public ReaderXRSeries(string readerName,Stream configStream) : base( readerName,  configStream) 
        {
            // Logs the fields as they stand after base construction; notificationAddress has no
            // default, so base construction must have set it or this ToString call throws.
            Reader.logger.Info( m_ReaderName + ": IPAddress : " + ipAddress.ToString() + 
                " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
            Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + 
                " Notification Port : " + notificationPort.ToString());
        }

        /// Constructor.
        /// <param Name="readerName">Name for the Reader.</param>
        /// <param Name="configStream">Configuration Stream</param>
        public ReaderXRSeries(string readerName,string configStream) : base( readerName,  configStream) 
        {
            // Same logging as the Stream overload; the string is passed to the base Reader
            // constructor unchanged.
            Reader.logger.Info( m_ReaderName + ": IPAddress : " + ipAddress.ToString() + 
                " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
            Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + 
                " Notification Port : " + notificationPort.ToString());
        }                              

        
        ///Constructor
        
        public ReaderXRSeries(string readerName,string ipAddress, int httpPort,int tcpPort, string notificationAddress, int notificationPort,
            string userName,string password): base( readerName)
        {
             try
             {
                ReaderFactory.logger.Info(m_ReaderName + ": Initializing Reader...");

                // Each value is validated before it is stored, so the first invalid argument stops
                // construction with the earlier fields already assigned, and the catch below wraps
                // the failure.
                ReaderXRSeries.ValidateIpAddress(ipAddress);
                this.ipAddress = ipAddress;

                ReaderXRSeries.ValidatePort(httpPort);
                this.httpPort = httpPort;

                ReaderXRSeries.ValidatePort(tcpPort);
                this.tcpPort = tcpPort;

                ReaderXRSeries.ValidateIpAddress(notificationAddress);
                // Stored as a parsed IPAddress, whereas ipAddress keeps its string form.
                this.notificationAddress =  IPAddress.Parse(notificationAddress) ;

                ReaderXRSeries.ValidatePort(notificationPort);
                this.notificationPort = notificationPort;

                ReaderXRSeries.ValidateUsername(userName);
                this.userName =userName;

                ReaderXRSeries.ValidatePassword(password);
                this.password = password;

                // Init runs only after all eight settings have been validated and stored.
                Init();

                // ipAddress, httpPort, tcpPort, notificationAddress and notificationPort here are
                // the parameters, which hide the fields of the same names; they hold the values
                // just stored.
                Reader.logger.Info( m_ReaderName + ": IPAddress : " + ipAddress.ToString() + 
                    " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
                Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + 
                    " Notification Port : " + notificationPort.ToString());
                ReaderFactory.logger.Info(m_ReaderName + ": Reader Initialized...");
            }
            catch (Exception ex)
            {
                // The failure is logged at Error with stack traces and then wrapped, so a caller
                // gets a ReaderException whose InnerException is the original.
                ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + ex.Message);
                ReaderFactory.logger.Error("Error " + ex.StackTrace);

            if(ex.InnerException != null)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + ex.InnerException.Message);
                ReaderFactory.logger.Error("Error " + ex.InnerException.StackTrace);
            }
            throw new ReaderException("Error in constructing ReaderXRSeries",ex);
            }
        }

        
        ///Constructor
        
        /// <param Name="readerName"></param>
        /// <param Name="ipAddress"></param>
        /// <param Name="tcpPort"></param>
        public ReaderXRSeries(string readerName, string ipAddress, int tcpPort) : base( readerName)
        {
            try
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Initializing Reader...");

                ReaderXRSeries.ValidateIpAddress(ipAddress);
                this.ipAddress = ipAddress;

                ReaderXRSeries.ValidatePort(tcpPort);
                this.tcpPort = tcpPort;

                // Settings not given as arguments are reset to the same values the field
                // initializers use.
                httpPort = 80;
                notificationPort = 4000;
                // The notification address is the first IPv4 entry the local host name resolves to,
                // or the first entry if there is none. Which entry comes first depends on DNS order,
                // so on a multi-homed host it may be an address the reader cannot reach.
                IPHostEntry host =  Dns.GetHostEntry(Dns.GetHostName());
                // An empty AddressList makes the [0] index throw IndexOutOfRangeException, which
                // the catch below wraps in ReaderException.
                notificationAddress = Array.Find(host.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork) ?? host.AddressList[0];
                userName ="admin";
                password = "change";

                Init();

                Reader.logger.Info( m_ReaderName + ": IPAddress : " + ipAddress.ToString() + 
                    " HTTP PortNumber : " + httpPort.ToString() + " TCPPortNumber : " + tcpPort.ToString());
                Reader.logger.Info("Notification Address : " + notificationAddress.ToString() + 
                    " Notification Port : " + notificationPort.ToString());

                ReaderFactory.logger.Info(m_ReaderName + ": Reader Initialized...");

            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + ex.Message);
                ReaderFactory.logger.Error("Error " + ex.StackTrace);

                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Error in constructing ReaderXRSeries: " + ex.InnerException.Message);
                    ReaderFactory.logger.Error("Error " + ex.InnerException.StackTrace);
                }

                throw new ReaderException("Error in constructing ReaderXRSeries",ex);
            }
        }

        ///validates the reader Name.
        /// <param Name="readerName"></param>
        /// <exception cref="InvalidParameterException">It throws InvalidParameterException,
        /// if the reader name is not matching the constraints.</exception>
        
        internal override void ValidateReaderName(string readerName)
        {
            // The pattern has no anchors, and a starred pattern always matches at index 0, so
            // Match returns the longest run of allowed characters from the start; comparing its
            // length with the whole string rejects any other character. Dock 1 matches all 6
            // characters and passes, while Dock.1 matches only Dock, 4 against 6, and throws.
            string ReaderNamePattern = @"[a-zA-Z\d\-_# ]*";
            if ((readerName == null) || (readerName == string.Empty))
            {
                throw new InvalidParameterException("Invalid Reader Name: Cannot be Empty");
            }
            else if (readerName.Length > 32)
            {
                throw new InvalidParameterException("Invalid Reader Name: The valid length of the string is 1 to 32");
            }
            else
            {
                System.Text.RegularExpressions.Regex regObj = new Regex(ReaderNamePattern);
                if (!(regObj.Match(readerName).Length == readerName.Length))
                {
                    throw new InvalidParameterException("Invalid Reader Name.");
                }
            }
        }

        ///validates the reader description.
        /// <param Name="readerdesc"></param>
        /// <exception cref="InvalidParameterException">It throws InvalidParameterException, 
        /// if the reader description is not matching the constraints.</exception>
        internal override void ValidateReaderDesc(string readerdesc)
        {
            // Accepts word characters and whitespace ending in a word character, then an optional
            // period and trailing whitespace. Match returns the leftmost match that reaches the
            // end, so a disallowed character pushes the match past it: Dock-door matches only
            // door, 4 against 9, and throws, while Dock door. matches all 10.
            string ReaderDescPattern = @"([\w\s]*\w)?([.]?\s*)$";
            // Only the upper length is bounded here: an empty string passes because the pattern
            // matches zero characters, and a null description throws NullReferenceException at
            // Length rather than InvalidParameterException.
            if (readerdesc.Length > 32)
            {
                throw new InvalidParameterException("Invalid Reader Description : The valid length of the string is 1 to 32");
            }
            else
            {
                System.Text.RegularExpressions.Regex regObj = new Regex(ReaderDescPattern);
                if (!(regObj.Match(readerdesc).Length == readerdesc.Length))
                {
                    throw new InvalidParameterException("Invalid Reader Description");
                }
            }
        }


        ///validates the reader Username.
        /// <param Name="username"></param>
        /// <exception cref="InvalidParameterException">It throws InvalidParameterException,
        /// if the reader Username is not matching the constraints.</exception>
        
        internal static void ValidateUsername(string username)
        {
            // Letters and digits only, checked by the same first-match length comparison as
            // ValidateReaderName; ad_min matches only ad, 2 against 6, and throws. In .NET, \d
            // also matches non-ASCII Unicode decimal digits.
            string ReaderNamePattern = @"[a-zA-Z\d]*";
            if ((username == null) || (username == string.Empty))
            {
                throw new InvalidParameterException("Invalid Username: Cannot be Empty");
            }
            else if (username.Length > 32)
            {
                throw new InvalidParameterException("Invalid Username: The valid length of the string is 1 to 32");
            }
            else
            {
                System.Text.RegularExpressions.Regex regObj = new Regex(ReaderNamePattern);
                if (!(regObj.Match(username).Length == username.Length))
                {
                    throw new InvalidParameterException("Invalid Username.Only Alphanumeric values are accepted");
                }
            }
        }

        ///validates the reader Password.
        /// <param Name="password"></param>
        /// <exception cref="InvalidParameterException">It throws InvalidParameterException, 
        /// if the reader Password is not matching the constraints.</exception>
        
        internal static void ValidatePassword(string password)
        {
            // Same rule as ValidateUsername: null or empty is rejected first, then anything over
            // 32 characters or containing characters other than letters or digits.
            string ReaderNamePattern = @"[a-zA-Z\d]*";
            if ((password == null) || (password == string.Empty))
            {
                throw new InvalidParameterException("Invalid Reader Name: Cannot be Empty");
            }
            else if (password.Length > 32)
            {
                throw new InvalidParameterException("Invalid Reader Name: The valid length of the string is 1 to 32");
            }
            else
            {
                System.Text.RegularExpressions.Regex regObj = new Regex(ReaderNamePattern);
                if (!(regObj.Match(password).Length == password.Length))
                {
                    throw new InvalidParameterException("Invalid Reader Name.Only Alphanumeric values are accepted");
                }
            }
        }

        ///Reads the configuration from a configuration file.
        /// <param Name="configStream">The configuration file.</param>
        /// <exception cref ="InvalidParameterException">It throws InvalidParameterException, 
        /// if the configuration file name doesn't exist.</exception>
        
        protected override void ReadConfig(Stream configStream)
        {
            try
            {
                // A null stream is rejected before any reading; the catch below wraps this like
                // every other failure.
                if ( (configStream == null))
                {
                    throw(new InvalidParameterException("Invalid config file"));
                }

                //Validate the file
                MemoryStream xsdStream = new MemoryStream(Encoding.ASCII.GetBytes(m_XSDValidateStr));
                XmlReader xsdReader = XmlReader.Create(xsdStream);

                ReaderXRSeries.ValidateXML(xsdReader, new StreamReader(configStream));
                // Whatever position validation leaves the stream at, seeking back to 0 lets Load
                // read the document from the start; a stream that cannot seek throws
                // NotSupportedException here, which ends as a ReaderException.
                configStream.Seek(0,SeekOrigin.Begin);

                //Get all the configuration
                XmlDocument configDoc = new XmlDocument();
                // A null XmlResolver stops Load from fetching external DTDs or entities the
                // document refers to.
                configDoc.XmlResolver = null;
                XmlNode node = null;

                configDoc.Load(configStream);

                //Get IPAddress
                node = configDoc.GetElementsByTagName("IPAddress").Item(0);
                // Item(0) is the first element with that tag anywhere in the document; a missing
                // one gives a null node and the InnerText access throws, ending as a
                // ReaderException. Trimming ignores whitespace around the value.
                ipAddress = node.InnerText.Trim();

                //Get TcpPort
                node = configDoc.GetElementsByTagName("TcpPort").Item(0);
                // Convert.ToInt32 throws on text that is not a 32-bit integer, such as a
                // schema-valid xs:integer above Int32.MaxValue; ports read here do not go through
                // ValidatePort.
                tcpPort = Convert.ToInt32(node.InnerText.Trim());

                //Get HttpPort
                node = configDoc.GetElementsByTagName("HttpPort").Item(0);
                httpPort = Convert.ToInt32(node.InnerText.Trim());

                //Get NotificationPort
                node = configDoc.GetElementsByTagName("NotificationPort").Item(0);
                notificationPort = Convert.ToInt32(node.InnerText.Trim());

                //Get NotificationAddress
                node = configDoc.GetElementsByTagName("NotificationAddress").Item(0);
                // IPAddress.Parse throws FormatException on text it cannot parse rather than
                // returning null.
                notificationAddress = IPAddress.Parse(node.InnerText.Trim());
                if  (notificationAddress == null)
                {
                    throw new ReaderException("Error in setting notification address.");
                }

                //Get Username
                node = configDoc.GetElementsByTagName("UserName").Item(0);
                // UserName and Password do not go through ValidateUsername or ValidatePassword, so
                // only the schema's ReaderNameType bounds them, and that type also allows hyphens,
                // underscores, hashes and spaces.
                userName= node.InnerText.Trim();
                
                //Get Password
                node = configDoc.GetElementsByTagName("Password").Item(0);
                password = node.InnerText.Trim();

                #region GET_READER_INFO
                // Copies the address into the inherited m_IPAddress.
                m_IPAddress = ipAddress;
                // ReaderInfo is optional in the schema, so a missing Description or Model gives a
                // null node and the exception is swallowed; a Description read before a failing
                // Model lookup is kept. Enum.Parse is case-sensitive and throws on a name that is
                // not a ReaderModel member, which is swallowed as well, leaving m_Model unchanged.
                try
                { 
                    //Get Description
                    node = configDoc.GetElementsByTagName("Description").Item(0);
                    m_ReaderDescription = node.InnerText.Trim();

                    //Get Model
                    node = configDoc.GetElementsByTagName("Model").Item(0);
                    m_Model = (ReaderModel)Enum.Parse(typeof(ReaderModel),  node.InnerText.Trim());
                }
                catch
                {
                }
                #endregion GET_READER_INFO
            }
            catch(Exception ex)
            {
                // Every failure in reading, including the InvalidParameterException for a null
                // stream, is logged with its stack trace and leaves as a ReaderException holding
                // the original.
                ReaderFactory.logger.Error(m_ReaderName + ": Error in Reading Config File:" + ex.Message);
                ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.StackTrace);

                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Error(m_ReaderName + ": Error in Reading Config File:" + ex.InnerException.Message);
                    ReaderFactory.logger.Error(m_ReaderName + ": Error : " + ex.InnerException.StackTrace);
                }
                throw new ReaderException("Error in setting configuration.",ex);
            }
        }           

        
        ///Reader: Sets/Gets the Reader Cycle Time in Milliseconds. Used for configuring the validity of EPC Broadcast Event.
        
        public override long ReaderCycleTimeInMS
        {
            get
            {
                return this.readerCycleTimeInMS;
            }
            set
            {
                // Stores any value without a range check, including zero or a negative number.
                this.readerCycleTimeInMS = value;
            }
        }           

        
        ///Reader: Returns the IP Address of the reader.
        public override string IpAddress
        {
            get { return ipAddress; }
        } 
              

        
        ///Reader: Returns the Tcp port 
        public override  string TcpPort
        {
            // Converts the int field to its decimal text, e.g. 3000 becomes "3000".
            get { return tcpPort.ToString(); }
        }
        

        /// <summary>
        /// Exposes the same schema text that ReadConfig validates against.
        /// </summary>
        internal static string XSDString
        {
            get
            {
                return m_XSDValidateStr;
            }
        }
        
    } // class ReaderXRSeries
} // namespace TelbeLix
