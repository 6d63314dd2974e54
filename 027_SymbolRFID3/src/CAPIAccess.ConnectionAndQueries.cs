/*
 * Wraps the native RFID_ entry points for connecting to a reader, deleting filters and access
 * operations, reading antenna, GPIO and event state, and fetching reader capabilities. Most
 * methods pass their arguments straight through and return the native RFIDResults code. The others
 * either build unmanaged structures first or turn native output into managed objects.
 * ConvertAccessFilterToPtr lays out an AccessFilter as an ACCESS_FILTER block in unmanaged memory,
 * with nested TAG_PATTERN and RSSI blocks linked by pointer. GetEventData and GetReaderCaps read
 * native structures back with Marshal.PtrToStructure, step through contiguous native arrays by
 * fixed element sizes, and copy the values into the caller's objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Net.Sockets;

namespace Symbol.RFID3
{
    /// <summary>
    /// Wrapper class to call RFID_API functions.
    /// </summary>
    internal partial class CAPIAccess
    {
        /// <summary>
        /// Builds a native ACCESS_FILTER graph from accessFilter. Pattern and mask bytes go into
        /// unmanaged buffers referenced by the TAG_PATTERN structs. Those structs are copied into
        /// their own buffers, which accessFilterStruct points to. That struct is copied last into a
        /// new buffer returned through lpAccessFilter. Every block comes from AllocHGlobal and none
        /// is freed here, so ownership passes to the caller through the ref arguments. When
        /// accessFilter is null nothing is written, and lpAccessFilter keeps the value the caller
        /// passed in.
        /// </summary>
        static void ConvertAccessFilterToPtr(AccessFilter accessFilter, ref IntPtr lpAccessFilter, ref ACCESS_FILTER accessFilterStruct, ref TAG_PATTERN tagPatternA, ref TAG_PATTERN tagPatternB)
        {
            if (accessFilter != null)
            {
                //Tag Pattern A
                tagPatternA.memoryBank = accessFilter.TagPatternA.MemoryBank;
                // The casts narrow BitOffset and the bit counts to the 16-bit fields of the native
                // TAG_PATTERN struct.
                tagPatternA.bitOffset = (UInt16)accessFilter.TagPatternA.BitOffset;
                tagPatternA.tagPatternBitCount = (UInt16)accessFilter.TagPatternA.TagPatternBitCount;
                tagPatternA.tagMaskBitCount = (UInt16)accessFilter.TagPatternA.TagMaskBitCount;

                //Tag Pattern A: Tag Pattern
                if ((0 != accessFilter.TagPatternA.TagPatternBitCount) && (null != accessFilter.TagPatternA.TagPattern))
                {
                    // The pattern bytes are first copied into a new array, and that array is what
                    // Marshal.Copy reads from.
                    byte[] tmpTagPattern = new byte[accessFilter.TagPatternA.TagPattern.Length];
                    accessFilter.TagPatternA.TagPattern.CopyTo(tmpTagPattern, 0);

                    tagPatternA.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagPatternBitCount);

                    // Only the bytes that hold pattern bits are copied, rounding up. A 12-bit
                    // pattern gives (12 + 7) / 8 = 2 bytes, and a 16-bit pattern also gives
                    // exactly 2. The source array must hold at least that many bytes, or
                    // Marshal.Copy throws.
                    Marshal.Copy(tmpTagPattern, 0, tagPatternA.pTagPattern, (tagPatternA.tagPatternBitCount + 7) / 8);

                    //Tag Pattern A: Tag Mask
                    if ((0 != accessFilter.TagPatternA.TagMaskBitCount) && (null != accessFilter.TagPatternA.TagMask))
                    {
                        byte[] tmpTagMask = new byte[accessFilter.TagPatternA.TagMask.Length];
                        accessFilter.TagPatternA.TagMask.CopyTo(tmpTagMask, 0);
                        tagPatternA.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagMaskBitCount);

                        // The mask uses the same rounding, so a 4-bit mask copies (4 + 7) / 8 = 1
                        // byte. The mask is only considered when pattern A has pattern bits.
                        // Otherwise pTagMask keeps the value the caller's struct arrived with.
                        Marshal.Copy(tmpTagMask, 0, tagPatternA.pTagMask, (tagPatternA.tagMaskBitCount + 7) / 8);
                    }
                }
                else
                {
                    // that means no Tag Pattern A
                    // so just use set access_filter ptr to zero
                    accessFilterStruct.lpTagPatternA = System.IntPtr.Zero;
                }

                //Match Pattern
                if (accessFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    // Any MatchPattern other than A is cast directly to the native
                    // FILTER_MATCH_PATTERN, so the two enums must keep matching underlying values.
                    accessFilterStruct.matchPattern = (FILTER_MATCH_PATTERN)accessFilter.MatchPattern;

                    //Tag Pattern B
                    tagPatternB.memoryBank = accessFilter.TagPatternB.MemoryBank;
                    tagPatternB.bitOffset = (UInt16)accessFilter.TagPatternB.BitOffset;
                    tagPatternB.tagPatternBitCount = (UInt16)accessFilter.TagPatternB.TagPatternBitCount;

                    //Tag Pattern B: Tag Pattern
                    if ((0 != accessFilter.TagPatternB.TagPatternBitCount) && (null != accessFilter.TagPatternB.TagPattern))
                    {
                        byte[] tmpTagPattern = new byte[accessFilter.TagPatternB.TagPattern.Length];
                        accessFilter.TagPatternB.TagPattern.CopyTo(tmpTagPattern, 0);

                        tagPatternB.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternB.TagPatternBitCount);

                        Marshal.Copy(tmpTagPattern, 0, tagPatternB.pTagPattern, (tagPatternB.tagPatternBitCount + 7) / 8);

                        // Unlike pattern A, pattern B's tagMaskBitCount is set only inside this
                        // branch. When B has no pattern bits, the mask count keeps the value the
                        // caller's struct arrived with.
                        tagPatternB.tagMaskBitCount = (UInt16)accessFilter.TagPatternB.TagMaskBitCount;

                        //Tag Pattern B: Tag Mask
                        if ((0 != accessFilter.TagPatternB.TagMaskBitCount) && (null != accessFilter.TagPatternB.TagMask))
                        {
                            byte[] tmpTagMask = new byte[accessFilter.TagPatternB.TagMask.Length];
                            accessFilter.TagPatternB.TagMask.CopyTo(tmpTagMask, 0);
                            // This buffer is sized in bytes. For a 12-bit mask, 1 * (12 + 7) / 8 =
                            // 2 bytes, which is exactly what the following copy writes.
                            tagPatternB.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(accessFilter.TagPatternB.TagMaskBitCount + 7) / 8);

                            Marshal.Copy(tmpTagMask, 0, tagPatternB.pTagMask, (tagPatternB.tagMaskBitCount + 7) / 8);

                        }
                    }
                    else
                    {
                        // that means no Tag Pattern B
                        // so just use set access_filter ptr to zero
                        accessFilterStruct.lpTagPatternB = System.IntPtr.Zero;
                    }
                }
                else
                {
                    // User is Using Just A pattern for filtering
                    // so Set matchPattern To A_AND_NOTB ( even though it actually just uses pattern A )
                    // so no pattern B and and no matching against pattern b are requested.
                    accessFilterStruct.matchPattern = FILTER_MATCH_PATTERN.A_AND_NOTB;
                }

                //Copy TagPattern A To Marshaled TAG_PATTERN For Access_Filter
                accessFilterStruct.lpTagPatternA = Marshal.AllocHGlobal(Marshal.SizeOf(tagPatternA));
                // StructureToPtr copies tagPatternA by value, including the pattern and mask
                // pointers set above. Later changes to the managed struct therefore do not reach
                // the native block. fDeleteOld is false because the buffer is freshly allocated
                // and holds no earlier structure to release.
                Marshal.StructureToPtr(tagPatternA, accessFilterStruct.lpTagPatternA, false);

                //Copy TagPattern B To Marshaled TAG_PATTERN For Access_Filter
                if (accessFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    // Pattern B is marshaled only when the match mode uses it. In A-only mode,
                    // lpTagPatternB keeps whatever value accessFilterStruct already held.
                    accessFilterStruct.lpTagPatternB = Marshal.AllocHGlobal(Marshal.SizeOf(tagPatternB));
                    Marshal.StructureToPtr(tagPatternB, accessFilterStruct.lpTagPatternB, false);
                }

                //Check For RSSIRange Filter
                if (accessFilter.UseRSSIRangeFilter == true)
                {
                    // The RSSI range block is built only when UseRSSIRangeFilter is true.
                    // Otherwise lpRSSIRangeFilter stays as the caller's struct had it.
                    RSSI_RANGE_FILTER rssiRangeFilter = new RSSI_RANGE_FILTER();
                    rssiRangeFilter.matchRange = accessFilter.RssiRangeFilter.MatchRange;
                    rssiRangeFilter.peakRSSILowerLimit = accessFilter.RssiRangeFilter.PeakRSSILowerLimit;
                    rssiRangeFilter.peakRSSIUpperLimit = accessFilter.RssiRangeFilter.PeakRSSIUpperLimit;

                    accessFilterStruct.lpRSSIRangeFilter = Marshal.AllocHGlobal(Marshal.SizeOf(rssiRangeFilter));
                    Marshal.StructureToPtr(rssiRangeFilter, accessFilterStruct.lpRSSIRangeFilter, false);
                }

                // The outer ACCESS_FILTER is marshaled last, after every nested pointer it holds
                // has been filled in. StructureToPtr copies the pointer values as they stand at
                // this moment, so setting a nested pointer afterwards would not reach native
                // memory.
                lpAccessFilter = Marshal.AllocHGlobal(Marshal.SizeOf(accessFilterStruct));

                Marshal.StructureToPtr(accessFilterStruct, lpAccessFilter, false);
            }
        }

        #region Device Commands

        /// <summary>
        /// Like most device commands in this region, this forwards to the native function of the
        /// same name and returns its RFIDResults code without inspecting it.
        /// </summary>
        static internal RFIDResults ClearReaderStats(
        [System.Runtime.InteropServices.In]IntPtr readerHandle)  // pointer to the RFID Reader object)
        {
            return RFID_ClearReaderStats(readerHandle);
        }

        /// <summary>
        /// Opens a connection to pHostName on port with the given timeout. On success the native
        /// layer writes the new reader handle into pReaderHandle. The rsvd argument is not
        /// forwarded; a pointer to a CONNECTION_INFO carrying the API version takes its place.
        /// </summary>
        static internal RFIDResults Connect(
        [System.Runtime.InteropServices.In()] ref IntPtr pReaderHandle,
                    [System.Runtime.InteropServices.In()] string pHostName,
                    [System.Runtime.InteropServices.In()] UInt32 port,
                    [System.Runtime.InteropServices.In()] UInt32 timeOut,
                    [System.Runtime.InteropServices.In()] IntPtr rsvd)
        {

            IntPtr connectionInfoPtr = new IntPtr();
            connectionInfoPtr = IntPtr.Zero;

            CONNECTION_INFO connectionInfo = new CONNECTION_INFO();
            connectionInfo.version = RFID_VERSION.RFID_API3_5_1;

            // The struct is copied into unmanaged memory because the native call takes it by
            // pointer, not by value.
            connectionInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(connectionInfo));
            Marshal.StructureToPtr(connectionInfo, connectionInfoPtr, false);

            return RFID_Connect(ref pReaderHandle, pHostName, port, timeOut, connectionInfoPtr);
        }

        /// <summary>
        /// Works on an existing handle and returns only a result code. Unlike Connect, no new
        /// handle is produced.
        /// </summary>
        internal static RFIDResults Reconnect([System.Runtime.InteropServices.In()] IntPtr readerHandle)
        {
            return RFID_Reconnect(readerHandle);
        }

        /// <summary>
        /// Hands the OS handle of an already accepted socket to the native layer, which writes a
        /// reader handle into pReaderHandle. The timeout travels inside SERVER_INFO rather than as
        /// its own argument. The last native argument is always IntPtr.Zero, so rsvd is never
        /// forwarded.
        /// </summary>
        internal static RFIDResults AcceptConnection([System.Runtime.InteropServices.In()] ref IntPtr pReaderHandle,
                    [System.Runtime.InteropServices.In()] Socket readerSocket,
                    [System.Runtime.InteropServices.In()] UInt32 timeout,
                    [System.Runtime.InteropServices.In()] IntPtr rsvd)
        {
            IntPtr serverInfoPtr = new IntPtr();
            serverInfoPtr = IntPtr.Zero;

            SERVER_INFO connectionInfo = new SERVER_INFO();
            connectionInfo.version = RFID_VERSION.RFID_API3_5_1;
            connectionInfo.timeout = (uint)timeout;

            serverInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(connectionInfo));
            Marshal.StructureToPtr(connectionInfo, serverInfoPtr, false);

            // The socket handle is widened through long to ulong, so a 32-bit or 64-bit handle
            // reaches the native ulong parameter as a 64-bit value.
            return RFID_AcceptConnection(ref pReaderHandle, (ulong)(long)readerSocket.Handle, serverInfoPtr, IntPtr.Zero);
        }

        static internal RFIDResults DeallocateTag(
        [System.Runtime.InteropServices.In]IntPtr readerHandle,   // handle to the RFID Reader object
        [System.Runtime.InteropServices.In]IntPtr lpTagData)        // pointer to the TAG_DATA)
        {
            // The tag pointer is passed back to the native layer together with the reader handle;
            // nothing managed is released here.
            return RFID_DeallocateTag(readerHandle, lpTagData);
        }

        static internal RFIDResults DeinitializeAccessSequence(
        [System.Runtime.InteropServices.In]IntPtr readerHandle)// pointer to the RFID Reader object
        {
            return RFID_DeinitializeAccessSequence(readerHandle);
        }

        static internal RFIDResults DeleteOperationFromAccessSequence(
        [System.Runtime.InteropServices.In]IntPtr readerHandle, // pointer to the RFID Reader object
        [System.Runtime.InteropServices.In]UInt32 opCodeIndex) // op code identifier
        {
            return RFID_DeleteOperationFromAccessSequence(readerHandle, opCodeIndex);
        }

        static internal RFIDResults DeletePreFilter(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,   // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()] PreFilters.PreFilter preFilter) // the filter to deleted)
        {
            // A null preFilter is sent as antenna 0 and index 0. A real filter supplies its own
            // AntennaID and FilterIndex to pick what is removed.
            if (null == preFilter)
            {
                return RFID_DeletePreFilter(readerHandle, 0, 0);
            }
            else
            {
                return RFID_DeletePreFilter(readerHandle, preFilter.AntennaID, preFilter.FilterIndex);
            }
        }

        static internal RFIDResults DeregisterEventNotification(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,   // handle to the reader)
        [System.Runtime.InteropServices.In()] Events.EventInfo eventInfo
        )
        {
            // Only the event type stored in eventInfo is used. Reading its field means a null
            // eventInfo throws NullReferenceException before any native call.
            return RFID_DeregisterEventNotification(readerHandle, eventInfo.m_eEventType);
        }
        
        static internal RFIDResults Disconnect(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle)// handle to the RFID Reader object)
        {
            return RFID_Disconnect(readerHandle);
        }

        static internal RFIDResults ImportProfileFromReader([System.Runtime.InteropServices.In()] IntPtr readerHandleManagementHandle,
            [System.Runtime.InteropServices.In()] string pProfileName,
            [System.Runtime.InteropServices.In()] string pProfilePath)
        {
            return RFID_ImportProfileFromReader(readerHandleManagementHandle, pProfileName, pProfilePath);
        }

        /// <summary>
        /// The native call fills a PROFILE_LIST_PRIVATE whose names arrive as one colon-separated
        /// string, which is split into profileList. For example, "A:B:C" becomes three entries. On
        /// failure neither ref argument is touched. With zero profiles, profileList keeps its
        /// incoming value but activeProfileIndex is still updated.
        /// </summary>
        static internal RFIDResults GetProfileList([System.Runtime.InteropServices.In()] IntPtr readerHandleManagementHandle,
            ref string[] profileList,
                 ref int activeProfileIndex)
        {
            RFIDResults result;
            PROFILE_LIST_PRIVATE prof_list_internal = new PROFILE_LIST_PRIVATE();
            result = rfid_GetProfileList(readerHandleManagementHandle, ref prof_list_internal);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                if (prof_list_internal.numProfiles > 0)
                {
                    profileList = prof_list_internal.ProfileNamesList.Split(':');
                }
                activeProfileIndex = prof_list_internal.activeProfileIndex;
            }
            return result;
        }

        static internal RFIDResults SetActiveProfile([System.Runtime.InteropServices.In()] IntPtr readerHandleManagementHandle,
                    [System.Runtime.InteropServices.In()] string profileName)
        {
            return RFID_SetActiveProfile(readerHandleManagementHandle, profileName);
        }

        static internal RFIDResults DeleteProfile([System.Runtime.InteropServices.In()] IntPtr readerHandleManagementHandle,
             [System.Runtime.InteropServices.In()] string profileName)
        {
            return RFID_DeleteProfile(readerHandleManagementHandle, profileName);
        }


        static internal RFIDResults EnableGPIPort([System.Runtime.InteropServices.In()]IntPtr readerHandle,    // handle to the RFID Reader object)
            [System.Runtime.InteropServices.In()] uint portNumber, // the GPI port to be configured)
            [System.Runtime.InteropServices.In()] byte gpiEnable) // whether to enable(true) or disable(false) GPI port
        {
            return RFID_EnableGPIPort(readerHandle, portNumber, gpiEnable);
        }

        /// <summary>
        /// Converts READPOINT_STATUS to the native boolean. Only ENABLE yields true, so every other
        /// status value is sent as false.
        /// </summary>
        static internal RFIDResults EnableReadPoint([System.Runtime.InteropServices.In()]IntPtr readerHandleManagementHandle,  // pointer to the RFID Reader object
                [System.Runtime.InteropServices.In()]UInt16 antennaID, READPOINT_STATUS readpointStatus)// configuration parameters of the antenna)
        {
            bool enable;
            if (READPOINT_STATUS.ENABLE == readpointStatus)
            {
                enable = true;
            }
            else
            {
                enable = false;
            }
            return RFID_EnableReadPoint(readerHandleManagementHandle, antennaID, enable);
        }

        /// <summary>
        /// Reads three table indices into locals, then copies them into antennaConfig whatever the
        /// result. On a failed call the config receives whatever the native side left in the
        /// locals.
        /// </summary>
        static internal RFIDResults GetAntennaConfig(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,           // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()]UInt16 antennaID,              // antenna identifier
        [System.Runtime.InteropServices.In()] ref Symbol.RFID3.Antennas.Config antennaConfig)  // configuration parameters of the antenna to be returned)
        {
            // Starting at zero gives defined values for the copy below, even when the native call
            // writes nothing.
            UInt16 receiveSensitivityIndex = 0;
            UInt16 transmitPowerIndex = 0;
            UInt16 transmitFrequencyIndex = 0;

            RFIDResults result = RFID_GetAntennaConfig(readerHandle, antennaID, ref receiveSensitivityIndex, ref transmitPowerIndex, ref transmitFrequencyIndex);

            antennaConfig.ReceiveSensitivityIndex = receiveSensitivityIndex;
            antennaConfig.TransmitFrequencyIndex = transmitFrequencyIndex;
            antennaConfig.TransmitPowerIndex = transmitPowerIndex;


            return result;
        }
        static internal RFIDResults GetAntennaMode(
        [System.Runtime.InteropServices.In()]IntPtr readerHandleManagementHandle,  // pointer to the RFID Reader object)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()]ref ANTENNA_MODE pAntennaMode) // antenna configuration for singulation )
        {
            return RFID_GetAntennaMode(readerHandleManagementHandle, ref pAntennaMode);
        }

        static internal RFIDResults GetDllVersionInfo(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref VERSION_INFO versionInfo)// pointer to DLL version)
        {
            return RFID_GetDllVersionInfo(ref versionInfo);
        }


        /// <summary>
        /// This overload returns the description text directly. The overload below fills an
        /// ERROR_DESC and returns a result code instead.
        /// </summary>
        static internal string GetErrorDescription([System.Runtime.InteropServices.In()]RFIDResults errorCode) // error code for the error description requested)
        {
            return RFID_GetErrorDescription(errorCode);
        }

        static internal RFIDResults GetErrorDescription(
        [System.Runtime.InteropServices.In()] RFIDResults errorCode,// (RFIDResults) - Error code for error description requested.)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref ERROR_DESC lpErrorDesc)//  (OUT LPERROR_DESC) - Error description.)
        {
            return rfid_GetErrorDescription(errorCode, ref lpErrorDesc);
        }

        /// <summary>
        /// Fetches the payload of a notified event in four steps. It allocates an unmanaged buffer
        /// sized for that event type's native struct, lets the native call fill it, reads it back,
        /// and hands the fields to eventData. eventData must be the Events class that matches
        /// eventType, or the cast throws InvalidCastException. Each buffer is freed right after
        /// use, on success and failure alike.
        /// </summary>
        static internal RFIDResults GetEventData(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,   // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()]RFID_EVENT_TYPE eventType, // the type of the event that was notified)
        object eventData) 
        {
            
            IntPtr lpEventData = new IntPtr();
            lpEventData = IntPtr.Zero;

            // This initial value is what the method returns for event types with no case below,
            // since those skip the native call entirely.
            RFIDResults lResult = RFIDResults.RFID_API_UNKNOWN_ERROR;

            ANTENNA_EVENT_DATA _e1;
            GPI_EVENT_DATA _e2;
            HANDHELD_TRIGGER_EVENT_DATA _e3;
            READER_EXCEPTION_EVENT_DATA _e4;
            DISCONNECTION_EVENT_DATA _e5;
            NXP_EAS_ALARM_DATA _e6;

            switch (eventType)
            {
                case RFID_EVENT_TYPE.ANTENNA_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ANTENNA_EVENT_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        // The native struct is read back only on success, since only then is the
                        // buffer known to have been filled by the native call.
                        _e1 = (ANTENNA_EVENT_DATA)Marshal.PtrToStructure(lpEventData, typeof(ANTENNA_EVENT_DATA));
                        ((Events.AntennaEventData)eventData).SetAntennaEventData((UInt16)_e1.antennaID, (ANTENNA_EVENT_TYPE)_e1.antennaEvent);
                    }
                    // Freed on both paths. PtrToStructure has already produced a managed copy, so
                    // eventData holds no pointer into this buffer.
                    Marshal.FreeHGlobal(lpEventData);
                    break;
                case RFID_EVENT_TYPE.GPI_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GPI_EVENT_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        _e2 = (GPI_EVENT_DATA)Marshal.PtrToStructure(lpEventData, typeof(GPI_EVENT_DATA));
                        // Only an eventInfo of exactly 1 passes true. A value of 0, or any other
                        // value, passes false.
                        if (_e2.eventInfo == 1)
                        {
                            ((Events.GPIEventData)eventData).SetGPIEventData((UInt16)_e2.port, true);
                        }
                        else
                        {
                            ((Events.GPIEventData)eventData).SetGPIEventData((UInt16)_e2.port, false);
                        }
                    }
                    Marshal.FreeHGlobal(lpEventData);
                    break;
                case RFID_EVENT_TYPE.HANDHELD_TRIGGER_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HANDHELD_TRIGGER_EVENT_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        _e3 = (HANDHELD_TRIGGER_EVENT_DATA)Marshal.PtrToStructure(lpEventData, typeof(HANDHELD_TRIGGER_EVENT_DATA));
                        ((Events.HandheldTriggerEventData)eventData).SetHandheldTriggerEventData(_e3.eventInfo);
                    }
                    Marshal.FreeHGlobal(lpEventData);
                    break;
                case RFID_EVENT_TYPE.READER_EXCEPTION_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(READER_EXCEPTION_EVENT_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        // The whole native struct is handed over here instead of individual
                        // fields.
                        _e4 = (READER_EXCEPTION_EVENT_DATA)Marshal.PtrToStructure(lpEventData, typeof(READER_EXCEPTION_EVENT_DATA));
                        ((Events.ReaderExceptionEventData)eventData).SetReaderExceptionEventData(_e4);
                    }
                    Marshal.FreeHGlobal(lpEventData);
                    break;
                case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DISCONNECTION_EVENT_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        _e5 = (DISCONNECTION_EVENT_DATA)Marshal.PtrToStructure(lpEventData, typeof(DISCONNECTION_EVENT_DATA));
                        ((Events.DisconnectionEventData)eventData).SetDisconnectionEventData(_e5.eventInfo);
                    }
                    Marshal.FreeHGlobal(lpEventData);
                    break;
                case RFID_EVENT_TYPE.NXP_EAS_ALARM_EVENT:
                    lpEventData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NXP_EAS_ALARM_DATA)));
                    lResult = RFID_GetEventData(readerHandle, eventType, lpEventData);
                    if (lResult == RFIDResults.RFID_API_SUCCESS)
                    {
                        // The EAS alarm payload forwards the alarm code and antenna ID as read
                        // from the native struct.
                        _e6 = (NXP_EAS_ALARM_DATA)Marshal.PtrToStructure(lpEventData, typeof(NXP_EAS_ALARM_DATA));
                        ((Events.NXPEASAlarmEventData)eventData).setEASAlarmData(_e6.alarmcode, _e6.antennaID);
                    }
                    Marshal.FreeHGlobal(lpEventData);
                    break;
            }
            return lResult;
        }

        static internal RFIDResults GetGPIState(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle, // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()] UInt32 portNumber, // the GPI port to be configured)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref byte pGPIState,    // the GPI port state)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref GPI_PORT_STATE pState)    // port state
        {
            return RFID_GetGPIState(readerHandle, portNumber, ref pGPIState, ref pState);
        }

        static internal RFIDResults GetGPOState(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,    // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()] UInt32 portNumber, // the GPI port to be configured)
         [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref byte pGPOState)
        {
            return RFID_GetGPOState(readerHandle, portNumber, ref pGPOState);
        }

        static internal RFIDResults GetLastAccessResult(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref UInt32 pSuccessCount,
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref UInt32 pFailureCount)
        {
            return RFID_GetLastAccessResult(readerHandle, ref pSuccessCount, ref pFailureCount);
        }

        static internal RFIDResults GetLastErrorInfo(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,   // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref ERROR_INFO lpErrorInfo) // info of the last asynchronous operation fialed)
        {
            return RFID_GetLastErrorInfo(readerHandle, ref lpErrorInfo);
        }

        static internal RFIDResults GetPhysicalAntennaProperties(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,  // handle to the RFID Reader object)
        [System.Runtime.InteropServices.In()] UInt16 antennaID, // antenna identifier)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref bool pbEnable,     // whether the antenna is disabled or enabled)
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref UInt32 pAntennaGain)  // the colpal gain of the antenn)
        {
            return RFID_GetPhysicalAntennaProperties(readerHandle, antennaID, ref pbEnable, ref pAntennaGain);
        }
        /// <summary>
        /// Converts the native boolean to RADIO_POWER_STATE. Because enabled starts as false, a
        /// call that fails without writing it reports OFF alongside the error code.
        /// </summary>
        internal static RFIDResults GetRadioPowerState(IntPtr m_hReaderHandle,
                                                          ref RADIO_POWER_STATE powerState)
        {
            bool enabled = false;
            RFIDResults result = RFID_GetRadioPowerState(m_hReaderHandle, ref enabled);

            if (enabled == true)
            {
                powerState = RADIO_POWER_STATE.ON;
            }
            else
            {
                powerState = RADIO_POWER_STATE.OFF;
            }

            return result;
        }

        static internal RFIDResults GetSledBatteryStatus(
        IntPtr m_hReaderHandle, ref SLED_BATTERY_STATUS SledBatteryStatus)
        {
            RFIDResults result = RFID_GetSledBatteryStatus(m_hReaderHandle, ref SledBatteryStatus);
            return result;
        }

        /// <summary>
        /// Fills readerCaps from one native READER_CAPS structure. Scalar fields and flags are
        /// copied directly. The sensitivity, power, RF mode, hop, fixed frequency, duty cycle and
        /// module version tables are read from native arrays that the struct points to. readerCaps
        /// is untouched when the native call fails. The RF mode and hop table lists are cleared
        /// first, so repeated calls replace rather than append. The sensitivity, power and fixed
        /// frequency arrays are replaced only when their native count is non-zero, and otherwise
        /// keep earlier contents.
        /// </summary>
        static internal RFIDResults GetReaderCaps(
        [System.Runtime.InteropServices.In()]IntPtr readerHandle,            // handle to the RFID Reader object)
        ReaderCapabilities readerCaps)  // reader capabilities to be returned
        {
            READER_CAPS readerCapsStructure = new READER_CAPS();
            RFIDResults result = RFID_GetReaderCaps(readerHandle, ref readerCapsStructure);


            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                readerCaps.m_sFirwareVersion = readerCapsStructure.firmWareVersion;
                readerCaps.m_sModelName = readerCapsStructure.modelName;
                readerCaps.m_nNumAntennaSupported = readerCapsStructure.numAntennas;
                readerCaps.m_nNumGPIPorts = readerCapsStructure.numGPIs;
                readerCaps.m_nNumGPOPorts = readerCapsStructure.numGPOs;
                // Native flags are compared with 1, so only exactly 1 means supported; 0 or any
                // other value maps to false.
                readerCaps.m_bIsUTCClockSupported = (readerCapsStructure.utcClockSupported == 1) ? true : false;
                readerCaps.m_bIsBlockEraseSupported = (readerCapsStructure.blockEraseSupported == 1) ? true : false;
                readerCaps.m_bIsBlockWriteSupported = (readerCapsStructure.blockWriteSupported == 1) ? true : false;
                readerCaps.m_bIsTagInventoryStateAwareSingulationSupported = (readerCapsStructure.stateAwareSingulationSupported == 1) ? true : false;
                readerCaps.m_bIsRSSIFilterSupported = (readerCapsStructure.rssiFilterSupported == 1) ? true : false;
                readerCaps.m_bIsTagEventReportingSupported = (readerCapsStructure.tagEventReportingSupported == 1) ? true : false;
                readerCaps.m_bIsBlockPermalockSupported = (readerCapsStructure.blockPermalockSupported == 1) ? true : false;
                readerCaps.m_bIsRecommisionSupported = (readerCapsStructure.recommissionSupported == 1) ? true : false;
                readerCaps.m_bIsWriteUMISupported = (readerCapsStructure.writeUMISupported == 1) ? true : false;
                readerCaps.m_bIsRadioPowerControlSupported = (readerCapsStructure.radioPowerControlSupported == 1) ? true : false;
                readerCaps.m_bIsNXPCommandSupported = (readerCapsStructure.NXPCommandsSupported == 1) ? true : false;
                readerCaps.m_bIsFujitsuCommandSupported = (readerCapsStructure.FujitsuCommandsSupported == 1) ? true : false;
                readerCaps.m_bIsTagLocationingSupported = (readerCapsStructure.tagLocationingSupported == 1) ? true : false;
                readerCaps.m_bIsImpinjCommandSupported = (readerCapsStructure.ImpinjCommandsSupported == 1) ? true : false;
                readerCaps.m_bIsPortalDirectionalitySupported = (readerCapsStructure.PortalDirectionalitySupported == 1) ? true : false;
                readerCaps.m_bIsSledBatteryStatusSupported = (readerCapsStructure.SledBatteryStatusSupported == 1) ? true : false;

                //Reader ID
                readerCaps.ReaderID.m_eType = readerCapsStructure.readerID.type;
                readerCaps.ReaderID.m_sID = readerCapsStructure.readerID.value;

                //Recieve Sensitivity Values
                UInt32 numSupportedReceiveSensitivityValues = readerCapsStructure.receiveSensitivtyTable.numValues;
                if (numSupportedReceiveSensitivityValues > 0)
                {
                    readerCaps.m_ReceiveSensitivityValues = new int[numSupportedReceiveSensitivityValues];

                    IntPtr receiveSensitivityPtr = readerCapsStructure.receiveSensitivtyTable.pReceiveSensitivityValueList;

                    for (int i = 0; i < numSupportedReceiveSensitivityValues; i++)
                    {
                        // Sensitivity values are 32-bit, hence the 4-byte stride; value i = 2 is
                        // read at byte offset 8.
                        readerCaps.m_ReceiveSensitivityValues[i] = Marshal.ReadInt32(receiveSensitivityPtr, 4 * i);
                    }
                }

                readerCaps.m_nMaxNumOperationsInAccessSequence = readerCapsStructure.maxNumOperationsInAccessSequence;
                readerCaps.m_nMaxNumPreFilters = readerCapsStructure.maxNumPreFilters;
                readerCaps.m_nCountryCode = readerCapsStructure.countryCode;
                readerCaps.m_eCommunicationStandard = readerCapsStructure.communicationStandard;

                //Transmit Power Values
                UInt32 numSupportedTransmitPowerLevelValues = readerCapsStructure.transmitPowerLevelTable.numValues;
                if (numSupportedTransmitPowerLevelValues > 0)
                {
                    readerCaps.m_TransmitPowerLevelValues = new int[numSupportedTransmitPowerLevelValues];

                    IntPtr transmitPowerPtr = readerCapsStructure.transmitPowerLevelTable.pPowerValueList;

                    for (int i = 0; i < numSupportedTransmitPowerLevelValues; i++)
                    {
                        // Power levels are stored as 16-bit values, so the stride is 2 bytes and
                        // each is widened to int; value i = 3 is read at byte offset 6.
                        readerCaps.m_TransmitPowerLevelValues[i] = Marshal.ReadInt16(transmitPowerPtr, 2 * i);
                    }
                }

                readerCaps.m_bIsHoppingEnabled = (readerCapsStructure.hoppingEnabled == 1) ? true : false;

                //RF Mode Table
                readerCaps.RFModes.m_RFModeTables.Clear();

                // The table count drives the loop below, and the marshaled size of
                // UHF_RF_MODE_TABLE is the step between tables.
                UInt32 numRfModes = readerCapsStructure.rfModes.numTables;
                int sizeOfUhfRfModeTable = Marshal.SizeOf(typeof(UHF_RF_MODE_TABLE));
                int OffsetUhfRfModeTable = 0;



                if (numRfModes > 0)
                {
                    for (int i = 0; i < numRfModes; i++)
                    {
                        UHF_RF_MODE_TABLE uhfRfModeTable;
                        // Tables are contiguous, so each one is read at the base pointer plus i
                        // times the marshaled struct size.
                        uhfRfModeTable = (UHF_RF_MODE_TABLE)Marshal.PtrToStructure(new IntPtr(readerCapsStructure.rfModes.pUHFTables.ToInt64() + OffsetUhfRfModeTable), typeof(UHF_RF_MODE_TABLE));
                        OffsetUhfRfModeTable += sizeOfUhfRfModeTable;

                        RFModeTable rfModeTable = new RFModeTable();
                        rfModeTable.protocolID = uhfRfModeTable.protocolID;
                        // Entries are walked the same way, with the offset reset to zero for each
                        // table. Entry j sits j * SizeOf(RF_MODE_TABLE_ENTRY) bytes past
                        // pTablesEntries.
                        int offsetRfModeTableEntry = 0;
                        int sizeRfModeTableEntry = Marshal.SizeOf(typeof(RF_MODE_TABLE_ENTRY));
                        for (int j = 0; j < uhfRfModeTable.numEntries; j++)
                        {
                            RF_MODE_TABLE_ENTRY rfModeTableEntry;
                            rfModeTableEntry = (RF_MODE_TABLE_ENTRY)Marshal.PtrToStructure(new IntPtr(uhfRfModeTable.pTablesEntries.ToInt64() + offsetRfModeTableEntry), typeof(RF_MODE_TABLE_ENTRY));
                            offsetRfModeTableEntry += sizeRfModeTableEntry;

                            RFModeTableEntry entry = new RFModeTableEntry();

                            entry.modeIdentifer = rfModeTableEntry.modeIdentifer;
                            entry.modulation = rfModeTableEntry.modulation;
                            entry.divideRatio = rfModeTableEntry.divideRatio;
                            entry.forwardLinkModulationType = rfModeTableEntry.forwardLinkModulationType;
                            entry.pieValue = rfModeTableEntry.pieValue;
                            entry.minTariValue = rfModeTableEntry.minTariValue;
                            entry.maxTariValue = rfModeTableEntry.maxTariValue;
                            entry.stepTariValue = rfModeTableEntry.stepTariValue;
                            entry.bdrValue = rfModeTableEntry.bdrValue;
                            // Convert.ToBoolean turns the native field into a bool. For a numeric
                            // field, any non-zero value is true, unlike the == 1 checks used for
                            // the capability flags.
                            entry.epcHAGTCConformance = Convert.ToBoolean(rfModeTableEntry.epcHAGTCConformance);
                            entry.spectralMaskIndicator = rfModeTableEntry.spectralMaskIndicator;
                            // Entries are appended in native order, so each list position matches
                            // the native entry index j.
                            rfModeTable.m_RFModeTableEntries.Add(entry);
                        }

                        readerCaps.RFModes.m_RFModeTables.Add(rfModeTable);
                    }
                }

                //Frequency Hop Table
                readerCaps.FrequencyHopInfo.m_FrepuencyHopTables.Clear();

                UInt32 numFreqHops = readerCapsStructure.freqHopInfo.numTables;
                int sizeOfFreqHop = Marshal.SizeOf(typeof(FREQ_HOP_TABLE));
                int OffsetFreqHop = 0;

                if (numFreqHops > 0)
                {
                    for (int i = 0; i < numFreqHops; i++)
                    {
                        FREQ_HOP_TABLE freqHopInfo;

                        // Hop tables use the same stride walk as the RF mode tables, stepping by
                        // the marshaled FREQ_HOP_TABLE size.
                        freqHopInfo = (FREQ_HOP_TABLE)Marshal.PtrToStructure(new IntPtr(readerCapsStructure.freqHopInfo.pFreqTables.ToInt64() + OffsetFreqHop), typeof(FREQ_HOP_TABLE));
                        OffsetFreqHop += sizeOfFreqHop;

                        FrequencyHopTable frequencyHopTable = new FrequencyHopTable();
                        frequencyHopTable.hopTableID = freqHopInfo.hopTableID;
                        int numValidFrequencies = freqHopInfo.numFreq;

                        // Frequencies are 32-bit, so frequency j is read at j * 4 bytes. A numFreq
                        // of 0 or less leaves m_FrequencyHopValues unassigned, but the table is
                        // still added below.
                        if (numValidFrequencies > 0)
                        {
                            frequencyHopTable.m_FrequencyHopValues = new int[numValidFrequencies];
                            for (int j = 0; j < numValidFrequencies; j++)
                            {
                                frequencyHopTable.m_FrequencyHopValues[j] = Marshal.ReadInt32(freqHopInfo.pFreqList, j * 4);
                            }
                        }
                        readerCaps.FrequencyHopInfo.m_FrepuencyHopTables.Add(frequencyHopTable);
                    }
                }


                //Frequency Fixed

                UInt32 numValidFrequencies1 = readerCapsStructure.fixedFreqInfo.numFreq;
                // Fixed frequencies are a single flat list rather than a set of tables, so they
                // are read directly with a 4-byte stride.
                if (numValidFrequencies1 > 0)
                {
                    readerCaps.m_FixedFreqValues = new int[numValidFrequencies1];
                    IntPtr freqArray = readerCapsStructure.fixedFreqInfo.pFreqList;
                    for (int i = 0; i < numValidFrequencies1; i++)
                    {
                        readerCaps.m_FixedFreqValues[i] = Marshal.ReadInt32(freqArray, 4 * i);
                    }
                }

                // The duty cycle table is optional; a null pointer skips it and leaves
                // m_DutyCycleValues as it was. When present, the array is always reallocated to
                // numValues, even zero. Each 16-bit value is reinterpreted as ushort.
                if (readerCapsStructure.lpDutyCycleTable != IntPtr.Zero)
                {
                    DUTY_CYCLE_TABLE dutyCycleTable = (DUTY_CYCLE_TABLE)Marshal.PtrToStructure(new IntPtr(readerCapsStructure.lpDutyCycleTable.ToInt64()), typeof(DUTY_CYCLE_TABLE));
                    readerCaps.m_DutyCycleValues = new ushort[dutyCycleTable.numValues];

                    for (int i = 0; i < dutyCycleTable.numValues; i++)
                    {
                        readerCaps.m_DutyCycleValues[i] = (ushort)Marshal.ReadInt16(dutyCycleTable.pDutyCycleValueList, i * 2);
                    }
                }

                if (readerCapsStructure.lpVersions != IntPtr.Zero)
                {
                    READER_MODULE_VERSIONS readerModuleVersions = (READER_MODULE_VERSIONS)Marshal.PtrToStructure(
                        new IntPtr(readerCapsStructure.lpVersions.ToInt64()),
                        typeof(READER_MODULE_VERSIONS));

                    int versionSize = Marshal.SizeOf(typeof(VERSION));
                    // OffsetFreqHop is reused here as the running byte offset into the version
                    // list, reset to zero before the walk.
                    OffsetFreqHop = 0;
                    // The array is created with numVersions slots before the loop, so a count of
                    // zero yields an empty array rather than keeping the previous one.
                    readerCaps.m_ReaderModuleVersions = new ReaderModuleVersion[readerModuleVersions.numVersions];

                    if (readerModuleVersions.numVersions > 0)
                    {
                        for (int i = 0; i < readerModuleVersions.numVersions; i++)
                        {
                            VERSION version = (VERSION)Marshal.PtrToStructure(new IntPtr(readerModuleVersions.pVersionList.ToInt64() + OffsetFreqHop), typeof(VERSION));
                            OffsetFreqHop += versionSize;
                            readerCaps.m_ReaderModuleVersions[i] = new ReaderModuleVersion();
                            readerCaps.m_ReaderModuleVersions[i].m_sModuleName = version.moduleName;
                            readerCaps.m_ReaderModuleVersions[i].m_sModuleVersion = version.moduleVersion;
                        }
                    }
                }
            }
            // Returned whether or not readerCaps was filled, so callers must check it before
            // trusting the capability fields.
            return result;
        }

        
#endregion

    }
}
