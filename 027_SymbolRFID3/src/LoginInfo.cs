#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents the Login Info parameters while communicating with the reader.
    /// </summary>
    public class LoginInfo
    {
        #region Private Data
        /// <summary>
        /// All three strings start empty with the default constructor but may be null when passed
        /// to the other constructors or setters.
        /// </summary>
        string m_sHostName;
        string m_sUserName;
        string m_sPassword;
        /// <summary>
        /// Not set by the default constructor, so it keeps the enum's zero value until assigned.
        /// </summary>
        SECURE_MODE m_eSecureMode;
        bool m_bForceLogin;
        #endregion // Private Data

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public LoginInfo()
        {
            this.m_sHostName = String.Empty;
            this.m_sUserName = String.Empty;
            this.m_sPassword = String.Empty;
            // Force login is off unless the five-argument constructor or the setter turns it on.
            this.m_bForceLogin = false;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostName">host name</param>
        /// <param name="userName">Connecting user name</param>
        /// <param name="password">Connecting user password</param>
        /// <param name="secureMode">HTTPS/HTTP mode</param>
        public LoginInfo(string hostName, string userName, string password, SECURE_MODE secureMode)
        {
            // No argument is checked, so null values are stored as given.
            this.m_sHostName = hostName;
            this.m_sUserName = userName;
            this.m_sPassword = password;
            this.m_eSecureMode = secureMode;
            // Same as the five-argument constructor called with forceLogin false.
            this.m_bForceLogin = false;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostName">host name</param>
        /// <param name="userName">Connecting user name</param>
        /// <param name="password">Connecting user password</param>
        /// <param name="secureMode">HTTPS/HTTP mode</param>
        /// <param name="forceLogin">force login to the reader</param>
        public LoginInfo(string hostName, string userName, string password, SECURE_MODE secureMode, bool forceLogin)
        {
            // Values are stored as given, with no null or empty checks.
            this.m_sHostName = hostName;
            this.m_sUserName = userName;
            this.m_sPassword = password;
            this.m_eSecureMode = secureMode;
            this.m_bForceLogin = forceLogin;
        }
        #endregion // Constructors

        #region Public Methods
        /// <summary>
        /// Hostname property.
        /// </summary>
        public string HostName
        {
            get { return this.m_sHostName; }
            set { this.m_sHostName = value; }
        }
        /// <summary>
        /// Username property.
        /// </summary>
        public string UserName
        {
            get { return this.m_sUserName; }
            set { this.m_sUserName = value; }
        }
        /// <summary>
        /// Password property.
        /// </summary>
        public string Password
        {
            // The password is held as a plain string for the life of this object.
            get { return this.m_sPassword; }
            set { this.m_sPassword = value; }
        }
        /// <summary>
        /// Is Force Login property.
        /// </summary>
        public bool ForceLogin
        {
            get { return this.m_bForceLogin; }
            set { this.m_bForceLogin = value; }
        }
        /// <summary>
        /// Secure Mode property.
        /// </summary>
        public SECURE_MODE SecureMode
        {
            get { return this.m_eSecureMode; }
            set { this.m_eSecureMode = value; }
        }
        #endregion // Public Methods
    }
}
