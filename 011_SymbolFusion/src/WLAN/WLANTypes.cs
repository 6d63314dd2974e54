using System;
using System.Runtime.InteropServices;

// Types of Symbol.Fusion.WLAN, Symbol.Marshaller.DCS and Symbol.Wireless that the code names but
// no file declared, written from their callers. Structures mirror the FusionInterface.dll layouts.
namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Power mode of a profile.
	/// </summary>
	public enum PowerMode
	{
		FAST_POWER_SAVE
	}

	/// <summary>
	/// Security type of an infrastructure profile.
	/// </summary>
	public enum WLANSecurityType
	{
		UNDEFINED = -1
	}

	/// <summary>
	/// CCX options of an infrastructure profile.
	/// </summary>
	public enum WLANCCXFlags
	{
		UNDEFINED = -1
	}

	/// <summary>
	/// Performance setting of a profile.
	/// </summary>
	public enum WLAN_PERFORMANCE_SETTING
	{
		UNDEFINED = -1
	}

	/// <summary>
	/// NDIS 802.11 network type (physical layer).
	/// </summary>
	public enum NDIS_802_11_NetworkType
	{
		fh_1mbit = 0
	}

	/// <summary>
	/// NDIS 802.11 infrastructure mode.
	/// </summary>
	public enum NDIS_802_11_NetworkInfrastructure
	{
		Infrastructure_Max = 3
	}

	/// <summary>
	/// NDIS 802.11 power mode.
	/// </summary>
	public enum NDIS_802_11_PowerMode
	{
		cam = 0
	}

	/// <summary>
	/// NDIS 802.11 object identifiers passed as dwOID.
	/// </summary>
	internal enum IEEE802_11_OIDs : uint
	{
		BSSID = 0x0D010101,
		SSID = 0x0D010102,
		INFRASTRUCTURE_MODE = 0x0D010108,
		BSSID_LIST_SCAN = 0x0D01011A,
		NETWORK_TYPE_IN_USE = 0x0D010204,
		TX_POWER_LEVEL = 0x0D010205,
		RSSI = 0x0D010206,
		FRAGMENTATION_THRESHOLD = 0x0D010209,
		RTS_THRESHOLD = 0x0D01020A,
		NUMBER_OF_ANTENNAS = 0x0D01020B,
		CONFIGURATION = 0x0D010211,
		POWER_MODE = 0x0D010216,
		BSSID_LIST = 0x0D010217,
		STATISTICS = 0x0D020212
	}

	internal struct FINTRF_SSIDInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = WLANMarshal.MAX_SSID_LENGTH)]
		internal string szSSID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = WLANMarshal.MAC_ADDRESS)]
		internal byte[] macAddr;
		internal UInt32 dwSignalQuality;
		internal Int32 nSignalStrength;
		internal UInt32 dwOpMode;
		internal UInt32 dwFrequency;
		internal UInt32 dwChannel;
		internal UInt32 dw80211Type;
		internal UInt32 bSecurityEnabled;
	}

	internal struct FINTRF_WLANAdapter
	{
		internal UInt32 dwAdapterHandle;
	}

	internal struct FINTRF_WLANProfile
	{
		internal UInt32 dwProfileType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = WLANMarshal.MAX_PROFILE_NAME_LENGTH)]
		internal string szProfileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = WLANMarshal.MAX_GUID_STRING_LENGTH)]
		internal string szProfileID;
		internal UInt32 dwSSIDPriority;
		internal UInt32 dwProfileOperationalStatus;
		internal UInt32 dwCurrentAdapterHandle;
	}

	internal struct FINTRF_OptimizeRadio_1
	{
		internal UInt32 dwAdapterHandle;
		internal UInt32 dwOptimizeRadio;
	}

	internal struct FINTRF_FipsMode_1
	{
		internal UInt32 dwAdapterHandle;
		internal UInt32 dwEnableFipsMode;
	}

	internal struct NDIS_802_11_SSID
	{
		internal UInt32 SsidLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		internal byte[] Ssid;
	}

	internal struct NDIS_802_11_CONFIGURATION_FH
	{
		internal UInt32 Length;
		internal UInt32 HopPattern;
		internal UInt32 HopSet;
		internal UInt32 DwellTime;
	}

	internal struct NDIS_802_11_CONFIGURATION
	{
		internal UInt32 Length;
		internal UInt32 BeaconPeriod;
		internal UInt32 ATIMWindow;
		internal UInt32 DSConfig;
		internal NDIS_802_11_CONFIGURATION_FH FHConfig;
	}

	internal struct NDIS_802_11_STATISTICS
	{
		internal UInt64 TransmittedFragmentCount;
		internal UInt64 MulticastTransmittedFrameCount;
		internal UInt64 FailedCount;
		internal UInt64 RetryCount;
		internal UInt64 MultipleRetryCount;
		internal UInt64 RTSSuccessCount;
		internal UInt64 RTSFailureCount;
		internal UInt64 ACKFailureCount;
		internal UInt64 FrameDuplicateCount;
		internal UInt64 ReceivedFragmentCount;
		internal UInt64 MulticastReceivedFrameCount;
		internal UInt64 FCSErrorCount;
		internal UInt64 TKIPLocalMICFailures;
		internal UInt64 TKIPICVErrors;
		internal UInt64 TKIPCounterMeasuresInvoked;
		internal UInt64 TKIPReplays;
		internal UInt64 CCMPFormatErrors;
		internal UInt64 CCMPReplays;
		internal UInt64 CCMPDecryptErrors;
		internal UInt64 FourWayHandshakeFailures;
		internal UInt64 WEPUndecryptableCount;
		internal UInt64 WEPICVErrorCount;
		internal UInt64 DecryptSuccessCount;
		internal UInt64 DecryptFailureCount;
	}

	/// <summary>
	/// One entry of the BSSID list; Length is the byte size of the entry.
	/// </summary>
	internal struct NDIS_WLAN_BSSID_EX
	{
		internal UInt32 Length;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		internal byte[] MacAddress;
		internal NDIS_802_11_SSID Ssid;
		internal UInt32 Privacy;
		internal Int32 Rssi;
		internal UInt32 NetworkTypeInUse;
		internal NDIS_802_11_CONFIGURATION Configuration;
		internal UInt32 InfrastructureMode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		internal byte[] SupportedRates;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		internal byte[] IEs;
	}
}

namespace Symbol.Marshaller
{
	/// <summary>
	/// Structures of the device configuration service, named as DCS.X by the adapter code.
	/// </summary>
	internal class DCS
	{
		internal struct FINTRF_AdapterInfo
		{
			internal byte PartNo;
			internal byte ModelNo;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = Symbol.Fusion.WLAN.WLANMarshal.MANUFACTURE_DATE)]
			internal string szManufactureDate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = Symbol.Fusion.WLAN.WLANMarshal.HARDWARE_REVISION)]
			internal string szHardwareRevision;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = Symbol.Fusion.WLAN.WLANMarshal.MAC_ADDRESS)]
			internal byte[] macAddr;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = Symbol.Fusion.WLAN.WLANMarshal.CARD_INFORMATION_STRUCT_VERSION)]
			internal byte[] cardInfoVer;
		}

		internal struct FINTRF_WLANProfileIdentity
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = Symbol.Fusion.WLAN.WLANMarshal.MAX_GUID_STRING_LENGTH)]
			internal string szProfileID;
		}

		internal struct FINTRF_RFBand_Channel_1
		{
			internal UInt32 dwAdapterHandle;
			internal UInt32 dwRFBand;
			internal UInt32 dwChannelList_2_4;
			internal UInt32 dwChannelList_5;
		}
	}
}

namespace Symbol.Wireless
{
	/// <summary>
	/// WLAN management state of an adapter.
	/// </summary>
	public enum WLAN_MANAGEMENT_STATE
	{
		WLAN_MANAGEMENT_FUSION_STATE = 0
	}

	/// <summary>
	/// Radio optimization of an adapter.
	/// </summary>
	public enum WLAN_OPTIMIZE_RADIO
	{
	}

	/// <summary>
	/// FIPS mode of an adapter.
	/// </summary>
	public enum WLAN_FIPS_MODE
	{
	}
}
