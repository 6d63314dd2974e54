#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{
    #region SoftwareUpdate Class
    /// <summary>
    /// This class allows user to upgrade device firmware, install license etc.
    /// </summary>
    public class SoftwareUpdate        
    {       
        #region Private Data
        /// <summary>
        /// handle of instance
        /// </summary>
        internal IntPtr m_hReaderManagementHandle;
        /// <summary>
        /// Update status
        /// </summary>
        internal UpdateStatus m_UpdateStatus;

        #endregion // Private Data

        #region Constructor/Destructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal SoftwareUpdate()
        {
            // Created once here and refilled in place by each UpdateStatus read rather than
            // replaced.
            this.m_UpdateStatus = new UpdateStatus();
        }
        /// <summary>
        /// Get Update Status
        /// </summary>
        public UpdateStatus UpdateStatus
        { 
            get 
            {   
                // Each get asks the reader for fresh progress and overwrites the shared status
                // object.
                RFIDResults results = CAPIAccess.GetUpdateStatus(m_hReaderManagementHandle, ref m_UpdateStatus);
                if (results != RFIDResults.RFID_API_SUCCESS)
                    ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "UpdateStatus", results, true);
                return m_UpdateStatus;
            }
        }

        /// <summary>
        /// Update the Software Firmware.
        /// </summary>
        /// <param name="softwareUpdateInfo">parameter info with regard to software update</param>
        public void Update(SoftwareUpdateInfo softwareUpdateInfo)
        {
            // Parameter sanity checks
            if (softwareUpdateInfo == null)
                throw new InvalidUsageException("SoftwareUpdate.Update - SoftwareUpdateInfo parameter", Resources.GetString("ERROR_PARAMETER_NULL"));

            // Only null is rejected here; empty host, user or password strings are passed to the
            // reader unchecked.
            RFIDResults results = CAPIAccess.UpdateSoftware(m_hReaderManagementHandle, softwareUpdateInfo);
            if (results != RFIDResults.RFID_API_SUCCESS)
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "UpdateSoftware", results, true);
        }
        #endregion // Constructor/Destructor
    }
    #endregion
}
