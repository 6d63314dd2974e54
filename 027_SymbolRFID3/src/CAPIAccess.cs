/*
 * Declares the managed entry points into the native RFID library and a few Windows CE core system
 * calls, all as static extern members of the internal partial class CAPIAccess. Most RFID entries
 * return an RFIDResults code and take a handle first. The handle that RFID_Connect or
 * RFID_AcceptConnection writes back serves the device, inventory and tag calls, while the one
 * RFID_Login writes back serves the reader management calls. Fixed structures cross by ref,
 * optional or variable ones cross as raw IntPtr values that callers marshal themselves, and the
 * event and wait imports let callers block on native handles.
 */
namespace Symbol.RFID3 {
    using System;
    using System.Runtime.InteropServices;

    internal partial class CAPIAccess
    {
        /// <summary>
        /// The classic Win32 path limit in characters; private constants are visible to every part
        /// of this partial class, so string buffers declared in other parts can be sized from it.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int NUM_LOCK_DATA_FIELDS = 5;
        #region CAPI Dll Import

        /// <summary>
        /// Every RFID import binds by this name, so the library is loaded on the first call to any
        /// of them; a missing library then raises DllNotFoundException and a missing export raises
        /// EntryPointNotFoundException at that call, not when the class loads.
        /// </summary>
        private const string RFIDLibraryName = "rfidapi32.dll";

        // Device Communication APIs - Declaration
        [DllImport(RFIDLibraryName, CharSet=CharSet.Auto)]
        internal static extern RFIDResults RFID_Connect([In]ref IntPtr pReaderHandle, [In] string pHostName, [In] UInt32 port, [In] UInt32 timeOut, [In] IntPtr lpConnectInfo);

        /// <summary>
        /// Takes the handle that RFID_Connect wrote through its ref argument; the handle is passed
        /// by value here, so the caller's IntPtr keeps the same value after a reconnect.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_Reconnect([In] IntPtr readerHandle);

        /// <summary>
        /// Like RFID_Connect, the new handle is written back through the ref argument; the socket
        /// crosses as a 64-bit value, and the server info is a raw pointer the caller must marshal
        /// into unmanaged memory first.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet=CharSet.Auto)]
        internal static extern RFIDResults RFID_AcceptConnection([In]ref IntPtr pReaderHandle, [In] UInt64 readerSocket, [In] IntPtr lpServerInfo, [In] IntPtr rsvd);

        /// <summary>
        /// The handle passes by value, so the caller's copy is not cleared; resetting it after this
        /// returns is up to the caller.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Disconnect([In]IntPtr readerHandle);

        // Utility Module APIs - Declaration
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetDllVersionInfo([In, Out] ref VERSION_INFO versionInfo);

        /// <summary>
        /// Unlike RFID_GetDllVersionInfo just above, which takes no handle and so can run before
        /// any connection, this needs a connected handle; [In, Out] ref sends the READER_CAPS
        /// struct to native code and marshals it back, so the caller reads the capabilities from
        /// its own variable after a success code.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderCaps([In]IntPtr readerHandle, [In, Out] ref READER_CAPS readerCaps);

        /// <summary>
        /// Statistics are requested per antenna through antennaID and returned by filling the
        /// caller's READER_STATS in place.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderStats([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out] ref READER_STATS readerStats);

        /// <summary>
        /// Takes no antenna argument, unlike RFID_GetReaderStats, so it addresses the reader as a
        /// whole.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ClearReaderStats([In]IntPtr readerHandle);

        /// <summary>
        /// Reads three 16-bit settings for one antenna into the ref arguments;
        /// RFID_SetAntennaConfig below takes the same three by value, so changing one setting means
        /// reading all three first and writing two back unchanged.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetAntennaConfig([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out] ref UInt16 pReceiveSensitivityIndex, [In, Out]ref UInt16 pTransmitPowerIndex, [In, Out]ref UInt16 pTransmitFrequencyIndex);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetAntennaConfig([In]IntPtr readerHandle, [In]UInt16 antennaID, [In]UInt16 receiveSensitivityIndex, [In]UInt16 transmitPowerIndex, [In]UInt16 transmitFrequencyIndex);

        /// <summary>
        /// A .NET bool marshals by default as a four-byte Win32 BOOL, which is what the ref
        /// pbEnable argument exchanges; the gain comes back as an unsigned 32-bit value.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetPhysicalAntennaProperties([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out] ref bool pbEnable, [In, Out]ref UInt32 pAntennaGain);

        /// <summary>
        /// Takes only the handle; whatever per-antenna or port settings were made through the
        /// setters here are subject to this reset as a whole.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ResetConfigToFactoryDefaults([In]IntPtr readerHandle);

        //Digital I/O APIs - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetGPOState([In]IntPtr readerHandle, [In]UInt32 portNumber, [In]byte gpoState);

        /// <summary>
        /// Port state crosses as a single byte rather than bool, so exactly one byte is written
        /// back into pGPOState.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPOState([In]IntPtr readerHandle, [In]UInt32 portNumber, [In, Out]ref byte pGPOState);

        /// <summary>
        /// Returns two results for one port: a raw byte state and a GPI_PORT_STATE value, both
        /// written through ref arguments.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPIState([In]IntPtr readerHandle, [In]UInt32 portNumber, [In, Out]ref byte pGPIState, [In, Out] ref GPI_PORT_STATE pState);

        /// <summary>
        /// The enable flag is a byte, not bool, so it crosses as one byte rather than the four-byte
        /// BOOL that bool arguments elsewhere in this class use.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_EnableGPIPort([In]IntPtr readerHandle, [In]UInt32 portNumber, [In] byte gpiEnable);

        // Singulation Control APIs - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetSingulationControl([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out]ref SINGULATION_CONTROL pSingulationControl);

        /// <summary>
        /// Declared input-only, as a setter, while RFID_GetSingulationControl above marshals the
        /// same struct both ways; reading with the getter and passing the struct back keeps the
        /// fields the caller did not change.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetSingulationControl([In]IntPtr readerHandle, [In]UInt16 antennaID, [In]ref SINGULATION_CONTROL pSingulationControl);

        // RF Control - RF Mode APIs - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRFMode([In]IntPtr readerHandle, [In]UInt16 antennaID, [In, Out]ref UInt32 pRfModeTableIndex, [In, Out]ref UInt32 pTari);

        /// <summary>
        /// Takes by value the same index and tari pair that RFID_GetRFMode writes through its ref
        /// arguments, per antenna.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetRFMode([In] IntPtr readerHandle, [In]UInt16 antennaID, [In]UInt32 rfModeTableIndex, [In]UInt32 tari);


        // Event Notification Module APIs - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_RegisterEventNotification([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, [In] IntPtr notifyObject);

        /// <summary>
        /// Takes only the event type, not the notify object given to
        /// RFID_RegisterEventNotification, so a registration is identified here by handle and event
        /// type.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeregisterEventNotification([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType);

        /// <summary>
        /// The IntPtr goes by value, so the native side can only write into memory the caller
        /// already allocated and passes in; that buffer must fit the data for the requested event
        /// type.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetEventData([In] IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, [Out] IntPtr pEventData);
        // Prefilter APIs - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_AddPreFilter([In]IntPtr readerHandle, [In]UInt16 antennaID, [In]IntPtr lpPreFilter, [In, Out]ref UInt32 pFilterIndex);

        /// <summary>
        /// filterIndex is the value that RFID_AddPreFilter wrote back through pFilterIndex for the
        /// same antenna.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeletePreFilter([In]IntPtr readerHandle, [In]UInt16 antennaID, [In]UInt32 filterIndex);

        //Tag Operations APIs - Methodology

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTagStorageSettings([In] IntPtr readerHandle, [In] ref TAG_STORAGE_SETTINGS lpTagStorageSettings);

        /// <summary>
        /// Pairs with RFID_SetTagStorageSettings above; both use the same struct, here marshalled
        /// both ways so the caller's copy receives the reader's current settings.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetTagStorageSettings([In] IntPtr readerHandle, [In, Out] ref TAG_STORAGE_SETTINGS lpTagStorageSettings);

        /// <summary>
        /// Returns a raw unmanaged tag buffer, not an RFIDResults code; the garbage collector does
        /// not track it, so every pointer obtained here needs a matching RFID_DeallocateTag call
        /// with the same reader handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern IntPtr RFID_AllocateTag([In] IntPtr readerHandle);

        /// <summary>
        /// Releases one buffer from RFID_AllocateTag; the pointer must not be used again after this
        /// call.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpTagData);


        /// <summary>
        /// Filter, antenna and trigger settings are raw pointers, so the caller marshals each
        /// structure into unmanaged memory, keeps it alive until this returns and releases it
        /// afterwards; RFID_StopInventory below ends the operation started here.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformInventory([In] IntPtr readerHandle, [In]IntPtr lpPostFilter, [In]IntPtr lpAntennaInfo, [In]IntPtr lpTriggerInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Takes only the handle, so it ends whatever inventory RFID_PerformInventory started on
        /// that reader.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopInventory([In] IntPtr readerHandle);

        /// <summary>
        /// lpTagData is passed by value, so one read tag is written into the buffer the caller
        /// supplies, such as one returned by RFID_AllocateTag.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetReadTag([In]IntPtr readerHandle, [Out] IntPtr lpTagData);


        /// <summary>
        /// The entry point is the method name as written, so the lowercase prefix must match the
        /// library's export exactly. The caller passes an array at least tagCountRequested long;
        /// the native side fills pointers into it and sets tagCountReturned. For example,
        /// requesting 10 with a 10-slot array and getting back 3 means only slots 0 to 2 hold tag
        /// pointers.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_GetReadTags([In]IntPtr readerHandle, [In] UInt32 tagCountRequested, [Out] IntPtr[] lpTagDataArray, [In, Out] ref UInt32 tagCountReturned);

        /// <summary>
        /// Takes an array of tag pointers and a count, the same shape rfid_GetReadTags fills, so
        /// the returned count can be passed here to release just the filled slots.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults rfid_DeallocateTags([In]IntPtr readerHandle, [In] IntPtr[] lpTagDataArray, [In]UInt32 tagCount);

        /// <summary>
        /// Takes only the handle and a reserved pointer, so it applies to the reader's whole stored
        /// tag set rather than one tag.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PurgeTags([In] IntPtr readerHandle, [In]IntPtr rsvd);

        /// <summary>
        /// Access calls from here down share one shape: a pointer to the tag ID bytes plus its
        /// length, a ref parameter struct, and raw filter and antenna pointers; the read result is
        /// written into the caller's lpTagData buffer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Read([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]ref READ_ACCESS_PARAMS lpReadAccessParams, [In]IntPtr lpAccessFilter,
            [In]IntPtr lpAntennaInfo, [Out] IntPtr lpTagData, [In]IntPtr rsvd);

        /// <summary>
        /// Shares RFID_Read's tag ID and filter arguments but has no tag data output, so only the
        /// result code reports the outcome.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Write([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]ref WRITE_ACCESS_PARAMS lpWriteAccessParams, [In]IntPtr lpAccessFilter,
            [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// The tag ID and both password writers below share one parameter struct type and, unlike
        /// RFID_Write, take no access filter pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteTagID([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS lpWriteSpecificFieldAccessParams,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Same signature as RFID_WriteTagID, differing only in the native entry it binds to.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteKillPassword([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS lpWriteSpecificFieldAccessParams,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Same signature as RFID_WriteKillPassword; only the entry point differs.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_WriteAccessPassword([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref WRITE_SPECIFIC_FIELD_ACCESS_PARAMS lpWriteSpecificFieldAccessParams,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Uses its own KILL_ACCESS_PARAMS struct but the same tag ID, filter and antenna arguments
        /// as the other access calls.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Kill([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref KILL_ACCESS_PARAMS lpKillParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Lock settings travel in LOCK_ACCESS_PARAMS, passed as a ref struct like the other access
        /// parameters.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Lock([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref LOCK_ACCESS_PARAMS lpLockAccessParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Takes the same WRITE_ACCESS_PARAMS struct as RFID_Write, so one filled struct can be
        /// sent through either entry.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockWrite([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref WRITE_ACCESS_PARAMS lpWriteAccessParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Follows the shared access-call shape with a BLOCK_ERASE_ACCESS_PARAMS struct.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockErase([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref BLOCK_ERASE_ACCESS_PARAMS lpBlkEraseAccessParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Follows the shared access-call shape with a RECOMMISSION_ACCESS_PARAMS struct.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Recommission([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref RECOMMISSION_ACCESS_PARAMS lpRecommisionAccessParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Unlike the other writers, this also takes an output tag buffer, so the caller must
        /// supply lpTagData as it does for RFID_Read.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_BlockPermalock([In] IntPtr readerHandle, [In] IntPtr pTagID,
             [In] UInt32 tagIDLength, [In]ref BLOCK_PERMALOCK_ACCESS_PARAMS lpBlockPermalockAccessParams, [In]IntPtr lpAccessFilter,
             [In]IntPtr lpAntennaInfo, [Out] IntPtr lpTagData, [In]IntPtr rsvd);

        //Access Operation Sequence API - Methodology
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_InitializeAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// Operations are added one at a time after RFID_InitializeAccessSequence; the index
        /// written back through opIndex is the value RFID_DeleteOperationFromAccessSequence
        /// expects.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_AddOperationToAccessSequence([In] IntPtr readerHandle, [In] ref OP_CODE_PARAMS lpOpCodeParams, [In, Out] ref UInt32 opIndex);

        /// <summary>
        /// opCodeIndex is an index returned by an earlier RFID_AddOperationToAccessSequence on the
        /// same handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] UInt32 opCodeIndex);

        /// <summary>
        /// Closes the sequence that RFID_InitializeAccessSequence opened on this handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_DeinitializeAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// Runs the operations added since initialization, with the same raw filter, antenna and
        /// trigger pointer arguments as RFID_PerformInventory.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformAccessSequence([In] IntPtr readerHandle, [In] IntPtr lpAccessFilter, [In] IntPtr lpAntennaInfo, [In] IntPtr lpTriggerInfo, [In] IntPtr rsvd);

        /// <summary>
        /// Takes only the handle, ending the sequence that RFID_PerformAccessSequence started.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopAccessSequence([In] IntPtr readerHandle);

        /// <summary>
        /// Reports two counts through ref arguments; the pair describes the most recent access run
        /// on this handle.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetLastAccessResult([In] IntPtr readerHandle, [In, Out] ref UInt32 pSuccessCount, [In, Out] ref UInt32 pFailureCount);

        //Reader Management APIs - Methodology
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_Login([In, Out] ref IntPtr readerManagementHandle, [In]IntPtr lpLoginInfo, [In] READER_TYPE readerType, [In] bool secureMode, [In]IntPtr rsvd);

        /// <summary>
        /// Takes the management handle that RFID_Login wrote through its ref argument, not a device
        /// handle from RFID_Connect.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Logout([In]IntPtr readerManagementHandle);

        /// <summary>
        /// status is a bool, so it crosses as a four-byte BOOL; enabling or disabling is per
        /// antenna through antennaID.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_EnableReadPoint([In] IntPtr readerManagementHandle, [In] UInt16 antennaID, [In] bool status);

        /// <summary>
        /// Reads back the flag RFID_EnableReadPoint sets, through a ref BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetReadPointStatus([In] IntPtr readerManagementHandle, [In] UInt16 antennaID, [In, Out] ref bool pStatus);

        /// <summary>
        /// ANTENNA_MODE crosses by value here and by ref in RFID_GetAntennaMode below, where the
        /// native side writes the current mode back.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetAntennaMode([In] IntPtr readerManagementHandle, [In] ANTENNA_MODE antennaMode);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetAntennaMode([In] IntPtr readerManagementHandle, [In, Out] ref ANTENNA_MODE pAntennaMode);

        /// <summary>
        /// With CharSet.Auto, the two string arguments are marshalled as wide strings on Windows
        /// NT-family and CE platforms.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ExportProfileToReader([In] IntPtr readerManagementHandle, [In] string pProfileName, [In] string pProfilePath, [In] bool activation);

        /// <summary>
        /// Same string arguments as RFID_ExportProfileToReader, without the activation flag.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_ImportProfileFromReader([In] IntPtr readerManagementHandle, [In] string pProfileName, [In] string pProfilePath);

        /// <summary>
        /// Lowercase entry name must match the export exactly; the list is returned by filling the
        /// caller's PROFILE_LIST_PRIVATE struct in place.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults rfid_GetProfileList([In] IntPtr readerManagementHandle, [In, Out] ref PROFILE_LIST_PRIVATE pProfileListPrivate);

        /// <summary>
        /// Takes a profile name as a string, marshalled by CharSet.Auto as in the export and import
        /// calls.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetActiveProfile([In] IntPtr readerManagementHandle, [In] string pProfileName);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_DeleteProfile([In] IntPtr readerManagementHandle, [In] string pProfileName);

        /// <summary>
        /// Unlike the firmware and config updaters below, which take a file name, this takes a
        /// LOGIN_INFO struct by ref.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateSoftware([In] IntPtr readerManagementHandle, [In] ref LOGIN_INFO pLoginInfo);

        /// <summary>
        /// Takes a file name string; RFID_GetUpdateStatus below reports progress through its own
        /// struct.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateRadioFirmware([In] IntPtr readerManagementHandle, [In] string pFileName);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_UpdateRadioConfig([In] IntPtr readerManagementHandle, [In] string pFileName);

        /// <summary>
        /// Fills the caller's UPDATE_STATUS in place, so repeated calls can poll the progress of an
        /// update started above.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetUpdateStatus([In] IntPtr readerManagementHandle, [In, Out] ref UPDATE_STATUS lpStatus);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_Restart([In] IntPtr readerManagementHandle);

        /// <summary>
        /// Reads the reader's clock into the caller's SYSTEMTIME; RFID_SetLocalTime below sends the
        /// same struct type input-only.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLocalTime([In] IntPtr readerManagementHandle, [In, Out] ref SYSTEMTIME lpSystemTime);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetLocalTime([In] IntPtr readerManagementHandle, [In] ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// Fills TIME_ZONE_LIST_PRIVATE in place; RFID_SetTimeZone below selects an entry by a
        /// 16-bit index.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetTimeZoneList([In] IntPtr readerManagementHandle, [In, Out] ref TIME_ZONE_LIST_PRIVATE lpTimeZoneList);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTimeZone([In] IntPtr readerManagementHandle, [In] UInt16 timeZoneIndex);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetUSBOperationMode([In] IntPtr readerManagementHandle, [In, Out] ref USB_OPERATION_INFO pUSBOperationInfo);

        /// <summary>
        /// Unlike most setters here, the struct is marshalled both ways, so the native side can
        /// write values back into the caller's USB_OPERATION_INFO.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetUSBOperationMode([In] IntPtr readerManagementHandle, [In, Out] ref USB_OPERATION_INFO pUSBOperationInfo);

        /// <summary>
        /// The debounce time comes back as an unsigned 32-bit value; RFID_SetGPIDebounceTime below
        /// sends one by value.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetGPIDebounceTime([In] IntPtr readerManagementHandle, [In, Out] ref UInt32 pDebounceTime, [In]IntPtr rsvd);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetGPIDebounceTime([In] IntPtr readerManagementHandle, [In] UInt32 debounceTime, [In]IntPtr rsvd);

        /// <summary>
        /// LED settings go input-only by ref in LED_INFO.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetUserLED([In] IntPtr readerManagementHandle, [In] ref LED_INFO lpLedInfo);

        /// <summary>
        /// Get fills READER_INFO in place, and RFID_SetReaderInfo below sends the same struct
        /// input-only, so read, edit and write back to keep unchanged fields.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetReaderInfo([In] IntPtr readerManagementHandle, [In, Out] ref READER_INFO lpReaderInfo);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetReaderInfo([In] IntPtr readerManagementHandle, [In] ref READER_INFO lpReaderInfo);

        /// <summary>
        /// The handle parameter is named for a device handle, unlike the management calls around
        /// it; the power state crosses as a four-byte BOOL.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetRadioPowerState([In] IntPtr m_hReaderHandle, [In, Out] ref bool pPowerState);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetRadioPowerState([In] IntPtr m_hReaderHandle, [In] bool powerState);

        /// <summary>
        /// Battery status is returned by filling the caller's struct in place.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetSledBatteryStatus([In] IntPtr m_hReaderHandle, [In, Out] ref SLED_BATTERY_STATUS lpSledBatterySt);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetSystemInfo([In] IntPtr readerManagementHandle, [In, Out] ref READER_SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Health is queried for one SERVICE_ID at a time and written into the caller's
        /// HEALTH_STATUS.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetHealthStatus([In] IntPtr readerManagementHandle, [In] SERVICE_ID serviceID, [In, Out] ref HEALTH_STATUS healthStatus, [In] IntPtr rsvd);

        /// <summary>
        /// Get fills the config in place; RFID_SetLLRPConnectionConfig below sends the same struct
        /// input-only.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLLRPConnectionConfig([In] IntPtr readerManagementHandle, [In, Out] ref LLRP_CONNECTION_CONFIG lpLLRPConnectionConfig);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_SetLLRPConnectionConfig([In] IntPtr readerManagementHandle, [In] ref LLRP_CONNECTION_CONFIG lpLLRPConnectionConfig);

        /// <summary>
        /// Takes only the management handle and a reserved pointer;
        /// RFID_DisconnectLLRPConnectionFromReader below ends the connection started here.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_InitiateLLRPConnectionFromReader([In] IntPtr readerManagementHandle, [In] IntPtr rsvd);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_DisconnectLLRPConnectionFromReader([In] IntPtr readerManagementHandle);

        // Misc APIs
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetTraceLevel([In]IntPtr readerHandle, [In]UInt32 traceLevel);

        /// <summary>
        /// Returns the description directly as a string, whereas rfid_GetErrorDescription below
        /// fills an ERROR_DESC struct instead.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern string RFID_GetErrorDescription([In] RFIDResults errorCode);

        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults rfid_GetErrorDescription([In] RFIDResults errorCode, [In, Out] ref ERROR_DESC lpErrorDesc);

        /// <summary>
        /// Error details are written into the caller's ERROR_INFO, per reader handle.
        /// </summary>
        [DllImport(RFIDLibraryName, CharSet = CharSet.Auto)]
        internal static extern RFIDResults RFID_GetLastErrorInfo([In] IntPtr readerHandle, [In, Out] ref ERROR_INFO lpErrorInfo);

        // NXP Tag Handling APIs
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPSetEAS([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]ref NXP_SET_EAS_PARAMS lpSetEASParams, [In]IntPtr lpAccessFilter,
            [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Follows the shared access-call shape with its own parameter struct.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPReadProtect([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]ref NXP_READ_PROTECT_PARAMS lpNXPReadProtectParams, [In]IntPtr lpAccessFilter,
            [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Takes no tag ID or access filter, unlike the other tag commands here, only the parameter
        /// struct and antenna pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPResetReadProtect([In] IntPtr readerHandle,
            [In]ref NXP_RESET_READ_PROTECT_PARAMS lpNXPResetReadProtectParams, [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd);

        /// <summary>
        /// Besides the shared access arguments, this takes a tag data pointer.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_NXPChangeConfig([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]ref NXP_CHANGE_CONFIG_PARAMS lpNXPResetReadProtectParams, [In]IntPtr lpAccessFilter,
            [In]IntPtr lpAntennaInfo, [In]IntPtr lpTagData, [In]IntPtr rsvd);


        /// <summary>
        /// Reads the index into a ref UInt16; RFID_SetDutyCycle below takes an index of the same
        /// type by value.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_GetDutyCycle([In] IntPtr readerHandle, [In, Out] ref UInt16 pDutyCycleIndex,
            [In] IntPtr rsvd);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_SetDutyCycle([In] IntPtr readerHandle, [In] UInt16 dutyCycleIndex,
            [In] IntPtr rsvd);

        /// <summary>
        /// Takes a tag ID pointer and its length like the access calls; RFID_StopTagLocationing
        /// below ends it.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformTagLocationing([In] IntPtr readerHandle, [In] IntPtr pTagID,
            [In] UInt32 tagIDLength, [In]IntPtr lpAntennaInfo, [In]IntPtr rsvd, [In]IntPtr rsvd1);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopTagLocationing([In] IntPtr readerHandle);

        /// <summary>
        /// Takes antenna and trigger pointers like RFID_PerformInventory; RFID_StopNXPEASScan below
        /// ends the scan.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformNXPEASScan([In] IntPtr readerHandle, [In]IntPtr lpAntennaInfo,
            [In]IntPtr lpTriggerInfo, [In]IntPtr rsvd);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopNXPEASScan([In] IntPtr readerHandle);

        /// <summary>
        /// The vendor-specific commands from here down omit [In] and [Out]; that changes nothing,
        /// since by-value arguments marshal in by default and a bare ref struct marshals both ways.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeWordLock(IntPtr readerHandle, 
            IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_CHANGE_WORDLOCK_PARAMS lpChangeWordLockParams, 
            IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeBlockLock(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_CHANGE_BLOCKLOCK_PARAMS lpChangeBlockLockParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        /// <summary>
        /// Returns data through lpTagData, so the caller supplies a tag buffer as for RFID_Read.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuReadBlockLock(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_READ_BLOCKLOCK_PARAMS lpReadBlockLockParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpTagData, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuChangeBlockOrAreaGroupPassword(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS lpChangeBlockOrAreaGroupPasswordParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        /// <summary>
        /// Also takes a tag data buffer, like the block-lock reader above.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuBurstWrite(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_BURST_WRITE_PARAMS lpBurstWriteParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpTagData, IntPtr lpReserved);

        /// <summary>
        /// Takes a tag data buffer like the burst writer above.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuBurstErase(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_BURSTERASE_PARAMS lpBurstEraseParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpTagData, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaReadLock(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_AREA_READLOCK_PARAMS lpAreaReadLockParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaWriteLock(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_AREA_WRITELOCK_PARAMS lpAreaWriteLockParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_FujitsuAreaWriteLockWOPassword(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS lpAreaWriteLockWOPasswordParams, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpReserved);

        /// <summary>
        /// Read variant that writes into a caller-supplied tag buffer; the matching writer below
        /// has none.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ImpinjQTRead(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref IMPINJ_QT_READ_PARAMS lpImpinjQTReadParamsStruct, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpTagData, IntPtr lpReserved);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_ImpinjQTWrite(IntPtr readerHandle, IntPtr pTagID, UInt32 tagIDLength, ref IMPINJ_QT_WRITE_PARAMS lpImpinjQTWriteParamsStruct, IntPtr lpAccessFilter, IntPtr lpAntennaInfo, IntPtr lpRsvd);

        /// <summary>
        /// Parameters and trigger settings are raw pointers the caller marshals;
        /// RFID_StopPortalDirectionality below ends the operation.
        /// </summary>
        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_PerformPortalDirectionality(IntPtr readerHandle, IntPtr lpPortalDirectionalityParams, IntPtr lpTriggerInfo, IntPtr rsvd, IntPtr rsvd1);

        [DllImport(RFIDLibraryName)]
        internal static extern RFIDResults RFID_StopPortalDirectionality(IntPtr readerHandle);

        /// <summary>
        /// The Windows CE core system library; the imports below return Win32 codes and handles
        /// rather than RFIDResults. WaitForMultipleObjects returns WAIT_OBJECT_0 plus the index of
        /// the signaled handle when fWaitAll is false, so with three handles and the second
        /// signaled it returns 1; it returns WAIT_TIMEOUT when dwMilliseconds elapses.
        /// </summary>
        const string LibraryName = "Coredll.dll";
 
        /// <summary>
        /// WaitForMultipleObjects - Native C++ call.
        /// </summary>
        /// <param name="nCount">the nCount.</param>
        /// <param name="lpHandles">the lpHandles.</param>
        /// <param name="fWaitAll">Wait for all flag.</param>
        /// <param name="dwMilliseconds">Time in ms for wait.</param>
        /// <returns>WAIT_TIMEOUT or WAIT_OBJECT_0.</returns>
        [DllImport(LibraryName, SetLastError = true)]
        internal static extern uint  WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds);

        /// <summary>
        /// By Win32 rules, passZero is the security attributes pointer, nonzero manualReset keeps
        /// the event signaled until reset, nonzero initState starts it signaled, and the returned
        /// handle is released with CloseHandle below.
        /// </summary>
        [DllImport(LibraryName)]
        internal static extern IntPtr CreateEvent(IntPtr passZero, int manualReset, int initState, string name);

        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error report the failure reason after a
        /// zero return.
        /// </summary>
        [DllImport(LibraryName, SetLastError = true)]
        internal static extern int EventModify(IntPtr hEvent, EventAction action);

        /// <summary>
        /// Returns WAIT_OBJECT_0 once the handle is signaled or WAIT_TIMEOUT after dwMilliseconds.
        /// </summary>
        [DllImport(LibraryName, SetLastError = true)]
        internal static extern uint WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds);

        /// <summary>
        /// Releases a handle from CreateEvent; SetLastError = true keeps the failure reason
        /// readable through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport(LibraryName, SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);

        #endregion
    };
}
