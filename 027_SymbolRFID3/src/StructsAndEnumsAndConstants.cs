/*
 * Declares integer-valued enums and struct layouts that cross a native interop boundary by value
 * or by pointer. Field order, field widths and constant values therefore have to match the native
 * declarations exactly. The public enums are the options callers pass in, and the internal structs
 * exist only for marshalling. Structs nest one another inline, so TRIGGER_INFO holds START_TRIGGER
 * and STOP_TRIGGER, and TAG_DATA holds STRUCT_INFO and SEEN_TIME. Many IntPtr fields sit next to
 * count or length fields that describe the unmanaged memory they address.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
    /// <summary>
    /// Each name is pinned to a fixed integer. Values 13 and 14 have no name, so casting either to
    /// this enum is still legal but prints as a bare number.
    /// </summary>
    public enum RFID_EVENT_TYPE : int
    {
        GPI_EVENT = 0,
        TAG_READ_EVENT = 1,
        BUFFER_FULL_WARNING_EVENT = 2,
        ANTENNA_EVENT = 3,
        INVENTORY_START_EVENT = 4,
        INVENTORY_STOP_EVENT = 5,
        ACCESS_START_EVENT = 6,
        ACCESS_STOP_EVENT = 7,
        DISCONNECTION_EVENT = 8,
        BUFFER_FULL_EVENT = 9,
        NXP_EAS_ALARM_EVENT = 10,
        READER_EXCEPTION_EVENT = 11,
        HANDHELD_TRIGGER_EVENT = 12,
        SLED_CONNECTED_EVENT = 15,
        SLED_DISCONNECTED_EVENT = 16
    };
    
    public enum SECURE_MODE : int
    {
        HTTP = 0,
        HTTPS = 1
    };

    /// <summary>
    /// Each member is one bit, so fields combine with |. ALL_TAG_FIELDS is 511, which is 2^9 − 1,
    /// the OR of all nine bits from 1 to 256. For example, ANTENNA_ID | PEAK_RSSI gives 1 + 8 = 9.
    /// </summary>
    [Flags]
    public enum TAG_FIELD : int
    {
        ANTENNA_ID = 1,
        FIRST_SEEN_TIME_STAMP = 2,
        LAST_SEEN_TIME_STAMP = 4,
        PEAK_RSSI = 8,
        TAG_SEEN_COUNT = 16,
        PC = 32,
        XPC = 64,
        CRC = 128,
        CHANNEL_INDEX = 256,
        ALL_TAG_FIELDS = 511
    };

    public enum TARGET : int
    {
        TARGET_SL = 0,
        TARGET_INVENTORIED_STATE_S0 = 1,
        TARGET_INVENTORIED_STATE_S1 = 2,
        TARGET_INVENTORIED_STATE_S2 = 3,
        TARGET_INVENTORIED_STATE_S3 = 4
    };
    
    public enum SPECTRAL_MASK_INDICATOR : int
    {
        SMI_UNKNOWN = 0,
        SMI_SI = 1,
        SMI_MI = 2,
        SMI_DI = 3
    };
    
    public enum USB_OPERATION_MODE : int
    {
        ACTIVE_SYNC = 0,
        NETWORK = 1
    };
    
    /// <summary>
    /// Zero is CONNECTION_IDLE, so a field of this type that is never assigned reads as idle.
    /// </summary>
    internal enum RfidConnectionState : int
    {
        CONNECTION_IDLE = 0,
        CONNECTED = 1,
        READER_EXCEPTION = 2,
        CONNECTION_LOST = 3,
        READER_INITIATED_DISCONNECTION = 4
    };
    
    public enum SESSION : int
    {
        SESSION_S0 = 0,
        SESSION_S1 = 1,
        SESSION_S2 = 2,
        SESSION_S3 = 3
    };
    
    /// <summary>
    /// Each value from 0 to 7 has two names, one written in inventoried-state terms and one in
    /// SL-flag terms, and both spellings compare equal. Because the names alias, ToString on a
    /// value may return either name, so it should not be relied on for display or round-tripping.
    /// </summary>
    public enum STATE_AWARE_ACTION : int
    {
        STATE_AWARE_ACTION_INV_A_NOT_INV_B = 0,
        STATE_AWARE_ACTION_ASRT_SL_NOT_DSRT_SL = 0,
        STATE_AWARE_ACTION_INV_A = 1,
        STATE_AWARE_ACTION_ASRT_SL = 1,
        STATE_AWARE_ACTION_NOT_INV_B = 2,
        STATE_AWARE_ACTION_NOT_DSRT_SL = 2,
        STATE_AWARE_ACTION_INV_A2BB2A_NOT_INV_A = 3,
        STATE_AWARE_ACTION_NEG_SL_NOT_ASRT_SL = 3,
        STATE_AWARE_ACTION_INV_B_NOT_INV_A = 4,
        STATE_AWARE_ACTION_DSRT_SL_NOT_ASRT_SL = 4,
        STATE_AWARE_ACTION_INV_B = 5,
        STATE_AWARE_ACTION_DSRT_SL = 5,
        STATE_AWARE_ACTION_NOT_INV_A = 6,
        STATE_AWARE_ACTION_NOT_ASRT_SL = 6,
        STATE_AWARE_ACTION_NOT_INV_A2BB2A = 7,
        STATE_AWARE_ACTION_NOT_NEG_SL = 7
    };
    
    public enum SL_FLAG : int
    {
        SL_FLAG_ASSERTED = 0,
        SL_FLAG_DEASSERTED = 1
    };

    public enum STATE_UNAWARE_ACTION : int
    {
        STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT = 0,
        STATE_UNAWARE_ACTION_SELECT = 1,
        STATE_UNAWARE_ACTION_NOT_UNSELECT = 2,
        STATE_UNAWARE_ACTION_UNSELECT = 3,
        STATE_UNAWARE_ACTION_UNSELECT_NOT_SELECT = 4,
        STATE_UNAWARE_ACTION_NOT_SELECT = 5
    };

    /// <summary>
    /// default(TAG_EVENT) is UNKNOWN_STATE, not NONE, since NONE is 4. A zero-filled TAG_DATA
    /// therefore reports UNKNOWN_STATE.
    /// </summary>
    public enum TAG_EVENT : int
    {
        UNKNOWN_STATE = 0,
        NEW_TAG_VISIBLE = 1,
        TAG_NOT_VISIBLE = 2,
        TAG_BACK_TO_VISIBILITY = 3,
        NONE = 4
    };
    
    public enum SERVICE_ID : int
    {
        RM = 0,
        LLRP_SERVER = 1
    };
    
    public enum WRITE_FIELD_CODE : int
    {
        WRITE_FIELD_TAGID = 0,
        WRITE_FIELD_KILLPASSWORD = 1,
        WRITE_FIELD_ACCESSPASSWORD = 2
    };

    public enum TRUNCATE_ACTION : int
    {
        TRUNCATE_ACTION_UNSPECIFIED = 0,
        TRUNCATE_ACTION_DO_NOT_TRUNCATE = 1,
        TRUNCATE_ACTION_TRUNCATE = 2
    };

    public enum START_TRIGGER_TYPE : int
    {
        START_TRIGGER_TYPE_IMMEDIATE = 0,
        START_TRIGGER_TYPE_PERIODIC = 1,
        START_TRIGGER_TYPE_GPI = 2,
        START_TRIGGER_TYPE_HANDHELD = 3
    };
    
    public enum STOP_TRIGGER_TYPE : int
    {
        STOP_TRIGGER_TYPE_IMMEDIATE = 0,
        STOP_TRIGGER_TYPE_DURATION = 1,
        STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT = 2,
        STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT = 3,
        STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT = 4,
        STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT = 5
    };
    
    public enum TAG_EVENT_REPORT_TRIGGER : int
    {
        NEVER = 0,
        IMMEDIATE = 1,
        MODERATED = 2
    };

    /// <summary>
    /// TRACE_LEVEL_ALL is 31, the OR of the five bits 1 through 16. TRACE_LEVEL_OFF is 0, so
    /// HasFlag(TRACE_LEVEL_OFF) is true for every value; test for off with equality instead.
    /// </summary>
    [Flags]
    public enum TRACE_LEVEL : int
    {
        TRACE_LEVEL_OFF = 0,
        TRACE_LEVEL_FATAL = 1,
        TRACE_LEVEL_ERROR = 2,
        TRACE_LEVEL_WARNING = 4,
        TRACE_LEVEL_INFO = 8,
        TRACE_LEVEL_VERBOSE = 16,
        TRACE_LEVEL_ALL = 31
    };
    
    internal enum RFID_VERSION : int
    {
        RFID_API3_5_0 = 0,
        RFID_API3_5_1 = 1
    };

    /// <summary>
    /// A C# struct with no StructLayout attribute still gets sequential layout by default, so
    /// fields follow declaration order. Reordering or retyping one field moves every later offset.
    /// </summary>
    internal struct RF_MODE_TABLE_ENTRY
    {
        public uint                     modeIdentifer;
        public DIVIDE_RATIO             divideRatio;
        public uint                     bdrValue;
        public MODULATION               modulation;
        public FORWARD_LINK_MODULATION  forwardLinkModulationType;
        public uint                     pieValue;
        public uint                     minTariValue;
        public uint                     maxTariValue;            
        public uint                     stepTariValue;
        public SPECTRAL_MASK_INDICATOR  spectralMaskIndicator;
        public byte                     epcHAGTCConformance;      
        /// <summary>
        /// ByValArray embeds exactly four pointer-sized slots inline, so the struct is larger in a
        /// 64-bit process than in a 32-bit one. The managed array must have exactly four elements
        /// when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]                 reserved;
    };

    internal struct UHF_RF_MODE_TABLE
    {
        public ushort   protocolID;
        public ushort   numEntries;
        /// <summary>
        /// The marshaler copies only the address in pTablesEntries, never the data behind it, so
        /// entries have to be read from that address separately. numEntries is a ushort, so the
        /// count is at most 65535.
        /// </summary>
        public IntPtr   pTablesEntries;
    };
    
    internal struct RF_MODES
    {
        public ushort  numTables;      
        public IntPtr  pUHFTables;
    };    

    internal struct RSSI_RANGE_FILTER
    {
        /// <summary>
        /// Both limits are signed bytes, so each ranges from -128 to 127; peakRSSI in TAG_DATA has
        /// the same range.
        /// </summary>
        public sbyte                peakRSSILowerLimit;   
        public sbyte                peakRSSIUpperLimit;
        public MATCH_RANGE          matchRange;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]             reserved;   
    };
    
    internal struct STATE_AWARE_ACTION_PARAMS
    {
        public TARGET                   target;
        public STATE_AWARE_ACTION       stateAwareAction; 
    };

    internal struct TAG_PATTERN
    {
        public MEMORY_BANK      memoryBank;            
        /// <summary>
        /// Offsets and bit counts are ushort, which caps each at 65535. Pattern and mask are
        /// separate unmanaged buffers, each with its own bit count.
        /// </summary>
        public ushort           bitOffset;             
        public IntPtr           pTagPattern;   
        public ushort           tagPatternBitCount;    
        public IntPtr           pTagMask;
        public ushort           tagMaskBitCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]         reserved;      
    };

    internal struct SINGULATION_CONTROL
    {
        public SESSION session;               
        public ushort tagPopulation;         
        public ushort tagTransitTimeMilliseconds; 
        /// <summary>
        /// UnmanagedType.Struct embeds STATE_AWARE_SINGULATION_ACTION inline rather than as a
        /// pointer, so its fields occupy bytes inside SINGULATION_CONTROL.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public STATE_AWARE_SINGULATION_ACTION stateAwareSingulationAction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    };

    internal struct STATE_AWARE_SINGULATION_ACTION
    {
        /// <summary>
        /// This is a single byte. Declaring it bool would marshal it as a four-byte Win32 BOOL by
        /// default and shift every later field.
        /// </summary>
        public byte perform;
        public INVENTORY_STATE inventoryState;       
        public SL_FLAG slFlag;   
    };
    
    internal struct START_TRIGGER
    {
        public START_TRIGGER_TYPE type;            
        [MarshalAs(UnmanagedType.Struct)]
        public START_TRIGGER_VALUE value;
    };
    
    internal struct STRUCT_INFO
    {
        public uint memoryAllocated;      
        public uint memoryUsed;                                 
    };
    
    /// <summary>
    /// Both fields start at offset 0, which makes this a union: the UTC_TIME and UP_TIME views
    /// share the same bytes, and the struct is as large as the bigger one. Nothing here records
    /// which view holds data, so reading the other view reinterprets the same bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct SEEN_TIME
    {
        [FieldOffset(0)]
        public UTC_TIME utcTime;

        [FieldOffset(0)]
        public UP_TIME upTime;
    };

    internal struct SERVER_INFO
    {
        /// <summary>
        /// version uses the internal RFID_VERSION enum, where only the values 0 and 1 have names.
        /// </summary>
        public uint                 timeout;                        
        public RFID_VERSION         version;                        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]             reserved;
    };

    internal struct TAG_DATA
    {
        [MarshalAs(UnmanagedType.Struct)]
        public STRUCT_INFO structInfo;   
        
        /// <summary>
        /// pTagID is an unmanaged address. Marshalling TAG_DATA copies the pointer, not the bytes,
        /// so tag ID bytes must be copied out (for example with Marshal.Copy) while the native
        /// buffer is still valid. The same holds for pMemoryBankData and the lp fields.
        /// </summary>
        public IntPtr pTagID;
        public uint tagIDLength;
        public uint tagIDAllocated; 
        public UInt16 PC;
        public UInt32 XPC;
        public UInt16 CRC;
        public UInt16 antennaID;
       
        [MarshalAs(UnmanagedType.Struct)]
        public SEEN_TIME seenTime;
        public SByte peakRSSI; 
        public UInt16 channelIndex; 
        public UInt16 tagSeenCount;               
        public ACCESS_OPERATION_CODE opCode;  
        public ACCESS_OPERATION_STATUS opStatus; 
        public MEMORY_BANK memoryBank;
        public IntPtr pMemoryBankData; 
        public uint memoryBankDataByteOffset;
        public uint memoryBankDataLength; 
        public uint memoryBankDataAllocated;
        public TAG_EVENT tagEvent;
        public SYSTEMTIME tagEventTimeStamp;
        public IntPtr lpLocation; 
        public IntPtr lpAccessOperationResult;                               
        public IntPtr lpPortalDirectionalityTagInfoList;
        /// <summary>
        /// reserved32 is two 32-bit slots and lpReserved is six pointer-sized slots, both inline.
        /// Each array must have exactly that length when this struct is marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public uint[] reserved32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public IntPtr[] lpReserved;
    };
    
    internal struct TAG_EVENT_REPORT_INFO
    {
        /// <summary>
        /// Each of the three events has a trigger plus its own millisecond timeout held as a
        /// ushort, so each timeout tops out at 65535 ms, about 65.5 seconds.
        /// </summary>
        public TAG_EVENT_REPORT_TRIGGER reportNewTagEvent;
        public ushort newTagEventModeratedTimeoutMilliseconds;
        public TAG_EVENT_REPORT_TRIGGER reportTagInvisibleEvent;
        public ushort tagInvisibleEventModeratedTimeoutMilliseconds; 
        public TAG_EVENT_REPORT_TRIGGER reportTagBackToVisibilityEvent; 
        public ushort tagBackToVisibilityModeratedTimeoutMilliseconds;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    };
    
    internal struct TAG_STORAGE_SETTINGS
    {
        public uint maxTagCount;
        public uint maxMemoryBankByteCount;
        public uint maxTagIDByteCount;           
        /// <summary>
        /// Any TAG_FIELD combination fits in 16 bits, since the largest, ALL_TAG_FIELDS, is 511.
        /// Converting between this field and the enum needs an explicit cast in both directions.
        /// </summary>
        public UInt16 tagFields;         
        /// <summary>
        /// These are one-byte fields. As bool they would default to a four-byte BOOL and shift
        /// later fields.
        /// </summary>
        public byte enableAccessReports; 
        public byte discardTagsOnInventoryStop;
        public uint reserved32;          
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public IntPtr[] lpReserved;  
    };

    internal struct TRANSMIT_POWER_LEVEL_TABLE
    {
        public ushort           numValues;            
        public IntPtr pPowerValueList;
    };

    internal struct TRIGGER_WITH_TIMEOUT
    {
        public ushort   n;                       
        /// <summary>
        /// A uint of milliseconds reaches 4294967295 ms, about 49.7 days.
        /// </summary>
        public uint     timeoutMilliseconds;  
    };
    
    internal struct STOP_TRIGGER
    {
        public STOP_TRIGGER_TYPE type;       
        [MarshalAs(UnmanagedType.Struct)]
        public STOP_TRIGGER_VALUE value;
    };

    internal struct TRIGGER_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        public START_TRIGGER            startTrigger;
        [MarshalAs(UnmanagedType.Struct)]
        public STOP_TRIGGER             stopTrigger;
        /// <summary>
        /// tagReportTrigger is a plain uint, not an enum. Whatever lpTagEventReportInfo points to
        /// must live in unmanaged memory for as long as native code uses it.
        /// </summary>
        public uint                     tagReportTrigger;
        public IntPtr                   lpTagEventReportInfo;
        /// <summary>
        /// This struct has three reserved slots, not four as in most structs here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public IntPtr[]                 reserved; 
    };

    internal struct WRITE_ACCESS_PARAMS
    {
        public MEMORY_BANK          memoryBank;                  
        /// <summary>
        /// offset and length are ushort, so each is at most 65535.
        /// </summary>
        public ushort              offset;               
        public IntPtr              pWriteData;    
        public ushort              length;                    
        public uint                 accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]            reserved; 
    };
    
    internal struct WRITE_SPECIFIC_FIELD_ACCESS_PARAMS
    {
        public IntPtr              pWriteData;    
        public ushort              length;                    
        public uint                 accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[]            reserved;
    };

    /// <summary>
    /// CharSet.Auto makes updateInfo an inline buffer of 260 characters whose byte width follows
    /// the platform character set. That is two bytes per character when Unicode is chosen and one
    /// for ANSI, so the struct size is not fixed. Longer text is truncated when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct UPDATE_STATUS
    {
        public uint percentage; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string updateInfo; 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;           
    };

    internal struct UP_TIME
    {
        /// <summary>
        /// Two 64-bit counters make UP_TIME 16 bytes. Inside SEEN_TIME it overlays UTC_TIME from
        /// offset 0.
        /// </summary>
        public UInt64 firstSeenTimeStamp; 
        public UInt64 lastSeenTimeStamp;
    };

    internal struct UTC_TIME
    {
        /// <summary>
        /// Writing these timestamps through SEEN_TIME overwrites the bytes that its UP_TIME view
        /// reads.
        /// </summary>
        public SYSTEMTIME firstSeenTimeStamp; 
        public SYSTEMTIME lastSeenTimeStamp;
    };
}
