using System;
using Symbol.Fusion;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Profile data
	/// </summary>
	public abstract class ProfileData
	{
		/// <summary>
		/// Max size of profile name
		/// </summary>
		public const int MAX_PROFILE_NAME_LENGTH = 64;
		/// <summary>
		/// Max size of SSID
		/// </summary>
		public const int MAX_SSID_LENGTH = 33;
		/// <summary>
		/// Max size of CountryCode
		/// </summary>
		public const int MAX_COUNTRY_CODE_LENGTH = 4;
		private string m_sProfileName;
		private Encryption m_Encryption;
		private PowerMode m_PowerMode;
		private string m_sSSID;
		private string m_sCountryCode;
		private IPSettings m_IPSettings;
		private int m_TransmissionPowerInt;
		private WLAN_PERFORMANCE_SETTING m_PerformanceSetting;
		/// <summary>
		/// Constructor of ProfileData
		/// </summary>
		/// <param name="profileName">Profile name</param>
		/// <param name="ssID">SSID</param>
		public ProfileData(string profileName, string ssID)
		{
			// The setters run here, so a name of 64 or more characters or an SSID of 33 or more
			// throws from the constructor, and a null for either throws on its Length check.
			ProfileName = profileName;
			SSID = ssID;
			m_PowerMode = PowerMode.FAST_POWER_SAVE;
			// CountryCode is set through its field, not the property, so the empty default skips
			// the length check.
			m_sCountryCode = "";
			m_Encryption = new Encryption();
			m_IPSettings = new IPSettings(); 
			// Subclasses set TransmissionPowerInt in their own constructors; until then it holds
			// zero.
			m_PerformanceSetting = WLAN_PERFORMANCE_SETTING.UNDEFINED;
		}
		/// <summary>
		/// Profile name
		/// </summary>
		public string ProfileName
		{
			get{return m_sProfileName;}
			set
			{
				// The check is ">=", so the longest name accepted is 63 characters, one less than
				// the constant.
				if( value.Length >= MAX_PROFILE_NAME_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("ProfileNameTooLong"));
				}
				m_sProfileName = value;
			}
		}
		/// <summary>
		/// Encryption value
		/// </summary>
		public Encryption Encryption
		{
			get{return m_Encryption;}
		}

		/// <summary>
		///Power mode
		/// </summary>
		public PowerMode PowerMode
		{
			get{return m_PowerMode;}
			set{m_PowerMode = value;}
		}
		/// <summary>
		/// SSID
		/// </summary>
		public string SSID
		{
			get{return m_sSSID;}
			set
			{
				// With MAX_SSID_LENGTH at 33 and ">=", the longest SSID accepted is 32 characters.
				if( value.Length >= MAX_SSID_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("SSIDTooLong"));
				}
				m_sSSID = value;
			}
		}
		/// <summary>
		/// CountryCode
		/// </summary>
		public string CountryCode
		{
			get{return m_sCountryCode;}
			set
			{
				// With the limit at 4 and ">=", a country code holds at most 3 characters.
				if( value.Length >= MAX_COUNTRY_CODE_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("CountryCodeTooLong"));
				}
				m_sCountryCode = value;
			}
		}
		/// <summary>
		/// IPSettings
		/// </summary>
		public IPSettings IPSettings
		{
			get{return m_IPSettings;}
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		internal int TransmissionPowerInt
		{
			// The two subclasses share this one int but read it through different enums:
			// infrastructure values are 0 and 1, ad-hoc values 2 to 6.
			get{return m_TransmissionPowerInt;}
			set{m_TransmissionPowerInt = value;}
		}
		/// <summary>
		/// Performance Setting
		/// </summary>
		public WLAN_PERFORMANCE_SETTING PerformanceSetting
		{
			get{return m_PerformanceSetting;}
			set{m_PerformanceSetting = value;}
		}

		/// <summary>
		/// Checking the validity of the settings
		/// </summary>
		/// <returns>Return true if valid, return false elsewhere</returns>
		public virtual bool IsValid()
		{
			// Both parts throw on most faults rather than returning false, so a caller must be
			// ready to catch as well as to test the result.
			return (m_Encryption.IsValid() && m_IPSettings.IsValid());
		}
	}

	/// <summary>
	/// Profile data
	/// </summary>
	public class InfrastructureProfileData : ProfileData
	{
		private Authentication m_Authentication;
		private WLANSecurityType m_WLANSecurityType;
		private WLANCCXFlags m_CCXFlags;
		private FastRoamingSettings m_FastRoamingSettingsCls;
		/// <summary>
		/// Constructor of InfrastructureProfileData
		/// </summary>
		/// <param name="profileName">Profile name</param>
		/// <param name="ssID">SSID</param>
		public InfrastructureProfileData(string profileName, string ssID)
			:base(profileName, ssID)
		{
			m_Authentication = new Authentication();
			// This stores 0 in the shared int, the same value the base field already holds.
			TransmissionPower = TransmitPowerLevel.BSS_AUTO;
			m_WLANSecurityType = WLANSecurityType.UNDEFINED;
			m_CCXFlags = WLANCCXFlags.UNDEFINED;
			m_FastRoamingSettingsCls = new FastRoamingSettings();
		}
		/// <summary>
		/// Authentication settings
		/// </summary>
		public Authentication Authentication
		{
			get{return m_Authentication;}
		}
		/// <summary>
		/// Transmission power
		/// </summary>
		public TransmitPowerLevel TransmissionPower
		{
			// The cast does no range check, so an int outside 0 and 1 comes back as an unnamed
			// enum value.
			get{return (TransmitPowerLevel)TransmissionPowerInt;}
			set{TransmissionPowerInt = (int) value;}
		}
		/// <summary>
		/// Security type
		/// </summary>
		public WLANSecurityType SecurityType
		{
			get{return m_WLANSecurityType;}
			set{m_WLANSecurityType = value;}
		}
		/// <summary>
		/// For internal use only
		/// </summary>
		public WLANCCXFlags CCXFlags
		{
			get{return m_CCXFlags;}
			set{m_CCXFlags = value;}
		}
		/// <summary>
		/// Fast roaming settings
		/// </summary>
		public FastRoamingSettings FastRoaming
		{
			get{return m_FastRoamingSettingsCls;}
		}
		/// <summary>
		/// Transmission power preference
		/// </summary>
		public enum TransmitPowerLevel
		{
			/// <summary>
			/// Transmission power preference on auto
			/// </summary>
			BSS_AUTO = 0,
			/// <summary>
			/// Transmission power preference on plus
			/// </summary>
			BSS_PLUS = 1
		}

		/// <summary>
		/// Checking the validity of the settings
		/// </summary>
		/// <returns>Return true if valid, return false elsewhere</returns>
		public override bool IsValid()
		{
			// Authentication is checked first; if it throws, the encryption and IP checks never
			// run.
			return (Authentication.IsValid() && base.IsValid());
		}

		/// <summary>
		/// Implements options of fast roaming settings
		/// </summary>
		/// <remarks>For internal use only</remarks> 
		[Flags]
		internal enum FastRoamingOptions
		{
			/// <summary>
			/// Not specified
			/// </summary>
			UNDEFINED    = -1,
			/// <summary>
			/// Allow Cisco CCKM
			/// </summary>
			ALLOW_CISCO_CCKM = 1,
			/// <summary>
			/// Allow Pritatro HFSR
			/// </summary>
			ALLOW_PRITATRO_HFSR = 2
		}

		/// <summary>
		/// Disabled or Enabled
		/// </summary>
		public enum EnabledDisabled
		{
			///<summary>Undefined</summary>
			UNDEFINED = -1,
			///<summary>Disabled</summary>
			DISABLED = 0,
			///<summary>Enabled</summary>
			ENABLED = 1
		}

		/// <summary>
		/// Implements fast roaming settings
		/// </summary>
		public class FastRoamingSettings
		{ 
			private EnabledDisabled m_CiscoCCKM;
			private EnabledDisabled m_PritatroHFSR;
			internal FastRoamingSettings()
			{
				// Both options start UNDEFINED, not DISABLED, so an unset option can be told apart
				// from one turned off.
				m_CiscoCCKM = EnabledDisabled.UNDEFINED;
				m_PritatroHFSR = EnabledDisabled.UNDEFINED;
			} 
			/// <summary>
			/// Cisco CCKM
			/// </summary>
			public EnabledDisabled CiscoCCKM
			{
				get{return m_CiscoCCKM;}
				set{m_CiscoCCKM = value;}
			}
			/// <summary>
			/// Pritatro HFSR
			/// </summary>
			public EnabledDisabled PritatroHFSR
			{
				get{return m_PritatroHFSR;}
				set{m_PritatroHFSR = value;}
			}
		}
	}

	/// <summary>
	/// Profile data for ad-hoc mode
	/// </summary>
	public class AdhocProfileData : ProfileData
	{
		private int m_nChannel; 
		/// <summary>
		/// Constructor of AdhocProfileData
		/// </summary>
		/// <param name="profileName">Profile name</param>
		/// <param name="ssID">SSID</param>
		public AdhocProfileData(string profileName, string ssID)
			:base(profileName, ssID)
		{
			// Ad-hoc power levels start at 2, so this default can never be mistaken for an
			// infrastructure level.
			TransmissionPower = TransmitPowerLevel.IBSS_FULL;
			// Channel 1 is FREQUENCY_2412_MHZ; the field keeps the enum's int value, not the
			// frequency.
			m_nChannel = 1;
		}

		/// <summary>
		/// Communication channel
		/// </summary>
		public enum CommunicationChannel
		{
			/// <summary>
			/// 2412 MHz
			/// </summary>
			FREQUENCY_2412_MHZ = 1,
			/// <summary>
			/// 2417 MHz
			/// </summary>
			FREQUENCY_2417_MHZ = 2,
			/// <summary>
			/// 2422 MHz
			/// </summary>
			FREQUENCY_2422_MHZ = 3,
			/// <summary>
			/// 2427 MHz
			/// </summary>
			FREQUENCY_2427_MHZ = 4,
			/// <summary>
			/// 2432 MHz
			/// </summary>
			FREQUENCY_2432_MHZ = 5,
			/// <summary>
			/// 2437 MHz
			/// </summary>
			FREQUENCY_2437_MHZ = 6,
			/// <summary>
			/// 2442 MHz
			/// </summary>
			FREQUENCY_2442_MHZ = 7,
			/// <summary>
			/// 2447 MHz
			/// </summary>
			FREQUENCY_2447_MHZ = 8,
			/// <summary>
			/// 2452 MHz
			/// </summary>
			FREQUENCY_2452_MHZ = 9,
			/// <summary>
			/// 2457 MHz
			/// </summary>
			FREQUENCY_2457_MHZ = 10,
			/// <summary>
			/// 2462 MHz
			/// </summary>
			FREQUENCY_2462_MHZ = 11,
			/// <summary>
			/// 2467 MHz
			/// </summary>
			FREQUENCY_2467_MHZ = 12,
			/// <summary>
			/// 2472 MHz
			/// </summary>
			FREQUENCY_2472_MHZ = 13,
			/// <summary>
			/// 2484 MHz
			/// </summary>
			FREQUENCY_2484_MHZ = 14
		}

		/// <summary>
		/// Ad-hoc mode communication channel
		/// </summary>
		public CommunicationChannel Channel
		{
			get{return (CommunicationChannel)m_nChannel;}
			// The cast takes any int, so values outside 1 to 14 are stored without complaint.
			set{m_nChannel = (int)value;}
		}

		/// <summary>
		/// Transmission power preference for ad-hoc mode
		/// </summary>
		public enum TransmitPowerLevel
		{
			/// <summary>
			/// Transmission power preference on full
			/// </summary>
			IBSS_FULL = 2,
			/// <summary>
			/// Transmission power preference on 30mW
			/// </summary>
			IBSS_30MW = 3,
			/// <summary>
			/// Transmission power preference on 15mW
			/// </summary>
			IBSS_15MW = 4,
			/// <summary>
			/// Transmission power preference on 5mW
			/// </summary>
			IBSS_05MW = 5,
			/// <summary>
			/// Transmission power preference on 1mW
			/// </summary>
			IBSS_01MW = 6
		}
		/// <summary>
		/// TransmissionPower
		/// </summary>
		public TransmitPowerLevel TransmissionPower
		{
			get{return (TransmitPowerLevel)TransmissionPowerInt;}
			set{TransmissionPowerInt = (int) value;}
		}
	}
}
