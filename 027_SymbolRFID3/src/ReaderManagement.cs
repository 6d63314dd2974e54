using System;
using System.Text;
using Symbol.RFID3;

namespace Symbol.RFID3
{    
	/// <summary>
	/// Defines Reader functionalities for typical reader device functions. 
	/// Ex. Login, logout, set trace file, get/update configuration, read/write tag data, etc.
	/// </summary>
    public class ReaderManagement
    {
        /// <summary>
        /// This one native handle is shared by every helper object, and Login copies it into each
        /// of them after a successful connection.
        /// </summary>
        internal IntPtr m_hReaderManagementHandle;
        bool m_bDisposed;
        bool m_bIsLoggedIn;
        uint m_GPIDebounceTimeMilliseconds;
        ANTENNA_MODE m_eAntennaMode;
        LLRPConnection m_LLRPConnection;
        Profile m_ConfigFile;
        RadioFirmwareUpdate m_RadioFirmwareUpdate;
        RadioConfigUpdate m_RadioConfigUpdate;
        SoftwareUpdate m_SoftwareUpdate;
        ReadPoint m_ReadPoint;
        TimeZone m_TimeZone;
        TRACE_LEVEL m_eTraceLevel;
        DateTime m_LocalTime;
        ReaderInfo m_ReaderInfo;
        USBOperationMode m_USBOperationMode;
       
        /// <summary>
        /// Initializes an instance of the ReaderManagement class.
        /// </summary>
        public ReaderManagement()
        {
            m_bDisposed = false;
            m_bIsLoggedIn = false;
            m_GPIDebounceTimeMilliseconds = 0;
            // The fields are always null at this point, so each check only guards against a future
            // reordering of the field initialisers.
            if (null == m_ConfigFile)
            {
                m_ConfigFile = new Profile();
            }
            if (null == m_LLRPConnection)
            {
                m_LLRPConnection = new LLRPConnection();
            }
            if (null == m_RadioFirmwareUpdate)
            {
                m_RadioFirmwareUpdate = new RadioFirmwareUpdate();
            }
            if (null == m_SoftwareUpdate)
            {
                m_SoftwareUpdate = new SoftwareUpdate();
            }
            if (null == m_ReadPoint)
            {
                m_ReadPoint = new ReadPoint();
            }
            if (null == m_RadioConfigUpdate)
            {
                m_RadioConfigUpdate = new RadioConfigUpdate();
            }
            if (null == m_TimeZone)
            {
                m_TimeZone = new TimeZone();
            }
            // This value is only a placeholder; the LocalTime getter replaces it with the reader's
            // time.
            m_LocalTime = DateTime.Now;
            if (null == m_ReaderInfo)
            {
                m_ReaderInfo = new ReaderInfo();
            }
            if (null == m_USBOperationMode)
            {
                m_USBOperationMode = new USBOperationMode();
            }
        }

        /// <summary>
        /// Destructor logouts and disposes the object from memory.
        /// </summary>
        ~ReaderManagement()
        {
            // Called with false from the finalizer, so Logout never runs on the finalizer thread
            // and the native session is not ended from there.
            Dispose(false);
        }

        /// <summary>
        /// This method internally calls Logout() method and disposes all the resources.
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: Dispose</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// </exception>
        public void Dispose()
        {
            // A second call to Dispose throws instead of returning quietly, so callers must track
            // whether they have already disposed the object.
            if (m_bDisposed)
            {
                throw new InvalidUsageException("Dispose : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            Dispose(true);
        }

        /// <summary>
        /// If disposing equals true it will call Logout() method.
        /// If disposing equals false it will not call Logout() method.
        /// </summary>
        /// <param name="disposing">
        /// true, to use CAPIAccess.Logout method.
        /// false, not to use CAPIAccess.Logout method
        /// </param>
        private void Dispose(bool disposing)
        {
            if (false == m_bDisposed)
            {
                // Logout can throw if the native call fails; in that case m_bDisposed stays false
                // and Dispose can be called again.
                if (disposing && m_bIsLoggedIn)
                {
                    Logout();
                }
                m_bDisposed = true;
            }
        }

        /// <summary>
        /// Configures the 'Trace File' to log the trace level.
        /// </summary>      
        public TRACE_LEVEL TraceLevel
        {
            get
            {
                return m_eTraceLevel;
            }
            set
            {
                RFIDResults error;
                // No disposed or login check is done here, so this setter can run before Login
                // while the handle is still IntPtr.Zero.
                error = CAPIAccess.SetTraceLevel(m_hReaderManagementHandle, (UInt32)value);
                // On failure the error is ignored and the stored level keeps its old value, so the
                // getter reports the last level that was set successfully.
                if (RFIDResults.RFID_API_SUCCESS == error)
                {
                    m_eTraceLevel = value;
                }
            }
        }

        /// <summary>
        /// Gets the status of the login to the reader.
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: IsLoggedIn</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>        
        /// </exception>
        public bool IsLoggedIn
        {
            get
            {
                // After Dispose the getter reports false and never throws, unlike the other
                // members.
                if (m_bDisposed)
                {
                    m_bIsLoggedIn = false;
                }
                return m_bIsLoggedIn;
            }
        }      

        /// <summary>
        /// Setup and retrieves the different configuration information to be supplied at LLRP level. 
        /// </summary>        
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: Profile</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public Profile Profile 
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("ConfigFile : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                // Each helper only receives its handle during Login, so this check stops callers
                // from reaching a helper whose handle is still zero.
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("ConfigFile : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_ConfigFile; 
            }
        }  

        /// <summary>
        /// This class defines updation of Radio firmware on the current RFID reader. 
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: RadioFirmwareUpdate</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public RadioFirmwareUpdate RadioFirmwareUpdate
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("RadioFirmwareUpdate : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("RadioFirmwareUpdate : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_RadioFirmwareUpdate; 
            }
        }

        /// <summary>
        /// This class defines updation of software on the current RFID reader. 
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: SoftwareUpdate</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>        
        /// </exception>
        public SoftwareUpdate SoftwareUpdate
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("SoftwareUpdate : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("SoftwareUpdate : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_SoftwareUpdate; 
            }
        }

        /// <summary>
        /// This class defines updation of radio config on the current RFID reader. 
        /// </summary>         
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: RadioConfigUpdate</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>        
        /// </exception> 
        public RadioConfigUpdate RadioConfigUpdate
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("RadioConfigUpdate : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("RadioConfigUpdate : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_RadioConfigUpdate; 
            }
        }

        /// <summary>
        /// This class defines cobfiguration on the current RFID reader that involves the site and the zone of the reader's placement. 
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: ReadPoint</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public ReadPoint ReadPoint
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("ReadPoint : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("ReadPoint : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_ReadPoint; 
            }
        }

        /// <summary>
        /// Establishes communication with the remote RFID reader/radio module.
        /// </summary>
        /// <param name="loginInfo">This is an in parameter, determines the remote communication protocol and its corresponding parameters.</param>
        /// <param name="readerType">Type of reader.</param>
        /// <exception cref="Symbol.RFID3.InvalidInputParameterException">
        /// The parameter is Invalid.
        /// </exception>
        /// <exception cref="Symbol.RFID3.NetworkTimeoutException">
        /// There is currently no reader attached at the IP and port for the current user.
        /// The parameter is Invalid.
        /// </exception>
        /// <exception cref="Symbol.RFID3.NetworkAlreadyInUserException">
        /// Indicates that another application currently has a remote communication link opened to the reader.
        /// </exception>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: Login</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// </exception>     
        public void Login(LoginInfo loginInfo, READER_TYPE readerType)
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("Login : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            RFIDResults error;
            //Calls to CAPIAccess.Login 
            error = CAPIAccess.Login(ref m_hReaderManagementHandle, loginInfo, readerType, IntPtr.Zero);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                // A zero handle means no session was created, so the error is raised without using
                // the handle; otherwise the handle is passed on so the error can be processed with
                // it.
                if (IntPtr.Zero == m_hReaderManagementHandle)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Login",
                                    error, false);
                }
                else
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Login",
                                error, true);
                } 
            }
                // This point is reached only when login succeeds, because ThrowException is
                // expected to throw on every failure path.
                m_bIsLoggedIn = true;
                // Each helper that uses the session gets the new handle here, and a helper left
                // out would keep calling the native layer with a stale or zero handle.
                m_ConfigFile.m_hReaderManagementHandle=m_hReaderManagementHandle;
                m_LLRPConnection.m_hReaderManagementHandle = m_hReaderManagementHandle;
                m_RadioFirmwareUpdate.m_hReaderManagementHandle = m_hReaderManagementHandle;
                m_SoftwareUpdate.m_hReaderManagementHandle = m_hReaderManagementHandle;
                m_ReadPoint.m_hReaderManagementHandle = m_hReaderManagementHandle;
                m_RadioConfigUpdate.m_hReaderManagementHandle = m_hReaderManagementHandle;
                // ReaderInfo and USBOperationMode are not given the handle, because the management
                // object itself passes it on their calls.
                m_TimeZone.m_hReaderManagementHandle = m_hReaderManagementHandle;
        }     

        /// <summary>
        /// This method terminates the established connection.
        /// </summary>        
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: Logout</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// </exception>     
        public void Logout()
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("Logout : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            // Logout when not logged in does nothing, and if the native logout fails the logged-in
            // state is left true so the call can be retried.
            if (m_bIsLoggedIn)
            {
                RFIDResults error;
                error = CAPIAccess.Logout(m_hReaderManagementHandle);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Logout",
                                    error, true);
                }
                m_bIsLoggedIn = false;
            }
        }

        /// <summary>
        /// Reboots the Reader.
        /// </summary>        
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: Restart</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public void Restart()
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("Restart : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            if (false == m_bIsLoggedIn)
            {
                throw new InvalidUsageException("Restart : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
            }
            RFIDResults error;
            error = CAPIAccess.Restart(m_hReaderManagementHandle);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Restart",
                                    error, true);
            }
        }

        /// <summary>
        /// Retrieves System Informations such as Radio firmware,Reader
        /// application VersionInfo, Serial number so on,
        /// </summary>        
        /// <returns>System information, example Symbol.RFID3.SystemInfo type.</returns>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: GetSystemInfo</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public SystemInfo GetSystemInfo()
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("GetSystemInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            if (false == m_bIsLoggedIn)
            {
                throw new InvalidUsageException("GetSystemInfo : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
            }
            SystemInfo systeminfo = new SystemInfo();
            RFIDResults error;
            error = CAPIAccess.GetSystemInfo(m_hReaderManagementHandle, ref systeminfo);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetSystemInfo",
                                    error, true);
            }
            return systeminfo;
        }

        /// <summary>
        /// Retrieves the health status of the reader/radio
        /// </summary>
        /// <param name="serviceID">Subsystem to retrieve the health status for</param>
        /// <returns>Health status, example Symbol.RFID3.HEALTH_STATUS</returns>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: GetHealthStatus</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public HEALTH_STATUS GetHealthStatus(SERVICE_ID serviceID)
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("GetHealthStatus : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            if (false == m_bIsLoggedIn)
            {
                throw new InvalidUsageException("GetHealthStatus : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
            }
            // DOWN is only the starting value and is returned only if the native call succeeds
            // without overwriting it.
            HEALTH_STATUS healthStatus = HEALTH_STATUS.DOWN; ;
            RFIDResults error;
            error = CAPIAccess.GetHealthStatus(m_hReaderManagementHandle, serviceID, ref healthStatus, IntPtr.Zero);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetHealthStatus",
                                    error, true);
            }
            return healthStatus;
        }

        /// <summary>
        /// Sets the state of the User LED in the reader.
        /// </summary>        
        /// <param name="ledInfo">Type of User LED state.</param>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Method: SetUserLED</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>
        /// <para>ReaderMgmt_Param_Null</para>
        /// <para>Exception Description: '{0}' parameter is null.</para>
        /// </exception>
        public void SetUserLED(LedInfo ledInfo)
        {
            if (m_bDisposed)
            {
                throw new InvalidUsageException("SetUserLED : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }
            if (false == m_bIsLoggedIn)
            {
                throw new InvalidUsageException("SetUserLED : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
            }
            // The null check comes after the state checks, so a disposed or logged-out object
            // reports that error first.
            if (null == ledInfo)
            {
                throw new InvalidUsageException("SetUserLED - ledInfo", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            RFIDResults error;
            error = CAPIAccess.SetUserLED(m_hReaderManagementHandle, ref ledInfo);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "SetUserLED",
                                    error, true);
            }            
        }

        /// <summary>
        /// Property for debounce time for the internal (subsystem only) general purpose input (GPI).
        /// </summary>
        /// <example>Debounce time only for the back trigger button on the reader.</example>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: GPIDebounceTimeMilliseconds</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public uint GPIDebounceTimeMilliseconds
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("GPIDebounceTimeMilliseconds : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("GPIDebounceTimeMilliseconds : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                // The cached field is overwritten in place, so after a failed call it can hold a
                // partially written value.
                error = CAPIAccess.GetGPIDebounceTime(m_hReaderManagementHandle, ref m_GPIDebounceTimeMilliseconds, IntPtr.Zero);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GPIDebounceTimeMilliseconds",
                                    error, true);
                }
                return m_GPIDebounceTimeMilliseconds;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("GPIDebounceTimeMilliseconds : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("GPIDebounceTimeMilliseconds : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.SetGPIDebounceTime(m_hReaderManagementHandle, value, IntPtr.Zero);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GPIDebounceTimeMilliseconds",
                                    error, true);
                }
                // The cache is updated only after the reader accepts the value, because a failed
                // set throws before this line.
                m_GPIDebounceTimeMilliseconds = value;
            }
        }

        /// <summary>
        /// Property for the TimeZone of the Reader.
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: TimeZone</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public TimeZone TimeZone
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("TimeZone : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("TimeZone : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_TimeZone;
            }
        }
        
        /// <summary>
        /// Propertry for the LocalTime of the Reader
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: LocalTime</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public DateTime LocalTime
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("LocalTime : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("LocalTime : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                // Every read asks the reader again; the stored value is refreshed each time and is
                // never used as a cache.
                error = CAPIAccess.GetLocalTime(m_hReaderManagementHandle, ref m_LocalTime);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "LocalTime",
                                    error, true);
                }
                return m_LocalTime;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("LocalTime : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("LocalTime : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.SetLocalTime(m_hReaderManagementHandle, ref value);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "LocalTime",
                                    error, true);
                }
                m_LocalTime = value;
            }
        }

        /// <summary>
        /// Property for the USB Operation Mode of the Reader
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: USBOperationMode</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public USBOperationMode USBOperationMode
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("USBOperationInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("USBOperationInfo : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                // The stored object is passed by reference and can be replaced by the native call,
                // so callers can receive the same instance on every read.
                error = CAPIAccess.GetUSBOperationMode(m_hReaderManagementHandle, ref m_USBOperationMode);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "USBOperationInfo",
                                    error, true);
                }
                return m_USBOperationMode;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("USBOperationInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("USBOperationInfo : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.SetUSBOperationMode(m_hReaderManagementHandle, ref value);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "USBOperationInfo",
                                    error, true);
                }
                // The caller's object itself is stored, so later changes the caller makes to it
                // show up in the next get until the reader's value overwrites it.
                m_USBOperationMode = value;
            }
        }

        /// <summary>
        /// Property for the reader information such as host name, model number ..,
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: ReaderInfo</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public ReaderInfo ReaderInfo
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("ReaderInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("ReaderInfo : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.GetReaderInfo(m_hReaderManagementHandle, ref m_ReaderInfo);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "ReaderInfo",
                                    error, true);
                }
                return m_ReaderInfo;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("ReaderInfo : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("ReaderInfo : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.SetReaderInfo(m_hReaderManagementHandle, ref value);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "ReaderInfo",
                                    error, true);
                }
                // The caller's instance is kept after a successful set, and the next get refreshes
                // it from the reader.
                m_ReaderInfo = value;
            }
        }

        /// <summary>
        /// Retrieves the antenna performance statistics for the specified antenna.
        /// </summary>
        /// <param name="antennaID">Identifier for the specific antenna.</param>
        /// <returns>Returns valid reader's statistics for the specified antenna if "AntennaID" parameter is non-zero otherwise it returns reader's statistics for the entire reader.</returns>
        public ReaderStatistics GetReaderStatistics(UInt16 antennaID)
        {
            // No disposed or login check is done, so calling this before Login passes a zero
            // handle to the native layer.
            ReaderStatistics readerStat = new ReaderStatistics();
            RFIDResults error;
            // An antennaID of zero asks for statistics for the whole reader, and any other value
            // asks for that one antenna.
            error = CAPIAccess.GetReaderStats(m_hReaderManagementHandle, antennaID, ref readerStat);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetReaderStatistics",
                                error, true);
            }
            return readerStat;
        }

        /// <summary>
        /// Clears the statistics for the reader and all of its subsystems.
        /// </summary>
        /// <returns>true, when it returns successfully.</returns>
        public bool ClearReaderStatistics()
        {
            // No state check is done; the method either throws on failure or returns true, and it
            // never returns false.
            RFIDResults error;
            error = CAPIAccess.ClearReaderStats(m_hReaderManagementHandle);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "ClearReaderStatistics",
                                error, true);
            }
            return true;
        }

        /// <summary>
        /// Provides an interface to do LLRP Connection. 
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: LLRPConnection</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public LLRPConnection LLRPConnection
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("LLRPConnection : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("LLRPConnection : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                return m_LLRPConnection;
            }
        }

        /// <summary>
        /// Gets and sets the Antenna mode for the reader.
        /// </summary>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>ReaderMgmt_Dispose_Msg</para>
        /// <para>Property: AntennaMode</para>
        /// <para>Exception Description: This method cannot be used, because the object
        /// has already been disposed.</para>
        /// <para>ReaderMgmt_Logout</para>
        ///  <para>Exception Description: This method cannot be used, before Login or
        /// after Logout.</para>       
        /// </exception>
        public ANTENNA_MODE AntennaMode 
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("AntennaMode : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("AntennaMode : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                // The getter asks the reader for the current mode each time, so the cached field
                // always reflects the last successful read or write.
                error = CAPIAccess.GetAntennaMode(m_hReaderManagementHandle, ref m_eAntennaMode);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetAntennaMode",
                                    error, true);
                }
                return m_eAntennaMode; 
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new InvalidUsageException("AntennaMode : ", Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }
                if (false == m_bIsLoggedIn)
                {
                    throw new InvalidUsageException("AntennaMode : ", Resources.GetString("ERROR_READERMGMT_NOTLOGGEDIN"));
                }
                RFIDResults error;
                error = CAPIAccess.SetAntennaMode(m_hReaderManagementHandle, value);
                if (RFIDResults.RFID_API_SUCCESS != error)
                {
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "SetAntennaMode",
                                    error, true);
                }
                m_eAntennaMode = value;
            }
        }
    }
}
