using System;
using System.Collections;

namespace Symbol.Fusion.WLAN
{
	/// <summary>Collection of NDIS information classes based upon 802.11 framework.</summary>
	public class NDISInfo
	{
		/// <summary>
		/// Back-reference used by every child accessor to reach the marshal object, the Fusion
		/// handle and the adapter handle.
		/// </summary>
		internal Adapter m_clsAdapter;
		internal NDISInfoBSSID m_clsBSSID;
		internal NDISInfoBSSIDList m_clsBSSIDList;
		internal NDIS_802_11_Configuration m_clsConfiguration;
		internal NDISInfoFragmentationThreshold m_clsFragmentationThreshold;
		internal NDISInfoInfrastructureMode m_clsInfrastructureMode;
		internal NDISInfoNetworkTypeInUse m_clsNetworkTypeInUse;
		internal NDISInfoNumberOfAntennas m_clsNumberOfAntennas;
		internal NDISInfoPowerMode m_clsPowerMode;
		internal NDISInfoRSSI m_clsRSSI;
		internal NDISInfoRTSThreshold m_clsRTSThreshold;
		internal NDISInfoSSID m_clsSSID;
		internal NDIS_802_11_Statistics m_clsStatistics;
		internal NDISInfoTXPowerlevel m_clsTXPowerlevel;

		/// <summary>
		/// Each child gets this instance as its owner; every child Get hands this same object to
		/// the marshal call as the target of the query.
		/// </summary>
		internal NDISInfo(Adapter adapter)
		{
			m_clsAdapter = adapter;
			// Children are built once here and the properties below always return these same
			// instances, so a caller holding a child sees its later updates.
			m_clsBSSID = new NDISInfoBSSID(this);
			m_clsBSSIDList = new NDISInfoBSSIDList(this);
			m_clsConfiguration = new NDIS_802_11_Configuration(this);
			m_clsFragmentationThreshold = new NDISInfoFragmentationThreshold(this);
			m_clsInfrastructureMode = new NDISInfoInfrastructureMode(this);
			m_clsNetworkTypeInUse = new NDISInfoNetworkTypeInUse(this);
			m_clsNumberOfAntennas = new NDISInfoNumberOfAntennas(this);
			m_clsPowerMode = new NDISInfoPowerMode(this);
			m_clsRSSI = new NDISInfoRSSI(this);
			m_clsRTSThreshold = new NDISInfoRTSThreshold(this);
			m_clsSSID = new NDISInfoSSID(this);
			m_clsStatistics = new NDIS_802_11_Statistics(this);
			m_clsTXPowerlevel = new NDISInfoTXPowerlevel(this);
		}

		/// <summary>NDIS BSSID information.</summary>
		public NDISInfoBSSID BSSID
		{
			get
			{
				return m_clsBSSID;
			}
		}

		/// <summary>NDIS BSS ID List scan results accessor class.</summary>
		/// <remarks>A list of available network (BSSIDs) is populated from the most recent 
		/// scan (see <see cref="Adapter.Scan"/>) the first time this 
		/// property is accessed. The list is <i>static</i>, once accessed, a handle 
		/// to a list is returned and future accesses can be made on this handle without requiring 
		/// communication with Fusion.
		/// </remarks>
		public NDISInfoBSSIDList BSSIDList
		{
			get
			{
				return m_clsBSSIDList;
			}
		}

		/// <summary>802.11 physical configuration based upon <i>IEEE 802.11</i> draft 
		/// standards.</summary>
		public NDIS_802_11_Configuration Configuration
		{
			get
			{
				return m_clsConfiguration;
			}
		}

		/// <summary>NDIS fragmentation threshold.</summary>
		/// <remarks>MSDU will be broken into fragments of the specified length.
		/// The range of permissible values will vary depending upon physical layer and 
		/// device being used. This value should never be more that 14 bytes less that 
		/// the amount specified by <see cref="NDISInfoRTSThreshold.RTSThreshold"/>. 
		/// Possible special cases are 0xffffffff==0xffff and 0x00==0x1. Refer to 
		/// associated device hardware manual for device specific information.
		/// </remarks>
		public NDISInfoFragmentationThreshold FragmentationThreshold
		{
			get
			{
				return m_clsFragmentationThreshold;
			}
		}

		/// <summary>NDIS infrastructure mode</summary>
		/// <remarks>Default <i>Get()</i> populates this class with 
		/// <see cref="NDIS_802_11_NetworkInfrastructure.Infrastructure_Max"/>
		/// for an uninitialized NIC.</remarks>
		public NDISInfoInfrastructureMode InfrastructureMode
		{
			get
			{
				return m_clsInfrastructureMode;
			}
		}

		/// <summary>NDIS network type currently in use.</summary>
		/// <remarks>Default <i>Get()</i> populates this class with 
		/// <see cref="NDIS_802_11_NetworkType.fh_1mbit"/>
		/// for an uninitialized NIC.</remarks>
		public NDISInfoNetworkTypeInUse NetworkTypeInUse
		{
			get
			{
				return m_clsNetworkTypeInUse;
			}
		}

		/// <summary>NDIS number of antennas.</summary>
		public NDISInfoNumberOfAntennas NumberOfAntennas
		{
			get
			{
				return m_clsNumberOfAntennas;
			}
		}

		/// <summary>NDIS power mode.</summary>
		/// <remarks>Default <i>Get()</i> populates this class with 
		/// <see cref="WLAN.NDIS_802_11_PowerMode.cam"/> which is a constantly awake 
		/// mode for an uninitialized NIC.</remarks>
		public NDISInfoPowerMode PowerMode
		{
			get
			{
				return m_clsPowerMode;
			}
		}

		/// <summary>NDIS RSSI.</summary>
		/// <remarks>RSSI is a 32-bit signed integer that represents the receive 
		/// signal strength. It is measured in dbM. This value is invalid for IBSS networks. 
		/// A value of 0x7FFFFFFF indicates that the RSSI is invalid, which is the default 
		/// general value. Typical values range from -30 dBm (very close to AP) to -95 dBm.
		/// A range of -60 dBm or higher indicates an excellent or good signal.
		/// -60 dBm to -70 dBm indicates a fair signal. A lower than -70 dBm is a weak 
		/// signal which may cause unpredictable results. Performance varies between 
		/// Access Point vendors.</remarks>
		public NDISInfoRSSI RSSI
		{
			get
			{
				return m_clsRSSI;
			}
		}

		/// <summary>NDIS threshold for requesting 'ready to send'.</summary>
		/// <remarks>If <see cref="NDISInfoFragmentationThreshold.FragmentationThreshold"/> 
		/// is more than this amount, then the driver uses the RTS mechanism to request 
		/// the service of <see cref="NDIS_802_11_Configuration_FH.HopPattern"/>.</remarks>
		public NDISInfoRTSThreshold RTSThreshold
		{
			get
			{
				return m_clsRTSThreshold;
			}
		}

		/// <summary>NDIS SSID.</summary>
		/// <remarks>SSID is a c-string that is terminated by a zero-length byte.</remarks>
		public NDISInfoSSID SSID
		{
			get
			{
				return m_clsSSID;
			}
		}

		/// <summary>NDIS statistics regarding current NIC.</summary>
		/// <remarks>These counters increment once per frame sent to the device driver.</remarks>
		public NDIS_802_11_Statistics Statistics
		{
			get
			{
				return m_clsStatistics;
			}
		}

		/// <summary>NDIS transmitter power level.</summary>
		/// <remarks>The power level in mW (Milli-Watts) of the current transmitter.</remarks>
		public NDISInfoTXPowerlevel TXPowerlevel
		{
			get
			{
				return m_clsTXPowerlevel;
			}
		}

		/// <summary>Retrieves all available NDIS fields from driver.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			// One query per OID in a fixed sequence. The result of each call is discarded, so this
			// method's return value says nothing about whether any single query succeeded.
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.BSSID, this);
			// Reads the stored list from the most recent scan; it does not start a scan. Scan() on
			// the list class does that.
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.BSSID_LIST, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.CONFIGURATION, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.FRAGMENTATION_THRESHOLD, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.INFRASTRUCTURE_MODE, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.NETWORK_TYPE_IN_USE, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.NUMBER_OF_ANTENNAS, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.POWER_MODE, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.RSSI, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.RTS_THRESHOLD, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.SSID, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.STATISTICS, this);
			m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.TX_POWER_LEVEL, this);

			// Always SUCCESS, whatever the individual calls above returned. Check a child's own
			// Get result when the outcome matters.
			return FusionResults.SUCCESS;
		}

	}

	/// <summary>NDIS BSSID information.</summary>
	public class NDISInfoBSSID
	{
		internal string m_sBSSID;
		internal NDISInfo m_clsNDIS;

		internal NDISInfoBSSID(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
		}

		/// <summary>Binary NDIS BSSID</summary>
		/// <remarks>For client mode, this represents the desired access point to join configuration.
		/// A wildcard configuration client connects to any access point. The access point must have the 
		/// disassociate on port mismatch feature enabled and/or the same network name.<br>
		/// For host/peer-to-peer (ad hoc) mode, this represents the identity of the ad hoc 
		/// network. To associate, the host/peer network name and channel configuration must match. When
		/// power save is enabled, the power save polling interval must also match.
		/// </remarks>
		public string BSSID
		{
			get
			{
				// Unlike the other accessors there is no populated flag here, so every read goes
				// back to the driver before returning the stored string.
				Get();
				return m_sBSSID;
			}
			set
			{
				// Stores the value locally only; nothing is sent to the driver. Because the getter
				// re-queries, a value set here is not returned by the next read.
				m_sBSSID = value;
			}
		}

		/// <summary>Gets binary NDIS BSSID</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			// Queries the BSSID OID through the owner's marshal, with the Fusion handle passed by
			// reference as in every call in this file.
			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.BSSID, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>NDIS BSSID list information.</summary>
	public class NDISInfoBSSIDList
	{
		internal ArrayList m_BSSIDList;
		internal NDISInfo m_clsNDIS;
		/// <summary>
		/// Stays false until the first read of BSSIDList; it is never reset here, so later scans do
		/// not refresh the property.
		/// </summary>
		internal bool bPopulated;

		internal NDISInfoBSSIDList(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			// Starts empty, so the property never returns null even if the first query returns
			// nothing.
			m_BSSIDList = new ArrayList();
		}

		/// <summary>List of available network (BSSIDs) populated from the most recent 
		/// scan (see <see cref="Adapter.Scan"/>) the first time this 
		/// property is accessed. The list is <i>static</i>, once accessed, a handle 
		/// to a list is returned and future accesses can be made on this handle without requiring 
		/// communication with Fusion.</summary>
		public System.Collections.ArrayList BSSIDList
		{
			get
			{
				// The flag is set whatever Get returned, so a failed first query is not retried
				// through this property. Call Get() directly to refresh the list.
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				// Returns the live ArrayList, not a copy. Changes made by the caller stay in the
				// cache.
				return m_BSSIDList;
			}
		}

		/// <summary>Gets most recent BSSID list from driver.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			// Reads the stored results only. Run Scan() first and allow it time to finish, or the
			// list can be stale or empty.
			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.BSSID_LIST, m_clsNDIS);

			return retval;
		}

		/// <summary>Performs a scan of visible access points on all channels in <see cref="Channels"/>.
		/// This operation typically takes 2 seconds per channel.</summary>
		/// <remarks>For best results ensure that a SSID is not configured at this point.</remarks>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Scan()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			// A set request on the scan OID. It only triggers the scan; results come later through
			// Get().
			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.SetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.BSSID_LIST_SCAN, m_clsNDIS);

			return retval;
		}

	}

	/// <summary>Configuration for <i>IEEE 802.11</i>.</summary>
	public class NDIS_802_11_Configuration
	{
		internal int m_nLength;
		internal int m_nBeaconPeriod;
		internal int m_nATIMWindow;
		internal int m_nDSConfig;
		internal NDIS_802_11_Configuration_FH m_FHConfig;
		internal NDISInfo m_clsNDIS;
		/// <summary>
		/// Shared by all five getters, so the first read of any of them triggers the single driver
		/// query for the whole structure.
		/// </summary>
		internal bool bPopulated;

		internal NDIS_802_11_Configuration(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			
			// Zeros until the first query fills them. A detached instance keeps these zeros,
			// because its Get never reaches the driver.
			m_nLength = 0;
			m_nBeaconPeriod = 0;
			m_nATIMWindow = 0;
			m_nDSConfig = 0;
			m_FHConfig = new NDIS_802_11_Configuration_FH();
		}

		/// <summary>
		/// Detached form used by NDIS_WLAN_BSSID. With no owner, Get returns ERROR_NOT_SUPPORTED,
		/// and the values come only from whatever fills the fields directly.
		/// </summary>
		internal NDIS_802_11_Configuration() // for usage in other classes
		{
			m_clsNDIS = null;
			m_nLength = 0;
			m_nBeaconPeriod = 0;
			m_nATIMWindow = 0;
			m_nDSConfig = 0;
			m_FHConfig = new NDIS_802_11_Configuration_FH();
		}

		/// <summary>
		/// Internal structure length, not exposed publicly.
		/// </summary>
		internal int Length
		{
			get
			{
				// Same lazy pattern as the getters below. The flag is set even when Get fails or
				// is unsupported, so later reads return whatever the fields hold.
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nLength;
			}
		}

		/// <summary>Beacon interval of IBSS networks defined as number of Time Units (TU)
		/// between beacon transmissions. One time unit is defined as 1024 microseconds (us).
		/// </summary>
		public int BeaconPeriod
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nBeaconPeriod;
			}
		}

		/// <summary>The ATIM window used in an 802.11 ad-hoc network.
		/// It is the duration in Kiloseconds (1/1024) in which only announcement messages 
		/// are broadcast by the devices. This allows power save capable stations to 
		/// wakeup and save a list of stations with pending data to transmit.<br>
		/// If  a peer has pending data it will send an ATIM message during this window 
		/// informing the destination peer to stay awake. If the destination has 
		/// transitioned to sleep mode it will awaken to receive the data. This will 
		/// incur a slight delay upon transmission.
		/// <br>
		/// If ATIM = 0 (Kmicroseconds) then no ATIMs are sent and all stations are constantly 
		/// awake.
		/// </summary>
		public int ATIMWindow
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nATIMWindow;
			}
		}

		/// <summary>802.11 DS channel number configuration.<br>
		/// Channels are listed 1 - 14, this field in Kilohertz (KHz).
		/// <remarks>United states 2.4 GHz operates only on Channels 1 - 11 in Support 
		/// of the 802.11 specification and/or FCC rule parts 15.202, 15.203, and 
		/// 15.204.
		/// </remarks>
		/// <table>
		/// <tr><th>Centre Frequency</th><th>Centre Wavelength</th>
		/// <th>North America</th><th>Europe</th><th>Japan</th></tr>
		/// <tr><td>2.4100 GHz</td><td>124.47 mm</td><td align="center">CH 1</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4170 GHz</td><td>124.09 mm</td><td align="center">CH 2</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4240 GHz</td><td>123.72 mm</td><td align="center">CH 3</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4310 GHz</td><td>123.34 mm</td><td align="center">CH 4</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4380 GHz</td><td>122.98 mm</td><td align="center">CH 5</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4450 GHz</td><td>122.61 mm</td><td align="center">CH 6</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4520 GHz</td><td>122.25 mm</td><td align="center">CH 7</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4590 GHz</td><td>121.89 mm</td><td align="center">CH 8</td>
		/// <td align="center">-</td><td align="center">-</td></tr>
		/// <tr><td>2.4660 GHz</td><td>121.54 mm</td><td align="center">CH 9</td>
		/// <td align="center">CH 1</td><td align="center">-</td></tr>
		/// <tr><td>2.4730 GHz</td><td>121.18 mm</td><td align="center">CH 10</td>
		/// <td align="center">CH 2</td><td align="center">-</td></tr>
		/// <tr><td>2.4800 GHz</td><td>120.83 mm</td><td align="center">CH 11</td>
		/// <td align="center">CH 3</td><td align="center">-</td></tr>
		/// <tr><td>2.4840 GHz</td><td>120.64 mm</td><td align="center">-</td>
		/// <td align="center">CH 4</td><td align="center">CH 15</td></tr>
		/// <tr><td>2.4870 GHz</td><td>120.50 mm</td><td align="center">-</td>
		/// <td align="center">CH 5</td><td align="center">-</td></tr>
		/// <tr><td>2.4900 GHz</td><td>120.36 mm</td><td align="center">-</td>
		/// <td align="center">CH 6</td><td align="center">-</td></tr>
		/// <tr><td>2.4930 GHz</td><td>120.22 mm</td><td align="center">-</td>
		/// <td align="center">CH 7</td><td align="center">-</td></tr>
		/// <tr><td>2.4960 GHz</td><td>120.08 mm</td><td align="center">-</td>
		/// <td align="center">CH 8</td><td align="center">-</td></tr>
		/// <tr><td>2.4990 GHz</td><td>119.95 mm</td><td align="center">-</td>
		/// <td align="center">CH 9</td><td align="center">CH 21</td></tr>
		/// <tr><td>2.5070 GHz</td><td>119.57 mm</td><td align="center">-</td>
		/// <td align="center">CH 10</td><td align="center">-</td></tr>
		/// <tr><td>2.5100 GHz</td><td>119.43 mm</td><td align="center">-</td>
		/// <td align="center">CH 11</td><td align="center">CH 23</td></tr>
		/// <tr><td>2.5170 GHz</td><td>119.10 mm</td><td align="center">-</td>
		/// <td align="center">CH 12</td><td align="center">CH 27</td></tr>
		/// <tr><td>2.5240 GHz</td><td>118.76 mm</td><td align="center">-</td>
		/// <td align="center">CH 13</td><td align="center">CH 29</td></tr>
		/// <tr><td>2.5350 GHz</td><td>118.25 mm</td><td align="center">-</td>
		/// <td align="center">-</td><td align="center">CH 32</td></tr>
		/// </table></summary>
		public int DSConfig
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nDSConfig;
			}
		}

		/// <summary>The configuration of the Frequency Hopping (FH) 802.11 devices.</summary>
		/// <remarks>Factory configured devices are initialized to <i>80.11 3 hop</i> which is 
		/// Canada/US and <i>80.11 5 hop</i> is Europe/20 channels.</remarks>
		public NDIS_802_11_Configuration_FH ConfigFH
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				// Returns the nested instance itself, so its values reflect whatever the
				// configuration query wrote into it.
				return m_FHConfig;
			}
		}

		/// <summary>Gets the Configuration.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			// A detached instance has no adapter path, so the query is refused rather than
			// dereferencing a null owner.
			if (m_clsNDIS == null)
			{
				return FusionResults.ERROR_NOT_SUPPORTED;
			}

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.CONFIGURATION, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Configuration for <i>Frequency Hopping 802.11</i>.</summary>
	/// <remarks>Under <i>802.11</i> all default values should be in hex.</remarks>
	public class NDIS_802_11_Configuration_FH
	{
		internal int m_nLength;
		internal int m_nHopPattern;
		internal int m_nHopSet;
		internal int m_nDwellTime;

		internal NDIS_802_11_Configuration_FH()
		{
			// Every field stays zero until the enclosing configuration is filled in.
			m_nLength = 0;
			m_nHopPattern = 0;
			m_nHopSet = 0;
			m_nDwellTime = 0;
		}

		internal int Length
		{
			get
			{
				return m_nLength;
			}
		}

		/// <summary>Hop Pattern is a Frequency Hopping hop pattern derived from the 802.11 specification.</summary>
		/// <remarks>
		/// <para>Factory configured default is 2 for Canada/US and 5 for Europe.
		/// Null==0x00!  URMM==74dec-93dec==4A-5D-hex, or as driver represents 
		/// 80.11 3 hop==80.11 5 hop -1000dec==-3E8-hex==FFFFFC18-hex.
		/// </para><table><tr><th>Hop<br>Pattern</th><th>Country</th></tr>
		/// <tr><td align="center">2</td><td>Canada (CA)</td></tr>
		/// <tr><td align="center">2</td><td>US (FCC)</td></tr>
		/// <tr><td align="center">2?</td><td>Spain (ES)</td></tr>
		/// <tr><td align="center">2?</td><td>Italy (IT)</td></tr>
		/// <tr><td align="center">5</td><td>France (FR)</td></tr>
		/// <tr><td align="center">5</td><td>Finland (FI)</td></tr>
		/// <tr><td align="center">5</td><td>Sweden (SE)</td></tr>
		/// <tr><td align="center">5</td><td>Belgium (BE)</td></tr>
		/// <tr><td align="center">5</td><td>Netherlands (NL)</td></tr>
		/// <tr><td align="center">5</td><td>Austria (AT)</td></tr>
		/// <tr><td align="center">5</td><td>United Kingdom (GB)</td></tr>
		/// <tr><td align="center">5</td><td>Greece (GR)</td></tr>
		/// <tr><td align="center">5</td><td>Denmark (DK)</td></tr>
		/// <tr><td align="center">5</td><td>Portugal (PT)</td></tr>
		/// <tr><td align="center">5</td><td>Germany (DE)</td></tr>
		/// <tr><td align="center">5</td><td>Ireland (IE)</td></tr>
		/// <tr><td align="center">5</td><td>Malta (MT)</td></tr>
		/// <tr><td align="center">5</td><td>Norway (NO)</td></tr>
		/// <tr><td align="center">5</td><td>Luxembourg (LU)</td></tr>
		/// <tr><td align="center">5</td><td>Switzerland (CH)</td></tr>
		/// </table>
		/// </remarks>
		public int HopPattern
		{
			get
			{
				return m_nHopPattern;
			}
		}

		/// <summary>Hop Set defines the Frequency Hopping hop set used.</summary>
		/// <remarks>
		/// <para>Factory default for Canada/US is 1 and Europe 54 dec.</para><br>
		/// <para>Frequencies in 2.4 GHz band:<br>
		/// 78<br>
		/// 76<br>
		/// 74 = URMM-00 Europe Only<br>
		/// 72<br>
		/// 69 = URMM-01 Europe Only<br>
		/// 68<br>
		/// 66 = URMM-04 Europe Only<br>
		/// 64 = IREG-06<br>
		/// 62 = FCC-08, IREG-08<br>
		/// 61<br>
		/// 60 = IREG-10, IREG-53<br>
		/// 58 = FCC-12<br>
		/// 56<br>
		/// 54 = ETSI-16, FCC-16, IREG-17<br>
		/// 52<br>
		/// 51 = MKK-18<br>
		/// 50 = ETSI-19<br>
		/// 49 = MKK-19<br>
		/// 48 = ETSI-20, FCC-20, IREG-21<br>
		/// 48 = MKK-21<br>
		/// 46<br>
		/// 45 = MKK-22<br>
		/// 44 = ETSI-23, FCC-24, IREG-25, MKK-24, IREG-55<br>
		/// 40 = MKK-26<br>
		/// 38 = IREG-29<br>
		/// 36 = ETSI-30, FCC-30, MKK-29, IREG-31<br>
		/// 34<br>
		/// 32 = ETSI-38, FCC-38, IREG-38, MKK-35<br>
		/// 30<br>
		/// 28 = ETSI-41, FCC-41, MKK-39<br>
		/// 26<br>
		/// 24 = ETSI-44, FCC-44, IREG-44, MKK-43<br>
		/// 22<br>
		/// 20 = ETSI-47, FCC-47, MKK-45<br>
		/// 18<br>
		/// 16 = ETSI-51, FCC-51, IREG-51, MKK-49<br>
		/// 14<br>
		/// 12 = ETSI-54, FCC-54, MKK-52, IREG-54<br>
		/// 10<br>
		/// 9 = FCC-57<br>
		/// 8 = ETSI-59<br>
		/// 7 = FCC-62<br>
		/// 6 = ETSI-65, MKK-58, IREG-64<br>
		/// 5 = ETSI-68, MKK-61<br>
		/// 4 = ETSI-71<br>
		/// 3 = ETSI-74, FCC-73<br>
		/// 2 = ETSI-76<br>
		/// 1 = FCC-79<br>
		/// </para>
		/// </remarks>
		public int HopSet
		{
			get
			{
				return m_nHopSet;
			}
		}

		/// <summary>Dwell time defines the fractional value in Kmicroseconds of how long 
		/// the Frequency Hopped signal remains on its current frequency before moving
		/// to the next selected frequency.
		/// <para>Factory default for Canada/US is 0x400 and Europe is 0x800.</para></summary>
		public int DwellTime
		{
			get
			{
				return m_nDwellTime;
			}
		}

	}

	/// <summary>Fragmentation Threshold.</summary>
	public class NDISInfoFragmentationThreshold
	{
		internal int m_nFragmentationThreshold;
		internal NDISInfo m_clsNDIS;
		/// <summary>
		/// Set on the first read and never cleared, so later reads return the cached or locally set
		/// value without a new driver query.
		/// </summary>
		internal bool bPopulated;

		internal NDISInfoFragmentationThreshold(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			m_nFragmentationThreshold = 0;
		}
		
		/// <summary>A fragmentation threshold is the Maximum Service Data Unit (MSDU) size.
		/// <para>MSDU will be broken into fragments of the specified length. The range of permissible 
		/// values will vary depending upon physical layer and device being used. This 
		/// value should never be more that 14 bytes less that the amount specified by 
		/// <see cref="NDISInfoRTSThreshold.RTSThreshold"/>. Possible special 
		/// cases are 0xffffffff==0xffff and 0x00==0x1. Refer to associated device 
		/// hardware manual for device specific information.
		/// </para></summary>
		public int FragmentationThreshold
		{
			get
			{
				// A value stored through the setter before the first read is overwritten by this
				// initial query.
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nFragmentationThreshold;
			}
			set
			{
				// Local only. No set OID is issued, so the adapter's threshold is left unchanged.
				m_nFragmentationThreshold = value;
			}
		}

		/// <summary>Gets current fragmentation threshold settings.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.FRAGMENTATION_THRESHOLD, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Infrastructure mode.</summary>
	public class NDISInfoInfrastructureMode
	{
		internal NDIS_802_11_NetworkInfrastructure m_InfrastructureMode;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoInfrastructureMode(NDISInfo NDIS)
		{
			// The field keeps the enum's default value until the first query.
			m_clsNDIS = NDIS;
		}

		/// <summary>Value of infrastructure mode.</summary>
		/// <remarks>Default <i>Get()</i> populates this class with 
		/// <see cref="NDIS_802_11_NetworkInfrastructure.Infrastructure_Max"/>
		/// for an uninitialized NIC.</remarks>
		public NDIS_802_11_NetworkInfrastructure InfrastructureMode
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_InfrastructureMode;
			}
			set
			{
				// Local only. The driver is not told of the change.
				m_InfrastructureMode = value;
			}
		}

		/// <summary>Gets current infrastructure settings.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.INFRASTRUCTURE_MODE, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Current network type in operation.</summary>
	public class NDISInfoNetworkTypeInUse
	{
		internal NDIS_802_11_NetworkType m_NetworkTypeInUse;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoNetworkTypeInUse(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
		}

		/// <summary>Represents the current network type being used by the wireless 
		/// network adapter.</summary>
		/// <remarks>The network is changed by setting the <see cref="NDIS_802_11_Configuration_FH.HopPattern"/> 
		/// or <see cref="NDIS_802_11_Configuration.DSConfig"/> variables 
		/// according to the frequencies supported by the device.
		/// <para>Default <i>Get()</i> populates this class with 
		/// <see cref="NDIS_802_11_NetworkType.fh_1mbit"/>
		/// for an uninitialized NIC.</para></remarks>
		public NDIS_802_11_NetworkType NetworkTypeInUse
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_NetworkTypeInUse;
			}
			set
			{
				// Local only. The adapter's network type is not changed by this assignment.
				m_NetworkTypeInUse = value;
			}
		}

		/// <summary>Gets current network type in use.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.NETWORK_TYPE_IN_USE, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Number of Antennas.</summary>
	public class NDISInfoNumberOfAntennas
	{
		internal int m_nNumberOfAntennas;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoNumberOfAntennas(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			// Zero means not yet read, or the query wrote nothing.
			m_nNumberOfAntennas = 0;
		}
		
		/// <summary>Represents the number of antennas in diversity mode.</summary>
		/// <remarks>Factory configured <see cref="Symbol.Fusion.WLAN.Device"/> go into 
		/// diversity mode on boot up. If the device has an internal antenna it typically 
		/// is the default once enabled. Diversity mode with 802.11 turns internal 
		/// antenna present == 1 to <i>off</i>. This feature is to be used with <b>caution</b> 
		/// as this may turn off the internal antenna, which 
		/// if <see cref="NDIS_802_11_Statistics.FailedCount"/> increments 
		/// there is the possibility that the external antenna has become 
		/// disconnected from the Mini-PCI cable.</remarks>
		public int NumberOfAntennas
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nNumberOfAntennas;
			}
		}

		/// <summary>Gets the number of antenna.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.NUMBER_OF_ANTENNAS, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Power Mode.</summary>
	public class NDISInfoPowerMode
	{
		internal NDIS_802_11_PowerMode m_PowerMode;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoPowerMode(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
		}

		/// <summary>Power Mode of NIC.<br>
		/// CAM - is a constantly awake mode.<br>
		/// PS - is power save mode, this enables 802.11 shut down for a periodic intervals.</summary>
		/// <remarks>Default <i>Get()</i> populates this class with 
		/// <see cref="WLAN.NDIS_802_11_PowerMode.cam"/> which is a constantly awake 
		/// mode for an uninitialized NIC.</remarks>
		public NDIS_802_11_PowerMode PowerMode
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_PowerMode;
			}
			set
			{
				// Local only. Assigning here does not switch the adapter's power mode.
				m_PowerMode = value;
			}
		}

		/// <summary>Gets power mode of target NIC.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.POWER_MODE, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Receive Signal Strength Indicator.</summary>
	/// <remarks>Typical values range from -30 dBm (very close to AP) to -95 dBm.
	/// Range of -60 dBm or higher indicates an excellent or good signal.
	/// -60 dBm to -70 dBm indicates a fair signal. Lower than -70 dBm is a weak 
	/// signal which may cause unpredictable results. Performance varies between 
	/// Access Point vendors.
	/// </remarks>
	public class NDISInfoRSSI
	{
		internal int m_nRSSI;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoRSSI(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			// Zero until read. The driver's own invalid marker is 0x7FFFFFFF, not this initial
			// zero.
			m_nRSSI = 0;
		}

		/// <summary>Represents the receive signal strength.</summary>
		/// <remarks>It is measured in dbM. This value is invalid for IBSS networks. 
		/// A value of <i>0x7FFFFFFF</i> indicates that the RSSI is invalid, which is the default 
		/// general value.
		/// </remarks>
		public int RSSI
		{
			get 
			{
				// Cached after the first read, so polling this property shows no change. Call
				// Get() for each fresh sample.
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nRSSI; 
			}
		}

		/// <summary>Gets the RSSI.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.RSSI, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Request to Send (RTS) threshold.</summary>
	public class NDISInfoRTSThreshold
	{
		internal int m_nRTSThreshold;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoRTSThreshold(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			m_nRTSThreshold = 0;
		}

		/// <summary>Threshold for 'Request To Send'.
		/// <para>If the data fragmentation threshold is larger than the RTS threshold, then 
		/// the sending device uses the RTS mechanism to request hop pattern usage. 
		/// 0xffffffff==0xffff and 0x00==0x1 biased towards no RTS. This value should 
		/// never be larger than by more than 14 bytes of the value specified by 
		/// <see cref="NDISInfoFragmentationThreshold.FragmentationThreshold"/>.
		/// </para></summary>
		public int RTSThreshold
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nRTSThreshold;
			}
			set
			{
				// Local only. No set request goes to the driver.
				m_nRTSThreshold = value;
			}
		}

		/// <summary>Gets RTS threshold.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.RTS_THRESHOLD, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Service Set Identifier (SSID) or <i>network name</i> of device being 
	/// managed by this instance.</summary>
	public class NDISInfoSSID
	{
		internal string m_sSSID;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoSSID(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			// Empty rather than null, so callers can use the string before the first query.
			m_sSSID = "";
		}

		/// <summary>Used to logically network 802.11 clients. </summary>
		/// <remarks> For client mode this represents the network to join. A null string 
		/// configuration client connects to any Access Point. The Access Point 1 must 
		/// have the disassociate on port mismatch feature turned on and be configured 
		/// with the same network name.<br>
		/// For host/peer-to-peer it represents the network name for the ad hoc network. To 
		/// associate, the host/peer network name, power save polling interval, and 
		/// channel configurations must match.</remarks>
		public string SSID
		{
			get
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_sSSID;
			}
			set
			{
				// Local only. Joining a different network needs a driver set request, which this
				// setter does not issue.
				m_sSSID = value;
			}
		}

		/// <summary>Gets SSID.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.SSID, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Class representing the current settings of the NDIS 802.11 driver.</summary>
	/// <remarks>These counters increment once per frame sent to the IPs device driver from 
	/// the host-to-IRAM interface. There is the possibility that upon a counter incrementing 
	/// if the frames were transmitted it was discovered to be not in the operating set 
	/// of the <see cref="Adapter"/>. They are logged in the Tx 
	/// path as such, and the counter for <see cref="FailedCount"/> may increment. 
	/// These counters will not be cleared due to a system crash.<br>
	/// Because these counters may wrap the standard dictates that one should poll the 
	/// statistics NDIS Object Identifier (OID) only once per inter-frame interval. A 
	/// device has a 16 byte and 8 byte buffer located at the base of DPM memory location 
	/// <i>40FDF00-hex</i> for Rx and Tx packet data subheaders. These are available through 
	/// the <see cref="Adapter.LowLevelRead"/>.<br>
	/// NDIS also supports counting of dropped packets, the counters cause the whole 
	/// system to lock or crash when being set. The method of determining when the 
	/// driver has incremented <see cref="FailedCount"/> is typically done 
	/// by noting a drop in throughput.
	/// </remarks>
	public class NDIS_802_11_Statistics
	{
		/// <summary>
		/// 64-bit fields, so a single counter cannot overflow on the managed side. Wrap-around
		/// happens in the driver's own counters.
		/// </summary>
		internal long m_nTransmittedFragmentCount;
		internal long m_nMulticastTransmittedFrameCount; 
		internal long m_nFailedCount; 
		internal long m_nRetryCount;
		internal long m_nMultipleRetryCount; 
		internal long m_nRTSSuccessCount; 
		internal long m_nRTSFailureCount; 
		internal long m_nACKFailureCount; 
		internal long m_nFrameDuplicateCount; 
		internal long m_nReceivedFragmentCount; 
		internal long m_nMulticastReceivedFrameCount; 
		internal long m_nFCSErrorCount; 
		internal long m_nTKIPLocalMICFailures; 
		internal long m_nTKIPICVErrors; 
		internal long m_nTKIPCounterMeasuresInvoked;
		internal long m_nTKIPReplays; 
		internal long m_nCCMPFormatErrors; 
		internal long m_nCCMPReplays; 
		internal long m_nCCMPDecryptErrors; 
		internal long m_nFourWayHandshakeFailures; 
		internal long m_nWEPUndecryptableCount; 
		internal long m_nWEPICVErrorCount; 
		internal long m_nDecryptSuccessCount; 
		internal long m_nDecryptFailureCount; 
		internal NDISInfo m_clsNDIS;
		/// <summary>
		/// One flag shared by all counters, so every getter returns values from the same query.
		/// </summary>
		internal bool bPopulated;

		internal NDIS_802_11_Statistics(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;

			m_nTransmittedFragmentCount = 0;
			m_nMulticastTransmittedFrameCount = 0; 
			m_nFailedCount = 0; 
			m_nRetryCount = 0;
			m_nMultipleRetryCount = 0; 
			m_nRTSSuccessCount = 0; 
			m_nRTSFailureCount = 0; 
			m_nACKFailureCount = 0; 
			m_nFrameDuplicateCount = 0; 
			m_nReceivedFragmentCount = 0; 
			m_nMulticastReceivedFrameCount = 0; 
			m_nFCSErrorCount = 0; 
			m_nTKIPLocalMICFailures = 0; 
			m_nTKIPICVErrors = 0; 
			m_nTKIPCounterMeasuresInvoked = 0;
			m_nTKIPReplays = 0; 
			m_nCCMPFormatErrors = 0; 
			m_nCCMPReplays = 0; 
			m_nCCMPDecryptErrors = 0; 
			m_nFourWayHandshakeFailures = 0; 
			m_nWEPUndecryptableCount = 0; 
			m_nWEPICVErrorCount = 0; 
			m_nDecryptSuccessCount = 0; 
			m_nDecryptFailureCount = 0; 
		}

		/// <summary>MSDUs successfully transmitted by the firmware.</summary>
		/// <remarks>See <see cref="FailedCount"/> for transport errors.</remarks>
		public long TransmittedFragmentCount
		{
			get 
			{
				// To compare counters over time, call Get() between samples; the properties alone
				// never refresh.
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTransmittedFragmentCount;
			}
		}

		/// <summary>Represents the number of multicast or broadcast 802.11 frames 
		/// transmitted.</summary>
		public long MulticastTransmittedFrameCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nMulticastTransmittedFrameCount;
			}
		}

		/// <summary>Represents the number of failed/dropped and retransmitted MSDUs 
		/// where <see cref="RetryCount"/>+1==<see cref="FailedCount"/>.
		/// </summary>
		public long FailedCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nFailedCount;
			}
		}

		
		/// <summary>Represents the number of times that an MSDU is retransmitted.</summary>
		public long RetryCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nRetryCount;
			}
		}

		/// <summary>Represents the number of times that an MSDU is transmitted 
		/// successfully after it is retried more than once.</summary>
		public long MultipleRetryCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nMultipleRetryCount;
			}
		}
		
		/// <summary>Represents the number of times that a CTS or ACK packet is received 
		/// after the device transmits an RTS.</summary>
		/// <remarks> This counter should only increment when the hardware is operating in 
		/// an area where backround traffic is present. Some non-standard hop patterns 
		/// also set this variable to zero. This can be normal in environments 
		/// relatively devoid of traffic.
		/// </remarks>
		public long RTSSuccessCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nRTSSuccessCount;
			}
		}
		
		/// <summary>Represents the number of times that a CTS or ACK packet is not received 
		/// after the device transmits an RTS.</summary>
		/// <remarks>This counter will increment when an MSDU is retransmitted.</remarks>
		public long RTSFailureCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nRTSFailureCount;
			}
		}
		
		/// <summary>Represents the number of times that an ACK is not received after the device 
		/// transmits a packet where ACK is expected. This includes multicast transmissions 
		/// as a retransmit operation is performed on multicast traffic.</summary>
		/// <remarks>The device performed an RTS/CTS request-to-send prior to transmission. 
		/// This will increment this counter when the MSDU is retransmitted. 
		/// This counter will also increment when a packet sits on the transmit queue longer 
		/// than its lifetime period.
		/// </remarks>
		public long ACKFailureCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nACKFailureCount;
			}
		}
		
		/// <summary>Represents the number of times that an identical copy of a frame is 
		/// received. This implies that the transmitter retried a frame due to a lost 
		/// ACK packet, although an RTS/CTS was not performed.
		/// </summary>
		/// <remarks> Generally caused when an external interference appears and masks 
		/// the link with loud noise. May cause the device to lag temporarily though no 
		/// <see cref="FailedCount"/> is present.
		/// </remarks>
		public long FrameDuplicateCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nFrameDuplicateCount;
			}
		}

		
		/// <summary>Represents the number of Frame Framgents received.</summary>
		public long ReceivedFragmentCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nReceivedFragmentCount;
			}
		}
		
		/// <summary>The number of multicast or broadcast frames received.</summary>
		public long MulticastReceivedFrameCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nMulticastReceivedFrameCount;
			}
		}
		
		/// <summary>The number of frames received with errors. This counter increments 
		/// when the 802.11 Frame Control Sequence (FCS) reports an error and the packet 
		/// is discarded. This is not an Ethernet FCS as a data link packet is not present.
		/// This is the standard Cyclic Redundancy Check (CRC) implemented for 802.11.</summary>
		public long FCSErrorCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nFCSErrorCount;
			}
		}
		
		/// <summary>The number of <i>Temporary Key Integrity Protocol (TKIP)</i> local MIC failures that occur.</summary>
		public long TKIPLocalMICFailures
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTKIPLocalMICFailures;
			}
		}
		
		/// <summary>The number of <i>TKIP</i> packets with Integrity Check Vector (ICV) errors that were received.</summary>
		public long TKIPICVErrors
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTKIPICVErrors;
			}
		}
		
		/// <summary>The number of times <i>TKIP</i> countermeasures have been invoked.</summary>
		public long TKIPCounterMeasuresInvoked
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTKIPCounterMeasuresInvoked;
			}
		}
		
		/// <summary>The number of <i>TKIP</i> replay errors that have been detected.</summary>
		public long TKIPReplays
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTKIPReplays;
			}
		}
		
		/// <summary>The number of <i>Advanced Encyptyion Standard in Counter Mode (CCMP)</i> format errors that occur.</summary>
		public long CCMPFormatErrors
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nCCMPFormatErrors;
			}
		}
		
		/// <summary>The number of <i>CCMP</i> replay errors that occur.</summary>
		public long CCMPReplays
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nCCMPReplays;
			}
		}
		
		/// <summary>The number of <i>CCMP</i> decryption errors.</summary>
		/// <remarks>A <i>Corrupt FCS</i> caused by a damaged/vibrated antenna connector, a weak 
		/// environment, or other environmental influence can increment this counter.</remarks>
		public long CCMPDecryptErrors
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nCCMPDecryptErrors;
			}
		}
		
		/// <summary>The number of failures that have occurred during the <i>4-way handshake</i> sequence 
		/// used as part of the RSN/TKIP/CCMP key management scheme.</summary>
		public long FourWayHandshakeFailures
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nFourWayHandshakeFailures;
			}
		}
		
		/// <summary>Represents the number of WEP decryption failures when a default key value 
		/// is not configured/exists.</summary>
		public long WEPUndecryptableCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nWEPUndecryptableCount;
			}
		}
		
		/// <summary>Represents the number of decrypted WEP packets that failed the ICV as 
		/// required for WEP framing. This counter only increments when the private 
		/// status is <i>PrivacyExempt</i> has discarded.</summary>
		/// <remarks>An Access Point must be configured to the same key as this NIC.</remarks>
		public long WEPICVErrorCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nWEPICVErrorCount;
			}
		}
		
		/// <summary>Represents the number of packets decrypted that passed the ICV, though 
		/// there packet was altered, and also packets that did not invoke WEP or were not 
		/// invoked.</summary>
		public long DecryptSuccessCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nDecryptSuccessCount;
			}
		}
		
		/// <summary>Represents the number of packets decrypted that did not pass the ICV and 
		/// were discarded.</summary>
		public long DecryptFailureCount
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nDecryptFailureCount;
			}
		}

		/// <summary>Gets current NDIS statistics.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			// A single STATISTICS query fills every counter field at once through the owner.
			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.STATISTICS, m_clsNDIS);

			return retval;
		}
	}

	/// <summary>Transmit power level of device in milliwatts (mW).</summary>
	public class NDISInfoTXPowerlevel
	{
		internal int m_nTXPowerlevel;
		internal NDISInfo m_clsNDIS;
		internal bool bPopulated;

		internal NDISInfoTXPowerlevel(NDISInfo NDIS)
		{
			m_clsNDIS = NDIS;
			m_nTXPowerlevel = 0;
		}
		
		/// <summary>Current transmit power level of device in milliwatts (mW).</summary>
		public int TXPowerlevel
		{
			get 
			{
				if (!bPopulated)
				{
					Get();
					bPopulated = true;
				}
				return m_nTXPowerlevel;
			}
			set
			{
				// Local only. The radio's output power is not changed by this assignment.
				m_nTXPowerlevel = value;
			}
		}

		/// <summary>Gets current transmit power level.</summary>
		/// <returns>See <see cref="FusionResults"/>.</returns>
		public FusionResults Get()
		{
			FusionResults retval = FusionResults.UNKNOWN_ERROR;

			retval = m_clsNDIS.m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetNDISData(ref m_clsNDIS.m_clsAdapter.m_clsWlan.m_FusionHandle, 
				m_clsNDIS.m_clsAdapter.m_AdapterHandle, IEEE802_11_OIDs.TX_POWER_LEVEL, m_clsNDIS);

			return retval;
		}
	}

}
