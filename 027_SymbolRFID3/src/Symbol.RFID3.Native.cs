namespace Symbol.RFID3 {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///Access Operation: Filter criteria for selecting tags in the field.
    ///</summary>
    internal struct ACCESS_FILTER
    {
        /// <summary>
        /// No StructLayout attribute is given, so C# lays the struct out sequentially. Field order
        /// here is the native field order and must not change.
        /// </summary>
        public STRUCT_INFO structInfo;
        /// <summary>
        /// These pointers carry addresses of unmanaged memory, which has to stay valid until the
        /// native call that reads this filter returns.
        /// </summary>
        public System.IntPtr lpTagPatternA;
        public System.IntPtr lpTagPatternB;
        public FILTER_MATCH_PATTERN matchPattern;
        public System.IntPtr lpRSSIRangeFilter;
        /// <summary>
        /// ByValArray embeds 15 pointer-sized slots inline: 60 bytes on 32-bit, 120 on 64-bit. When
        /// passed to native code the array must hold exactly 15 elements, or marshaling throws.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    /// Values are the int codes the driver expects; renumbering a member changes which operation
    /// runs. NONE sits at 255, apart from the contiguous 0 to 22 range.
    /// </summary>
    public enum ACCESS_OPERATION_CODE : int {
        ACCESS_OPERATION_READ = 0,
        ACCESS_OPERATION_WRITE = 1,
        ACCESS_OPERATION_LOCK = 2,
        ACCESS_OPERATION_KILL = 3,
        ACCESS_OPERATION_BLOCK_WRITE = 4,
        ACCESS_OPERATION_BLOCK_ERASE = 5,
        ACCESS_OPERATION_RECOMMISSION = 6,
        ACCESS_OPERATION_BLOCK_PERMALOCK = 7,
        ACCESS_OPERATION_NXP_SET_EAS = 8,
        ACCESS_OPERATION_NXP_READ_PROTECT = 9,
        ACCESS_OPERATION_NXP_RESET_READ_PROTECT = 10,
        ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK = 11,
        ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK = 12,
        ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK = 13,
        ACCESS_OPERATION_FUJITSU_BURST_WRITE = 14,
        ACCESS_OPERATION_FUJITSU_BURST_ERASE = 15,
        ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD = 16,
        ACCESS_OPERATION_FUJITSU_AREA_READLOCK = 17,
        ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK = 18,
        ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD = 19,
        ACCESS_OPERATION_IMPINJ_QT_WRITE = 20,
        ACCESS_OPERATION_IMPINJ_QT_READ = 21,
        ACCESS_OPERATION_NXP_CHANGE_CONFIG = 22,
        ACCESS_OPERATION_NONE = 255,
    }
    
    /// <summary>
    ///Access Operation: Access operation result. Only used by Access Operation access reports. Base class for the result of each operation is ACCESS_OPERATION_RESULT.
    ///</summary>
    internal struct ACCESS_OPERATION_RESULT
    {
        /// <summary>
        /// UnmanagedType.Struct embeds the value inline, so its size sets the offset of reserved.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public ACCESS_OPERATION_RESULT_VALUE value;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    public enum ACCESS_OPERATION_STATUS : int {
        ACCESS_SUCCESS = 0,
        ACCESS_TAG_NON_SPECIFIC_ERROR = 1,
        ACCESS_READER_NON_SPECIFIC_ERROR = 2,
        ACCESS_NO_RESPONSE_FROM_TAG = 3,
        /// <summary>
        /// Two names share the value 4. They compare equal, and ToString of 4 may return either
        /// name, so compare values, not names.
        /// </summary>
        ACCESS_INSUFFIFICENT_POWER = 4,
        ACCESS_INSUFFICIENT_POWER = 4,
        ACCESS_TAG_MEMORY_LOCKED_ERROR = 5,
        ACCESS_TAG_MEMORY_OVERRUN_ERROR = 6,
        ACCESS_ZERO_KILL_PASSWORD_ERROR = 7,
    }
    
    /// <summary>
    ///Antenna Event: Antenna Event data in the Event Notification.
    ///</summary>
    internal struct ANTENNA_EVENT_DATA
    {
        /// <summary>
        /// Sequential layout pads two bytes after the ushort so the int enum is aligned. antennaID
        /// sits at offset 0, antennaEvent at 4, and reserved from 8.
        /// </summary>
        public ushort antennaID;
        public ANTENNA_EVENT_TYPE antennaEvent;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    /// DISCONNECTED is 0, so a zeroed struct reads as a disconnected antenna.
    /// </summary>
    public enum ANTENNA_EVENT_TYPE : int {
        ANTENNA_CONNECTED = 1,
        ANTENNA_DISCONNECTED = 0,
    }
    
    /// <summary>
    ///Antenna Configuration: Contains information about the antennas on CONNECTION_INFO structure
    ///</summary>
    internal struct ANTENNA_INFO
    {
        ///System.IntPtr
        public System.IntPtr pAntennaList;

        ///uint
        public uint length;

        ///System.IntPtr
        public System.IntPtr pAntennaOpList;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public System.IntPtr[] reserved;
    }
    
    public enum ANTENNA_MODE : int {
        ANTENNA_MODE_BISTATIC = 0,
        ANTENNA_MODE_MONOSTATIC = 1,
    }
    
    public enum BATTERY_STATE : int {
        BATTERY_CHARGING = 0,
        BATTERY_DISCHARGING = 1,
        BATTERY_LEVEL_CRITICAL = 2,
        /// <summary>
        /// Int-backed, so -1 is a storable value and lies outside the charge states.
        /// </summary>
        STATUS_UNKNOWN = -1,
    }
    
    /// <summary>
    ///Block Erase RFID_PerformAccessSequence: Parameters for block erase operations.
    ///</summary>
    internal struct BLOCK_ERASE_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public ushort offset;
        public ushort length;
        public uint accessPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Block Permalock RFID_PerformAccessSequence: Parameters for Block Permalock operations.
    ///</summary>
    internal struct BLOCK_PERMALOCK_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public byte readLock;
        public ushort byteOffset;
        public ushort byteCount;
        public uint accessPassword;
        /// <summary>
        /// maskLength gives the size of the data at pMask, so the two must be set together.
        /// </summary>
        public System.IntPtr pMask;
        public ushort maskLength;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    /// UNSPECIFIED is 0, the value a default-initialized field holds.
    /// </summary>
    public enum COMMUNICATION_STANDARD : int {
        UNSPECIFIED = 0,
        US_FCC_PART_15 = 1,
        ETSI_302_208 = 2,
        ETSI_300_220 = 3,
        AUSTRALIA_LIPD_1W = 4,
        AUSTRALIA_LIPD_4W = 5,
        JAPAN_ARIB_STD_T89 = 6,
        HONGKONG_OFTA_1049 = 7,
        TAIWAN_DGT_LP0002 = 8,
        KOREA_MIC_ARTICLE_5_2 = 9,
    }

    /// <summary>
    ///Connection Management: Contains information about a connection.
    ///</summary>
    internal struct CONNECTION_INFO
    {
        ///RFID_VERSION
        public RFID_VERSION version;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Status Event: Disconnection Event data in the Event Notification.
    ///</summary>
    internal struct DISCONNECTION_EVENT_DATA
    {
        public DISCONNECTION_EVENT_TYPE eventInfo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    public enum DISCONNECTION_EVENT_TYPE : int {
        READER_INITIATED_DISCONNECTION = 0,
        READER_EXCEPTION = 1,
        CONNECTION_LOST = 2,
    }
    
    public enum DIVIDE_RATIO : int {
        DR_8 = 0,
        DR_64_3 = 1,
    }

    /// <summary>
    ///Duty cycle table.
    ///</summary>
    internal struct DUTY_CYCLE_TABLE
    {
        /// <summary>
        /// numValues counts the entries at pDutyCycleValueList; the count and the pointer must
        /// describe the same list.
        /// </summary>
        public ushort numValues;
        public System.IntPtr pDutyCycleValueList;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Error Management: Error information while performing any operation with RFID API.
    ///</summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal struct ERROR_INFO
    {
        ///SYSTEMTIME
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public SYSTEMTIME errorTimeStamp;

        ///RFIDResults
        public RFIDResults rfidStatusCode;

        ///char[260]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
        public string statusDesc;

        ///char[260]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
        public string vendorMessage;
    }
    
    /// <summary>
    /// Members are the numeric event codes exchanged with the driver; their values are part of the
    /// native contract.
    /// </summary>
    internal enum EVENT_TYPE : int {
        GPI_EVENT = 0,
        TAG_READ_EVENT = 1,
        BUFFER_FULL_WARNING_EVENT = 2,
        BUFFER_FULL_EVENT = 3,
        ANTENNA_EVENT = 4,
        INVENTORY_START_EVENT = 5,
        INVENTORY_STOP_EVENT = 6,
        ACCESS_START_EVENT = 7,
        ACCESS_STOP_EVENT = 8,
        DISCONNECTION_EVENT = 9,
        NXP_EAS_ALARM_EVENT = 10,
        READER_EXCEPTION_EVENT = 11,
        HANDHELD_TRIGGER_EVENT = 12,
        STATUS_EVENT = 13,
        SLED_CONNECTED_EVENT = 14,
        SLED_DISCONNECTED_EVENT = 15,
    }
    
    internal enum EventAction : int {
        /// <summary>
        /// Starts at 1, so the default value 0 matches no member.
        /// </summary>
        EVENT_PULSE = 1,
        EVENT_RESET = 2,
        EVENT_SET = 3,
    }
    
    /// <summary>
    ///Inventory Operation: Configuration for the tag inventory operation.
    ///</summary>
    public enum FILTER_ACTION : int {
        FILTER_ACTION_DEFAULT = 0,
        FILTER_ACTION_STATE_AWARE = 1,
        FILTER_ACTION_STATE_UNAWARE = 2,
    }
    
    /// <summary>
    ///AccessOperation : Defines how to combine Select Mask A and Select Mask B within a filter.
    ///</summary>
    internal enum FILTER_MATCH_PATTERN : int {
        /// <summary>
        /// Not in truth-table order: NOTA_AND_B is 1 and A_AND_NOTB is 3, so values cannot be
        /// inferred from the names.
        /// </summary>
        A_AND_B = 0,
        NOTA_AND_B = 1,
        NOTA_AND_NOTB = 2,
        A_AND_NOTB = 3,
    }
    
    /// <summary>
    ///Inventory Operation: Filter Criteria for the Select command.
    ///</summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct FITER_ACTION_PARAMS
    {
        /// <summary>
        /// Explicit layout with both fields at offset 0 makes this a union. Writing one member
        /// overwrites the other, and the struct is as large as the larger member.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public STATE_AWARE_ACTION_PARAMS stateAwareParams;
        
        [System.Runtime.InteropServices.FieldOffset(0)]
        public STATE_UNAWARE_ACTION stateUnawareAction;
    }
    
    /// <summary>
    ///Fixed Frequency Table: Defines fixed frequency tables.
    ///</summary>
    internal struct FIXED_FREQ_INFO
    {
        public ushort numFreq;
        public System.IntPtr pFreqList;
    }
    
    public enum FORWARD_LINK_MODULATION : int {
        FORWARD_LINK_MODULATION_PR_ASK = 0,
        FORWARD_LINK_MODULATION_SSB_ASK = 1,
        FORWARD_LINK_MODULATION_DSB_ASK = 2,
    }

    /// <summary>
    ///Hop Frequency Hopping: Contains information about all frequency hop tables in the specified region.
    ///</summary>
    internal struct FREQ_HOP_INFO
    {
        /// <summary>
        /// numTables counts what pFreqTables points to; the count and the pointer must be set
        /// together.
        /// </summary>
        public ushort numTables;
        public System.IntPtr pFreqTables;
    }
    
    /// <summary>
    ///Hop Frequency Hopping: Defines a frequency hop table.
    ///</summary>
    internal struct FREQ_HOP_TABLE
    {
        public ushort hopTableID;
        public ushort numFreq;
        public System.IntPtr pFreqList;
    }
    
    /// <summary>
    ///Fujitsu Area Readlock RFID_PerformAccessSequence: Parameters for Area Readlock operation.
    ///</summary>
    internal struct FUJITSU_AREA_READLOCK_PARAMS
    {
        /// byte
        public byte areaGroupOffset;

        /// u16
        public ushort payloadAction;

        /// u16
        public ushort payloadMask;

        /// uint
        public uint areaGroupPassword;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Area Writelock RFID_PerformAccessSequence: Parameters for Area Writelock operation.
    ///</summary>
    internal struct FUJITSU_AREA_WRITELOCK_PARAMS
    {
        /// byte
        public byte areaGroupOffset;

        /// u16
        public ushort payloadAction;

        /// u16
        public ushort payloadMask;

        /// uint
        public uint areaGroupPassword;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Area Writelock without password RFID_PerformAccessSequence: Parameters for Area Writelock without password operation.
    ///</summary>
    internal struct FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS
    {
        /// byte
        public byte areaGroupOffset;

        /// u16
        public ushort payloadAction;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Burst Erase RFID_PerformAccessSequence: Parameters for Fujitsu Burst Erase operations.
    ///</summary>
    internal struct FUJITSU_BURSTERASE_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public ushort byteOffset;
        public ushort burstEraseLength;
        public uint accessPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Burst Erase RFID_PerformAccessSequence: Results for Fujitsu Burst Erase operations.
    ///</summary>
    internal struct FUJITSU_BURST_ERASE_RESULT
    {
        /// <summary>
        /// Fields are spelled out one by one rather than as an array, so every field is blittable.
        /// Size is 4 data bytes plus 15 pointers: 4 + 15×4 = 64 bytes on 32-bit, and 8 + 15×8 = 128
        /// bytes on 64-bit once the first pointer is padded to offset 8.
        /// </summary>
        public byte numberOfBytesNotErased;
        public byte rsvd1;
        public ushort rsvd2;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }
    
    /// <summary>
    ///Fujitsu Burst Write RFID_PerformAccessSequence: Parameters for Fujitsu Burst Write operations.
    ///</summary>
    internal struct FUJITSU_BURST_WRITE_PARAMS
    {
        /// <summary>
        /// memoryBank sits at 0 and byteOffset at 4. Two bytes of padding then put pBurstWriteData
        /// at offset 8 on both 32-bit and 64-bit builds.
        /// </summary>
        public MEMORY_BANK memoryBank;
        public ushort byteOffset;
        // u8*
        public System.IntPtr pBurstWriteData;
        /// <summary>
        /// This length describes the data at pBurstWriteData. That memory must stay allocated until
        /// the native call returns.
        /// </summary>
        public ushort burstWriteDataLength;
        public uint accessPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Burst Write RFID_PerformAccessSequence: Results for Fujitsu Burst Write operations.
    ///</summary>
    internal struct FUJITSU_BURST_WRITE_RESULT
    {
        /// <summary>
        /// Same layout as FUJITSU_BURST_ERASE_RESULT: 64 bytes on 32-bit, 128 on 64-bit.
        /// </summary>
        public byte numberOfBytesNotWritten;
        public byte rsvd1;
        public ushort rsvd2;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }
    
    /// <summary>
    ///Fujitsu Change Blocklock RFID_PerformAccessSequence: Parameters for Change Blocklock operation.
    ///</summary>
    internal struct FUJITSU_CHANGE_BLOCKLOCK_PARAMS
    {
        /// BYTE->BYTE->BYTE
        public byte blockGroupOffset;

        /// u16
        public ushort payloadAction;

        /// u16
        public ushort payloadMask;

        /// uint
        public uint blockGroupPassword;

        /// uint[2]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public uint[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Change BlockOrAreaGroup password RFID_PerformAccessSequence: Parameters for Change BlockOrAreaGroup password operation.
    ///</summary>
    internal struct FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS
    {
        /// byte
        public byte blockOrAreaGroupOffset;

        /// uint
        public uint newPassword;

        /// uint
        public uint currentPassword;

        /// System.IntPtr[2]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Change WordLock RFID_PerformAccessSequence: Parameters for ChangeWordLock operation.
    ///</summary>
    internal struct FUJITSU_CHANGE_WORDLOCK_PARAMS
    {
        public MEMORY_BANK memoryBankName;
        public ushort byteOffset;
        /// <summary>
        /// Here payloadAction and payloadMask are single bytes, unlike the ushort fields of the
        /// area and block lock parameter structs. Assigning a wider value needs an explicit cast
        /// and keeps only the low 8 bits.
        /// </summary>
        public byte payloadAction;
        public byte payloadMask;
        public uint blockGroupPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Read Blocklock RFID_PerformAccessSequence: Parameters for Read Blocklock operation.
    ///</summary>
    internal struct FUJITSU_READ_BLOCKLOCK_PARAMS
    {
        /// <summary>
        /// Padding after the one-byte offset aligns the uint array to offset 4. These reserved
        /// slots are uint, so they take 8 bytes on every platform, unlike the pointer-sized
        /// reserved slots elsewhere.
        /// </summary>
        public byte blockGroupOffset;

        /// uint[2]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public uint[] reserved;
    }
    
    /// <summary>
    ///Fujitsu Read Blocklock RFID_PerformAccessSequence: Results for Read Blocklock operation.
    ///</summary>
    internal struct FUJITSU_READ_BLOCKLOCK_RESULT
    {
        /// <summary>
        /// Two ushorts fill the same 4 leading bytes as the byte, byte, ushort heading the other
        /// result structs, so the size is again 64 or 128 bytes.
        /// </summary>
        public ushort blockLockStatus;
        public ushort rsvd1;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }

    /// <summary>
    ///GPI Event: GPI Event data in the Event Notification.
    ///</summary>
    internal struct GPI_EVENT_DATA
    {
        /// <summary>
        /// port sits at 0 and eventInfo at 2, with padding before the pointer-sized slots.
        /// eventInfo is a raw byte; widening it to an int-sized enum would shift every later field.
        /// </summary>
        public ushort port;
        public byte eventInfo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    public enum GPI_PORT_STATE : int {
        GPI_PORT_STATE_LOW = 0,
        GPI_PORT_STATE_HIGH = 1,
        GPI_PORT_STATE_UNKNOWN = 2,
    }
    
    /// <summary>
    ///GPI Event: Defines a trigger condition on a GPI port to start or stop inventory or access operations.
    ///</summary>
    internal struct GPI_TRIGGER
    {
        /// ushort
        public ushort portNumber;

        /// byte
        ///GPI_EVENT_STATE->System.Byte
        public byte eventInfo;

        /// uint
        public uint timeoutMilliseconds;
    }
    
    /// <summary>
    ///Inventory Operation: Configuration for the tag inventory operation.
    ///</summary>
    internal struct HANDHELD_TRIGGER
    {
        /// <summary>
        /// handheldEvent sits at offset 0 and timeoutMilliseconds at 4, for an 8-byte struct.
        /// </summary>
        public HANDHELD_TRIGGER_EVENT_TYPE handheldEvent;

        /// uint
        public uint timeoutMilliseconds;
    }
    
    /// <summary>
    ///Handheld Trigger Event: Handheld Trigger Event data in the Event Notification.
    ///</summary>
    internal struct HANDHELD_TRIGGER_EVENT_DATA
    {
        public HANDHELD_TRIGGER_EVENT_TYPE eventInfo;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    public enum HANDHELD_TRIGGER_EVENT_TYPE : int {
        HANDHELD_TRIGGER_RELEASED = 0,
        HANDHELD_TRIGGER_PRESSED = 1,
    }
    
    public enum HEALTH_STATUS : int {
        DOWN = 0,
        UP = 1,
    }

    /// <summary>
    ///Impinj QT: Data for the QT Settings operation.
    ///</summary>
    internal struct IMPINJ_QT_DATA
    {
        /// <summary>
        /// 4 data bytes then four pointer slots: 20 bytes on 32-bit, 40 on 64-bit with the first
        /// pointer padded to 8. It is embedded by value in IMPINJ_QT_WRITE_PARAMS, so its size
        /// moves that struct's later fields too.
        /// </summary>
        public ushort qtControlData;
        public ushort reserved1;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
    }
    
    /// <summary>
    ///Impinj QT: variables specific to Impinj QT Read operation.
    ///</summary>
    internal struct IMPINJ_QT_READ_PARAMS
    {
        ///System.UInt32 -> System.UInt32
        internal uint accessPassword;

        ///System.IntPtr[4]->System.IntPtr[4]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    /// <summary>
    ///Impinj QT: variables specific to Impinj QT Write operation.
    ///</summary>
    internal struct IMPINJ_QT_WRITE_PARAMS
    {
        ///System.UInt32 -> System.UInt32
        public uint accessPassword;

        ///System.Byte -> System.Byte
        public byte qtPersist;

        ///IMPINJ_QT_DATA -> IMPINJ_QT_DATA
        public IMPINJ_QT_DATA qtData;

        ///System.IntPtr[4]->System.IntPtr[4]
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }
    
    public enum INVENTORY_STATE : int {
        INVENTORY_STATE_A = 0,
        INVENTORY_STATE_B = 1,
    }

    /// <summary>
    ///Kill Password RFID_PerformAccessSequence: Parameters for kill operations.
    ///</summary>
    internal struct KILL_ACCESS_PARAMS
    {
        /// <summary>
        /// The 32-bit password is passed to the driver as given.
        /// </summary>
        public uint kilPassword;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public System.IntPtr[] reserved;
    }

    public enum LED_COLOR : int {
        LED_OFF = 0,
        LED_RED = 1,
        LED_GREEN = 2,
        LED_YELLOW = 3,
    }
}
