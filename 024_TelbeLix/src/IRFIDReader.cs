using System;
using System.Net;

namespace TelbeLix
{
    /// <summary>
    /// The numeric values of these public enums are part of the contract, so keep existing members
    /// at their values and add new ones at the end.
    /// </summary>
    public enum ReadMode { AUTONOMOUS = 0, ONDEMAND = 1, TRIGGERED = 2 };
    /// <summary>
    /// Each model has a fixed number, so code that stores or compares models by number keeps
    /// working only while these values stay as they are.
    /// </summary>
    public enum ReaderModel { XR480 = 0, XR400 = 1, XR440 = 2, RD5000 = 3, MC9090 = 4, XR450 = 5};
    /// <summary>
    /// USER_OFFLINE is a separate state from OFFLINE, so callers can tell a connection the user
    /// dropped on purpose from one that was lost.
    /// </summary>
    public enum ReaderStatus { ONLINE = 0, OFFLINE = 1, USER_OFFLINE = 2 , ERROR = 3};
    /// <summary>
    /// EPClass0_PLUS is spelled with a single C, and callers refer to that exact name, so renaming
    /// it breaks them.
    /// </summary>
    public enum TagType { EPCClass0 = 0, EPCClass1 = 1, EPClass0_PLUS = 2, EPCClass1_GEN2 = 3, ISO180006B = 4 };
    /// <summary>
    /// Reports the state of the hand trigger, as used with the TRIGGERED read mode.
    /// </summary>
    public enum TriggerState { PRESSED = 0, RELEASED = 1};

    /// <summary>
    /// Every event on the reader uses this one delegate, so a handler has to look at the runtime
    /// type of the args to know which event fired.
    /// </summary>
    public delegate void ReaderEventHandler(object sender, ReaderEventArgs args);
    
    /// <summary>
    /// Summary description for Reader.
    /// </summary>
    public interface IRFIDReader
    {
        //Events
        event ReaderEventHandler TagEvent;
        /// <summary>
        /// Raised only after EnableInputStatusNotification has chosen the pins and the interval.
        /// </summary>
        event ReaderEventHandler InputStatusNotifyEvent;
        /// <summary>
        /// ManagementEvent carries reader management notices, separate from tag data.
        /// </summary>
        event ReaderEventHandler ManagementEvent;
        /// <summary>
        /// Raised only while the motion sensor is on, set with EnableMotionSensor and cleared with
        /// DisableMotionSensor.
        /// </summary>
        event ReaderEventHandler MotionSensorEvent;
        /// <summary>
        /// Raised only while the proximity sensor is on, set with EnableProximitySensor and cleared
        /// with DisableProximitySensor.
        /// </summary>
        event ReaderEventHandler ProximitySensorEvent;
        /// <summary>
        /// Carries a TriggerState that shows whether the trigger was pressed or released.
        /// </summary>
        event ReaderEventHandler TriggerPressedEvent;
        /// <summary>
        /// Reports the state of the RFID module, which EnableRFIDModule and DisableRFIDModule turn
        /// on and off.
        /// </summary>
        event ReaderEventHandler RFIDStatusMonitorEvent;

        /// <summary>
        /// Read-only, fixed by the reader that is connected.
        /// </summary>
        ReaderModel Model { get; }
        
        // String ReaderName
        string ReaderName { get; }

        /// <summary>
        /// Read-only here, while IXRSeriesReader lets it be set.
        /// </summary>
        string ReaderDescription { get; }

        // String IpAddress
        string IpAddress { get; }

        // String TcpPort
        string TcpPort { get; }

        // String HttpPort
        string HttpPort { get; }

        // String NotificationPort
        string NotificationPort { get; }

        // String ComPort
        string ComPort { get; }

        // String BaudRate
        string BaudRate { get; }

        // String NTPServer
        string NTPServer { get; }

        // IPAddress NotificationAddress
        IPAddress NotificationAddress { get; }

        // ReaderCapability Capabilities
        ReaderCapability ReaderCapability { get; }

        // ReaderInfo ReaderInfo
        ReaderInfo ReaderInfo { get; }

        // int NumberOfGPIs
        int NumberOfGPIs { get; }

        // int NumberOfGPOs
        int NumberOfGPOs { get; }

        // String SDKVersionNumber
        // Returns the SDK Version
        string SDKVersionNumber { get; }

        // TagType[] TagTypesSupported
        // Gets and array of supported tag types by this reader
        TagType[] TagTypesSupported { get; }

        // DateTime DateTime
        // Gets and Sets the DateTime of the reader
        DateTime DateTime { get; set; }

       // int CommandTimeout
       // Gets and sets the command timeout zero indicates no timeout
        int CommandTimeout { get; set; }

        // int NoOfAntenna
        int NoOfAntenna { get; }

        // AntennaConfig[] Antennas
        // Returns the antenna configurations supported by the rfidReader
        AntennaConfig[] Antennas { get; }

        // string[] GetAntennaNames
        // Returns the names of all the antennas configured in the reader
        string[] GetAntennaNames();

        // long ReaderCycleTimeInMS
        // Gets the Iterval in which reader peforms a full range of medias.
        long ReaderCycleTimeInMS { get; set; }

        // AntennaConfig GetAntennaConfiguration(string antennaName)
        // Returns the antenna configuration for the specified antenna
        AntennaConfig GetAntennaConfiguration(string antennaName);

        // void SetAntennaConfiguration(AntennaConfig antennaConfig)
        //  Sets the antenna configuration for the specified antenna
        void SetAntennaConfiguration(AntennaConfig antennaConfig);

        //  int MaxTxPower
        // get the maximum transmit power
        int MaxTxPower { get; }

        //  int MinTxPower
        // get the minimum transmit power
        int MinTxPower { get; }

        // ReadMode ReadMode
        // Gets/Sets the reader mode Triggered?Ondemand?Autonomous
        ReadMode ReadMode { get; set;}

        // ReaderStatus ReaderStatus
        // gets Reader Status i.e ONLINE, OFFLINE OR USER OFFLINE
        ReaderStatus ReaderStatus { get; }

        // void Connect
        // Establishes a connetion with the reader
        void Connect();

        // void Disconnect
        // Ends any active connection with the reader
        void Disconnect();

        //  void KillTag(TagType tagType, byte[] tagID)
        // Kils the specified tag provided it exists in the field of view.
        void KillTag(TagType tagType, byte[] tagID);

        //  IRFIDTag[] KillTagID(Gen2ParmKill KillParms)
        // Kils the Gen2 tags matching the filter criteria provided it exists in the field of view
        IRFIDTag[] KillTagID(Gen2ParmKill KillParms);

        //  void EraseTag(TagType tagType)
        //  Erases tag memory of the specified tagType.
        void EraseTag(TagType tagType);

        // IRFIDTag[] GetTags()
        // Reads the tags in the field of view now if the read mode is triggered else reads the tag data in auto mode
        IRFIDTag[] GetTags();

        // IRFIDTag[] GetTags(int antennaPort)
        //  Reads the tags in the field of view with the corresponding antenna now 
        IRFIDTag[] GetTags(int antennaPort);

        // IRFIDTag[] GetTags(TagDataLoc dataLoc)
        // Reads the tags in the field of view now if the read mode is triggered else reads the tag data in auto mode
        IRFIDTag[] GetTags(TagDataLoc dataLoc);

        // IRFIDTag[] GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword)
        // API to return Tags with Gen2Paramters and TagDataLocation parameters
        IRFIDTag[] GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword);

        // void WriteTagID(string hexTagID, int antennaPort)
        // Writes tagID 
        void WriteTagID(string hexTagID, int antennaPort);

        // void WriteTagID(string hexTagID, AntennaConfig antennaConfig)
        // Writes tagID 
        void WriteTagID(string hexTagID, AntennaConfig antennaConfig);

        // void WriteTagID(TagType tagType, byte[] tagID)
        // Writes tagID 
        void WriteTagID(TagType tagType, byte[] tagID);

        // IRFIDTag[] WriteTagID(Gen2ParmWrite WrtParms)
        // Writes the Tag ID based on gen2 parameters specified
        IRFIDTag[] WriteTagID(Gen2ParmWrite WrtParms);

        // int SelectRecordAdd(Gen2ParmSelectRecord selRecParms)
        // Adds a selecat record to the READER
        int SelectRecordAdd(Gen2ParmSelectRecord selRecParms);

        // int SelectRecordList(ref Gen2ParmSelectRecord[] SelRec)
        // Gets the list of Select Records currently in the reader
        int SelectRecordList(ref Gen2ParmSelectRecord[] SelRec);

        // int SelectRecordRemove(byte index)
        // Remove the specified select record from the reader
        int SelectRecordRemove(byte index);

        //  bool WriteTag(TagDataLoc dataLoc, byte[] data);
        // Writes data to the tag with specified data
        bool WriteTag(TagDataLoc dataLoc, byte[] data);

        // bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData)
        // Writes data to the tag with gen2 parameters
        bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData);

        // void LockTag(string hexTagID, ...);
        // Locks tagid specified provided it exists in the field of view
        void LockTag(string hexTagID, int antennaPort);
        /// <summary>
        /// Same as the antenna port overload, but names the antenna by its whole configuration.
        /// </summary>
        void LockTag(string hexTagID, AntennaConfig antennaConfig);

        // IRFIDTag[] LockTagID(Gen2ParmLock LockParms);
        // Locks tag provided it exists in the field of view
        IRFIDTag[] LockTagID(Gen2ParmLock LockParms);

        // IRFIDTag[] ReadTagID(Gen2ParmRead rdParms)
        //  Gets a copy of current tag based on gen2 parameters specified
        IRFIDTag[] ReadTagID(Gen2ParmRead rdParms);

        //void GetIOStatus(out bool[] inputPinsStatus,out  bool[] outputPinsStatus)
        // Gets the reader input and output pin status
        void GetIOStatus(out bool[] inputPinsStatus,out  bool[] outputPinsStatus);

        // void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus)
        // Gets the reader input and output pin status
        void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus);

        //  void SetOutputStatus(bool[] SelectedPins, bool[] SetValues);
        // Set the status of selected output pins
        void SetOutputStatus(bool[] SelectedPins, bool[] SetValues);

        // void SetOutputStatus(IOPinStatus[] outputPinStatus)
        // Set the status of selected output pins
        void SetOutputStatus(IOPinStatus[] outputPinStatus);

        // void EnableInputStatusNotification(bool[] SelectedPins, int interval)
        // Enables the IO status notification for the selected pins
        void EnableInputStatusNotification(bool[] SelectedPins, int interval);

        // void EnableInputStatusNotification(IOPins[] SelectedPins, int interval)
        // Enables the IO status notification for the selected pins
        void EnableInputStatusNotification(IOPins[] SelectedPins, int interval);

        // void DisableInputStatusNotification
        // Disable the input status notification
        void DisableInputStatusNotification();

        // void EnableProximitySensor
        // Enables the Proximity sensor
        void EnableProximitySensor(int timeIntervalMS);

        // void DisableProximitySensor
        // Disables the proximity sensor
        void DisableProximitySensor();

        //void EnableMotionSensor(int timeIntervalMS)
        // Enables the Motion Sensor
        void EnableMotionSensor(int timeIntervalMS);

        // void DisableMotionSensor
        // Disables the motion sensor
        void DisableMotionSensor();

        // bool IsProximitySensorOn {get;}
        // Gets the status of the proximity sensor
        bool IsProximitySensorOn {get;}

        // bool IsMotionSensorOn {get;}
        // Gets the status of the motion sensor
        bool IsMotionSensorOn {get;}

        //int ProximityTimeIntervalMS{get;}
        // Gets the proximity sensor time details
        int ProximityTimeIntervalMS {get;}

        //int MotionTimeIntervalMS{get;}
        // Get the motion sensor time details
        int MotionTimeIntervalMS {get;}

        // void EnableRFIDModule
        // Enables the RFID modeule of the reader
        void EnableRFIDModule();

        // void DisableRFIDModule
        // Disables the RFID modeule of the reader
        void DisableRFIDModule();

        // bool GetRFIDModuleStatus
        // Get the status of the RFID module in the reader true- Active. False- In-Active
        bool GetRFIDModuleStatus();
    }
}
