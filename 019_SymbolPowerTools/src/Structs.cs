using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Symbol.PowerTools
{
    #region Core Struct and Enums
    /// <summary>
    /// Leads each native struct. The "STRUCTSIZE" and "INVALID_STRUCT_INFO" result codes indicate
    /// that the native side checks these sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct STRUCT_INFO{
        /// <summary>
        /// These two fields are laid out as consecutive 32-bit values. Do not reorder them or
        /// change their types.
        /// </summary>
        internal uint			dwAllocated;
        internal uint			dwUsed; 
    }

    /// <summary>
    /// Specifies the various scanners. Use the ScanAndPair default 
    /// to allow PowertoolsCE.NET to decide which scanner to use.
    /// </summary>
    public enum SCANNERTYPES{
        /// <summary>
        /// Uses the first available scanner on the device.
        /// </summary>
        FIRSTAVAILABLE,
        /// <summary>
        /// Specifies the laser scanner.
        /// </summary>
        LASER,
        /// <summary>
        /// Specifies the Imager scanner.
        /// </summary>
        IMAGER,
        /// <summary>
        /// Specifies the camera.
        /// </summary>
        CAMERA,
    };

    /// <summary>
    /// Defines the result codes pertaining to scanning, pairing and notification.
    /// </summary>
    public enum ScanAndPairResults :uint {
        ///<summary>Operation was successful.</summary>
        SUCCESS                                     = 0x00000000,
        ///<summary>Unknown Bluetooth error.</summary>
        ERROR_BT_UNKNOWNERROR                       = 0x1FFFFFFF,
        ///<summary>Bluetooth initialization failed.</summary>
        ERROR_BT_INIT                               = 0x10000001,
        ///<summary>Bluetooth pairing failed.</summary>
        ERROR_BT_PAIR                               = 0x10000002,
        ///<summary>Bluetooth registry access failed.</summary>
        ERROR_BT_REGISTRY                           = 0x10000003,
        ///<summary>Bluetooth unpairing failed.</summary>
        ERROR_BT_UNPAIR                             = 0x10000004,
        ///<summary>Insufficient Bluetooth data.</summary>
        ERROR_BT_INSUFFICIENTDATA                   = 0x10000005,
        ///<summary>Bluetooth device not found.</summary>
        ERROR_BT_FINDDEVICEFAIL                     = 0x10000006,
        ///<summary>Bluetooth service not found.</summary>
        ERROR_BT_FINDSERVICEFAIL                    = 0x10000007,
        ///<summary>Bluetooth radio mode error.</summary>
        ERROR_BT_RADIOMODE                          = 0x10000008,
        ///<summary>Bluetooth device is not paired.</summary>
        ERROR_BT_NOTPAIRED                          = 0x10000009,
        ///<summary>Bluetooth data structure size is incorrect.</summary>
        ERROR_BT_STRUCTSIZE                         = 0x1000000A,
        ///<summary>Bluetooth object not created.</summary>
        ERROR_BT_OBJECTNOTCREATED                   = 0x1000000B,
        ///<summary>Invalid Bluetooth data.</summary>
        ERROR_BT_INVALIDDATA                        = 0x1000000C,
        ///<summary>Unknown scanning error.</summary>
        ERROR_SCAN_UNKNOWNERROR                     = 0x2FFFFFFF,
        ///<summary>Unable to open the scanner.</summary>
        ERROR_SCAN_OPEN                             = 0x20000001,
        ///<summary>Unable to enable the scanner.</summary>
        ERROR_SCAN_ENABLE                           = 0x20000002,
        ///<summary>Unable to enable all decoders.</summary>
        ERROR_SCAN_ENABLEALLDECODERSFAILED          = 0x20000003,
        ///<summary>Scanner not found.</summary>
        ERROR_SCAN_FINDSCAN                         = 0x20000004,
        ///<summary>Scanner trigger failed.</summary>
        ERROR_SCAN_TRIGGER                          = 0x20000005,
        ///<summary>Scan read failed.</summary>
        ERROR_SCAN_READ                             = 0x20000006,
        ///<summary>Scanning data structure size is incorrect.</summary>
        ERROR_SCAN_STRUCTSIZE                       = 0x20000007,
        ///<summary>Scanner object not created.</summary>
        ERROR_SCAN_OBJECTNOTCREATED                 = 0x20000008,
        ///<summary>Scanner reader parameters error.</summary>
        ERROR_SCAN_READERPARAMS                     = 0x20000009,
        ///<summary>Scan read timed out.</summary>
        ERROR_SCAN_READTIMEOUT                      = 0x2000000A,
        ///<summary>Scanned data length is invalid.</summary>
        ERROR_SCAN_INVALIDDATALEN                   = 0x2000000B,
        ///<summary>Scanned data is invalid.</summary>
        ERROR_SCAN_INVALIDDATA                      = 0x2000000C,
        ///<summary>Unable to disable the scanner.</summary>
        ERROR_SCAN_DISABLE                          = 0x2000000D,
        ///<summary>Unable to close the scanner.</summary>
        ERROR_SCAN_CLOSE                            = 0x2000000E,
        ///<summary>Unable to allocate the scan buffer.</summary>
        ERROR_SCAN_ALLOCATEBUFFER                   = 0x2000000F,
        ///<summary>Notification device not found.</summary>
        ERROR_NOTIFY_FIND                           = 0x30000001,
        ///<summary>Notification type not supported.</summary>
        ERROR_NOTIFY_NOTSUPPORTED                   = 0x30000002,
        ///<summary>Notification data structure size is incorrect.</summary>
        ERROR_NOTIFY_STRUCTSIZE                     = 0x30000003,
    };
    #endregion Core Struct and Enums



    #region Scanning Struct and Enums

    /// <summary>
    /// Field order and sizes must match the native structure exactly. LayoutKind.Sequential keeps
    /// the declared order when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SCAN_INFO{
        internal STRUCT_INFO		StructInfo; 
        internal SCANNERTYPES		scannerType;
        internal TRIGGERTYPES       triggerType;
        internal SCANNEDDATATYPES   scannedDataType;
        /// <summary>
        /// Milliseconds, from ScanInfo.ScanTimeout. Zero may block forever.
        /// </summary>
        internal uint				dwScanTimeout;

        /// <summary>
        /// On Windows CE, CharSet.Auto means Unicode, so SizeConst counts characters rather than
        /// bytes.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 124 )] 
        internal string szScannedData; // 123 chars + NULL termination
    }


    /// <summary>
    /// Specifies the various trigger modes during scanning.
    /// </summary>
    public enum TRIGGERTYPES{
        /// <summary>
        /// User is required to press the power tools button to trigger a scan.
        /// </summary>
        MANUAL,
        /// <summary>
        /// No user action is required and a PowerTools request will trigger a scan.
        /// </summary>
        AUTO,
    };

    /// <summary>
    /// Specifies the various barcode related data types.
    /// </summary>
    public enum SCANNEDDATATYPES{
        /// <summary>
        /// Use ScanAndPair default to allow PowerToolsCE.NET to decide which data to use.
        /// </summary>
        UNSPECIFIED, // if unspecified and MSG_INFO.m_ScanTimeout is not 0, last dat ascanned shall be used
        /// <summary>
        /// Bluetooth address.
        /// </summary>
        BTADDRESS,
        /// <summary>
        /// Bluetooth friendly name.
        /// </summary>
        BTNAME,
    };
    #endregion Scanning Struct and Enums


    #region Bluetooth Struct and Enums
    /// <summary>
    /// The fixed buffers below give this struct a set size, so changing any SizeConst changes the
    /// layout the native side expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct PAIR_INFO
    {
        internal STRUCT_INFO		StructInfo; 
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 13 )] 
        internal string szBTAddress; // 12 byte + NULL	
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 125 )] 
        internal string szBTName;// 124 byte + NULL
        /// <summary>
        /// This is a raw byte array, not a string, so the PIN is passed without any character
        /// conversion.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] szPIN; // <= 15 bytes + NULL
        /// <summary>
        /// Both ports are signed 32-bit values, matching BluetoothInfo.LocalComPort and RFCOMMPort.
        /// </summary>
        internal Int32 LocalCOMPort;
        internal Int32 RFCOMMPort;
    }
    #endregion Bluetooth Struct and Enums


    #region Notification Struct and Enums
    /// <summary>
    /// Specifies the various notification types during pair or unpair.
    /// </summary>
    public enum NOTIFYTYPES{
        /// <summary>
        /// No notification type.
        /// </summary>
        NONE, 
        /// <summary>
        /// Specifies the beeper only notifications.
        /// </summary>
        BEEPER,
    } ;


    /// <summary>
    /// StructInfo must stay first, ahead of the notify type and the embedded window info.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct NOTIFY_INFO{
        internal STRUCT_INFO		StructInfo; 
        internal NOTIFYTYPES		notifyType;
        /// <summary>
        /// This embedded struct is stored inline, not as a pointer, so its full size counts toward
        /// NOTIFY_INFO.
        /// </summary>
        internal MESSAGEWINDOW_INFO messageWindowInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct MESSAGEWINDOW_INFO
    {
        /// <summary>
        /// Four unsigned 32-bit edges in left, top, right, bottom order.
        /// </summary>
        internal RECT rect; // defines foreground app's window on which messages can be displayed 
        /// <summary>
        /// Each message buffer holds 50 characters plus a terminator. Longer text is cut off when
        /// marshaled.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 25 )] 
        internal string Caption; // 24 byte + NULL	
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string ScannerReadyMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string ScanSuccessMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string ScanFailedMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string DiscoveryInProgressMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string DiscoveryFailedMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string DiscoverySuccessMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string PairInProgressMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string PairSuccessMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string PairFailedMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string UnPairSuccessMessage;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 51 )] 
        internal string UnPairFailedMessage;
    } 

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct RECT {
        internal UInt32  dwLeft;
        internal UInt32  dwTop;
        internal UInt32  dwRight;
        internal UInt32  dwBottom;
    }
    #endregion Notification Struct and Enums


    #region Locate and Launch section
    /// <summary>
    /// Native GPS position. The altitude is a 4-byte float placed between the doubles and the
    /// counts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LAL_GPS_POSITION {
        internal double dblLatitude;
        internal double dblLongitude;
        internal float	flAltitudeWRTSeaLevel;
        internal UInt32 dwSatelliteCount;
        internal UInt32 dwSatellitesInView;
    };
    /// <summary>
    /// The values below 6 and 0xFFFFFFFF are service states. 100 sits apart from them as a separate
    /// stabilized state.
    /// </summary>
    internal enum LAL_GPS_STATUS : uint {
        SERVICE_STATE_OFF			= 0,
        SERVICE_STATE_ON			= 1,
        SERVICE_STATE_STARTING_UP	= 2,
        SERVICE_STATE_SHUTTING_DOWN	= 3,
        SERVICE_STATE_UNLOADING		= 4,
        SERVICE_STATE_UNINITIALIZED	= 5,
        SERVICE_STATE_UNKNOWN		= 0xFFFFFFFF,
        LAL_STATE_STABILIZED        = 100,
    };

    /// <summary>
    /// Sent when an action is registered. The Action fields map onto it one to one, with the delay
    /// and count converted from Int32 to UInt32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LAL_REGISTER {
        internal STRUCT_INFO			structInfo;
        /// <summary>
        /// Receives Action.m_ActionNotifyHandle so the native side can signal that a result is
        /// ready.
        /// </summary>
        internal IntPtr                 hActionNotifyEventHandle;
        internal double                 nLatitude;
        internal double                 nLongitude;
        internal double                 nRange;
        /// <summary>
        /// Enum-typed fields marshal as their underlying int, so their numeric values are part of
        /// the native contract.
        /// </summary>
        internal LAL_ACTION_WHEN		when;
        internal LAL_ACTION_ID			actionID;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 512 )]
        internal string					szActionString;
        /// <summary>
        /// Signed values are reinterpreted here, so a negative Int32 delay or count becomes a large
        /// unsigned value.
        /// </summary>
        internal UInt32                 dwActionDelay;
        internal UInt32                 dwActionExecutionCount;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )] 
        internal string					szFriendlyName;
    }
    /// <summary>
    /// Defines the when specifier to describe the action.
    /// </summary>
    public enum LAL_ACTION_WHEN :int {
        /// <summary>
        /// Not supported. Defaults to Move_In_Range.
        /// </summary>
        UNDEFINED		= 0,    
        /// <summary>
        /// <b>Default notification for all supported actions. </b>
        /// Moving in towards target, where in the action gets launched as the GPS state of the device transitions into the target circle.
        /// </summary>
        MOVE_IN_RANGE	= 1,
        /// <summary>
        /// <b>Not Supported </b>Moving away from AOI once the device is inside the AOI.
        /// </summary>
        MOVE_OUT_RANGE  = 3,	    
    };

    /// <summary>
    /// Defines the result types of a registered action.
    /// </summary>
    public enum LAL_ACTION_RESULT :int {
        /// <summary>
        /// Action was initiated.
        /// </summary>
        INITIATED       = 0,
        /// <summary>
        /// Action was completed.
        /// </summary>
        COMPLETED       = 1,
        /// <summary>
        /// Action failed.
        /// </summary>
        FAILED          = 2,
        /// <summary>
        /// Action was updated.
        /// </summary>
        UPDATED         = 3,
    };

    /// <summary>
    /// Has the same leading layout as LAL_REGISTER, but starts with the registration handle instead
    /// of StructInfo and adds the result fields at the end.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LAL_RESULT {
        internal IntPtr                 hRegisterHandle;
        internal double                 nLatitude;
        internal double                 nLongitude;
        internal double                 nRange;
        internal LAL_ACTION_WHEN		when;
        internal LAL_ACTION_ID			actionID;
        [ MarshalAs( UnmanagedType.ByValTStr, SizeConst = 512 )]
        internal string					szActionString;
        internal UInt32                 dwActionDelay;
        internal UInt32                 dwActionExecutionCount;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )] 
        internal string					szFriendlyName;
        /// <summary>
        /// The values of LAL_ACTION_RESULT are read from native memory as ints, so they must not be
        /// renumbered.
        /// </summary>
        internal LAL_ACTION_RESULT      result;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 512 )]
        internal string					szResultString;
    }
    /// <summary>
    /// Defines the error constants pertaining to locate and launch.
    /// </summary>
    public enum LocateAndLaunchResults :uint {
        ///<summary>Locate and Launch Operation was successful.</summary>
        LAL_SUCCESS				                    = 0x00000000,
        ///<summary>Not supported.</summary>
        LAL_ERROR_NOT_SUPPORTED						= 0x00000001,
        ///<summary>Hardware does not support GPS.</summary>
        LAL_ERROR_GPS_NOTSUPPORTED					= 0x00000002,    
        ///<summary>Not supported.</summary>
        LAL_ERROR_WWAN_NOTSUPPORTED					= 0x00000003,
        ///<summary>Not supported.</summary>
        LAL_ERROR_WLAN_NOTSUPPORTED					= 0x00000004,
        ///<summary>Not supported.</summary>
        LAL_ERROR_WPAN_NOTSUPPORTED					= 0x00000005,
        ///<summary>Unable to create event for receiving location data.</summary>
        LAL_ERROR_CREATEEVENT_LOCATIONDATA			= 0x00000065,
        ///<summary>Unable to create event for receiving state change.</summary>
        LAL_ERROR_CREATEEVENT_STATECHANGE			= 0x00000066,
        ///<summary>Unable to open GPS device (in use).</summary>
        LAL_ERROR_GPS_OPEN_FAILED					= 0x00000067,
        ///<summary>Unable to open previously opened GPS device.</summary>
        LAL_ERROR_GPS_NOT_OPENED					= 0x00000068,    
        ///<summary>An attempt is made to register an already registered action.</summary>
        LAL_ERROR_ACTION_ALREADY_REGISTERED			= 0x00000069,
        ///<summary>Action information not available for unregistration.</summary>
        LAL_ERROR_ACTION_NOT_FOUND					= 0x0000006A,       
        ///<summary>LAL data structure not initialized correctly.</summary>
        LAL_ERROR_INVALID_STRUCT_INFO				= 0x0000006B,
        ///<summary>Handle not available for unregistration</summary>
        LAL_ERROR_NULL_HANDLE                       = 0x0000006F,
        ///<summary>Action already associated with the application</summary>
        LAL_ERROR_DUPLICATE_FRIENDLYNAME            = 0x00000070,
        ///<summary>Information not available.</summary>
        LAL_ERROR_NOTINLIST						    = 0x000001F4,
        ///<summary>Generic error.</summary>
        LAL_ERROR_GENERIC							= 0x0000FFFF
    };
    #endregion Locate and Launch section


    #region Action Struct and Enums
    /// <summary>
    /// Defines the action types for LAL registration over GPS and other sensor inputs.
    /// </summary>
    public enum LAL_ACTION_ID :int {
        /// <summary>
        /// Autoenables WWAN device radio.
        /// </summary>
        ENABLE_WWAN						        = 0x00000000,
        /// <summary>
        /// Autodisables WWAN device radio.
        /// </summary>
        DISABLE_WWAN						    = 0x00000001,
        /// <summary>
        /// Autoenables WLAN device radio.
        /// </summary>
        ENABLE_WLAN						        = 0x00000002,
        /// <summary>
        /// Autodisables WLAN device radio.
        /// </summary>
        DISABLE_WLAN						    = 0x00000003,
        /// <summary>
        /// Autoenables WPAN device radio, and sets connectable mode.
        /// </summary>
        ENABLE_WPAN_CONNECTABLE			        = 0x00000004,
        /// <summary>
        /// Autoenables WPAN device radio, and sets discoverable mode.
        /// </summary>
        ENABLE_WPAN_DISCOVERABLE			    = 0x00000005,
        /// <summary>
        /// Autoenables WPAN device radio, and sets discoverable and connectable mode.
        /// </summary>
        ENABLE_WPAN_DISCOVERABLE_AND_CONNECTABLE  = 0x00000006,
        /// <summary>
        /// Autodisables WPAN device radio.
        /// </summary>
        DISABLE_WPAN						    = 0x00000007,
        /// <summary>
        /// Run an application defined in action string
        /// </summary>
        RUN_APPLICATION                         = 0x0000000D,
        /// <summary>
        /// Starts the location API and returns the current location </summary>
        TRACK_SYSTEM                            = 0x00000010,
        /// <summary>
        /// Invalid action
        /// </summary>
        NOTIFY_ONLY						        = 1000,
        /// <summary>
        /// Bug case where action type is not set. Action registration will not be successful.
        /// </summary>
        UNDEFINED						        = 0x0000FFFF
    };
    #endregion Action Struct and Enums


    #region Kernel Structs and Enums

    /// <summary>
    /// Values for a native event operation: 1 pulse, 2 reset, 3 set.
    /// </summary>
    internal enum EventAction :uint{
        EVENT_PULSE             = 0x00000001,
        EVENT_RESET             = 0x00000002,
        EVENT_SET               = 0x00000003,
    };

    /// <summary>
    /// Wait return codes. WAIT_OBJECT_1 means the second handle in a multiple-object wait, and 258
    /// is the timeout code.
    /// </summary>
    internal enum WaitResult :uint {
        WAIT_OBJECT_0           = ((0)+0x00000000),
        WAIT_OBJECT_1           = ((0)+0x00000001),
        WAIT_TIMEOUT            = 258,
        WAIT_ABANDONED          = ((0x00000080)+0x00000000),
        WAIT_FAILED             = 0xFFFFFFFF,
    };

    #endregion Kernel Structs and Enums

}
