using System;


namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates an exception encountered with the operation on reader.
	/// </summary>
	public class OperationFailureException : Exception
	{
		private RFIDResults m_Results;
		private string m_VendorMessage;
		private string m_StatusDescription;
		private DateTime m_TimeStamp;

		/// <summary>
		/// Construvtor to setup up the exception properties.
		/// </summary>
		/// <param name="readerHandle">Handle to access the device.</param>
		/// <param name="sMessage">Error message.</param>
		/// <param name="resResults">Result enumeration for the operation.</param>
		/// <param name="getLastError">Indicates whether the error information is to be retrieved from the reader.</param>
		internal OperationFailureException(IntPtr readerHandle, string sMessage, RFIDResults resResults, bool getLastError): base(sMessage)
		{
			// The time defaults to now and is replaced only if the reader returns its own error
			// time.
			this.m_TimeStamp = DateTime.Now;
			this.m_Results = resResults;

			
			if (getLastError)
			{
				ERROR_INFO extendedErrorInfo;
				extendedErrorInfo = new ERROR_INFO();
				// The reader's last error information comes first; if that call fails, the
				// description falls back to the generic text for the result code.
				if (CAPIAccess.GetLastErrorInfo(readerHandle, ref extendedErrorInfo) == RFIDResults.RFID_API_SUCCESS)
				{
					m_StatusDescription = string.Empty;
					m_VendorMessage = string.Empty;
					// The reader's time fields are used as they are; values outside DateTime
					// ranges make this constructor throw.
					DateTime dt = new DateTime(extendedErrorInfo.errorTimeStamp.Year,
						extendedErrorInfo.errorTimeStamp.Month,
						extendedErrorInfo.errorTimeStamp.Day,
						extendedErrorInfo.errorTimeStamp.Hour,
						extendedErrorInfo.errorTimeStamp.Minute,
						extendedErrorInfo.errorTimeStamp.Second,
						extendedErrorInfo.errorTimeStamp.Milliseconds);

					this.m_StatusDescription = extendedErrorInfo.statusDesc;
					this.m_VendorMessage = extendedErrorInfo.vendorMessage;
					this.m_TimeStamp = dt;

				}
				else
				{
					ERROR_DESC errorInfo = new ERROR_DESC();
					RFIDResults results = CAPIAccess.GetErrorDescription(resResults, ref errorInfo);
					// When no description can be found, the status becomes an empty string and the
					// vendor message stays null.
					if (results != RFIDResults.RFID_API_SUCCESS)
					{
						m_StatusDescription = string.Empty;
						return;
					}
					this.m_StatusDescription = errorInfo.statusDesc;
				}
			}
			else
			{
				ERROR_DESC errorInfo = new ERROR_DESC();
				RFIDResults results = CAPIAccess.GetErrorDescription(resResults, ref errorInfo);
				if (results != RFIDResults.RFID_API_SUCCESS)
				{
					m_StatusDescription = string.Empty;
					return;
				}

				this.m_StatusDescription = errorInfo.statusDesc;
			}
		}

		/// <summary>
		/// Returns the result of the operation.
		/// </summary>
		public RFIDResults Result
		{
			get
			{
				return(this.m_Results);
			}
		}

		/// <summary>
		/// This field includes  a message encoded by the reader specific to the reader vendor.
		/// </summary>
		public string VendorMessage
		{
			get
			{
				// A null or empty vendor message is reported as "None".
				if (this.m_VendorMessage == null || m_VendorMessage.Length == 0)
				{
					return("None");
				}
				else
					return(this.m_VendorMessage);
			}
		}

        /// <summary>
        /// Gets a string describing the error.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return this.m_StatusDescription;
            }
        }

        /// <summary>
        /// Gets the time stamp of the error.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return this.m_TimeStamp;
            }
        }

        /// <summary>
        /// Overrides the default ToString implementation.
        /// </summary>
        /// <returns>Returns the converted string.</returns>
        public override string ToString()
        {
            return base.ToString() + "\nStatus: " + StatusDescription + "\nVendor Message: " + VendorMessage + "\nTime stamp: " + TimeStamp;
        }
    }
}
