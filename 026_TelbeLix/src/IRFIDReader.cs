/*
 * Declares the operations an RFID reader object exposes: connecting, reader and network
 * properties, antenna settings, reading, writing, locking and killing tags, IO pins, sensors and
 * an RFID module switch. Antenna settings travel as AntennaConfig values. Several operations come
 * as overloads that differ only in how the tag, antenna or pin is identified.
 */
using System;
using Symbol.RFID3;
using System.Net;

namespace TelbeLix
{
    // IRFIDReader Interface defines all the operations that are permitted on a RFID Reader
    public interface IRFIDReader
    {
        //Member
        event ReaderEventHandler TagEvent;
        /// <summary>
        /// All seven events share the ReaderEventHandler signature, so a subscriber tells them
        /// apart by which event it attached to.
        /// </summary>
        event ReaderEventHandler InputStatusNotifyEvent;
        event ReaderEventHandler ManagementEvent;
        event ReaderEventHandler MotionSensorEvent;
        event ReaderEventHandler ProximitySensorEvent;
        event ReaderEventHandler TriggerPressedEvent;
        event ReaderEventHandler RFIDStatusMonitorEvent;

        ReaderModel Model { get; }
        string ReaderName { get; }
        string ReaderDescription { get; }
        string IpAddress { get; }
        /// <summary>
        /// Ports, baud rate and NTP server come back as strings, so callers parse any numbers
        /// themselves.
        /// </summary>
        string TcpPort { get; }
        string HttpPort { get; }
        string NotificationPort { get; }
        string ComPort { get; }
        string BaudRate { get; }
        string NTPServer { get; }

        IPAddress NotificationAddress { get; }
        ReaderCapability ReaderCapability { get; }
        ReaderInfo ReaderInfo { get; }
        int NumberOfGPIs { get; }
        int NumberOfGPOs { get; }
        string SDKVersionNumber { get; }
        TagType[] TagTypesSupported { get; }
        DateTime DateTime { get; set; }
        int CommandTimeout { get; set; }
        int NoOfAntenna { get; }
        AntennaConfig[] Antennas { get; }
        long ReaderCycleTimeInMS { get; set; }

        //Methods
        string[] GetAntennaNames();
        /// <summary>
        /// AntennaConfig is a struct, so this returns a copy; edits to its scalar fields stay local
        /// unless passed back through SetAntennaConfiguration.
        /// </summary>
        AntennaConfig GetAntennaConfiguration(string antennaName);
        void SetAntennaConfiguration(AntennaConfig antennaConfig);
        /// <summary>
        /// These are int while AntennaConfig.TxPower is UInt32, so comparing them needs a cast.
        /// </summary>
        int MaxTxPower { get; }
        int MinTxPower { get; }
        ReadMode ReadMode { get; set; }
        ReaderStatus ReaderStatus { get; }

        void Connect();
        void Disconnect();
        /// <summary>
        /// Tag IDs are raw bytes here and in WriteTagID(TagType, byte[]), but hex strings in the
        /// string overloads.
        /// </summary>
        void KillTag(TagType tagType, byte[] tagID);
        void EraseTag(TagType tagType);
        /// <summary>
        /// The four GetTags overloads read with no filter, by antenna port, by data location, or by
        /// location with Gen2 parameters and a 32-bit access password.
        /// </summary>
        IRFIDTag[] GetTags();
        IRFIDTag[] GetTags(int antennaPort);
        IRFIDTag[] GetTags(TagDataLoc dataLoc);
        IRFIDTag[] GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, UInt32 accessPassword);
        void WriteTagID(string hexTagID, int antennaPort);
        void WriteTagID(string hexTagID, AntennaConfig antennaConfig);
        void WriteTagID(TagType tagType, byte[] tagID);
        /// <summary>
        /// Unlike WriteTagID, both WriteTag overloads return a bool.
        /// </summary>
        bool WriteTag(TagDataLoc dataLoc, byte[] data);
        bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, UInt32 accessPassword, byte[] tagData);
        void LockTag(string hexTagID, int antennaPort);
        void LockTag(string hexTagID, AntennaConfig antennaConfig);
        /// <summary>
        /// The two overloads report the same pins, either as bool arrays or as IOPinStatus arrays.
        /// </summary>
        void GetIOStatus(out bool[] inputPinsStatus, out bool[] outputPinsStatus);
        void GetIOStatus(out IOPinStatus[] inputPinsStatus, out IOPinStatus[] outputPinsStatus);
        void SetOutputStatus(bool[] SelectedPins, bool[] SetValues);
        void SetOutputStatus(IOPinStatus[] outputPinStatus);
        /// <summary>
        /// Pins are chosen either by a bool mask or by an IOPins list; disabling takes no pin list.
        /// </summary>
        void EnableInputStatusNotification(bool[] SelectedPins, int interval);
        void EnableInputStatusNotification(IOPins[] SelectedPins, int interval);
        void DisableInputStatusNotification();
        void EnableProximitySensor(int timeIntervalMS);
        void DisableProximitySensor();
        void EnableMotionSensor(int timeIntervalMS);
        void DisableMotionSensor();
        bool IsProximitySensorOn { get; }
        bool IsMotionSensorOn { get; }
        int ProximityTimeIntervalMS { get; }
        int MotionTimeIntervalMS { get; }
        void EnableRFIDModule();
        void DisableRFIDModule();
        bool GetRFIDModuleStatus();
    }
}
