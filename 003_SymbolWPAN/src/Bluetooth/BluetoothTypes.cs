/*
 * Declares the result codes, Bluetooth class-of-device constants and interop structures used
 * across this Bluetooth namespace. BluetoothResults gathers several unrelated code ranges into one
 * uint enum, so a single type can hold any of these return values. The class-of-device enums line
 * up with ClassofDeviceMasks: a raw class value is ANDed with a mask, and the result is compared
 * with a MajorClassofDevice, MinorClassOfDevice or SubMinorClassOfDevice member. The internal
 * structs list their fields in layout order, so their order and sizes fix the marshalled layout.
 */
namespace Symbol.WPAN.Bluetooth
{
    using System;
    using System.Runtime.InteropServices;

    #region BluetoothResults Enum
    /// <summary>
    /// Values from separate sources share one uint enum, and none of the ranges shown overlap, so
    /// each number maps to exactly one member.
    /// </summary>
    public enum BluetoothResults : uint
    {
        #region Common Codes
        /// <summary>
        /// Adding 9 puts the common codes at 10 through 13, just past the BTP range of 0 to 9, so
        /// SUCCESS (10) never equals BTP_ERROR_SUCCESS (1).
        /// </summary>
        SUCCESS = 1 +9,
        ERROR = 2 +9,
        ERROR_NO_COM_PORT = 3 +9,
        INVALID_PARAMETER = 4 +9,
        #endregion

        #region Return Codes from MSBtpApi.dll and btpapi.dll
        /// <summary>
        /// BTP_ERROR is 0 and the members after it count up implicitly, so BTP_ERROR_SUCCESS is 1
        /// and BTP_ERROR_NO_KEY_AVAILABLE is 9; inserting a member here shifts every later value.
        /// </summary>
        BTP_ERROR = 0,
        BTP_ERROR_SUCCESS,
        BTP_ERROR_INVALID_PARAMETER,
        BTP_ERROR_INVALID_HANDLE,
        BTP_ERROR_NO_MORE,
        BTP_ERROR_MSG_SEND,
        BTP_ERROR_MSG_RECEIVE,
        BTP_ERROR_NO_COM_PORT,
        BTP_ERROR_BTEXP_NOT_RUNNING,
        BTP_ERROR_NO_KEY_AVAILABLE,
        #endregion

        #region Return Codes from WinError.h for CE Comm API
        /// <summary>
        /// These members and those below have explicit values, so their listing order does not
        /// affect their numbers.
        /// </summary>
        COMPORTS_ERROR_INSUFFICIENT_BUFFER = 122,
        COMPORTS_ERROR_INVALID_PARAMETER = 87,
        COMPORTS_ERROR_MORE_DATA = 234,
        #endregion

        #region Return Codes from WinError.h for Enumeration
        COMPORTS_ERROR_NO_MORE_DEVICES = 1248,
        #endregion

        #region Return Codes from Winsock2.h
        /// <summary>
        /// Winsock codes keep their native numbers, 10004 to 10900, so a raw socket error can be
        /// cast straight to this enum.
        /// </summary>
        WSA_ERROR_INTR = 10004,
        WSA_ERROR_BADF = 10009,
        WSA_ERROR_ACCES = 10013,
        WSA_ERROR_FAULT = 10014,
        WSA_ERROR_INVAL = 10022,
        WSA_ERROR_MFILE = 10024,
        WSA_ERROR_WOULDBLOCK = 10035,
        WSA_ERROR_INPROGRESS = 10036,
        WSA_ERROR_ALREADY = 10037,
        WSA_ERROR_NOTSOCK = 10038,
        WSA_ERROR_DESTADDRREQ = 10039,
        WSA_ERROR_MSGSIZE = 10040,
        WSA_ERROR_PROTOTYPE = 10041,
        WSA_ERROR_NOPROTOOPT = 10042,
        WSA_ERROR_PROTONOSUPPORT = 10043,
        WSA_ERROR_SOCKTNOSUPPORT = 10044,
        WSA_ERROR_OPNOTSUPP = 10045,
        WSA_ERROR_PFNOSUPPORT = 10046,
        WSA_ERROR_AFNOSUPPORT = 10047,
        WSA_ERROR_ADDRINUSE = 10048,
        WSA_ERROR_ADDRNOTAVAIL = 10049,
        WSA_ERROR_NETDOWN = 10050,
        WSA_ERROR_NETUNREACH = 10051,
        WSA_ERROR_NETRESET = 10052,
        WSA_ERROR_CONNABORTED = 10053,
        WSA_ERROR_CONNRESET = 10054,
        WSA_ERROR_NOBUFS = 10055,
        WSA_ERROR_ISCONN = 10056,
        WSA_ERROR_NOTCONN = 10057,
        WSA_ERROR_SHUTDOWN = 10058,
        WSA_ERROR_TOOMANYREFS = 10059,
        WSA_ERROR_TIMEDOUT = 10060,
        WSA_ERROR_CONNREFUSED = 10061,
        WSA_ERROR_LOOP = 10062,
        WSA_ERROR_NAMETOOLONG = 10063,
        WSA_ERROR_HOSTDOWN = 10064,
        WSA_ERROR_HOSTUNREACH = 10065,
        WSA_ERROR_NOTEMPTY = 10066,
        WSA_ERROR_PROCLIM = 10067,
        WSA_ERROR_USERS = 10068,
        WSA_ERROR_DQUOT = 10069,
        WSA_ERROR_STALE = 10070,
        WSA_ERROR_REMOTE = 10071,
        WSA_ERROR_SYSNOTREADY = 10091,
        WSA_ERROR_VERNOTSUPPORTED = 10092,
        WSA_ERROR_NOTINITIALISED = 10093,
        WSA_ERROR_DISCON = 10101,
        WSA_ERROR_NOMORE = 10102,
        WSA_ERROR_CANCELLED = 10103,
        WSA_ERROR_INVALIDPROCTABLE = 10104,
        WSA_ERROR_INVALIDPROVIDER = 10105,
        WSA_ERROR_PROVIDERFAILEDINIT = 10106,
        WSA_ERROR_SYSCALLFAILURE = 10107,
        WSA_ERROR_SERVICE_NOT_FOUND = 10108,
        WSA_ERROR_TYPE_NOT_FOUND = 10109,
        WSA_ERROR_E_NO_MORE = 10110,
        WSA_ERROR_E_CANCELLED = 10111,
        WSA_ERROR_REFUSED = 10112,
        WSA_ERROR_DUPLICATE_NAME = 10900,
        #endregion

        #region Return Codes from Serial Port Profile Client API
        /// <summary>
        /// ERROR_NO_MORE_FILES at 18 falls between the common codes (13) and the WinError codes
        /// (87) without colliding with either.
        /// </summary>
        ERROR_SERVICE_NOT_ACTIVE = 1062,
        ERROR_DEVICE_IN_USE = 2404,
        ERROR_NO_MORE_FILES = 18,
        #endregion
    }
    #endregion


    #region Class_of_Device_t Structure
    /// <summary>
    /// Three bytes hold the 24-bit class-of-device value; with no array field the struct stays a
    /// plain 3-byte value type.
    /// </summary>
    internal struct Class_of_Device_t
    {
        public byte Class_of_Device0;
        public byte Class_of_Device1;
        public byte Class_of_Device2;
    }
    #endregion

    #region Class of Device Enums
    // Mask out each enum type or one full enum type:
    // (from bthdefs.h in ndtypes)

    internal enum ClassofDeviceMasks
    {
        /// <summary>
        /// Every mask here keeps bits 0 and 1, and the FILTERMASK and MAJORCLASSBITS masks also
        /// keep bits 8 to 12, the major class. For a keyboard class 0x0540, 0x0540 &amp;
        /// IDENTIFICATIONMASK_MAJORCLASSBITS gives 0x0500, which equals
        /// MajorClassofDevice.PERIPHERAL.
        /// </summary>
        FILTERMASK_SPECIFIC_MINOR = 0x1FFF,
        /// <summary>
        /// Same value as IDENTIFICATIONMASK_MAJORCLASSBITS; both drop bits 2 to 7, so every minor
        /// under one major gives the same result.
        /// </summary>
        FILTERMASK_ALL_MINORS_IN_ONE_MAJOR = 0x1F03,
        /// <summary>
        /// Keeps minor bits 6 and 7 along with the major bits and drops bits 2 to 5; for 0x0548
        /// this gives 0x0540.
        /// </summary>
        FILTERMASK_PERIPHERALMAJOR_ALLSUBMINORS = 0x1FC3,
        IDENTIFICATIONMASK_MAJORCLASSBITS = 0x1F03,
        IDENTIFICATIONMASK_MINORCLASSBITS = 0xFF, 
        /// <summary>
        /// 0x3F keeps bits 0 to 5, the range SubMinorClassOfDevice uses: 0x0548 &amp; 0x3F gives
        /// 0x08, PERIPHERAL_GAMEPAD.
        /// </summary>
        IDENTIFICATIONMASK_SUBMINORCLASSBITS = 0x3F,
        /// <summary>
        /// 0xC3 keeps bits 6 and 7, so 0x0548 &amp; 0xC3 gives 0x40, the low byte of
        /// MinorClassOfDevice.PERIPHERAL_KEYBOARD.
        /// </summary>
        IDENTIFICATIONMASK_PERIPHERAL_MINORCLASSBITS = 0xC3,
        /// <summary>
        /// 0xF3 keeps bits 4 to 7, where each imaging minor sets one bit (0x10 to 0x80).
        /// </summary>
        IDENTIFICATIONMASK_IMAGING_MINORCLASSBITS = 0xF3,
    }

    // use the following on the major class of device to filter peripheral devices by the minor: 

    public enum MajorClassofDevice
    {
        /// <summary>
        /// Majors sit in bits 8 to 11, inside the range IDENTIFICATIONMASK_MAJORCLASSBITS keeps;
        /// ALL sets all four of those bits.
        /// </summary>
        COMPUTER = 0x0100,    // BTH_MAJOR_DEVICE_CLASS_COMPUTER
        PHONE = 0x0200,    // BTH_MAJOR_DEVICE_CLASS_PHONE
        LAN = 0x0300,    // BTH_MAJOR_DEVICE_CLASS_LAN
        AV = 0x0400,    // BTH_MAJOR_DEVICE_CLASS_AV
        PERIPHERAL = 0x0500,    // BTH_MAJOR_DEVICE_CLASS_PERIPHERAL
        IMAGING = 0x0600,    // BTH_MAJOR_DEVICE_CLASS_IMAGING
        WEARABLE = 0x0700,    // BTH_MAJOR_DEVICE_CLASS_WEARABLE
        TOY = 0x0800,    // BTH_MAJOR_DEVICE_CLASS_TOY
        HEALTH = 0x0900,    // BTH_MAJOR_DEVICE_CLASS_HEALTH
        ALL = 0x0F00,    // BTH_MAJOR_DEVICE_CLASS_ALL
        /// <summary>
        /// No masked class value can reach 0xFFFFFFF, because the widest mask tops out at 0x1FFF,
        /// so UNKNOWN never matches a masked device class.
        /// </summary>
        UNKNOWN = 0xFFFFFFF,
    }

    #region MinorClassOfDevice Enum
    // use following to filter specific class of devices by the minor:
    public enum MinorClassOfDevice
    {
        // Computer Minors | Values
        COMPUTER_DESKTOPWORKSTATION = 0x0104,    // BTH_MINOR_DEVICE_CLASS_COMPUTER_DESKTOPWORKSTATION 
        /// <summary>
        /// Each value packs two parts. The low byte holds the minor bits as they appear in a class
        /// value. The high byte is a running index, from 0x01 here to 0x44 for HEALTH_ALL, that
        /// keeps members distinct where low bytes repeat across majors. COMPUTER_SERVERCLASS is
        /// 0x0208: index 0x02, minor bits 0x08. A masked class can match only the low byte, value
        /// &amp; 0xFF.
        /// </summary>
        COMPUTER_SERVERCLASS = 0x0208,           // BTH_MINOR_DEVICE_CLASS_COMPUTER_SERVERCLASS 
        COMPUTER_LAPTOP = 0x030C,                // BTH_MINOR_DEVICE_CLASS_COMPUTER_LAPTOP 
        COMPUTER_PDACLAMSHELL = 0x0410,          // BTH_MINOR_DEVICE_CLASS_COMPUTER_PDACLAMSHELL 
        COMPUTER_PDA = 0x0514,                   // BTH_MINOR_DEVICE_CLASS_COMPUTER_PDA 
        COMPUTER_WEARABLE = 0x0618,              // BTH_MINOR_DEVICE_CLASS_COMPUTER_WEARABLE 
        /// <summary>
        /// The _ALL members have a zero low byte, so they carry no specific minor bits.
        /// </summary>
        COMPUTER_ALL = 0x0700,                   // BTH_MINOR_DEVICE_CLASS_COMPUTER_ALL 
        
        
        // Phone Minors | Values
        PHONE_CELLULAR = 0x0804,                          // BTH_MINOR_DEVICE_CLASS_PHONE_CELLULAR 
        /// <summary>
        /// PHONE_CORDLESS 0x0908 has the same low byte, 0x08, as COMPUTER_SERVERCLASS 0x0208; only
        /// the index byte tells them apart.
        /// </summary>
        PHONE_CORDLESS = 0x0908,                          // BTH_MINOR_DEVICE_CLASS_PHONE_CORDLESS 
        PHONE_SMARTPHONE = 0x0A0C,                        // BTH_MINOR_DEVICE_CLASS_PHONE_SMARTPHONE 
        PHONE_WIREDMODEMORVOICEGATEWAY = 0x0B10,          // BTH_MINOR_DEVICE_CLASS_PHONE_WIREDMODEMORVOICEGATEWAY  
        PHONE_COMMONISDN = 0x0C14,                        // BTH_MINOR_DEVICE_CLASS_PHONE_COMMONISDN 
        PHONE_ALL = 0x0D00,                               // BTH_MINOR_DEVICE_CLASS_PHONE_ALL      
        
        
        // Networking Minors | Values
        LAN_FULLYAVAILABLE = 0x0E00,                  // BTH_MINOR_DEVICE_CLASS_LAN_FULLYAVAILABLE
        /// <summary>
        /// LAN low bytes step by 0x20 in bits 5 to 7, from 0x00 for FULLYAVAILABLE to 0xE0 for
        /// NOSERVICEAVAILABLE.
        /// </summary>
        LAN_1TO17PRCTUTILIZED = 0x0F20,               // BTH_MINOR_DEVICE_CLASS_LAN_1TO17PRCTUTILIZED
        LAN_17TO33PRCTUTILIZED = 0x1040,              // BTH_MINOR_DEVICE_CLASS_LAN_17TO33PRCTUTILIZED
        LAN_33TO50PRCTUTILIZED = 0x1160,              // BTH_MINOR_DEVICE_CLASS_LAN_33TO50PRCTUTILIZED
        LAN_50TO67PRCTUTILIZED = 0x1280,              // BTH_MINOR_DEVICE_CLASS_LAN_50TO67PRCTUTILIZED 
        LAN_67TO83PRCTUTILIZED = 0x13A0,              // BTH_MINOR_DEVICE_CLASS_LAN_67TO83PRCTUTILIZED 
        LAN_83TO99PRCTUTILIZED = 0x14C0,              // BTH_MINOR_DEVICE_CLASS_LAN_83TO99PRCTUTILIZED 
        LAN_NOSERVICEAVAILABLE = 0x15E0,              // BTH_MINOR_DEVICE_CLASS_LAN_NOSERVICEAVAILABLE 
        LAN_ALL = 0x1600,                             // BTH_MINOR_DEVICE_CLASS_LAN_ALL 
        
        
        // Audio/Video Minors | Values
        AV_WEARABLEHEADSET = 0x1704,                        // BTH_MINOR_DEVICE_CLASS_AV_WEARABLEHEADSET  
        AV_HANDSFREE = 0x1808,                              // BTH_MINOR_DEVICE_CLASS_AV_HANDSFREE 
        AV_MICROPHONE = 0x1910,                             // BTH_MINOR_DEVICE_CLASS_AV_MICROPHONE 
        AV_LOUDSPEAKER = 0x1A14,                            // BTH_MINOR_DEVICE_CLASS_AV_LOUDSPEAKER 
        AV_HEADPHONES = 0x1B18,                             // BTH_MINOR_DEVICE_CLASS_AV_HEADPHONES 
        AV_PORTABLEAUDIO = 0x1C1C,                          // BTH_MINOR_DEVICE_CLASS_AV_PORTABLEAUDIO 
        AV_CARAUDIO = 0x1D20,                               // BTH_MINOR_DEVICE_CLASS_AV_CARAUDIO 
        AV_SETTOPBOX = 0x1E24,                              // BTH_MINOR_DEVICE_CLASS_AV_SETTOPBOX 
        AV_HIFIAUDIO = 0x1F28,                              // BTH_MINOR_DEVICE_CLASS_AV_HIFIAUDIO 
        AV_VCR = 0x202C,                                    // BTH_MINOR_DEVICE_CLASS_AV_VCR 
        AV_VIDEOCAMERA = 0x2130,                            // BTH_MINOR_DEVICE_CLASS_AV_VIDEOCAMERA 
        AV_CAMCORDER = 0x2234,                              // BTH_MINOR_DEVICE_CLASS_AV_CAMCORDER 
        AV_VIDEOMONITOR = 0x2338,                           // BTH_MINOR_DEVICE_CLASS_AV_VIDEOMONITOR 
        AV_VIDEODISPLAYANDLOUDSPEAKER = 0x243C,             // BTH_MINOR_DEVICE_CLASS_AV_VIDEODISPLAYANDLOUDSPEAKER 
        AV_VIDEOCONFERENCING = 0x2540,                      // BTH_MINOR_DEVICE_CLASS_AV_VIDEOCONFERENCING 
        AV_GAMINGTOY = 0x2648,                              // BTH_MINOR_DEVICE_CLASS_AV_GAMINGTOY 
        AV_ALL = 0x2700,                                    // BTH_MINOR_DEVICE_CLASS_AV_ALL 
        
        
        // Peripheral Minors | Values
        PERIPHERAL_KEYBOARD = 0x2840,                     // BTH_MINOR_DEVICE_CLASS_PERIPHERAL_KEYBOARD 
        /// <summary>
        /// Peripheral low bytes use only bits 6 and 7 (0x40, 0x80, 0xC0), the bits
        /// IDENTIFICATIONMASK_PERIPHERAL_MINORCLASSBITS keeps.
        /// </summary>
        PERIPHERAL_POINTINGDEVICE = 0x2980,               // BTH_MINOR_DEVICE_CLASS_PERIPHERAL_POINTINGDEVICE 
        PERIPHERAL_COMBOKEYBOARDPOINTINGDEVICE = 0x2AC0,  // BTH_MINOR_DEVICE_CLASS_PERIPHERAL_COMBOKEYBOARDANDPOINTINGDEVICE 
        PERIPHERAL_ALL = 0x2B00,                          // BTH_MINOR_DEVICE_CLASS_PERIPHERAL_ALL 
        
        
        // Imaging Minors | Values
        IMAGING_DISPLAY = 0x2C10,                     // BTH_MINOR_DEVICE_CLASS_IMAGING_DISPLAY 
        /// <summary>
        /// Imaging low bytes are the single bits 0x10, 0x20, 0x40 and 0x80, all inside
        /// IDENTIFICATIONMASK_IMAGING_MINORCLASSBITS.
        /// </summary>
        IMAGING_CAMERA = 0x2D20,                      // BTH_MINOR_DEVICE_CLASS_IMAGING_CAMERA 
        IMAGING_SCANNER = 0x2E40,                     // BTH_MINOR_DEVICE_CLASS_IMAGING_SCANNER 
        IMAGING_PRINTER = 0x2F80,                     // BTH_MINOR_DEVICE_CLASS_IMAGING_PRINTER 
        IMAGING_ALL = 0x3000,                         // BTH_MINOR_DEVICE_CLASS_IMAGING_ALL 
        
        
        // Wearable Minors | Values
        WEARABLE_WRISTWATCH = 0x3104,         // BTH_MINOR_DEVICE_CLASS_WEARABLE_WRISTWATCH 
        WEARABLE_PAGER = 0x3208,              // BTH_MINOR_DEVICE_CLASS_WEARABLE_PAGER 
        WEARABLE_JACKET = 0x330C,             // BTH_MINOR_DEVICE_CLASS_WEARABLE_JACKET 
        WEARABLE_HELMET = 0x3410,             // BTH_MINOR_DEVICE_CLASS_WEARABLE_HELMET 
        WEARABLE_GLASSES = 0x3514,            // BTH_MINOR_DEVICE_CLASS_WEARABLE_GLASSES 
        WEARABLE_ALL = 0x3600,                // BTH_MINOR_DEVICE_CLASS_WEARABLE_ALL 
        
        
        // Toy Minors | Values
        TOY_ROBOT = 0x3704,                    // BTH_MINOR_DEVICE_CLASS_TOY_ROBOT 
        TOY_VEHICLE = 0x3808,                  // BTH_MINOR_DEVICE_CLASS_TOY_VEHICLE 
        TOY_DOLLACTIONFIGURE = 0x390C,         //  BTH_MINOR_DEVICE_CLASS_TOY_DOLLACTIONFIGURE
        TOY_CONTROLLER = 0x3A10,               // BTH_MINOR_DEVICE_CLASS_TOY_CONTROLLER 
        TOY_GAME = 0x3B14,                     // BTH_MINOR_DEVICE_CLASS_TOY_GAME 
        TOY_ALL = 0x3C00,                      // BTH_MINOR_DEVICE_CLASS_TOY_ALL 
        
        
        // Health Minors | Values
        HEALTH_BLOODPRESSUREMONITOR = 0x3D04,          // BTH_MINOR_DEVICE_CLASS_HEALTH_BLOODPRESSUREMONITOR 
        HEALTH_THERMOMETER = 0x3E08,                   // BTH_MINOR_DEVICE_CLASS_HEALTH_THERMOMETER 
        HEALTH_WEIGHINGSCALE = 0x3F0C,                 //  BTH_MINOR_DEVICE_CLASS_HEALTH_WEIGHINGSCALE
        HEALTH_GLUCOSEMETER = 0x4010,                  // BTH_MINOR_DEVICE_CLASS_HEALTH_GLUCOSEMETER 
        HEALTH_PULSEOXIMETER = 0x4114,                 // BTH_MINOR_DEVICE_CLASS_HEALTH_PULSEOXIMETER 
        HEALTH_HEARTPULSERATEMONITOR = 0x4218,         // BTH_MINOR_DEVICE_CLASS_HEALTH_HEARTPULSERATEMONITOR 
        HEALTH_HEALTHDATADISPLAY = 0x431C,             // BTH_MINOR_DEVICE_CLASS_HEALTH_HEALTHDATADISPLAY 
        HEALTH_ALL = 0x4400,                           // BTH_MINOR_DEVICE_CLASS_HEALTH_ALL 


        // Imaging minors with more than one imaging bit set (display 0x10, camera 0x20,
        // scanner 0x40, printer 0x80); RemoteDevice.SetClassofDevice casts such values straight
        // into this enum, and QueryClassOfDevice accepts them under IMAGING.
        windows_mobile = 0x30,
        /// <summary>
        /// Unlike the members above, these values have a zero index byte, so each equals a masked
        /// low byte directly; windows_mobile_computer 0x50 is display 0x10 plus scanner 0x40.
        /// </summary>
        windows_mobile_computer = 0x50,
        windows_mobile_headgear = 0x60,
        windows_mobile_phone = 0x70,
        windows_mobile_pda = 0x90,
        windows_mobile_printer = 0xA0,
        windows_mobile_scanner = 0xB0,
        windows_mobile_security = 0xC0,
        windows_mobile_server = 0xD0,
        windows_mobile_video = 0xE0,
        windows_mobile_wearable = 0xF0,
        
        /// <summary>
        /// Same 0xFFFFFFF value as MajorClassofDevice.UNKNOWN.
        /// </summary>
        UNKNOWN = 0xFFFFFFF,
    }
    #endregion

    #region SubMinorClassOfDevice
    /// <summary>
    /// Values lie in bits 2 to 5 and carry no index byte, so they compare directly with a class
    /// value masked by IDENTIFICATIONMASK_SUBMINORCLASSBITS.
    /// </summary>
    public enum SubMinorClassOfDevice
    {
        // Peripheral submajor devices
        PERIPHERAL_JOYSTICK = 0x0004,         // BTH_PERIPHERAL_DEVICE_CLASS_JOYSTICK 
        PERIPHERAL_GAMEPAD = 0x0008,          // BTH_PERIPHERAL_DEVICE_CLASS_GAMEPAD 
        PERIPHERAL_REMOTECONTROL = 0x000C,    // BTH_PERIPHERAL_DEVICE_CLASS_REMOTECONTROL 
        PERIPHERAL_SENSINGDEVICE = 0x0010,    // BTH_PERIPHERAL_DEVICE_CLASS_SENSINGDEVICE 
        PERIPHERAL_DIGITIZERTABLET = 0x0014,  // BTH_PERIPHERAL_DEVICE_CLASS_TABLET 
        PERIPHERAL_CARDREADER = 0x0018,       // BTH_PERIPHERAL_DEVICE_CLASS_CARDREADER 
        /// <summary>
        /// PERIPHERAL_ALL is 0, so a class with none of bits 0 to 5 set masks to this member.
        /// </summary>
        PERIPHERAL_ALL = 0x0000,              // BTH_PERIPHERAL_DEVICE_CLASS_ALL 

        UNKNOWN = 0xFFFFFFF,
        /// <summary>
        /// UNUSED (0xFFFFFF1) differs from UNKNOWN (0xFFFFFFF), and a 0x3F mask can produce
        /// neither.
        /// </summary>
        UNUSED = 0xFFFFFF1,
    }
    #endregion
    #endregion
    #region DLL_VERSIONINFO Structure
    /// <summary>
    /// A STRUCT_INFO header followed by three strings held inline in fixed buffers of 128, 128 and
    /// 256 characters, so the marshalled struct has a fixed size and a longer string is cut to fit
    /// its buffer.
    /// </summary>
    internal struct DLL_VERSIONINFO
    {
        
        /// <summary>
        /// The header is first in the layout; moving it changes the offset of every string after
        /// it.
        /// </summary>
        internal STRUCT_INFO structInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
        internal string dllName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
        internal string versionFieldName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        internal string versionFieldValue;
    }
    #endregion
    #region RefreshStatus Enum

    /// <summary>
    /// Implicit values run from 0 for STARTED to 4 for ERROR.
    /// </summary>
    public enum RefreshStatus
    {
        STARTED, 
        INPROGRESS,
        COMPLETED,
        CANCELLED,
        ERROR,
    }

    #endregion

    #region SDP_Data_Element_Type_t Enum
    /// <summary>
    /// Implicit ordinals start at 0 for deNIL, so deUUID_16, deUUID_32 and deUUID_128 are 15, 16
    /// and 17; inserting or reordering members changes the numbers written into SDP_UUID_Entry_t.
    /// </summary>
    internal enum SDP_Data_Element_Type_t
    {
        deNIL,            
        deNULL,            
        deUnsignedInteger1Byte,    
        deUnsignedInteger2Bytes,   
        deUnsignedInteger4Bytes,   
        deUnsignedInteger8Bytes,   
        deUnsignedInteger16Bytes,  
        deSignedInteger1Byte,    
        deSignedInteger2Bytes,   
        deSignedInteger4Bytes,   
        deSignedInteger8Bytes,   
        deSignedInteger16Bytes,  
        deTextString,            
        deBoolean,               
        deURL,        
        deUUID_16,
        deUUID_32,
        deUUID_128,             
        deSequence,              
        deAlternative,           
    }
    #endregion

    #region STRUCT_INFO Structure
    /// <summary>
    /// Two uint counters at the head of DLL_VERSIONINFO; their order is part of that struct's
    /// layout.
    /// </summary>
    internal struct STRUCT_INFO
    {
        internal uint dwAllocated;
        internal uint dwUsed;
    }
    #endregion

    #region SDP_UUID_Entry_t Structure
    /// <summary>
    /// The type field is an enum and so marshals as a 32-bit integer placed ahead of the 16 UUID
    /// bytes.
    /// </summary>
    internal struct SDP_UUID_Entry_t
    {
        public SDP_Data_Element_Type_t SDP_Data_Element_Type;
        [MarshalAs(UnmanagedType.Struct)]
        public UUID_Value uuidValue;
    }
    #endregion

    #region UUID_Value Structure
    /// <summary>
    /// Sixteen separate byte fields, rather than an array, form a fixed 16-byte inline block with
    /// UUID_Byte0 first in memory.
    /// </summary>
    internal struct UUID_Value
    {
        public byte UUID_Byte0;
        public byte UUID_Byte1;
        public byte UUID_Byte2;
        public byte UUID_Byte3;
        public byte UUID_Byte4;
        public byte UUID_Byte5;
        public byte UUID_Byte6;
        public byte UUID_Byte7;
        public byte UUID_Byte8;
        public byte UUID_Byte9;
        public byte UUID_Byte10;
        public byte UUID_Byte11;
        public byte UUID_Byte12;
        public byte UUID_Byte13;
        public byte UUID_Byte14;
        public byte UUID_Byte15;
    }
    #endregion
}
