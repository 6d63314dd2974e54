#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
	/// <summary>
	/// This class represents the Software Update Info while update the software of the reader.
	/// </summary>
	public class SoftwareUpdateInfo
	{
		#region Private Data
		// Private data
		string m_sHostName;
		string m_sUserName;
		string m_sPassword;
		#endregion // Private Data

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public SoftwareUpdateInfo()
		{
			// The default instance has empty host and credentials, and SoftwareUpdate.Update only
			// rejects a null info object.
			this.m_sHostName = String.Empty;
			this.m_sUserName = String.Empty;
			this.m_sPassword = String.Empty;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostName">host name of the server to get the file from</param>
        /// <param name="userName">username credentials for accessing the host</param>
        /// <param name="password">password credentials for accessing the host</param>
        public SoftwareUpdateInfo(string hostName, string userName, string password)
        {
            // Arguments are stored unchecked, so nulls pass through to the update call.
            this.m_sHostName = hostName;
            this.m_sUserName = userName;
            this.m_sPassword = password;
        }
		#endregion // Constructors

		#region Public Methods
		/// <summary>
		/// Host Name property.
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
            // Kept as a plain string in memory while this object is alive.
            get {return this.m_sPassword; }
            set { this.m_sPassword = value; }
		}
		#endregion // Public Methods
	}
}
