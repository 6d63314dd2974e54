#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{
	/// <summary>
	/// This class represents read point on radio device. Devices can have 1 to 'N' read points and 
	/// this class represent unit that interacts with antenna to read information from the tag population.
	/// </summary>
    public class ReadPoint
    {
        #region Private Data
        internal IntPtr m_hReaderManagementHandle;
        #endregion // Private Data

        #region Constructor / Destructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal ReadPoint()
        {
        }
        #endregion // Constructor / Destructor

        #region Public Methods

        #region Status
        /// <summary>
		/// Get the status of read point on radio device.
		/// </summary>
		/// <param name="antennaID">Antenna ID</param> 
		/// <returns>read point status.</returns>
        public READPOINT_STATUS GetReadPointStatus(UInt16 antennaID)
        {
            // Starting value only; it is returned only when the call succeeds and has set the real
            // status.
            READPOINT_STATUS readPointStatus = READPOINT_STATUS.DISABLE;
            // The antenna ID is passed through without a range check here.
            RFIDResults results = CAPIAccess.GetReadPointStatus(m_hReaderManagementHandle, antennaID, ref readPointStatus);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetReadPointStatus", results, true);
            return readPointStatus;
        }
        /// <summary>
        /// Set the status of read point on radio device.
        /// </summary>
        /// <param name="antennaID">Antenna ID</param>
        /// <param name="readpointStatus">read point status</param>
        public void SetReadPointStatus(UInt16 antennaID, READPOINT_STATUS readpointStatus)
        {
            // The same native call handles both enabling and disabling, depending on
            // readpointStatus.
            RFIDResults results = CAPIAccess.EnableReadPoint(m_hReaderManagementHandle, antennaID, readpointStatus);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "SetReadPointStatus", results, true);
        }
        #endregion // Status
        #endregion // Public Methods
    }
}
