/*
 * Wraps the native FusionInterface.dll WLAN library through P/Invoke. It converts the library's
 * integer status codes into FusionResults, and its raw structures and buffers into managed
 * adapter, profile, SSID and NDIS objects. Callers first get a context handle from
 * OpenThreadHandle, which hands every instance the same static handle and tracks how many clients
 * hold it. They pass that handle by ref to the other methods and release it with
 * CloseThreadHandle. List queries borrow an unmanaged buffer from the target list object, let the
 * native call fill it, unmarshal it and free it. Most wrappers pass a non-success result to
 * FusionMarshal.CheckResults, while some return the raw result or turn exceptions into
 * OperationFailureException.
 */
using System;
using System.Runtime.InteropServices;

using Symbol.Fusion.Radio;
using Symbol.Wireless;
using static Symbol.Marshaller.DCS;

namespace Symbol.Fusion.WLAN
{
    /// <summary>
    /// Instances differ only in their Action object. The context handle, its creation flag and its
    /// client count are static, so every instance opens, shares and closes one handle.
    /// </summary>
    internal class WLANMarshal
    {	
		#region Constants

        /// <summary>
        /// Size limits for strings, keys and buffers exchanged with the native library. Several
        /// match literals used further down: MAC_ADDRESS (6) is the BSSID byte count,
        /// MAX_COUNTRY_CODE_LENGTH (4) is the country-code builder capacity, and
        /// MAX_GUID_STRING_LENGTH (40) times WCHAR_SIZE (2) gives the 80-byte buffer that receives
        /// a new profile ID.
        /// </summary>
        internal const int MAX_PROFILE_NAME_LENGTH				= 64;	
		internal const int MAX_GUID_STRING_LENGTH				= 40;
		internal const int MAX_SSID_LENGTH						= 33;
        internal const int MAX_COUNTRY_CODE_LENGTH				= 4;
        internal const int MAX_PATH_LENGTH						= 256;
        internal const int MAX_FILE_NAME_LENGTH					= 256;
		internal const int MANUFACTURE_DATE						= 128;
		internal const int HARDWARE_REVISION					= 128;
		internal const int CARD_INFORMATION_STRUCT_VERSION		= 128;
		internal const int MAC_ADDRESS							= 6;
		internal const int MAX_KEY_LENGTH_40_BIT				= 5;
        internal const int MAX_KEY_LENGTH_104_BIT				= 13;
        internal const int MAX_WEP_PASSPHRASE_LENGTH			= 33;
	    internal const int MAX_WEP_40_BIT_HEX_LENGTH			= 5;
        internal const int MAX_WEP_104_BIT_HEX_LENGTH			= 13;
		internal const int MAX_WPA_HEX_LENGTH					= 32;
		internal const int MAX_WPA_PASSPHRASE_LENGTH			= 64;
		internal const int MAX_WPA2_HEX_LENGTH					= 32;
        internal const int MAX_WPA2_PASSPHRASE_LENGTH			= 64;
		internal const int MAX_PASSPHRASE_LENGTH				= 64;
        internal const int MAX_KEY_LENGTH						= 65;
		internal const int MAX_WAPI_HEX_LENGTH					= 16;
		internal const int MAX_WAPI_PASSPHRASE_LENGTH			= 64;
        internal const int MAX_IP_ADDRESS_LENGTH				= 16;
		internal const int MAX_HASH_LENGTH						= 65;
		internal const int MAX_CERT_FNAME_LENGTH				= 65;

		internal const int MAX_USERNAME_LENGTH					= 160;
		internal const int MAX_PASSWORD_LENGTH					= 160;
		internal const int MAX_DOMAINNAME_LENGTH				= 160;

		internal const int MAX_USERNAME_LENGTH_NEW				= 64;
		internal const int MAX_PASSWORD_LENGTH_NEW				= 64;
		internal const int MAX_DOMAINNAME_LENGTH_NEW			= 64;

		internal const int MAX_REMOTE_USER_NAME_LEN				= 64;
	    internal const int MAX_REMOTE_PASSWORD_LEN				= 64;
	    internal const int MAX_REMOTE_SERVER_NAME_LEN			= 64;
	    internal const int MAX_SERVER_CERT_PATH_LEN				= 128;
		
		internal const int MAX_TIME_STR_LEN						= 6;
        /// <summary>
        /// Upper bounds on the lists the native library reports: 64 profiles, 8 adapters and 64
        /// SSIDs.
        /// </summary>
        internal const int MAX_WLAN_PROFILES				    = 64;
        internal const int MAX_WLAN_ADAPTERS                    = 8;
        internal const int MAX_SSIDS                            = 64;

        /// <summary>
        /// Byte sizes of a native DWORD and a native wide character, for sizing buffers and offsets
        /// by hand.
        /// </summary>
        internal const int DWORD_SIZE                           = 4;
        internal const int WCHAR_SIZE                           = 2;
		#endregion

        /// <summary>
        /// Every import names its native export explicitly and returns an int status, which the
        /// wrappers cast to FusionResults. The context handle always goes by ref, so the native
        /// side receives the caller's handle by address.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceCancelWLANConnectionPersistence")]
        private static extern int FusionInterfaceCancelWLANConnectionPersistence(ref FINTRF_CONTEXTHANDLE contextHandle);

        /// <summary>
        /// Both profile-creation exports write the new profile's ID as a wide-character string into
        /// the caller-supplied ipPID buffer, which the wrappers read back with PtrToStringUni.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceCreateWLANAdhocProfile_Fusion_H_3_40_and_X_2_0")]
        private static extern int FusionInterfaceCreateWLANAdhocProfile_Fusion_H_3_40_and_X_2_0(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_BasicWLANProfileData basicWLANProfileData, ref FINTRF_StaticIPSettings_Fusion_v3_0 staticIPSettings, ref FINTRF_EncryptionAlgorithm encryptionAlgo, uint AESAllowMixedMode, uint AllowMixedMode, uint performanceSetting, uint dwChannel, IntPtr ipPID);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceCreateWLANInfrastructureProfile_Fusion_H_3_40_and_X_2_0")]
        private static extern int FusionInterfaceCreateWLANInfrastructureProfile_Fusion_H_3_40_and_X_2_0(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_BasicWLANProfileData basicWLANProfileData, ref FINTRF_StaticIPSettings_Fusion_v3_0 staticIPSettings, ref FINTRF_EncryptionAlgorithm encryptionAlgo, uint AESAllowMixedMode, uint AllowMixedMode, uint SecurityType, uint CCXFlags, int dwAllowFastRoaming, uint performanceSetting, ref FINTRF_AuthenticationSettings authenticationSettings, IntPtr ipPID);

		/// <summary>
		/// Fills an unmanaged buffer that the caller allocated. The list object that allocated it
		/// knows its layout and unmarshals it afterwards.
		/// </summary>
		[DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANProfiles")]
		private static extern int FusionInterfaceGetWLANProfiles(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pWLANProfileList);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANProfileAttributes")]
        private static extern int FusionInterfaceSetWLANProfileAttributes(ref FINTRF_CONTEXTHANDLE contextHandle, string szProfileID,
                                                                        uint dwSSIDPriority, uint dwOperationalStatus);

		[DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceDeleteWLANProfile")]
		private static extern int FusionInterfaceDeleteWLANProfile(ref FINTRF_CONTEXTHANDLE contextHandle, string szProfileID);
	
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceDeleteAllWLANProfiles")]
        private static extern int FusionInterfaceDeleteAllWLANProfiles(ref FINTRF_CONTEXTHANDLE contextHandle);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceConnectToWLANProfile")]
        private static extern int FusionInterfaceConnectToWLANProfile(ref FINTRF_CONTEXTHANDLE contextHandle, string szProfileID, uint dwPersistent);


        /// <summary>
        /// Same buffer convention as FusionInterfaceGetWLANProfiles, here for the adapter ID list.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapters")]
        private static extern int FusionInterfaceGetWLANAdapters(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pAdapterIDList);

        /// <summary>
        /// Power state and signal values come back through out parameters, so the managed caller
        /// needs no initial value.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapterPowerState")]
        private static extern int FusionInterfaceGetWLANAdapterPowerState(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, out uint pdwPowerStatus);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANAdapterPowerState")]
        private static extern int FusionInterfaceSetWLANAdapterPowerState(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, uint pdwPowerStatus);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapterInfo")]
        private static extern int FusionInterfaceGetWLANAdapterInfo(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, ref FINTRF_AdapterInfo adapterInfo);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetActiveWLANProfile")]
        private static extern int FusionInterfaceGetActiveWLANProfile(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, ref FINTRF_WLANProfileIdentity profileIdentity);


        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceRenewWLANIP")]
        private static extern int FusionInterfaceRenewWLANIP(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANSignalStrength")]
        private static extern int FusionInterfaceGetWLANSignalStrength(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, out uint pdwSignalStrength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANSignalQuality")]
        private static extern int FusionInterfaceGetWLANSignalQuality(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, out uint pdwSignalQuality);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANSSID")]
        private static extern int FusionInterfaceGetWLANSSID(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterID, ref NDIS_802_11_SSID SSID);


        /// <summary>
        /// The three SSID-list exports share one shape: a buffer to fill, the adapter handle and,
        /// for access points and peers, an SSID string to filter by.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANSSIDs")]
        private static extern int FusionInterfaceGetWLANSSIDs(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pSSIDList, uint nAdapterHandle);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAccessPoints")]
        private static extern int FusionInterfaceGetWLANAccessPoints(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pSSIDList, uint nAdapterHandle, string SSID);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANPeers")]
        private static extern int FusionInterfaceGetWLANPeers(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pSSIDList, uint nAdapterHandle, string SSID);

        /// <summary>
        /// The get and set pairs from here on pass simple on/off or numeric settings as uint. The
        /// getters take a ref uint that the wrapper pre-initialises, and the setters take the value
        /// directly.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapterRFBand")]
        private static extern int FusionInterfaceGetWLANAdapterRFBand(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, ref uint dwRFBand);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANAdapterRFBand")]
        private static extern int FusionInterfaceSetWLANAdapterRFBand(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, uint RFBand);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapter80211dStatus")]
        private static extern int FusionInterfaceGetWLANAdapter80211dStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANAdapter80211dStatus")]
        private static extern int FusionInterfaceSetWLANAdapter80211dStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, uint Enabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetIPManagementStatus")]
        private static extern int FusionInterfaceGetIPManagementStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetIPManagementStatus")]
        private static extern int FusionInterfaceSetIPManagementStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, uint Enabled);
        
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetAutoTimeConfigStatus")]
        private static extern int FusionInterfaceGetAutoTimeConfigStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetAutoTimeConfigStatus")]
        private static extern int FusionInterfaceSetAutoTimeConfigStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, uint Enabled);

        /// <summary>
        /// The StringBuilder acts as the output buffer, and its capacity bounds how many characters
        /// the native side may write.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANAdapterCountryCode")]
        private static extern int FusionInterfaceGetWLANAdapterCountryCode(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, System.Text.StringBuilder szCountryCode);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANAdapterCountryCode")]
        private static extern int FusionInterfaceSetWLANAdapterCountryCode(ref FINTRF_CONTEXTHANDLE contextHandle, uint nAdapterHandle, string CountryCode);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceDataExportWLANProfiles")]
        private static extern int FusionInterfaceDataExportWLANProfiles(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ExportProfile expProfile);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceDataImportWLANProfiles")]
        private static extern int FusionInterfaceDataImportWLANProfiles(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ImportProfile impProfile);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceUserCredentialWLANOverride_3")]
        private static extern int FusionInterfaceUserCredentialWLANOverride_3(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_UserCredential_3 credentials);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceUserCredentialWLANReset")]
        private static extern int FusionInterfaceUserCredentialWLANReset(ref FINTRF_CONTEXTHANDLE contextHandle);

        /// <summary>
        /// Six overloads bind the one native export FusionInterfaceGetNDISData. They differ only in
        /// how the third argument is marshaled: a raw pointer, a byte array, a single uint, or one
        /// of three structures. dwDataLength is passed by ref in every overload, so the native side
        /// can report the size it used.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, IntPtr pData, ref uint dwDataLength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, byte[] data, ref uint dwDataLength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, ref uint dwData, ref uint dwDataLength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, ref NDIS_802_11_CONFIGURATION configuration, ref uint dwDataLength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, ref NDIS_802_11_SSID configuration, ref uint dwDataLength);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetNDISData")]
        private static extern int FusionInterfaceGetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, ref NDIS_802_11_STATISTICS configuration, ref uint dwDataLength);

        /// <summary>
        /// The set export takes the data length by value, unlike the get overloads.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetNDISData")]
        private static extern int FusionInterfaceSetNDISData(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwOID, IntPtr pData, uint dwDataLength);


        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANConnectionStatus")]
        private static extern int FusionInterfaceGetWLANConnectionStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle);


        /// <summary>
        /// IPv6 is the one flag exchanged as a signed int rather than a uint.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetIPv6")]
        private static extern int FusionInterfaceGetIPv6(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, ref int bEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetIPv6")]
        private static extern int FusionInterfaceSetIPv6(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, int bEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceResetIPv6")]
        private static extern int FusionInterfaceResetIPv6(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetPACAutoRefreshingStatus")]
        private static extern int FusionInterfaceGetPACAutoRefreshingStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetPACAutoRefreshingStatus")]
        private static extern int FusionInterfaceSetPACAutoRefreshingStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetPACAutoProvisioningStatus")]
        private static extern int FusionInterfaceGetPACAutoProvisioningStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetPACAutoProvisioningStatus")]
        private static extern int FusionInterfaceSetPACAutoProvisioningStatus(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetWLANManagement")]
        private static extern int FusionInterfaceGetWLANManagement(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, ref uint WLANManagementState);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetWLANManagement")]
        private static extern int FusionInterfaceSetWLANManagement(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint WLANManagementState);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetPreAuthenticationState")]
        private static extern int FusionInterfaceGetPreAuthenticationState(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, ref uint dwEnabled);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetPreAuthenticationState")]
        private static extern int FusionInterfaceSetPreAuthenticationState(ref FINTRF_CONTEXTHANDLE contextHandle, uint dwAdapterHandle, uint dwEnabled);

        /// <summary>
        /// The optimize-radio, FIPS and RF-band exports carry the adapter handle inside their
        /// structure. The get variants pass it by ref to be filled, and the set variants pass it by
        /// value.
        /// </summary>
        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetOptimizeRadio")]
        private static extern int FusionInterfaceGetOptimizeRadio(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_OptimizeRadio_1 optimizeRadio);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetOptimizeRadio")]
        private static extern int FusionInterfaceSetOptimizeRadio(ref FINTRF_CONTEXTHANDLE contextHandle, FINTRF_OptimizeRadio_1 optimizeRadio);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetFIPSMode")]
        private static extern int FusionInterfaceGetFIPSMode(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_FipsMode_1 FIPSMode);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetFIPSMode")]
        private static extern int FusionInterfaceSetFIPSMode(ref FINTRF_CONTEXTHANDLE contextHandle, FINTRF_FipsMode_1 FIPSMode);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceGetRFBandAndChannels")]
        private static extern int FusionInterfaceGetRFBandAndChannels(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_RFBand_Channel_1 RFBandAndChannels);

        [DllImport("FusionInterface.dll", EntryPoint="FusionInterfaceSetRFBandAndChannels")]
        private static extern int FusionInterfaceSetRFBandAndChannels(ref FINTRF_CONTEXTHANDLE contextHandle, FINTRF_RFBand_Channel_1 RFBandAndChannels);

		/// <summary>
		/// The one context handle shared by all WLANMarshal instances.
		/// </summary>
		private static FINTRF_CONTEXTHANDLE	m_ThreadHandle;
		/// <summary>
		/// Set by the first constructor, so the handle struct is created only once.
		/// </summary>
		private static bool					m_bThreadHandleCreated;
		/// <summary>
		/// Number of OpenThreadHandle calls not yet matched by CloseThreadHandle. The actual open
		/// happens on the step from 0 to 1, and the actual close on the step from 1 to 0.
		/// </summary>
		private static int					ThreadHandleClientCount;
		/// <summary>
		/// Per-instance object that performs the real open and close of the shared handle.
		/// </summary>
		private Action					m_Action;

        /// <summary>
        /// Stores the Action. Only the first construction creates the shared handle struct; later
        /// instances reuse it and leave it and the client count untouched.
        /// </summary>
        public WLANMarshal(Action action)
        {
			m_Action			= action;

			if(m_bThreadHandleCreated == false)
			{
				m_ThreadHandle			= new FINTRF_CONTEXTHANDLE();
				m_bThreadHandleCreated	= true;
			}
        }

        /// <summary>
        /// Returns the shared handle and opens it through m_Action only when no client holds it.
        /// Example: the first call sees count 0, opens the handle and sets the count to 1; a second
        /// call just raises it to 2 and returns the same handle. Open runs before the increment, so
        /// if Open throws, the count stays 0 and the next call tries to open again.
        /// </summary>
        public FINTRF_CONTEXTHANDLE OpenThreadHandle()
        {
			if(ThreadHandleClientCount == 0)
			{
				m_Action.Open(ref m_ThreadHandle);
			}
			ThreadHandleClientCount++;
			return m_ThreadHandle;
        }

        /// <summary>
        /// Releases one client. Tracing from count 2: the first call drops it to 1 without closing,
        /// and the second calls m_Action.Close and drops it to 0. Any further call finds 0 and
        /// returns, so extra closes cannot push the count below zero. Close runs before the
        /// decrement, so if it throws, the count stays at 1.
        /// </summary>
        public void CloseThreadHandle()
        {
			if(ThreadHandleClientCount > 1)
			{
				ThreadHandleClientCount--;
				return;
			}
			if(ThreadHandleClientCount == 0)
			{
				return;
			}
			this.m_Action.Close(m_ThreadHandle);
			ThreadHandleClientCount--;
        }

		/// <summary>
		/// Fills adapterIDList with the adapter IDs the native library reports. The list object
		/// both allocates the unmanaged buffer and parses it, so the buffer layout is known in one
		/// place only.
		/// </summary>
		public void GetWLANAdapters(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessWLANAdapterIDList adapterIDList)
		{	
			IntPtr marshalPtr		= adapterIDList.AllocMarshalPtr();
			FusionResults results	= (FusionResults)FusionInterfaceGetWLANAdapters(ref fusionHandle, marshalPtr);
			// On failure the buffer is freed before CheckResults runs, so it is released even if
			// CheckResults throws.
			if(results != FusionResults.SUCCESS)
			{
				adapterIDList.FreeMarshalPtr(marshalPtr);
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionGetWLANAdapters");
			}
			// Parsing starts at offset 0 of the buffer, and the buffer is freed only after the
			// list has copied what it needs.
			adapterIDList.UnmarshalFrom(marshalPtr, 0);
			adapterIDList.FreeMarshalPtr(marshalPtr);
		}
		
		/// <summary>
		/// adapterInfo is filled in place by the native call, and CheckResults sees only
		/// non-success codes.
		/// </summary>
		public void GetWLANAdapterInfo(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_AdapterInfo adapterInfo, uint adapterID)
		{
			FusionResults results = (FusionResults)FusionInterfaceGetWLANAdapterInfo(ref fusionHandle, adapterID, ref adapterInfo);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANAdapterInfo");
			}
		}

		/// <summary>
		/// Unlike most wrappers here, CheckResults is called with every result, SUCCESS included.
		/// The raw uint is then cast to PowerStates without a range check, so a value with no named
		/// member comes back as an unnamed enum value.
		/// </summary>
		public Adapter.PowerStates GetWLANAdapterPowerState(ref FINTRF_CONTEXTHANDLE fusionHandle, uint adapterID)
		{
			uint powerStates;
			FusionResults results = (FusionResults)FusionInterfaceGetWLANAdapterPowerState(ref fusionHandle, adapterID, out powerStates);
			FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANAdapterPowerState");
			
			return (Adapter.PowerStates)powerStates;
		}

		/// <summary>
		/// The enum is cast to uint and passed straight through; CheckResults again receives every
		/// result.
		/// </summary>
		public void SetWLANAdapterPowerState(ref FINTRF_CONTEXTHANDLE fusionHandle, uint adapterID, Adapter.PowerStates powerState)
		{
			FusionResults results = (FusionResults)FusionInterfaceSetWLANAdapterPowerState(ref fusionHandle, adapterID, (uint)powerState);
			FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetWLANAdapterPowerState");
		}

		/// <summary>
		/// The native value is unsigned. The cast to int reinterprets its 32 bits in C#'s default
		/// unchecked context, so a raw value such as 0xFFFFFFC4 comes back as -60 instead of
		/// throwing.
		/// </summary>
		public int GetWLANSignalStrength(ref FINTRF_CONTEXTHANDLE fusionHandle, uint adapterID)
		{
			uint signalStrength;
			FusionResults results			= (FusionResults)FusionInterfaceGetWLANSignalStrength(ref fusionHandle, adapterID, out signalStrength);
			FusionMarshal.CheckResults(ref fusionHandle, results, "GetAdapterSignalStrength");
			return (int)signalStrength;
		}

        /// <summary>
        /// The raw uint is cast to SignalQualityRange as is, so values outside the enum's named
        /// members pass through unchanged.
        /// </summary>
        public Adapter.SignalQualityRange GetWLANSignalQuality(ref FINTRF_CONTEXTHANDLE fusionHandle, uint adapterID)
        {
            uint signalQuality;
            FusionResults results = (FusionResults)FusionInterfaceGetWLANSignalQuality(ref fusionHandle, adapterID, out signalQuality);
            FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANSignalQuality");
            return (Adapter.SignalQualityRange)signalQuality;
        }
		
		/// <summary>
		/// profileIdentity is filled in place for the given adapter, and only non-success codes
		/// reach CheckResults.
		/// </summary>
		public void GetActiveWLANProfile(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_WLANProfileIdentity profileIdentity, uint adapterID)
		{
			FusionResults results			= (FusionResults)FusionInterfaceGetActiveWLANProfile(ref fusionHandle, adapterID, ref profileIdentity);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetActiveWLANProfile");
			}
		}

		/// <summary>
		/// Reads the current SSID as an NDIS_802_11_SSID structure, whose byte array holds
		/// SsidLength meaningful bytes.
		/// </summary>
		public string GetWLANSSID(ref FINTRF_CONTEXTHANDLE fusionHandle, uint adapterID)
		{
			NDIS_802_11_SSID easSSID	= new NDIS_802_11_SSID();
			string strSSID				= "";
			char[] mychar				= new char[1];
			FusionResults result		= (FusionResults)FusionInterfaceGetWLANSSID(ref fusionHandle, adapterID, ref easSSID);
			if(result != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, result, "FusionInterfaceGetWLANSSID");
			}
			// Encoding.GetEncoding(0) is the system default encoding. Only the first SsidLength
			// bytes are decoded, so anything in the array past the reported length is ignored.
			strSSID = System.Text.Encoding.GetEncoding(0).GetString(easSSID.Ssid, 0, (int)easSSID.SsidLength);
			// mychar holds a single default char, '\0', so TrimEnd strips trailing NULs only. A
			// 5-byte SSID whose last two bytes are zero comes back as three characters, and an
			// SsidLength of 0 gives an empty string.
			return strSSID.TrimEnd(mychar);				
		}

		/// <summary>
		/// Follows the allocate, fill, unmarshal and free sequence of GetWLANAdapters, with the
		/// profile list owning the buffer.
		/// </summary>
		public void GetWLANProfiles(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessWLANProfileList profiles)
		{	
			IntPtr marshalPtr		= profiles.AllocMarshalPtr();
			FusionResults results	= (FusionResults)FusionInterfaceGetWLANProfiles(ref fusionHandle, marshalPtr);
			if(results != FusionResults.SUCCESS)
			{
				profiles.FreeMarshalPtr(marshalPtr);
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANProfiles");
			}
			// profile(s) are the results
			profiles.UnmarshalFrom(marshalPtr, 0);
			profiles.FreeMarshalPtr(marshalPtr);
		}

		/// <summary>
		/// Builds the native structures from an AdhocProfileData, creates the profile and returns
		/// its new ID. When IsValid reports false, it returns null without calling the native side.
		/// </summary>
		public string CreateAdhocProfile(ref FINTRF_CONTEXTHANDLE fusionHandle, AdhocProfileData profileData)
		{
            if (profileData.IsValid() == true)
			{
				// The encryption and IP structures start as new, unfilled structures and are
				// populated only when the profile needs them, so DHCP addressing or no encryption
				// reaches the native side as the unfilled default.
				FINTRF_EncryptionAlgorithm	encrytionData	= new FINTRF_EncryptionAlgorithm();
				FINTRF_StaticIPSettings_Fusion_v3_0	ipSettings				= new FINTRF_StaticIPSettings_Fusion_v3_0();
				FINTRF_BasicWLANProfileData basicWLANProfileData	= new FINTRF_BasicWLANProfileData();
				
                // The basic structure is always filled and carries the profile's core identity
                // fields.
                basicWLANProfileData.SetValues(profileData);

                
			    // Only STATIC addressing copies IP settings; any other mode leaves ipSettings as
			    // constructed.
			    if(profileData.IPSettings.AddressingMode == IPSettings.AddressingModes.STATIC)
			    {
					ipSettings.SetValues(profileData.IPSettings);
			    }

                
				// Any encryption type other than NONE copies the encryption settings.
				if(profileData.Encryption.EncryptionType != Encryption.EncryptionTypes.NONE)
				{
					encrytionData.SetValues(profileData.Encryption);
				}
				
			    // 80 bytes hold MAX_GUID_STRING_LENGTH (40) wide characters of WCHAR_SIZE (2)
			    // bytes each; the native call writes the new profile ID here.
			    IntPtr tPtr		= Marshal.AllocHGlobal(80);
                
			    // The mixed-mode flags, performance setting and channel are cast from the profile
			    // data to plain uints, so their enum or integer values pass through numerically.
			    FusionResults result	= (FusionResults)FusionInterfaceCreateWLANAdhocProfile_Fusion_H_3_40_and_X_2_0(ref fusionHandle,
																				ref basicWLANProfileData,	// basic info
																				ref ipSettings,				// dhcp or static
																				ref encrytionData,			// wep/wpa/none
																				(uint)profileData.Encryption.AESAllowMixedMode,
																				(uint)profileData.Encryption.AllowMixedMode,
																				(uint)profileData.PerformanceSetting,
																				(uint)profileData.Channel,
																				tPtr);
			    if(result != FusionResults.SUCCESS)
			    {
				    FusionMarshal.CheckResults(ref fusionHandle, result, "FusionInterfaceCreateWLANAdhocProfile_Fusion_H_3_40_and_X_2_0");
			    }
				
                // PtrToStringUni reads UTF-16 up to the first NUL, so the ID is copied into a
                // managed string before the buffer is freed on the next line.
                string id = Marshal.PtrToStringUni(tPtr); 
                Marshal.FreeHGlobal(tPtr);
                return id;
			}
			
            return null;
		}

	    /// <summary>
	    /// Same shape as CreateAdhocProfile, but it also sends authentication settings, security
	    /// type, CCX flags and a fast-roaming word, and it sends no channel. It returns null
	    /// without any native call when IsValid is false.
	    /// </summary>
	    public string CreateInfrastructureProfile(ref FINTRF_CONTEXTHANDLE fusionHandle, InfrastructureProfileData profileData)
    	{
		    if(profileData.IsValid() == true)
			{
				FINTRF_EncryptionAlgorithm			encrytionData	    = new FINTRF_EncryptionAlgorithm();
				FINTRF_StaticIPSettings_Fusion_v3_0	ipSettings		    = new FINTRF_StaticIPSettings_Fusion_v3_0();

				FINTRF_AuthenticationSettings		authenticationSettings	= new FINTRF_AuthenticationSettings();
				
				FINTRF_BasicWLANProfileData			basicWLANProfileData= new FINTRF_BasicWLANProfileData();

				basicWLANProfileData.SetValues(profileData);

				// The addressing and encryption checks compare against the IPSettings and
				// Encryption enums, so both profile kinds share the same mode values.
				if(profileData.IPSettings.AddressingMode == IPSettings.AddressingModes.STATIC)
				{
					ipSettings.SetValues(profileData.IPSettings);
				}

				if(profileData.Encryption.EncryptionType != Encryption.EncryptionTypes.NONE)
				{
					encrytionData.SetValues(profileData.Encryption);
				}

				// Authentication settings are always copied, whereas the IP and encryption
				// structures are filled only conditionally.
				authenticationSettings.SetValues(profileData.Authentication);

			    // Same 80-byte wide-character ID buffer as in the ad hoc case.
			    IntPtr tPtr		= Marshal.AllocHGlobal(80);

				// iFastRoaming is a tri-state word. It is -1 when both fast-roaming options are
				// UNDEFINED; otherwise it is a bit mask starting at 0 with one flag ORed in for
				// each option that is ENABLED. Example: first option ENABLED and second DISABLED
				// gives only the first option's flag, and both DISABLED gives 0, which stays
				// distinct from the -1 that means neither was specified.
				int iFastRoaming = -1;
				if(	profileData.FastRoaming.CiscoCCKM != InfrastructureProfileData.EnabledDisabled.UNDEFINED || 
					profileData.FastRoaming.PritatroHFSR != InfrastructureProfileData.EnabledDisabled.UNDEFINED)
				{
					iFastRoaming = 0;

					if(profileData.FastRoaming.CiscoCCKM == InfrastructureProfileData.EnabledDisabled.ENABLED)
					{
						iFastRoaming |= (int)InfrastructureProfileData.FastRoamingOptions.ALLOW_CISCO_CCKM;
					}
					if(profileData.FastRoaming.PritatroHFSR == InfrastructureProfileData.EnabledDisabled.ENABLED)
					{
						iFastRoaming |= (int)InfrastructureProfileData.FastRoamingOptions.ALLOW_PRITATRO_HFSR;
					}
				}
			    // The fast-roaming word goes as a signed int, so the -1 marker reaches the native
			    // side as is. The other numeric settings are cast to uint.
			    FusionResults result	= (FusionResults)FusionInterfaceCreateWLANInfrastructureProfile_Fusion_H_3_40_and_X_2_0(ref fusionHandle,
																		    					ref basicWLANProfileData,	// basic info
																								ref ipSettings,				// dhcp or static
																								ref encrytionData,			// wep/wpa/none
																								(uint)profileData.Encryption.AESAllowMixedMode,
																								(uint)profileData.Encryption.AllowMixedMode,
																								(uint)profileData.SecurityType,
																								(uint)profileData.CCXFlags,
																								iFastRoaming,
                                                                                                (uint)profileData.PerformanceSetting,
																								ref authenticationSettings,
																								tPtr);
			    if(result != FusionResults.SUCCESS)
			    {
				    FusionMarshal.CheckResults(ref fusionHandle, result, "FusionInterfaceCreateWLANInfrastructureProfile_Fusion_H_3_40_and_X_2_0");
			    }
				
                string id = Marshal.PtrToStringUni(tPtr); 
                Marshal.FreeHGlobal(tPtr);
			    return id;
			}

			return null;
		}

	    /// <summary>
	    /// Deletes one profile by its ProfileID string and returns the native result unchanged. A
	    /// non-success code is not raised here, so callers must check it. The catch handles
	    /// exceptions thrown inside the try, such as a missing DLL or entry point or a null
	    /// profile. In that path result was never assigned, so the message and error code carry
	    /// UNKNOWN_ERROR.
	    /// </summary>
	    public FusionResults DeleteProfile(ref FINTRF_CONTEXTHANDLE fusionHandle, Profile profile)
        {
			FusionResults result = FusionResults.UNKNOWN_ERROR;
            try
            {
                result = (FusionResults)FusionInterfaceDeleteWLANProfile(ref fusionHandle, profile.ProfileID);
            }
            catch
            {
                throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceDeleteWLANProfile") + " " +
                    Resources.GetString("failed") + " :" + result.ToString()  , (int)result);
            }

            return result;
        }
		
		/// <summary>
		/// Removes every stored profile, with the same raw-result and exception-wrapping pattern as
		/// DeleteProfile.
		/// </summary>
		public FusionResults DeleteAll(ref FINTRF_CONTEXTHANDLE fusionHandle)
		{
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try
			{
				result = (FusionResults)FusionInterfaceDeleteAllWLANProfiles(ref fusionHandle);
			}
			catch
			{
				throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceDeleteAllWLANProfiles") + " " +
					Resources.GetString("failed") + " :" + result.ToString()  , (int)result);
			}
			
			return result;
		}

        /// <summary>
        /// Renews the adapter's IP lease through its m_AdapterHandle. The native result is returned
        /// raw, and exceptions from the call become OperationFailureException with UNKNOWN_ERROR as
        /// the code.
        /// </summary>
        public FusionResults RenewDHCP(ref FINTRF_CONTEXTHANDLE fusionHandle, Adapter adapter)
        {
			FusionResults result = FusionResults.UNKNOWN_ERROR;
            try
            {
                result = (FusionResults)FusionInterfaceRenewWLANIP(ref fusionHandle, adapter.m_AdapterHandle);
            }
            catch
            {
                throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceRenewWLANIP") + " " +
                              Resources.GetString("failed") + " :" + result.ToString()  , (int)result);
            }

            return result;
        }

        /// <summary>
        /// persistant is mapped to 1 or 0 for the native dwPersistent flag. As in DeleteProfile,
        /// the result is returned raw and call exceptions are wrapped with UNKNOWN_ERROR.
        /// </summary>
        public FusionResults ConnectToProfile(ref FINTRF_CONTEXTHANDLE fusionHandle, Profile profile, bool persistant)
        {
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			uint iPersistent = 0;
            if (persistant == true)
            {
                iPersistent = 1;
            }
            try
            {
                result = (FusionResults)FusionInterfaceConnectToWLANProfile(ref fusionHandle, profile.ProfileID, iPersistent);
            }
            catch
            {
                throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceConnectToWLANProfile") + " " +
                    Resources.GetString("failed") + " :" + result.ToString()  , (int)result);

            }
            return result;
        }

        /// <summary>
        /// Returns the raw native result. An exception from the call becomes
        /// OperationFailureException carrying UNKNOWN_ERROR.
        /// </summary>
        public FusionResults CancelConnectionPersistance(ref FINTRF_CONTEXTHANDLE fusionHandle)
        {
			FusionResults result = FusionResults.UNKNOWN_ERROR;
            try
            {
                result = (FusionResults)FusionInterfaceCancelWLANConnectionPersistence(ref fusionHandle);
            }
            catch
            {
                throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceCancelWLANConnectionPersistence") + " " +
                              Resources.GetString("failed") + " :" + result.ToString()  , (int)result);
            }

            return result;
        }
		
		/// <summary>
		/// CheckResults runs inside the try here, so any exception it throws is replaced by an
		/// OperationFailureException; in that path result holds the real native code rather than
		/// UNKNOWN_ERROR. Negative priority or status ints wrap when cast to uint, for example -1
		/// becomes 4294967295.
		/// </summary>
		public FusionResults SetProfileAttributes(ref FINTRF_CONTEXTHANDLE fusionHandle, string profileID, int priority, int operationalStatus)
		{
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try
			{
				result = (FusionResults)FusionInterfaceSetWLANProfileAttributes(ref fusionHandle, profileID, (uint)priority, (uint)operationalStatus);
				if(result != FusionResults.SUCCESS)
				{
					FusionMarshal.CheckResults(ref fusionHandle, result, "FusionInterfaceSetWLANProfileAttributes");
				}
			}
			catch
			{
				throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceSetWLANProfileAttributes") + " " +
					Resources.GetString("failed") + " :" + result.ToString()  , (int)result);
			}
			return result;
		}

        /// <summary>
        /// Fills ssidList with the SSIDs seen by the given adapter, using the list-owned buffer
        /// sequence and freeing the buffer before CheckResults on failure.
        /// </summary>
        internal void GetSSIDs(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessSSIDList ssidList, uint nAdapterHandle)
        {

			IntPtr marshalPtr		= ssidList.AllocMarshalPtr();
			FusionResults results	= (FusionResults)FusionInterfaceGetWLANSSIDs(ref fusionHandle, marshalPtr, nAdapterHandle);
			if(results != FusionResults.SUCCESS)
			{
				ssidList.FreeMarshalPtr(marshalPtr);
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionGetSSIDs");
			}
            ssidList.UnmarshalFrom(marshalPtr, 0);
			ssidList.FreeMarshalPtr(marshalPtr);
        }

        /// <summary>
        /// Same sequence, narrowed by the SSID string to access points, with AccessSSIDList reused
        /// as the container for the results.
        /// </summary>
        internal void GetAccessPoints(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessSSIDList ssidList, uint nAdapterHandle, string SSID)
        {

			IntPtr marshalPtr		= ssidList.AllocMarshalPtr();
			FusionResults results	= (FusionResults)FusionInterfaceGetWLANAccessPoints(ref fusionHandle, marshalPtr, nAdapterHandle, SSID);
			if(results != FusionResults.SUCCESS)
			{
				ssidList.FreeMarshalPtr(marshalPtr);
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionGetAccessPoints");
			}
            ssidList.UnmarshalFrom(marshalPtr, 0);
			ssidList.FreeMarshalPtr(marshalPtr);
        }

        /// <summary>
        /// Same sequence for peers of the given SSID, again collected into an AccessSSIDList.
        /// </summary>
        internal void GetPeers(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessSSIDList ssidList, uint nAdapterHandle, string SSID)
        {

			IntPtr marshalPtr		= ssidList.AllocMarshalPtr();
			FusionResults results	= (FusionResults)FusionInterfaceGetWLANPeers(ref fusionHandle, marshalPtr, nAdapterHandle, SSID);
			if(results != FusionResults.SUCCESS)
			{
				ssidList.FreeMarshalPtr(marshalPtr);
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionGetPeers");
			}
			ssidList.UnmarshalFrom(marshalPtr, 0);
			ssidList.FreeMarshalPtr(marshalPtr);
        }

        /// <summary>
        /// RFBand starts at 0 and is returned as the native call left it, with no mapping to an
        /// enum here.
        /// </summary>
        internal uint GetRFBand(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint RFBand = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetWLANAdapterRFBand(ref fusionHandle, nAdapterHandle, ref RFBand);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANAdapterRFBand");
			}
            return RFBand;
        }

        /// <summary>
        /// The band value is passed through unchanged; only non-success codes reach CheckResults.
        /// </summary>
        internal void SetRFBand(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, uint RFBand)
        {
            FusionResults results = (FusionResults)FusionInterfaceSetWLANAdapterRFBand(ref fusionHandle, nAdapterHandle, RFBand);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetWLANAdapterRFBand");
			}
        }

        /// <summary>
        /// Any nonzero native value counts as enabled, so both 1 and 2 return true; only 0 returns
        /// false.
        /// </summary>
        internal bool Get80211dStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint sta = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetWLANAdapter80211dStatus(ref fusionHandle, nAdapterHandle, ref sta);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANAdapter80211dStatus");
			}
			if (sta > 0)
				return true;
			else
            	return false;
        }

        /// <summary>
        /// The bool is sent as exactly 1 or 0.
        /// </summary>
        internal void Set80211dStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool b80211dStatus)
        {
			FusionResults results;
			if(b80211dStatus == true)
	            results = (FusionResults)FusionInterfaceSetWLANAdapter80211dStatus(ref fusionHandle, nAdapterHandle, 1);
			else
	            results = (FusionResults)FusionInterfaceSetWLANAdapter80211dStatus(ref fusionHandle, nAdapterHandle, 0);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetWLANAdapter80211dStatus");
			}
        }

        /// <summary>
        /// Same nonzero-means-enabled rule as the 802.11d getter, applied to the IP management
        /// flag.
        /// </summary>
        internal bool GetIPManagementStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint ips = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetIPManagementStatus(ref fusionHandle, nAdapterHandle, ref ips);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetIPManagementStatus");
			}
			if (ips > 0)
				return true;
			else
            	return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0, and sends only a failing result to CheckResults.
        /// </summary>
        internal void SetIPManagementStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bIPManagementStatus)
        {
			FusionResults results;
			if(bIPManagementStatus == true)
	            results = (FusionResults)FusionInterfaceSetIPManagementStatus(ref fusionHandle, nAdapterHandle, 1);
			else
	            results = (FusionResults)FusionInterfaceSetIPManagementStatus(ref fusionHandle, nAdapterHandle, 0);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetIPManagementStatus");
			}
        }
        /// <summary>
        /// The variable name is shared with the IP management getter, but here it holds the
        /// automatic time configuration flag; nonzero means enabled.
        /// </summary>
        internal bool GetAutoTimeConfigStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint ips = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetAutoTimeConfigStatus(ref fusionHandle, nAdapterHandle, ref ips);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetAutoTimeConfigStatus");
			}
			if (ips > 0)
				return true;
			else
            	return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0 for the automatic time configuration flag.
        /// </summary>
        internal void SetAutoTimeConfigStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bAutoTimeConfigStatus)
        {
			FusionResults results;
			if(bAutoTimeConfigStatus == true)
	            results = (FusionResults)FusionInterfaceSetAutoTimeConfigStatus(ref fusionHandle, nAdapterHandle, 1);
			else
	            results = (FusionResults)FusionInterfaceSetAutoTimeConfigStatus(ref fusionHandle, nAdapterHandle, 0);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetAutoTimeConfigStatus");
			}
        }
        
		/// <summary>
		/// The capacity of 4 matches MAX_COUNTRY_CODE_LENGTH. The text is read from the builder
		/// before the result is checked, and it is returned after CheckResults has seen any
		/// failure.
		/// </summary>
		internal string GetAdapterCountryCode(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            System.Text.StringBuilder mychar	= new System.Text.StringBuilder(4);
            FusionResults results	= (FusionResults)FusionInterfaceGetWLANAdapterCountryCode(ref fusionHandle, nAdapterHandle, mychar);
            string strCountry		= mychar.ToString();
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANAdapterCountryCode");
			}
            return strCountry;
        }

        /// <summary>
        /// The country code string is handed to the native side unchanged, and its length is not
        /// checked here.
        /// </summary>
        internal void SetAdapterCountryCode(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, string CountryCode)
        {
            FusionResults results = (FusionResults)FusionInterfaceSetWLANAdapterCountryCode(ref fusionHandle, nAdapterHandle, CountryCode);
			if(results != FusionResults.SUCCESS)
			{
				FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetAutoTimeConfigStatus");
			}
        }

        /// <summary>
        /// Returns the native result without CheckResults, so an export failure reaches the caller
        /// only as the returned code. expProfile is passed by ref so the native side can read and
        /// update it.
        /// </summary>
        internal FusionResults DataExportWLANProfiles(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ExportProfile expProfile)
        {
            FusionResults results = (FusionResults)FusionInterfaceDataExportWLANProfiles(ref fusionHandle, ref expProfile);
            return results;            
        }

        /// <summary>
        /// Mirror of the export wrapper: raw result, no CheckResults, and the import description
        /// passed by ref.
        /// </summary>
        internal FusionResults DataImportWLANProfiles(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ImportProfile impProfile)
        {
            FusionResults results = (FusionResults)FusionInterfaceDataImportWLANProfiles(ref fusionHandle, ref impProfile);
            return results;
        }

		/// <summary>
		/// Returns the raw result of the credential override, so callers must test for SUCCESS
		/// themselves.
		/// </summary>
		internal FusionResults UserCredentialWLANOverride(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_UserCredential_3 credentials)
        {
			FusionResults results = (FusionResults)FusionInterfaceUserCredentialWLANOverride_3(ref fusionHandle, ref credentials);
            return results;
        }

        /// <summary>
        /// Raw result as well, with no CheckResults call.
        /// </summary>
        internal FusionResults UserCredentialWLANReset(ref FINTRF_CONTEXTHANDLE fusionHandle)
        {
            FusionResults results = (FusionResults)FusionInterfaceUserCredentialWLANReset(ref fusionHandle);
            return results;
        }

        /// <summary>
        /// Reads one 802.11 OID and copies its value into the matching member of NDIS. Each case
        /// calls the FusionInterfaceGetNDISData overload that fits the OID's data shape, starting
        /// with a data length of 0. NDIS is updated only on SUCCESS, so after a failure it keeps
        /// its earlier values. The result is returned either way, and an OID without a case gives
        /// UNKNOWN_ERROR.
        /// </summary>
        internal FusionResults GetNDISData(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, IEEE802_11_OIDs OID, NDISInfo NDIS)
        {
            IntPtr pData;
            uint nLength = 0;
            FusionResults results = FusionResults.UNKNOWN_ERROR;
            switch (OID)
            {
                case IEEE802_11_OIDs.BSSID:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        // Six bytes, the MAC_ADDRESS length, passed as a byte array for the native
                        // call to fill.
                        int nSize = 6;
                        byte[] tmpByte = new byte[nSize];
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, tmpByte, ref nLength);

                        if (results == FusionResults.SUCCESS)
                        {
                            // The BSSID is built as colon-separated uppercase hex pairs: bytes 00
                            // 1A 2B 3C 4D 5E give "00:1A:2B:3C:4D:5E".
                            NDIS.BSSID.m_sBSSID = "";
                            NDIS.m_clsBSSID.m_sBSSID += tmpByte[0].ToString("X2");
                            for (int i = 1; i < tmpByte.Length; i++)
                            {
                                NDIS.m_clsBSSID.m_sBSSID += ":" + tmpByte[i].ToString("X2");
                            }
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.BSSID_LIST_SCAN:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        // A 4-byte scratch buffer satisfies the pointer overload and is freed
                        // right after. Nothing is copied into NDIS, so only the result matters for
                        // this OID.
                        pData = Marshal.AllocHGlobal(4);
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, pData, ref nLength);
                        Marshal.FreeHGlobal(pData);
                        return results;
                    }
                case IEEE802_11_OIDs.CONFIGURATION:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        // The configuration structure is filled in place. Each field, including
                        // the nested frequency-hopping values, is then cast to int into
                        // NDIS.Configuration.
                        NDIS_802_11_CONFIGURATION pConfig = new NDIS_802_11_CONFIGURATION();
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref pConfig, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            NDIS.Configuration.m_FHConfig.m_nDwellTime = (int)pConfig.FHConfig.DwellTime;
                            NDIS.Configuration.m_FHConfig.m_nHopPattern = (int)pConfig.FHConfig.HopPattern;
                            NDIS.Configuration.m_FHConfig.m_nHopSet = (int)pConfig.FHConfig.HopSet;
                            NDIS.Configuration.m_FHConfig.m_nLength = (int)pConfig.FHConfig.Length;
                            NDIS.Configuration.m_nATIMWindow = (int)pConfig.ATIMWindow;
                            NDIS.Configuration.m_nBeaconPeriod = (int)pConfig.BeaconPeriod;
                            NDIS.Configuration.m_nDSConfig = (int)pConfig.DSConfig;
                            NDIS.Configuration.m_nLength = (int)pConfig.Length;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.FRAGMENTATION_THRESHOLD:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        // Single-value OIDs from here on use the ref uint overload; the value is
                        // cast to int before it is stored.
                        uint nThreshold = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nThreshold, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            NDIS.m_clsFragmentationThreshold.m_nFragmentationThreshold = (int)nThreshold;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.INFRASTRUCTURE_MODE:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nMode = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nMode, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // The raw mode is cast to the enum with no range check.
                            NDIS.m_clsInfrastructureMode.m_InfrastructureMode = (NDIS_802_11_NetworkInfrastructure)nMode;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.NETWORK_TYPE_IN_USE:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nType = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nType, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // Same unchecked enum cast for the network type.
                            NDIS.m_clsNetworkTypeInUse.m_NetworkTypeInUse = (NDIS_802_11_NetworkType)nType;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.NUMBER_OF_ANTENNAS:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nNumber = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nNumber, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // Stored as the count reported by the driver, cast to int.
                            NDIS.m_clsNumberOfAntennas.m_nNumberOfAntennas = (int)nNumber;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.POWER_MODE:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nMode = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nMode, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // Raw value cast to NDIS_802_11_PowerMode as is.
                            NDIS.m_clsPowerMode.m_PowerMode = (NDIS_802_11_PowerMode)nMode;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.RSSI:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nRSSI = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nRSSI, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // The unchecked cast to int reinterprets the 32 bits, so a raw value
                            // with the top bit set becomes negative instead of throwing.
                            NDIS.m_clsRSSI.m_nRSSI = (int)nRSSI;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.RTS_THRESHOLD:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nThreshold = 0;
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nThreshold, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            NDIS.m_clsRTSThreshold.m_nRTSThreshold = (int)nThreshold;
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.SSID:
                    {
                        // Uses the same SSID structure as GetWLANSSID, here through the NDIS get
                        // path.
                        NDIS_802_11_SSID pSSID = new NDIS_802_11_SSID();
                        nLength = 0;
                        string strResults = "";
                        char[] mychar = new char[1];
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref pSSID, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // Decoded with the system default encoding and NUL-trimmed, as in
                            // GetWLANSSID.
                            strResults = System.Text.Encoding.GetEncoding(0).GetString(pSSID.Ssid, 0, (int)pSSID.SsidLength);
                            NDIS.m_clsSSID.m_sSSID = strResults.TrimEnd(mychar);
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.BSSID_LIST:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        // The list object allocates the unmanaged buffer and later parses it, as
                        // with the other list queries.
                        Access_NDIS_802_11_BSSID_LIST_EX pInfo = new Access_NDIS_802_11_BSSID_LIST_EX();
                        pData = pInfo.AllocMarshalPtr();
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, pData, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // The data is parsed only on SUCCESS, and the existing list is cleared
                            // first. A successful call replaces all earlier entries, while a
                            // failed one leaves them as they were.
                            pInfo.UnmarshalFrom(pData, 0);
                            NDIS.m_clsBSSIDList.m_BSSIDList.Clear();
                            // NumberOfItems from the parsed data bounds the loop, and each entry
                            // becomes a new NDIS_WLAN_BSSID.
                            int nCounter = (int)pInfo.NumberOfItems;
                            for (int i = 0; i < nCounter; i++)
                            {
                                NDIS_WLAN_BSSID AccessNDIS = new NDIS_WLAN_BSSID();
                                AccessNDIS.m_Configuration.m_nLength = (int)pInfo.Bssid[i].Configuration.Length;
                                AccessNDIS.m_Configuration.m_nBeaconPeriod = (int)pInfo.Bssid[i].Configuration.BeaconPeriod;
                                AccessNDIS.m_Configuration.m_nATIMWindow = (int)pInfo.Bssid[i].Configuration.ATIMWindow;
                                AccessNDIS.m_Configuration.m_nDSConfig = (int)pInfo.Bssid[i].Configuration.DSConfig;
                                AccessNDIS.m_Configuration.m_FHConfig.m_nLength = (int)pInfo.Bssid[i].Configuration.FHConfig.Length;
                                AccessNDIS.m_Configuration.m_FHConfig.m_nHopPattern = (int)pInfo.Bssid[i].Configuration.FHConfig.HopPattern;
                                AccessNDIS.m_Configuration.m_FHConfig.m_nHopSet = (int)pInfo.Bssid[i].Configuration.FHConfig.HopSet;
                                AccessNDIS.m_Configuration.m_FHConfig.m_nDwellTime = (int)pInfo.Bssid[i].Configuration.FHConfig.DwellTime;

                                // IEs are copied element by element into a new array, so the
                                // managed entry does not share an array with pInfo.
                                AccessNDIS.m_IEs = new byte[pInfo.Bssid[i].IEs.Length];
                                for (int j = 0; j < pInfo.Bssid[i].IEs.Length; j++)
                                {
                                    AccessNDIS.m_IEs[j] = pInfo.Bssid[i].IEs[j];
                                }
                                // The MAC address uses the same colon-separated hex format as the
                                // single-BSSID case.
                                AccessNDIS.m_MACAddress = "";
                                AccessNDIS.m_MACAddress += pInfo.Bssid[i].MacAddress[0].ToString("X2");
                                for (int j = 1; j < pInfo.Bssid[i].MacAddress.Length; j++)
                                {
                                    AccessNDIS.m_MACAddress += ":" + pInfo.Bssid[i].MacAddress[j].ToString("X2");
                                }
                                AccessNDIS.m_NetworkInfrastructure = (NDIS_802_11_NetworkInfrastructure)pInfo.Bssid[i].InfrastructureMode;
                                AccessNDIS.m_NetworkTypeInUse = (NDIS_802_11_NetworkType)pInfo.Bssid[i].NetworkTypeInUse;
                                AccessNDIS.m_nPrivacy = (int)pInfo.Bssid[i].Privacy;
                                AccessNDIS.m_nRSSI = (int)pInfo.Bssid[i].Rssi;
                                // m_SSID is set only when SsidLength is positive; otherwise it
                                // keeps whatever the NDIS_WLAN_BSSID constructor gave it. No NUL
                                // trimming is applied here, unlike the SSID case.
                                if (pInfo.Bssid[i].Ssid.SsidLength > 0)
                                    AccessNDIS.m_SSID = System.Text.Encoding.GetEncoding(0).GetString(pInfo.Bssid[i].Ssid.Ssid, 0, (int)pInfo.Bssid[i].Ssid.SsidLength);
                                // Supported rates are copied into a fresh array, just like the
                                // IEs.
                                AccessNDIS.m_SupportedRates = new byte[pInfo.Bssid[i].SupportedRates.Length];
                                for (int j = 0; j < pInfo.Bssid[i].SupportedRates.Length; j++)
                                {
                                    AccessNDIS.m_SupportedRates[j] = pInfo.Bssid[i].SupportedRates[j];
                                }
                                NDIS.m_clsBSSIDList.m_BSSIDList.Add(AccessNDIS);
                            }
                        }
                        // Runs on both success and failure, after any parsing, so the buffer is
                        // released either way.
                        pInfo.FreeMarshalPtr(pData);
                        return results;
                    }
                case IEEE802_11_OIDs.STATISTICS:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        NDIS_802_11_STATISTICS pStat = new NDIS_802_11_STATISTICS();
                        nLength = 0;
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref pStat, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            // Convert.ToInt64 throws OverflowException when a source value is
                            // outside the Int64 range, whereas the (int) casts in the other cases
                            // wrap silently.
                            NDIS.Statistics.m_nACKFailureCount = System.Convert.ToInt64(pStat.ACKFailureCount);
                            NDIS.Statistics.m_nCCMPDecryptErrors = System.Convert.ToInt64(pStat.CCMPDecryptErrors);
                            NDIS.Statistics.m_nCCMPFormatErrors = System.Convert.ToInt64(pStat.CCMPFormatErrors);
                            NDIS.Statistics.m_nCCMPReplays = System.Convert.ToInt64(pStat.CCMPReplays);
                            NDIS.Statistics.m_nDecryptFailureCount = System.Convert.ToInt64(pStat.DecryptFailureCount);
                            NDIS.Statistics.m_nDecryptSuccessCount = System.Convert.ToInt64(pStat.DecryptSuccessCount);
                            NDIS.Statistics.m_nFailedCount = System.Convert.ToInt64(pStat.FailedCount);
                            NDIS.Statistics.m_nFCSErrorCount = System.Convert.ToInt64(pStat.FCSErrorCount);
                            NDIS.Statistics.m_nFourWayHandshakeFailures = System.Convert.ToInt64(pStat.FourWayHandshakeFailures);
                            NDIS.Statistics.m_nFrameDuplicateCount = System.Convert.ToInt64(pStat.FrameDuplicateCount);
                            NDIS.Statistics.m_nMulticastReceivedFrameCount = System.Convert.ToInt64(pStat.MulticastReceivedFrameCount);
                            NDIS.Statistics.m_nMulticastTransmittedFrameCount = System.Convert.ToInt64(pStat.MulticastTransmittedFrameCount);
                            NDIS.Statistics.m_nMultipleRetryCount = System.Convert.ToInt64(pStat.MultipleRetryCount);
                            NDIS.Statistics.m_nReceivedFragmentCount = System.Convert.ToInt64(pStat.ReceivedFragmentCount);
                            NDIS.Statistics.m_nRetryCount = System.Convert.ToInt64(pStat.RetryCount);
                            NDIS.Statistics.m_nRTSFailureCount = System.Convert.ToInt64(pStat.RTSFailureCount);
                            NDIS.Statistics.m_nRTSSuccessCount = System.Convert.ToInt64(pStat.RTSSuccessCount);
                            NDIS.Statistics.m_nTKIPCounterMeasuresInvoked = System.Convert.ToInt64(pStat.TKIPCounterMeasuresInvoked);
                            NDIS.Statistics.m_nTKIPICVErrors = System.Convert.ToInt64(pStat.TKIPICVErrors);
                            NDIS.Statistics.m_nTKIPLocalMICFailures = System.Convert.ToInt64(pStat.TKIPLocalMICFailures);
                            NDIS.Statistics.m_nTKIPReplays = System.Convert.ToInt64(pStat.TKIPReplays);
                            NDIS.Statistics.m_nTransmittedFragmentCount = System.Convert.ToInt64(pStat.TransmittedFragmentCount);
                            NDIS.Statistics.m_nWEPICVErrorCount = System.Convert.ToInt64(pStat.WEPICVErrorCount);
                            NDIS.Statistics.m_nWEPUndecryptableCount = System.Convert.ToInt64(pStat.WEPUndecryptableCount);
                        }
                        return results;
                    }
                case IEEE802_11_OIDs.TX_POWER_LEVEL:
                    {
                        results = FusionResults.UNKNOWN_ERROR;
                        uint nLevel = 0;
                        nLength = 0;
                        // Transmit power level uses the single-uint overload and is stored as int.
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, ref nLevel, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            NDIS.m_clsTXPowerlevel.m_nTXPowerlevel = (int)nLevel;
                        }
                        return results;
                    }
            }
            // Reached only for an OID that has no case above.
            return FusionResults.UNKNOWN_ERROR;
        }

        /// <summary>
        /// Only BSSID_LIST_SCAN performs a set. Every other OID, listed or not, returns
        /// ERROR_NOT_SUPPORTED without calling the native side.
        /// </summary>
        internal FusionResults SetNDISData(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, IEEE802_11_OIDs OID, NDISInfo NDIS)
        {
            IntPtr pData;
            uint nLength = 0;
            FusionResults results = FusionResults.UNKNOWN_ERROR;

            switch (OID)
            {
                case IEEE802_11_OIDs.BSSID:
                    return FusionResults.ERROR_NOT_SUPPORTED;
                case IEEE802_11_OIDs.BSSID_LIST_SCAN:
                    {
                        // The scan is a get followed by a set on the same 4-byte buffer. After a
                        // successful get, the set uses the length the get reported; otherwise it
                        // is sent with length 0. The set's result is returned and the get's result
                        // is dropped, and the buffer is freed in both branches.
                        pData = Marshal.AllocHGlobal(4);
                        results = (FusionResults)FusionInterfaceGetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, pData, ref nLength);
                        if (results == FusionResults.SUCCESS)
                        {
                            FusionResults results2 = (FusionResults)FusionInterfaceSetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, pData, nLength);
                            Marshal.FreeHGlobal(pData);
                            return results2;
                        }
                        else
                        {
                            FusionResults results2 = (FusionResults)FusionInterfaceSetNDISData(ref fusionHandle, nAdapterHandle, (uint)OID, pData, 0);
                            Marshal.FreeHGlobal(pData);
                            return results2;
                        }
                    }
                case IEEE802_11_OIDs.CONFIGURATION:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.FRAGMENTATION_THRESHOLD:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.INFRASTRUCTURE_MODE:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.NETWORK_TYPE_IN_USE:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.NUMBER_OF_ANTENNAS:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.POWER_MODE:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.RSSI:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.RTS_THRESHOLD:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.SSID:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.BSSID_LIST:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.STATISTICS:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
                case IEEE802_11_OIDs.TX_POWER_LEVEL:
                    {
                        return FusionResults.ERROR_NOT_SUPPORTED;
                    }
            }
            return FusionResults.ERROR_NOT_SUPPORTED;
        }

        /// <summary>
        /// The native status is itself the connection state and is returned without CheckResults.
        /// </summary>
        internal FusionResults GetWLANConnectionStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            FusionResults results = (FusionResults)FusionInterfaceGetWLANConnectionStatus(ref fusionHandle, nAdapterHandle);
            return results;
        }

        /// <summary>
        /// bEnabled is a signed int and only values above 0 count as enabled, so a negative value
        /// returns false.
        /// </summary>
        internal bool GetIPv6(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            int bEnabled = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetIPv6(ref fusionHandle, nAdapterHandle, ref bEnabled);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetIPv6");
            }

            if (bEnabled > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0 as a signed int.
        /// </summary>
        internal void SetIPv6(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bIPv6)
        {
            FusionResults results;
            if (bIPv6 == true)
                results = (FusionResults)FusionInterfaceSetIPv6(ref fusionHandle, nAdapterHandle, 1);
            else
                results = (FusionResults)FusionInterfaceSetIPv6(ref fusionHandle, nAdapterHandle, 0);

            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetIPv6");
            }
        }

        /// <summary>
        /// Returns the raw result of the IPv6 reset; no CheckResults call.
        /// </summary>
        internal FusionResults ResetIPv6(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            FusionResults results = (FusionResults)FusionInterfaceResetIPv6(ref fusionHandle, nAdapterHandle);
            return results;
        }

        /// <summary>
        /// Nonzero means PAC auto-refresh is enabled; a failing result goes to CheckResults first.
        /// </summary>
        internal bool GetPACAutoRefreshingStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint ear = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetPACAutoRefreshingStatus(ref fusionHandle, nAdapterHandle, ref ear);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetPACAutoRefreshingStatus");
            }
            if (ear > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0 for the PAC auto-refresh flag.
        /// </summary>
        internal void SetPACAutoRefreshingStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bAutoRefreshingStatus)
        {
            FusionResults results;
            if (bAutoRefreshingStatus == true)
                results = (FusionResults)FusionInterfaceSetPACAutoRefreshingStatus(ref fusionHandle, nAdapterHandle, 1);
            else
                results = (FusionResults)FusionInterfaceSetPACAutoRefreshingStatus(ref fusionHandle, nAdapterHandle, 0);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetPACAutoRefreshingStatus");
            }
        }

        /// <summary>
        /// The answer depends only on eap, which starts at 0 and yields true only if the native
        /// call writes a nonzero value.
        /// </summary>
        internal bool GetPACAutoProvisioningStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint eap = 0;
            FusionInterfaceGetPACAutoProvisioningStatus(ref fusionHandle, nAdapterHandle, ref eap);
            if (eap > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0 for PAC auto-provisioning; only failures reach CheckResults.
        /// </summary>
        internal void SetPACAutoProvisioningStatus(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bAutoProvisioningStatus)
        {
            FusionResults results;
            if (bAutoProvisioningStatus == true)
                results = (FusionResults)FusionInterfaceSetPACAutoProvisioningStatus(ref fusionHandle, nAdapterHandle, 1);
            else
                results = (FusionResults)FusionInterfaceSetPACAutoProvisioningStatus(ref fusionHandle, nAdapterHandle, 0);

            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetPACAutoProvisioningStatus");
            }
        }
        
        /// <summary>
        /// Returns the adapter's management state. A FAPI_FAILURE is handled specially: the
        /// library's last-error text is fetched, and if it is exactly "Invalid Task ID Specified",
        /// WLAN_MANAGEMENT_FUSION_STATE is returned instead of an error. Any other text throws with
        /// that text, and any other failure code goes to CheckResults.
        /// </summary>
        internal WLAN_MANAGEMENT_STATE GetWLANManagement(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint WLANManagement = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetWLANManagement(ref fusionHandle, nAdapterHandle, ref WLANManagement);
            if (results != FusionResults.SUCCESS)
            {
                if (results == FusionResults.FAPI_FAILURE)
                {
                    string strMsg = "";
                    try
                    {
                        // 256 serves both as the builder capacity and, by ref, as the length the
                        // native call may write.
                        int nErrorLength = 256;
                        System.Text.StringBuilder cError = new System.Text.StringBuilder(nErrorLength);
                        FusionMarshal.FusionInterfaceGetLastError(ref fusionHandle, cError, ref nErrorLength);
                        strMsg = cError.ToString();
                    }
                    catch
                    {
                        // A failure while reading the error text is reported under the
                        // GetLastError resource name, without any message text.
                        throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceGetLastError") + " " +
                                  Resources.GetString("failed") + " : "
                                  , (int)results);
                    }
                    // NUL characters are stripped from both ends before the exact, case-sensitive
                    // comparison, so padding left in the builder cannot block the match.
                    strMsg = strMsg.Trim(new char[] { Convert.ToChar(0) });
                    if (strMsg == "Invalid Task ID Specified")
                    {
                        return WLAN_MANAGEMENT_STATE.WLAN_MANAGEMENT_FUSION_STATE;
                    }
                    else
                    {
                        throw new Symbol.Exceptions.OperationFailureException(Resources.GetString("FusionInterfaceGetWLANManagement") + " " +
                                  Resources.GetString("failed") + " : " + strMsg
                                  , (int)results);
                    }
                }
                else
                {
                    FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetWLANManagement");
                }
            }
            // On success the raw value is cast to WLAN_MANAGEMENT_STATE with no range check.
            return (WLAN_MANAGEMENT_STATE)WLANManagement;
        }

        /// <summary>
        /// The enum is cast to uint and passed directly; only a failing result goes to
        /// CheckResults.
        /// </summary>
        internal void SetWLANManagement(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, WLAN_MANAGEMENT_STATE WLANManagement)
        {
            FusionResults results = (FusionResults)FusionInterfaceSetWLANManagement(ref fusionHandle, nAdapterHandle, (uint)WLANManagement);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetWLANManagement");
            }
        }

        /// <summary>
        /// Nonzero means pre-authentication is enabled.
        /// </summary>
        internal bool GetPreAuthentication(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            uint wpa = 0;
            FusionResults results = (FusionResults)FusionInterfaceGetPreAuthenticationState(ref fusionHandle, nAdapterHandle, ref wpa);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetPreAuthenticationState");
            }

            if (wpa > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps the bool to 1 or 0 for the pre-authentication state.
        /// </summary>
        internal void SetPreAuthentication(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, bool bPreAuthentication)
        {
            FusionResults results;
            if (bPreAuthentication == true)
                results = (FusionResults)FusionInterfaceSetPreAuthenticationState(ref fusionHandle, nAdapterHandle, 1);
            else
                results = (FusionResults)FusionInterfaceSetPreAuthenticationState(ref fusionHandle, nAdapterHandle, 0);

            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetPreAuthenticationState");
            }
        }

        /// <summary>
        /// The adapter handle travels inside the structure rather than as a separate argument, and
        /// the native call fills dwOptimizeRadio, which is cast to the enum.
        /// </summary>
        internal WLAN_OPTIMIZE_RADIO GetOptimizeRadio(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            FINTRF_OptimizeRadio_1 optimizeRadio = new FINTRF_OptimizeRadio_1();
            optimizeRadio.dwAdapterHandle = nAdapterHandle;

            FusionResults results = (FusionResults)FusionInterfaceGetOptimizeRadio(ref fusionHandle, ref optimizeRadio);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetOptimizeRadio");
            }
            return (WLAN_OPTIMIZE_RADIO)optimizeRadio.dwOptimizeRadio;
        }

        /// <summary>
        /// Builds a fresh structure holding the adapter handle and the setting, and passes it by
        /// value.
        /// </summary>
        internal void SetOptimizeRadio(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, WLAN_OPTIMIZE_RADIO optimizeRadio)
        {   
            FINTRF_OptimizeRadio_1 o = new FINTRF_OptimizeRadio_1();
            o.dwAdapterHandle = nAdapterHandle;
            o.dwOptimizeRadio = (uint)optimizeRadio;
            FusionResults results = (FusionResults)FusionInterfaceSetOptimizeRadio(ref fusionHandle, o);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetOptimizeRadio");
            }
        }


        /// <summary>
        /// The adapter handle goes in dwAdapterHandle, and dwEnableFipsMode is read back and cast
        /// to WLAN_FIPS_MODE.
        /// </summary>
        internal WLAN_FIPS_MODE GetFIPSMode(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle)
        {
            FINTRF_FipsMode_1 FIPSMode = new FINTRF_FipsMode_1();
            FIPSMode.dwAdapterHandle = nAdapterHandle;

            FusionResults results = (FusionResults)FusionInterfaceGetFIPSMode(ref fusionHandle, ref FIPSMode);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetFIPSMode");
            }
            return (WLAN_FIPS_MODE)FIPSMode.dwEnableFipsMode;
        }

        /// <summary>
        /// The parameter named optimizeRadio carries the FIPS mode value, which is stored in
        /// dwEnableFipsMode of a new structure passed by value.
        /// </summary>
        internal void SetFIPSMode(ref FINTRF_CONTEXTHANDLE fusionHandle, uint nAdapterHandle, WLAN_FIPS_MODE optimizeRadio)
        {
            FINTRF_FipsMode_1 f = new FINTRF_FipsMode_1();
            f.dwAdapterHandle = nAdapterHandle;
            f.dwEnableFipsMode = (uint)optimizeRadio;
            FusionResults results = (FusionResults)FusionInterfaceSetFIPSMode(ref fusionHandle, f);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetFIPSMode");
            }
        }

        /// <summary>
        /// RFBand_Channel comes from the caller and is filled in place by the native call.
        /// </summary>
        internal void GetRFBandAndChannels(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_RFBand_Channel_1 RFBand_Channel)
        {
            FusionResults results = (FusionResults)FusionInterfaceGetRFBandAndChannels(ref fusionHandle, ref RFBand_Channel);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceGetRFBandAndChannels");
            }
        }

        /// <summary>
        /// The caller-built structure is passed by value, so the native call cannot change the
        /// caller's copy.
        /// </summary>
        internal void SetRFBandAndChannels(ref FINTRF_CONTEXTHANDLE fusionHandle, FINTRF_RFBand_Channel_1 RFBand_Channel)
        {
            FusionResults results = (FusionResults)FusionInterfaceSetRFBandAndChannels(ref fusionHandle, RFBand_Channel);
            if (results != FusionResults.SUCCESS)
            {
                FusionMarshal.CheckResults(ref fusionHandle, results, "FusionInterfaceSetRFBandAndChannels");
            }
        }
    }
}
