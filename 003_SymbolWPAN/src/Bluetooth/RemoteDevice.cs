using System;
using System.Text;
using System.Runtime.InteropServices;
using Symbol.WPAN.Bluetooth;

namespace Symbol.WPAN.Bluetooth
{
    /// <summary>
    /// The RemoteDevice class provides all the properties 
    /// and methods for manipulating the remote bluetooth device.
    /// Each instance of this class maps to a single remote bluetooth device.
    /// To use the RemoteDevice class, you will need to use the Bluetooth.RemoteDevices
    /// class to refresh the list of the remote bluetooth devices.Each instance of this 
    /// class maps to a single remote bluetooth device. 
    /// Once in the remote devices list, the user can read the name of
    /// the remote bluetooth device and address.
    /// Note that the remote device, however, should have the bluetooth 
    /// device ON and in Discoverable mode for the Wireless 
    /// Personal Area Network API to discover it.
    /// </summary>
    public class RemoteDevice
    {
        internal const uint GENERIC_READ = 0x80000000;
        internal const uint GENERIC_WRITE = 0x40000000;
        /// <summary>
        /// With OPEN_EXISTING, CreateFile fails instead of creating anything when the port device
        /// does not exist.
        /// </summary>
        internal const uint OPEN_EXISTING = (uint) 3;
        //Flag to determine whether this is a custom device or not.
        internal bool m_IsCustomDevice = false;
        //The name of the remote device.
        internal String m_Name;
        //The bluetooth address of the remote device.
        internal String m_Address;
        //The connection information - set only for custom devices using services.
        internal BTP_Connection_Info_t m_ConnectionInfo;
        //The service name of the remote device.
        internal String m_ServiceName;
        //variable to determine whether this remote device is paired or not.
        internal bool m_IsPaired;
        //The pin used to authenticate this remote device.
        internal String m_Pin = String.Empty;
        //The handle to the windows-ce device driver for the COM Port associated with this remote device.
        private System.IntPtr m_hFile = System.IntPtr.Zero;
        /// <summary>
        /// Milliseconds. The value takes effect through SetCommTimeouts on each Read and Write, not
        /// when it is set.
        /// </summary>
        private uint m_ReadTimeout = 5000;
        private uint m_WriteTimeout = 5000;
        //holds a reference to the bluetooth class.
        internal Bluetooth m_Bluetooth;
        //set to true if the port is open else set to false.
        bool m_PortOpened = false;
        internal ClassOfDevice m_ClassOfDevice;
        /// <summary>
        /// -1 means no RFCOMM port was given. Pair copies the port to the listed device only when
        /// it differs from -1.
        /// </summary>
        internal int m_nRFCOMMPort = -1;
        internal System.IntPtr m_hRegDevice = System.IntPtr.Zero;
        internal MsBluetooth.PORTEMUPortParams m_portParams = new MsBluetooth.PORTEMUPortParams();
        /// <summary>
        /// Forms the device name in OpenPort, so it must be set before the port is opened. Example:
        /// 5 opens "COM5:".
        /// </summary>
        internal int m_LocalPort = -1;
        /// <summary>
        /// This structure is used to configure the timeout parameters 
        /// for a communication (COM) resource.
        /// </summary>
        internal struct COMMTIMEOUTS
        {
            /// <summary>
            /// Field order and width must match the native COMMTIMEOUTS layout of five 32-bit
            /// values, since the struct is passed by reference to SetCommTimeouts.
            /// </summary>
            public uint ReadIntervalTimeout;
            public uint ReadTotalTimeoutMultiplier;
            public uint ReadTotalTimeoutConstant;
            public uint WriteTotalTimeoutMultiplier;
            public uint WriteTotalTimeoutConstant;
        }
        /// <summary>
        /// Opens a communication resource. Similar to CeCreateFile.
        /// See Platform Builder for more details.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern System.IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, System.IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, System.IntPtr hTemplateFile);
        /// <summary>
        /// Writes data to an open communication resource. Similar to CeWriteFile.
        /// See Platform Builder for more details.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern bool WriteFile(System.IntPtr hFile, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]Byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, int lpOverlapped);
        /// <summary>
        /// Reads data from an open communication resource. Similar to CeReadFile.
        /// See Platform Builder for more details.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern bool ReadFile(System.IntPtr hFile, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]Byte[] lpBuffer, int nNumberOfBytesToRead, ref int nNumberOfBytesRead, int lpOverlapped);
        /// <summary>
        /// Closes an open object handle. Similar to CeCloseHandle
        /// See Platform Builder for more details.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern bool CloseHandle(System.IntPtr hObject);
        /// <summary>
        /// Sets the time-out parameter. The API methods which require
        /// this parameter are not exposed in the .NET compact
        /// framework. We need to define our own structure    
        /// and then call this method to be able to set the time-out.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern bool SetCommTimeouts(System.IntPtr hFile, ref COMMTIMEOUTS lpTimeouts);
        /// <summary>
        /// Creates a remote device from its name, its bluetooth address
        /// and the name of the service to connect to.
        /// Either the name or the address must be given. The address may be
        /// written as twelve hexadecimal digits or as XX:XX:XX:XX:XX:XX.
        /// </summary>
        public RemoteDevice(String Name, String Address, String ServiceName)
        {
            CheckNameOrAddress(Name, Address);
            m_Address = NormalizeAddress(Address);
            // A null name is stored as "", so Name never returns null.
            m_Name = (null != Name) ? Name : "";
            // m_nRFCOMMPort keeps -1 here, which Pair reads as no port to copy.
            m_ServiceName = (null != ServiceName) ? ServiceName : "";
            m_ConnectionInfo = new BTP_Connection_Info_t();
            m_ClassOfDevice = new ClassOfDevice();
        }
        /// <summary>
        /// Creates a remote device from its name, its bluetooth address
        /// and the RFCOMM port to connect to.
        /// Either the name or the address must be given. The address may be
        /// written as twelve hexadecimal digits or as XX:XX:XX:XX:XX:XX.
        /// </summary>
        public RemoteDevice(String Name, String Address, uint RFCOMMPort)
        {
            CheckNameOrAddress(Name, Address);
            m_Address = NormalizeAddress(Address);
            m_Name = (null != Name) ? Name : "";
            // The cast to int wraps 4294967295 to -1, the same value that marks no port given.
            // m_ServiceName stays null with this constructor.
            m_nRFCOMMPort = (int)RFCOMMPort;
            m_ConnectionInfo = new BTP_Connection_Info_t();
            m_ClassOfDevice = new ClassOfDevice();
        }
        /// <summary>
        /// Throws if neither a name nor an address was given.
        /// </summary>
        private static void CheckNameOrAddress(String Name, String Address)
        {
            // An empty string counts the same as null, so at least one of the two must hold a
            // character.
            if ((null == Name || Name == "") && (null == Address || Address == ""))
            {
                throw new System.Exception("RemoteDevice Constructor : " + Resources.GetString("ERROR_REMOTEDEVICE_CREATEFAIL"));
            }
        }
        /// <summary>
        /// Validates the address and returns it in upper case with
        /// colons between the bytes. An empty or null address yields "".
        /// </summary>
        private static String NormalizeAddress(String Address)
        {
            // An empty address is allowed when a name was given. Pair then looks the address up by
            // name.
            if (null == Address || Address == "")
            {
                return "";
            }
            // Without colons the address must be exactly twelve hex digits. Upper-casing first
            // lets lower-case digits pass the check.
            if (-1 == Address.IndexOf(":"))
            {
                Address = Address.ToUpper();
                if (Address.Length != 12)
                {
                    throw new System.Exception("RemoteDevice Constructor : " + Resources.GetString("ERROR_INCORRECTADDRESSFORMAT"));
                }
                for (int i = 0; i < Address.Length; ++i)
                {
                    if (-1 == "0123456789ABCDEF".IndexOf(Address[i]))
                    {
                        throw new System.Exception("RemoteDevice Constructor : " + Resources.GetString("ERROR_INCORRECTADDRESSFORMAT"));
                    }
                }
                // Each Insert lengthens the string by one, so each next byte boundary is three
                // characters on. The colons go at 2, 5, 8, 11 and 14. Example: 0012a1b2c3d4
                // becomes 00:12:A1:B2:C3:D4, which is 17 characters.
                for (int i = 2; i < 15; i += 3)
                {
                    Address = Address.Insert(i, ":");
                }
            }
            else if (Address.Length != 17)
            {
                // A colon form must already be 17 characters, the same length the twelve-digit
                // form reaches after insertion.
                throw new System.Exception("RemoteDevice Constructor : " + Resources.GetString("ERROR_INCORRECTADDRESSFORMAT"));
            }
            return Address.ToUpper();
        }
        /// <summary>
        /// This property returns the name of 
        /// the remote bluetooth device.
        /// This is a read only property. 
        /// </summary>
        public String Name
        {
            get
            {
                return m_Name;
            }
        }
        /// <summary>
        /// This property indicates whether
        /// the remote device is paired or not.
        /// This is a read only property.
        /// </summary>
        public bool IsPaired
        {
            get
            {
                return m_IsPaired;
            }
        }
        /// <summary>
        /// This method returns the bluetooth
        /// address of the remote device. 
        /// This is read only property.
        /// </summary>
        public String Address
        {
            get
            {
                return m_Address;
            }
        }
        /// <summary>
        /// This method returns the service name
        /// associated with this remote device.
        /// </summary>
        public String ServiceName
        {
            get
            {
                return m_ServiceName;
            }
        }
        /// <summary>
        /// This methods returns true if the port
        /// associated with this remote device is open.
        /// </summary>
        public bool IsComPortOpened
        {
            get
            {
                return m_PortOpened;
            }
        }

        /// <summary>
        /// OpenPort reads this value only when it creates the handle. Changing it while the port is
        /// open takes effect only after ClosePort and a new OpenPort.
        /// </summary>
        public int LocalComPort
        {
            get
            {
                return m_LocalPort;
            }
            set
            {
                m_LocalPort = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that sets the time, 
        /// in milliseconds, before a time-out occurs when a read operation does not finish.
        /// This property applies to every pairing in this instance.
        /// The default value is 5000.
        /// </summary>
        public uint ReadTimeout
        {
            get
            {
                return m_ReadTimeout;
            }
            set
            {
                m_ReadTimeout = value;
            }
        }

        public uint WriteTimeout
        {
            get
            {
                return m_WriteTimeout;
            }
            set
            {
                m_WriteTimeout = value;
            }
        }

        public int RFCOMMPort
        {
            get
            {
                return m_nRFCOMMPort;
            }
        }

        /// <summary>
        /// This returns the same object that SetClassofDevice writes into, so its values change
        /// whenever the class is set again.
        /// </summary>
        public ClassOfDevice ClassOfDevice
        {
            get
            {
                return m_ClassOfDevice;
            }
        }

        /// <summary>
        /// This property indicates whether this is a custom device.
        /// </summary>
        public bool IsCustomDevice
        {
            get
            {
                return m_IsCustomDevice;
            }
        }

        /// <summary>
        /// This method can be used to pair the 
        /// locally selected bluetooth device with 
        /// the remote bluetooth device.
        /// Make sure that the remote device is available.
        /// This method does not take any authentication pin.
        /// </summary>
        public void Pair()
        {
            Pair(String.Empty);
        }//end of pair
        /// <summary>
        /// This method can be used to pair the 
        /// locally selected bluetooth device with 
        /// the remote bluetooth device.
        /// Make sure that the remote device
        /// is available.
        /// This method should be used if the remote 
        /// device requires authentication pin.
        /// </summary>
        public void Pair(String AuthenticationPIN)
        {
            // The constructors do not set m_Bluetooth, and without it there is no stack to pair
            // through.
            if (null == m_Bluetooth)
            {
                //This RemoteDevice object was not created by us.
                //It was created by the user application.
                throw new System.Exception("Pair : " + Resources.GetString("ERROR_PAIR_FAIL_REMOTEDEVICE_NOTINLIST"));
            }
            bool bFound = false;
            //First, we need to check if this is a valid remote
            //device in our list of remote devices or not.
            for (int i = 0; i < m_Bluetooth.RemoteDevices.m_RemoteDevices.Count; ++i)
            {
                // Both Name and Address must equal those of a listed entry. For an entry listed
                // without an address, both sides compare as "".
                if (this.Name == ((RemoteDevice)m_Bluetooth.RemoteDevices.m_RemoteDevices[i]).Name)
                {
                    if (this.Address == ((RemoteDevice)m_Bluetooth.RemoteDevices.m_RemoteDevices[i]).Address)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            if (false == bFound)
            {
                //This RemoteDevice object was not created by us.
                //It was created by the user application.
                throw new System.Exception("Pair : " + Resources.GetString("ERROR_PAIR_FAIL_REMOTEDEVICE_NOTINLIST"));
            }
            // The radio is enabled even when the device turns out below to be paired already.
            if (false == m_Bluetooth.IsEnabled)
            {
                //acquire the bluetooth resources.
                m_Bluetooth.Enable();
            }//end of if
            //check if this device is already paired.
            if (true == this.m_IsPaired)
            {
                // An already paired device returns here, so a new PIN is not applied. UnPair first
                // to pair it again.
                return;
            }//end of if
            // Without an address the stack has nothing to pair with. The list is therefore
            // refreshed for this name alone, and the listed entry, not this instance, is paired.
            if (this.Address == "")
            {
                //we need to first refresh the list.
                //we want to refresh only for the current
                //device. If we refresh for all the devices,
                //the user might get new list before he finds
                //this device and pairs it.
                m_Bluetooth.RemoteDevices.m_SearchDeviceName = this.Name;
                m_Bluetooth.RemoteDevices.Refresh();
                //get the latest address from the remote devices list.
                for (int i = 0; i < m_Bluetooth.RemoteDevices.Length; ++i)
                {
                    if (m_Bluetooth.RemoteDevices[i].Name == this.Name)
                    {
                        if (m_Bluetooth.RemoteDevices[i].Address == "")
                        {
                            throw new System.Exception("Pair : " + Resources.GetString("ERROR_REMOTEDEVICENOTAVAILABLE"));
                        }//end of if
                        // Settings from this instance are carried over to the fresh entry before
                        // pairing. The RFCOMM port and service name are copied only when this
                        // instance has one.
                        m_Bluetooth.RemoteDevices[i].m_LocalPort = this.m_LocalPort;
                        if (-1 != m_nRFCOMMPort)
                        {
                            m_Bluetooth.RemoteDevices[i].m_nRFCOMMPort = m_nRFCOMMPort;
                        }
                        if (String.Empty != this.m_ServiceName)
                        {
                            m_Bluetooth.RemoteDevices[i].m_ServiceName = m_ServiceName;
                        }
                        m_Bluetooth.RemoteDevices[i].m_Pin = AuthenticationPIN;
                        //pair this device using the latest address.
                        m_Bluetooth.m_TheBluetoothStack.Pair(m_Bluetooth.RemoteDevices[i]);
                        //The user might want to call pair more than once with a call to Unpair
                        //in between. We do not want to pair all over again.
                        m_Bluetooth.RemoteDevices[i].m_IsPaired = true;
                        // Both objects are marked paired, but this instance keeps its empty
                        // Address.
                        m_Pin = AuthenticationPIN;
                        this.m_IsPaired = true;
                        break;
                    }
                }
            }
            else
            {
                //Set the pin property that can be used to authenticate this 
                //remote device.
                m_Pin = AuthenticationPIN;
                //Superimpose the security settings for this device on the 
                //default security settings for the device as stored in 
                //the release 4 registry.
                m_Bluetooth.m_TheBluetoothStack.Pair(this);
                // Set only after the stack call returns, so a throw from Pair leaves the device
                // unpaired and a later call retries.
                this.m_IsPaired = true;
            }//end of if - else
        }//end of Pair
        /// <summary>
        /// This method is used to open a
        /// com port between the local bluetooth
        /// device and the remote bluetooth device. 
        /// Once the com port is opened using this method,
        /// the user can use the Read and Write methods
        /// to transfer data.
        /// Note that the user should call the Pair method
        /// before he can call this method successfully.
        /// </summary>
        public void OpenPort()
        {
            if (false == m_IsPaired)
            {
                throw new System.Exception("OpenPort : " + Resources.GetString("ERROR_OPENPORT_FAIL_REMOTEDEVICENOTPAIRED"));
            }//end of if
            //Bugfix for PTR RWIA-IA2-3H7KP1. Don't want the user to re-open port.
            if (true == m_PortOpened)
            {
                // Returning keeps the existing handle. Another CreateFile would overwrite m_hFile
                // and lose the open handle.
                return;
            }
            // Share mode 0 asks for exclusive access, so the port fails to open while another
            // handle holds it.
            m_hFile = CreateFile("COM" + m_LocalPort + ":", RemoteDevice.GENERIC_READ | RemoteDevice.GENERIC_WRITE,
                0, System.IntPtr.Zero, RemoteDevice.OPEN_EXISTING, 0, System.IntPtr.Zero);
            // Both zero and -1 are treated as a failed open. The error code is readable because
            // the import sets SetLastError.
            if ((m_hFile == System.IntPtr.Zero) || (m_hFile.ToInt32() == -1))
            {
                throw new System.Exception("OpenPort : " + Resources.GetString("ERROR_OPENPORT_FAIL") + " : " + Marshal.GetLastWin32Error());
            }
            // if no exceptions either end of this is (client/server) is opened o initialized => mark the port as opened.
            m_PortOpened = true;
        }//end of OpenPort
        /// <summary>
        /// This method closes the port between the local
        /// and remote bluetooth devices after it was opened
        /// using the OpenPort method.
        /// Note that the user needs to call OpenPort
        /// method before he can use this method successfully.
        /// </summary>
        public void ClosePort()
        {
            if (false == m_PortOpened)
            {
                return;
            }//end of if
            // If CloseHandle fails, the exception leaves m_PortOpened true and m_hFile unchanged.
            if (false == CloseHandle(m_hFile))
            {
                throw new System.Exception("ClosePort : " + Resources.GetString("ERROR_CLOSEPORT_FAIL") + " : " + Marshal.GetLastWin32Error());
            }
            //Fixed bug PTR RWIA-C44GWR.
            m_hFile = System.IntPtr.Zero;
            // Clearing the handle and the flag together lets the next OpenPort create a new
            // handle.
            m_PortOpened = false;
        }//end of ClosePort
        /// <summary>
        /// This method unpairs this remote
        /// bluetooth device from our local
        /// bluetooth device.
        /// If this device is not paired
        /// or if there are any problems
        /// unpairing it, an exception
        /// is thrown.
        /// </summary>
        public void UnPair()
        {
            // Calling this on an unpaired device does nothing and throws nothing.
            if (false == m_IsPaired)
            {
                return;
            }
            // The flag is cleared only after the stack call returns, so a throw leaves the device
            // marked paired.
            m_Bluetooth.m_TheBluetoothStack.Unpair(this);
            m_IsPaired = false;
        }//end of unpair
        /// <summary>
        /// Reads a specified number of bytes from an open connection to the
        /// remote bluetooth device. This method should be used only after the
        /// user has already paired this device and has opened
        /// the port successfully.
        /// </summary>
        public byte[] Read(int NumberOfBytesToRead)
        {
            // Opening here means a Read on an unpaired device fails with the OpenPort error, not a
            // read error.
            if (false == m_PortOpened)
            {
                this.OpenPort();
            }//end of if
            // Allocated at full size. A negative count throws here before any I/O.
            Byte[] StreamData = new Byte[NumberOfBytesToRead];
            int nNumberOfBytesRead = -1;
            COMMTIMEOUTS pTimeouts = new RemoteDevice.COMMTIMEOUTS();
            // With a 100 ms interval, a read ends once the gap between two received bytes exceeds
            // that. Because the multiplier is 0, the whole read is bounded by ReadTimeout alone.
            // Example: with the default 5000 ms and 64 bytes asked for, the call returns within
            // about 5 seconds with whatever arrived.
            pTimeouts.ReadIntervalTimeout = (uint)100;
            pTimeouts.ReadTotalTimeoutConstant = m_ReadTimeout;
            pTimeouts.ReadTotalTimeoutMultiplier = (uint)0;
            pTimeouts.WriteTotalTimeoutConstant = m_WriteTimeout;
            pTimeouts.WriteTotalTimeoutMultiplier = (uint)0;
            // Both read and write timeouts are applied before every call, because ReadTimeout and
            // WriteTimeout may have changed since the last one. The handle keeps whichever values
            // were set last.
            SetCommTimeouts(m_hFile, ref pTimeouts);
            if (false == ReadFile(m_hFile, StreamData, NumberOfBytesToRead, ref nNumberOfBytesRead, 0))
            {
                throw new System.Exception("Read : " + Resources.GetString("ERROR_READ_FAIL") + " : " + Marshal.GetLastWin32Error());
            }
            // A timed-out read still succeeds, so the array is cut down to the bytes actually
            // received. Example: 64 requested and 10 received returns a 10-byte array, and none
            // received returns an empty array.
            if (nNumberOfBytesRead < NumberOfBytesToRead)
            {
                Byte[] StreamDataPartial = new Byte[nNumberOfBytesRead];
                for (int i = 0; i < nNumberOfBytesRead; i++)
                    StreamDataPartial[i] = StreamData[i];
                return StreamDataPartial;
            }
            return StreamData;
        }//end of Read
        /// <summary>
        /// Reads a specified number of bytes from an open connection with
        /// the remote bluetooth device. This method should be used only after the
        /// user has already paired this device and has opened the port
        /// successfully.
        /// This method takes a ReadTimeout value that is stored in the
        /// ReadTimeout property before the read is done.
        /// </summary>
        public byte[] Read(int NumberOfBytesToRead, uint ReadTimeout)
        {
            // The timeout is stored, not limited to this call, so it stays in force for later
            // reads and writes.
            m_ReadTimeout = ReadTimeout;
            return Read(NumberOfBytesToRead);
        }//end of Read with Timeout parameter input.
        /// <summary>
        /// Writes data to the open connection with the remote bluetooth 
        /// device. This method should be used only after the
        /// user has already paired this device and has opened the port
        /// successfully.
        /// </summary>
        public void Write(byte[] StreamData)
        {
            // As in Read, an unopened port is opened first, so an unpaired device fails with the
            // OpenPort error.
            if (false == m_PortOpened)
            {
                this.OpenPort();
            }//end of if
            int nNumberOfBytesWritten = -1;
            COMMTIMEOUTS pTimeouts = new RemoteDevice.COMMTIMEOUTS();
            pTimeouts.ReadIntervalTimeout = (uint)100;
            pTimeouts.ReadTotalTimeoutConstant = m_ReadTimeout;
            pTimeouts.ReadTotalTimeoutMultiplier = (uint)0;
            pTimeouts.WriteTotalTimeoutConstant = m_WriteTimeout;
            pTimeouts.WriteTotalTimeoutMultiplier = (uint)0;
            SetCommTimeouts(m_hFile, ref pTimeouts);
            // The whole array goes in one call with no overlapped structure, so the call blocks
            // until it is done or WriteTimeout elapses. A null array throws at StreamData.Length
            // before anything is written.
            if (false == WriteFile(m_hFile, StreamData, StreamData.Length, ref nNumberOfBytesWritten, 0))
            {
                throw new System.Exception("Write : " + Resources.GetString("ERROR_WRITE_FAIL") + " : " + Marshal.GetLastWin32Error());
            }
            if (nNumberOfBytesWritten != StreamData.Length)
            {
                throw new System.Exception("Write : " + Resources.GetString("ERROR_WRITE_FAIL"));
            }
        }//end of Write method. 
        /// <summary>
        /// Writes the data passed in as Stream Data. Use this method to write specific 
        /// commands to the remote device. This method should be used only after the
        /// user has already paired this device and has opened the port
        /// successfully.
        /// This method takes a WriteTimeout value that is stored in the
        /// WriteTimeout property before the write is done.
        /// </summary>
        public void Write(byte[] StreamData, uint WriteTimeout)
        {
            // As with the read overload, the stored value stays in effect for later calls.
            m_WriteTimeout = WriteTimeout;
            Write(StreamData);
        }//end of Write method with timeout input parameter.

        internal void SetClassofDevice(uint cod)
        {
            // Keeps bits 8-12 and bits 0-1 of cod. A case below matches only when this masked
            // value equals a MajorClassofDevice member exactly. Example: cod 0x200404 masks to
            // 0x0400. When no case matches, m_MinorClass keeps whatever value it held before.
            m_ClassOfDevice.m_MajorClass = (MajorClassofDevice)(cod & 0x1F03u);
            // Reset first so that only the PERIPHERAL case leaves a sub-minor value. Every other
            // major class reports UNUSED.
            m_ClassOfDevice.m_SubMinorClass = SubMinorClassOfDevice.UNUSED;
            switch (m_ClassOfDevice.m_MajorClass)
            {
                case MajorClassofDevice.AV:
                    // The minor value keeps all eight low bits, including bits 0-1. A cod with
                    // either low bit set never matches a named case and falls to UNKNOWN. Example:
                    // 0x200404 gives 0x04.
                    uint minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x34:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_CAMCORDER;
                            break;
                        case 0x20:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_CARAUDIO;
                            break;
                        case 0x48:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_GAMINGTOY;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_HANDSFREE;
                            break;
                        case 0x18:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_HEADPHONES;
                            break;
                        case 0x28:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_HIFIAUDIO;
                            break;
                        case 0x14:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_LOUDSPEAKER;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_MICROPHONE;
                            break;
                        case 0x1C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_PORTABLEAUDIO;
                            break;
                        case 0x24:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_SETTOPBOX;
                            break;
                        case 0x2C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_VCR;
                            break;
                        case 0x30:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_VIDEOCAMERA;
                            break;
                        case 0x40:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_VIDEOCONFERENCING;
                            break;
                        case 0x3C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_VIDEODISPLAYANDLOUDSPEAKER;
                            break;
                        case 0x38:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_VIDEOMONITOR;
                            break;
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.AV_WEARABLEHEADSET;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.COMPUTER:
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_DESKTOPWORKSTATION;
                            break;
                        case 0x0C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_LAPTOP;
                            break;
                        case 0x014:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_PDA;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_PDACLAMSHELL;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_SERVERCLASS;
                            break;
                        case 0x18:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.COMPUTER_WEARABLE;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.HEALTH:
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_BLOODPRESSUREMONITOR;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_GLUCOSEMETER;
                            break;
                        case 0x1C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_HEALTHDATADISPLAY;
                            break;
                        case 0x18:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_HEARTPULSERATEMONITOR;
                            break;
                        case 0x14:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_PULSEOXIMETER;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_THERMOMETER;
                            break;
                        case 0x0C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.HEALTH_WEIGHINGSCALE;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.IMAGING:
                    // Imaging masks with 0xF3, which keeps bits 4-7 and bits 0-1 and drops bits
                    // 2-3. Only single-bit values match a named case.
                    minor = cod & 0xF3;
                    switch (minor)
                    {
                        case 0x20:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.IMAGING_CAMERA;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.IMAGING_DISPLAY;
                            break;
                        case 0x80:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.IMAGING_PRINTER;
                            break;
                        case 0x40:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.IMAGING_SCANNER;
                            break;
                        default:
                            // Unlike the other classes, an unmatched imaging value is cast
                            // straight into MinorClassOfDevice instead of becoming UNKNOWN. The
                            // result can therefore be a value with no named member. Example: a
                            // masked 0x30 gives windows_mobile, and 0x31 stays 0x31.
                            m_ClassOfDevice.m_MinorClass = (MinorClassOfDevice)(cod & 0xF3);
                            break;
                    }
                    break;
                case MajorClassofDevice.LAN:
                    // LAN values step by 0x20 in bits 5-7, and any bit set in 0-4 falls to
                    // UNKNOWN. Here 0x00 is a valid value, not a missing one.
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x20:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_1TO17PRCTUTILIZED;
                            break;
                        case 0x40:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_17TO33PRCTUTILIZED;
                            break;
                        case 0x60:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_33TO50PRCTUTILIZED;
                            break;
                        case 0x80:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_50TO67PRCTUTILIZED;
                            break;
                        case 0xA0:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_67TO83PRCTUTILIZED;
                            break;
                        case 0xC0:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_83TO99PRCTUTILIZED;
                            break;
                        case 0x00:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_FULLYAVAILABLE;
                            break;
                        case 0xE0:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.LAN_NOSERVICEAVAILABLE;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.PERIPHERAL:
                    //Fixed bug in PTR RWIA-CLU2GX.
                    m_ClassOfDevice.m_SubMinorClass = (SubMinorClassOfDevice)(cod & 0x3Fu);
                    // 0xC3 keeps bits 6-7 and bits 0-1. Bits 2-5 belong to the sub-minor and do
                    // not change the minor class.
                    minor = cod & 0xC3;
                    switch (minor)
                    {
                        case 0x40:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PERIPHERAL_KEYBOARD;
                            break;
                        case 0x80:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PERIPHERAL_POINTINGDEVICE;
                            break;
                        case 0xC0:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PERIPHERAL_COMBOKEYBOARDPOINTINGDEVICE;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.PHONE:
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PHONE_CELLULAR;
                            break;
                        case 0x14:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PHONE_COMMONISDN;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PHONE_CORDLESS;
                            break;
                        case 0x0C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PHONE_SMARTPHONE;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.PHONE_WIREDMODEMORVOICEGATEWAY;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.TOY:
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.TOY_CONTROLLER;
                            break;
                        case 0x0C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.TOY_DOLLACTIONFIGURE;
                            break;
                        case 0x14:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.TOY_GAME;
                            break;
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.TOY_ROBOT;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.TOY_VEHICLE;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
                case MajorClassofDevice.WEARABLE:
                    minor = cod & 0xFF;
                    switch (minor)
                    {
                        case 0x14:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.WEARABLE_GLASSES;
                            break;
                        case 0x10:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.WEARABLE_HELMET;
                            break;
                        case 0x0C:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.WEARABLE_JACKET;
                            break;
                        case 0x08:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.WEARABLE_PAGER;
                            break;
                        case 0x04:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.WEARABLE_WRISTWATCH;
                            break;
                        default:
                            m_ClassOfDevice.m_MinorClass = MinorClassOfDevice.UNKNOWN;
                            break;
                    }
                    break;
            }
        }

        internal bool m_bIsDiscovered = false;
        public bool IsDiscovered
        {
            get
            {
                return m_bIsDiscovered;
            }
        }
    }
}
