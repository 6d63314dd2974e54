#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{

	/// <summary>
	/// This class represents Time Zone.
	/// </summary>
    public class TimeZone
    {
        #region Private Data
        internal IntPtr m_hReaderManagementHandle;
        #endregion // Private Data

        #region Constructor / Destructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal TimeZone()
        {
        }
        #endregion // Constructor / Destructor

        #region Public Methods

        #region Time Zone
        /// <summary>
        /// Gets full list of time zone.
        /// </summary>
        /// <param name="activeTimeZoneIndex">Active time Zone index</param>
        /// <returns>List of Time Zone</returns>
        public string[] GetTimeZoneList(out int activeTimeZoneIndex)
        {
            // Both outputs are replaced by the native call; these values are only returned after
            // success.
            String[] timeZoneList = null;
            // Index into the returned list that marks the active zone.
            activeTimeZoneIndex = 0;
            RFIDResults results = CAPIAccess.GetTimeZoneList(m_hReaderManagementHandle, ref timeZoneList, ref activeTimeZoneIndex);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetTimeZone", results, true);
            return timeZoneList;
        }
        /// <summary>
        /// Sets active Time Zone.
        /// </summary>
        /// <param name="timeZoneIndex">Time Zone Index</param>
        public void SetActive(UInt16 timeZoneIndex)
        {
            // Expected to be an index into the list from GetTimeZoneList; no range check is done
            // here.
            RFIDResults results = CAPIAccess.SetTimeZone(m_hReaderManagementHandle, timeZoneIndex);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "SetActive", results, true);
        }
        #endregion Time Zone
        #endregion // Public Methods
    }
}
