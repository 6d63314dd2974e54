#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class allows user to update the radio configuration of the device.
    /// </summary>
    public class RadioConfigUpdate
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
        internal RadioConfigUpdate()
        {
            // Kept for the life of the object and refilled in place by every UpdateStatus read.
            m_UpdateStatus = new UpdateStatus();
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
                // Queries the reader on every get; the same field instance is returned each time,
                // so earlier references change too.
                RFIDResults results = CAPIAccess.GetUpdateStatus(m_hReaderManagementHandle, ref m_UpdateStatus);
                if (results != RFIDResults.RFID_API_SUCCESS)
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "UpdateRadioConfig.UpdateStatus", results, true);
                return m_UpdateStatus;
            }
        }

        /// <summary>
        /// Update radio configuration
        /// </summary>
        /// <param name="fileName">update image file name</param>
        public void Update(string fileName)
        {
            // Parameter sanity checks
            if (fileName == null)
                throw new InvalidUsageException("RadioConfigUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAMETER_NULL"));
            // Null was rejected first, so reading Length cannot throw here.
            if (fileName.Length == 0)
                throw new InvalidUsageException("RadioConfigUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            // Unreachable in practice, since an empty string already failed the length check
            // above.
            if (fileName == "") 
                throw new InvalidUsageException("RadioConfigUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAMETER_EMPTY"));

            // Perform operation
            RFIDResults results = CAPIAccess.UpdateRadioConfig(m_hReaderManagementHandle, fileName);
            // On failure ThrowException is called with true, so the method does not return
            // normally.
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "UpdateRadioConfig", results, true);
        }
        #endregion
    }
}
