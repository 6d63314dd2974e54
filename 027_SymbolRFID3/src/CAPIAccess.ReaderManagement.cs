/*
 * Wraps native RFID reader calls (the RFID_* and rfid_* functions) in static helpers that convert
 * between native structs and the library's managed types. Most methods follow one pattern: create
 * a native struct, call the native function with a handle, copy the fields into the caller's ref
 * object (usually only when the result is RFID_API_SUCCESS), and return the native result code
 * unchanged. Tag reading is the most involved path. GetReadTags fetches an array of native tag
 * pointers and turns each one into a TagData through ConvertTagDataToManagedType, which also
 * follows nested pointers for location, access results and portal directionality. The native tags
 * are freed only after every one has been converted. Two kinds of handle are used: a reader handle
 * for inventory and RF settings, and a management handle that Login fills in by ref and the other
 * management calls take.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
namespace Symbol.RFID3
{
    internal partial class CAPIAccess
    {
        #region Helpers
        /// <summary>
        /// Reads one antenna's operation counters and copies them field by field into readerStats,
        /// including the NXP, Fujitsu and Impinj vendor groups. When the native call fails,
        /// readerStats keeps its previous values and the caller sees only the returned code.
        /// </summary>
        internal static RFIDResults GetReaderStats(IntPtr readerHandle, ushort antennaID, ref ReaderStatistics readerStats)
        {
            READER_STATS rfidStats = new READER_STATS();
            RFIDResults rfidResult = RFID_GetReaderStats(readerHandle, antennaID, ref rfidStats);

            // The copy is guarded so that a failed call cannot overwrite earlier counters with the
            // zeroed values of a fresh native struct.
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                readerStats.m_IdentifiedSuccessCount = rfidStats.identifiedSuccessCount;
                readerStats.m_IdentifiedFailureCount = rfidStats.identifiedFailureCount;
                readerStats.m_ReadSuccessCount = rfidStats.readSuccessCount;
                readerStats.m_ReadFailureCount = rfidStats.readFailureCount;
                readerStats.m_WriteSuccessCount = rfidStats.writeSuccessCount;
                readerStats.m_WriteFailureCount = rfidStats.writeFailureCount;
                readerStats.m_KillSuccessCount = rfidStats.killSuccessCount;
                readerStats.m_KillFailureCount = rfidStats.killFailureCount;
                readerStats.m_LockSuccessCount = rfidStats.lockSuccessCount;
                readerStats.m_LockFailureCount = rfidStats.lockFailureCount;
                readerStats.m_BlockWriteSuccessCount = rfidStats.blockWriteSuccessCount;
                readerStats.m_BlockWriteFailureCount = rfidStats.blockWriteFailureCount;
                readerStats.m_BlockEraseSuccessCount = rfidStats.blockEraseSuccessCount;
                readerStats.m_BlockEraseFailureCount = rfidStats.blockEraseFailureCount;
                readerStats.m_BlockPermalockSuccessCount = rfidStats.blockPermalockSuccessCount;
                readerStats.m_BlockPermalockFailureCount = rfidStats.blockPermalockFailureCount;
                // Vendor-specific counters go into the nested NXP, Fujitsu and Impinj objects of
                // readerStats, so those members must already exist when this runs.
                readerStats.NXP.m_ChangeEASSuccessCount = rfidStats.nxpChangeEASSuccessCount;
                readerStats.NXP.m_ChangeEASFailureCount = rfidStats.nxpChangeEASFailureCount;
                readerStats.NXP.m_EASAlarmSuccessCount = rfidStats.nxpEASAlarmSuccessCount;
                readerStats.NXP.m_EASAlarmFailureCount = rfidStats.nxpEASAlarmFailureCount;
                readerStats.NXP.m_ReadProtectSuccessCount = rfidStats.nxpReadProtectSuccessCount;
                readerStats.NXP.m_ReadProtectFailureCount = rfidStats.nxpReadProtectFailureCount;
                readerStats.NXP.m_ResetReadProtectSuccessCount = rfidStats.nxpResetReadProtectSuccessCount;
                readerStats.NXP.m_ResetReadProtectFailureCount = rfidStats.nxpResetReadProtectFailureCount;
                readerStats.NXP.m_CalibrateSuccessCount = rfidStats.nxpCalibrateSuccessCount;
                readerStats.NXP.m_CalibrateFailureCount = rfidStats.nxpCalibrateFailureCount;
                readerStats.NXP.m_ChangeConfigSuccessCount = rfidStats.nxpChangeConfigSuccessCount;
                readerStats.NXP.m_ChangeConfigFailureCount = rfidStats.nxpChangeConfigFailureCount;
                readerStats.Fujitsu.m_ChangeWordLockSuccessCount = rfidStats.fujitsuChangeWordLockSuccessCount;
                readerStats.Fujitsu.m_ChangeWordLockFailureCount = rfidStats.fujitsuChangeWordLockFailureCount;
                readerStats.Fujitsu.m_ChangeBlockLockSuccessCount = rfidStats.fujitsuChangeBlockLockSuccessCount;
                readerStats.Fujitsu.m_ChangeBlockLockFailureCount = rfidStats.fujitsuChangeBlockLockFailureCount;
                readerStats.Fujitsu.m_ReadBlockLockSuccessCount = rfidStats.fujitsuReadBlockLockSuccessCount;
                readerStats.Fujitsu.m_ReadBlockLockFailureCount = rfidStats.fujitsuReadBlockLockFailureCount;
                readerStats.Fujitsu.m_ChangeBlockOrAreaGroupPasswordSuccessCount = rfidStats.fujitsuChangeBlockOrAreaGroupPasswordSuccessCount;
                readerStats.Fujitsu.m_ChangeBlockOrAreaGroupPasswordFailureCount = rfidStats.fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
                readerStats.Fujitsu.m_BurstWriteSuccessCount = rfidStats.fujitsuBurstWriteSuccessCount;
                readerStats.Fujitsu.m_BurstWriteFailureCount = rfidStats.fujitsuBurstWriteFailureCount;
                readerStats.Fujitsu.m_BurstEraseSuccessCount = rfidStats.fujitsuBurstEraseSuccessCount;
                readerStats.Fujitsu.m_BurstEraseFailureCount = rfidStats.fujitsuBurstEraseFailureCount;
                readerStats.Fujitsu.m_AreaReadLockSuccessCount = rfidStats.fujitsuAreaReadLockSuccessCount;
                readerStats.Fujitsu.m_AreaReadLockFailureCount = rfidStats.fujitsuAreaReadLockFailureCount;
                readerStats.Fujitsu.m_AreaWriteLockSuccessCount = rfidStats.fujitsuAreaWriteLockSuccessCount;
                readerStats.Fujitsu.m_AreaWriteLockFailureCount = rfidStats.fujitsuAreaWriteLockFailureCount;
                readerStats.Fujitsu.m_AreaWriteLockWOPasswordSuccessCount = rfidStats.fujitsuAreaWriteLockWOPasswordSuccessCount;
                readerStats.Fujitsu.m_AreaWriteLockWOPasswordFailureCount = rfidStats.fujitsuAreaWriteLockWOPasswordFailureCount;
                readerStats.Impinj.m_QTSuccesCount = rfidStats.impinjQTSuccessCount;
                readerStats.Impinj.m_QTFailureCount = rfidStats.impinjQTFailureCount;
            }

            return rfidResult;
        }

        /// <summary>
        /// Turns the native boolean read-point flag for one antenna into the READPOINT_STATUS enum.
        /// On failure the ref argument is left as the caller passed it.
        /// </summary>
        internal static RFIDResults GetReadPointStatus(IntPtr readerHandleManagementHandle, ushort antennaID,
           ref READPOINT_STATUS readpointStatus)
        {
            bool rfidReadpointStatus = false;
            RFIDResults rfidResult = RFID_GetReadPointStatus(readerHandleManagementHandle, antennaID, ref rfidReadpointStatus);

            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                // True maps to ENABLE and false to DISABLE; no other state can come out of this
                // mapping.
                if (rfidReadpointStatus)
                {
                    readpointStatus = READPOINT_STATUS.ENABLE;
                }
                else
                {
                    readpointStatus = READPOINT_STATUS.DISABLE;
                }
            }
            return rfidResult;
        }

        /// <summary>
        /// Fills an existing TagData from a native TAG_DATA record at lpTagData. The record's fixed
        /// fields, its byte buffers and the optional nested records it points to are all read while
        /// the native memory is still allocated. GetReadTags calls this for each tag before it
        /// frees the tags, so the pointer must stay valid until this returns.
        /// </summary>
        internal static void ConvertTagDataToManagedType(IntPtr lpTagData, TagData tagData, bool isUTCClockSupported)
        {
            TAG_DATA rfidTagData = new TAG_DATA();

            // The whole native record is copied into a managed struct first; the later reads of
            // pTagID, pMemoryBankData and the nested pointers still go to native memory.
            rfidTagData = (TAG_DATA)Marshal.PtrToStructure(lpTagData, typeof(TAG_DATA));

            //Convert the TagData
            tagData.m_sTagID = string.Empty;
            // Each ID byte becomes two uppercase hex characters, so bytes 0x30, 0x0A give "300A".
            // A length of 0 leaves the ID as an empty string.
            for (int i = 0; i < rfidTagData.tagIDLength; i++)
                tagData.m_sTagID += Marshal.ReadByte(rfidTagData.pTagID, i).ToString("X2");
            tagData.m_nTagIDAllocated = rfidTagData.tagIDAllocated;


            tagData.m_PC = rfidTagData.PC;
            tagData.m_XPC = rfidTagData.XPC;
            tagData.m_CRC = rfidTagData.CRC;
            tagData.m_AntennaID = rfidTagData.antennaID;

            // Readers without a UTC clock report uptime stamps, which are copied as raw values.
            // Otherwise the UTC stamps are turned into DateTime values.
            if (!isUTCClockSupported)
            {
                tagData.SeenTime.UpTime.m_FirstSeenTimeStamp = rfidTagData.seenTime.upTime.firstSeenTimeStamp;
                tagData.SeenTime.UpTime.m_LastSeenTimeStamp = rfidTagData.seenTime.upTime.lastSeenTimeStamp;
            }
            else
            {
                // A native stamp with a zero year, month or day counts as unset and is skipped, so
                // the TagData field keeps whatever it held before. This also keeps DateTime from
                // throwing on day 0 or month 0.
                if (rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Year != 0 &&
                   rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Month != 0 &&
                   rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Day != 0)
                {
                    System.DateTime firstSeenTimeStamp = new System.DateTime(
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Year,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Month,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Day,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Hour,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Minute,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Second,
                            rfidTagData.seenTime.utcTime.firstSeenTimeStamp.Milliseconds);
                    tagData.SeenTime.UTCTime.m_FirstSeenTimeStamp = firstSeenTimeStamp;
                }
                // Same zero-date check for the last-seen stamp. It is done on its own, so a valid
                // first-seen stamp and an unset last-seen stamp can exist together.
                if (rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Year != 0 &&
                    rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Month != 0 &&
                    rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Day != 0)
                {
                    System.DateTime lastSeenTimeStamp = new System.DateTime(
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Year,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Month,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Day,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Hour,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Minute,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Second,
                        rfidTagData.seenTime.utcTime.lastSeenTimeStamp.Milliseconds);
                    tagData.SeenTime.UTCTime.m_LastSeenTimeStamp = lastSeenTimeStamp;
                }
            }

            tagData.m_PeakRSSI = rfidTagData.peakRSSI;
            tagData.m_ChannelIndex = rfidTagData.channelIndex;
            tagData.m_TagSeenCount = rfidTagData.tagSeenCount;
            tagData.m_eOpCode = rfidTagData.opCode;
            tagData.m_eOpStatus = rfidTagData.opStatus;
            tagData.m_eMemoryBank = rfidTagData.memoryBank;
            tagData.m_nMemoryBankDataOffset = rfidTagData.memoryBankDataByteOffset;
            tagData.m_nMemoryBankDataAllocated = rfidTagData.memoryBankDataAllocated;
            tagData.m_MemoryBankData = string.Empty;
            // Memory bank data is hex-encoded in the same way as the tag ID, starting from the
            // native buffer's first byte. memoryBankDataByteOffset is only stored as a number and
            // is not used to index the buffer.
            for (int i = 0; i < rfidTagData.memoryBankDataLength; i++)
                tagData.m_MemoryBankData += Marshal.ReadByte(rfidTagData.pMemoryBankData, i).ToString("X2");

            tagData.m_tagEvent = rfidTagData.tagEvent;

            // Same zero-date check as the seen-time stamps. The tag event stamp is converted
            // whether or not the reader has a UTC clock.
            if (rfidTagData.tagEventTimeStamp.Day != 0 &&
                  rfidTagData.tagEventTimeStamp.Month != 0 &&
                  rfidTagData.tagEventTimeStamp.Year != 0)
            {
                System.DateTime tagEventTimeStamp = new System.DateTime(
                    rfidTagData.tagEventTimeStamp.Year,
                    rfidTagData.tagEventTimeStamp.Month,
                    rfidTagData.tagEventTimeStamp.Day,
                    rfidTagData.tagEventTimeStamp.Hour,
                    rfidTagData.tagEventTimeStamp.Minute,
                    rfidTagData.tagEventTimeStamp.Second,
                    rfidTagData.tagEventTimeStamp.Milliseconds);
                tagData.m_tagEventTimeStamp = tagEventTimeStamp;
            }

            // The location flag depends only on whether the native pointer is non-null.
            tagData.m_bContainsLocationInfo = (rfidTagData.lpLocation == IntPtr.Zero) ? false : true;

            if (rfidTagData.lpLocation != IntPtr.Zero)
            {

                // The pointer is passed through a long before it is read; only the relative
                // distance is taken from the location record, cast to short.
                LOCATION_INFO locationInfo = (LOCATION_INFO)Marshal.PtrToStructure(
                    (IntPtr)((long)rfidTagData.lpLocation),
                    typeof(LOCATION_INFO));

                //Ignore the TRUE/FALSE value of ValidLocationInfo flag
                tagData.LocationInfo.m_RelativeDistance = (short)locationInfo.value.info.relativeDistance;
            }

            // Access results are built only when the native record has a result pointer; otherwise
            // AccessOperationResult is left as it is.
            if (rfidTagData.lpAccessOperationResult != IntPtr.Zero)
            {
                ACCESS_OPERATION_RESULT accessOperationResult = (ACCESS_OPERATION_RESULT)Marshal.PtrToStructure(
               (IntPtr)((long)rfidTagData.lpAccessOperationResult),
               typeof(ACCESS_OPERATION_RESULT));

                // A fresh result object is created first. For any op code not listed below it
                // stays empty, with none of its typed result fields filled.
                tagData.AccessOperationResult = new AccessOperationResult();

                // The op code of the tag record picks which member of the native result union is
                // read. Reading the wrong member would give the bytes of another operation's
                // result.
                if (rfidTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK)
                {
                    tagData.AccessOperationResult.FujitsuReadBlockLockResult = new Symbol.RFID3.FujitsuReadBlockLockResult();
                    tagData.AccessOperationResult.FujitsuReadBlockLockResult.m_blockLockStatus = accessOperationResult.value.ReadBlockLockResult.blockLockStatus;
                }
                else if (rfidTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE)
                {
                    tagData.AccessOperationResult.FujitsuBurstWriteResult = new Symbol.RFID3.FujitsuBurstWriteResult();
                    tagData.AccessOperationResult.FujitsuBurstWriteResult.m_NumberOfBytesNotWritten = accessOperationResult.value.BurstWriteResult.numberOfBytesNotWritten;
                }
                else if (rfidTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE)
                {
                    tagData.AccessOperationResult.FujitsuBurstEraseResult = new Symbol.RFID3.FujitsuBurstEraseResult();
                    tagData.AccessOperationResult.FujitsuBurstEraseResult.m_NumberOfBytesNotErased = accessOperationResult.value.BurstEraseResult.numberOfBytesNotErased;
                }
                else if (rfidTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ)
                {
                    tagData.AccessOperationResult.ImpinjQTData = new Symbol.RFID3.Impinj.QTData();
                    tagData.AccessOperationResult.ImpinjQTData.m_QTControlData = accessOperationResult.value.qtData.qtControlData;
                }
                else if (rfidTagData.opCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG)
                {
                    tagData.AccessOperationResult.NXPChangeConfigResult = new Symbol.RFID3.NXP.ChangeConfigResult();
                    tagData.AccessOperationResult.NXPChangeConfigResult.m_ConfigWord = accessOperationResult.value.nxpChangeConfigWordResult.ChangeConfigWord;
                }
            }

            // Portal directionality entries come as a list header holding a count and a pointer to
            // a packed native array.
            if (rfidTagData.lpPortalDirectionalityTagInfoList != IntPtr.Zero)
            {
                PORTAL_DIRICTIONALITY_TAG_INFO_LIST portalDirectionalityTagInfoList = (PORTAL_DIRICTIONALITY_TAG_INFO_LIST)Marshal.PtrToStructure(
               (IntPtr)((long)rfidTagData.lpPortalDirectionalityTagInfoList),
               typeof(PORTAL_DIRICTIONALITY_TAG_INFO_LIST));

                // The managed array is sized to the native count, so a count of 0 gives an empty
                // array instead of null.
                tagData.m_TagPortalDirectionalityInfo = new TagPortalDirectionalityInfo[portalDirectionalityTagInfoList.numDirectionalityInfo];

                for (uint count = 0; count < portalDirectionalityTagInfoList.numDirectionalityInfo; count++)
                {
                    // Entry addresses are the base plus count times the marshalled struct size; if
                    // that size were 24 bytes, entry 2 would be read at base plus 48.
                    IntPtr currentdirectionalityInfo = new IntPtr((long)portalDirectionalityTagInfoList.lpDirectionalityInfo + (count * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_TAG_INFO))));

                    PORTAL_DIRECTIONALITY_TAG_INFO directionalityInfo = (PORTAL_DIRECTIONALITY_TAG_INFO)Marshal.PtrToStructure(
                        currentdirectionalityInfo,
                           typeof(PORTAL_DIRECTIONALITY_TAG_INFO));

                    tagData.m_TagPortalDirectionalityInfo[count] = new TagPortalDirectionalityInfo();
                    tagData.m_TagPortalDirectionalityInfo[count].m_confidenceLevel = directionalityInfo.confidenceLevel;

                    SYSTEMTIME eventTimeStamp = directionalityInfo.eventTimeStamp;
                    // The event stamp is built from year to second only; any milliseconds in the
                    // native SYSTEMTIME are dropped.
                    tagData.m_TagPortalDirectionalityInfo[count].m_eventTimeStamp = new DateTime(eventTimeStamp.Year,
                        eventTimeStamp.Month, eventTimeStamp.Day, eventTimeStamp.Hour, eventTimeStamp.Minute, eventTimeStamp.Second);
                    tagData.m_TagPortalDirectionalityInfo[count].m_sourceID = directionalityInfo.sourceID;
                }
            }
        }

        /// <summary>
        /// Fetches up to numberOfTags tags that the native layer has buffered, converts each into a
        /// TagData, then hands the native pointers back for deallocation. Returns null, not an
        /// empty array, when no tags were read.
        /// </summary>
        internal static TagData[] GetReadTags(IntPtr readerHandle, int numberOfTags, bool isUTCClockSupported)
        {
            TagData readTag;
            TagData[] tags = null;
            ArrayList readTags = new ArrayList();

            // The native call fills this pointer array and reports how many slots it used in
            // numberOfTagsActual, which should not exceed the capacity passed in.
            IntPtr[] ptagArray = new IntPtr[numberOfTags];
            uint maxNumberOfTags = (uint)numberOfTags;
            uint numberOfTagsActual = 0;

            // The native result code is ignored here; a failed call is expected to leave
            // numberOfTagsActual at 0, which gives a null return.
            rfid_GetReadTags(readerHandle,
                maxNumberOfTags,
                ptagArray,
                ref numberOfTagsActual);

            // Freeing the native tags must wait until this loop has finished, because each
            // conversion reads bytes and nested records through these pointers.
            for (int tagCount = 0; tagCount < numberOfTagsActual; tagCount++)
            {
                // Gives up the rest of the time slice after every ten tags, at tagCount 10, 20, 30
                // and so on; with 23 tags it yields twice.
                if ((tagCount != 0) && ((tagCount % 10) == 0))
                {
                    System.Threading.Thread.Sleep(0);
                }

                readTag = new TagData();
                ConvertTagDataToManagedType(ptagArray[tagCount], readTag, isUTCClockSupported);
                readTags.Add(readTag);
            }

            // The array is created only when at least one tag was converted, so callers must check
            // for null.
            if (readTags.Count > 0)
            {
                tags = new TagData[readTags.Count];
                tags = (TagData[])readTags.ToArray(typeof(TagData));
            }

            //This should be the last step
            rfid_DeallocateTags(readerHandle, ptagArray, numberOfTagsActual);
            return tags;
        }

        /// <summary>
        /// Passes straight through to the native purge; rsvd goes on unchanged.
        /// </summary>
        internal static RFIDResults PurgeTags(IntPtr readerHandle, IntPtr rsvd)
        {
            RFIDResults rfidResult = RFID_PurgeTags(readerHandle, rsvd);

            return rfidResult;
        }

        /// <summary>
        /// Reads the RF mode table index and tari value for one antenna into pRFMode.
        /// </summary>
        internal static RFIDResults GetRFMode(IntPtr readerHandle, ushort antennaID,
            ref Symbol.RFID3.Antennas.RFMode pRFMode)
        {
            uint rfidTableIndex = 0;
            uint rfidTari = 0;

            RFIDResults rfidResult = RFID_GetRFMode(readerHandle, antennaID, ref rfidTableIndex, ref rfidTari);

            // Unlike most getters here, these values are copied without checking the result, so a
            // failed call sets both to the initial 0.
            pRFMode.TableIndex = rfidTableIndex;
            pRFMode.Tari = rfidTari;

            return rfidResult;
        }

        /// <summary>
        /// Copies the native singulation settings for one antenna into pSingulationControl,
        /// including the state-aware action settings.
        /// </summary>
        internal static RFIDResults GetSingulationControl(IntPtr readerHandle, ushort antennaID,
            ref Symbol.RFID3.Antennas.SingulationControl pSingulationControl)
        {
            SINGULATION_CONTROL rfidSingulationControl = new SINGULATION_CONTROL();
            RFIDResults rfidResult = RFID_GetSingulationControl(readerHandle, antennaID, ref rfidSingulationControl);

            pSingulationControl.Session = rfidSingulationControl.session;
            pSingulationControl.TagPopulation = rfidSingulationControl.tagPopulation;
            pSingulationControl.TagTransitTime = rfidSingulationControl.tagTransitTimeMilliseconds;
            pSingulationControl.Action.InventoryState = rfidSingulationControl.stateAwareSingulationAction.inventoryState;
            // Only a native value of exactly 1 means perform; 0 and any other value give false.
            pSingulationControl.Action.PerformStateAwareSingulationAction =
                rfidSingulationControl.stateAwareSingulationAction.perform == 1 ? true : false;
            pSingulationControl.Action.SLFlag = rfidSingulationControl.stateAwareSingulationAction.slFlag;

            return rfidResult;
        }

        /// <summary>
        /// Copies the reader's system description, memory and CPU figures into systemInfo, only
        /// when the call succeeds.
        /// </summary>
        internal static RFIDResults GetSystemInfo(IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
        {
            READER_SYSTEM_INFO rfidSystemInfo = new READER_SYSTEM_INFO();
            RFIDResults rfidResult = RFID_GetSystemInfo(readerHandleManagementHandle, ref rfidSystemInfo);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                systemInfo.m_sRadioFirmwareVersion = rfidSystemInfo.radioFirmwareVersion;
                systemInfo.m_sFPGAVersion = rfidSystemInfo.fPGAVersion;
                systemInfo.m_sUpTime = rfidSystemInfo.upTime;
                systemInfo.m_sReaderName = rfidSystemInfo.readerName;
                systemInfo.m_sReaderLocation = rfidSystemInfo.readerLocation;
                systemInfo.m_nRAMAvailable = rfidSystemInfo.ramAvailable;
                systemInfo.m_nFlashAvailable = rfidSystemInfo.flashAvailable;
                systemInfo.m_nRAMUsed = rfidSystemInfo.ramUsed;
                systemInfo.m_nRAMTotal = rfidSystemInfo.ramTotal;
                systemInfo.m_nCPUUsageForSystemProcesses = rfidSystemInfo.cpuUsageForSystemProcesses;
                systemInfo.m_nCPUUsageForUserProcesses = rfidSystemInfo.cpuUsageForUserProcesses;
                // The serial number arrives as a pointer to a UTF-16 string and is copied into a
                // managed string; the other string fields are assigned directly.
                systemInfo.m_sSerialNumber = Marshal.PtrToStringUni(rfidSystemInfo.serialNumber);
            }
            return rfidResult;
        }

        /// <summary>
        /// Pass-through: the native call writes healthStatus for the given service directly.
        /// </summary>
        internal static RFIDResults GetHealthStatus(IntPtr readerHandleManagementHandle, SERVICE_ID serviceID,
            ref HEALTH_STATUS healthStatus, IntPtr rsvd)
        {
            RFIDResults rfidResult = RFID_GetHealthStatus(readerHandleManagementHandle, serviceID, ref healthStatus, rsvd);

            return rfidResult;
        }

        /// <summary>
        /// Copies the update description and its percentage into updateStatus, only on success.
        /// </summary>
        internal static RFIDResults GetUpdateStatus(IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
        {
            UPDATE_STATUS rfidUpdateStatus = new UPDATE_STATUS();
            RFIDResults rfidResult = RFID_GetUpdateStatus(readerHandleManagementHandle, ref rfidUpdateStatus);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                updateStatus.m_sUpdateInfo = rfidUpdateStatus.updateInfo;
                updateStatus.m_nPercentage = rfidUpdateStatus.percentage;
            }
            return rfidResult;
        }

        /// <summary>
        /// Reads the reader's clock as a SYSTEMTIME and, on success only, replaces dateTime with
        /// it.
        /// </summary>
        internal static RFIDResults GetLocalTime(IntPtr readerHandleManagementHandle, ref DateTime dateTime)
        {
            SYSTEMTIME systemTime = new SYSTEMTIME();
            RFIDResults rfidResult = RFID_GetLocalTime(readerHandleManagementHandle, ref systemTime);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                // Built from year to second, so the milliseconds part of the native time is
                // dropped.
                dateTime = new DateTime(systemTime.Year, systemTime.Month, systemTime.Day,
                    systemTime.Hour, systemTime.Minute, systemTime.Second);
            }
            return rfidResult;
        }

        /// <summary>
        /// Converts the managed time through the SYSTEMTIME constructor before sending it; dateTime
        /// itself is not changed.
        /// </summary>
        internal static RFIDResults SetLocalTime(IntPtr readerHandleManagementHandle, ref DateTime dateTime)
        {
            SYSTEMTIME systemTime = new SYSTEMTIME(dateTime);
            RFIDResults rfidResult = RFID_SetLocalTime(readerHandleManagementHandle, ref systemTime);
            return rfidResult;
        }

        /// <summary>
        /// Reads the reader's time zone names and the index of the active one. Both out values
        /// change only on success, and timeZoneList is replaced only when at least one zone is
        /// reported.
        /// </summary>
        internal static RFIDResults GetTimeZoneList(IntPtr readerHandleManagementHandle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
        {
            RFIDResults rfidResult;
            TIME_ZONE_LIST_PRIVATE tzListPrivate = new TIME_ZONE_LIST_PRIVATE();
            rfidResult = RFID_GetTimeZoneList(readerHandleManagementHandle, ref tzListPrivate);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                // A count of 0 or less leaves timeZoneList as the caller passed it, but the active
                // index is still written.
                int numTimeZones = tzListPrivate.numTimeZones;
                if (numTimeZones > 0)
                {
                    timeZoneList = new string[numTimeZones];
                    IntPtr pTimeZoneStrings = tzListPrivate.TimeZoneList;
                    for (int i = 0; i < numTimeZones; i++)
                    {
                        // The time-zone list is an array of pointers read in pointer-size slots.
                        // Entry i is found at the base plus IntPtr.Size*i. Each slot points to a
                        // UTF-16 string.
                        long pTimeZoneString = (long)(pTimeZoneStrings.ToInt64() + IntPtr.Size * i);
                        // With 8-byte pointers, entry 3 is read at base plus 24; the pointer found
                        // there is then read as a string.
                        IntPtr ptrTimeZoneString = Marshal.ReadIntPtr(new IntPtr(pTimeZoneString));
                        timeZoneList[i] = Marshal.PtrToStringUni(ptrTimeZoneString);
                    }
                }
                // The index points into the list above; nothing here checks that it is inside the
                // list's range.
                activeTimeZoneIndex = tzListPrivate.activeTimeZoneIndex;
            }
            return rfidResult;
        }

        /// <summary>
        /// Pass-through; timeZoneIndex is presumably a position from the list that GetTimeZoneList
        /// returns.
        /// </summary>
        internal static RFIDResults SetTimeZone(IntPtr readerHandleManagementHandle, ushort timeZoneIndex)
        {
            return RFID_SetTimeZone(readerHandleManagementHandle, timeZoneIndex);
        }

        /// <summary>
        /// Reads the USB operation mode into pUSBOperationInfo. The fields are copied whatever the
        /// result.
        /// </summary>
        internal static RFIDResults GetUSBOperationMode(IntPtr readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
        {
            USB_OPERATION_INFO rfidPUSBOperationInfo = new USB_OPERATION_INFO();
            RFIDResults rfidResult = RFID_GetUSBOperationMode(readerHandleManagementHandle, ref rfidPUSBOperationInfo);

            // Any non-zero native byte means the override is allowed.
            pUSBOperationInfo.AllowLLRPConnectionOverride = rfidPUSBOperationInfo.allowLLRPConnectionOverride == 0 ? false : true;
            pUSBOperationInfo.Mode = rfidPUSBOperationInfo.mode;

            return rfidResult;
        }

        /// <summary>
        /// Builds the native USB settings from pUSBOperationInfo and sends them; the ref argument
        /// is only read.
        /// </summary>
        internal static RFIDResults SetUSBOperationMode(IntPtr readerHandleManagementHandle, ref USBOperationMode pUSBOperationInfo)
        {
            USB_OPERATION_INFO rfidPUSBOperationInfo = new USB_OPERATION_INFO();
            // The boolean is encoded as 1 or 0 in a single byte, which the getter above reads back
            // as non-zero or zero.
            rfidPUSBOperationInfo.allowLLRPConnectionOverride = (byte)(pUSBOperationInfo.AllowLLRPConnectionOverride ? 1 : 0);
            rfidPUSBOperationInfo.mode = pUSBOperationInfo.Mode;
            return RFID_SetUSBOperationMode(readerHandleManagementHandle, ref rfidPUSBOperationInfo);
        }

        /// <summary>
        /// Pass-through: the native call writes the GPI debounce time directly into pDebounceTime.
        /// </summary>
        internal static RFIDResults GetGPIDebounceTime(IntPtr readerHandleManagementHandle, ref uint pDebounceTime, IntPtr rsvd)
        {
            return RFID_GetGPIDebounceTime(readerHandleManagementHandle, ref pDebounceTime, rsvd);
        }

        /// <summary>
        /// Pass-through setter for the GPI debounce time.
        /// </summary>
        internal static RFIDResults SetGPIDebounceTime(IntPtr readerHandleManagementHandle, uint debounceTime, IntPtr rsvd)
        {
            return RFID_SetGPIDebounceTime(readerHandleManagementHandle, debounceTime, rsvd);
        }

        /// <summary>
        /// Sends the LED color, duration in seconds and blink flag to the reader.
        /// </summary>
        internal static RFIDResults SetUserLED(IntPtr readerHandleManagementHandle, ref LedInfo ledInfo)
        {
            LED_INFO rfidLEDInfo = new LED_INFO();
            // A null ledInfo is not rejected; the default native struct is sent as it stands.
            if (ledInfo != null)
            {
                rfidLEDInfo.ledColor = ledInfo.LEDColor;
                rfidLEDInfo.duration = ledInfo.DurationSeconds;
                rfidLEDInfo.blink = (byte)(ledInfo.Blink ? 1 : 0);
            }
            return RFID_SetUserLED(readerHandleManagementHandle, ref rfidLEDInfo);
        }

        /// <summary>
        /// Copies name, description, location and contact into readerInfo, only on success.
        /// </summary>
        internal static RFIDResults GetReaderInfo(IntPtr readerHandleManagementHandle, ref ReaderInfo readerInfo)
        {
            READER_INFO rfidReaderInfo = new READER_INFO();

            RFIDResults rfidResult = RFID_GetReaderInfo(readerHandleManagementHandle, ref rfidReaderInfo);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                readerInfo.m_sName = rfidReaderInfo.name;
                readerInfo.m_sDescription = rfidReaderInfo.description;
                readerInfo.m_sLocation = rfidReaderInfo.location;
                readerInfo.m_sContact = rfidReaderInfo.contact;
            }
            return rfidResult;
        }

        /// <summary>
        /// Sends the four descriptive reader strings; the ref argument is only read.
        /// </summary>
        internal static RFIDResults SetReaderInfo(IntPtr readerHandleManagementHandle, ref ReaderInfo readerInfo)
        {
            READER_INFO rfidReaderInfo = new READER_INFO();
            // With a null readerInfo the native struct is sent with its string fields unset.
            if (readerInfo != null)
            {
                rfidReaderInfo.name = readerInfo.m_sName;
                rfidReaderInfo.description = readerInfo.m_sDescription;
                rfidReaderInfo.location = readerInfo.m_sLocation;
                rfidReaderInfo.contact = readerInfo.m_sContact;
            }
            return RFID_SetReaderInfo(readerHandleManagementHandle, ref rfidReaderInfo);
        }

        /// <summary>
        /// Copies the LLRP client or server role, port and host address into LLRPConnectionConfig,
        /// only on success.
        /// </summary>
        internal static RFIDResults GetLLRPConnectionConfig(IntPtr readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            LLRP_CONNECTION_CONFIG rfidLLRPConnectionConfig = new LLRP_CONNECTION_CONFIG();
            RFIDResults rfidResult = RFID_GetLLRPConnectionConfig(readerHandleManagementHandle, ref rfidLLRPConnectionConfig);
            if (rfidResult == RFIDResults.RFID_API_SUCCESS)
            {
                // Only a native byte of exactly 1 means client mode; the USB getter above treats
                // any non-zero value as true instead.
                LLRPConnectionConfig.IsClient = (rfidLLRPConnectionConfig.isClient == 1 ? true : false);
                LLRPConnectionConfig.Port = rfidLLRPConnectionConfig.port;
                LLRPConnectionConfig.HostServerIP = rfidLLRPConnectionConfig.hostServerIP;
            }
            return rfidResult;
        }

        /// <summary>
        /// Sends the LLRP connection settings; with a null config the default native struct is
        /// sent.
        /// </summary>
        internal static RFIDResults SetLLRPConnectionConfig(IntPtr readerHandleManagementHandle, ref LLRPConnectionConfig LLRPConnectionConfig)
        {
            LLRP_CONNECTION_CONFIG rfidLLRPConnectionConfig = new LLRP_CONNECTION_CONFIG();
            if (LLRPConnectionConfig != null)
            {
                rfidLLRPConnectionConfig.isClient = (byte)(LLRPConnectionConfig.IsClient ? 1 : 0);
                rfidLLRPConnectionConfig.port = LLRPConnectionConfig.Port;
                rfidLLRPConnectionConfig.hostServerIP = LLRPConnectionConfig.HostServerIP;
            }
            return RFID_SetLLRPConnectionConfig(readerHandleManagementHandle, ref rfidLLRPConnectionConfig);
        }

        /// <summary>
        /// Pass-through that asks the reader to open its LLRP connection; rsvd goes on unchanged.
        /// </summary>
        internal static RFIDResults InitiateLLRPConnectionFromReader(IntPtr readerHandleManagementHandle, IntPtr rsvd)
        {
            return RFID_InitiateLLRPConnectionFromReader(readerHandleManagementHandle, rsvd);
        }

        /// <summary>
        /// Pass-through that asks the reader to close the LLRP connection it opened.
        /// </summary>
        internal static RFIDResults DisconnectLLRPConnectionFromReader(IntPtr readerHandleManagementHandle)
        {
            return RFID_DisconnectLLRPConnectionFromReader(readerHandleManagementHandle);
        }

        /// <summary>
        /// Pass-through on the reader handle; it returns the native code without any managed-side
        /// state.
        /// </summary>
        internal static RFIDResults InitializeAccessSequence(IntPtr readerHandle)
        {
            RFIDResults rfidResult;
            rfidResult = RFID_InitializeAccessSequence(readerHandle);
            return rfidResult;
        }

        /// <summary>
        /// Logs in to the reader's management interface and writes the resulting handle through the
        /// ref parameter. With loginInfo set, the login fields are marshalled into a temporary
        /// unmanaged block that lives only for the native call. With loginInfo null, IntPtr.Zero is
        /// sent and secure mode stays off.
        /// </summary>
        internal static RFIDResults Login(ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, IntPtr rsvd)
        {
            bool enableSecureMode = false;

            IntPtr ptrLoginInfo = IntPtr.Zero;
            ptrLoginInfo = IntPtr.Zero;

            LOGIN_INFO loginInfoInternal = new LOGIN_INFO();
            // The version field is always set to RFID_API3_5_1, and the force flag is encoded as a
            // 1 or 0 byte.
            if (loginInfo != null)
            {
                loginInfoInternal.hostName = loginInfo.HostName;
                loginInfoInternal.userName = loginInfo.UserName;
                loginInfoInternal.password = loginInfo.Password;
                loginInfoInternal.version = RFID_VERSION.RFID_API3_5_1;
                loginInfoInternal.forceLogin = (byte)(loginInfo.ForceLogin ? 1 : 0);

                // The block is sized from the marshalled struct and filled just before the native
                // call, which receives its address.
                ptrLoginInfo = Marshal.AllocHGlobal(Marshal.SizeOf(loginInfoInternal));
                Marshal.StructureToPtr(loginInfoInternal, ptrLoginInfo, false);

                // Any SecureMode value other than HTTP turns secure mode on.
                if (loginInfo.SecureMode == SECURE_MODE.HTTP)
                {
                    enableSecureMode = false;
                }
                else
                {
                    enableSecureMode = true;
                }
            }

            // The pointer is zero and secure mode is false when loginInfo was null; otherwise both
            // come from the caller's LoginInfo.
            RFIDResults rfidResult = RFID_Login(ref readerHandleManagementHandle, ptrLoginInfo, readerType, enableSecureMode, rsvd);
            // Memory is freed only when it was allocated, which happens only in the loginInfo
            // branch above, so a null loginInfo never reaches FreeHGlobal.
            if (loginInfo != null)
            {
                Marshal.FreeHGlobal(ptrLoginInfo);
            }
            return rfidResult;
        }

        /// <summary>
        /// Pass-through that ends the management session for the handle that Login returned.
        /// </summary>
        internal static RFIDResults Logout(IntPtr readerHandleManagementHandle)
        {
            RFIDResults rfidResult = RFID_Logout(readerHandleManagementHandle);
            return rfidResult;
        }

       
        #endregion
    }
}
