using System;

namespace Symbol.WPAN.Bluetooth
{
    /// <summary>
    /// Usefulness of this class is to provide static access to bluetooth enabled profiles.
    /// </summary>
    public enum BTH_ENABLED_PROFILES
    {
        /// <summary>Serial port profile.</summary>
        SERIAL_PORT_PROFILE = 0,
    };
    /// <summary>
    /// These constants are used to program the Bluetooth device connectability and discovereability parameters.
    /// </summary>
    public enum BTH_RADIO_MODE
    {
        /// <summary>Radio mode where Bluetooth device is neither connectable nor discoverable.</summary>
        BTH_POWER_OFF,
        /// <summary>Radio mode where Bluetooth device is connectable but neither discoverable.</summary>
        BTH_CONNECTABLE,
        /// <summary>Radio mode where Bluetooth device is discoverable but not connectable.</summary>
        BTH_DISCOVERABLE,
        /// <summary>Radio mode where Bluetooth device is connectable and also discoverable.</summary>
        BTH_DISCOVERABLE_AND_CONNECTABLE,
        /// <summary>Error occured while determining Radio mode.</summary>
        BTH_ERROR,
    };
    /// <summary>
    /// Indicates device or service is available after searching.
    /// </summary>
    public enum BTH_QUERY_ATTRIBUTES
    {
        /// <summary>Query remote devices that are unauthenticated, 
        /// not remembered and currently connected to the local device.
        /// </summary>
        BTP_DEVICE_NONE = 0x0001,
        /// <summary>Query authenticated devices from the historical list of devices.</summary>
        BTP_DEVICE_AUTHENTICATED = 0x0002,
        /// <summary>Query remote devices are remembered, connected and authenticated 
        /// to the local device.
        /// </summary>
        BTP_DEVICE_REMEMBERED = 0x0004,
        /// <summary>Query devices that are currently physically connected to the local device.</summary>
        BTP_DEVICE_CONNECTED = 0x0008,
        /// <summary>Query devices that include all device types.</summary>
        BTP_DEVICE_ALL = 0x000F
    };

    /// <summary>
    /// Constants representing the Microsoft and Stonestreet One Bluetooth stack.
    /// </summary>
    public enum BTH_STACK
    {
        /// <summary>Microsoft Bluetooth stack.</summary>
        MS_STACK = 0,
        /// <summary>Stone Street One Bluetooth stack.</summary>
        SS_STACK = 1,
    };

    #region BlueSoleil
    /// <summary>
    /// Constants representing the connection attributes.
    /// </summary>
    enum BTP_Connection_Attributes
    {
        /// <summary>
        /// BTP_CONNECTION_ALL is REMEMBERED | ACTIVE.
        /// </summary>
        BTP_CONNECTION_NONE = 0x0000,
        BTP_CONNECTION_REMEMBERED = 0x0001,
        BTP_CONNECTION_ACTIVE = 0x0002,
        BTP_CONNECTION_ALL = 0x0003
    };
    /// <summary>
    /// Connection information is used to connect to remote device. 
    /// Connection ID=0, BTP_Create_Connection() will add one connection and return the ConnectionID (each 
    /// time it becomes 1 more). Then the application use the ConnectionID to call BTP_delete_connection() to delete 
    /// the entry or BTP_connection()  to connect that device.
    /// </summary>
    internal struct BTP_Connection_Info_t
    {
        /// <summary>Numeric handle to the connection information must be 0,
        /// which means a new connection will be added.
        /// </summary>
        public UInt32 ConnectionID;
        /// <summary>BD_ADDR of the remote connection.</summary>
        public BD_ADDR_t BD_ADDR;
        /// <summary>RFCOMM port number of the remote connection.</summary>
        public UInt32 RFCOMMPort;
        /// <summary>Local COM port number that COM port number of the connection is bound to.</summary>
        public Int32 LocalCOMPort;
        /// <summary>Major version number of the remote connection.</summary>
        public byte MajorVersion;
        /// <summary>Minor version number of the remote connection.</summary>
        public byte MinorVersion;
        /// <summary>Constants representing the connection attributes.</summary>
        public UInt16 ConnectionAttributes;
        /// <summary>Profile type currently this library 
        /// supports BTP_PROFILE_SPP/FAX/DUN/LAN.
        /// </summary>
        public BTP_Profile_Type ProfileType;
    }

    #endregion
    #region BlueSoleil
    /// <summary>
    /// Device member includes Class_of_Device, Device Name[249], and BD_ADDR. 
    /// It is returned when the stack founds a remote device. 
    /// And it is filled in BTPCreateConnection() function for further usages.
    /// </summary>
    internal struct BTP_Device_Info_t
    {
        /// <summary>Unique address value of the device.</summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public BD_ADDR_t BD_ADDR;
        /// <summary>Bluetooth Class of Device.</summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public Class_of_Device_t ClassOfDevice;
        /// <summary>Device Attributes are returned filled with bit masks</summary>
        public UInt16 DeviceAttributes;
        /// <summary>Friendly Name of the device.</summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 249)]
        public Byte[] Name;
    }
    /// <summary>
    /// Device query structure is passed to the BTP_FindFirstDevice() function to find 
    /// the matching device that matches the device query criteria.
    /// </summary>
    internal struct BTP_Device_Query_t
    {
        /// <summary>Device attributes sought (Device Attribute bitmasks).</summary>
        public UInt16 DeviceAttributes;
        /// <summary>Timeout period (in seconds).Inquiry timeout is specified in 1.28 * seconds.
        /// Timeout =0  or Max inquiry count = 0 indicates an infinite(continuous) query.
        /// </summary>
        public Byte InquiryTimeout;
    };

    /// <summary>
    /// PIN consists of 16 bytes of data.
    /// </summary>
    internal struct BTP_PIN_Code_t
    {
        public byte PIN_Code0;
        public byte PIN_Code1;
        public byte PIN_Code2;
        public byte PIN_Code3;
        public byte PIN_Code4;
        public byte PIN_Code5;
        public byte PIN_Code6;
        public byte PIN_Code7;
        public byte PIN_Code8;
        public byte PIN_Code9;
        public byte PIN_Code10;
        public byte PIN_Code11;
        public byte PIN_Code12;
        public byte PIN_Code13;
        public byte PIN_Code14;
        public byte PIN_Code15;
    };
    /// <summary>
    /// PIN structure is used to pass the PIN (or PIN Code to incoming connection requests) 
    /// as we described before on the chapter of replying to Authentication.
    /// </summary>
    internal struct BTP_PIN_t
    {
        /// <summary>Function returns the length of PIN ,it range from 0 to 16 in bytes.</summary>
        public UInt32 PINLength;
        /// <summary>If pairing using one of known device as PIN source registered in the historical 
        /// 16 devices list, it returns 16 bytes PIN data,or returns itself for attributes other than REMEMBERED.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] PINCode;
    };

    /// <summary>
    /// Constants representing the type of profile.
    /// </summary>
    internal enum BTP_Profile_Type
    {
        /// <summary>
        /// BTP_PROFILE_UNKNOWN is -1, so the enum's underlying type must remain signed.
        /// </summary>
        BTP_PROFILE_SPP = 0x0000,
        BTP_PROFILE_DUN = 0x0001,
        BTP_PROFILE_FAX = 0x0002,
        BTP_PROFILE_LAN = 0x0003,
        BTP_PROFILE_FILE_TRANSFER = 0x0004,
        BTP_PROFILE_HEADSET = 0x0005,
        BTP_PROFILE_HEADSET_AUDIO_GATEWAY = 0x0006,
        BTP_PROFILE_HANDS_FREE = 0x0007,
        BTP_PROFILE_HANDS_FREE_AUDIO_GATEWAY = 0x0008,
        BTP_PROFILE_UNKNOWN = -1
    };

    /// <summary>
    /// Service information is used to record the information of service.
    /// </summary>
    internal struct BTP_Service_Info_t
    {
        /// <summary>Profile type currently this library supports, BTP_PROFILE_SPP/FAX/DUN/LAN.</summary>
        public BTP_Profile_Type ProfileType;
        /// <summary>Major version number.</summary>
        public byte MajorVersion;
        /// <summary>Minor version number.</summary>
        public byte MinorVersion;
        /// <summary>Service name.</summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 249)]
        public byte[] ServiceName;
        /// <summary>RFCOMM port number.</summary>
        public UInt32 RFCOMMPort;
    };
    /// <summary>
    /// Service query structure is used by the BTP_FindFirstService() to find matching services. 
    /// This structure is a variable length type. The variable portion of this structure 
    /// describes the filtering criteria by service type. Bluetooth service is identified 
    /// by a 128-bit UUID. Thus, it can be filtered per UUID. 
    /// See BTP_Service_Query_t structure (PDA_BlueSoleil section) for the service query structure.
    /// </summary>
    internal struct BTP_Service_Query_t
    {
        /// <summary>BT address of the device, which provides the service.</summary>
        public BD_ADDR_t BD_ADDR;
        /// <summary>Number of ServiceUUID.</summary>
        public UInt16 NumberServiceUUID;
        /// <summary>Filtering condition known to the caller.</summary>
        public IntPtr ipService;
    };
    #endregion
}
