#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class allows user to update the radio firmware of the device.
    /// </summary>
    public class RadioFirmwareUpdate
    {
        #region PRIVATE DATA
        /// <summary>
        /// handle of instance
        /// </summary>
        internal IntPtr m_hReaderManagementHandle; 
        /// <summary>
        /// Update status
        /// </summary>
        internal UpdateStatus m_UpdateStatus;
        #endregion


        #region CONSTRUCTOR/DESTRUCTOR
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal RadioFirmwareUpdate()
        {
            // The same instance is filled in place by every UpdateStatus read, so callers holding
            // a previous result see it change.
            this.m_UpdateStatus = new UpdateStatus();
        }
        #endregion
 
        #region PUBLIC INTERFACE
        /// <summary>
        /// Get Update Status
        /// </summary>
        public UpdateStatus UpdateStatus
        { 
            get 
            {   
                // Each read queries the reader again; the returned object is this shared field,
                // not a snapshot.
                RFIDResults results = CAPIAccess.GetUpdateStatus(m_hReaderManagementHandle, ref m_UpdateStatus);
                if (results != RFIDResults.RFID_API_SUCCESS)
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "RadioFirmwareUpdate.UpdateStatus", results, true);
                // Only reached on success, because ThrowException is called with true and is
                // expected to throw.
                return m_UpdateStatus;
            }
        }

        /// <summary>
        /// Update radio firmware
        /// </summary>
        /// <param name="fileName">update image file name</param>
        public void Update(string fileName)
        {
            // Parameter sanity checks
            if (fileName == null)
                throw new InvalidUsageException("RadioFirmwareUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAMETER_NULL"));
            // A null name was already rejected above, so Length is safe to read here.
            if (fileName.Length == 0)
                throw new InvalidUsageException("RadioFirmwareUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            // Length zero and "" are the same case, so this check never fires after the one above.
            if (fileName == "") 
                throw new InvalidUsageException("RadioFirmwareUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAMETER_EMPTY"));

            // Progress of this update is read back through UpdateStatus on the same handle.
            RFIDResults results = CAPIAccess.UpdateRadioFirmware(m_hReaderManagementHandle, fileName);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "UpdateRadioFirmware", results, true);
        }
        #endregion
    }
}
