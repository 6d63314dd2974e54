namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Holds encryption-related data
	/// </summary>
	public class Encryption
	{
		///<summary>Max size of WEP keys</summary>
        public const int MAX_WEP_KEYS = 4;
		/// <summary>
		/// 13 bytes make a 104-bit key; with the 24-bit initial value that is the "128-bit" WEP
		/// setting.
		/// </summary>
		private const int MAX_KEY_LENGTH_104_BIT = 13;
		private const int MAX_WEP_104_BIT_HEX_LENGTH = MAX_KEY_LENGTH_104_BIT;
		///<summary>Max size of each key word</summary>
		public const int MAX_STRING_LENGTH_104_BIT = MAX_WEP_104_BIT_HEX_LENGTH * 2 + 1;
		///<summary>Max size of WEP key string</summary>
		public const int MAX_WEP_STRING_LENGTH_104_BIT = MAX_WEP_104_BIT_HEX_LENGTH * 2 + 1;
        private const int MAX_KEY_LENGTH_40_BIT = 5;
		///<summary>Max size each key word</summary>
		public const int MAX_STRING_LENGTH_40_BIT = MAX_KEY_LENGTH_40_BIT * 2 + 1;
		///<summary>Max size of WPA hex value</summary>
		public const int MAX_WPA_HEX_LENGTH = 32;
		///<summary>Max size of pass phrase</summary>
		public const int MAX_PASSPHRASE_LENGTH = 64;

		private EncryptionTypes m_EncryptionType;
		private int m_nWepIndex;
		private PassKeys m_WepKeys;
		private string m_PassPhrase; //WPA/WPA2 PSK
		private string m_HexKey;
		private AES_ALLOW_MIXED_MODE m_AESAllowMixedMode;
		private ALLOW_MIXED_MODE m_AllowMixedMode;
		internal Encryption()
		{
			m_EncryptionType = EncryptionTypes.NONE;
			// Four key slots, each starting as an empty string, so Validate never reads a null.
			m_WepKeys = new PassKeys(Encryption.MAX_WEP_KEYS);
			m_nWepIndex = 0;
			m_PassPhrase = "";
			m_HexKey = "";
			m_AESAllowMixedMode = AES_ALLOW_MIXED_MODE.AES_ALLOW_MIXED_MODE_UNDEFINED;
			m_AllowMixedMode = ALLOW_MIXED_MODE.ALLOW_MIXED_MODE_UNDEFINED;
		}
		/// <summary>
		/// Encryption types
		/// </summary>
		public enum EncryptionTypes
		{
			/// <summary>
			/// No encryption
			/// </summary>
            NONE = 0,
			/// <summary>
			/// 40 bits hex WEP key
			/// </summary>
			HEX_40BIT = 1,
			/// <summary>
			/// 40 bits pass phrase WEP key
			/// </summary>
			PASSPH_40BIT = 2,
			/// <summary>
			/// 128 bits hex WEP key
			/// </summary>
			HEX_128BIT = 3,
			/// <summary>
			///  Same as HEX_128BIT
			/// </summary>
			HEX_104BIT = 3,
			/// <summary>
			/// 128 bits pass phrase WEP key
			/// </summary>
			PASSPH_128BIT = 4,
			/// <summary>
			///   Same as PASSPH_128BIT
			/// </summary>
            PASSPH_104BIT = 4,
			/// <summary>
			///  WPA/WPA2 PSK encryption part1
			/// </summary>
			TKIP = 5,
			/// <summary>
			///  WPA/WPA2 PSK encryption part2
			/// </summary>
			TKIP_PASSPH = 5,
			/// <summary>
			///  WPA/WPA2 PSK encryption part1
			/// </summary>
            AES = 6,
			/// <summary>
			///  WPA/WPA2 PSK encryption part2
			/// </summary>
            AES_PASSPH = 6,
			/// <summary>
			/// WPA/WPA2 PSK hex key encryption part1
			/// </summary>
			TKIP_HEX,
			/// <summary>
			/// WPA/WPA2 PSK hex key encryption part2
			/// </summary>
			AES_HEX,
			/// <summary>
			/// WPA/WPA2 PSK encryption (China)
			/// </summary>
			SMS4 = 9,
			/// <summary>
			/// WPA/WPA2 PSK encryption (China) Same as SMS4
			/// </summary>
			SMS4_PASSPH = 9,
			/// <summary>
			/// WPA/WPA2 PSK encryption (China)
			/// </summary>
			SMS4_HEX,

		}
		/// <summary>
		/// Encryption type
		/// </summary>      
		public EncryptionTypes EncryptionType
		{
			get{return m_EncryptionType;}
			set{m_EncryptionType = value;}
		}

		/// <summary>
		/// WEP key index
		/// </summary>
		public int WepIndex
		{
			get{return m_nWepIndex;}
			set{m_nWepIndex = value;}
		}

		/// <summary>
		/// WEP key array
		/// </summary>
		public PassKeys WepKeys
		{
			get{return m_WepKeys;}
		}

		/// <summary>
		/// Pass phrase
		/// </summary>
		public string PassPhrase
		{
			get{return m_PassPhrase;}
			set
			{ 
				// The ">=" check accepts at most 63 characters, while HexKey below uses ">" and
				// accepts 64.
				if( value.Length >= Encryption.MAX_PASSPHRASE_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("PassPhrase TooLong"));
				}
				m_PassPhrase = value;
			}
		}
		/// <summary>
		/// Hex key
		/// </summary>
		public string HexKey
		{
			get{return m_HexKey;}
			set
			{
				if( value.Length > Encryption.MAX_PASSPHRASE_LENGTH )
				{
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("HexKey TooLong"));
				}
				m_HexKey = value;
			}
		}
		/// <summary>
		/// Allow mixed mode setting for AES
		/// </summary>
		public AES_ALLOW_MIXED_MODE AESAllowMixedMode
		{
			get{return m_AESAllowMixedMode;}
			set{m_AESAllowMixedMode = value;}
		}
		/// <summary>
		/// Allow mixed mode setting
		/// </summary>
		public ALLOW_MIXED_MODE AllowMixedMode
		{
			get{return m_AllowMixedMode;}
			set{m_AllowMixedMode = value;}
		}
		/// <summary>
		/// Allow mixed mode setting states
		/// </summary>
		public enum AES_ALLOW_MIXED_MODE 
		{
			/// <summary>
			/// Allow mixed mode undefined
			/// </summary>
			AES_ALLOW_MIXED_MODE_UNDEFINED = 0,
			/// <summary>
			/// Allow mixed mode OFF
			/// </summary>
			AES_ALLOW_MIXED_MODE_OFF = 1,
			/// <summary>
			/// Allow mixed mode ON
			/// </summary>
			AES_ALLOW_MIXED_MODE_ON = 2,
		}
		/// <summary>
		/// Allow mixed mode states
		/// </summary>
		public enum ALLOW_MIXED_MODE
		{
			/// <summary>
			/// Allow mixed mode undefined
			/// </summary>
			ALLOW_MIXED_MODE_UNDEFINED = 0,
			/// <summary>
			/// Allow mixed mode OFF
			/// </summary>
			ALLOW_MIXED_MODE_OFF = 1,
			/// <summary>
			/// Allow mixed mode ON
			/// </summary>
			ALLOW_MIXED_MODE_ON = 2,
		}
		/// <summary>
		/// Checking the validity of the status of data
		/// </summary>
		/// <returns>Return true if valid, return false elsewhere</returns>
		internal bool IsValid()
		{
			// The index is checked before the type, so an index out of range throws even when no
			// encryption is set.
			if ( m_nWepIndex < 0 || m_nWepIndex >= MAX_WEP_KEYS) 
			{
				throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("WepIndexOutOfRange"));
			}
			switch (m_EncryptionType)
			{
				// Aliased members share a value, so this case also covers HEX_104BIT, and the
				// passphrase cases below cover their aliases.
				case EncryptionTypes.HEX_128BIT:
					// Only the two hex WEP types check key lengths; every other known type passes
					// without looking at the keys or the passphrase.
					return WepKeys.Validate(Encryption.MAX_WEP_STRING_LENGTH_104_BIT);
				case EncryptionTypes.HEX_40BIT:
					return WepKeys.Validate(Encryption.MAX_STRING_LENGTH_40_BIT);
				case EncryptionTypes.NONE:
					return true;
				case EncryptionTypes.PASSPH_128BIT:
					return true;
				case EncryptionTypes.PASSPH_40BIT:
					return true;
				case EncryptionTypes.TKIP:
					return true;
				case EncryptionTypes.AES:
					return true;
				case EncryptionTypes.AES_HEX:
					return true;
				case EncryptionTypes.TKIP_HEX:
					return true;
				case EncryptionTypes.SMS4:
					return true;
				case EncryptionTypes.SMS4_HEX:
					return true;
				// Reached by any int cast to EncryptionTypes that has no named member, such as 11.
				default:
					throw new Symbol.Exceptions.InvalidRequestException(Symbol.Fusion.Resources.GetString("UnknownEncryptionType"));
			}
		}
		/// <summary>
		/// Implements WEP key array
		/// </summary>
		public class PassKeys
		{
            private string[] m_Keys;
			private	int m_nLength;
			internal PassKeys(int maxKeys)
			{
				// The array is never resized, so m_nLength always equals its length.
				m_Keys = new string[maxKeys];
				for( int i = 0; i < maxKeys ; i++)
				{
					m_Keys[i] = "";
				}
				m_nLength = maxKeys;
			}
			/// <summary>
			/// key index
			/// </summary>
			public string this[int index]
			{
				get
				{
					if( 0 <= index && index < m_nLength )
					{
						return m_Keys[index];
					}
					else
					{
						throw new Symbol.Exceptions.InvalidIndexerException(Symbol.Fusion.Resources.GetString("InvalidIndexToAccessPassKeys"));
					}
				}
				set
				{
					if( 0 <= index && index < m_nLength )
					{
						// A null may be stored here, and then Validate throws on its Length.
						m_Keys[index] = value;
					}
					else
					{
						throw new Symbol.Exceptions.InvalidIndexerException(Symbol.Fusion.Resources.GetString("InvalidIndexToAccessPassKeys"));
					}
				}
			}

			internal bool Validate(int maxSize)
			{
				for(int i = 0; i < m_nLength ; i++)
				{
					// Every slot is checked, not only the one WepIndex selects, so an unused long
					// key still fails.
					if( m_Keys[i].Length > maxSize )
					{
						throw new Symbol.Exceptions.InvalidUsageException(
							Symbol.Fusion.Resources.GetString("Encryption.PassKey")+"["+i.ToString()+"]"+Symbol.Fusion.Resources.GetString("TooLong"));
					}
				}
				return true;
			}
		}
	}
}
