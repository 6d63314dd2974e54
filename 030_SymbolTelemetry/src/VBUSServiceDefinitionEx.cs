/*
 * Declares the native-facing constants and structures for the bus communication service: result
 * codes, service states, notification and open modes, protocol identifiers, and the version,
 * update and registration records. Structures use sequential layout so their managed field order
 * reproduces the native memory image. Records that carry a STRUCT_INFO header place it first.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Telemetry
{
    /// <summary>
    /// An 8-byte header followed by two 4-byte version numbers, 16 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_VERSION_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        internal STRUCT_INFO StructInfo;
        [MarshalAs(UnmanagedType.U4)]
        internal uint dwCAPIVersion;
        [MarshalAs(UnmanagedType.U4)]
        internal uint dwDriverVersion;
    }

    /// <summary>
    /// vbusError.h
    /// </summary>
    [CLSCompliant(false)]
    public enum VBusResults: uint
    {
        // VBUS generic return values
    
        VBUSERR_APPOK               = 0x21000000,
        /// <summary>
        /// Several codes exceed int.MaxValue (0x7FFFFFFF), which is why the enum is based on uint
        /// and marked not CLS-compliant. Codes are grouped by their top byte, among them 0xE1 for
        /// generic errors, 0xA2 for the WIN-named failures and 0xE9 for interface-specific results.
        /// </summary>
        VBUSERR_INVALID_PARAMETER   = 0xE1000057,
        VBUSERR_INVALID_DATA        = 0xE100000D,
        VBUSERR_CONVERSION_FAILED   = 0xE1000101,
        VBUSERR_OVERFLOW_FAILED     = 0xE100006F,

        VBUSERR_PACKING_FAILED      = 0xE1001001,
        VBUSERR_UNPACKING_FAILED    = 0xE1001002,
        VBUSERR_READ_FAILED         = 0xE1001003,
        VBUSERR_WRITE_FAILED        = 0xE1001004,
        VBUSERR_CREATE_FAILED       = 0xE1001005,
        VBUSERR_DELETE_FAILED       = 0xE1001006,
        VBUSERR_OPEN_FAILED         = 0xE1001007,
        VBUSERR_CLOSE_FAILED        = 0xE1001008,
        VBUSERR_FIND_FAILED         = 0xE1001009,
        VBUSERR_POSITION_FAILED     = 0xE100100A,
        VBUSERR_ALREADY_EXISTS_FAILED = 0xE100100B,
        VBUSERR_APPEND_FAILED       = 0xE100100C,
        VBUSERR_INSERT_FAILED       = 0xE100100D,
        VBUSERR_UPDATE_FAILED       = 0xE100100E,
        VBUSERR_REMOVE_FAILED       = 0xE100100F,
        VBUSERR_MOVE_FAILED         = 0xE1001010,
        VBUSERR_COPY_FAILED         = 0xE1001011,
        VBUSERR_NOTSUPPORTED        = 0xE1001012,
        VBUSERR_INSTALL_FAILED      = 0xE1001013,
        VBUSERR_OUT_OF_SCOPE        = 0xE1001014,
        VBUSERR_RESULT_EMPTY        = 0xE1001015,
        VBUSERR_INVALID_CONTEXT     = 0xE1001016,
        VBUSERR_NULL_POINTER        = 0xE1001017,
        VBUSERR_OPERATION_TERMINATED= 0xE1001018,
        VBUSERR_PARSE_FAILED        = 0xE1001019,

        // VBUS additional return values
        VBUSERR_SERIALIZE_FAILED    = 0xE100101F,
        VBUSERR_OUT_OF_ORDER        = 0xE1001020,
        VBUSERR_NOT_ENOUGH_ROOM     = 0xE1001021,

        VBUSERR_FUNC_FAILURE        = 0xE1001100,

        /// <summary>
        /// VBUSERR_MAX_ERRCODE closes the generic block. The J1708 pair that follows brackets a
        /// separate range, so a code such as 0xE1002010 falls inside it under an inclusive
        /// comparison with both bounds.
        /// </summary>
        VBUSERR_MAX_ERRCODE         = 0xE1001FFF,

        VBUSERR_J1708_MIN_ERROR_CODE    = 0xE1002000,
        VBUSERR_J1708_MAX_ERROR_CODE    = 0xE1002FFF,

        VBUSERR_EMPTY_VALUE         = 0xE20010D2,
        VBUSERR_INVALID_HANDLE      = 0xA2000006,
        VBUSERR_WIN_ACCESS_DENIED   = 0xA2000005,
        VBUSERR_WIN_UNSUFFICIENT_MEMORY = 0xA2000008,
        VBUSERR_WIN_INVALID_DATA    = 0xA200000D,
        VBUSERR_WIN_LOADDLL_FAILED  = 0xA2000485,
        VBUSERR_WIN_DLLFUNC_NOTFOUND= 0xA202802F,
        VBUSERR_EXCEPTION_IN_SERVICE= 0xA2020428,

        // VBUS CAPI SPECIFIC ERROR
        VBUS_SUCCESS                        = 0xE9000000,
        VBUSERR_NOT_ENABLED                 = 0xE9000001,
        VBUSERR_DUPLICATE_PARAM_SPECIFIED   = 0xE9000002,
        VBUSERR_INVALID_PARAM_ID_SPECIFIED  = 0xE9000003,
        VBUSERR_PARAM_ADDED_NOTIFY_FAILED   = 0xE9000004,
        VBUSERR_FAILURE_IN_ENABLING_THE_VBUS_COMMUNICAION   = 0xE9000005,
        VBUSERR_FAILURE_IN_SETTING_THE_SPECIFIED_VALUE__REVERTED_TO_THE_PREVIOUS = 0xE9000006,

        VBUSERR_INDEX_OUT_OF_THE_RANGE          = 0xE9000007,

        VBUSERR_DISPOSED_OBJECT_ACCESS           = 0xE9000008,
       
        VBUSERR_16_BIT_SIGNED_VALUE_EXPECTED     = 0xE9000009,

        VBUSERR_CANNOT_MODIFY_THE_ADDED_PARAM    = 0xE900000A,

        VBUSERR_UNSIGNED_VALUE_EXPECTED          = 0xE900000B,

        /// <summary>
        /// The highest value of the 0xE900 block, above every specific code in it.
        /// </summary>
        VBUS_FAILURE                = 0xE900FFFF
    }

    /// <summary>
    /// The valid states for VBUS Communications Service
    /// vbusDefine.h
    /// </summary>
    public enum VBUS_COMM_STATE
    {
        /// <summary>
        /// Zero is the default, so an unset state reads as SHUTDOWN; STARTED is 1 and
        /// START_IN_PROGRESS is 2.
        /// </summary>
        SHUTDOWN =0,
        STARTED,
        START_IN_PROGRESS
    }

    /// <summary>
    /// vbusDefine.h
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_UPDATE_INFO
    {
        /// <summary>
        /// Pairs an update counter with the time of the update, held as a FILETIME.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        internal uint dwUpdateCount;
        [MarshalAs(UnmanagedType.Struct)]
        internal FILETIME ftUpdateFTime;
    }

    /// <summary>
    /// The native FILETIME layout: the low part comes before the high part.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FILETIME
    {
        /// <summary>
        /// The 64-bit tick count is rebuilt as ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime.
        /// DateTime.FromFileTimeUtc reads that count as 100-nanosecond intervals since 1601 UTC, so
        /// swapping the two fields would scramble the value.
        /// </summary>
        internal uint dwLowDateTime;
        internal uint dwHighDateTime;
    }
    
    /// <summary>
    /// vbusDefine.h
    /// </summary>
    internal enum VBUS_NOTIFICATION_METHOD
    {
        /// <summary>
        /// Implicit numbering gives EVENT 1, POSTMSG 2, SENDMSG 3 and THREADMSG 4 after the zero
        /// dummy.
        /// </summary>
        VBUS_NOTIFICATION_DUMMY = 0,
        VBUS_NOTIFICATION_EVENT,
        VBUS_NOTIFICATION_POSTMSG,
        VBUS_NOTIFICATION_SENDMSG,
        VBUS_NOTIFICATION_THREADMSG,
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_REGISTRATION_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        internal STRUCT_INFO StructInfo;
        [MarshalAs(UnmanagedType.I4)]
        internal VBUS_NOTIFICATION_METHOD enMethod;
        /// <summary>
        /// The handle is pointer-sized, so the struct is 20 bytes in a 32-bit process (8 + 4 + 4 +
        /// 4). In a 64-bit process it is 32 bytes, because 4 padding bytes come before the handle
        /// and 4 trail the message id.
        /// </summary>
        internal IntPtr hEvent;
        [MarshalAs(UnmanagedType.U4)]
        internal uint nMsgId;
    }

    /// <summary>
    /// The OpenVBusEx API allows the caller to specify
    /// VBUS_OPEN_NONSTREAM (nonstream mode) or VBUS_OPEN_STREAM (stream mode).
    /// vbusDefine.h
    /// </summary>
    public enum VBUS_OPEN_SETTING
    {
        /// <summary>
        /// Non-stream mode is zero and is therefore the default value.
        /// </summary>
        VBUS_OPEN_NONSTREAM = 0,
        VBUS_OPEN_STREAM
    }

    /// <summary>
    /// The VBusInstallProtocol API installs the specific protocols.
    /// If a protocol needs to be enabled, it can be set in lProtocolId using 
    /// VBUS_PROTOCOL_ID's relevant value. 
    /// VBUSProtocol.h
    /// </summary>
    public enum VBUS_PROTOCOL_ID
    {
        /// <summary>
        /// Zero marks an invalid protocol; the trailing marker takes 4, one above the highest real
        /// identifier.
        /// </summary>
        VBUS_INVALID_PROTOCOL_ID = 0,
        VBUS_J1587_PROTOCOL_ID = 1,
        VBUS_J1939_PROTOCOL_ID = 2,
        VBUS_OBDII_PROTOCOL_ID = 3,

        VBUS_LAST_AVAILABLE_PROTOCOL_ID
    }

    /// <summary>
    /// VBUSProtocol.h
    /// </summary>
    public enum VBUS_START_CONNECTION_TIMING
    {
        /// <summary>
        /// Numbering starts at 1, so default(VBUS_START_CONNECTION_TIMING) is 0, which matches no
        /// named member; LAST_START_CONNECTION_TIMING becomes 3.
        /// </summary>
        CONNECTION_ON_SYSTEM_START_UP = 1,
        CONNECTION_ON_APPLICATION_CALL,
        LAST_START_CONNECTION_TIMING
    }
}
