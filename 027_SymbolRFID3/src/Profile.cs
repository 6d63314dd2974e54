using System;
using System.Text;

namespace Symbol.RFID3
{
    /// <summary>
    /// Setup and retrieves the different configuration information to be supplied at LLRP level. 
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// This handle is zero until ReaderManagement.Login assigns it, and Profile itself never
        /// checks it before calling the native layer.
        /// </summary>
        internal IntPtr m_hReaderManagementHandle;
        /// <summary>
        /// The constructor is internal, so instances come only from ReaderManagement.
        /// </summary>
        internal Profile() {}

        /// <summary>
        /// Exports the current reader configuration to an ADMIN_CONFIG_FILE file and installs it in the reader under the ProfileName specified as a parameter to this function.
        /// </summary>
        /// <param name="profileName">name of the Config file that needed to be imported/exported.</param>
        /// <param name="profilePath">Configuration File Path on the PC.</param>
        /// <param name="activation">designation of this configuration file as the active configuration.</param>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_Msg</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_ZeroLen</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_InvalidLen</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter is an empty string.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_Msg</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_ZeroLen</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_InvalidLen</para>
        /// <para>Method: ExportToReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter is an empty string .</para>
        /// </exception>
        public void ExportToReader(string profileName, string profilePath, bool activation)
        {
            // Checks run in order: null, then zero length, then IsNullOrEmpty. Once the first two
            // pass, the third can never fire.
            if (null == profileName)
            {
                throw new InvalidUsageException("ExportToReader - profileName", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profileName.Length)
            {
                throw new InvalidUsageException("ExportToReader - profileName", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profileName))
            {
                throw new InvalidUsageException("ExportToReader - profileName", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            // Both strings are validated before any native call, so a bad path is rejected without
            // contacting the reader.
            if (null == profilePath)
            {
                throw new InvalidUsageException("ExportToReader - profilePath", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profilePath.Length)
            {
                throw new InvalidUsageException("ExportToReader - profilePath", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profilePath))
            {
                throw new InvalidUsageException("ExportToReader - profilePath", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }
            RFIDResults error;
            // activation is passed through unchanged and controls whether the exported profile
            // also becomes the active one.
            error = Symbol.RFID3.CAPIAccess.ExportProfileToReader(m_hReaderManagementHandle, profileName, profilePath, activation);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "ExportToReader",
                                error, true);
            }
        }

        /// <summary>
        /// Imports the current reader configuration from an ADMIN_CONFIG_FILE file into an ADMIN_CONFIG_FILE structure for examination by the host application, without altering the reader's current configuration.
        /// </summary>
        /// <param name="profileName">name of the Config file that needed to be imported/exported.</param>
        /// <param name="profilePath">Configuration File Path on the PC.</param>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_Msg</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_ZeroLen</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfileName_InvalidLen</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter is an empty string.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_Msg</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_ZeroLen</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_ExportToReader_paramProfilePath_InvalidLen</para>
        /// <para>Method: ImportFromReader</para>
        /// <para>Parameter: profilePath</para>
        /// <para>Exception description: This parameter is an empty string.</para>
        /// </exception>
        public void ImportFromReader(string profileName, string profilePath)
        {
            // This method uses the same validation order as ExportToReader, so a null or empty
            // argument fails with the same message keys.
            if (null == profileName)
            {
                throw new InvalidUsageException("ImportFromReader - profileName", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profileName.Length)
            {
                throw new InvalidUsageException("ImportFromReader - profileName", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profileName))
            {
                throw new InvalidUsageException("ImportFromReader - profileName", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            if (null == profilePath)
            {
                throw new InvalidUsageException("ImportFromReader - profilePath", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profilePath.Length)
            {
                throw new InvalidUsageException("ImportFromReader - profilePath", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profilePath))
            {
                throw new InvalidUsageException("ImportFromReader - profilePath", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }
            RFIDResults error;
            // The direction is the reverse of ExportToReader: the named profile is read from the
            // reader into a file at profilePath.
            error = Symbol.RFID3.CAPIAccess.ImportProfileFromReader(m_hReaderManagementHandle, profileName, profilePath);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "ImportFromReader",
                                error, true);
            }
        }

        /// <summary>
        /// List all the profile names stored in the reader	
        /// </summary>
        /// <param name="activeProfileIndex">Active Profile Index</param>
        /// <returns>An array of strings</returns>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>Message: RFIDAPI_ERROR_MEMORY_ALLOCATION_FAILURE</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Memory Allocation Failure- Insufficient memory available</para>
        /// <para>Message: RFIDAPI_ERROR_INVALID_HANDLE</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Invalid Handle.</para>
        /// <para>Message: RFIDAPI_ERROR_CORRUPTED_RESPONSE</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Response from Subsytem is corrupted.</para>
        /// <para>Message: RFIDAPI_ERROR_INVALID_RESPONSE</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Invalid Response.</para>
        /// <para>Message: RFIDAPI_ERROR_NETWORK_CONNECTION</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Network Connection failure.</para>
        /// <para>Message: RFIDAPI_ERROR_NETWORK_TIMEOUT</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: Network Timeout.</para>
        /// <para>Message: RFIDAPI_ERROR_INVALID_INPUT_PARAMETER</para>
        /// <para>Method: GetProfileList</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// </exception>
        public string[] GetList(out int activeProfileIndex)
        {
            // The list stays null unless the native call fills it in, so a successful call with
            // nothing returned can give null instead of an empty array.
            string[] profilelist = null;
            // The index starts at zero, so on failure it is never left unassigned; the out
            // parameter is required to have a value before the method exits.
            activeProfileIndex = 0;
            RFIDResults error;
            error = CAPIAccess.GetProfileList(m_hReaderManagementHandle, ref profilelist, ref activeProfileIndex);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "GetList",
                                error, true);
            }
            return profilelist;
        }

        /// <summary>
        /// SEts the Profile as active
        /// </summary>
        /// <param name="profileName">name of the Config file that needed to be imported/exported.</param>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>Message: ReaderMgmt_SetActive_paramProfileName_Msg</para>
        /// <para>Method: SetActive</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_SetActive_paramProfileName_ZeroLen</para>
        /// <para>Method: SetActive</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_SetActive_paramProfileName_InvalidLen</para>
        /// <para>Method: SetActive</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter is an empty string.</para>
        /// </exception>
        public void SetActive(string profileName)
        {
            // profileName is checked for null first, because reading .Length on a null string
            // would throw a NullReferenceException instead of the library's usage error.
            if (null == profileName)
            {
                throw new InvalidUsageException("SetActive - profileName", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profileName.Length)
            {
                throw new InvalidUsageException("SetActive - profileName", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profileName))
            {
                throw new InvalidUsageException("SetActive - profileName", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            RFIDResults error;
            error = CAPIAccess.SetActiveProfile(m_hReaderManagementHandle, profileName);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "SetActive",
                                error, true);
            }
        }

        /// <summary>
        /// Deletes a profile from the reader
        /// </summary>
        /// <param name="profileName">name of the Config file that needed to be deleted.</param>
        /// <exception cref="Symbol.RFID3.InvalidUsageException">
        /// <para>Message: ReaderMgmt_Delete_paramProfileName_Msg</para>
        /// <para>Method: Delete</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be null.</para>
        /// <para>Message: ReaderMgmt_Delete_paramProfileName_ZeroLen</para>
        /// <para>Method: Delete</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter cannot be 0 length.</para>
        /// <para>Message: ReaderMgmt_Delete_paramProfileName_InvalidLen</para>
        /// <para>Method: Delete</para>
        /// <para>Parameter: profileName</para>
        /// <para>Exception description: This parameter is an empty string.</para>
        /// </exception>
        public void Delete(string profileName)
        {
            // A profile name is required before the delete request is sent, and what happens when
            // the name is unknown depends on the error code the reader returns.
            if (null == profileName)
            {
                throw new InvalidUsageException("Delete - profileName", Resources.GetString("ERROR_PARAMETER_NULL"));
            }
            if (0 == profileName.Length)
            {
                throw new InvalidUsageException("Delete - profileName", Resources.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (String.IsNullOrEmpty(profileName))
            {
                throw new InvalidUsageException("Delete - profileName", Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            RFIDResults error;
            error = CAPIAccess.DeleteProfile(m_hReaderManagementHandle, profileName);
            if (RFIDResults.RFID_API_SUCCESS != error)
            {
                ProcessErrorCode.ThrowException(m_hReaderManagementHandle, "Delete",
                                error, true);
            }
        }
    }
}
