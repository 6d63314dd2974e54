using System;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2
{
    // Internal Structures
    internal struct STRUCT_INFO
    {
        /// <summary>
        /// Byte counts for the structure header; the native side reads them to check structure
        /// size, and E_IMG_STRUCTSIZE is the result when they do not match.
        /// </summary>
        internal UInt32 dwAllocated;
        internal UInt32 dwUsed;
    }

    /// <summary>
    /// This structure contains all pertinent information about various parameters available to the caller
    /// </summary>
    /// <remarks> dwCapId variable defines which of the values in the union (one of which is a container) is being passed around. </remarks>
    internal struct CAPINFO
    {
        //Header.
        internal STRUCT_INFO StructInfo;
        /// <summary> ID to query for.  Not used by caller at this time </summary>
        internal UInt32 dwCapId;
        /// <summary> Supported or not.  Not used by caller at this time </summary>
        internal bool bSupported;
        /// <summary> Data type </summary>
        internal UInt32 dwDataTypeId;
        /// <summary> Size of data </summary>
        internal UInt32 dwDataSize;
        /// <summary> What's in the container - one of enum CapContainerTypes </summary>
        internal UInt32 dwContainerId;
        /// <summary> Size of the container </summary>
        internal UInt32 dwContainerSize;
        /// <summary> How big can the container be </summary>
        internal UInt32 dwNumItems;
        /// <summary> Not used by caller at this time </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=100)]
        public string tszName;
    };

    /// <summary>
    /// Describes an imaging device found by the device enumeration functions
    /// </summary>
    internal struct IMAGE_FINDINFO
    {
        //Header.
        public STRUCT_INFO StructInfo;
        /// <summary>
        /// Fixed inline character arrays; the sizes define the struct layout and must match the
        /// native definition.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        internal string tszDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string tszFriendlyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string tszRegistryBasePath;
    };

    /// <summary>
    /// The uKeyCodes array must always hold exactly 5 entries when marshalled; dwKeyCount says how
    /// many of them are used.
    /// </summary>
    internal struct ACTIVATORS_INFO
    {
        //Header.
        internal STRUCT_INFO StructInfo;
        //The trigger ID (Trigger_One, Trigger_Two, ...)
        internal UInt32 dwTriggerID;
        //Key code possible values (0xC1, 0xC2, 0xC3 //...)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        internal UInt32[] uKeyCodes;
        //Key count
        internal UInt32 dwKeyCount;
                
        //A handle to be used for event notification
        internal IntPtr hCallbackEvent;
     };

    /// <summary>
    /// Standard Win32 wait codes. Only objects 0 to 6 are named, and an index beyond that casts to
    /// an unnamed value.
    /// </summary>
    internal enum WaitResult : uint
    {
        WAIT_OBJECT_0 = 0,
        WAIT_OBJECT_1,
        WAIT_OBJECT_2,
        WAIT_OBJECT_3,
        WAIT_OBJECT_4,
        WAIT_OBJECT_5,
        WAIT_OBJECT_6,
        /// <summary>
        /// Declared after the object values, but the numeric values are what the code compares.
        /// </summary>
        WAIT_TIMEOUT = 258,
        WAIT_FAILED = 0xFFFFFFFF,
        WAIT_ABANDONED = 0x00000080
    };
    internal enum CaptureState
    {
        None,
        Capture,
        CaptureWait,
    };
    /// <summary>
    /// Action codes taken by the native EventModify; set and reset go through SetEvent and
    /// ResetEvent.
    /// </summary>
    internal enum EventAction : uint
    {
        EVENT_PULSE = 1,
        EVENT_RESET = 2,
        EVENT_SET = 3
    };

    
    /// <summary>
    /// Exposed to the user
    /// Defines keys assigned to the decode trigger
    /// Values of this enum map to those listed in EMDKServicesTypes.h
    /// </summary>
    /// <remarks> Possible values become available as the DED is enabled</remarks>
    public enum Triggers : uint
    {
        /// <summary> Key assigned to the decode trigger occupies position 1 </summary>
        TRIGGER1 = 0x00000100,
        /// <summary> Key assigned to the decode trigger occupies position 2 </summary>
        TRIGGER2 = 0x00000200,
        /// <summary> Key assigned to the decode trigger occupies position 3 </summary>
        TRIGGER3 = 0x00000400,
        /// <summary> Key assigned to the decode trigger occupies position 4 </summary>
        TRIGGER4 = 0x00000800,
        /// <summary> Key assigned to the decode trigger occupies position 5 </summary>
        TRIGGER5 = 0x00001000,
        /// <summary> Key assigned to the decode trigger occupies position 6 </summary>
        TRIGGER6 = 0x00002000,
        /// <summary> Key assigned to the decode trigger occupies position 7 </summary>
        TRIGGER7 = 0x00004000,
        /// <summary> Decode trigger is assigned to ALL possible keys </summary>
        ALLTRIGGERS = 0x0000FFFF,
        /// <summary> Decode trigger is NOT assigned to any key </summary>
        NONE = 0x00000000
    };
}
