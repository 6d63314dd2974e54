/*
 * Manages one RFID reader through two sub-readers built from the same communication settings. The
 * autonomous reader handles login, polling, tag inventory, notification links, device time and
 * uploads, and the on-demand reader handles antenna parameter blocks, synchronous reads and GPIO
 * pins. ConnectReader must run before most device commands: it logs in and connects the autonomous
 * side, connects the on-demand side, builds the antenna table from the status words and active
 * read points, applies the stored mode and GPIO setting, then pushes the current UTC time.
 * Management and GPIO events from the sub-readers reach private handlers that re-raise them to
 * subscribers with this object as sender. Antennae, zones, templates, bit mask rules, tag filters
 * and event definitions live in Hashtables that the Add, Delete and Assign methods edit and that
 * SetXMLConfiguration fills from XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Globalization;

namespace TelbeLix
{
    /// <summary>
    /// Keeps the state that outlives single calls: the cached mode string, the antenna table keyed
    /// by port number, the named configuration tables and the two sub-readers that every device
    /// command goes through.
    /// </summary>
    internal class RFIDReader
    {
        /// <summary>
        /// readerMode is compared against these two strings with Equals; IsConnected and
        /// CheckIsConnected treat any value other than AUTONOMOUS_MODE as on-demand.
        /// </summary>
        public static String AUTONOMOUS_MODE = "Autonomous";
        public static String ONDEMAND_MODE = "OnDemand";
        public const String EPC_CLASS0 = "Class-0";
        public const String EPC_CLASS1 = "Class-1";
        public const String EPC_GEN2 = "Gen-2";
        /// <summary>
        /// Six GPIO lines each way; SetGPIOMode, GetPinLevels and the pin masks are all sized to
        /// six.
        /// </summary>
        internal const int NO_INPUT_LINES = 6;
        internal const int NO_OUTPUT_LINES = 6;
        private String readerName;
        /// <summary>
        /// Mirrors the last SinglePort value read from or written to the autonomous reader; the
        /// property never returns it without asking the device first.
        /// </summary>
        private long singlePort;
        private String serialNo;
        /// <summary>
        /// Set by the constructor, SetMode and SetXMLConfiguration; ConnectReader hands it to
        /// SetMode, so only one of the two mode strings leads to a polling change on the device.
        /// </summary>
        private String readerMode;
        /// <summary>
        /// Chosen at construction and applied by SetGPIOMode during ConnectReader; the
        /// three-argument constructor passes this field's default, false.
        /// </summary>
        private bool asynchronousModeGPIO;
        private bool enableMotionDetector;
        private int applicationType;
        private CommunicationSettings communicationParams;
        /// <summary>
        /// Zone objects keyed by ZoneName.
        /// </summary>
        private Hashtable zones = new Hashtable();
        /// <summary>
        /// Antenna objects keyed by PortNum; InitAntenna replaces the whole table, so a reference
        /// obtained earlier from GetAntennae no longer reflects later rebuilds.
        /// </summary>
        private Hashtable antennae = new Hashtable();
        /// <summary>
        /// AntennaTemplate objects keyed by TemplateName; DeleteTagFilter scans these to see
        /// whether a filter is still in use.
        /// </summary>
        private Hashtable antennaTemplates = new Hashtable();
        /// <summary>
        /// BitMaskRule objects keyed by RuleName; deletion is blocked while any entry in tagFilters
        /// refers to the rule.
        /// </summary>
        private Hashtable bitMaskRules = new Hashtable();
        /// <summary>
        /// TagFilter objects keyed by FilterName.
        /// </summary>
        private Hashtable tagFilters = new Hashtable();
        /// <summary>
        /// ReaderEvent objects keyed by EventName, filled by ConfigureReaderEvent and
        /// SetXMLConfiguration.
        /// </summary>
        private Hashtable eventTypes = new Hashtable();
        private event TagEventHandler tagEventHandler;
        /// <summary>
        /// Subscriber lists for re-raised events; mgmtEventHandler also receives the antenna-change
        /// event raised directly by CheckAntennaStatus.
        /// </summary>
        private event ManagementEventHandler mgmtEventHandler;
        private event GPIStatusEventHandler gpiStatusEventHandler;
        private TagReadEventHandler tagReadEventHandler;
        /// <summary>
        /// Internal delegates created once in ConnectReader and kept, so DisconnectReader can
        /// unregister them and a later ConnectReader reuses them.
        /// </summary>
        private ManagementEventHandler mgmtReadEventHandler;
        private GPIStatusEventHandler gpiInternalStatusEventHandler;
        /// <summary>
        /// Both sub-readers are created in Init; they become null only through the on-demand
        /// failure path in ConnectReader or the property setters.
        /// </summary>
        private OnDemandReader onDemandReader;
        private AutonomousReader autonomousReader;
        /// <summary>
        /// Cached notification link that NotificationHost and NotificationPort parse; set by
        /// SetXMLConfiguration and by a successful SetHostNotificationLink.
        /// </summary>
        private String hostNotificationLink;
        private ILogger logger;

        //Constructor for RFIDReader:
        //Parameters: name - name of the reader; readermode - mode in which
        //the reader is connected: Autonomous or OnDemand
        public RFIDReader(String name, String readermode, CommunicationSettings commSettings)
        {
            // Passes the asynchronousModeGPIO field, which still holds false here, so this
            // overload leaves asynchronous GPIO notification off.
            Init(name, readermode, commSettings, asynchronousModeGPIO);
        }

        public RFIDReader(String name, String readermode,
            CommunicationSettings commSettings, bool asynchronousModeGPIO)
        {
            Init(name, readermode, commSettings, asynchronousModeGPIO);
        }

        /// <summary>
        /// Handlers added here receive management events forwarded from both sub-readers and the
        /// Antenna event from CheckAntennaStatus.
        /// </summary>
        public void RegisterForManagementEvents(ManagementEventHandler handler)
        {
            this.mgmtEventHandler += handler;
        }


        public void UnRegisterForManagementEvents(ManagementEventHandler handler)
        {
            this.mgmtEventHandler -= handler;
        }

        public void RegisterForGPIOEvents(GPIStatusEventHandler handler)
        {
            this.gpiStatusEventHandler += handler;
        }

        /// <summary>
        /// This overload takes a GPIO handler and removes it from the GPIO subscribers, undoing
        /// RegisterForGPIOEvents.
        /// </summary>
        public void UnRegisterForManagementEvents(GPIStatusEventHandler handler)
        {
            this.gpiStatusEventHandler -= handler;
        }

        /// <summary>
        /// Re-raises tag lists with this object as sender; the null check skips the call when
        /// nobody subscribed.
        /// </summary>
        private void HandleTagReadEvent(Object reader, TagListArgs args)
        {
            if (this.tagEventHandler != null)
            {
                this.tagEventHandler(this, args);
            }
        }

        /// <summary>
        /// Registered with both sub-readers as mgmtReadEventHandler; the sender supplied by the
        /// sub-reader is replaced by this RFIDReader and the args pass through unchanged.
        /// </summary>
        private void HandleManagementEvent(Object reader, XRManagementEventArgs args)
        {
            if (this.mgmtEventHandler != null)
            {
                this.mgmtEventHandler(this, args);
            }
        }

        /// <summary>
        /// The args object is passed on as received; only the sender changes to this RFIDReader.
        /// </summary>
        private void HandleGPIOEvent(Object reader, GPIInternalStatusEventArgs args)
        {
            if (this.gpiStatusEventHandler != null)
            {
                this.gpiStatusEventHandler(this, args);
            }
        }

        //Method to connect the reader
        //Initialize the antennae list based on the reader's antenna configuration
        public void ConnectReader()
        {
            // The internal handlers are created only once, so repeated ConnectReader calls
            // register the same delegates that DisconnectReader later removes.
            if (this.mgmtReadEventHandler == null)
            {
                this.mgmtReadEventHandler = new ManagementEventHandler(this.HandleManagementEvent);
            }

            if (this.gpiInternalStatusEventHandler == null)
            {
                // HandleGPIOEvent forwards input pin changes to the handlers registered
                // through RegisterForGPIOEvents.
                this.gpiInternalStatusEventHandler = new GPIStatusEventHandler(this.HandleGPIOEvent);
            }

            // Init already builds both sub-readers; these checks only rebuild one that was set to
            // null, as the on-demand failure path below or the setters can do.
            if (this.autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            if (this.onDemandReader == null)
            {
                this.onDemandReader = new OnDemandReader(communicationParams);
            }

            String msg;
            //To check autonomous mode is succussful or not.
            //If device is non autonomous mode, throw the exception
            try
            {
                // Login precedes ConnectReader on the autonomous side; any failure here is logged
                // with source and stack trace and aborts the connect before the on-demand reader
                // is touched.
                autonomousReader.Login();
                autonomousReader.ConnectReader();
                autonomousReader.RegisterForManagementEvents(this.mgmtReadEventHandler);
            }
            catch (Exception e)
            {
                msg = "Unable to connect to the reader in 'Autonomous' Mode";
                logger.Error(e.Source + e.StackTrace);
                logger.Error(e.ToString());
                throw new ApiException(msg + "\n" + e.Message + e.StackTrace, e);
            }

            try
            {
                // If the on-demand side fails, onDemandReader is set to null, so later on-demand
                // commands such as GetXRReaderStatus throw; the autonomous login and connection
                // made above stay open.
                onDemandReader.ConnectReader();
                onDemandReader.RegisterForManagementEvents(this.mgmtReadEventHandler);
                onDemandReader.RegisterForGPIStatusEvents(this.gpiInternalStatusEventHandler);
            }
            catch (Exception ex)
            {
                onDemandReader = null;
                msg = "Unable to connect to the reader in 'OnDemand' Mode";
                throw new ApiException(msg + "\n" + ex.Message, ex);
            }

            // false marks this as the first build, so InitAntenna issues its ReadModeOper call;
            // CheckAntennaStatus passes true to skip it.
            bool antennaStatusChanged = false;
            InitAntenna(antennaStatusChanged);

            // Reapplies the stored mode string, so a mode given to the constructor or loaded by
            // SetXMLConfiguration takes effect here; a failure throws out of ConnectReader with
            // both sub-readers still connected.
            SetMode(readerMode);

            // Applies the GPIO choice now that the on-demand reader is connected and the internal
            // GPIO handler exists.
            SetGPIOMode(asynchronousModeGPIO);

            try
            {
                // Clock sync is best effort: a failure is only logged and ConnectReader still
                // returns normally.
                SetCurrentDateTime();
            }
            catch (Exception e)
            {
                logger.Error("Set current date time failed", new object[] { e });
            }
        }
        /// <summary>
        /// Called by both constructors. Both sub-readers are created from the same settings object
        /// but not connected; nothing talks to the device until ConnectReader.
        /// </summary>
        private void Init(String name, String readerMode, CommunicationSettings settings, bool asynchronousModeGPIO)
        {
            this.readerName = name;
            this.readerMode = readerMode;
            this.communicationParams = settings;
            this.onDemandReader = new OnDemandReader(communicationParams);
            this.autonomousReader = new AutonomousReader(communicationParams);
            this.asynchronousModeGPIO = asynchronousModeGPIO;

            this.logger = Logger.GetInstance();
            this.logger.Verbose("Creating RFIDReader");
        }

        //Validates the IP address to check that the octets are between 0 and 255
        private bool ValidIPAddress(String ipAddress)
        {
            // Needs exactly four dot-separated parts, each parsed as an int in 0 to 255; a part
            // such as 256 or -1 gives false, while a non-numeric or empty part makes int.Parse
            // throw FormatException instead of returning false.
            String[] token = ipAddress.Split('.');
            if (token.Length != 4) {
                return false;
            }

            foreach (String t in token) {
                int t1 = int.Parse(t);
                if (t1 < 0 || t1 > 255) {
                    return false;
                }
            }
            return true;
        }

        private static String GetAttributeValue(XmlNode node, String attr)
        {
            // A missing poll attribute yields "false", which SetXMLConfiguration maps to on-demand
            // mode; any other missing attribute throws an ApiException with no message, which ends
            // the whole configuration load.
            if (attr.Equals("poll"))
            {
                if (node.Attributes[attr] == null)
                {
                    return "false";
                }
                else
                {
                    return node.Attributes[attr].InnerText;
                }
            }
            else if (node.Attributes[attr] == null)
            {
                throw new ApiException();
            }

            return node.Attributes[attr].InnerText;
        }

        //Reads the antenna status from the device and configures the antennae
        //hashtable with the antenna object based on the antenna configuration
        //on the reader
        private void InitAntenna(bool antennaStatusChanged)
        {
            // ar holds up to two port numbers derived from the current status word; zero means no
            // port for that slot.
            int[] ar = new int[2];
            int antennaStatus;

            // The table is rebuilt from scratch on every call, so in-memory antenna changes are
            // replaced by fresh parameter blocks from the device.
            antennae = new Hashtable();
            //Read port config from the device
            try
            {
                // Only on the first build, from ConnectReader, is ReadModeOper called with
                // ReadMode.ONDEMAND; its out value is not used.
                if (!antennaStatusChanged) {
                    ReadMode readMode;
                    autonomousReader.ReadModeOper(1, ReadMode.ONDEMAND, out readMode);
                }

                // Status comes from the on-demand reader; if that reader is null,
                // GetXRReaderStatus throws and the catch below wraps it.
                XRReaderStatus xrr = GetXRReaderStatus();
                Dictionary<int, string> activeReadPointMap = autonomousReader.ActiveReadPointMap;

                int[] antennaStatuses = new int[] { 
                                                    xrr.antenna1Status, 
                                                    xrr.antenna2Status, 
                                                    xrr.antenna3Status, 
                                                    xrr.antenna4Status 
                                                };

                for (int index = 0; index < antennaStatuses.Length; index++)
                {
                    antennaStatus = antennaStatuses[index];

                    ar[0] = ar[1] = 0;
                    // Bit 0x01 of status word index selects port index+1 and bit 0x02 selects port
                    // index+5. For example antenna2Status = 3 (index 1) gives ports 2 and 6, a
                    // value of 2 gives only port 6, and 0 gives none. Ports 1 to 4 and 5 to 8
                    // never collide, so AddAntenna sees each port at most once per rebuild.
                    if ((antennaStatus & 0x01) > 0) {
                        ar[0] = index + 1;
                    }
                    if ((antennaStatus & 0x02) > 0) {
                        ar[1] = index + 1 + 4;
                    }

                    for (int j = 0; j < 2; j++) {
                        if (ar[j] > 0) {
                            // Each present port gets a fresh parameter block from the device;
                            // Enabled is true only when the port is a key of the active read point
                            // map, and a null map leaves every port disabled.
                            Antenna antenna = onDemandReader.GetParameterBlock(ar[j]);
                            AddAntenna(antenna);
                            if (activeReadPointMap != null && activeReadPointMap.ContainsKey(ar[j])) {
                                antenna.Enabled = true;
                            } else {
                                antenna.Enabled = false;
                            }
                        }
                    }
                }

                // Writes the rebuilt table back through the on-demand reader before the status
                // pass below.
                ConfigureAntennae();
            }
            catch (Exception e)
            {
                String msg = "Unable to connect to Get Reader Antenna Information";
                throw new ApiException(msg + "\n" + e.Message, e);
            }

            //Set the status of the antennae in the configured list based on the ReadPointMap
            try
            {
                // Second pass sends an active or inactive status per port using the active read
                // point map, fetched again through the AutonomousReader property rather than
                // reusing the earlier copy.
                Dictionary<int, String> readPointMap = this.AutonomousReader.ActiveReadPointMap;
                foreach (Antenna antenna in antennae.Values) {
                    if (readPointMap != null && readPointMap.ContainsKey(antenna.PortNum)) {
                        SetAntennaStatus(antenna.PortNum, true);
                    } else {
                        SetAntennaStatus(antenna.PortNum, false);
                    }
                }
            }
            catch (Exception e)
            {
                throw new ApiException("Failure during Reader Mode Mod: " + e.Message, e);
            }
        }

        //Enables and disables registration for asynchronous GPIO notifications
        //depending on the given mode
        private void SetGPIOMode(bool mode)
        {
            // When on, all six inputs are watched with interval byte 20, which by the conversion
            // EnableInputStatusNotification uses (milliseconds divided by 100) means 2000 ms. When
            // off, an all-false selection with interval 0 is sent and the internal handler is
            // removed.
            if (mode)
            {
                bool[] statusChangeRef = 
                                            { true, true, true, true, true, true };
                {
                    byte minInterval = 20;
                    onDemandReader.SetInputChangeNotification(statusChangeRef,
                        minInterval);
                    this.onDemandReader.RegisterForGPIStatusEvents(this.gpiInternalStatusEventHandler);
                }
            }
            else
            {
                bool[] statusChangeRef = new bool[6];
                onDemandReader.SetInputChangeNotification(statusChangeRef, 0);
                this.onDemandReader.UnRegisterForGPIStatusEvents(this.gpiInternalStatusEventHandler);
            }
            // Records the last mode applied; it is reached only when the device calls above did
            // not throw.
            this.asynchronousModeGPIO = mode;
        }


        //Sets the date and time on the reader to the current date and time
        private void SetCurrentDateTime()
        {
            try
            {
                // The device takes month, day, hour, minute, four-digit year, a dot and seconds,
                // in UTC with two-digit fields; SetDateTimeLocal builds the same layout by hand.
                DateTime date1 = DateTime.Now;
                date1 = date1.ToUniversalTime();
                autonomousReader.DeviceDateTime = date1.ToString("MMddHHmmyyyy.ss");
            }
            catch (Exception e)
            {
                throw new ApiException("Failed to set the date time on the reader\n" + e.Message, e);
            }
        }

        //Enables polling on the autonomous reader
        public int EnablePolling()
        {
            // The autonomous reader is recreated if null but not logged in or connected here, so
            // polling changes normally follow ConnectReader.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            try
            {
                return autonomousReader.EnablePolling();
            }
            catch (ApiException e)
            {
                // The rethrow keeps the message and attaches the original as the inner exception.
                throw new ApiException(e.Message, e);
            }
        }

        //Stops polling on the autonomous reader 
        public int DisablePolling()
        {
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            try
            {
                return autonomousReader.DisablePolling();
            }
            catch (ApiException e)
            {
                throw new ApiException(e.Message, e);
            }
        }

        //Used to disconnect the reader
        public void DisconnectReader()
        {
            // Logout errors are swallowed so the disconnect still runs; handlers are unregistered
            // after each disconnect, and the sub-reader objects are kept so ConnectReader can
            // reuse them.
            if (autonomousReader != null)
            {
                try
                {
                    autonomousReader.Logout();
                }
                catch
                {
                }

                this.autonomousReader.DisconnectReader();

                if (this.mgmtReadEventHandler != null)
                {
                    this.autonomousReader.UnRegisterForManagementEvents(this.mgmtReadEventHandler);
                }
            }

            if (this.onDemandReader != null)
            {
                this.onDemandReader.DisconnectReader();

                if (this.mgmtReadEventHandler != null)
                {
                    this.onDemandReader.UnRegisterForManagementEvents(this.mgmtReadEventHandler);
                }

                if (this.gpiInternalStatusEventHandler != null)
                {
                    this.onDemandReader.UnRegisterForGPIStatusEvents(this.gpiInternalStatusEventHandler);
                }
            }
        }

        //Logs out of the reader
        public int Logout()
        {
            // -1 means there was no connected autonomous reader to log out of; otherwise the
            // device's status is returned unchanged.
            if ((autonomousReader != null) && (autonomousReader.IsConnected()))
            {
                return this.autonomousReader.Logout();
            }
            else
            {
                return -1;
            }
        }

        //Used to discard uncommitted changes from the reader
        public int DiscardUncommmitChanges()
        {
            // Lazily creates the autonomous reader like the other autonomous commands and returns
            // the device's status code.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            return autonomousReader.DiscardChanges();
        }

        //Gets the reader status. 
        public XRReaderStatus GetXRReaderStatus()
        {
            // Only the on-demand reader reports status; InitAntenna and CheckAntennaStatus both
            // depend on this call and fail when it throws.
            if (onDemandReader != null)
            {
                return onDemandReader.GetXRReaderStatus(false);
            }

            throw new ApiException("This command is valid for OnDemand/Synchronous mode only. "
                    + "Please connect in OnDemand mode to execute this command.");
        }

        //Gets the status(High/Low) of the input pin specified by pin index.
        public bool GetInputPinLevel(int pinIndex)
        {
            // No connection check is made here, unlike GetPinLevels. The upper bound comes from
            // the length of the array the device returns; NO_INPUT_LINES only appears in the
            // message.
            bool[] inputPinsStatus = null;
            bool[] outputPinsStatus = null; ;
            this.onDemandReader.GetPinLevels(out inputPinsStatus, out outputPinsStatus);
            if (pinIndex < inputPinsStatus.Length) {
                return inputPinsStatus[pinIndex];
            } else {
                throw new ApiException(string.Format("Invalid input pin index." +
                    "{0}" + " Input pin index should be in the range 0 - {1}",
                    pinIndex, NO_INPUT_LINES - 1));
            }
        }

        //Gets the status(High/Low) of the output pin specified by pin index.
        public bool GetOutputPinLevel(int pinIndex)
        {
            // Same pattern as GetInputPinLevel, using the output array length returned by the
            // device as the bound.
            bool[] inputPinsStatus = null;
            bool[] outputPinsStatus = null; ;
            this.onDemandReader.GetPinLevels(out inputPinsStatus, out outputPinsStatus);
            if (pinIndex < outputPinsStatus.Length) {
                return outputPinsStatus[pinIndex];
            } else {
                throw new ApiException(string.Format("Invalid output pin index." +
                    "{0}" + " Output pin index should be in the range 0 - {1}",
                    pinIndex, NO_INPUT_LINES - 1));
            }
        }

        //Sets the output pin level(High/Low) of the given pin 
        public void SetOutputPinLevel(int pinIndex, bool pinLevel)
        {
            // Only the upper bound is checked before the masks are built. For pinIndex 2 and level
            // true, selectedPins becomes false,false,true,false,false,false and setValues is true
            // only at index 2, so only that pin is marked for change.
            if (pinIndex >= NO_OUTPUT_LINES)
            {
                throw new ApiException(string.Format("Invalid output pin index." +
                    "{0}" + "\n Output pin index should be in the range 0 - {1}",
                    pinIndex, NO_INPUT_LINES - 1));
            }

            logger.Verbose(string.Format("Setting output pin level Pin {0} - {1}",
                pinIndex, pinLevel));

            bool[] selectedPins = new bool[NO_OUTPUT_LINES];
            bool[] setValues = new bool[NO_OUTPUT_LINES];
            for (int i = 0; i < NO_OUTPUT_LINES; i++)
            {
                selectedPins[i] = false;
                setValues[i] = false;
            }
            selectedPins[pinIndex] = true;
            setValues[pinIndex] = pinLevel;
            onDemandReader.SetOutputPinLevels(selectedPins, setValues);

            logger.Verbose("Output pin level set successfully");
        }

        //Get the state of the input/output GPI/GPO lines 
        public void GetPinLevels(out bool[] inputPinsStatus, out bool[] outputPinsStatus)
        {
            // The arrays are preassigned so the out parameters have values; on success both are
            // replaced by the arrays the on-demand reader returns.
            inputPinsStatus = new bool[6];
            outputPinsStatus = new bool[6];
            if (onDemandReader == null || !onDemandReader.IsConnected()) {
                throw new ApiException("Reader is not connected");
            } else {
                this.onDemandReader.GetPinLevels(out inputPinsStatus, out outputPinsStatus);
            }
        }

        //Set the values on the output pins
        public void SetOutputPinLevels(bool[] selectedPins, bool[] setValues)
        {
            if (onDemandReader == null || !onDemandReader.IsConnected()) {
                throw new ApiException("Reader is not connected");
            } else {
                this.onDemandReader.SetOutputPinLevels(selectedPins, setValues);
            }
        }

        //Used to enable asynchronous input status notifications
        //Parameters: selectedPins - array indicating which pins to monitor
        //intervalMS - Interval between which the GPIStatusEvent is received
        //if the input GPIO changes. Minimum = 100 ms and Maximum = 25500ms
        //The interval is rounded down to a multiple of 100 ms.
        public void EnableInputStatusNotification(bool[] selectedPins, int intervalMS, GPIStatusEventHandler gpiEventHandler)
        {
            // The interval is sent as a byte: 250 ms becomes 2, and the upper limit 25500 ms
            // becomes 255, the largest value a byte holds. The caller's handler is registered
            // directly with the on-demand reader, not added to gpiStatusEventHandler.
            if (onDemandReader == null || !onDemandReader.IsConnected())
            {
                throw new ApiException("Reader is not connected");
            }
            else if (intervalMS < 100 || intervalMS > 25500)
            {
                throw new ApiException("The range for time interval is 100 ms to 25500 ms.");
            }
            else
            {
                byte interval = (byte)(intervalMS / 100);
                this.onDemandReader.SetInputChangeNotification(selectedPins, interval);
                this.onDemandReader.RegisterForGPIStatusEvents(gpiEventHandler);
            }
        }

        //Used to disble input status notifications
        public void DisableInputStatusNotification(GPIStatusEventHandler gpiEventHandler)
        {
            if (onDemandReader == null || !onDemandReader.IsConnected())
            {
                throw new ApiException("Reader is not connected");
            }
            else
            {
                // All pins are deselected and interval 5 is sent with the empty selection. Only
                // the handler passed in is removed; handlers added through RegisterForGPIOEvents
                // still get events via the internal handler.
                bool[] selectedPins = new bool[NO_INPUT_LINES];
                for (int i = 0; i < NO_INPUT_LINES; i++)
                {
                    selectedPins[i] = false;
                }
                this.onDemandReader.SetInputChangeNotification(selectedPins, 5);
                this.onDemandReader.UnRegisterForGPIStatusEvents(gpiEventHandler);
            }
        }

        //Method to get the current list of tags available from autonomous mode.
        public IList GetTagsFromInventory()
        {
            // Returns null only when the autonomous reader has been cleared, since Init creates
            // one for every instance.
            if (autonomousReader != null)
            {
                return autonomousReader.QueryTags();
            }

            return null;
        }

        //Method to get the list of events used for asynchronous mode notifications
        public void GetEventTagListFromInventory()
        {
            // Only ensures an autonomous reader object exists; it returns nothing and sends no
            // command.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

        }

        //Clears the tags for autonomous modes
        public int ClearTagsFromInventory()
        {
            // Unlike most autonomous commands, this does not recreate a missing autonomous reader.
            // SetMode calls it before switching modes and only logs its failure there.
            try
            {
                return autonomousReader.PurgeAllTags();
            }
            catch (ApiException e)
            {
                throw new ApiException(e.Message, e);
            }
        }

        //Method to read the tags from a specific antenna port
        public TagList ReadTags(int antennaPort)
        {
            // Checks run in order: connection, port present in the antenna table, antenna enabled.
            // A disabled antenna returns an empty TagList without contacting the device, while an
            // unknown port throws.
            if (onDemandReader != null && onDemandReader.IsConnected())
            {
                Antenna ant = null;

                try
                {
                    // GetAntenna throws rather than returning null for an unknown port, so that
                    // case is reported through this catch with the original as inner exception.
                    ant = GetAntenna(antennaPort);
                }
                catch (Exception e)
                {
                    throw new ApiException("No such Antenna/source found on the reader", e);
                }

                if (ant == null)
                {
                    throw new ApiException("No such Antenna/source found on the reader");
                }

                if (!ant.Enabled)
                {
                    return new TagList();
                }

                try
                {
                    TagList tags = this.onDemandReader.ReadFull(antennaPort);
                    return tags;
                }
                catch (ApiException e)
                {
                    throw e;
                }

            }
            else
            {
                //Not connected
                String msg = "Reader not connected. Please call the 'ConnectReader()' method before issuing any OnDemand mode commands";
                throw new ApiException(msg);
            }
        }

        //Used to set the mode in which the reader needs to operate
        //Paramters: mode - Autonomous or OnDemand
        public int SetMode(String mode)
        {
            // Purging tags and enabling the device are best effort; failures are only logged so
            // the mode switch is still attempted.
            try
            {
                ClearTagsFromInventory();
            }
            catch (Exception e)
            {
                logger.Error("Purge tag failed.", new object[] { e });
            }

            try
            {
                autonomousReader.EnableDevice();
            }
            catch (Exception e)
            {
                logger.Error("Enable device failed.", new object[] { e });
            }

            //Set reader in autonomous (i.e. polling) mode
            if (mode.Equals(AUTONOMOUS_MODE))
            {
                // An ApiException with either listed error code triggers one retry of enable,
                // purge and enable polling; a successful retry stores the mode and returns 0
                // early.
                try
                {
                    autonomousReader.EnablePolling();
                }
                catch (ApiException e)
                {
                    if (e.ErrorCode == (int)ErrorCodes.SDK_ERROR_DEVICE_READ_POINT_NOT_FOUND_FAIL ||
                        e.ErrorCode == (int)ErrorCodes.SDK_ERROR_DEVICE_NOT_ENABLED_AUTONOMOUS)
                    {
                        try
                        {
                            autonomousReader.EnableDevice();
                            ClearTagsFromInventory();
                            autonomousReader.EnablePolling();
                            this.readerMode = mode;
                            return 0;
                        }
                        catch
                        {
                        }
                    }

                    // A failed retry falls through here, so the message and inner exception
                    // describe the first EnablePolling failure, not the retry.
                    String msg = "Unable to connect to the reader in 'Autonomous' Mode";
                    logger.Error(e.Source + e.StackTrace);
                    logger.Error(e.ToString());
                    throw new ApiException(msg + "\n" + e.Message + e.StackTrace, e);
                }
                catch (Exception e)
                {
                    // Other exception types log out the autonomous session if it is still
                    // connected, ignoring logout errors, before the failure is reported.
                    try
                    {
                        if (autonomousReader.IsConnected())
                        {
                            autonomousReader.Logout();
                        }
                    }
                    catch
                    {
                    }

                    String msg = "Unable to set the reader in 'Autonomous' Mode";
                    throw new ApiException(msg + "\n" + e.Message, e);
                }
            }
            else if (mode.Equals(ONDEMAND_MODE))
            {
                try
                {
                    // For OnDemand, the autonomous side logs in and turns polling off; any failure
                    // is wrapped and the cached mode is left unchanged.
                    if (autonomousReader != null)
                    {
                        this.autonomousReader.Login();
                        this.autonomousReader.DisablePolling();
                    }
                }
                catch (Exception e)
                {
                    String msg = "Unable to set the reader in 'OnDemand' Mode";
                    throw new ApiException(msg + "\n" + e.Message, e);
                }
            }

            // A mode string matching neither constant sends no mode command but is still stored,
            // and IsConnected then treats it as on-demand.
            this.readerMode = mode;
            return 0;
        }

        //Used to set the link on the reader to which the notifications need to be sent 
        //Paramters: link of the form "http://IPAddress:port/notification"
        public int SetHostNotificationLink(String link)
        {
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            String[] tokens = link.Split(':');
            String[] tokens1 = link.Split('/');
            if (tokens.Length != 3 || tokens1.Length != 4)
            {
                throw new ApiException("Invalid link. Please make sure the link is of the form "
                        + "'http://ipaddress:port/'");
            }

            try
            {
                int status = autonomousReader.SetHostNotificationLink(link);
                // The cached link, which NotificationHost and NotificationPort depend on, is
                // updated only when the device returns 0. The device status is returned.
                if (status == 0)
                {
                    this.hostNotificationLink = link;
                }

                return status;
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to set the host notification link\n" + e.Message, e);
            }
        }

        //Sets the Host Notification Link with the given host address
        public int SetHostNotificationHost(String ipAddress)
        {
            // The port is known only once a link is cached, so this fails until
            // SetHostNotificationLink has succeeded or SetXMLConfiguration has read a link.
            if (NotificationPort <= 0)
                throw new ApiException("Notification Port is not valid.");

            try
            {
                String link = autonomousReader.CreateNotificationLink(ipAddress, this.NotificationPort);
                return SetHostNotificationLink(link);
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to set the host notification link\n" + e.Message, e);
            }
        }

        //Sets the Host Notification Port with the given port number
        public int SetHostNotificationPort(int notificationPort)
        {
            // The cached host is empty when no link is cached or the cached link does not split
            // into three parts on ':'.
            if (this.NotificationHost == String.Empty)
                throw new ApiException("Notification host is not valid.");

            try
            {
                String link = autonomousReader.CreateNotificationLink(this.NotificationHost, notificationPort);
                return SetHostNotificationLink(link);
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to set the host notification link\n" + e.Message, e);
            }
        }
        //Gets the Host Notification Link
        public String GetHostNotificationLink()
        {
            // Asks the device each time; it neither reads nor updates the cached
            // hostNotificationLink.
            return this.autonomousReader.GetHostNotificationLink();
        }

        //Gets the host for notifications from the host notification link
        public String NotificationHost
        {
            get
            {
                String host = string.Empty;
                if (this.hostNotificationLink == null)
                    return host;

                String[] tokens = this.hostNotificationLink.Split(':');
                if (tokens.Length == 3)
                {
                    host = tokens[1].TrimStart('/');
                }

                return host;
            }
        }
        //Gets the port for notifications from the host notification link
        public int NotificationPort
        {
            get
            {
                // Returns 0 when no link is cached or it does not split into three parts, which
                // SetHostNotificationHost treats as invalid; a non-numeric port part makes
                // Convert.ToInt32 throw.
                int notificationPort = 0;
                if (this.hostNotificationLink == null)
                    return notificationPort;

                String[] tokens = this.hostNotificationLink.Split(':');
                if (tokens.Length == 3)
                {
                    // Any path after the port is dropped. "8080/" and "8080/notification" give 8080.
                    notificationPort = Convert.ToInt32(tokens[2].Split('/')[0]);
                }

                return notificationPort;
            }
        }

        //gets the firmware version of the reader in the format x.x.x[.x] where x is the 
        //number of digit
        public String GetFirmwareVersion()
        {
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            // If the reported string has exactly one space, only the part after it is returned; a
            // string with no space or several spaces is returned whole. A two-word value such as a
            // label followed by a version gives the version.
            String version = null;
            try
            {
                version = autonomousReader.FirmwareVersion;
                String[] lineSep = version.Split((char)' ');
                if (lineSep.Length == 2)
                {
                    return lineSep[1];
                }
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to get the firmware version of the reader\n" + e.Message, e);
            }

            return version;
        }

        //gets the date time from the reader
        public String GetDateTime()
        {
            String dt = null;
            try
            {
                // Returns the device's string unparsed; GetDeviceDateTime parses the same property
                // into a DateTime.
                dt = autonomousReader.DeviceDateTime;
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to get the date time from the reader\n" + e.Message, e);
            }

            return dt;
        }

        //Sets the given date time in the local timezone 
        //on the reader
        //Parameters: dateTimeStr in the following format "DOW MON D YYYY HH:MM:SS"
        public void SetDateTimeLocal(String dateTimeStr)
        {
            try
            {
                // Token 1 is read as the month name, token 2 as the day, token 3 as HH:MM:SS and
                // token 4 as the year; token 0 is ignored. The count error is thrown inside the
                // try, so it also gets the failure prefix below.
                String[] tokens = dateTimeStr.Split((char)' ');
                if (tokens.Length != 5)
                {
                    throw new ApiException("Invalid date time format\n");
                }

                String[] hh = tokens[3].Split((char)':');

                StringBuilder dt = new StringBuilder();

                // Month names match case-insensitively through ToUpper. An unmatched name appends
                // nothing, and the built string then fails DateTime.Parse with FormatException,
                // which is not an ApiException and so is not wrapped.
                switch (tokens[1].ToUpper())
                {
                    case "JAN":
                        dt.Append("01");
                        break;
                    case "FEB":
                        dt.Append("02");
                        break;
                    case "MAR":
                        dt.Append("03");
                        break;
                    case "APR":
                        dt.Append("04");
                        break;
                    case "MAY":
                        dt.Append("05");
                        break;
                    case "JUN":
                        dt.Append("06");
                        break;
                    case "JUL":
                        dt.Append("07");
                        break;
                    case "AUG":
                        dt.Append("08");
                        break;
                    case "SEP":
                        dt.Append("09");
                        break;
                    case "OCT":
                        dt.Append("10");
                        break;
                    case "NOV":
                        dt.Append("11");
                        break;
                    case "DEC":
                        dt.Append("12");
                        break;
                }
                // Builds month/day/year hour:minute:second for parsing, using the day and time
                // tokens as given.
                dt.Append("/");
                dt.Append(tokens[2]);
                dt.Append("/");
                dt.Append(tokens[4]);
                dt.Append(" ");
                dt.Append(hh[0]);
                dt.Append(":");
                dt.Append(hh[1]);
                dt.Append(":");
                dt.Append(hh[2]);

                // The string "MM/d/yyyy HH:mm:ss" is parsed with the invariant culture's rules. The
                // result is then converted from local time to UTC.
                DateTime date1 = DateTime.Parse(dt.ToString(), CultureInfo.InvariantCulture);
                date1 = date1.ToUniversalTime();
                // Reformats the UTC value into the device layout with D2 and D4 padding, so a
                // one-digit day or hour becomes two digits.
                dt = new StringBuilder();
                dt.Append(date1.Month.ToString("D2"));
                dt.Append(date1.Day.ToString("D2"));
                dt.Append(date1.Hour.ToString("D2"));
                dt.Append(date1.Minute.ToString("D2"));
                dt.Append(date1.Year.ToString("D4"));
                dt.Append(".");
                dt.Append(date1.Second.ToString("D2"));

                autonomousReader.DeviceDateTime = dt.ToString();
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to set the date tme on the reader\n" + e.Message, e);
            }
        }

        //Sets the given datetime in UTC time on the reader
        //Parameters: dateTimeStr in the following format "DOW MON D YYYY HH:MM:SS"   
        public void SetDateTimeUTC(String dateTimeStr)
        {
            try
            {
                // Uses the same token positions as SetDateTimeLocal, but no parsing or time zone
                // conversion happens: month number, day, hour, minute, year, a dot and seconds are
                // concatenated as typed. Only the month comes out as two digits from the switch;
                // the other fields are copied without padding.
                String[] tokens = dateTimeStr.Split((char)' ');
                if (tokens.Length != 5)
                {
                    throw new ApiException("Invalid date time format\n");
                }

                String[] hh = tokens[3].Split((char)':');

                StringBuilder dt = new StringBuilder();

                switch (tokens[1].ToUpper())
                {
                    case "JAN":
                        dt.Append("01");
                        break;
                    case "FEB":
                        dt.Append("02");
                        break;
                    case "MAR":
                        dt.Append("03");
                        break;
                    case "APR":
                        dt.Append("04");
                        break;
                    case "MAY":
                        dt.Append("05");
                        break;
                    case "JUN":
                        dt.Append("06");
                        break;
                    case "JUL":
                        dt.Append("07");
                        break;
                    case "AUG":
                        dt.Append("08");
                        break;
                    case "SEP":
                        dt.Append("09");
                        break;
                    case "OCT":
                        dt.Append("10");
                        break;
                    case "NOV":
                        dt.Append("11");
                        break;
                    case "DEC":
                        dt.Append("12");
                        break;
                }
                dt.Append(tokens[2]);
                dt.Append(hh[0]);
                dt.Append(hh[1]);
                dt.Append(tokens[4]);
                dt.Append(".");
                dt.Append(hh[2]);

                autonomousReader.DeviceDateTime = dt.ToString();
            }
            catch (ApiException e)
            {
                throw new ApiException("Failed to set the date tme on the reader\n" + e.Message, e);
            }
        }

        //Gets the mode in which the reader is currently configured
        public String GetMode()
        {
            // Returns the cached mode string from the constructor, SetMode or SetXMLConfiguration;
            // the device is not queried.
            return this.readerMode;
        }

        //Used to enable motion detection (implemented only for PDA readers)
        public bool EnableMotionDetector
        {
            // Only stored in a field; no method in this class sends it to either sub-reader.
            get
            {
                return this.enableMotionDetector;
            }

            set
            {
                this.enableMotionDetector = value;
            }
        }

        //Sets the application type for the reader (implemented only for PDA readers)
        public int ApplicationType
        {
            // Only stored in a field; no method in this class sends it to either sub-reader.
            get
            {
                return this.applicationType;
            }

            set
            {
                this.applicationType = value;
            }
        }

        //Get/Sets the name of the reader. This name is used to identify the reader in
        //hostnotification to the application.
        public String ReaderName
        {
            get
            {
                // Reading refreshes the cache from the autonomous reader, so ToString, which
                // returns the cached field, shows the device name only after this getter, the
                // setter or SetXMLConfiguration has run.
                this.readerName = this.autonomousReader.ReaderName;
                return this.readerName;
            }

            set
            {
                this.readerName = value;
                autonomousReader.ReaderName = value;
            }
        }

        //Used to set/get mode of single port
        //Transmit/Receive -1 , Round Robin - 1 or no. of port
        public long SinglePort
        {
            get
            {
                // Both accessors go to the autonomous reader; the field only mirrors the last
                // value read or written.
                this.singlePort = this.autonomousReader.SinglePort;
                return this.singlePort;
            }
            set
            {
                this.singlePort = value;
                this.autonomousReader.SinglePort = value;
            }
        }

        //Get/Sets the description of the reader. This name is used to identify the reader in
        //hostnotification to the application
        public String ReaderDescription
        {
            set
            {
                // Not cached; every get and set goes to the autonomous reader.
                autonomousReader.ReaderDescription = value;
            }
             get
            {
                return this.autonomousReader.ReaderDescription; 
            }
        }

        //Returns the list of antennae configured on the reader
        public Hashtable GetAntennae()
        {
            // Returns the live table, not a copy: caller changes affect this reader until the next
            // InitAntenna replaces the table object.
            return this.antennae;
        }

        //Returns the list of antennae configured on the reader
        public String[] GetAntennaNames()
        {
            // Names are the port-number keys as strings, such as "1" or "6", in the Hashtable's
            // unspecified order; null only if the table is null.
            String[] antennaNames = null;
            if (antennae != null)
            {
                ICollection keyCol = antennae.Keys;
                antennaNames = new String[keyCol.Count];
                int i = 0;
                foreach (Object key in keyCol)
                {
                    antennaNames[i++] = key.ToString();
                }
            }

            return antennaNames;
        }

        //Returns the list of zones configured on the reader
        public Hashtable GetZones()
        {
            return this.zones;
        }

        //Returns the list of antenna templates configured on the reader
        public Hashtable GetAntennaTemplates()
        {
            return this.antennaTemplates;
        }

        //Enables/disables antenna check
        public int SetAntennaCheck(bool enable)
        {
            // Connection is judged by IsConnected, which depends on the cached mode, but the
            // command itself goes to the on-demand reader.
            if (IsConnected())
            {
                if (onDemandReader != null)
                {
                    try
                    {
                        return onDemandReader.SetAntennaCheck(enable);
                    }
                    catch (ApiException e)
                    {
                        throw e;
                    }
                }
                else
                {
                    throw new ApiException("Command is only supported in the OnDemand mode of operation");
                }
            }
            else
            {
                //Not connected
                throw new ApiException("Reader not connected."
                        + "Please connect to the reader before issuing any command");
            }
        }

        //Used to set the antenna status as active/inactive
        //Parameters: portNum - 1,2 (relative port);status - active/inactive
        public void SetAntennaStatus(int portNum, bool status)
        {
            // AntennaStatus on the cached object becomes 1 or 0 and the same status is sent to the
            // device. GetAntenna throws for a port not in the table, so an unknown port never
            // reaches the device call.
            if (antennae != null)
            {
                Antenna antennaObj = GetAntenna(portNum);
                if (antennaObj != null)
                {
                    if (status)
                    {
                        antennaObj.AntennaStatus = 1;
                    }
                    else
                    {
                        antennaObj.AntennaStatus = 0;
                    }
                }

                onDemandReader.SetAntennaStatus(portNum, status);
            }
        }

        //Used to enable/disable antennae for ondemand/autonomous modes 
        public void SetEnableStatus(int portNum, bool enable)
        {
            // Changes only the cached Enabled flag that ReadTags and WriteTag check; nothing is
            // sent to the device, and an unknown port throws from GetAntenna.
            if (antennae != null)
            {
                Antenna antennaObj = GetAntenna(portNum);
                if (antennaObj != null)
                {
                    antennaObj.Enabled = enable;
                }
            }
        }

        //Configures the antennae on the device
        public void ConfigureAntennae()
        {
            // Sends the whole table to the on-demand reader in one call; InitAntenna calls this
            // after each rebuild.
            if (antennae != null)
            {
                onDemandReader.ConfigureAntennae(antennae);
            }
        }

        //Gets the parameters of a specified antenna in the reader.
        public Antenna GetAntennaParams(int portNum)
        {
            // Reads a fresh parameter block on each call. Only a port not yet in the table gets
            // Enabled from the active read point map, with lookup errors ignored, and is added;
            // for a known port the fresh object is returned but the table keeps its existing
            // entry.
            if (onDemandReader != null)
            {
                Antenna antenna1 = onDemandReader.GetParameterBlock(portNum);

                if (!IsAntennaValid(portNum))
                {
                    try
                    {
                        Dictionary<int, String> activeReadPointMap = autonomousReader.ActiveReadPointMap;
                        if (activeReadPointMap != null && activeReadPointMap.ContainsKey(portNum))
                        {
                            antenna1.Enabled = true;
                        }
                        else
                        {
                            antenna1.Enabled = false;
                        }
                    }
                    catch { }
                    AddAntenna(antenna1);
                }

                return antenna1;
            }
            else
            {
                //Not connected                
                throw new ApiException("Reader not connected."
                        + "Please connect to the reader before issuing any command");
            }
        }

        //Allows the application to set new parameters of a specified antenna.
        //throws ApiException
        public int SetAntennaParams(int portNumber)
        {
            // Hashtable indexing gives null for a missing key, so a port not in the table produces
            // the not-connected message below rather than a port error.
            if (antennae[portNumber] != null)
            {
                return SetAntennaParams((Antenna)antennae[portNumber]);
            }
            else
            {
                //Not connected
                throw new ApiException("Reader not connected."
                        + "Please connect to the reader before issuing any command");
            }
        }

        //Writes the parameters of the given antenna to the reader.
        public int SetAntennaParams(Antenna antennaObj)
        {
            // Sends the given antenna's parameters through the on-demand reader and returns the
            // device's status code; the antenna table is not changed.
            if (onDemandReader != null)
            {
                return onDemandReader.SetParameterBlock(antennaObj);
            }
            else
            {
                //Not connected
                throw new ApiException("Reader not connected."
                        + "Please connect to the reader before issuing any command");
            }
        }

        /// <summary>
        /// Accepts tag types but sends nothing and returns 0.
        /// </summary>
        public int SetAntennaParams(String[] tagTypes)
        {
            return 0;
        }

        //Used to retrieve an antenna from the currently configured list of antennae
        //Parameters: port number
        public Antenna GetAntenna(int portNum)
        {
            // Never returns null: a missing port or a null entry throws, and every exception,
            // including those two, is rethrown as one ApiException prefixed "GetAntenna- Unknown
            // exception" with no inner exception.
            Antenna readingPoint = null;
            try
            {
                if (!antennae.ContainsKey(portNum))
                {
                    throw new ApiException(" GetAntenna - Invalid Port Number");
                }

                if (antennae[portNum] != null)
                {
                    readingPoint = (Antenna)antennae[portNum];
                }
                else
                {
                    throw new ApiException(" GetAntenna - Antenna NOT defined ");
                }
            }
            catch (Exception e)
            {
                throw new ApiException(" GetAntenna- Unknown exception " + e.Message);
            }

            return readingPoint;
        }

        //Checks to see if the specified antenna is configured
        public bool IsAntennaValid(int portNum)
        {
            // Only tests membership and never throws for a missing port, unlike GetAntenna;
            // CheckAntennaStatus and GetAntennaParams rely on that.
            if (antennae != null && antennae.ContainsKey(portNum))
            {
                return true;
            }

            return false;
        }

        //Adds a new antenna template to the reader
        public void AddAntennaTemplate(AntennaTemplate template)
        {
            // A template whose name is already present is ignored without error; the stored one is
            // kept.
            if (!antennaTemplates.Contains(template.TemplateName))
            {
                this.antennaTemplates.Add(template.TemplateName, template);
            }
        }

        //Retrieves the antenna template specified by antennaTemplateName
        public AntennaTemplate GetAntennaTemplate(String antennaTemplateName)
        {
            // Hashtable indexing returns null for an unknown name, so the cast yields null rather
            // than throwing.
            return (AntennaTemplate)antennaTemplates[antennaTemplateName];
        }

        //Deletes the antenna template specified by templateName
        public void DeleteAntennaTemplate(String templateName)
        {
            this.antennaTemplates.Remove(templateName);
        }

        //Assigns the antenna template to the given antenna
        public void AssignTemplateToAntenna(AntennaTemplate template,
            String antennaName)
        {
            // The template is added first if its name is new. Every antenna whose AntennaName
            // equals antennaName gets it, so several matches all change and no match goes
            // unreported.
            if (antennaTemplates[template.TemplateName] == null)
            {
                this.antennaTemplates.Add(template.TemplateName, template);
            }

            foreach (Antenna antenna in this.antennae.Values)
            {
                if (antennaName.Equals(antenna.AntennaName))
                {
                    antenna.AntennaTemplate = template;
                }
            }
        }

        //Deletes all of the antenna template on the reader
        public void DeleteAllAntennaTemplateS()
        {
            this.antennaTemplates.Clear();
        }

        //Delete all the antenna zone templates
        public void DeleteAllZones()
        {
            this.zones.Clear();
        }

        //Adds a new antenna zone template to the reader
        public void AddZone(Zone zone)
        {
            // A zone whose name is already present is ignored without error; the stored one is
            // kept.
            if (!this.zones.Contains(zone.ZoneName))
            {
                this.zones.Add(zone.ZoneName, zone);
            }
        }

        //Checks to see if the antenna zone template specified by name exists
        public bool ContainsZone(String name)
        {
            return this.zones.Contains(name);
        }

        //retrieves the  antenna zone template specified by the name parameter
        public Zone GetZone(String name)
        {
            if (this.zones.Contains(name))
            {
                return (Zone)zones[name];
            }

            return null;
        }

        //Deletes the antenna zone template specified by zonename 
        public void DeleteZone(String zoneName)
        {
            if (this.zones.Contains(zoneName))
            {
                this.zones.Remove(zoneName);
            }
        }

        //Assigns the specified zone to an antenna
        public void AssignZoneToAntenna(Zone zone, String antennaName)
        {
            // The zone is added if its name is new, then assigned to every antenna with a matching
            // AntennaName; no match goes unreported.
            if (zones[zone.ZoneName] == null)
            {
                this.zones.Add(zone.ZoneName, zone);
            }

            foreach (Antenna antenna in antennae.Values)
            {
                if (antennaName.Equals(antenna.AntennaName))
                {
                    antenna.Zone = zone;
                }
            }
        }

        //Adds a new antenna port to the list of configured antennae
        public void AddAntenna(Antenna antennaObj)
        {
            // Hashtable.Add throws ArgumentException when the port is already present; InitAntenna
            // avoids this by starting from an empty table.
            antennae.Add(antennaObj.PortNum, antennaObj);
        }

        //Configures the eventtypes hashtable with the user's configuration
        public void ConfigureReaderEvent(ReaderEvent readerEvent)
        {
            // A new event name is added; an existing one is replaced by the new object.
            if (eventTypes[readerEvent.EventName] == null)
            {
                eventTypes.Add(readerEvent.EventName, readerEvent);
            }
            else
            {
                eventTypes.Remove(readerEvent.EventName);
                eventTypes.Add(readerEvent.EventName, readerEvent);
            }
        }

        //Returns the eventtypes object
        public Hashtable GetReaderEventTypes()
        {
            return eventTypes;
        }

        //Sets the notification priority for the eventtype
        public void SetEventNotificationPriority(TagEventType eventType, EventNotificationPriority eventPriority,
            long seconds)
        {
            // Lazily creates the autonomous reader and passes its ApiException on unchanged.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            try
            {
                autonomousReader.SetEventNotificationPriority(eventType, eventPriority, seconds);
            }
            catch (ApiException e)
            {
                throw e;
            }
        }

        //Uploads the configuration to the reader and sets the authentication to the given username and password
        public int UploadXMLConfig(String filePath, String username, String password)
        {
            // Uploads through the autonomous reader; the local tables are not updated, which
            // SetXMLConfiguration does separately from a string.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }
            try
            {
                return autonomousReader.UploadXMLConfiguration(filePath, username, password);
            }
            catch (ApiException e)
            {
                throw new ApiException(e.Message + "\nUnable to upload configuration", e);
            }
        }

        //Upload the specified firmware file to the reader, sets the authentication to the given username and password
        public int UploadFirmware(String filePath, String username, String password)
        {
            // Lazily creates the autonomous reader; failures keep their message and gain the
            // original as inner exception.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }
            try
            {
                return autonomousReader.UploadFirmware(filePath, username, password);
            }
            catch (ApiException e)
            {
                throw new ApiException(e.Message, e);
            }
        }

        //Adds a bit mask rule
        public void AddBitMaskRule(BitMaskRule rule)
        {
            // Unlike templates and zones, a duplicate rule name throws instead of being ignored.
            if (!bitMaskRules.ContainsKey(rule.RuleName))
            {
                bitMaskRules.Add(rule.RuleName, rule);
            }
            else
            {
                throw new ApiException("Bit mask rule '" + rule.RuleName + "' "
                        + "already exists");
            }
        }

        //Deletes the bit mask rule
        public void DeleteBitMaskRule(String ruleName)
        {
            // A rule still referenced by any filter is kept, and the first such filter found is
            // named in the error.
            if (bitMaskRules.ContainsKey(ruleName))
            {
                foreach (TagFilter filter in tagFilters.Values)
                {
                    if (filter.ContainsBitMaskRule(ruleName))
                    {
                        throw new ApiException("'" + ruleName + "' in use by filter '"
                                + filter.FilterName + "'");
                    }
                }

                bitMaskRules.Remove(ruleName);
            }
            else
            {
                throw new ApiException("Rule name '" + ruleName + "' not found in the "
                        + "API's representation of reader configuration");
            }
        }

        //Adds a tag filter
        public void AddTagFilter(TagFilter tagFilter)
        {
            // A duplicate filter name throws, leaving the stored filter in place.
            if (!tagFilters.ContainsKey(tagFilter.FilterName))
            {
                tagFilters.Add(tagFilter.FilterName, tagFilter);
            }
            else
            {
                throw new ApiException("Tag Filter '" + tagFilter.FilterName + "' already "
                        + "present in the filter list");
            }
        }

        //Deletes a tag filter
        public void DeleteTagFilter(String filterName)
        {
            // A filter still named by any template's TagFilter blocks deletion; the first such
            // template found is named in the error.
            if (tagFilters.ContainsKey(filterName))
            {
                foreach (AntennaTemplate template in antennaTemplates.Values)
                {
                    if (template.TagFilter.Equals(filterName))
                    {
                        throw new ApiException("Filter '" + filterName + "' in use "
                                + "by template '" + template.TemplateName + "'");
                    }
                }

                tagFilters.Remove(filterName);
            }
            else
            {
                throw new ApiException("Tag Filter '" + filterName + "' not present "
                        + "in the filter list");
            }
        }

        //Reboots the reader
        public void RebootReader()
        {
            // Lazily creates the autonomous reader; any reboot failure is reported with a
            // connection message prefix.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            try
            {
                autonomousReader.RebootReader();
            }
            catch (ApiException e)
            {
                String msg = "Unable to connect to the reader";
                throw new ApiException(msg + "\n" + e.Message, e);
            }
        }
        
        //Pings the reader
        public bool Ping()
        {
            // Lazily creates the autonomous reader and returns its ping result; ApiException
            // passes through unchanged.
            if (autonomousReader == null)
            {
                autonomousReader = new AutonomousReader(communicationParams);
            }

            try
            {
                return autonomousReader.Ping();
            }
            catch (ApiException e)
            {
                throw e;
            }
        }

        //Sets the XMLconfiguration uploaded to reader 
        public void SetXMLConfiguration(String xmlConfig)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, external DTDs and entities are not fetched while
            // InnerXml parses the string.
            doc.XmlResolver = null;
            doc.InnerXml = xmlConfig;

            // Templates and zones load first so ports read later can link to them by name;
            // Hashtable.Add throws on a name already present, including ones added earlier by
            // other methods.
            XmlNodeList nodes = doc.GetElementsByTagName("ReadPointClass");
            IEnumerator enumer = nodes.GetEnumerator();
            while (enumer.MoveNext())
            {
                AntennaTemplate template = new AntennaTemplate();
                template.Configure((XmlNode)enumer.Current);
                this.antennaTemplates.Add(template.TemplateName, template);
            }

            nodes = doc.GetElementsByTagName("ReadPointZone");
            foreach (XmlNode node in nodes)
            {
                Zone zone = new Zone(GetAttributeValue(node, "name"));
                this.zones.Add(zone.ZoneName, zone);
            }

            nodes = doc.GetElementsByTagName("DeviceNetwork");
            if (nodes.Count != 0)
            {
                // "true" selects Autonomous and "false", also the default for a missing attribute,
                // selects OnDemand; any other value leaves the cached mode unchanged.
                String poll = GetAttributeValue(nodes[0], "poll");
                if (poll.Equals("true"))
                {
                    this.readerMode = AUTONOMOUS_MODE;
                }
                else if (poll.Equals("false"))
                {
                    this.readerMode = ONDEMAND_MODE;
                }
            }

            nodes = doc.GetElementsByTagName("IPReader");
            if (nodes.Count != 0)
            {
                // Values come from the first IPReader element; a missing IP, port, name or
                // serialNum attribute throws, and int.Parse throws on a non-numeric port. Parsed
                // IP and port are used only when no communication settings exist yet.
                String ip = GetAttributeValue(nodes[0], "IP");
                int port = int.Parse(GetAttributeValue(nodes[0], "port"));
                this.readerName = GetAttributeValue(nodes[0], "name");
                this.serialNo = GetAttributeValue(nodes[0], "serialNum");
                if (communicationParams == null)
                {
                    communicationParams = new CommunicationSettings(ip, port, 3000);
                }
            }

            nodes = doc.GetElementsByTagName("ReaderPort");
            foreach (XmlNode node in nodes)
            {
                // Zones and templates are looked up by the names the port carries; an unknown name
                // leaves a null link. Ports join the existing antenna table, so a port already
                // present throws.
                Antenna antenna = new Antenna();
                antenna.Configure(node);
                if (antenna.ZoneName != null)
                {
                    antenna.Zone = (Zone)zones[antenna.ZoneName];
                }

                if (antenna.AntennaTemplateName != null)
                {
                    antenna.AntennaTemplate = (AntennaTemplate)antennaTemplates[antenna.AntennaTemplateName];
                }

                antennae.Add(antenna.PortNum, antenna);
            }

            nodes = doc.GetElementsByTagName("EventDefList");
            // Needs an EventDefList element: with none, nodes[0] is null and the attribute read
            // fails.
            this.hostNotificationLink = GetAttributeValue(nodes[0], "link");

            nodes = doc.GetElementsByTagName("EventDef");
            foreach (XmlNode node in nodes)
            {
                ReaderEvent r = null;
                String eventName = GetAttributeValue(node, "name");
                // Three names become TagEvent and two become ExceptionEvent; any other name is
                // skipped.
                if (eventName.Equals("New Tag"))
                {
                    r = new TagEvent(eventName);
                }
                else if (eventName.Equals("Tag Not Visible"))
                {
                    r = new TagEvent(eventName);
                }
                else if (eventName.Equals("Visibility Changed"))
                {
                    r = new TagEvent(eventName);
                }
                else if (eventName.Equals("Threshold"))
                {
                    r = new ExceptionEvent(eventName);
                }
                else if (eventName.Equals("Exception"))
                {
                    r = new ExceptionEvent(eventName);
                }

                if (r != null)
                {
                    // notify is read twice: "0" turns reporting off, and its numeric value becomes
                    // the priority. For notify 2, reporting is on, priority is 2 and
                    // moderatedTimeout becomes the frequency; for notify 0 the priority is 0 and
                    // moderatedTimeout may be absent.
                    if ("0".Equals(GetAttributeValue(node, "notify")))
                    {
                        r.EnableEventReporting = false;
                    }
                    else
                    {
                        r.EnableEventReporting = true;
                    }

                    r.NotificationPriority = int.Parse(GetAttributeValue(node, "notify"));
                    if (r.EnableEventReporting)
                    {
                        r.NotificationFrequency = int.Parse(GetAttributeValue(node, "moderatedTimeout"));
                    }

                    // A second definition with the same event name throws, unlike
                    // ConfigureReaderEvent, which replaces it.
                    eventTypes.Add(r.EventName, r);
                }
            }
        }

        public bool IsConnected()
        {
            // Which sub-reader is asked depends only on the cached mode string, not on which sides
            // actually connected.
            if (readerMode.Equals(AUTONOMOUS_MODE))
            {
                if (autonomousReader == null)
                {
                    return false;
                }

                return autonomousReader.IsConnected();
            }
            else
            {
                if (onDemandReader == null)
                {
                    return false;
                }

                return this.onDemandReader.IsConnected();
            }
        }

        /// <summary>
        /// Same as IsConnected except the autonomous branch calls the autonomous reader's
        /// CheckIsConnected instead of its IsConnected.
        /// </summary>
        public bool CheckIsConnected()
        {
            if (readerMode.Equals(AUTONOMOUS_MODE))
            {
                if (autonomousReader == null)
                {
                    return false;
                }

                return autonomousReader.CheckIsConnected();
            }
            else
            {
                if (onDemandReader == null)
                {
                    return false;
                }

                return this.onDemandReader.IsConnected();
            }
        }

        /// <summary>
        /// Exposed as IXRSeriesReader; the setter casts, so assigning any other implementation
        /// throws InvalidCastException. InitAntenna reads the active read point map through this
        /// property.
        /// </summary>
        public IXRSeriesReader AutonomousReader
        {
            get
            {
                return autonomousReader;
            }
            set
            {
                autonomousReader = (AutonomousReader)value;
            }
        }

        internal OnDemandReader OnDemandReader
        {
            get
            {
                return this.onDemandReader;
            }
            set
            {
                this.onDemandReader = value;
            }
        }

        public CommunicationSettings CommunicationParams
        {
            get
            {
                return this.communicationParams;
            }
        }

        public String ReaderIpAddress
        {
            get
            {
                if (communicationParams == null)
                {
                    return null;
                }

                return this.communicationParams.ReaderIpAddress;
            }
            set
            {
                // The address format is checked before the settings, so a bad address is reported
                // even when no settings exist.
                if (!ValidIPAddress(value))
                {
                    throw new ApiException("Invalid IP Address");
                }

                if (communicationParams == null)
                {
                    throw new ApiException("Invalid Communication Settings");
                }

                communicationParams.ReaderIpAddress = value;
            }
        }

        public int ReaderPort
        {
            get
            {
                // -1 signals that no communication settings exist.
                if (communicationParams == null)
                {
                    return -1;
                }

                return this.communicationParams.ReaderByteStreamPort;
            }
            set
            {
                // Only values below 1 are rejected; no upper bound is checked.
                if (value < 1)
                {
                    throw new ApiException("Invalid port number");
                }

                if (communicationParams == null)
                {
                    throw new ApiException("Invalid Communication Settings");
                }

                communicationParams.ReaderByteStreamPort = value;
            }
        }

        public String UserName
        {
            get
            {
                // Read from and written to the shared communication settings object; the getter
                // returns null and the setter throws when there are none.
                if (communicationParams == null)
                {
                    return null;
                }

                return this.communicationParams.UserName;
            }
            set
            {
                if (communicationParams == null)
                {
                    throw new ApiException("Invalid Communication Settings");
                }

                communicationParams.UserName = value;
            }
        }

        public String Password
        {
            get
            {
                if (communicationParams == null)
                {
                    return null;
                }

                return this.communicationParams.Password;
            }
            set
            {
                if (communicationParams == null)
                {
                    throw new ApiException("Invalid Communication Settings");
                }

                communicationParams.Password = value;
            }
        }

        public override String ToString()
        {
            // Returns the cached name, which may be null until a name is set, read from the device
            // or loaded from XML.
            return this.readerName;
        }

        //Checks the status of the antenna on the reader. if the status changes, it 
        //reconfigures the antennae on the device and upates the managementevent to
        //the application
        public bool CheckAntennaStatus()
        {
            bool newData = false;
            // epType 0 marks an antenna that appeared or became active, 1 one that disappeared or
            // became inactive; it becomes the management event's type.
            int epType = 0;

            XRReaderStatus status = GetXRReaderStatus();

            int[] antennaStatuses = new int[] { status.antenna1Status, 
                    status.antenna2Status, 
                    status.antenna3Status, 
                    status.antenna4Status };

            // First pass compares only bit 0x01 of each status word, ports 1 to 4, with the table.
            // antenna3Status = 1 with port 3 absent gives epType 0; antenna3Status = 0 with port 3
            // present gives epType 1. The first difference ends the scan.
            for (int i = 0; i < antennaStatuses.Length; i++)
            {
                int AntennaStatus = antennaStatuses[i];
                if ((AntennaStatus & 0x01) > 0)
                {
                    if (IsAntennaValid(i + 1))
                    {
                        continue;
                    }

                    epType = 0;
                    newData = true;
                    break;
                }
                else
                {
                    if (IsAntennaValid(i + 1))
                    {
                        epType = 1;
                        newData = true;
                        break;
                    }
                }
            }

            // Second pass runs only when the status words matched: an active read point that is
            // missing or disabled gives epType 0, an inactive point present and enabled gives
            // epType 1. Errors here, such as a null map, are ignored and count as no change.
            if (!newData)
            {
                try
                {
                    Dictionary<int, String> readPointMap = autonomousReader.ReadPointMap;
                    Dictionary<int, String> activeReadPointMap = autonomousReader.ActiveReadPointMap;
                    foreach (int key in readPointMap.Keys)
                    {
                        if (activeReadPointMap.ContainsKey(key))
                        {
                            if (!IsAntennaValid(key))
                            {
                                epType = 0;
                                newData = true;
                                break;
                            }
                            Antenna antenna = GetAntenna(key);
                            if (antenna.Enabled == false)
                            {
                                epType = 0;
                                newData = true;
                                break;
                            }
                        }
                        else
                        {
                            if (IsAntennaValid(key))
                            {
                                Antenna antenna = GetAntenna(key);
                                if (antenna.Enabled == true)
                                {
                                    epType = 1;
                                    newData = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            // On a change the table is rebuilt without the ReadModeOper step, and subscribers get
            // one management event with category Antenna.
            if (newData)
            {
                bool antennaStatusChanged = true;
                InitAntenna(antennaStatusChanged);
                if (this.mgmtEventHandler != null)
                {
                    XRManagementEventArgs margs = new XRManagementEventArgs(
                       this, "Antenna", epType, "Antenna status changed");
                    this.mgmtEventHandler(this, margs);
                }
            }
            // EnableDevice runs on every call, changed or not; its failure is only logged.
            try
            {
                autonomousReader.EnableDevice();
            }
            catch (Exception e)
            {
                logger.Error("CheckAntennaStatus : EnableDevice error : " + e.Message); 
            }

            return newData;
        }

        /// <summary>
        /// Any failure, including a string that does not match the expected layout, is logged and
        /// rethrown as an ApiException carrying the message only, with no inner exception.
        /// </summary>
        public DateTime GetDeviceDateTime()
        {
            String deviceDateTime;
            DateTime dateTime;
            String msg;
            try
            {
                // Following format - “Mon Dec 19 07:43:24 2007”
                deviceDateTime = autonomousReader.DeviceDateTime;
                // Expects, for example, "Mon Dec 19 07:43:24 2007". The invariant culture is
                // used, so English day and month names are parsed.
                dateTime = DateTime.ParseExact(deviceDateTime, "ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
                return dateTime;
            }
            catch (Exception ae)
            {
                msg = "Failed to get device time." + ae.Message;
                logger.Error(msg, new object[] { ae });
                throw new ApiException(msg);
            }
        }

        public int ServerHttpPort
        {
            get
            {
                // Read straight from the communication settings, so it throws
                // NullReferenceException when none were given.
                return communicationParams.LocalHttpPort;
            }
        }

        /// <summary>Writes the specified tag id in EPCID memory bank</summary>
        /// <param name="hexTagIdStr">tag id hex string to write.</param>
        /// <param name="portNum">antena port number</param>
        /// <exception cref="ApiException">Thrown if got a reader error conditions, or the tag id parameter is invalid.</exception>
        internal void WriteTag(String hexTagIdStr, int portNum, bool writeId, bool lockId, bool lockData)
        {
            // The port must be in the table and enabled before the write goes to the autonomous
            // reader. ApiExceptions pass through unchanged via throw, keeping their stack; any
            // other exception is wrapped.
            try
            {
                Antenna antenna = GetAntenna(portNum);
                if (antenna == null)
                {
                    throw new ApiException(string.Format("Invalid antenna port {0}", portNum));
                }
                if (!antenna.Enabled)
                {
                    throw new ApiException(string.Format("Failed to write the tag id." +
                                "Antenna port {0} is disabled.", portNum));
                }

                autonomousReader.WriteTag(hexTagIdStr, portNum, writeId, lockId, lockData);
            }
            catch (ApiException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ApiException("Failed to write the tag id\n" + e.Message, e);
            }
        }
    }

}
