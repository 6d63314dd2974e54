using System;
using System.Net;
using System.Text;
using System.Timers;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.Win32;
using System.Resources;
using Symbol.WPAN.Bluetooth.RegAccess;

namespace Symbol.WPAN.Bluetooth
{   
    #region PUBLIC CLASSES
    /// <summary>
    /// The Bluetooth class controls the Bluetooth radio on the local device. It enables and disables the radio and object store.
    /// In addition, it provides information about the local device.
    /// </summary>
    public class Bluetooth : IDisposable
    {
        #region PRIVATE DECLARATIONS
        /// <summary>
        /// Fixed at construction and decides which stack object is built. Setting LoadedStack later
        /// only writes the registry and never replaces m_TheBluetoothStack.
        /// </summary>
        private BTH_STACK           m_LoadedStack;
        /// <summary>
        /// Last mode the stack accepted. Only the RadioMode setter compares against it.
        /// </summary>
        internal BTH_RADIO_MODE     m_RadioMode;
        private bool                m_isEnabled;
        private bool                m_bDisposed = false;
        private RemoteDevices       m_RemoteDevices = null;
        private Version             m_Versions = null;
        internal AbstractBluetoothStack         m_TheBluetoothStack = null;      
        /// <summary>
        /// Set by Dispose before cancelling a background refresh so that RefreshDevices suppresses
        /// its CANCELLED event. Read and written under RemoteDevices.m_AccessCancelFlag.
        /// </summary>
        internal bool               m_bIsDisposeCancel;
        /// <summary>
        /// Null until the first successful enumeration, and set to null again before each re-parse.
        /// </summary>
        private int                 [] m_AvailableComPorts = null;

        /// <summary>
        /// These values must match the platform's EventModify action codes.
        /// </summary>
        internal enum EventAction : uint
        {
            EVENT_PULSE = 1,
            EVENT_RESET = 2,
            EVENT_SET = 3
        }
        /// <summary>
        /// Action codes for SystemParametersInfo; only GETOEMINFO is used here.
        /// </summary>
        internal enum SPI : int
        {
            GETPLATFORMTYPE = 257,
            GETOEMINFO = 258
        }

        /// <summary>
        /// On a buffer that is too small, this returns COMPORTS_ERROR_MORE_DATA and writes the
        /// needed size into lpBuflen. GetLocalComPorts depends on that.
        /// </summary>
        [DllImport("coredll.dll")]
        internal static extern uint EnumDevices(IntPtr lpszDevList, ref uint lpBuflen);

        [DllImport("coredll.dll")]
        internal static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        [DllImport("Coredll.dll", SetLastError = true)]
        internal static extern uint WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds);

        /// <summary>
        /// Refresh passes manualReset 1, so the event stays signalled until Dispose resets it.
        /// </summary>
        [DllImport("Coredll.dll", SetLastError = true)]
        internal static extern IntPtr CreateEvent(IntPtr passZero, int manualReset, int initState, string name);

        [DllImport("Coredll.dll", SetLastError = true)]
        internal static extern int EventModify(IntPtr hEvent, EventAction action);

        /// <summary>
        /// An empty string means the address has not been read yet.
        /// </summary>
        private string                m_LocalAddress = "";
        #endregion
        
        /// <summary>
        /// Constructor for the Bluetooth class.
        /// </summary>
        /// <exception cref="System.Exception">
        /// May be thrown if the device is not supported.
        /// </exception>
        public Bluetooth()
        {
            // The OEM string is upper-cased, so the prefix test ignores case. GetOEM returns an
            // empty string on failure, and that also fails the test and throws.
            string sOEM = this.GetOEM();
            sOEM = sOEM.ToUpper();
            if (!(sOEM.StartsWith("PRITATRO") || sOEM.StartsWith("SYMBOL")))
            {
                throw new Exception("Bluetooth : " + Resources.GetString("ERROR_OEMNAME_FAIL"));
            }

            // Both branches read the starting radio mode from the chosen stack. Only MsBluetooth
            // receives a reference to this object.
            m_LoadedStack = this.GetLoadedStack();
            if (m_LoadedStack == BTH_STACK.MS_STACK)
            {               
                m_TheBluetoothStack = new MsBluetooth(this);
                m_RadioMode = m_TheBluetoothStack.GetRadioMode();
            }
            else
            {              
                m_TheBluetoothStack = new SsBluetooth();
                m_RadioMode = m_TheBluetoothStack.GetRadioMode();
            }
            m_RemoteDevices = new RemoteDevices(this);
            m_Versions = null;
        }      

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Gets the RemoteDevices object that contains information about Bluetooth devices in the immediate area.
        /// </summary>
        public RemoteDevices RemoteDevices
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("RemoteDevices : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                return m_RemoteDevices;
            }
        }
        /// <summary>
        /// Get the Bluetooth stack's OEM, project, and platform version numbers as well as the Symbol Bluetooth Explorer API version number.
        /// </summary>
        public Version Version
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("Version : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Reading Version enables the radio if it is off, and it stays enabled afterwards.
                if (IsEnabled == false)
                {
                    Enable();
                }
                // Built once and cached for the life of the object.
                if (m_Versions == null)
                {
                    if (this.m_LoadedStack == BTH_STACK.SS_STACK)
                    {
                        ((SsBluetooth)m_TheBluetoothStack).CheckEnhancedAPIAvailability();
                        // The SS version string is filled in by CheckEnhancedAPIAvailability, so
                        // that call must come first.
                        m_Versions = new Version(this.m_LoadedStack, ((SsBluetooth)m_TheBluetoothStack).m_sBTExplorerVersion);
                        return m_Versions;
                    }
                    else
                    {
                        // In MS Stack, there's no way to get version of Stack so passing empty string.
                        m_Versions = new Version(this.m_LoadedStack, string.Empty);
                    }
                }
                return m_Versions;
            }
        }
        /// <summary>
        /// Gets the name for the local Bluetooth radio.
        /// </summary>
        public string LocalDeviceName
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("LocalDeviceName : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Comes from the DNS host name, not from the radio, so it works while the radio is
                // disabled.
                return Dns.GetHostName();
            }
        }
        /// <summary>
        /// Gets the address for the local Bluetooth radio.
        /// </summary>
        public string LocalDeviceAddress
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("LocalDeviceAddress : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (IsEnabled == false)
                {
                    Enable();
                }
                // Fetched once and cached. If the stack returns an empty string, it is fetched
                // again on the next read.
                if (m_LocalAddress == "")
                {
                    m_LocalAddress = m_TheBluetoothStack.GetLocalBluetoothAddress();
                }
                return m_LocalAddress;
            }
        }
        /// <summary>
        /// Gets the list of serial (COM) endpoints available on the local device.
        /// </summary>
        public int [] LocalComPorts
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("LocalComPorts : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Re-enumerates on every read, so each access makes a native query and may throw
                // OperationFailureException.
                GetLocalComPorts();
                return m_AvailableComPorts;
            }
        }

        /// <summary>
        /// Get or Set the specified, loaded Bluetooth stack. 
        /// </summary>
        public BTH_STACK LoadedStack
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("LoadedStack : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Rereads the registry on every call, so after a set this can differ from the
                // stack actually in use.
                return this.GetLoadedStack();
            }
            set
            {
                if(m_bDisposed == true)
                {
                    throw new Exception("LoadedStack : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                this.SetLoadedStack(value);
            }
        }
        /// <summary>
        /// Get or Set the mode of Bluetooth radio on the local device. 
        /// </summary>
        public BTH_RADIO_MODE RadioMode
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("RadioMode : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Always asks the stack, so this can differ from the cached m_RadioMode.
                return m_TheBluetoothStack.GetRadioMode();
            }
            set
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("RadioMode : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // The stack is called only when the value differs from the cached mode. The cache
                // changes only when the stack reports success, so a rejected mode is silently
                // ignored.
                if (value != m_RadioMode)
                {
                    if (m_TheBluetoothStack.SetRadioMode(value) == true)
                    {
                        m_RadioMode = value;
                    }
                }
            }
        }   
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// Enables the Bluetooth radio on the local device. 
        /// </summary>
        public void Enable()
        {
            if (m_bDisposed == true)
            {
                throw new Exception("Enable : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            // Repeated calls do nothing while already enabled.
            if (m_isEnabled == false)
            {                
                m_TheBluetoothStack.InitializeAPI();                
                m_isEnabled = true;
            }
        }
        /// <summary>
        /// Disables the Bluetooth radio on the local device. 
        /// </summary>
        public void Disable()
        {
            if (m_bDisposed == true)
            {
                throw new Exception("Disable : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            if (m_isEnabled == true)
            {
                // Open COM ports on listed remote devices are closed before the stack is
                // uninitialized.
                int i = 0;
                for (i = 0; i < this.RemoteDevices.m_RemoteDevices.Count; i++)
                {
                    if (((RemoteDevice)this.RemoteDevices.m_RemoteDevices[i]).IsComPortOpened == true)
                    {
                        ((RemoteDevice)this.RemoteDevices.m_RemoteDevices[i]).ClosePort();
                    }
                }
                m_TheBluetoothStack.UnInitializeAPI();                
                m_isEnabled = false;                            
            }
        }       
        /// <summary>
        /// Cleans up resources used by a Bluetooth object.
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose a second time throws instead of returning quietly.
            if (m_bDisposed == true)
            {
                throw new Exception("Dispose : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            Dispose(true);
            GC.SuppressFinalize(this);            
        }
        /// <summary>
        /// Re-enumerates the serial (COM) endpoints available on the local device.
        /// </summary>
        public void RefreshAvailableComPorts()
        {
            if (m_bDisposed == true)
            {
                throw new Exception("RefreshAvailableComPorts : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            GetLocalComPorts();
        }   
        #endregion
        #region PROTECTED MEMBERS        
        private void Dispose(bool disposing)
        {
            if (m_bDisposed == false)
            {               
                // A non-zero handle means an asynchronous Refresh was started at some point. The
                // dispose flag is set before cancelling so the refresh thread raises no CANCELLED
                // event. The wait lasts up to MAX_WAIT (180000 ms, three minutes). There is no
                // RemoteDevices when the constructor threw, and the finalizer still runs.
                if (m_RemoteDevices != null && m_RemoteDevices.m_hCancelWaitEvent != IntPtr.Zero)
                {
                    uint result;
                    lock (m_RemoteDevices.m_AccessCancelFlag)
                    {
                        m_bIsDisposeCancel = true;
                    }
                    m_RemoteDevices.RefreshCancel();
                    result = WaitForSingleObject(m_RemoteDevices.m_hCancelWaitEvent, Symbol.WPAN.Bluetooth.RemoteDevices.MAX_WAIT);
                    if (result == 0)
                    {                        
                        EventModify(m_RemoteDevices.m_hCancelWaitEvent, EventAction.EVENT_RESET);
                        RemoteDevice.CloseHandle(m_RemoteDevices.m_hCancelWaitEvent);
                        m_RemoteDevices.m_hCancelWaitEvent = IntPtr.Zero;
                    }
                    else
                    {
                        // On timeout this throws with m_bDisposed still false and the radio still
                        // enabled.
                        throw new Exception("Dispose : " + Resources.GetString("ERROR_REFRESHCANCEL_FAIL"));                     
                    }
                }
                if (m_isEnabled == true)
                {
                    Disable();
                }
                // Set last, because Disable and the RemoteDevices property both throw once this is
                // true.
                this.m_bDisposed = true;
            }
        }
        #endregion
        #region PRIVATE METHODS
        /// <summary>
        /// Garbage collector will automatically call the Dispose method when this object is reclaimed.
        /// </summary>
        ~Bluetooth()
        {
            // The disposing flag is not consulted, so this path does the same native cleanup as
            // Dispose: cancel, wait and Disable.
            Dispose(false);
        }
        /// <summary>
        /// Gets a value indicating whether the Bluetooth radio is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (m_bDisposed == true)
                {
                    throw new Exception("IsEnabled : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                return m_isEnabled;
            }
        }
        private BTH_STACK GetLoadedStack()
        {
            // A missing key selects the SS stack. An existing key with no SSStack value gives
            // Convert.ToInt32(null) = 0, which selects the MS stack. Any non-zero value selects
            // SS.
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\" + new string(new char[] { (char)0x5c }) + "SymbolBluetooth");
            if (regkey == null)
            {
                return BTH_STACK.SS_STACK;
            }
            int currentStack = Convert.ToInt32(regkey.GetValue("SSStack"));
            regkey.Close();
            if (currentStack == 0)
            {
                return BTH_STACK.MS_STACK;
            }
            else
            {
                return BTH_STACK.SS_STACK;
            }
        }
        private bool SetLoadedStack(BTH_STACK loadedStack)
        {
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\" + new string(new char[] { (char)0x5c }) + "SymbolBluetooth", true);
            if (regkey == null)
            {
                regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                RegistryKey nregkey = regkey.CreateSubKey("SymbolBluetooth");
                nregkey.SetValue("SSStack", (int)loadedStack);
                nregkey.Close();
                regkey.Close();
                return true;
            }
            // GetLoadedStack treats 0 as the MS stack, so this round-trips only while
            // BTH_STACK.MS_STACK has the value 0. The change applies only to Bluetooth objects
            // constructed afterwards.
            regkey.SetValue("SSStack", (int)loadedStack);
            regkey.Close();
            return true;
        }       

        private void GetLocalComPorts()
        {
            // Starts with a 1000-byte buffer. If EnumDevices reports COMPORTS_ERROR_MORE_DATA,
            // nSize now holds the needed size and exactly one retry is made. A second failure
            // falls through to the exception below.
            uint nSize = 1000;
            IntPtr pVoid = Marshal.AllocHGlobal((int)nSize);
            BluetoothResults res = (BluetoothResults)EnumDevices(pVoid, ref nSize);
            if (res == BluetoothResults.COMPORTS_ERROR_MORE_DATA)
            {
                Marshal.FreeHGlobal(pVoid);
                pVoid = Marshal.AllocHGlobal((int)nSize);
                res = (BluetoothResults)EnumDevices(pVoid, ref nSize);
            }
            try
            {
                if (res == 0)
                {
                    // nSize is a byte count of a UTF-16 list, so dropping 4 bytes and halving
                    // gives characters. For example, nSize 24 gives (24 - 4) / 2 = 10 characters.
                    int nCount = ((int)nSize - 4) / 2;
                    m_AvailableComPorts = null;                    
                    string tmp = Marshal.PtrToStringUni(pVoid, nCount);
                    // A new one-element char array holds '\0', so Split breaks the buffer at the
                    // NUL separators between device names.
                    char[] c = new char[1];
                    string[] sList= tmp.Split(c);
                    ArrayList arrlstFilteredList = new ArrayList();    
                    for (int i = 0; i < sList.Length; i++)
                    {
                        // Only entries whose names start with "COM" are handed to the stack, which
                        // turns them into port numbers.
                        if (sList[i].StartsWith("COM") == true)
                        {
                            arrlstFilteredList.Add(sList[i]);
                        } 
                    }
                    m_AvailableComPorts = m_TheBluetoothStack.GetAvailableCOMPorts(arrlstFilteredList);
                }
                else
                {
                    // Any other result becomes an OperationFailureException carrying the native
                    // code. The finally block frees the buffer on both paths.
                    throw new OperationFailureException("GetLocalComPorts : " + Resources.GetString("ERROR_GETCOMPORTS_FAIL"), res);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pVoid);
            }
        }

        private string GetOEM()
        {
            // The buffer is 1024 bytes, but the size is passed in characters (512) because the
            // text is UTF-16.
            int nOEMinfoSize = 1024;
            IntPtr pInfoBuffer = Marshal.AllocHGlobal(nOEMinfoSize);
            uint uiFlags = 0;
            if (SystemParametersInfo((uint)SPI.GETOEMINFO, (uint)(nOEMinfoSize / 2), pInfoBuffer, uiFlags) == false)
            {
                Marshal.FreeHGlobal(pInfoBuffer);
                return string.Empty;
            }
            string osOwnerName = Marshal.PtrToStringUni(pInfoBuffer);
            Marshal.FreeHGlobal(pInfoBuffer);
            return osOwnerName;
        }
        #endregion
    }

    /// <summary>
    /// This is returned when the operation fails. The message includes information about the cause of the failure.
    /// </summary>
    public class OperationFailureException : Exception
    {   
        private BluetoothResults m_Results;

        internal OperationFailureException(string sMessage, BluetoothResults resResults) : base(sMessage)
        {
            m_Results = resResults;
        }
        /// <summary>
        /// Returns error information for the failure.
        /// </summary>
        public BluetoothResults Result
        {
            get 
            { 
                return m_Results;
            }
        }
    }

    /// <summary>
    /// This is returned when the failure is caused by incorrect input from the user. 
    /// The InvalidUsageException contains the name of the parameter that caused the failure.
    /// </summary>
    class InvalidUsageException : Exception
    {
        /// <summary>
        /// No access modifier makes this internal, so code outside the assembly cannot catch it by
        /// its own type.
        /// </summary>
        private BluetoothResults m_Info;

        internal InvalidUsageException(string sMessage, BluetoothResults resInfo) : base(sMessage)
        {    
            m_Info = resInfo;
        }
        /// <summary>
        /// Returns which parameter caused the error.
        /// </summary>
        public BluetoothResults Info
        {
            get 
            { 
                return m_Info; 
            }
        }
    }

    /// <summary>
    /// Defines Class Of Device (CoD) information shared by all Bluetooth devices.
    /// </summary>
    ///<remarks>
    /// This class is used to describe the type of device found on searching the Bluetooth endpoints.
    /// </remarks>
    public class ClassOfDevice
    {       
        /// <summary>
        /// Internal so the library can fill these in; the public surface is read-only.
        /// </summary>
        internal MajorClassofDevice m_MajorClass;
        internal MinorClassOfDevice m_MinorClass;
        internal SubMinorClassOfDevice m_SubMinorClass;

        internal ClassOfDevice()
        {
            m_MajorClass = MajorClassofDevice.UNKNOWN;
            m_MinorClass = MinorClassOfDevice.UNKNOWN;
            m_SubMinorClass = SubMinorClassOfDevice.UNKNOWN;
        }

        /// <summary>
        /// Returns a Bluetooth a devices major class.
        /// </summary>
        public MajorClassofDevice MajorClass
        {
            get
            {
                return m_MajorClass; 
            }
        }
        /// <summary>
        /// Returns a Bluetooth devices minor class.
        /// </summary>
        public MinorClassOfDevice MinorClass
        {
            get 
            { 
                return m_MinorClass; 
            }
        }
        /// <summary>
        /// Returns a Bluetooth devices sub-minor class.
        /// </summary>
        public SubMinorClassOfDevice SubMinorClass
        {
            get 
            { 
                return m_SubMinorClass; 
            }
        }
    }

    /// <summary>
    /// Defines criteria that can be used to to specify the type of devices to be discovered.
    /// </summary>
    public class QueryClassOfDevice :ClassOfDevice
    {
        /// <summary>
        /// While true, RemoteDevices runs discovery on the next Length or indexer read.
        /// RefreshDevices clears it after each discovery.
        /// </summary>
        internal bool m_bIsCODChanged;
        internal QueryClassOfDevice()
        {
            // This default matches every device and equals the state ClearFilter restores.
            m_MajorClass = MajorClassofDevice.ALL;
            m_MinorClass = MinorClassOfDevice.UNKNOWN;
            m_SubMinorClass = SubMinorClassOfDevice.UNUSED;
        }
        /// <summary>
        /// Sets a filter for the devices to be discovered by the RemoteDevices.Refresh method.
        /// </summary>
        /// <param name="MajorClass">Specifies an Major class of device to discover</param>
        /// <param name="MinorClass">Specifies a Minor class of device to discover</param>
        /// <param name="SubMinorClass">Specifies a Sub-Minor class of device to discover</param>
        /// <returns></returns>
        public BluetoothResults SetFilter(MajorClassofDevice MajorClass, MinorClassOfDevice MinorClass,
            SubMinorClassOfDevice SubMinorClass)
        {
            // Checking and filtering the CoD entered by user, checks if the combination is correct or not.
            if (CheckCODClassCombinations(MajorClass, MinorClass, SubMinorClass) == false)
            {
                // An invalid combination leaves the current filter and the change flag untouched.
                return BluetoothResults.INVALID_PARAMETER;
            }
            m_MajorClass = MajorClass;
            m_MinorClass = MinorClass;
            m_SubMinorClass = SubMinorClass;
            m_bIsCODChanged = true;
            return BluetoothResults.SUCCESS;
        }
        /// <summary>
        /// This method clears any criteria set by a previous call to QueryClassOfDevice.SetFilter.
        /// </summary>
        public void ClearFilter()
        {
            m_MajorClass = MajorClassofDevice.ALL;
            m_MinorClass = MinorClassOfDevice.UNKNOWN;
            m_SubMinorClass = SubMinorClassOfDevice.UNUSED;
            // Always marks the filter as changed, even when it was already clear, so the next
            // Length or indexer read runs discovery again.
            m_bIsCODChanged = true;
        }

        internal bool CheckCODClassCombinations(MajorClassofDevice MajorClass, MinorClassOfDevice MinorClass,
            SubMinorClassOfDevice SubMinorClass)
        {
            // A minor class is accepted when its enum name starts with the major class's name, so
            // renaming enum members changes validity. ALL accepts anything. UNKNOWN and unlisted
            // majors are rejected. SubMinorClass is never checked.
            switch (MajorClass)
            {
                case MajorClassofDevice.UNKNOWN:
                    return false;
                case MajorClassofDevice.ALL:
                    return true;
                case MajorClassofDevice.AV:
                    if (MinorClass.ToString().StartsWith("AV"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.COMPUTER:
                    if (MinorClass.ToString().StartsWith("COMPUTER"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.HEALTH:
                    if (MinorClass.ToString().StartsWith("HEALTH"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // IMAGING also accepts the windows_mobile_* minor classes.
                case MajorClassofDevice.IMAGING:
                    if (MinorClass.ToString().StartsWith("IMAGING"))
                    {
                        return true;
                    }
                    else if (MinorClass == MinorClassOfDevice.windows_mobile |
                        MinorClass == MinorClassOfDevice.windows_mobile_computer |
                        MinorClass == MinorClassOfDevice.windows_mobile_headgear |
                        MinorClass == MinorClassOfDevice.windows_mobile_phone |
                        MinorClass == MinorClassOfDevice.windows_mobile_pda |
                        MinorClass == MinorClassOfDevice.windows_mobile_printer |
                        MinorClass == MinorClassOfDevice.windows_mobile_scanner |
                        MinorClass == MinorClassOfDevice.windows_mobile_security |
                        MinorClass == MinorClassOfDevice.windows_mobile_server |
                        MinorClass == MinorClassOfDevice.windows_mobile_video |
                        MinorClass == MinorClassOfDevice.windows_mobile_wearable)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.LAN:
                    if (MinorClass.ToString().StartsWith("LAN"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.PERIPHERAL:
                    if (MinorClass.ToString().StartsWith("PERIPHERAL"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.PHONE:
                    if (MinorClass.ToString().StartsWith("PHONE"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.TOY:
                    if (MinorClass.ToString().StartsWith("TOY"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case MajorClassofDevice.WEARABLE:
                    if (MinorClass.ToString().StartsWith("WEARABLE"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }
    }

    #endregion
}
