using System;
using System.Resources;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2
{
    /// <summary>
    /// Struct for the Activation device.
    /// </summary>
    internal struct ACTIVATORS_INFO
    {
        /// <summary>
        /// StructInfo comes first, as in the other native structs. dwAllocated and dwUsed tell the
        /// native side the struct size.
        /// </summary>
        internal STRUCT_INFO StructInfo;
        internal uint dwTriggerID;
        /// <summary>
        /// Inline array of exactly 5 codes. The array must be allocated with length 5 before
        /// marshaling, and dwKeyCount should not exceed 5.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 5)]
        internal uint[] uKeyCodes;
        internal uint dwKeyCount;
        /// <summary>
        /// Event that the activator service signals when a registered trigger or key is pressed.
        /// </summary>
        internal IntPtr hCallbackEvent;
    }

    #region Enums

    /// <summary>
    /// IDs used only inside the wrapper. 50007 sits in the gap that CapIDs leaves between
    /// VFCAP_FRAMERATE and VFCAP_WINX.
    /// </summary>
    internal enum InternalCapIDs
    {
        DEVCAP_SUPPORTEDCAPS = 10000,
        VERCAP_CAPIVERSION = 20000,
        VERCAP_MDDVERSION = 20001,
        VERCAP_PDDVERSION = 20002,
        VERCAP_HARDWAREVERSION = 20003,
        VERCAP_JPEGLIBVERSION = 20004,
        VFCAP_WINHANDLE = 50007,
    }

    /// <summary>
    /// Numeric values must match the native container codes returned in CAPINFO.dwContainerId.
    /// </summary>
    internal enum CapContainerTypes
    {
        UNKNOWN = 0,
        ARRAY = 3,
        ENUMERATION = 4,
        ONEVALUE = 5,
        RANGE = 6,
    }

    /// <summary>
    /// Values must match the native codes in CAPINFO.dwDataTypeId.
    /// </summary>
    internal enum CapDataTypes
    {
        UNKNOWN = 0,
        DWORD = 5,
        BOOL = 6
    }

    /// <summary>
    /// Captured states to define the capture 
    /// length: 4 bytes
    /// </summary>
    enum CaptureState
    {
        /// <summary>
        /// Not capturing anything.
        /// </summary>
        None=0,

        /// <summary>
        /// Capturing an image.
        /// </summary>
        Capture,
        
        /// <summary>
        /// Capture has been issued and waiting for the completion.
        /// </summary>
        CaptureWait
    }

    /// <summary>
    /// Defines the constants to indicate a permission event.
    /// </summary>
    internal enum EventAction : uint
    {
        /// <summary>
        /// set the event the the non signaled state for a short time, then revert back to the signalled state 
        /// </summary>
        EVENT_PULSE = 1,

        /// <summary>
        /// reset event to a non signaled state
        /// </summary>
        EVENT_RESET = 2,

        /// <summary>
        /// set the event to the initial state and restore the event to this state after the next wait loop
        /// </summary>
        EVENT_SET = 3
    }

    /// <summary>
    /// WAIT_OBJECT_n equals n, the index of the signaled handle, as returned by the wait functions.
    /// </summary>
    enum WaitResult : uint
    {
        WAIT_OBJECT_0 = 0,
        WAIT_OBJECT_1,
        WAIT_OBJECT_2,
        WAIT_OBJECT_3,
        WAIT_OBJECT_4,
        WAIT_OBJECT_5,
        WAIT_OBJECT_6,
        WAIT_TIMEOUT = 258,
        WAIT_FAILED = 0xFFFFFFFF,
        /// <summary>
        /// 0x80 is 128, the standard Win32 abandoned-mutex code.
        /// </summary>
        WAIT_ABANDONED = 0x00000080
    };
    #endregion
    
    #region internal structures

    /// <summary>
    /// Struct size indicator
    /// </summary>
    internal struct STRUCT_INFO
    {
        /// <summary>
        /// Bytes allocated by the caller. Together with dwUsed this makes the 8-byte block counted
        /// by StructInfoSize.
        /// </summary>
        internal uint dwAllocated;
        internal uint dwUsed;
    }

    /// <summary>
    /// Find info struct
    /// </summary>
    internal struct IMAGE_FINDINFO
    {
        public STRUCT_INFO StructInfo;
        /// <summary>
        /// Fixed 6-character buffer, terminator included.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 6)]
        internal string tszDeviceName;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string tszFriendlyName;
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string tszRegistryBasePath;
    }

    /// <summary>
    /// Struct for the capertinfo
    /// </summary>
    internal struct CAPINFO
    {
        /// <summary>
        /// Struct info
        /// </summary>
        internal STRUCT_INFO StructInfo;

        /// <summary>
        /// Capability id
        /// </summary>
        internal uint dwCapId;

        /// <summary>
        /// Is it supported
        /// </summary>
        internal bool bSupported;

        /// <summary>
        /// Data type id
        /// </summary>
        internal uint dwDataTypeId;

        /// <summary>
        /// Data size
        /// </summary>
        internal uint dwDataSize;

        /// <summary>
        /// Container type
        /// </summary>
        internal uint dwContainerId;

        /// <summary>
        /// Container size
        /// </summary>
        internal uint dwContainerSize;
        
        /// <summary>
        /// Number of items
        /// </summary>
        internal uint dwNumItems;

        /// <summary>
        /// Converted string name
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string tszName;
    }

    #endregion
}
