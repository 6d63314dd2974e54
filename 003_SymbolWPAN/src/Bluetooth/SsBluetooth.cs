/*
 * Implements the Bluetooth stack operations for the Stonestreet One stack by calling native
 * functions in customerdll.dll, SS1PWMGR.dll and BTInterface.dll, and by reading or writing the
 * stack's registry settings. Radio mode is derived from the power state plus the connectability
 * and discoverability registry values. It is set by powering off, rewriting those values and
 * powering back on. Device discovery walks a native find-first/find-next enumeration, turns each
 * result into a RemoteDevice, filters it by class of device and adds it to a list, and in
 * asynchronous mode also reports it through a notification delegate. Pairing fills a
 * RemoteDevice's connection info, finds its RFCOMM port by service search when none is set, and
 * creates a native connection entry that unpairing deletes by its ConnectionID; how the PIN is
 * handed over depends on a cached check of the native DLL's build number.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace Symbol.WPAN.Bluetooth
{
    /// <summary>
    /// Bluetooth Error Constants.
    /// Definitions follow WMINET_Bluetooth FTD.
    /// </summary>
    internal enum BPT_ERRORS
    {
        /// <summary>
        /// Numeric result codes of the native BTP functions; success is 1, not 0, so a zero return
        /// is the generic error.
        /// </summary>
        BTP_ERROR = 0,
        BTP_ERROR_SUCCESS = 1,
        BTP_ERROR_INVALID_PARAMETER = 2,
        BTP_ERROR_INVALID_HANDLE = 3,
        BTP_ERROR_NO_MORE = 4,
        BTP_ERROR_MSG_SEND = 5,
        BTP_ERROR_MSG_RECEIVE = 6,
        BTP_ERROR_NO_COM_PORT = 7,
        BTP_ERROR_BTEXP_NOT_RUNNING = 8,
        BTP_ERROR_NO_KEY_AVAILABLE = 9
    };

    /// <summary>
    /// Power modes of the Bluetooth radio.
    /// </summary>
    internal enum BTEXPLORER_POWER_MODE
    {
        /// <summary>
        /// Values passed to and read back from the SS1PWMGR power functions; GetRadioMode compares
        /// the value read against BTEXPLORER_OFF.
        /// </summary>
        BTEXPLORER_OFF = 0,
        BTEXPLORER_ON = 1
    };

    /// <summary>
    /// Bluetooth address(BD_ADDR) is a structure containing 
    /// 6 bytes of unique address value.
    /// Bluetooth address occupies 48 bits.
    /// </summary>
    internal struct BD_ADDR_t
    {
        /// <summary>
        /// Bytes are kept in the native struct's order; the address strings built in this class
        /// print BD_ADDR5 first and BD_ADDR0 last.
        /// </summary>
        public byte BD_ADDR0;
        public byte BD_ADDR1;
        public byte BD_ADDR2;
        public byte BD_ADDR3;
        public byte BD_ADDR4;
        public byte BD_ADDR5;
    }

    /// <summary>
    /// Internal class holding Stonestreet One specific information.
    /// This class is internal implementation of BthStack and should not be used by Applications.
    /// </summary>
    internal class SsBluetooth : AbstractBluetoothStack
    {
        /// <summary>
        /// Same length as the 249-byte SizeConst used for the Name and ServiceName arrays in the
        /// interop structs.
        /// </summary>
        private const int BLUETOOTH_MAX_NAME_SIZE = 249;
        /// <summary>
        /// Registry location of the stack's configured profiles; GetAvailableCOMPorts reads
        /// NumberProfiles and then Profile1 through ProfileN from it.
        /// </summary>
        private const string SSPROFILES_REGPATH = @"Software\Stonestreet One\BTExplorer\Device Profiles";
        private const string SSNUMPROFILES_REGVALUENAME = "NumberProfiles";
        private const string SSPROFILEN_REGVALUENAME = "Profile";

        /// <summary>
        /// Device enumeration is a find-first/find-next/close sequence: BTPFindFirstDevice fills
        /// hLookup with a handle that the next and close calls take by value.
        /// </summary>
        [DllImport("customerdll.dll")]
        internal extern static int BTPFindFirstDevice(
            ref Int32 hLookup,
            ref BTP_Device_Info_t deviceInfo,
            ref BTP_Device_Query_t deviceQuery);

        [DllImport("customerdll.dll")]
        internal extern static int BTPFindNextDevice(
            Int32 hLookup,
            ref BTP_Device_Info_t deviceInfo);

        [DllImport("customerdll.dll")]
        internal extern static int BTPFindDeviceClose(
            Int32 hLookup);

        /// <summary>
        /// Radio power control; the state is a BTEXPLORER_POWER_MODE value cast to UInt32.
        /// </summary>
        [DllImport("SS1PWMGR.dll")]
        internal extern static int OEMSetBthPowerState(UInt32 dwPowerMode);
        [DllImport("SS1PWMGR.dll")]
        internal extern static int OEMGetBthPowerState(ref UInt32 dwPowerMode);

        /// <summary>
        /// Takes the connection info by reference so the native side can write into it;
        /// RegisterRemoteDevice passes the RemoteDevice's own m_ConnectionInfo, whose ConnectionID
        /// BTPDeleteConnection later receives.
        /// </summary>
        [DllImport("customerdll.dll")]
        internal extern static int BTPCreateConnection(
            ref BTP_Connection_Info_t ConnectionInfo);

        [DllImport("customerdll.dll")]
        internal extern static int BTPDeleteConnection(
            UInt32 ConnectionID);

        /// <summary>
        /// Service search uses the same first/next/close handle pattern as device enumeration, with
        /// the query pointing at an unmanaged UUID buffer.
        /// </summary>
        [DllImport("customerdll.dll")]
        internal extern static int BTPFindFirstService(
            ref Int32 hServiceFind,
            ref BTP_Service_Info_t ServiceInfo,
            ref BTP_Service_Query_t ServiceQuery);

        [DllImport("customerdll.dll")]
        internal extern static int BTPFindNextService(
            Int32 hServiceFind,
            ref BTP_Service_Info_t ServiceInfo);

        [DllImport("customerdll.dll")]
        internal extern static int BTPFindServiceClose(
            Int32 hServiceFind);

        /// <summary>
        /// Signature of the PIN callback registered through BTPSetAuthenticationCallback; pPassKey
        /// points at native memory that Authentication_Callback writes PIN bytes into.
        /// </summary>
        internal delegate int BTP_Authentication_Callback(
            ref BD_ADDR_t BD_ADDR,
            System.IntPtr pPassKey,
            ref int CallbackParameter);
        
        [DllImport("customerdll.dll")]
        internal extern static int BTPSetAuthenticationCallback(
            ref BD_ADDR_t BD_ADDR,
            BTP_Authentication_Callback AuthenticationCallback,
            ref int CallbackParameter);

        [DllImport("customerdll.dll")]
        internal extern static int BTPConnect(
            UInt32 ConnectionID);

        [DllImport("customerdll.dll")]
        internal extern static int BTPDisconnect(
            UInt32 ConnectionID);

        /// <summary>
        /// A false return is turned into an exception by InitializeAPI.
        /// </summary>
        [DllImport("customerdll.dll")]
        internal extern static Boolean BTPInitAPI();

        [DllImport("customerdll.dll")]
        internal extern static void BTPCloseAPI();

        /// <summary>
        /// Sets the PIN for outgoing pairing; Unpair passes a PINLength of zero to clear it.
        /// </summary>
        [DllImport("customerdll.dll")]
        internal extern static int BTPSetOutgoingPIN(
            ref BTP_PIN_t newPIN,
            ref BTP_PIN_t oldPIN);

        /// <summary>
        /// CheckEnhancedAPIAvailability reads versionFieldValue from the struct only after this
        /// call returns true.
        /// </summary>
        [DllImport("BTInterface.dll", SetLastError = true)]
        internal extern static bool GetDllVersionInfo(
            ref DLL_VERSIONINFO dllVerisonInfo);

        /// <summary>
        /// PIN of the device being paired, copied from RemoteDevice.m_Pin by Pair and read by
        /// Authentication_Callback; an empty string means no PIN.
        /// </summary>
        private string m_Pin = "";
        /// <summary>
        /// Each Pair that uses the callback path replaces this delegate with a new one.
        /// </summary>
        private BTP_Authentication_Callback m_AuthenticationCallback;
        /// <summary>
        /// Cache key for CheckEnhancedAPIAvailability: once it holds a non-empty version string,
        /// the stored flag is returned without querying the DLL again.
        /// </summary>
        internal string m_sBTExplorerVersion = String.Empty;

        /// <summary>
        /// Result of the latest BTPDeleteConnection call, set by DeregisterRemoteDevice and
        /// attached to the exception Unpair throws on failure.
        /// </summary>
        internal BluetoothResults lDeleteFavResult = BluetoothResults.BTP_ERROR_SUCCESS;
        
        /// <summary>
        /// Meaningful only after CheckEnhancedAPIAvailability has run; true when the native DLL
        /// build number is 24486 or higher.
        /// </summary>
        internal bool m_bIsEnahancedAPIAvailable;

        /// <summary>
        /// Registry values for DiscoverabilityMode and ConnectabilityMode under the Device Settings
        /// key; GetRadioMode reads any nonzero value as set.
        /// </summary>
        private enum DISCOVERABLE_MODE
        {
            NOT_DISCOVERABLE = 0x00000000,
            DISCOVERABLE     = 0x00000002
        };
        private enum CONNECTABLE_MODE
        {
            NOT_CONNECTABLE  = 0x00000000,
            CONNECTABLE      = 0x00000001
        };
        
        /// <summary>
        /// COM port numbers usable by the Stonestreet One stack.
        /// </summary>
        private ArrayList m_SSUseableComPorts = new ArrayList(new int[]{5,9,11,12,13,14,15});

   #region IBthStackBluetoothOperations Members

        internal SsBluetooth()
        {
        }


        //Gets the Bluetooth radio mode.
        internal override BTH_RADIO_MODE GetRadioMode()
        {
            // Any exception, such as a missing Device Settings key or value, makes the method
            // return BTH_ERROR instead of throwing.
            try
            {
                uint powerMode;
                powerMode = 2;
                OEMGetBthPowerState(ref powerMode);
                // The power state is checked first; the registry values are read only when the
                // radio is not off.
                if (powerMode == (uint)BTEXPLORER_POWER_MODE.BTEXPLORER_OFF)
                    return BTH_RADIO_MODE.BTH_POWER_OFF;
                else
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Stonestreet One\BTExplorer\Device Settings");
                    int ConnectabilityMode = 0;
                    int DiscoverabilityMode = 0;

                    // Both values are unboxed as Int32, so they must be DWORD values; a missing
                    // value gives null, the unboxing throws, and the result is BTH_ERROR.
                    ConnectabilityMode = (Int32)key.GetValue("ConnectabilityMode");
                    DiscoverabilityMode = (Int32)key.GetValue("DiscoverabilityMode");
                    key.Close();

                    // Mapping: connectable 0 with discoverable 0 gives BTH_POWER_OFF even though
                    // the radio is powered; connectable 0 with discoverable nonzero gives
                    // BTH_DISCOVERABLE; connectable nonzero with discoverable 0 gives
                    // BTH_CONNECTABLE; both nonzero give BTH_DISCOVERABLE_AND_CONNECTABLE.
                    if (ConnectabilityMode == (int)CONNECTABLE_MODE.NOT_CONNECTABLE)
                    {
                        if (DiscoverabilityMode != (int)DISCOVERABLE_MODE.NOT_DISCOVERABLE)
                            return BTH_RADIO_MODE.BTH_DISCOVERABLE;
                        else
                            return BTH_RADIO_MODE.BTH_POWER_OFF;
                    }
                    else
                    {
                        if (DiscoverabilityMode != (int)DISCOVERABLE_MODE.NOT_DISCOVERABLE)
                            return BTH_RADIO_MODE.BTH_DISCOVERABLE_AND_CONNECTABLE;
                        else
                            return BTH_RADIO_MODE.BTH_CONNECTABLE;
                    }

                }
            }
            catch (System.Exception)
            {
                return BTH_RADIO_MODE.BTH_ERROR;
            }
        }
        //Sets the Bluetooth radio mode.
        internal override Boolean SetRadioMode(BTH_RADIO_MODE radioMode)
        {
            // No power cycle happens when the radio already reports the requested mode.
            if (GetRadioMode() == radioMode)
                return true;

            // The registry is rewritten between this power-off and the power-on below; for
            // BTH_POWER_OFF the method returns inside the switch, so the radio stays off.
            OEMSetBthPowerState((uint)BTEXPLORER_POWER_MODE.BTEXPLORER_OFF);
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Stonestreet One\BTExplorer\Device Settings", true);
                switch (radioMode)
                {
                    case BTH_RADIO_MODE.BTH_POWER_OFF:
                        return true;

                    // (int)BTH_DISCOVERABLE is 2, the same number as
                    // DISCOVERABLE_MODE.DISCOVERABLE, so the radio mode value is written directly.
                    case BTH_RADIO_MODE.BTH_DISCOVERABLE:
                        key.SetValue("DiscoverabilityMode", (int)radioMode);
                        key.SetValue("ConnectabilityMode", (int)CONNECTABLE_MODE.NOT_CONNECTABLE);
                        break;

                    // (int)BTH_CONNECTABLE is 1, equal to CONNECTABLE_MODE.CONNECTABLE.
                    case BTH_RADIO_MODE.BTH_CONNECTABLE:
                        key.SetValue("ConnectabilityMode", (int)radioMode);
                        key.SetValue("DiscoverabilityMode", (int)DISCOVERABLE_MODE.NOT_DISCOVERABLE);
                        break;
                    case BTH_RADIO_MODE.BTH_DISCOVERABLE_AND_CONNECTABLE:
                        key.SetValue("DiscoverabilityMode", (int)DISCOVERABLE_MODE.DISCOVERABLE);
                        key.SetValue("ConnectabilityMode", (int)CONNECTABLE_MODE.CONNECTABLE);
                        break;

                }
                // Close the key
                key.Close();

            }
            catch (System.Exception ex)
            {
                // A registry failure is rethrown as a general Exception keeping the original
                // message, and the radio is left powered off because the power-on step is never
                // reached.
                throw new Exception("SetRadioMode : " + Resources.GetString("ERROR_SETRADIOMODE_FAIL") + " :" + ex.Message);
            }
            try
            {
                // Runs for every requested mode except BTH_POWER_OFF, which returned earlier.
                OEMSetBthPowerState((uint)BTEXPLORER_POWER_MODE.BTEXPLORER_ON);

                // This sleep is provided becuase of the some delay the stack impliment while programming
                // the radio shourld not be removed or decreased.
                Thread.Sleep(2000);
            }
            catch (System.Exception ex)
            {
                throw new Exception("SetRadioMode : " + Resources.GetString("ERROR_POWERSTATE_FAIL") + " :" + ex.Message);
            }
            return true;
        }



        //Discovers remote bluetooth devices.
        internal override void DiscoverDevices(BTH_QUERY_ATTRIBUTES queryAttribute,
                                               UInt32 queryTimeout, UInt32 queryMaxDevices,
                                               String searchDeviceName,
                                               QueryClassOfDevice codFilter,
                                               ref RemoteDevices.RefreshNotifyEventHandler eNotify,
                                               object accessCancelFlag,
                                               Bluetooth bluetooth,
                                               ArrayList remoteDevices, ArrayList customDevices)
        {
            // Runs one device inquiry. In asynchronous mode, results and errors go to eNotify and
            // cancellation is read from m_bCancelRefresh under a lock on accessCancelFlag;
            // otherwise errors are thrown as OperationFailureException. Matching devices are
            // appended to remoteDevices, and a customDevices entry that matches a found device is
            // moved there in place of a new object.
            Int32 hLookup = 0;
            bool isMatchingCod = false;
            // Index of the customDevices entry matching the current device, or -1 when none
            // matched and the new RemoteDevice must be added.
            int existConfigCount = -1;
            byte[] bclassofdevice;

            BTP_Device_Info_t deviceInfo = new BTP_Device_Info_t();
            BTP_Device_Query_t deviceQuery = new BTP_Device_Query_t();
            // Staring device discovery using the FindFirst function
            deviceQuery.DeviceAttributes = (ushort)queryAttribute;
            // InquiryTimeout is one byte, so Convert.ToByte throws OverflowException for a
            // queryTimeout above 255 before any search starts.
            deviceQuery.InquiryTimeout = Convert.ToByte(queryTimeout);
            
            BluetoothResults findResult = BluetoothResults.BTP_ERROR_SUCCESS;
            BluetoothResults loForResult;
            BluetoothResults returnval = BluetoothResults.BTP_ERROR_SUCCESS;

            // Asynchronous mode is read once here and holds for the whole inquiry.
            bool bIsAsync = bluetooth.RemoteDevices.m_bIsAsync;

            // Searching device. Start of device search.
            findResult = (BluetoothResults)BTPFindFirstDevice(ref hLookup, ref deviceInfo, ref deviceQuery);
            // BTP_ERROR_NO_MORE from the first call means nothing was found: the method returns
            // quietly, with no notification in either mode.
            if (findResult != BluetoothResults.BTP_ERROR_SUCCESS)
            {
                if (findResult == BluetoothResults.BTP_ERROR_NO_MORE)
                    return;
                else
                {
                    // The asynchronous error event carries a null device and a count of 0, and
                    // m_bCancelRefresh is set under the same lock the loop reads it with.
                    if (bIsAsync)
                    {
                        //send the notification for error
                        eNotify(this, new RefreshNotifyEventArgs(null,
                                                                 RefreshStatus.ERROR,
                                                                 0,
                                                                 findResult));
                        lock (accessCancelFlag)
                        {
                            // set the cancel flag
                            m_bCancelRefresh = true;
                        }
                        return;
                    }
                    else
                    {
                        throw new OperationFailureException("DiscoverDevices : " + Resources.GetString("ERROR_FINDDEVICE_FAIL"),findResult);
                    }
                }
            }
            // Get the name, class of device, and address of the device
            String deviceName = "";
            String deviceAddress = "";

            // Enumerate all the devices
            do
            {
                // The cancel check runs before each device is processed, including the first one;
                // leaving the loop this way keeps findResult at success, so no error is reported
                // afterwards.
                if (bIsAsync)
                {
                    lock (accessCancelFlag)
                    {
                        if (m_bCancelRefresh)
                        {
                            break;
                        }
                    }
                }

                // Name is a fixed 249-byte ASCII buffer; everything from the first NUL on is
                // dropped, so bytes 'P','r','n',0,... give "Prn".
                String tempName = System.Text.Encoding.ASCII.GetString(deviceInfo.Name, 0, deviceInfo.Name.GetLength(0));
                deviceName = tempName.Split(new char[] { (char)0 })[0];
                // Six upper-case hex pairs from BD_ADDR5 down to BD_ADDR0, colon-separated:
                // BD_ADDR0..5 holding 0x55,0x44,0x33,0x22,0x11,0x00 give 00:11:22:33:44:55.
                deviceAddress = deviceInfo.BD_ADDR.BD_ADDR5.ToString("X2") + ":" +
                                deviceInfo.BD_ADDR.BD_ADDR4.ToString("X2") + ":" +
                                deviceInfo.BD_ADDR.BD_ADDR3.ToString("X2") + ":" +
                                deviceInfo.BD_ADDR.BD_ADDR2.ToString("X2") + ":" +
                                deviceInfo.BD_ADDR.BD_ADDR1.ToString("X2") + ":" +
                                deviceInfo.BD_ADDR.BD_ADDR0.ToString("X2");

                // Create a remote device instance and populate the fields
                RemoteDevice remoteDevice = new RemoteDevice(deviceName, deviceAddress, "");
                // The raw address is kept in the connection info, where DiscoverServices and
                // BTPCreateConnection read it, so the string never needs parsing back.
                remoteDevice.m_ConnectionInfo.BD_ADDR = deviceInfo.BD_ADDR;

                // Three class-of-device bytes plus a zero high byte are read as a UInt32 by
                // BitConverter, which on a little-endian device puts Class_of_Device0 lowest:
                // 0x0C,0x02,0x5A gives 0x005A020C.
                bclassofdevice = new Byte[4] { deviceInfo.ClassOfDevice.Class_of_Device0,
                                                       deviceInfo.ClassOfDevice.Class_of_Device1, 
                                                       deviceInfo.ClassOfDevice.Class_of_Device2, 
                                                       0x0 };
                remoteDevice.SetClassofDevice(BitConverter.ToUInt32(bclassofdevice, 0));

                remoteDevice.m_bIsDiscovered = true;
                // Pair later reaches LocalComPorts through this back-reference.
                remoteDevice.m_Bluetooth = bluetooth;
                isMatchingCod = false;

                // Class-of-device filter: a major class of ALL or UNKNOWN accepts every device.
                // Otherwise the major class must match. The minor class is compared unless the
                // filter's minor is UNKNOWN or its enum name contains _ALL. The sub-minor class is
                // compared only when the filter is PERIPHERAL and its sub-minor is neither UNUSED
                // nor UNKNOWN.
                if ((codFilter.MajorClass != MajorClassofDevice.ALL) && (codFilter.MajorClass != MajorClassofDevice.UNKNOWN))
                {
                    if (remoteDevice.m_ClassOfDevice.MajorClass == codFilter.MajorClass)
                    {
                        if ((codFilter.MinorClass != MinorClassOfDevice.UNKNOWN) && (codFilter.MinorClass.ToString().IndexOf("_ALL") == -1))
                        {
                            if (remoteDevice.m_ClassOfDevice.MinorClass == codFilter.MinorClass)
                            {
                                if ((codFilter.SubMinorClass != SubMinorClassOfDevice.UNUSED) && (codFilter.SubMinorClass != SubMinorClassOfDevice.UNKNOWN))
                                {
                                    // For any major class other than PERIPHERAL the sub-minor
                                    // filter is ignored and a matching minor class is enough.
                                    if (codFilter.MajorClass == MajorClassofDevice.PERIPHERAL)
                                    {
                                        if (remoteDevice.m_ClassOfDevice.SubMinorClass == codFilter.SubMinorClass)
                                        {
                                            isMatchingCod = true;
                                        }
                                        else
                                            isMatchingCod = false;
                                    }
                                    else
                                    {
                                        isMatchingCod = true;
                                    }
                                }
                                else
                                {
                                    isMatchingCod = true;
                                }
                            }
                            else
                                isMatchingCod = false;
                        }
                        else
                        {
                            isMatchingCod = true;
                        }
                    }
                }
                else
                {
                    isMatchingCod = true;
                }// all - cod check

                if (isMatchingCod)
                {
                    // A custom entry matches by equal address, or by equal name when its address
                    // is empty; it receives the discovered name, address and class, is marked
                    // discovered, and is moved from customDevices to remoteDevices so the caller's
                    // object is kept.
                    existConfigCount = -1;
                    //if this remote device has saved in the customlist only one,do not add it again.
                    for (int count = 0; count < customDevices.Count; count++)
                    {
                        //compare address to know the existed device.
                        if ((((RemoteDevice)customDevices[count]).Address == remoteDevice.Address) ||
                            ((((RemoteDevice)customDevices[count]).Address == "") && 
                             (((RemoteDevice)customDevices[count]).Name == remoteDevice.Name)))
                        {
                            //update this info to the custom one, consider to update address for android.
                            ((RemoteDevice)customDevices[count]).m_Name = remoteDevice.m_Name;
                            ((RemoteDevice)customDevices[count]).m_Address = remoteDevice.m_Address;
                            ((RemoteDevice)customDevices[count]).m_bIsDiscovered = true;
                            ((RemoteDevice)customDevices[count]).ClassOfDevice.m_MajorClass
                                = remoteDevice.ClassOfDevice.m_MajorClass;
                            ((RemoteDevice)customDevices[count]).ClassOfDevice.m_MinorClass
                                = remoteDevice.ClassOfDevice.m_MinorClass;
                            ((RemoteDevice)customDevices[count]).ClassOfDevice.m_SubMinorClass
                                = remoteDevice.ClassOfDevice.m_SubMinorClass;
                            existConfigCount = count;
                            //add it to remotedevices.
                            remoteDevices.Add(customDevices[count]);
                            //remove it from the customlist
                            customDevices.RemoveAt(count);
                            // Stops at the first match; RemoveAt has just shifted later entries
                            // down, so continuing the loop would skip one.
                            break;
                        }
                    }
                    if (existConfigCount == -1)
                        remoteDevices.Add(remoteDevice);

                    // With a non-empty searchDeviceName the inquiry stops at the first device
                    // whose name matches ignoring case; that device is already in remoteDevices,
                    // but no INPROGRESS event is sent for it.
                    if ((searchDeviceName != "") &&
                        (String.Compare(deviceName, searchDeviceName, true) == 0))
                    {
                        break;
                    }
                    else
                    {
                        // The event carries the last entry of remoteDevices, which is either the
                        // new device or the moved custom entry, along with the current list count.
                        if (bIsAsync)
                        {
                            lock (accessCancelFlag)
                            {
                                if (m_bCancelRefresh)
                                {
                                    break;
                                }
                            }
                            // send the RemoteDeviceInfo event
                            // inform user that we found a new device
                            // m_RemoteDevices[m_RemoteDevices.Count - 1] is DeviceInfo
                            // m_RemoteDevices.Count is current count of the devices we have found

                            RefreshNotifyEventArgs e = new RefreshNotifyEventArgs
                                ((RemoteDevice)remoteDevices[remoteDevices.Count - 1],
                                 RefreshStatus.INPROGRESS, remoteDevices.Count,
                                 BluetoothResults.SUCCESS);
                            // Send the event
                            eNotify(this, e);

                            // The flag is read again after eNotify returns, so a cancel set while
                            // the event was handled stops the loop before the next
                            // BTPFindNextDevice call.
                            lock (accessCancelFlag)
                            {
                                if (m_bCancelRefresh)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }//iscodmatach

                // await next device
                findResult = (BluetoothResults)BTPFindNextDevice(hLookup, ref deviceInfo);
            } while ((findResult == BluetoothResults.BTP_ERROR_SUCCESS) 
                    && (findResult == BluetoothResults.BTP_ERROR_SUCCESS));

            // The handle is closed however the loop ended; a close failure is recorded first and
            // is overridden by a search failure from the switch below.
            loForResult = (BluetoothResults)BTPFindDeviceClose(hLookup);
            if (loForResult != BluetoothResults.BTP_ERROR_SUCCESS)
                returnval = loForResult;

            // NO_MORE is the normal end of enumeration; any other non-success code from
            // BTPFindNextDevice becomes the reported error.
            switch (findResult)
            {
                case BluetoothResults.BTP_ERROR_SUCCESS:
                    break;
                case BluetoothResults.BTP_ERROR_NO_MORE:
                    break;
                default:
                    returnval = findResult;
                    break;
            }
            //return last error back to user, and if operation is async cancel it
            if (returnval != BluetoothResults.BTP_ERROR_SUCCESS)
            {
                // The asynchronous error event carries the number of devices added before the
                // failure.
                if (bIsAsync)
                {
                    //send the notification for error
                    eNotify(this, new RefreshNotifyEventArgs(null, RefreshStatus.ERROR, remoteDevices.Count, returnval));
                    lock (accessCancelFlag)
                    {
                        // set the cancel flag
                        m_bCancelRefresh = true;
                    }
                }
                else
                {
                    throw new OperationFailureException
                           ("DiscoverDevices : " + Resources.GetString("ERROR_FINDDEVICE_FAIL"), 
                           returnval);
                }
            }
        }

        //This function discovers the services associated with the remote device and populates the ServiceInfo.
        //Remote device name should be populated before calling this function.
        internal override bool DiscoverServices(RemoteDevice rd)
        {
            // Searches the services of the device at rd's stored BD_ADDR for the first one whose
            // name equals rd.ServiceName, or, when ServiceName is empty, the first with the SPP
            // profile type. On a match it copies profile, version and RFCOMM port into rd and
            // returns true; it returns false when the list runs out first.
            BTP_Service_Info_t serviceInfo = new BTP_Service_Info_t();
            BTP_Service_Query_t quertInfo = new BTP_Service_Query_t();

            Int32 hLookup = 0;
            bool bRet = false;
            String serviceName = "";
            // Initialiaze the service query structure.
            quertInfo.BD_ADDR = rd.m_ConnectionInfo.BD_ADDR;

            // One UUID entry is passed, in a buffer sized by Marshal.SizeOf of SDP_UUID_Entry_t
            // and filled with raw writes at offsets 0, 4 and 5.
            quertInfo.NumberServiceUUID = 1;
            // Allocate memory for the ipService field.
            quertInfo.ipService = Marshal.AllocHGlobal(Marshal.SizeOf(
                typeof(SDP_UUID_Entry_t)));
            // Copy the UUID to the SDP_UUID_Entry_t structure.
            Marshal.WriteInt32(quertInfo.ipService, 0, 15);
            Marshal.WriteByte(quertInfo.ipService, 4, 0x11);
            Marshal.WriteByte(quertInfo.ipService, 5, 0x01);

            // Get the first service.
            // Start of service enumeration.
            BluetoothResults error =
                (BluetoothResults)BTPFindFirstService(ref hLookup, ref serviceInfo, ref quertInfo);

            // The unmanaged buffer is freed right after BTPFindFirstService; the following calls
            // take only the lookup handle and serviceInfo.
            Marshal.FreeHGlobal(quertInfo.ipService);

            if (error != BluetoothResults.BTP_ERROR_SUCCESS)
            {
                // NO_MORE on the first call gives false; any other failure code throws.
                if (error == BluetoothResults.BTP_ERROR_NO_MORE)
                    return bRet;
                else
                    throw new OperationFailureException("DiscoverServices : " + Resources.GetString("ERROR_FINDSERVICE_FAIL"),error);
            }
            
            // Continue enumerating service names of the remote device.
            do
            {
                String tempName = System.Text.Encoding.ASCII.GetString(serviceInfo.ServiceName, 0,
                    serviceInfo.ServiceName.GetLength(0));
                serviceName = tempName.Split(new char[] { (char)0 })[0];

                // The name comparison is exact and case-sensitive, unlike the device-name match in
                // DiscoverDevices.
                if (((rd.ServiceName == "") && 
                     (serviceInfo.ProfileType == BTP_Profile_Type.BTP_PROFILE_SPP))
                    || (serviceName == rd.ServiceName))
                {
                    rd.m_ConnectionInfo.ProfileType = serviceInfo.ProfileType;
                    rd.m_ConnectionInfo.MajorVersion = serviceInfo.MajorVersion;
                    rd.m_ConnectionInfo.MinorVersion = serviceInfo.MinorVersion;
                    rd.m_ConnectionInfo.RFCOMMPort = serviceInfo.RFCOMMPort;
                    // m_nRFCOMMPort is set as well, so a later RegisterRemoteDevice call for this
                    // device uses it and skips the search.
                    rd.m_nRFCOMMPort = (int)serviceInfo.RFCOMMPort;
                    bRet = true;
                    break;
                }
                // A match breaks out before this call and the handle is closed after the loop;
                // running out of services closes it here and returns false.
                error = (BluetoothResults)BTPFindNextService(hLookup, ref serviceInfo);
                if (error != BluetoothResults.BTP_ERROR_SUCCESS)
                {
                    if (error == BluetoothResults.BTP_ERROR_NO_MORE)
                    {                        
                        BTPFindServiceClose(hLookup);
                        return bRet;
                    }
                    else
                        throw new OperationFailureException
                            ("DiscoverServices : " + Resources.GetString("ERROR_FINDSERVICE_FAIL"), error);
                }
            } while (error == BluetoothResults.BTP_ERROR_SUCCESS);

            BTPFindServiceClose(hLookup);
            return bRet;
        }

        //Pairs with the remote device.
        internal override void Pair(RemoteDevice rd)
        {
            // The address of this value is passed as the callback parameter to
            // BTPSetAuthenticationCallback; Authentication_Callback does not read it.
            int passkeyparam = 50;
            m_Pin=rd.m_Pin;
            //recording local port for SS
            if (rd.m_LocalPort == -1)
                //set the default local port as the first one, if the localport is not setted
                rd.m_LocalPort = rd.m_Bluetooth.LocalComPorts[0];

            // A RemoteDevice whose m_LocalPort is -1 gets the first of the owning Bluetooth
            // object's LocalComPorts before the value is copied here.
            rd.m_ConnectionInfo.LocalCOMPort = rd.m_LocalPort;
            //Set the user-specified pin code if required by the remote device
            if (m_Pin != "")
            {
                // Without the enhanced API the PIN reaches the stack through
                // Authentication_Callback; with it the PIN is set once through BTPSetOutgoingPIN.
                if (!CheckEnhancedAPIAvailability())
                {
                    // Kept in a field: the stack calls it when the remote device asks for the PIN.
                    m_AuthenticationCallback = new BTP_Authentication_Callback(Authentication_Callback);
                    BTPSetAuthenticationCallback(ref rd.m_ConnectionInfo.BD_ADDR, m_AuthenticationCallback, ref passkeyparam);
                }
                else
                {
                    char[] claim = m_Pin.ToCharArray();
                    BTP_PIN_t newpin = new BTP_PIN_t();
                    BTP_PIN_t oldpin = new BTP_PIN_t();
                    // Each character becomes one byte in a fixed 16-byte buffer, so a PIN longer
                    // than 16 characters throws IndexOutOfRangeException and a character above
                    // U+00FF makes Convert.ToByte throw OverflowException. Example: "1234" gives
                    // PINLength 4 and bytes 0x31,0x32,0x33,0x34 followed by twelve zeros.
                    newpin.PINLength = (uint)claim.Length;
                    newpin.PINCode = new byte[16];

                    for (int i = 0; i < claim.Length; i++)
                    {
                        newpin.PINCode[i] = Convert.ToByte(claim[i]);
                    }

                    BluetoothResults setPinResulst = (BluetoothResults)
                        BTPSetOutgoingPIN(ref newpin, ref oldpin);

                    if (BluetoothResults.BTP_ERROR_SUCCESS != setPinResulst)
                    {
                        throw new OperationFailureException("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"), setPinResulst);
                    }
                }

            }
            // With or without a PIN, pairing ends by creating the connection entry; a false result
            // becomes a plain Exception, not OperationFailureException.
            if (!RegisterRemoteDevice(rd))
            {
                throw new Exception("Pair : " + Resources.GetString("ERROR_PAIR_FAIL"));
                
            }
        }

        //Authentication_Callback Create
        internal int Authentication_Callback(ref BD_ADDR_t BD_ADDR, IntPtr pPassKey, ref int CallbackParameter)
        {


            // Copies m_Pin into the native pass-key buffer one byte per character, keeping each
            // character's low 8 bits, and returns 1; no terminator or length is written.
            char[] claim = m_Pin.ToCharArray();
            for (int i = 0; i < claim.Length; i++)
            {
                Marshal.WriteByte(pPassKey, i, (byte)claim[i]);
            }
            return 1;
        }


        //Unpairs with the remote device.
        internal override void Unpair(RemoteDevice rd)
        {
            // The outgoing PIN is cleared with a zero length only when the device had a PIN and
            // the enhanced API is present; otherwise only the connection entry is deleted.
            if ((rd.m_Pin != "") && (CheckEnhancedAPIAvailability()))
            {
                
                BTP_PIN_t newpin = new BTP_PIN_t();
                BTP_PIN_t oldpin = new BTP_PIN_t();

                newpin.PINLength = 0;

                BluetoothResults deletePinResulst = (BluetoothResults)
                    BTPSetOutgoingPIN(ref newpin, ref oldpin);

                if (BluetoothResults.BTP_ERROR_SUCCESS != deletePinResulst)
                {
                    throw new OperationFailureException("Unpair : " + Resources.GetString("ERROR_UNPAIR_FAIL"), deletePinResulst);
                }

            }

            // DeregisterRemoteDevice stores the native result in lDeleteFavResult, which is
            // attached to the exception here.
            if (!DeregisterRemoteDevice(rd))
            {
                throw new OperationFailureException("Unpair : " + Resources.GetString("ERROR_UNPAIR_FAIL"), lDeleteFavResult);
            }
        }
        // Initialize the Bluetooth API
        internal override void InitializeAPI()
        {
            // UnInitializeAPI, the counterpart, calls BTPCloseAPI without checking any result.
            if (!BTPInitAPI())
            {
                throw new Exception("InitializeAPI : " + Resources.GetString("ERROR_INIT_FAIL"));
            }
        }
        // Unitialize the Bluetooth API
        internal override void UnInitializeAPI()
        {
            BTPCloseAPI();
        }

        internal override string GetLocalBluetoothAddress()
        {
            String localAddress = string.Empty;
            // Without the enhanced API no lookup is made and an empty string is returned; with it
            // the address is built like the discovery addresses but without colons, e.g.
            // 001122334455.
            if(CheckEnhancedAPIAvailability())
            {
                BTP_Device_Info_t deviceInfo = new BTP_Device_Info_t();
                BluetoothResults btpFunctionResult =
                    (BluetoothResults)BTPFindLocalDevice(ref deviceInfo);
                if (btpFunctionResult != BluetoothResults.BTP_ERROR_SUCCESS)
                {
                    throw new OperationFailureException("GetLocalBluetoothAddress : " + Resources.GetString("ERROR_GETLOCALBTADDR_FAIL"), btpFunctionResult);
                }
                else
                {
                    localAddress = deviceInfo.BD_ADDR.BD_ADDR5.ToString("X2") +
                                   deviceInfo.BD_ADDR.BD_ADDR4.ToString("X2") +
                                   deviceInfo.BD_ADDR.BD_ADDR3.ToString("X2") +
                                   deviceInfo.BD_ADDR.BD_ADDR2.ToString("X2") +
                                   deviceInfo.BD_ADDR.BD_ADDR1.ToString("X2") +
                                   deviceInfo.BD_ADDR.BD_ADDR0.ToString("X2");
                }
            }
            return localAddress;
        }
        [DllImport("customerdll.dll")]
        internal extern static int BTPFindLocalDevice(
            ref BTP_Device_Info_t deviceInfo);



        internal bool CheckEnhancedAPIAvailability()
        {
            // A stored version string short-circuits the check; returns that happen before the
            // string is stored leave it empty, so the DLL is queried again on the next call.
            if (String.Empty != m_sBTExplorerVersion )
                return m_bIsEnahancedAPIAvailable;

            DLL_VERSIONINFO dllVertionInfo = new DLL_VERSIONINFO();

            // Reads the FileVersion resource of \Windows\Customerdll.dll through BTInterface.dll.
            dllVertionInfo.dllName = "\\Windows\\Customerdll.dll";
            dllVertionInfo.versionFieldName = "FileVersion";

            bool btpFunctionReturn = GetDllVersionInfo(ref dllVertionInfo);
            if (btpFunctionReturn == false)
            {
                m_bIsEnahancedAPIAvailable = false;
                return m_bIsEnahancedAPIAvailable;
            }

            if ((dllVertionInfo.versionFieldValue == String.Empty) || (dllVertionInfo.versionFieldValue == null))
            {
                m_bIsEnahancedAPIAvailable = false;
                return m_bIsEnahancedAPIAvailable;
            }

            m_sBTExplorerVersion = dllVertionInfo.versionFieldValue;

            // Exactly four dot-separated parts are expected; any other count means not enhanced.
            String[] VersionStringSplit = dllVertionInfo.versionFieldValue.Split(new char[] { '.' });
            if (VersionStringSplit.Length != 4)
            {
                m_bIsEnahancedAPIAvailable = false;
                return m_bIsEnahancedAPIAvailable;
            }

            // The last part is the build number: 1.0.0.24486 or higher is enhanced, 1.0.0.24485 is
            // not. A non-numeric part makes Convert.ToInt32 throw FormatException, and since the
            // version string is already stored, later calls return the flag's earlier value
            // without parsing.
            int BuildNumber = Convert.ToInt32(VersionStringSplit[3]);

            if (BuildNumber >= 24486)
            {
                m_bIsEnahancedAPIAvailable = true;
                return m_bIsEnahancedAPIAvailable;
            }
            else
            {
                m_bIsEnahancedAPIAvailable = false;
                return m_bIsEnahancedAPIAvailable;
            }
    
        }

        /// <summary>
        /// Fills rd.m_ConnectionInfo for an SPP connection bound to rd.m_LocalPort, takes the
        /// RFCOMM port from a service search when m_nRFCOMMPort is -1, and creates the native
        /// connection entry. It returns false when the search finds nothing or the native call
        /// fails; search errors other than NO_MORE still throw from DiscoverServices.
        /// </summary>
        internal override Boolean RegisterRemoteDevice(RemoteDevice rd)
        {
            // Fill in the connection info structure
            rd.m_ConnectionInfo.ConnectionAttributes =
                (byte)BTP_Connection_Attributes.BTP_CONNECTION_ALL;
            // When DiscoverServices runs, it overwrites this profile type with that of the matched
            // service.
            rd.m_ConnectionInfo.ProfileType = BTP_Profile_Type.BTP_PROFILE_SPP;
            rd.m_ConnectionInfo.LocalCOMPort = rd.m_LocalPort;


            if (-1 == rd.m_nRFCOMMPort)//nRFCOMMPort==-1
            {
                // This setups the RFCOMM port specified by the Remote Device
                if (!DiscoverServices(rd))
                {
                    return false;
                }
            }
            else
            {
                rd.m_ConnectionInfo.RFCOMMPort = (UInt32)rd.m_nRFCOMMPort;
            }
            // Create the connection entry
            BluetoothResults error = 
                (BluetoothResults)BTPCreateConnection(ref rd.m_ConnectionInfo);
            if (BluetoothResults.BTP_ERROR_SUCCESS != error)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the entry by the ConnectionID held in rd.m_ConnectionInfo and keeps the native
        /// result in lDeleteFavResult for the caller's error report.
        /// </summary>
        internal override Boolean DeregisterRemoteDevice(RemoteDevice rd)
        {
            // Delete the previously created connection entry
            lDeleteFavResult = (BluetoothResults)
                BTPDeleteConnection(rd.m_ConnectionInfo.ConnectionID);
            if (BluetoothResults.BTP_ERROR_SUCCESS != lDeleteFavResult)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns those of the usable ports 5, 9 and 11 to 15 that appear in COMList as "COMn:"
        /// and are not held by a configured profile, in that fixed order.
        /// </summary>
        internal override int[] GetAvailableCOMPorts(ArrayList COMList)
        {
            ArrayList remainCOMPorts = new ArrayList();
            ArrayList occupiedCOMPorts = new ArrayList();

            // OpenSubKey returns null when the profiles key is missing, so the GetValue call then
            // throws.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(SSPROFILES_REGPATH);
            object NumberofProfilesObj = key.GetValue(SSNUMPROFILES_REGVALUENAME);
 
            if (NumberofProfilesObj != null)
            {
                // NumberProfiles must be a DWORD, and every Profile1 to ProfileN value must exist,
                // or the cast or the Split throws.
                int NumberofProfiles = (int)NumberofProfilesObj;
                String ProfileString = String.Empty;
                String[] ProfileComPort = null;
                for (int count = 1; count <= NumberofProfiles; count++)
                {
                    ProfileString = (String)key.GetValue(SSPROFILEN_REGVALUENAME + count.ToString());
                    ProfileComPort = ProfileString.Split(new char[] { ',' });
                    // A profile string whose first field is "0" marks its fourth field, trimmed,
                    // as an occupied port number.
                    if (ProfileComPort[0].Equals("0"))
                    {
                        occupiedCOMPorts.Add(ProfileComPort[3].Trim());
                    }
                }
            }
            key.Close();

            for (int portCount=0; portCount < m_SSUseableComPorts.Count; portCount++)
            {
                // Example: with COMList holding "COM5:" and "COM9:" and one profile string whose
                // first field is 0 and fourth is " 9", only 5 is returned.
                if (COMList.Contains("COM" + m_SSUseableComPorts[portCount] + ":") &&
                    (!occupiedCOMPorts.Contains(m_SSUseableComPorts[portCount].ToString())))
                {
                    remainCOMPorts.Add(m_SSUseableComPorts[portCount]);
                }
            }
            // ToArray with typeof(Int32) works because the list holds the boxed ints taken from
            // m_SSUseableComPorts.
            return (Int32[])remainCOMPorts.ToArray(typeof(Int32));
        }
        #endregion
    }
}
