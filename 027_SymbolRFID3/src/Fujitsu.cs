using System;

namespace Symbol.RFID3
{
    public class Fujitsu
    {
        /// <summary>
        /// Handle to the open reader. Every native call and every error lookup in this class uses
        /// it, so it must be set before any method is called.
        /// </summary>
        internal IntPtr m_hReaderHandle;
        /// <summary>
        /// Native tag data buffer. The Wait methods that return TagData pass it to the C layer so
        /// the results have somewhere to go.
        /// </summary>
        internal IntPtr m_pTagDataStruct;
        /// <summary>
        /// Passed through on every access call, so the C layer knows how to treat timestamps in the
        /// returned tag data.
        /// </summary>
        internal bool m_IsUTCClockSupported;

        // constructor
        internal Fujitsu()
        {
            // The fields start empty. Since the constructor is internal, code in this assembly
            // must set the handle and buffer after construction, before any operation runs.
            m_hReaderHandle = System.IntPtr.Zero;
            m_pTagDataStruct = System.IntPtr.Zero;
            m_IsUTCClockSupported = false;
        }

        /// <summary>
        /// This method performs Fujitsu ChangeWordLock operation on the specified
        /// tag by waiting for its response. Typically used for reading / writing data
        /// from a single tag.
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter.
        /// tagID <= 64 Hex characters, Pad with 0 for fill space.
        /// </param>
        /// <param name="changeWordLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void ChangeWordLockWait(string tagID,
            ChangeWordLockAccessParams changeWordLockAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check

            if (tagID == null)
            {
                // The checks run in order: null first, then empty, then odd length. An empty
                // string is refused here because the Event methods pass string.Empty to mean "no
                // single tag".
                throw new InvalidUsageException("ChangeWordLockWait - tagID is null"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeWordLockWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                // The tag ID is a hex string with two characters per byte, so an odd count can't
                // fill a whole byte. For example, "3008" passes and "300" is refused.
                throw new InvalidUsageException("ChangeWordLockWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (changeWordLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeWordLockWait - changeWordLockAccessParams is null"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                // The operation code tells the C layer which params field of AccessCmdParams to
                // read. The code and the field must stay paired, here CHANGE_WORDLOCK with
                // m_ChangeWordLockParams.
                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK;
                AccessCmdParams.m_ChangeWordLockParams = changeWordLockAccessParams;

                // Wait form: the tag is picked by tagID and no access filter is passed, so the C
                // layer runs the command on that one tag only. The tag data slot is left null and
                // the native buffer pointer is IntPtr.Zero, so no tag data comes back.
                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero, m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    // The last argument is true on every call in this class. On a failed result,
                    // control is meant to leave here through an exception.
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeWordLockWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method performs Fujitsu ChangeWordLock operation on the specified
        /// tag by triggering an 'Access Event'.
        /// </summary>
        /// <param name="changeWordLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void ChangeWordLockEvent(ChangeWordLockAccessParams changeWordLockAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;


            // Input parameter check
            if (changeWordLockAccessParams == null)
            {
                // Only the params object is checked. The Event forms take no tagID, so no tag ID
                // checks apply.
                throw new InvalidUsageException("ChangeWordLockEvent - changeWordLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK;
                AccessCmdParams.m_ChangeWordLockParams = changeWordLockAccessParams;

                // Event form: string.Empty in place of a tag ID, together with accessFilter, makes
                // the command run on every tag that matches the filter, and results come back
                // later as access events. The filter is not checked here, so null is passed
                // through as it is.
                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero, m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeWordLockEvent", results, true);

                }
            }
        }

        /// <summary>
        /// This method is used to assign ChangeBlockLock access operation parameters for the specified tag 
        /// and by waiting for its response.Typically used for Changing the block lock settings data from 
        /// a single tag.  
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="changeBlockLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void ChangeBlockLockWait(string tagID,
            ChangeBlockLockAccessParams changeBlockLockAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (changeBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockLockWait - changeBlockLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK;
                AccessCmdParams.m_ChangeBlockLockParams = changeBlockLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero, m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeBlockLockWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method performs Fujitsu ChangeBlockLock operation on the specified
        /// tag by triggering an 'Access Event'.
        /// </summary>
        /// <param name="changeBlockLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void ChangeBlockLockEvent(ChangeBlockLockAccessParams changeBlockLockAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;

            // Input parameter check
            if (changeBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockLockEvent - changeBlockLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK;
                AccessCmdParams.m_ChangeBlockLockParams = changeBlockLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero, m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeBlockLockEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to assign ReadBlockLock access operation parameters for the specified tag 
        /// and by waiting for its response. Typically used for Reading the  blocklock from a single tag. 
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="readBlockLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public TagData ReadBlockLockWait(string tagID,
            ReadBlockLockAccessParams readBlockLockAccessParams,
            AntennaInfo antennaInfo)
        {
            TagData tagDataStruct = null;

            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("ReadBlockLockWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (readBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ReadBlockLockWait - readBlockLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Unlike the non-returning Wait methods, this one sets up a TagData before the
                // call and passes m_pTagDataStruct. That lets the C layer fill in the block lock
                // result that is returned.
                tagDataStruct = new TagData();

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK;
                AccessCmdParams.m_ReadBlockLockParams = readBlockLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    m_pTagDataStruct,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    // If ThrowException throws, the null assignment below is never reached. If it
                    // returns instead, the caller gets null rather than a partly filled TagData.
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ReadBlockLockWait", results, true);
                    tagDataStruct = null;
                }
            }

            // On success this holds the data written back by the C call. It is null only on a
            // non-success path where ThrowException returned.
            return tagDataStruct;
        }

        /// <summary>
        /// This method performs Fujitsu ReadBlockLock operation on the specified
        /// tag by triggering an 'Access Event'. 
        /// Read the results from ReadAccessEvent().
        /// </summary>
        /// <param name="readBlockLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void ReadBlockLockEvent(ReadBlockLockAccessParams readBlockLockAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;

            // Input parameter check
            if (readBlockLockAccessParams == null)
            {
                throw new InvalidUsageException("ReadBlockLockEvent - readBlockLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK;
                AccessCmdParams.m_ReadBlockLockParams = readBlockLockAccessParams;

                // The Event form passes IntPtr.Zero and no TagData. Per the method summary, the
                // block lock results have to be read later through ReadAccessEvent().
                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ReadBlockLockEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to assign oBurstWrite access operation parameters for the specified tag 
        /// and by waiting for its response. 
        /// Typically used for Writing data to a tag
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="burstWriteAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>TagData</returns>
        public TagData BurstWriteWait(string tagID,
            BurstWriteAccessParams burstWriteAccessParams,
            AntennaInfo antennaInfo)
        {
            TagData tagDataStruct = null;

            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("BurstWriteWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (burstWriteAccessParams == null)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (burstWriteAccessParams.BurstWriteData == null)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams.BurstWriteData"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (burstWriteAccessParams.BurstWriteData.Length == 0)
            {
                throw new InvalidUsageException("BurstWriteWait - burstWriteAccessParams.BurstWriteData"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else // Call real C API
            {
                // This buffer receives the burst write result through m_pTagDataStruct, and the
                // method returns it.
                tagDataStruct = new TagData();

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE;
                AccessCmdParams.m_BurstWriteParams = burstWriteAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    m_pTagDataStruct,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "BurstWriteWait", results, true);
                    tagDataStruct = null;
                }
            }

            return tagDataStruct;
        }

        /// <summary>
        /// This method performs Fujitsu BurstWrite operation on the specified
        /// tag by triggering an 'Access Event'.
        /// </summary>
        /// <param name="burstWriteAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void BurstWriteEvent(BurstWriteAccessParams burstWriteAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (burstWriteAccessParams == null)
            {
                throw new InvalidUsageException("BurstWriteEvent - burstWriteAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (burstWriteAccessParams.BurstWriteData == null)
            {
                throw new InvalidUsageException("BurstWriteEvent - burstWriteAccessParams.BurstWriteData"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (burstWriteAccessParams.BurstWriteDataLength == 0)
            {
                throw new InvalidUsageException("BurstWriteEvent -  burstWriteAccessParams.BurstWriteDataLength",
                    Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
            }

            else // Call real C API
            {
                // local variable declaration
                TagData tagDataStruct = null;

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE;
                AccessCmdParams.m_BurstWriteParams = burstWriteAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "BurstWriteEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to assign oBurstErase access operation parameters for the specified tag 
        /// and by waiting for its response.
        /// Typically used for Erasing data on a tag
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="burstEraseAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>TagData</returns>
        public TagData BurstEraseWait(string tagID,
            BurstEraseAccessParams burstEraseAccessParams,
            AntennaInfo antennaInfo)
        {
            TagData tagDataStruct = null;

            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("BurstEraseWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (burstEraseAccessParams == null)
            {
                throw new InvalidUsageException("BurstEraseWait - burstEraseAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // This buffer receives the burst erase result through m_pTagDataStruct.
                // BurstEraseLength is not checked here, so a zero value goes on to the C layer.
                tagDataStruct = new TagData();

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE;
                AccessCmdParams.m_BurstEraseParams = burstEraseAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    m_pTagDataStruct,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "BurstEraseWait", results, true);
                    tagDataStruct = null;
                }
            }

            return tagDataStruct;
        }

        /// <summary>
        /// This method performs Fujitsu BurstErase operation on the specified
        /// tag by triggering an 'Access Event'.
        /// </summary>
        /// <param name="burstEraseAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void BurstEraseEvent(BurstEraseAccessParams burstEraseAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;

            // Input parameter check
            if (burstEraseAccessParams == null)
            {
                throw new InvalidUsageException("BurstEraseEvent - burstEraseAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE;
                AccessCmdParams.m_BurstEraseParams = burstEraseAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "BurstEraseEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to set the ReadLock parameters on the MPQ tag
        /// Method can take following leveles as input
        /// Level 1, Level 2 or Level 3 to Lock the MPQ read access either Public or Private.
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="areaReadLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void AreaReadLockWait(string tagID,
            AreaReadLockAccessParams areaReadLockAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("AreaReadLockWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (areaReadLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaReadLockWait - areaReadLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;

                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK;
                AccessCmdParams.m_AreaReadLockParams = areaReadLockAccessParams;

                // The area lock and group password Wait methods return nothing, so IntPtr.Zero is
                // passed for the tag data buffer.
                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaReadLockWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to set the ReadLock parameters on the MPQ tag
        /// Method can take following leveles as input
        /// Level 1, Level 2 or Level 3 to Lock the MPQ read access either Public or Private.
        /// </summary>
        /// <param name="areaReadLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void AreaReadLockEvent(AreaReadLockAccessParams areaReadLockAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;

            // Input parameter check
            if (areaReadLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaReadLockEvent - areaReadLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK;
                AccessCmdParams.m_AreaReadLockParams = areaReadLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaReadLockEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to set the WriteLock parameters on the MPQ tag 
        /// Method can take following leveles as input 
        /// Level 1, Level 2 or Level 3 to Lock the MPQ write access either Public or Private.
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="areaWriteLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void AreaWriteLockWait(string tagID,
            AreaWriteLockAccessParams areaWriteLockAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("AreaWriteLockWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (areaWriteLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWait - areaWriteLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK;
                AccessCmdParams.m_AreaWriteLockParams = areaWriteLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaWriteLockWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to set the WriteLock parameters on the MPQ tag 
        /// Method can take following leveles as input 
        /// Level 1, Level 2 or Level 3 to Lock the MPQ write access either Public or Private.
        /// </summary>
        /// <param name="areaWriteLockAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void AreaWriteLockEvent(AreaWriteLockAccessParams areaWriteLockAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;

            // Input parameter check
            if (areaWriteLockAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockEvent - areaWriteLockAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK;
                AccessCmdParams.m_AreaWriteLockParams = areaWriteLockAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaWriteLockEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to configure the WriteLock parameters on the MPQ tag 
        /// to lock the Tag write access without asking to enter a password during lock operation. 
        /// Method can take following levels as input 
        /// Level 1, Level 2 or Level 3 to Lock the tag write access either Public or Private.
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="areaWriteLockWOPasswordAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void AreaWriteLockWOPasswordWait(string tagID,
            AreaWriteLockWOPasswordAccessParams areaWriteLockWOPasswordAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID is empty"
                    , Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - tagID is Invalid",
                    Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (areaWriteLockWOPasswordAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordWait - areaWriteLockWOPasswordAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                // This uses the WOPASSWORD operation code. Its params type has no password field,
                // so none is sent.
                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD;
                AccessCmdParams.m_AreaWriteLockWOPasswordParams = areaWriteLockWOPasswordAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaWriteLockWOPasswordWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to configure the WriteLock parameters on the MPQ tag 
        /// to lock the Tag write access without asking to enter a password during lock operation. 
        /// Method can take following levels as input 
        /// Level 1, Level 2 or Level 3 to Lock the tag write access either Public or Private.
        /// </summary>
        /// <param name="areaWriteLockWOPasswordAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void AreaWriteLockWOPasswordEvent(AreaWriteLockWOPasswordAccessParams areaWriteLockWOPasswordAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;


            // Input parameter check
            if (areaWriteLockWOPasswordAccessParams == null)
            {
                throw new InvalidUsageException("AreaWriteLockWOPasswordEvent - areaWriteLockWOPasswordAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD;
                AccessCmdParams.m_AreaWriteLockWOPasswordParams = areaWriteLockWOPasswordAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "AreaWriteLockWOPasswordEvent", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to change the block/group password on the MPQ tag by waiting for
        /// the response. Typically used for changing data to the MPQ tag. 
        /// </summary>
        /// <param name="tagID">
        /// This is the tag identifier for the specified tag, 'null' value is NOT
        /// allowed along with this parameter. tagID <= 64 Hex characters,
        /// Pad with 0 for fill space.
        /// </param>
        /// <param name="changeBlockOrAreaGroupPasswordAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results of the operation being performed, 'null'
        /// value is allowed ONLY along with filter parameter.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        /// <returns>None</returns>
        public void ChangeBlockOrAreaGroupPasswordWait(string tagID,
            ChangeBlockOrAreaGroupPasswordAccessParams changeBlockOrAreaGroupPasswordAccessParams,
            AntennaInfo antennaInfo)
        {
            // Input parameter check
            if (tagID == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else if (tagID.Length == 0)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID is empty",
                    Resources.GetString("ERROR_PARAMETER_EMPTY"));
            }

            else if (tagID.Length % 2 != 0)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - tagID is Invalid"
                    , Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }

            else if (changeBlockOrAreaGroupPasswordAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordWait - changeBlockOrAreaGroupPasswordAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                TagData tagDataStruct = null;
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                // One operation code covers both block group and area group passwords. The offset
                // in the params object picks the group whose password is changed.
                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD;
                AccessCmdParams.m_ChangeBlockOrAreaGroupPasswordParams = changeBlockOrAreaGroupPasswordAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    tagID,
                                                                    ref AccessCmdParams,
                                                                    null,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeBlockOrAreaGroupPasswordWait", results, true);
                }
            }
        }

        /// <summary>
        /// This method is used to change the block/group password on the MPQ tag
        /// </summary>
        /// <param name="changeBlockOrAreaGroupPasswordAccessParams">
        /// This parameter represents all required inputs to perform the operation.
        /// Also, it represents the results from the operation being performed, 'null'
        /// value is NOT allowed along with this parameter.
        /// </param>
        /// <param name="accessFilter">
        /// This parameter represent the set of filter criterion to be applied on the
        /// tag population to filter the specific set of tags on which the current
        /// operation should be performed.
        /// </param>
        /// <param name="antennaInfo">
        /// This parameter represents the antennas that need to be turned ON while
        /// performing the operation, 'null' value is allowed along with this
        /// parameter.  If it is 'null', then none of the currently ON antennas will
        /// be disturbed.
        /// </param>
        public void ChangeBlockOrAreaGroupPasswordEvent(ChangeBlockOrAreaGroupPasswordAccessParams changeBlockOrAreaGroupPasswordAccessParams,
            AccessFilter accessFilter,
            AntennaInfo antennaInfo)
        {
            // local variable declaration
            TagData tagDataStruct = null;


            // Input parameter check
            if (changeBlockOrAreaGroupPasswordAccessParams == null)
            {
                throw new InvalidUsageException("ChangeBlockOrAreaGroupPasswordEvent - ChangeBlockOrAreaGroupPasswordAccessParams"
                    , Resources.GetString("ERROR_PARAMETER_NULL"));
            }

            else // Call real C API
            {
                // Initialize AccessOperationParams structure with parameters that are
                // required for the current operation.
                CAPIAccess.AccessOperationParams AccessCmdParams = new CAPIAccess.AccessOperationParams();

                AccessCmdParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD;
                AccessCmdParams.m_ChangeBlockOrAreaGroupPasswordParams = changeBlockOrAreaGroupPasswordAccessParams;

                RFIDResults results = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
                                                                    string.Empty,
                                                                    ref AccessCmdParams,
                                                                    accessFilter,
                                                                    antennaInfo,
                                                                    null,
                                                                    ref tagDataStruct,
                                                                    System.IntPtr.Zero,
                                                                    m_IsUTCClockSupported,
                                                                    System.IntPtr.Zero);

                // Process output parameters
                if (results != RFIDResults.RFID_API_SUCCESS)
                {
                    ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeBlockOrAreaGroupPasswordEvent", results, true);
                }
            }
        }

        #region Fujitsu Access Operation parameters

        /// <summary>
        /// Object type declaration that wraps all Fujitsu ChangeWordLock tag Inputs.               
        /// Used as 'Input' to 'ChangeWordLockWait' and as one among array of inputs
        /// to 'ChangeWordLockEvent'
        /// </summary>
        public class ChangeWordLockAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// To specify the memory bank of the tag data.
            /// </summary>
            private MEMORY_BANK m_eMemoryBank;

            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            private UInt16 m_nByteOffset;

            /// <summary>
            /// To define the word lock action
            /// 0 – clear the tag memory address(s) lock instruction
            /// 1 – lock the tag memory address
            /// </summary>
            private byte m_PayloadAction;

            /// <summary>
            /// 8-bit mask to lock 8-bit words.
            /// </summary>
            private byte m_PayloadMask;

            /// <summary>
            /// This password goes with the block group or area group that the word lock targets. It
            /// defaults to 0.
            /// </summary>
            private UInt32 m_nBlockGroupPassword;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public ChangeWordLockAccessParams()
            {
                // Defaults: user bank, offset 0, action 0 (clear lock), mask 0xFF (all eight bits
                // set), password 0. Using the defaults as they are therefore clears the lock for
                // every word the mask covers.
                m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                m_nByteOffset = 0;
                m_PayloadAction = 0x00;
                // 0xFF sets all eight mask bits. The mask is a byte here, while the block and area
                // masks are 16 bits wide.
                m_PayloadMask = 0xFF;
                m_nBlockGroupPassword = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// To specify the memory bank of the data.
            /// MEMORY_BANK_USER only allowed
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get { return m_eMemoryBank; }
                set { m_eMemoryBank = value; }
            }


            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            public UInt16 ByteOffset
            {
                get { return m_nByteOffset; }
                set { m_nByteOffset = value; }
            }

            /// <summary>
            /// To define the word lock action
            /// 0 – clear the tag memory address(s) lock instruction
            /// 1 – lock the tag memory address
            /// </summary>
            public byte PayloadAction
            {
                get { return m_PayloadAction; }
                set { m_PayloadAction = value; }
            }

            /// <summary>
            /// 8-bit mask to select the words to be locked or unlocked.
            /// </summary>
            public byte PayloadMask
            {
                get { return m_PayloadMask; }
                set { m_PayloadMask = value; }
            }

            /// <summary>
            /// A 32-bit unsigned value of the block group or area group password
            /// for the block group or area group being targeted.
            /// </summary>
            public UInt32 BlockGroupPassword
            {
                get { return m_nBlockGroupPassword; }
                set { m_nBlockGroupPassword = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu ChangeBlockLock tag Inputs.               
        /// Used as 'Input' to 'ChangeBlockLockWait' and as one among array of inputs
        /// to 'ChangeBlockLockEvent'
        /// </summary>
        public class ChangeBlockLockAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified
            /// </summary>
            private byte m_nBlockGroupOffset;

            /// <summary>
            /// To specify mask bits to select the tag memory lock bits to be changed.
            /// </summary>
            private UInt16 m_PayloadMask;

            /// <summary>
            /// To define the lock action
            /// 0 – clear the block lock instruction 
            /// 1 – lock the tag memory block 
            /// </summary>
            private UInt16 m_PayloadAction;

            /// <summary>
            /// An unsigned value designating the block group password
            /// to be used to absolutely lock a group block.
            /// </summary>
            private UInt32 m_nBlockGroupPassword;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public ChangeBlockLockAccessParams()
            {
                m_nBlockGroupOffset = 0;
                // 0xFFFF selects all sixteen lock bits. Together with action 0, the default
                // request clears every selected block lock.
                m_PayloadMask = 0xFFFF;
                m_PayloadAction = 0x00;
                m_nBlockGroupPassword = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified.
            /// </summary>
            public byte BlockGroupOffset
            {
                get { return m_nBlockGroupOffset; }
                set { m_nBlockGroupOffset = value; }
            }

            /// <summary>
            /// To specify mask bits to select the tag memory lock bits to be changed.
            /// </summary>
            public UInt16 PayloadMask
            {
                get { return m_PayloadMask; }
                set { m_PayloadMask = value; }
            }

            /// <summary>
            /// To define the lock action
            /// 0 – clear the block lock instruction 
            /// 1 – lock the tag memory block 
            /// </summary>
            public UInt16 PayloadAction
            {
                get { return m_PayloadAction; }
                set { m_PayloadAction = value; }
            }

            /// <summary>
            /// An unsigned value designating the block group password
            /// to be used to absolutely lock a group block.
            /// </summary>
            public UInt32 BlockGroupPassword
            {
                get { return m_nBlockGroupPassword; }
                set { m_nBlockGroupPassword = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu ReadBlockLock tag Inputs.               
        /// Used as 'Input' to 'ReadBlockLockWait' and as one among array of inputs
        /// to 'ReadBlockLockEvent'
        /// </summary>
        public class ReadBlockLockAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified
            /// </summary>
            private byte m_nBlockGroupOffset;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public ReadBlockLockAccessParams()
            {
                // Only the group offset is sent. Its default of 0 reads the first block group.
                m_nBlockGroupOffset = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified.
            /// </summary>
            public byte BlockGroupOffset
            {
                get { return m_nBlockGroupOffset; }
                set { m_nBlockGroupOffset = value; }
            }
            #endregion
        }


        /// <summary>
        /// Object type declaration that wraps all Fujitsu BurstWrite tag Inputs.               
        /// Used as 'Input' to 'BurstWriteWait' and as one among array of inputs
        /// to 'BurstWriteEvent'
        /// </summary>
        public class BurstWriteAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// To specify the memory bank of the tag data.
            /// </summary>
            private MEMORY_BANK m_eMemoryBank;

            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            private UInt16 m_nByteOffset;

            /// <summary>
            /// To specify the buffer that holds the data to be written
            /// to the tag memory bank.
            /// </summary>
            private byte[] m_BurstWriteData = null;

            /// <summary>
            /// To specify the count of bytes to be written into the tag memory.
            /// </summary>
            private UInt16 m_nBurstWriteDataLength = 0;

            /// <summary>
            /// To specify the access password.
            /// </summary>
            private UInt32 m_nAccessPassword = 0;
            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public BurstWriteAccessParams()
            {
                // Data starts as null with a length of 0. The Wait form rejects this state by
                // checking the array, and the Event form rejects it by checking the length field.
                m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                m_BurstWriteData = null;
                m_nBurstWriteDataLength = 0;
                m_nAccessPassword = 0x00000000;
                m_nByteOffset = 0x00;
            }

            #endregion
            #region Properties

            /// <summary>
            /// To specify the memory bank of the data.
            /// Can be Reserved(0), ePC(1) or User(3) memory banks.
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get { return m_eMemoryBank; }
                set { m_eMemoryBank = value; }
            }

            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            public UInt16 ByteOffset
            {
                get { return m_nByteOffset; }
                set { m_nByteOffset = value; }
            }

            /// <summary>
            /// To specify the data to be written to the tag memory.
            /// </summary>
            public byte[] BurstWriteData
            {
                get { return m_BurstWriteData; }
                set { m_BurstWriteData = value; }
            }

            /// <summary>
            /// To specify the data length in bytes to be written to the tag memory.
            /// </summary>
            public UInt16 BurstWriteDataLength
            {
                // This count is kept apart from BurstWriteData.Length and is never synced with the
                // array. Callers must keep the two consistent.
                get { return m_nBurstWriteDataLength; }
                set { m_nBurstWriteDataLength = value; }
            }

            /// <summary>
            /// To specify the Burst Write access password
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_nAccessPassword; }
                set { m_nAccessPassword = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu BurstErase tag Inputs.               
        /// Used as 'Input' to 'BurstEraseWait' and as one among array of inputs
        /// to 'BurstEraseEvent'
        /// </summary>
        public class BurstEraseAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// To specify the memory bank of the tag data.
            /// </summary>
            private MEMORY_BANK m_eMemoryBank;

            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            private UInt16 m_nByteOffset;

            /// <summary>
            /// To specify the count of bytes to be erased from the tag memory.
            /// </summary>
            private UInt16 m_nBurstEraseLength = 0;

            /// <summary>
            /// To specify the access password.
            /// </summary>
            private UInt32 m_nAccessPassword = 0;
            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public BurstEraseAccessParams()
            {
                // Erase length starts at 0, and no method in this class checks it. The C layer
                // decides what a zero-length erase does.
                m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                m_nBurstEraseLength = 0;
                m_nAccessPassword = 0x00000000;
                m_nByteOffset = 0x00;
            }

            #endregion
            #region Properties

            /// <summary>
            /// To specify the memory bank of the data.
            /// Can be Reserved(0), ePC(1) or User(3) memory banks.
            /// </summary>
            public MEMORY_BANK MemoryBank
            {
                get { return m_eMemoryBank; }
                set { m_eMemoryBank = value; }
            }

            /// <summary>
            /// To specify the starting location of the data.
            /// </summary>
            public UInt16 ByteOffset
            {
                get { return m_nByteOffset; }
                set { m_nByteOffset = value; }
            }

            /// <summary>
            /// To specify the data length in bytes to be erased on the tag memory.
            /// </summary>
            public UInt16 BurstEraseLength
            {
                get { return m_nBurstEraseLength; }
                set { m_nBurstEraseLength = value; }
            }

            /// <summary>
            /// To specify the BurstErase access password
            /// </summary>
            public UInt32 AccessPassword
            {
                get { return m_nAccessPassword; }
                set { m_nAccessPassword = value; }
            }
            #endregion
        }


        /// <summary>
        /// Object type declaration that wraps all Fujitsu AreaReadLock tag Inputs.               
        /// Used as 'Input' to 'AreaReadLockWait' and as one among array of inputs
        /// to 'AreaReadLockEvent'
        /// </summary>
        public class AreaReadLockAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An 8-bit value to represent the area group number to be modified.
            /// </summary>
            private byte m_nAreaGroupOffset;

            /// <summary>
            /// 16-bit mask to lock 16-bit words.
            /// </summary>
            private UInt16 m_PayloadMask;

            /// <summary>
            /// 16-bit value to define the lock action
            /// 0 – clear the block lock instruction 
            /// 1 – lock the tag memory block 
            /// 2 – clear area level read lock 
            /// 3 – lock area level read access
            /// </summary>
            private UInt16 m_PayloadAction;

            /// <summary>
            /// A 32-bit unsigned value of the area group Read Password for the area group being targeted.
            /// </summary>
            private UInt32 m_nAreaGroupPassword;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public AreaReadLockAccessParams()
            {
                m_nAreaGroupOffset = 0;
                // The defaults are mask 0xFFFF with action 0, so an unchanged params object sends
                // action 0 for every selected area.
                m_PayloadMask = 0xFFFF;
                m_PayloadAction = 0x00;
                m_nAreaGroupPassword = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the area group number to be modified.
            /// </summary>
            public byte AreaGroupOffset
            {
                get { return m_nAreaGroupOffset; }
                set { m_nAreaGroupOffset = value; }
            }

            /// <summary>
            /// 16-bit value to define the lock action
            /// 0 – clear the block lock instruction 
            /// 1 – lock the tag memory block 
            /// 2 – clear area level read lock 
            /// 3 – lock area level read access
            /// </summary>
            public UInt16 PayloadAction
            {
                get { return m_PayloadAction; }
                set { m_PayloadAction = value; }
            }

            /// <summary>
            /// 16-bit mask to specify areas to be locked
            /// </summary>
            public UInt16 PayloadMask
            {
                get { return m_PayloadMask; }
                set { m_PayloadMask = value; }
            }

            /// <summary>
            /// A 32-bit unsigned value of the area group Read Password for the area group being targeted.
            /// </summary>
            public UInt32 AreaGroupPassword
            {
                get { return m_nAreaGroupPassword; }
                set { m_nAreaGroupPassword = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu AreaWriteLock tag Inputs.               
        /// Used as 'Input' to 'AreaWriteLockWait' and as one among array of inputs
        /// to 'AreaWriteLockEvent'
        /// </summary>
        public class AreaWriteLockAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An 8-bit value to represent the area group number to be modified.
            /// </summary>
            private byte m_nAreaGroupOffset;

            /// <summary>
            /// 16-bit mask to lock 16-bit words.
            /// </summary>
            private UInt16 m_PayloadMask;

            /// <summary>
            /// 16-bit mask to translate area level lock / unlock to tag level lock / unlock
            /// for all areas selected in mask 
            /// 0 – clear area level write lock 
            /// 1 – lock area level write access
            /// </summary>
            private UInt16 m_PayloadAction;

            /// <summary>
            /// A 32-bit unsigned value of the area group Write Password for the area group being targeted.
            /// </summary>
            private UInt32 m_nAreaGroupPassword;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public AreaWriteLockAccessParams()
            {
                m_nAreaGroupOffset = 0;
                // These defaults work the same way as the read lock defaults: all mask bits are
                // set and action 0 clears the area level write lock.
                m_PayloadMask = 0xFFFF;
                m_PayloadAction = 0x00;
                m_nAreaGroupPassword = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the area group number to be modified.
            /// </summary>
            public byte AreaGroupOffset
            {
                get { return m_nAreaGroupOffset; }
                set { m_nAreaGroupOffset = value; }
            }

            /// <summary>
            /// 16-bit mask to translate area level lock / unlock to tag level lock / unlock
            /// for all areas selected in mask 
            /// 0 – clear area level write lock 
            /// 1 – lock area level write access
            /// </summary>
            public UInt16 PayloadAction
            {
                get { return m_PayloadAction; }
                set { m_PayloadAction = value; }
            }

            /// <summary>
            /// 16-bit mask to specify areas to be locked.
            /// </summary>
            public UInt16 PayloadMask
            {
                get { return m_PayloadMask; }
                set { m_PayloadMask = value; }
            }

            /// <summary>
            /// A 32-bit unsigned value of the area group Write Password for the area group being targeted.
            /// </summary>
            public UInt32 AreaGroupPassword
            {
                get { return m_nAreaGroupPassword; }
                set { m_nAreaGroupPassword = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu AreaWriteLockWOPassword tag Inputs.               
        /// Used as 'Input' to 'AreaWriteLockWOPasswordWait' and as one among array of inputs
        /// to 'AreaWriteLockWOPasswordEvent'
        /// </summary>
        public class AreaWriteLockWOPasswordAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An 8-bit value to represent the size of the area group being locked.
            /// </summary>
            private byte m_nAreaGroupOffset;

            /// <summary>
            /// 16-bit mask to translate area level lock / unlock to tag level lock / unlock
            /// for all areas selected in mask 
            /// 0 – clear area level write lock 
            /// 1 – lock area level write access
            /// </summary>
            private UInt16 m_PayloadAction;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public AreaWriteLockWOPasswordAccessParams()
            {
                // There is no password or mask field, so only the offset and action reach the tag.
                // Per the property comment, offset 0 means a single 16-bit word.
                m_nAreaGroupOffset = 0;
                m_PayloadAction = 0x00;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the number of 16-bit words covered by
            /// the area group that is to have its write access modified.  This should be set to
            /// zero if the area being modified is a single 16-bit word.
            /// </summary>
            public byte AreaGroupOffset
            {
                get { return m_nAreaGroupOffset; }
                set { m_nAreaGroupOffset = value; }
            }

            /// <summary>
            /// 16-bit mask to translate area level lock / unlock to tag level lock / unlock
            /// for all areas selected in mask 
            /// 0 – clear area level write lock 
            /// 1 – lock area level write access
            /// </summary>
            public UInt16 PayloadAction
            {
                get { return m_PayloadAction; }
                set { m_PayloadAction = value; }
            }
            #endregion
        }

        /// <summary>
        /// Object type declaration that wraps all Fujitsu ChangeBlockOrAreaGroupPassword tag Inputs.               
        /// Used as 'Input' to 'ChangeBlockOrAreaGroupPasswordWait' and as one among array of inputs
        /// to 'ChangeBlockOrAreaGroupPasswordEvent'
        /// </summary>
        public class ChangeBlockOrAreaGroupPasswordAccessParams
        {
            #region Declaration Section

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified
            /// which sets the value of the block/area password being changed. 
            /// </summary>
            private byte m_nBlockOrAreaGroupOffset;

            /// <summary>
            /// A 32-bit unsigned value indicating the current block/area group password.
            /// </summary>
            private UInt32 m_nCurrentPassword;

            /// <summary>
            /// A 32-bit unsigned value indicating the new block/area group password.
            /// </summary>
            private UInt32 m_nNewPassword;

            #endregion
            #region Constructor

            /// <summary>
            /// constructor
            /// </summary>
            public ChangeBlockOrAreaGroupPasswordAccessParams()
            {
                // Both passwords default to 0. A caller who changes neither one sends a request to
                // replace password 0 with 0 on group 0.
                m_nBlockOrAreaGroupOffset = 0;
                m_nCurrentPassword = 0;
                m_nNewPassword = 0;
            }

            #endregion
            #region Properties

            /// <summary>
            /// An unsigned 8-bit value to represent the block group number to be modified
            /// which sets the value of the block group password being changed. 
            /// </summary>
            public byte BlockOrAreaGroupOffset
            {
                get { return m_nBlockOrAreaGroupOffset; }
                set { m_nBlockOrAreaGroupOffset = value; }
            }

            /// <summary>
            /// A 32-bit unsigned value indicating the current block group password.
            /// </summary>
            public UInt32 CurrentPassword
            {
                get { return m_nCurrentPassword; }
                set { m_nCurrentPassword = value; }
            }

            /// <summary>
            /// A 32-bit unsigned value indicating the new block group password.
            /// </summary>
            public UInt32 NewPassword
            {
                get { return m_nNewPassword; }
                set { m_nNewPassword = value; }
            }
            #endregion
        }

        #endregion // Fujitsu Access Operation parameters
    }
}
