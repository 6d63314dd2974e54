using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

namespace Symbol.WPAN.Bluetooth
{
    internal class MsBluetooth : AbstractBluetoothStack
    {
        private const string    DRIVERDLL                = "btd.dll";   //Driver DLL responsible to register the COM ports
        private const string    DEVICE_IDENTIFIER        = "COM";       //COM port string defined in btd.dll and required to register the device
        private const string    BTHUTIL_DLLPATH          = "\\Windows\\bthutil.dll";    //Note : This DLL is not supported in CE 5.0

        private const int       WSADESCRIPTION_LEN       =   256;
        /// <summary>
        /// This value is written into the query set's namespace field. The same value 16 also
        /// serves as the hex radix when addresses are parsed.
        /// </summary>
        private const int       NS_BTH                   =   16;
        Bluetooth m_Bluetooth;
        /// <summary>
        /// Candidate port numbers in the order they are offered, with 0 last.
        /// </summary>
        ArrayList m_MSUseableComPorts = new ArrayList(new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 0 });

        /// <summary>
        /// structure that stores QueryType (Optional) information
        /// </summary>
        internal struct BLOB
        {
            /// <summary>
            /// DiscoverDevices writes this same layout by hand into 16 bytes: cbSize, then the 64-bit
            /// data pointer at 8.
            /// </summary>
            internal uint cbSize;
            internal IntPtr pBlobData;
        }

        /// <summary>
        /// structure that stores Bluetooth device availability information
        /// </summary>
        internal struct BthInquiryResult
        {
            internal UInt64 ba;
            internal uint cod;
            internal UInt16 clock_offset;
            internal byte page_scan_mode;
            internal byte page_scan_period_mode;
            internal byte page_scan_repetition_mode;
        }

        /// <summary>
        /// structure that stores device information (Platform API)
        /// </summary>
        /// <remarks> Refer platform API documentation for details  </remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct DEVMGR_DEVICE_INFORMATION
        {
            internal uint dwSize;
            internal IntPtr hDevice;
            internal IntPtr hParentDevice;
            /// <summary>
            /// Six characters are enough for names like "COM1:" plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            internal string szLegacyName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string szDeviceKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string szDeviceName ;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string szBusName;
        }

        /// <summary>
        /// structure that defines the GUID
        /// </summary>
        /// <remarks> 
        /// Refer platform builder documentation for details of GUID 
        /// </remarks>
        internal struct GUID
        {
            public uint Data1;
            public UInt16 Data2;
            public UInt16 Data3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Data4;
        }

        /// <summary>
        /// structure that stores the Port params that need to be passed on to the driver to open pr register port.
        /// </summary>
        internal struct PORTEMUPortParams	// must match declaration in Btd.h
        {
            public int				        channel;    //RFCOMM port on the device to be connected
	        public int				        flocal;     //Local COM Port (For Ex : COM8)
            public UInt64			        device;     //Bluetooth Address of the device
	        public int				        imtu;       //Maximum transmit unit
	        public int				        iminmtu;    //Minimum maximum transmit unit
	        public int				        imaxmtu;    //Maximum maximum transmit unit
	        public int				        isendquota; //Maximum transmit window
	        public int				        irecvquota; //Maximum receive window
            [MarshalAs(UnmanagedType.Struct)]
            public GUID			            uuidService; //Service Class of the device  
	        public uint				        uiportflags;
        }

        /// <summary>
        /// structure that stores all the information about the WinSock Impl.  
        /// </summary>
        internal struct WSADATA {
            public Int16 wVersion;
            public Int16 wHighVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WSADESCRIPTION_LEN + 1)]
            public string szDescription;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = WSADESCRIPTION_LEN + 1)]
            public string szSystemStatus;
            public Int32 wMaxSockets;
            public Int32 wMAXUDPDG;
            public IntPtr dwVendorInfo;
        }

        //Refer Winsock 2.0 specifications for details on each of these APIs - 
        //http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winsock/winsock/overview_27.asp

        [DllImport("bthutil.dll", EntryPoint = "BthGetMode", SetLastError = true)] 
        internal static extern int BthGetMode(ref uint pdwMode);

        [DllImport("bthutil.dll", EntryPoint = "BthSetMode", SetLastError = true)]
        internal static extern int BthSetMode(uint pdwMode);

        [DllImport("Ws2.dll", EntryPoint ="WSAStartup", SetLastError=true)]
        public static extern int WSAStartup(ushort wVersionRequired, ref WSADATA lpWSDATA);

        [DllImport("Ws2.dll", EntryPoint ="WSACleanup", SetLastError=true)]
        public static extern int WSACleanup();

        [DllImport("coredll.dll", EntryPoint = "RegisterDevice", SetLastError = true)]
        public static extern IntPtr RegisterDevice(string lpszType, uint dwIndex, string lpszLib, ref PORTEMUPortParams PortParams);

        [DllImport("coredll.dll", EntryPoint = "DeregisterDevice", SetLastError = true)]
        public static extern bool DeregisterDevice(IntPtr hregDevice);

        [DllImport("Btdrt.dll", EntryPoint = "BthSetPIN", SetLastError = true)]
        private static extern int BthSetPIN(ref UInt64 pba, int cPinLength, IntPtr ppin);

        [DllImport("Btdrt.dll", EntryPoint = "BthRevokePIN", SetLastError = true)]
        private static extern int BthRevokePIN(ref UInt64 pba);

        [DllImport("Btdrt.dll", EntryPoint = "BthRevokeLinkKey", SetLastError = true)]
        private static extern int BthRevokeLinkKey(ref UInt64 pba);

        [DllImport("Btdrt.dll", EntryPoint = "BthCreateACLConnection", SetLastError = true)]
        private static extern int BthCreateACLConnection(ref UInt64 pba, ref UInt16 pHandle);

        [DllImport("Btdrt.dll", EntryPoint = "BthAuthenticate", SetLastError = true)]
        private static extern int BthAuthenticate(ref UInt64 pba);

        [DllImport("Btdrt.dll", EntryPoint = "BthCloseConnection", SetLastError = true)]
        private static extern int BthCloseConnection(UInt16 pHandle);

        //Name Space APIs
        [DllImport("Btdrt.dll", EntryPoint = "BthNsLookupServiceBegin", SetLastError = true)]
        private static extern  int BthNsLookupServiceBegin(byte[] pQuerySet, LookupFlags dwFlags, ref Int32 lphLookup);

        [DllImport("Btdrt.dll", EntryPoint = "BthNsLookupServiceNext", SetLastError = true)]
        private static extern int BthNsLookupServiceNext(Int32 hLookup, LookupFlags dwFlags, ref int lpdwBufferLength, byte[] pResults);

        [DllImport("Btdrt.dll", EntryPoint = "BthNsLookupServiceEnd", SetLastError = true)]
        private static extern int BthNsLookupServiceEnd(Int32 hLookup);
        
        [DllImport("Btdrt.dll", EntryPoint = "BthReadLocalVersion", SetLastError = true)]
        internal static extern int BthReadLocalVersion(ref byte phci_version, ref Int16 phci_revision,ref byte plmp_version, ref Int16 plmp_subversion,ref Int16 pmanufacturer,ref byte plmp_features);

        [DllImport("Btdrt.dll", EntryPoint = "BthReadLocalAddr", SetLastError = true)]
        private static extern int BthReadLocalAddr(ref UInt64 pba); 

        [DllImport("Btdrt.dll", EntryPoint = "BthSetCODInquiryFilter", SetLastError = true)]
        private static extern int BthSetCODInquiryFilter(uint COD, uint CODMask);

        [DllImport("Btdrt.dll", EntryPoint = "BthClearInquiryFilter", SetLastError = true)]
        private static extern int BthClearInquiryFilter();

        /// <summary>
        /// This API will perform service discovery. 
        /// </summary>
        /// <param name="ba">Remote device bluetooth address.</param>
        /// <param name="serviceName">Service Name - (Empty String will not work, atleast one character is required in the service name string )</param>
        /// <returns>Returns the RFCOMM port of the service found on the device. '-1' if error is encountered. </returns>
        [DllImport("BTInterface.dll", EntryPoint = "PerformServiceSearch", SetLastError = true)]
        private static extern int PerformServiceSearch(ref UInt64 pba, [MarshalAs(UnmanagedType.LPWStr)]string serviceName);
  
        /// <summary>
        /// Sets the Bluetooth Radio Mode.
        /// </summary>
        /// <param name="radioMode"> New radio mode</param>
        /// <returns></returns>
        [DllImport("BTInterface.dll", EntryPoint = "SetMSRadioMode", SetLastError = true)]
        private static extern bool SetMSRadioMode(BTH_RADIO_MODE radioMode);

        /// <summary>
        /// Gets the Bluetooth Radio Mode.
        /// </summary>
        /// <returns> BT Radio mode.</returns>
        [DllImport("BTInterface.dll", EntryPoint = "GetMSRadioMode", SetLastError = true)]
        private static extern BTH_RADIO_MODE GetMSRadioMode();


        [DllImport("coredll.dll", EntryPoint = "FindFirstDevice", SetLastError = true)]
        internal static extern IntPtr FindFirstDevice(DeviceSearchType searchType, IntPtr pSearchParam,ref DEVMGR_DEVICE_INFORMATION pdi);
        [DllImport("coredll.dll", EntryPoint = "FindNextDevice", SetLastError = true)]
        internal static extern bool FindNextDevice(IntPtr pSearchParam, ref DEVMGR_DEVICE_INFORMATION pdi);
        [DllImport("coredll.dll", EntryPoint = "FindClose", SetLastError = true)]
        internal static extern bool FindClose(IntPtr pSearchParam);
        [DllImport("coredll.dll", EntryPoint = "RegisterBluetoothCOMPort", SetLastError = true)]
        internal static extern IntPtr RegisterBluetoothCOMPort(string lpszType, uint dwIndex,ref PORTEMUPortParams PortParams);

        [DllImport("coredll.dll", EntryPoint = "DeregisterBluetoothCOMPort", SetLastError = true)]
        internal static extern bool DeregisterBluetoothCOMPort(IntPtr hregDevice);

        /// <summary>
        /// structures that defines the QueryType (Optional) information that needs to be passed to the BthNsLookupServiceBeginProto
        /// Refer Winsock 2.0 specifications for  - WSAQUERYSET overview and usage
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winsock/winsock/winsock_2_add_q.asp
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct WSAQUERYSET
        {
            public uint dwSize;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string szServiceInstanceName;
            public IntPtr lpServiceClassId;
            public IntPtr lpVersion;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszComment;
            public Int32 dwNameSpace;
            public IntPtr lpNSProviderId;
            [MarshalAs(UnmanagedType.LPTStr)] 
            public string lpszContext;
            public Int32 dwNumberOfProtocols;
            public IntPtr lpafpProtocols;
            [MarshalAs(UnmanagedType.LPTStr)] 
            public string lpszQueryString;
            public Int32 dwNumberOfCsAddrs;
            public IntPtr lpcsaBuffer;
            public Int32 dwOutputFlags;
            public IntPtr lpBlob;
        }

        /// <summary>
        /// enum that defines the LOOKFLAGS values to be passed onto the BthLookupServiceBeginProto.
        /// Refer Winsock 2.0 specifications for  - BthLookupServiceBeginProto overview and usage
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winsock/winsock/winsock_2_add_q.asp
        ///  </summary>
        internal enum LookupFlags : uint
        {
            /// <summary> Perform a deep search; that is, look for all service classes that match the specified service class identifier within the service class identifier's constituent naming contexts.  Not currently used in Bluetooth.</summary>
            Containers      = 0x00000002,
            /// <summary> Return information about the name of the desired service.         </summary>
            ReturnName        = 0x00000010,
            /// <summary> Return information about the SOCKADDRs for each of the addresses being advertised.</summary>
            ReturnAddr        = 0x00000100,
            /// <summary> Return information about the BLOB for each service class being advertised.        </summary>
            ReturnBlob        = 0x00000200,
            /// <summary> Flush any volatile cached information before processing the query.</summary>
            FlushCache        = 0x00001000,
            /// <summary> Bluetooth extended lookup setting to include the service name in BT_QUERY_ATTRIBUTES      </summary>
            ResService      = 0x00008000,
        }

        /// <summary>
        /// Enum that defines the search technique for the FindFirstDevice API.
        /// </summary>
        internal enum DeviceSearchType
        {
            DeviceSearchByLegacyName = 0,
            DeviceSearchByDeviceName = 1,
            DeviceSearchByBusName = 2,
            DeviceSearchByGuid = 3,
            DeviceSearchByParent = 4,
        };
     
        /// <summary>
        /// Constructor for MsBluetooth object
        /// </summary>
        /// <param name="bluetooth">Bluetooth object</param>
        internal MsBluetooth(Bluetooth bluetooth)
        {
            m_Bluetooth = bluetooth; 
        }

        /// <summary>
        /// Platform specific initialization
        /// </summary>
        internal override void InitializeAPI()
        {
            WSADATA wsa = new WSADATA(); 
            // MAKEWORD(1, 1) is 0x0101, which requests Winsock 1.1.
            ushort wVersionRequested = MAKEWORD(1, 1);   
            BluetoothResults WSAStatus = (BluetoothResults)WSAStartup(wVersionRequested, ref wsa);           
            if (WSAStatus != BluetoothResults.SUCCESS)
                throw new OperationFailureException("InitializeAPI : " +Resources.GetString("ERROR_INIT_FAIL"), (BluetoothResults)WSAStatus);

            // The radio is switched on only when it is off. m_RadioMode is updated only on
            // success, and SetRadioMode throws rather than return false.
            if (GetRadioMode() == BTH_RADIO_MODE.BTH_POWER_OFF)
                if (SetRadioMode(BTH_RADIO_MODE.BTH_CONNECTABLE))
                    m_Bluetooth.m_RadioMode = BTH_RADIO_MODE.BTH_CONNECTABLE;
        }

        /// <summary>
        /// Platform specific unintialization
        /// </summary>
        internal override void UnInitializeAPI()
        {
            int retVal = WSACleanup();
            // -1 is the Winsock error return. The cause is read from the last Win32 error, since
            // the import sets SetLastError.
            if (retVal == -1)
                throw new OperationFailureException("UnInitializeAPI : " + Resources.GetString("ERROR_UNINIT_FAIL"), (BluetoothResults)Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Platform specific Inquiry mechanism to search for the devices in the remote station.
        /// </summary>
        /// <param name="queryAttribute"> See BluetoothQueryType enum </param>
        /// <param name="queryTimeout"> Inquiry duration in milli seconds </param>
        /// <param name="queryMaxDevices"> Max number of remote devices to be discovered </param>
        /// <param name="eNotify">Callback handler. If the refresh concerns are the refresh is done in background thread , this handler is used to notify the main thread about the event</param>
        /// <param name="accessCancelFlag">Object referenced inside of AccessCancelFlag property. If the refresh concerns are the refresh is done in background thread it is the lock object used to access the AccessCancelFlag</param>
        /// <param name="bluetooth">Bluetooth object</param>
        /// <param name="remoteDevices">ref remote device arraylist</param>
        /// <param name="customDevices">ref custom devices arraylist</param>
        /// <param name="searchDeviceName">The name of a device that should be searched for. If this is empty, inquiry will run until queryTimeout is exceeded. </param>
        /// <param name="codFilter">Filter options available for inquiry.</param>
        internal override void DiscoverDevices(BTH_QUERY_ATTRIBUTES queryAttribute,
                                               uint queryTimeout, 
                                               uint queryMaxDevices,
                                               string searchDeviceName,
                                               QueryClassOfDevice codFilter,
                                               ref RemoteDevices.RefreshNotifyEventHandler eNotify,
                                               object accessCancelFlag,
                                               Bluetooth bluetooth,
                                               ArrayList remoteDevices, 
                                               ArrayList customDevices)
        {
            // A zero timeout returns at once, with no inquiry and no notification.
            if (queryTimeout == 0) { return; }

            int index = -1;
            RefreshNotifyEventArgs args;
            String strName = "";
            String strAddress = "";
            Int32 hLookup = 0;

            //Make the querySet blob
            byte[] querySet = new byte[1024];
            // The buffer is filled as a 32-bit WSAQUERYSET. dwSize is 60 at offset 0 and
            // dwNameSpace is at 20. The name pointer sits at 4, the CSADDR pointer at 48 and
            // lpBlob at 56; each pointer is stored in 8 bytes, as this host's pointers are.
            System.BitConverter.GetBytes(60).CopyTo(querySet, 0);
            System.BitConverter.GetBytes(NS_BTH).CopyTo(querySet, 20);

            //Make inquiry blob
            IntPtr bhQueryAttr = Marshal.AllocHGlobal(16);
            // The six-byte inquiry block holds a fixed 32-bit value at offset 0, the length byte
            // at 4 and the maximum response count at 5.
            IntPtr inquiryBlob = Marshal.AllocHGlobal(6);
            Marshal.WriteInt32(inquiryBlob, 0, 0x9E8B33);
            // The length byte is queryTimeout divided by 1.28 and rounded, e.g. 10 gives 8. Above
            // 327 the quotient passes 255 and Convert.ToByte throws OverflowException.
            Marshal.WriteByte(inquiryBlob, 4, Convert.ToByte(queryTimeout / 1.28));
            // A queryMaxDevices value above 255 makes Convert.ToByte throw OverflowException.
            Marshal.WriteByte(inquiryBlob, 5, Convert.ToByte(queryMaxDevices));
            Marshal.WriteInt32(bhQueryAttr, 0, 8);
            // Pointers are stored as 64-bit integers here (at 8, as in BLOB) and at offset 56.
            Marshal.WriteInt64(bhQueryAttr, 8, (inquiryBlob.ToInt64()));

            System.BitConverter.GetBytes(bhQueryAttr.ToInt64()).CopyTo(querySet, 56);

            int resultsSize = 1024;
            int hResult = 0;
            int bpResult = 0;
            BluetoothResults retVal = BluetoothResults.SUCCESS;
            BluetoothResults Error = BluetoothResults.SUCCESS;
            bool isFilterSet = false;

            // A filter is only set for a specific major class. isFilterSet records whether it has
            // to be cleared afterwards.
            if(codFilter.MajorClass != MajorClassofDevice.ALL && codFilter.MajorClass != MajorClassofDevice.UNKNOWN)
                isFilterSet = SetCODFilter(codFilter);

            bool IsAsync = (bluetooth.RemoteDevices).m_bIsAsync;

            //Nameser Api Here
            hResult = BthNsLookupServiceBegin(querySet, LookupFlags.Containers, ref hLookup);
       
            if (hResult == -1)
            {
                // A class filter set for this inquiry is cleared on the exit paths so it does not
                // narrow later inquiries.
                if(isFilterSet)
                    BthClearInquiryFilter();
                if(IsAsync)
                {
                    Marshal.FreeHGlobal(inquiryBlob);
                    Marshal.FreeHGlobal(bhQueryAttr);
                    eNotify(this, new RefreshNotifyEventArgs(null, RefreshStatus.ERROR, 0, (BluetoothResults)hResult));

                    lock (accessCancelFlag)
                        m_bCancelRefresh = true;
                }
                else
                    throw new Exception("DiscoverDevices : " + Resources.GetString("ERROR_FINDDEVICE_FAIL") + " : " + hResult);

                return;
            }

            // The same querySet buffer is passed in and overwritten with each result, so the
            // offsets read below are those of the returned result set.
            while ((bpResult = BthNsLookupServiceNext(hLookup, LookupFlags.ReturnName | LookupFlags.ReturnAddr | LookupFlags.ReturnBlob, ref resultsSize, querySet)) != -1)
            {
                if(IsAsync)
                    lock (accessCancelFlag) { if (m_bCancelRefresh) { break; } };

                byte[] strBytes = new byte[500];
                strAddress = "";
                strName = "";

                long lpszName = System.BitConverter.ToInt64(querySet, 4);
                int loop = 0;
                if (lpszName != 0)
                {
                    // At most 500 bytes (250 UTF-16 characters) are read, stopping at the first
                    // two-byte zero. loop then holds the terminator's offset, so the terminator is
                    // excluded. A null name pointer leaves loop at 0 and the name empty.
                    for (loop = 0; loop < 500; loop += 2)
                    {
                        strBytes[loop] = Marshal.ReadByte((IntPtr)lpszName, loop);
                        strBytes[loop + 1] = Marshal.ReadByte((IntPtr)lpszName, loop + 1);
                        if (strBytes[loop] == 0 && strBytes[loop + 1] == 0)
                            break;
                    }
                }

                strName = (System.Text.Encoding.Unicode.GetString(strBytes, 0, loop)).Trim(new char[]{'\0'});
                IntPtr lpBlob = new IntPtr(System.BitConverter.ToInt64(querySet, 48));
                // The pointer at offset 16 (the remote SOCKET_ADDRESS of a CSADDR_INFO with 8-byte
                // pointers) is used as a pointer to the address bytes, and the int at offset 24
                // as their byte count.
                IntPtr length = Marshal.ReadIntPtr(lpBlob, 16);
                int loopLength = Marshal.ReadInt32(lpBlob, 24);
                byte[] blobData = new byte[loopLength];

                for (int i = 0; i < loopLength; i++)
                {
                    blobData[i] = Marshal.ReadByte(length, i);
                }

                //If ADDR is of type 32 parse the blobData to get Address
                if (blobData[0] == 0x20)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        strAddress += blobData[8 + (5 - j)].ToString("X2");
                    }
                }

                //UnManaged to Managed code
                IntPtr pBlob = new IntPtr(System.BitConverter.ToInt64(querySet, 56));
                BLOB btQueryAttr = (BLOB)Marshal.PtrToStructure(pBlob, typeof(BLOB));
                // Only the class-of-device field of the inquiry result is used.
                BthInquiryResult bthInquiry = (BthInquiryResult)Marshal.PtrToStructure(btQueryAttr.pBlobData, typeof(BthInquiryResult));

                //Create a RemoteDevice object for the device
                RemoteDevice remoteDevice = new RemoteDevice(strName, strAddress, "");
                remoteDevice.SetClassofDevice(bthInquiry.cod);
                remoteDevice.m_bIsDiscovered = true;
                remoteDevice.m_Bluetooth = bluetooth;
                index = -1;
                // A custom entry matches by address, or by name when its own address is empty. It
                // is moved to remoteDevices with the discovered details, so each entry is matched
                // at most once. The loop breaks right after RemoveAt because the indices have
                // shifted.
                for (int i = 0; i < customDevices.Count; i++)
                {
                    if (((RemoteDevice)customDevices[i]).Address == remoteDevice.Address || ((((RemoteDevice)customDevices[i]).Address == "") && ((RemoteDevice)customDevices[i]).Name == remoteDevice.Name))
                    {
                        ((RemoteDevice)customDevices[i]).m_Name = remoteDevice.m_Name;
                        ((RemoteDevice)customDevices[i]).m_Address = remoteDevice.m_Address;
                        ((RemoteDevice)customDevices[i]).m_bIsDiscovered = true;
                        ((RemoteDevice)customDevices[i]).ClassOfDevice.m_MajorClass = remoteDevice.ClassOfDevice.m_MajorClass;
                        ((RemoteDevice)customDevices[i]).ClassOfDevice.m_MinorClass = remoteDevice.ClassOfDevice.m_MinorClass;
                        ((RemoteDevice)customDevices[i]).ClassOfDevice.m_SubMinorClass = remoteDevice.ClassOfDevice.m_SubMinorClass;
                        index = i;
                        remoteDevices.Add(customDevices[i]);
                        customDevices.RemoveAt(i);
                        break;
                    }
                }
                if (index == -1)
                    remoteDevices.Add(remoteDevice);

               // Added to search for a device with specific device name
                if (searchDeviceName != "" && String.Compare(strName, searchDeviceName, true) == 0)
                {
                    break;
                }

                // The cancel flag is checked both before and after eNotify, so a cancel set inside
                // the handler stops the loop before the next lookup.
                if (IsAsync)
                {
                    lock (accessCancelFlag)
                    {
                        if (m_bCancelRefresh)
                            break;
                    }
                    args = new RefreshNotifyEventArgs((RemoteDevice)remoteDevices[remoteDevices.Count - 1], RefreshStatus.INPROGRESS, remoteDevices.Count, BluetoothResults.SUCCESS);
                    eNotify(this, args);
                    lock (accessCancelFlag)
                        if (m_bCancelRefresh)
                            break;
                }
            }

            // The last error is read right after the failing lookup, before the filter clear and
            // the lookup end can overwrite it.
            if (bpResult == -1)
                Error = (BluetoothResults)Marshal.GetLastWin32Error();
            
            if (isFilterSet)
                BthClearInquiryFilter();
            
            //End NS lookup service
            if (-1 == BthNsLookupServiceEnd(hLookup))
                retVal = (BluetoothResults)Marshal.GetLastWin32Error();

            // WSA_ERROR_E_NO_MORE is the normal end of results. Any other lookup error takes
            // precedence over an error from BthNsLookupServiceEnd.
            if ((bpResult == -1) && (BluetoothResults.WSA_ERROR_E_NO_MORE != Error))
                retVal = Error;
    
            //END Bluetooth Inquiry
            if (retVal != BluetoothResults.SUCCESS)
            {
                // In async mode errors go to eNotify with RefreshStatus.ERROR and the cancel flag
                // is set; otherwise they throw.
                if(IsAsync)
                {
                    eNotify(this, new RefreshNotifyEventArgs(null, RefreshStatus.ERROR, remoteDevices.Count, retVal));
                    lock (accessCancelFlag)
                        m_bCancelRefresh = true;
        
                }
                else
                    throw new OperationFailureException("DiscoverDevices : " + Resources.GetString("ERROR_FINDDEVICE_FAIL"), retVal);
            }

            Marshal.FreeHGlobal(inquiryBlob);
            Marshal.FreeHGlobal(bhQueryAttr);

        }//End of DiscoverDevices

        /// <summary>
        /// Platform specific discover services.
        /// </summary>
        /// <param name="rd">Remote device object</param>
        /// <returns>true if discover services was successful, false if the discover services failed</returns>
        internal override bool DiscoverServices(RemoteDevice rd)
        {
            string serviceName = rd.ServiceName;

            try
            {
                // rd.m_portParams.device must already be set; RegisterRemoteDevice sets it before
                // calling here. A result of -1 means no channel was found.
                rd.m_portParams.channel = PerformServiceSearch(ref rd.m_portParams.device, serviceName);
            }
            catch (Exception ex)
            { 
                throw new Exception("DiscoverServices : " + Resources.GetString("ERROR_FINDSERVICE_FAIL") + " : " + ex.Message); 
            }
            
            // On -1 the channel field keeps -1 and m_nRFCOMMPort is left unchanged.
            if (rd.m_portParams.channel == -1)
                return false;
            
            rd.m_nRFCOMMPort = rd.m_portParams.channel;

            return true;
        }

        /// <summary>
        /// Platform specific pairing which registers the remote device.
        /// </summary>
        /// <param name="rd">Remote device object</param>
        internal override void Pair(RemoteDevice rd)
        {
            // -1 means no local port has been chosen, in which case the first entry of
            // LocalComPorts is taken.
            if (rd.m_LocalPort == -1)
                rd.m_LocalPort = rd.m_Bluetooth.LocalComPorts[0];

            /*
             * Check if the address contains a ':' and remove it. 
             * Windows supports Bluetooth addresses without ':' but not with
            */
            string addr = rd.Address;
            if (rd.Address.IndexOf(":") != -1)
                addr = rd.Address.Replace(":", "");

            // The address is parsed as hexadecimal because NS_BTH equals 16, e.g.
            // "00:11:22:AA:BB:CC" becomes "001122AABBCC" and then 0x001122AABBCC.
            UInt64 device = Convert.ToUInt64(addr, NS_BTH);

            //CE device cannot store link key automatically
            //PIN need to be explicit
            if (rd.m_Pin != "")
            {
                // Each character is written as a single byte, keeping only its low byte, e.g. '1'
                // (0x0031) becomes 0x31. The length passed is the character count.
                char[] arrChars = rd.m_Pin.ToCharArray();
                IntPtr ptrchars = Marshal.AllocHGlobal(arrChars.Length);
                int i;
                for (i=0; i < arrChars.Length; i++)
                {
                    Marshal.WriteByte(ptrchars, i, (byte)(arrChars[i]));
                }

                BluetoothResults retVal = (BluetoothResults)BthSetPIN(ref device, arrChars.Length, ptrchars);
                if (retVal != BluetoothResults.SUCCESS)
                    throw new OperationFailureException("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"), retVal);

                Marshal.FreeHGlobal(ptrchars);

                //Make ACL connection
                UInt16 hConn = 0;
                retVal = (BluetoothResults)BthCreateACLConnection(ref device, ref hConn);
                if (retVal == BluetoothResults.SUCCESS)
                {
                    retVal = (BluetoothResults)BthAuthenticate(ref device);

                    if (retVal == BluetoothResults.SUCCESS)
                    {
                        retVal = (BluetoothResults)BthCloseConnection(hConn);

                        if (retVal != BluetoothResults.SUCCESS)
                            throw new OperationFailureException("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"), retVal);
                    }
                    else
                        throw new OperationFailureException("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"), retVal);                    
                }
                else
                    throw new OperationFailureException("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"), retVal);
            }
            
            // This is reached only after authentication succeeded or was skipped, since every
            // failure above throws.
            if (!RegisterRemoteDevice(rd))
                throw new Exception("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"));             
        }

        /// <summary>
        /// Platform specific unpairing method.
        /// </summary>
        /// <param name="rd">remote Device object</param>
        internal override  void Unpair(RemoteDevice rd)
        {
            //Revoke PIN
            if(DeregisterRemoteDevice(rd))
            {
                if(rd.m_Pin != "")
                {
                    BluetoothResults retVal = (BluetoothResults)BthRevokePIN(ref rd.m_portParams.device);
                    if(retVal == BluetoothResults.SUCCESS)
                    {
                        // The link key is revoked only if revoking the PIN succeeded.
                        retVal = (BluetoothResults)BthRevokeLinkKey(ref rd.m_portParams.device);
                        if(retVal != BluetoothResults.SUCCESS)
                            throw new OperationFailureException("Unpair : " + Resources.GetString("ERROR_UNPAIR_FAIL"), retVal);
                    }
                    else
                        throw new OperationFailureException("Unpair : " + Resources.GetString("ERROR_UNPAIR_FAIL"), retVal);
                }
            }
            else
                throw new Exception("Unpair : " + Resources.GetString("ERROR_UNPAIR_FAIL"));
        }

        /// <summary>
        /// Platform specific method to get current radio settings.
        /// </summary>
        /// <returns>Current Radio settings</returns> 
        internal override BTH_RADIO_MODE GetRadioMode()
        {
            // Whether bthutil.dll exists at this path selects its API; otherwise the call goes
            // through BTInterface.dll.
            if(File.Exists(BTHUTIL_DLLPATH))
            {
                uint mode = 0;
                BluetoothResults retVal = (BluetoothResults)BthGetMode(ref mode);
                if (retVal == BluetoothResults.SUCCESS)
                {
                    // Raw mode 2 is reported as BTH_DISCOVERABLE_AND_CONNECTABLE. Other raw values
                    // are cast directly, so they must equal the enum values.
                    if (mode == 2)
                        return BTH_RADIO_MODE.BTH_DISCOVERABLE_AND_CONNECTABLE;
                    else
                        return (BTH_RADIO_MODE)mode;
                }
                else
                    return BTH_RADIO_MODE.BTH_ERROR;
            }
            else
                return GetMSRadioMode();
        }

        /// <summary>
        /// Platform specific method to set current Radio settings
        /// </summary>
        /// <param name="radioMode"> see BluetoothTurnRadioOn enum </param>
        /// <returns> true if radio mode set operation was successful. false if set operation failed  </returns>
        internal override  bool SetRadioMode(BTH_RADIO_MODE radioMode)
        {
            if (File.Exists(BTHUTIL_DLLPATH))
            {
                // This is the reverse of GetRadioMode: BTH_DISCOVERABLE_AND_CONNECTABLE is written
                // to bthutil as BTH_DISCOVERABLE.
                if (radioMode == BTH_RADIO_MODE.BTH_DISCOVERABLE_AND_CONNECTABLE)
                    radioMode = BTH_RADIO_MODE.BTH_DISCOVERABLE;
                BluetoothResults retVal = (BluetoothResults)BthSetMode((uint)radioMode);

                // The method never returns false because every failure throws.
                if (retVal == BluetoothResults.SUCCESS)
                    return true;
                else
                    throw new OperationFailureException("SetRadioMode : " + Resources.GetString("ERROR_SETRADIOMODE_FAIL"), retVal);
            }
            else
            {
                if (SetMSRadioMode(radioMode))
                    return true;
                else
                    throw new Exception("SetRadioMode : " + Resources.GetString("ERROR_SETRADIOMODE_FAIL")); 
            }
        }
        
        /// <summary>
        /// Platform specific method to get the Local Bluetooth Radio address.
        /// </summary>
        /// <returns> Return Local Bluetooth Address </returns>
        internal override string GetLocalBluetoothAddress()
        {
            UInt64 btAddress = 0;
            string address = string.Empty;
            BluetoothResults retVal;

            retVal = (BluetoothResults)BthReadLocalAddr(ref btAddress);

            if (retVal == BluetoothResults.SUCCESS)
            {
                // X12 gives 12 uppercase hex digits with leading zeros and no colons, e.g. 0x1234
                // becomes "000000001234".
                address = btAddress.ToString("X12");
                return address;
            }
            else
                throw new OperationFailureException("GetLocalBluetoothAddress : " + Resources.GetString("ERROR_GETLOCALBTADDR_FAIL"), retVal);
        }

        /// <summary>
        /// Maps rd to COM port number rd.m_LocalPort (8 gives COM8) and stores the handle in
        /// rd.m_hRegDevice. It returns false when no service channel is found or registration
        /// fails.
        /// </summary>
        internal override bool RegisterRemoteDevice(RemoteDevice rd)
        {
            //Register Device
            rd.m_portParams.flocal = 0;

            /*
             * Check if the address contains a ':' and remove it. 
             * Windows supports Bluetooth addresses without ':' but not with
            */
            string addr = rd.Address;
            if (rd.Address.IndexOf(":") != -1)
                addr = rd.Address.Replace(":", "");

            rd.m_portParams.device = Convert.ToUInt64(addr, NS_BTH);

            //Find RFCOMM port on the device if not done already.
            if (-1 == rd.m_nRFCOMMPort)
            {
                if (!DiscoverServices(rd))
                {
                    return false;
                }
            }
            else
                rd.m_portParams.channel = rd.m_nRFCOMMPort;

            //Register/Open Service Port
            if (System.Environment.OSVersion.Version.Major >= 7)
                rd.m_hRegDevice = RegisterBluetoothCOMPort(DEVICE_IDENTIFIER, (uint)rd.m_LocalPort, ref rd.m_portParams);
            else
                rd.m_hRegDevice = RegisterDevice(DEVICE_IDENTIFIER, (uint)rd.m_LocalPort, DRIVERDLL, ref rd.m_portParams);

            // Both -1 and zero handles count as failure.
            if ((int)(rd.m_hRegDevice) == -1 || rd.m_hRegDevice == IntPtr.Zero)
                return false;

            return true;
        }

        internal override bool DeregisterRemoteDevice(RemoteDevice rd)
        {
            bool retVal = false;
            if (System.Environment.OSVersion.Version.Major >= 7)
                retVal = DeregisterBluetoothCOMPort(rd.m_hRegDevice);
            else
                retVal = DeregisterDevice(rd.m_hRegDevice);

            // The handle is cleared only on success, so a failed deregistration keeps it for
            // another attempt.
            if (retVal)
            {
                rd.m_hRegDevice = System.IntPtr.Zero;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Builds a class-of-device value and mask from the filter and sets them for inquiries. It
        /// returns true only when the stack accepts them, and DiscoverDevices clears the filter
        /// only in that case.
        /// </summary>
        internal bool SetCODFilter(QueryClassOfDevice queryCODFilter)
        {
            BluetoothResults isSet;
            bool retValue = false;
            uint COD = (uint)queryCODFilter.MajorClass;
            ClassofDeviceMasks COD_MASK = ClassofDeviceMasks.FILTERMASK_SPECIFIC_MINOR;

            // Minor classes are treated as wildcards when their enum names contain "_ALL", so
            // renaming those members changes the filter.
            if (queryCODFilter.MinorClass == MinorClassOfDevice.UNKNOWN ||
                queryCODFilter.MinorClass.ToString().IndexOf("_ALL") != -1)
            {
                COD_MASK = ClassofDeviceMasks.FILTERMASK_ALL_MINORS_IN_ONE_MAJOR;
            }
            else
            {
                // Only the low 8 bits of the minor class value are merged into the value.
                COD |= (uint)queryCODFilter.MinorClass & 0xFF; 

                if (queryCODFilter.MajorClass == MajorClassofDevice.PERIPHERAL)
                {
                    // For peripherals, an ALL sub-minor widens the mask. A specific sub-minor is
                    // merged into the value and the specific-minor mask is kept.
                    if (queryCODFilter.SubMinorClass == SubMinorClassOfDevice.PERIPHERAL_ALL)
                        COD_MASK = ClassofDeviceMasks.FILTERMASK_PERIPHERALMAJOR_ALLSUBMINORS;
                    else if (queryCODFilter.SubMinorClass != SubMinorClassOfDevice.UNUSED &&
                             queryCODFilter.SubMinorClass != SubMinorClassOfDevice.UNKNOWN)
                    COD |= (uint)queryCODFilter.SubMinorClass;
                }
            }

            isSet = (BluetoothResults)BthSetCODInquiryFilter(COD, (uint)COD_MASK);
            if (isSet == BluetoothResults.SUCCESS)
                retValue = true;
            else
                retValue = false;

            return retValue;
        }

        internal override int[] GetAvailableCOMPorts(ArrayList COMList)
        {
            ArrayList availableCOM = new ArrayList();
            ArrayList allCOM = new ArrayList();
            // FindFirstDevice takes a null-terminated UTF-16 pattern, so the terminator is encoded
            // explicitly into the unmanaged copy.
            string portName = "COM*\0";

            byte[] arr = System.Text.Encoding.Unicode.GetBytes(portName);
            IntPtr bytePtr = Marshal.AllocHGlobal(arr.Length);

            for (int i = 0; i < arr.Length; i++)
            {
                Marshal.WriteByte(bytePtr, i, arr[i]);
            }

            DEVMGR_DEVICE_INFORMATION deviceInfo = new DEVMGR_DEVICE_INFORMATION();
            // dwSize must hold the marshalled structure size before the call.
            deviceInfo.dwSize = (uint)Marshal.SizeOf(typeof(DEVMGR_DEVICE_INFORMATION));
            IntPtr searchPointer = IntPtr.Zero;
            searchPointer = FindFirstDevice(DeviceSearchType.DeviceSearchByLegacyName, bytePtr, ref deviceInfo);

            // Zero and -1 both mean no match. The first device is already in deviceInfo, hence the
            // do-while.
            if (searchPointer != IntPtr.Zero && searchPointer.ToInt32() != -1)
            {
                do
                {
                    allCOM.Add(deviceInfo.szLegacyName);
                } while (FindNextDevice(searchPointer, ref deviceInfo));

                FindClose(searchPointer);
            }

            Marshal.FreeHGlobal(bytePtr);

            // A port is free when its name, e.g. "COM3:", is neither in COMList nor already
            // present on the device. With COM1: and COM3: present and "COM2:" in COMList, the
            // result is {4, 5, 6, 7, 8, 9, 0}.
            for (int i = 0; i < m_MSUseableComPorts.Count; i++)
            {
                if (!(COMList.Contains(DEVICE_IDENTIFIER + m_MSUseableComPorts[i] + ":") || allCOM.Contains(DEVICE_IDENTIFIER + m_MSUseableComPorts[i] + ":")) )
                {
                    availableCOM.Add(m_MSUseableComPorts[i]);
                }
            }
            
            return (int[])(availableCOM.ToArray(typeof(int)));
        }
        #region Helper functions
        /// <summary>
        /// The low byte goes in bits 0-7 and the high byte in bits 8-15, e.g. MAKEWORD(2, 1) is
        /// 0x0102.
        /// </summary>
        public static UInt16 MAKEWORD(byte LoByte, byte HiByte)
        {
            UInt16 value;
            value = (UInt16) (LoByte + (HiByte << 8));
            return value;
        }
        #endregion
    }
}
