namespace Symbol.Fusion.WLAN
{
	/// <summary>The result of a BSSID <i>scan</i> (see <see cref="Adapter.Scan"/>).</summary>
	public class NDIS_WLAN_BSSID
	{
		internal string m_MACAddress;
		internal string m_SSID;
		internal int m_nPrivacy;
		internal int m_nRSSI;
		/// <summary>
		/// Not initialised in the constructor, so it keeps the enum's default value unless filled.
		/// </summary>
		internal NDIS_802_11_NetworkType m_NetworkTypeInUse;
		internal NDIS_802_11_Configuration m_Configuration;
		internal NDIS_802_11_NetworkInfrastructure m_NetworkInfrastructure;
		/// <summary>
		/// Both arrays stay null until filled, so callers must check for null before use.
		/// </summary>
		internal byte[] m_SupportedRates;
		internal byte[] m_IEs;

		internal NDIS_WLAN_BSSID()
		{
			m_MACAddress = "";
			m_SSID = "";
			m_nPrivacy = 0;
			m_nRSSI = 0;
			// Detached configuration, so its getters never query the driver and only show the
			// values stored for this entry.
			m_Configuration = new NDIS_802_11_Configuration();
		}

		/// <summary>Access point MAC address, this also is the <i>BSSID</i>.</summary>
		public string MACAddress
		{
			get
			{
				return m_MACAddress;
			}
		}

		/// <summary>Network name.</summary>
		public string SSID
		{
			get
			{
				return m_SSID;
			}
		}

		/// <summary>Encryption scheme.</summary>
		public int Privacy
		{
			get
			{
				return m_nPrivacy;
			}
		}

		/// <summary>RSSI in dBm.</summary>
		public int RSSI
		{
			get
			{
				return m_nRSSI;
			}
		}
		
		/// <summary>Networking type.</summary>
		public NDIS_802_11_NetworkType NetworkTypeInUse
		{
			get
			{
				return m_NetworkTypeInUse;
			}
		}

		/// <summary>Access point configuration.</summary>
		public NDIS_802_11_Configuration Configuration
		{
			get
			{
				return m_Configuration;
			}
		}

		/// <summary>Ad hoc, IBSS, or Infrastructure, BSS.</summary>
		public NDIS_802_11_NetworkInfrastructure NetworkInfrastructure
		{
			get
			{
				return m_NetworkInfrastructure;
			}
		}

		/// <summary>Supported networking rates.</summary>
		/// <remarks>Each byte corresponds to a networking rate in units of <i>500 Kbps</i>.</remarks>
		public byte[] SupportedRates
		{
			get
			{
				// Returns the internal array itself, not a copy. Example: a byte of 2 means 2 ×
				// 500 Kbps = 1 Mbps.
				return m_SupportedRates;
			}
		}

		/// <summary>Information Elements (IEs) proposed by IEEE.</summary>
		/// <remarks>See <i>IEEE 802.11.i</i> for required and optional fields.</remarks>
		public byte[] IEs
		{
			get
			{
				return m_IEs;
			}
		}
	}
}
