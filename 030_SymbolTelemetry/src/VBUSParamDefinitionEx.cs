/*
 * Declares managed mirrors of the native structures that describe telemetry parameters, filters
 * and ECU identities, plus default constants used to fill them. Every struct uses sequential
 * layout with explicit marshaling widths, so field order and declared sizes define the native
 * memory image and must not be rearranged. The top-level VBUS_*_INFO structs begin with a
 * STRUCT_INFO header and nest the J1587/J1708 and J1939 sub-structs inline.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Telemetry
{
    /// <summary>
    /// Header placed first in each VBUS_*_INFO structure; its two 4-byte counters make it 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct STRUCT_INFO
    {
        internal Int32 dwAllocated;
        internal Int32 dwUsed;
    }

    /// <summary>
    /// Three 4-byte fields take 12 bytes and two 2-byte fields bring the total to 16, which already
    /// aligns the four 8-byte doubles, giving 48 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TPARAM_PROPERTIES
    {
        [MarshalAs(UnmanagedType.I4)]
        internal VBUS_TPARAM_TYPE enType;
        [MarshalAs(UnmanagedType.I4)]
        internal VBUS_TPARAM_UOM enUOM;
        [MarshalAs(UnmanagedType.I4)]
        internal Int32 nBytesLength;
        [MarshalAs(UnmanagedType.I2)]
        internal Int16 nBitsLength;
        [MarshalAs(UnmanagedType.I2)]
        internal Int16 nBitsOffset;
        [MarshalAs(UnmanagedType.R8)]
        internal Double dDelta;
        [MarshalAs(UnmanagedType.R8)]
        internal Double dBitGain;
        [MarshalAs(UnmanagedType.R8)]
        internal Double dMinValue;
        [MarshalAs(UnmanagedType.R8)]
        internal Double dMaxValue;
    }

    /// <summary>
    /// The two 2-byte identifiers fill 4 bytes and the rate follows at offset 4, so the 48-byte
    /// properties block starts at offset 8 with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct J1587_TPARAM_MAP
    {
        [MarshalAs(UnmanagedType.I2)]
        internal Int16 nMID;
        [MarshalAs(UnmanagedType.I2)]
        internal Int16 nPID;
        [MarshalAs(UnmanagedType.I4)]
        internal Int32 nTransRate;
        [MarshalAs(UnmanagedType.Struct)]
        internal TPARAM_PROPERTIES Properties;
    }

    /// <summary>
    /// All three members share the value -1, so they are aliases, and converting -1 back to a name
    /// cannot tell them apart.
    /// </summary>
    public enum DEFAULT_J1587TPARAMMAP_VALUES
    {
        J1587_DEFAULT_MID = -1,
        J1587_ANY_MID = -1,
        J1587_UNKNOWN_PID = -1
    }

    /// <summary>
    /// Three 4-byte fields occupy 12 bytes, so under default alignment 4 padding bytes come before
    /// the properties block, which holds doubles and therefore starts at offset 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct J1939_TPARAM_MAP
    {
        [MarshalAs(UnmanagedType.U4)]
        internal uint dwPGN;
        [MarshalAs(UnmanagedType.I4)]
        internal Int32 nBytesOffset;
        [MarshalAs(UnmanagedType.I4)]
        internal Int32 nTransRate;
        [MarshalAs(UnmanagedType.Struct)]
        internal TPARAM_PROPERTIES Properties;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_TPARAM_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        internal STRUCT_INFO StructInfo;
        [MarshalAs(UnmanagedType.I4)]
        internal VBUS_TPARAM_ID enParamID;
        [MarshalAs(UnmanagedType.Struct)]
        internal J1587_TPARAM_MAP j1587Map;
        [MarshalAs(UnmanagedType.Struct)]
        internal J1939_TPARAM_MAP j1939Map;
    }

    /// <summary>
    /// Both -1 members equal 0xFFFFFFFF when read as an unsigned 32-bit value, which is the form
    /// the U4-marshaled address fields hand to native code.
    /// </summary>
    public enum DEFAULT_J1939FILTERINFO_VALUES
    {
        DEFAULT_J1939_SOURCEADDRESS         = 0x60000000,
        DEFAULT_J1939_SOURCEADDRESS2        = -1,
        DEFAULT_J1939_PRIORITY              = -1,
        DEFAULT_J1939_WAKEUPONINCOMINGMESSAGE = 0x00
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct J1587_TFILTER_INFO
    {
        [MarshalAs(UnmanagedType.I4)]
        internal int nMID;
    }

    public enum DEFAULT_J1587FILTERINFO_VALUES
    {
        DEFAULT_J1587_MID       = -1,
    }

    /// <summary>
    /// The address field is a signed int marshaled as U4; the four bytes pass unchanged, so -1
    /// arrives natively as 0xFFFFFFFF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct J1939_TFILTER_INFO
    {
        /// <summary>
        /// Source address value in device's J1939 address claim message for 
        /// value added parameter data transmission.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        internal int dwSA;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_TFILTER_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        internal STRUCT_INFO StructInfo;

        [MarshalAs(UnmanagedType.U4)]
        internal uint dwFilterID;

        [MarshalAs(UnmanagedType.I4)]
        internal VBUS_TPARAM_ID enTParamID;

        [MarshalAs(UnmanagedType.Struct)]
        internal J1587_TFILTER_INFO j1587Info;
        [MarshalAs(UnmanagedType.Struct)]
        internal J1939_TFILTER_INFO j1939Info;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct J1708_ECU_ID_INFO
    {
        [MarshalAs(UnmanagedType.I4)]
        internal int nMID;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct J1939_ECU_ID_INFO
    {
        /// <summary>
        /// Embedded inline as 8 bytes rather than as a pointer, so the array must be created with
        /// length 8 before the struct is marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] chName;

        /// <summary>
        /// Source address value if other than 0xFFFFFFFFF, and specified if
        /// known prior to startup
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        internal int dwSA;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct VBUS_ECU_ID_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        internal STRUCT_INFO StructInfo;
        [MarshalAs(UnmanagedType.Struct)]
        internal J1708_ECU_ID_INFO j1708ID;
        [MarshalAs(UnmanagedType.Struct)]
        internal J1939_ECU_ID_INFO j1939ID;
    }

    /// <summary>
    /// Members count up from zero: disabled is 0, auto 1, J1708 2, J1939 3 and J1850 4. The final
    /// marker is 5, which equals the number of real methods.
    /// </summary>
    public enum VBUS_DETECT_METHOD
    {
        VBUS_DETECT_DISABLED = 0,
        VBUS_DETECT_AUTO,
        VBUS_DETECT_J1708,
        VBUS_DETECT_J1939,
        VBUS_DETECT_J1850,
        VBUS_LAST_DETECT_METHOD,
    };
}
