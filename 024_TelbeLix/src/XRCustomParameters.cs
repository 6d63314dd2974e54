using System;
using System.Xml.XPath;

namespace TelbeLix
{
    /// <summary>
    /// enum to contain all the LLRP Messages
    /// </summary>
    internal enum LLRPMessageType
    {
        /// <summary>
        /// A request and its response differ by 10 in most pairs, for example ADD_ROSPEC 20 and
        /// ADD_ROSPEC_RESPONSE 30, or GET_READER_CAPABILITIES 1 and 11; GET_ROSPEC_SPECS at 26 and
        /// 37 does not follow that rule.
        /// </summary>
        GET_READER_CAPABILITIES = 1,
        GET_READER_CAPABILITIES_RESPONSE = 11,
        GET_READER_CONFIG = 2,
        GET_READER_CONFIG_RESPONSE = 12,
        SET_READER_CONFIG = 3,
        SET_READER_CONFIG_RESPONSE = 13,
        ADD_ROSPEC = 20,
        ADD_ROSPEC_RESPONSE = 30,
        DELETE_ROSPEC = 21,
        DELETE_ROSPEC_RESPONSE = 31,
        ENABLE_ROSPEC = 24,
        ENABLE_ROSPEC_RESPONSE = 34,
        START_ROSPEC = 22,
        START_ROSPEC_RESPONSE = 32,
        STOP_ROSPEC = 23,
        STOP_ROSPEC_RESPONSE = 33,
        ADD_ACCESSSPEC = 40,
        ADD_ACCESSSPEC_RESPONSE = 50,
        ENABLE_ACCESSSPEC = 42,
        ENABLE_ACCESSSPEC_RESPONSE = 52,
        DISABLE_ACCESSSPEC = 43,
        DISABLE_ACCESSSPEC_RESPONSE = 53,
        DELETE_ACCESSSPEC = 41,
        DELETE_ACCESSSPEC_RESPONSE = 51,
        /// <summary>
        /// GET_REPORT and RO_ACCESS_REPORT are 60 and 61, next to each other rather than 10 apart.
        /// </summary>
        GET_REPORT = 60,
        RO_ACCESS_REPORT = 61,
        GET_ROSPEC_SPECS = 26,
        GET_ROSPEC_SPECS_RESPONSE = 37,
        /// <summary>
        /// Sent by the reader on its own and never answers a request, so it has no response value.
        /// </summary>
        READER_EVENT_NOTIFICATION = 63,
        /// <summary>
        /// All vendor messages share this one type; LLRPMessageSubType says which one it is.
        /// </summary>
        CUSTOM_MESSAGE = 1023,
        /// <summary>
        /// 1024 does not fit in the 10-bit MsgType field, so it can never be a real message type
        /// and is used to mark one that is not known.
        /// </summary>
        UNKNOWN_MESSAGE = 1024
    }

    /// <summary>
    /// enum to contain all the LLRP Custom and Reserved Message types
    /// </summary>
    internal enum LLRPMessageSubType
    {
        /// <summary>
        /// Sent inside CUSTOM_MESSAGE; each request is even and its response is the next odd
        /// number.
        /// </summary>
        SET_PROXIMITY_SENSOR = 0,
        SET_PROXIMITY_SENSOR_RESPONSE = 1,
        SET_MOTION_SENSOR = 2,
        SET_MOTION_SENSOR_RESPONSE = 3,
        SET_RFID_MODULE = 4,
        SET_RFID_MODULE_RESPONSE = 5,
        GET_RFID_MODULE_STATUS = 6,
        GET_RFID_MODULE_STATUS_RESPONSE = 7,
        SET_MASK = 8,
        SET_MASK_RESPONSE = 9,
        CLOSE_CONNECTION = 10,
        CLOSE_CONNECTION_RESPONSE = 11,
        GET_READ_MODE_STATUS = 12,
        GET_READ_MODE_STATUS_RESPONSE = 13,
        GET_READER_TIME = 14,
        GET_READER_TIME_RESPONSE = 15,
        SET_READER_TIME = 16,
        SET_READER_TIME_RESPONSE = 17
    }

    /// <summary>
    /// enum to contain all the LLRP Parameter types.
    /// </summary>

    internal enum LLRPParamType
    {
        /// <summary>
        /// These numbers go into the 10-bit type field of a parameter, so every value has to be
        /// 1023 or less.
        /// </summary>
        GeneralDeviceCapabilitiesParam = 10,
        ReaderFirmwareVersionParam = 11,
        ReceiveSensitivityTableEntryParam = 12,
        PerAntennaAirProtocolParam = 13,
        GPIOCapabilitiesParam = 14,
        AntennaPropertiesParam = 94,
        AntennaConfigurationParam = 95,
        ROSpecParameter = 50,
        ROBoundarySpecParameter = 51,
        ROSpecStartTrigger = 52,
        PeriodicTriggerValue = 53,
        /// <summary>
        /// UTC timestamp has type 1, so this list is not in numeric order and must be searched by
        /// value, not by position.
        /// </summary>
        UTCTimeStampParameter = 1,
        GPITriggerValueParameter = 54,
        ROSpecStopTrigger = 55,
        AISpecParameters = 56,
        AISpecStopTriggerParameters = 57,
        TagObservationTrigger = 58,
        InventoryParameterSpecParameter = 59,
        RFReceiverParameter = 96,
        RFTransmitterParameter = 97,
        C1G2InventoryCommand = 203,
        RfSurveySpecParameter = 60,
        RFSurveySpecStopTriggerParameter = 61,
        ROReportSpecParameters = 110,
        ROReportContentSpecParameter = 111,
        ROReportDataParameter = 112,
        TagReportDataParameter = 113,
        EPCDataParameter = 114,
        ROSpecPropertiesParameter = 115,
        AccessSpecParameter = 80,
        AccessSpecStopTrigger = 81,
        AccessCommandParameter = 82,

        /// <summary>
        /// The C1G2 parameters start at 203 and are spread out, with 203 set apart from the 211 to
        /// 225 group.
        /// </summary>
        C1G2TagSpecParameter = 211,
        C1G2TargetTagParameter = 212,
        C1G2OpSpecParameter = 213,
        C1G2OpSpecResultParameter = 224,
        C1G2ReadOpSpecResultParameter = 225,
        /// <summary>
        /// AccessReportDataParameter has the same value, 113, as TagReportDataParameter, so turning
        /// 113 back into a name gives either one, and a switch cannot list both as cases.
        /// </summary>
        AccessReportDataParameter = 113,

        C1G2ReadParameter = 214,
        C1G2WriteParameter = 215,
        C1G2KillParameter = 216,
        C1G2BlockWriteParameter = 220,
        C1G2EPCMemorySelector = 221,

        /// <summary>
        /// The marker for a vendor parameter; LLRPParamSubType says which one it is.
        /// </summary>
        CustomParameter = 1023
    }

    /// <summary>
    /// enum to represent the length of Parameter Bits.
    /// </summary>
    internal enum LLRPParamBitsLength
    {
        /// <summary>
        /// The header is 6 reserved bits and a 10-bit type, which fill 16 bits, followed by a
        /// 16-bit byte length, so the header is 4 bytes.
        /// </summary>
        RESERVED = 6,
        PARAM_TYPE = 10,
        PARAM_BYTES_LEN = 16
    }

    /// <summary>
    /// enum to represnet the length of Message Bits.
    /// </summary>
    internal enum MessageParamBits
    {
        /// <summary>
        /// The first two bytes hold 3 reserved bits, a 3-bit version and a 10-bit type; a 16-bit
        /// length and a 32-bit ID follow.
        /// </summary>
        Reserved = 3,
        Version = 3,
        MsgType = 10,
        /// <summary>
        /// This enum stores field widths in bits, not values, and two members share the width 3.
        /// </summary>
        MsgLength = 16,
        MsgID = 32
    }

    /// <summary>
    /// enum to contain all the LLRP Parameter Subtypes.
    /// </summary>
    internal enum LLRPParamSubType
    {
        /// <summary>
        /// Subtypes of CustomParameter, which match the sensor and mask messages in
        /// LLRPMessageSubType.
        /// </summary>
        ProximityEventParam = 0,
        MotionEventParam = 1,
        TagMask = 2
    }

    /// <summary>
    /// enum to contain the type of Report.
    /// </summary>
    internal enum ReportType
    {
        ALL = 0,
        ROReport = 1,
        AccessReport = 2
    }

    /// <summary>
    /// enum to contain the priority of the ROSpec
    /// </summary>
    internal enum Priority
    {
        /// <summary>
        /// A to H stand for priorities 0 to 7.
        /// </summary>
        A = 0,
        B = 1,
        C = 2,
        D = 3,
        E = 4,
        F = 5,
        G = 6,
        H = 7
    }

     /// <summary>
    /// enum to contain the state of ROSpec
    /// </summary>
    internal enum ROSpecState
    {
        /// <summary>
        /// A spec moves from Disabled through Inactive to Active, using ENABLE_ROSPEC and
        /// START_ROSPEC.
        /// </summary>
        Disabled = 0,
        Inactive = 1,
        Active = 2
    }

    /// <summary>
    /// enum to contain the trigger type for ROSpec
    /// </summary>
    internal enum ROSpecStartTriggerType
    {
        Null = 0,
        Immediate = 1,
        Periodic = 2,
        GPI = 3
    }

    /// <summary>
    /// enum to contain the stop trigger type for ROSpec
    /// </summary>
    internal enum ROSpecStopTriggerType
    {
        Null = 0,
        Duration = 1,
        /// <summary>
        /// There is no Periodic stop type; a spec can only stop after a set time or on a GPI
        /// signal.
        /// </summary>
        GPI = 2,        
    }

    /// <summary>
    /// enum to contain the trigger type for RF Survey
    /// </summary>
    internal enum RfStopTriggerType 
    {
        Null = 0,
        Duration = 1,
        NoOfIterations = 2
    }
    
    /// <summary>
    /// enum to contain the observation trigger type for a given ROSpec
    /// </summary>
    internal enum TagObsTriggerType
    {
        /// <summary>
        /// Each observation trigger ends on either its own rule or a timeout, whichever happens
        /// first.
        /// </summary>
        AfterNtagsorTimeout = 0,
        NonewtagsafterTsecsorTimeout = 1,
        AfterNAttemptsortimeout = 2
    }

    /// <summary>
    /// enum to contain the trigger type for the ROReport Spec
    /// </summary>
    internal enum ROReportTrigger
    {
        None = 0,
        EndofAISpecorEoRFSurveySpec = 1,
        EndofROSpec = 2
    }

    /// <summary>
    /// enum to contain the operation specific ID
    /// </summary>
    internal enum OpSpecID : uint
    {
        /// <summary>
        /// The IDs that tell a write result from a read result when op-spec results come back.
        /// </summary>
        WriteParameterID = 0x1,
        ReadParameterID = 0x2
    }
    
    /// <summary>
    /// enum to contain the status of the operation
    /// </summary>
    internal enum RespStatus : uint
    {
        /// <summary>
        /// Any value other than zero means a ROSpec error.
        /// </summary>
        SUCCESS = 0x0,
        ROSPEC_ERROR = 0x1
    }

    /// <summary>
    /// enum to contain the member of the memory bank.
    /// </summary>
    public enum MemoryBank
    {
        /// <summary>
        /// The Gen2 memory banks; the value is sent as the bank number.
        /// </summary>
        RESERVED = 0,
        EPC = 1,
        TID = 2,
        USER = 3
    }

    /// <summary>
    /// enum to contain the logging levels
    /// </summary>
    [Flags]
    public enum Level
    {
        /// <summary>
        /// Each level is one bit starting at 0x08, so levels combine with OR, and All is 0xF8.
        /// </summary>
        Off = 0x0,
        Fatal = 0x08,
        Error = 0x10,
        Warning = 0x20,
        Info = 0x40,
        Verbose = 0x80,
        All = Fatal | Error | Warning | Info | Verbose
    }

    /// <summary>
    /// Tagevent types associated with TagList Event
    /// 
    /// </summary>
    internal enum TagEventType
    {
        /// <summary>
        /// Unknown is 0, so a TagEventType that was never set reads as Unknown.
        /// </summary>
        Unknown,
        NewTag,
        TagNotVisible,
        VisibilityChanged,
        ThresholdEvent

    }

    /// <summary>
    /// One bit for each pin, PIN_0 to PIN_5, so a byte with bit n set means pin n is on; for
    /// example 0x05 means pins 0 and 2.
    /// </summary>
    internal enum InputOutputStatusFlags : byte
    {
        PIN_0 = 0x01,
        PIN_1 = 0x02,
        PIN_2 = 0x04,
        PIN_3 = 0x08,
        PIN_4 = 0x10,
        PIN_5 = 0x20
    }
}
