using System;

#region Exception classes

namespace Symbol.RFID3
{
	/// <summary>
	/// An exception thrown when the API is used with invalid parameters.
	/// </summary>
	public class InvalidUsageException : System.Exception
	{
		private string m_Info;
		private string m_VendorMessage;
		private DateTime m_TimeStamp;

		/// <summary>
		/// Constructs a new InvalidUsageException instance with message and unique string description.
		/// </summary>
		/// <param name="sMessage">User defined message specifying the method or property.</param>
		/// <param name="sErrorString">unique string describing the exception.</param>
		public InvalidUsageException(string sMessage, string sErrorString) 
						: base (sMessage)
		{
			m_VendorMessage = "";
			// Until the vendor error info is read, the time stamp is the moment this exception is
			// built.
			m_TimeStamp = DateTime.Now;
			m_Info = sMessage + " " + sErrorString;
		}

		/// <summary>
		/// Constructs a new InvalidUsageException instance with message the LastErrorMsgFrom the 
		/// VendorSDK.
		/// </summary>
		/// <param name="readerHandle">The handle of the reader instance which is returning this exception</param>
		/// <param name="sMessage">User defined message specifying the method or property.</param>
		/// <param name="results">The results of the last operation in the VendorSDK</param>
		public InvalidUsageException(IntPtr readerHandle , string sMessage, RFIDResults results)
			: base (sMessage)
		{
			m_VendorMessage = "";
			m_TimeStamp = DateTime.Now;
			ERROR_INFO errorInfo = new ERROR_INFO();
			// If the last error cannot be fetched, Info stays unset and VendorMessage reports
			// "None", while TimeStamp keeps the construction time.
			if(RFIDResults.RFID_API_SUCCESS == CAPIAccess.GetLastErrorInfo(readerHandle, ref errorInfo))
			{
				// The vendor time stamp replaces the local one only when the lookup succeeded; an
				// out-of-range field makes this constructor throw ArgumentOutOfRangeException
				// instead.
				DateTime errorTime = new DateTime(errorInfo.errorTimeStamp.Year, 
					errorInfo.errorTimeStamp.Month, 
					errorInfo.errorTimeStamp.Day, 
					errorInfo.errorTimeStamp.Hour,
					errorInfo.errorTimeStamp.Minute,
					errorInfo.errorTimeStamp.Second,
					errorInfo.errorTimeStamp.Milliseconds);
				m_Info = sMessage + " " + errorInfo.statusDesc;
				m_VendorMessage = errorInfo.vendorMessage;
				m_TimeStamp = errorTime;	

			}

		}

		/// <summary>
		/// Gets the unique string describing the Vendor SDK Exception
		/// </summary>
		public string Info
		{
			get
			{
				return m_Info;
			}
		}

		/// <summary>
		/// Gets the Vendor specific error information.
		/// </summary>
		public string VendorMessage
		{
			get
			{
                
				// Null and empty vendor text both read as "None", so callers never get an empty
				// string here.
				if ((null == m_VendorMessage) || (0 == m_VendorMessage.Length) )
				{
					return "None";
				}
				else
				{
					return m_VendorMessage;
				}
                
			}
		}

		/// <summary>
		/// Gets the time stamp when the Vendor SDK Error occurred
		/// </summary>
		public DateTime TimeStamp
		{
			get
			{
				return m_TimeStamp;
			}
		}
        
		/// <summary>
		/// Returns the concatenated string of Exception name & information.
		/// </summary>
		/// <returns>concatenated string</returns>
		public override string ToString() 
		{
			// TimeStamp is formatted with the current culture, so this text is not stable across
			// locales.
			return base.ToString()  + "\nInfo: " + Info + "\nVendor Message: " + VendorMessage + "\nTime stamp: " + TimeStamp;
		}

	}// End of Invalid Usage exception class



}  // End of namespace

#endregion
