/*
 * Defines what a reader object offers its callers: identity and connection settings, antenna and
 * transmit power configuration, Gen2 tag operations, select records, general purpose I/O,
 * proximity and motion sensors, and power of the RFID module. Tag operations come in two styles.
 * Some take a tag type, hex ID or antenna and return void or bool. Gen2 ones take a parameter
 * object and return the tags reached as IRFIDTag sequences. All seven events share the
 * ReaderEventHandler type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;

namespace TelbeLix
{
    /// <summary>
    /// A reader as ReaderFactory hands it out: connection, tag operations, select records, antennas,
    /// read modes, sensors and the events they raise. Tag operations return the tags they reached.
    /// </summary>
    public interface IRFIDReader
    {
        /// <summary>
        /// Because the events share one handler type, one method can be subscribed to several of
        /// them.
        /// </summary>
        event ReaderEventHandler TagEvent;
        event ReaderEventHandler InputStatusNotifyEvent;
        event ReaderEventHandler ManagementEvent;
        event ReaderEventHandler MotionSensorEvent;
        event ReaderEventHandler ProximitySensorEvent;
        event ReaderEventHandler TriggerPressedEvent;
        event ReaderEventHandler RFIDStatusMonitorEvent;

        ReaderModel Model { get; }
        string ReaderName { get; }
        string ReaderDescription { get; }
        /// <summary>
        /// Ports and the baud rate are exposed as strings; NotificationAddress alone is an
        /// IPAddress.
        /// </summary>
        string IpAddress { get; }
        string TcpPort { get; }
        string HttpPort { get; }
        string NotificationPort { get; }
        string ComPort { get; }
        string BaudRate { get; }
        string NTPServer { get; }
        IPAddress NotificationAddress { get; }
        ReaderCapability ReaderCapability { get; }
        ReaderInfo ReaderInfo { get; }
        /// <summary>
        /// The IOPins enum names six pins, PIN_0 to PIN_5, for the IOPins overloads below.
        /// </summary>
        int NumberOfGPIs { get; }
        int NumberOfGPOs { get; }
        string SDKVersionNumber { get; }
        TagType[] TagTypesSupported { get; }
        DateTime DateTime { get; set; }
        int CommandTimeout { get; set; }
        int NoOfAntenna { get; }
        AntennaConfig[] Antennas { get; }
        string[] GetAntennaNames();
        long ReaderCycleTimeInMS { get; set; }
        AntennaConfig GetAntennaConfiguration(string antennaName);
        void SetAntennaConfiguration(AntennaConfig antennaConfig);
        int MaxTxPower { get; }
        int MinTxPower { get; }
        ReadMode ReadMode { get; set; }
        bool KeepEventDataInBuffer { get; set; }
        ReaderStatus ReaderStatus { get; }

        void Connect();
        void Disconnect();
        /// <summary>
        /// KillTag works by tag type and ID and returns nothing, while KillTagID takes Gen2 kill
        /// parameters and returns the tags it reached.
        /// </summary>
        void KillTag(TagType tagType, byte[] tagID);
        IEnumerable<IRFIDTag> KillTagID(Gen2ParmKill killParms);
        void EraseTag(TagType tagType);
        IEnumerable<IRFIDTag> GetInventory(Gen2Parameters gen2Params);
        IEnumerable<IRFIDTag> GetTags();
        IEnumerable<IRFIDTag> GetTags(int antennaPort);
        IEnumerable<IRFIDTag> GetTags(TagDataLoc dataLoc);
        IEnumerable<IRFIDTag> GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword);
        IEnumerable<IRFIDTag> Tags { get; }
        void WriteTagID(string hexTagID, int antennaPort);
        void WriteTagID(string hexTagID, AntennaConfig antennaConfig);
        void WriteTagID(TagType tagType, byte[] tagID);
        IEnumerable<IRFIDTag> WriteTagID(Gen2ParmWrite wrtParms);
        /// <summary>
        /// SelectRecords below is a ReadOnlyCollection and cannot be changed through it, so records
        /// are added with SelectRecordAdd and removed with SelectRecordRemove. SelectRecordRemove
        /// takes a byte index, the width of the index field in the module's remove-select-record
        /// frame.
        /// </summary>
        int SelectRecordAdd(Gen2SelectRecordParameters selRecParms);
        int SelectRecordRemove(byte index);
        ReadOnlyCollection<Gen2SelectRecordParameters> SelectRecords { get; }
        bool WriteTag(TagDataLoc dataLoc, byte[] data);
        bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData);
        void LockTag(string hexTagID, int antennaPort);
        void LockTag(string hexTagID, AntennaConfig antennaConfig);
        IEnumerable<IRFIDTag> LockTagID(Gen2ParmLock lockParms);
        IEnumerable<IRFIDTag> ReadTagID(Gen2ParmRead rdParms);
        IEnumerable<IRFIDTag> Gen2BlockPermalock(Gen2BlockPermalockParameters blockPermaLockParams);
        /// <summary>
        /// Each I/O call comes in two forms: plain bool arrays, or IOPinStatus and IOPins values.
        /// </summary>
        void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus);
        void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus);
        void SetOutputStatus(bool[] SelectedPins, bool[] SetValues);
        void SetOutputStatus(IOPinStatus[] outputPinStatus);
        void EnableInputStatusNotification(bool[] SelectedPins, int interval);
        void EnableInputStatusNotification(IOPins[] SelectedPins, int interval);
        void DisableInputStatusNotification();
        /// <summary>
        /// Sensor intervals are given in milliseconds, and IsProximitySensorOn, IsMotionSensorOn
        /// and the two interval properties read the settings back.
        /// </summary>
        void EnableProximitySensor(int timeIntervalMS);
        void DisableProximitySensor();
        void EnableMotionSensor(int timeIntervalMS);
        void DisableMotionSensor();
        bool IsProximitySensorOn { get; }
        bool IsMotionSensorOn { get; }
        int ProximityTimeIntervalMS { get; }
        int MotionTimeIntervalMS { get; }
        /// <summary>
        /// Module power is switched by two calls and read back as a bool.
        /// </summary>
        void EnableRFIDModule();
        void DisableRFIDModule();
        bool GetRFIDModuleStatus();
    }
}
