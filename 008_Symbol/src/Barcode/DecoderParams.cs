/*
 * Holds barcode decoder settings as in-memory values. For each symbology it keeps an enable state
 * of type DisabledEnabled, and for most of them a nested parameter object holding that symbology's
 * option flags. The constructor builds those nested objects once, and the matching ...Params
 * properties return them through getters only, so callers change options by setting properties on
 * the returned object rather than replacing it. Every setter here stores the given value without
 * checks. The DefaultValue attributes describe defaults for component tooling and do not assign
 * anything; the starting values come from the field initializers or the type defaults.
 */
using System;
using System.Windows.Forms;
using Symbol.Generic;
using Symbol.Barcode;

namespace Barcode
{
	/// <summary>
	/// Root settings object: one enable field per symbology, plus a parameter object for each
	/// symbology the constructor creates, all owned by this instance.
	/// </summary>
	public class DecoderParams
	{
		// One of these classes per Decoder...
		public class dpCODABAR
		{
			private bool			m_bRedundancy = true;
			private bool			m_bClsiEditing = false;
			private bool			m_bNotisEditing = false;

			/// <summary>
			/// Ties this parameter class to the CODABAR member of DecoderTypes. Being internal, it
			/// is visible only inside this assembly, and it is the only class here that declares
			/// such a constant.
			/// </summary>
			internal const Symbol.Barcode.DecoderTypes Type = Symbol.Barcode.DecoderTypes.CODABAR;

			public dpCODABAR()
			{
			}
			/// <summary>
			/// The attribute only records true as the default for tooling. The actual starting
			/// value comes from the initializer on m_bRedundancy.
			/// </summary>
			[System.ComponentModel.DefaultValue(true)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool	ClsiEditing
			{
				get
				{
					return m_bClsiEditing;
				}
				set
				{
					m_bClsiEditing = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool	NotisEditing
			{
				get
				{
					return m_bNotisEditing;
				}
				set
				{
					m_bNotisEditing = value;
				}
			}
		}
		/// <summary>
		/// None of the seven fields has an initializer, so every CODE39 option starts false, the
		/// bool default, which agrees with each DefaultValue(false).
		/// </summary>
		public class dpCODE39
		{
			private bool		m_bVerifyCheckDigit;
			private bool		m_bReportCheckDigit;
			private bool		m_bConcatenation;
			private bool		m_bFullAscii;
			private bool		m_bRedundancy;
			private bool		m_bConvertToCode32;
			private bool		m_bCode32Prefix;
			public dpCODE39()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool VerifyCheckDigit
			{
				get
				{
					return m_bVerifyCheckDigit;
				}
				set
				{
					m_bVerifyCheckDigit = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Concatenation
			{
				get
				{
					return m_bConcatenation;
				}
				set
				{
					m_bConcatenation = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool FullAscii
			{
				get
				{
					return m_bFullAscii;
				}
				set
				{
					m_bFullAscii = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			/// <summary>
			/// The setter stores this flag on its own. Setting ConvertToCode32 does not change
			/// Code32Prefix, and neither flag is checked against the other here.
			/// </summary>
			[System.ComponentModel.DefaultValue(false)]
			public bool ConvertToCode32
			{
				get
				{
					return m_bConvertToCode32;
				}
				set
				{
					m_bConvertToCode32 = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Code32Prefix
			{
				get
				{
					return m_bCode32Prefix;
				}
				set
				{
					m_bCode32Prefix = value;
				}
			}
		}
		/// <summary>
		/// Discrete 2 of 5 has a single option, Redundancy, which starts true.
		/// </summary>
		public class dpD2OF5
		{
			private bool	m_bRedundancy = true;
			public dpD2OF5()
			{
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
		}
		/// <summary>
		/// I2OF5 options: Redundancy starts true, both bools start false, and the check-digit
		/// scheme starts at the enum's zero value because it has no initializer.
		/// </summary>
		public class dpI2OF5
		{
			private bool							m_bRedundancy = true;
			private Symbol.Barcode.I2OF5.CheckDigitSchemes	m_CheckDigitScheme;
			private bool							m_bReportCheckDigit;
			private bool							m_bConvertToEAN13;
			public dpI2OF5()
			{
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			/// <summary>
			/// The attribute names None for tooling but does not assign m_CheckDigitScheme. Its
			/// runtime start is whatever value the field takes without an initializer.
			/// </summary>
			[System.ComponentModel.DefaultValue(Symbol.Barcode.I2OF5.CheckDigitSchemes.None)]
			public Symbol.Barcode.I2OF5.CheckDigitSchemes CheckDigitScheme
			{
				get
				{
					return m_CheckDigitScheme;
				}
				set
				{
					m_CheckDigitScheme = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ConvertToEAN13
			{
				get
				{
					return m_bConvertToEAN13;
				}
				set
				{
					m_bConvertToEAN13 = value;
				}
			}
		}
		public class dpKOREAN_3OF5
		{
			private bool	m_bRedundancy = true;
			public dpKOREAN_3OF5()
			{
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
		}
		/// <summary>
		/// CODE11 options: no initializers, so the bools start false and the check-digit count
		/// starts at the enum's zero value.
		/// </summary>
		public class dpCODE11
		{
			private bool						m_bRedundancy;
			private Symbol.Barcode.CODE11.CheckDigitCounts	m_bCheckDigitCount;
			private bool						m_bReportCheckDigit;
			public dpCODE11()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public Symbol.Barcode.CODE11.CheckDigitCounts CheckDigitCount
			{
				get
				{
					return m_bCheckDigitCount;
				}
				set
				{
					m_bCheckDigitCount = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
		}
		public class dpCODE93
		{
			private bool	m_bRedundancy;
			public dpCODE93()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
		}
		/// <summary>
		/// CODE128 options: Redundancy starts false, while the three subtype flags EAN128, ISBT128
		/// and Other128 each start true and can be switched independently.
		/// </summary>
		public class dpCODE128
		{
			private bool	m_bRedundancy;
			private bool	m_bEAN128 = true;
			private bool	m_bISBT128 = true;
			private bool	m_bOther128 = true;
			public dpCODE128()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool EAN128
			{
				get
				{
					return m_bEAN128;
				}
				set
				{
					m_bEAN128 = value;
				}
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool ISBT128
			{
				get
				{
					return m_bISBT128;
				}
				set
				{
					m_bISBT128 = value;
				}
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool Other128
			{
				get
				{
					return m_bOther128;
				}
				set
				{
					m_bOther128 = value;
				}
			}
		}
		/// <summary>
		/// Declares no fields or properties, so an instance carries no options at all.
		/// </summary>
		public class dpPDF417
		{
			public dpPDF417()
			{
			}
		}
		/// <summary>
		/// UPCE0 options: nothing is initialized, so both bools start false and Preamble starts at
		/// the enum's zero value.
		/// </summary>
		public class dpUPCE0
		{
			private bool						m_bReportCheckDigit;
			private Symbol.Barcode.UPC.Preambles	m_Preamble;
			private bool						m_bConvertToUPCA;
			public dpUPCE0()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
			[System.ComponentModel.DefaultValue(Symbol.Barcode.UPC.Preambles.None)]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get
				{
					return m_Preamble;
				}
				set
				{
					m_Preamble = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ConvertToUPCA
			{
				get
				{
					return m_bConvertToUPCA;
				}
				set
				{
					m_bConvertToUPCA = value;
				}
			}
		}
		/// <summary>
		/// UPCA options: unlike UPCE0, the check digit is reported by default and Preamble starts
		/// at System, both set by initializers.
		/// </summary>
		public class dpUPCA
		{
			private bool						m_bReportCheckDigit = true;
			private Symbol.Barcode.UPC.Preambles	m_Preamble = Symbol.Barcode.UPC.Preambles.System;
			public dpUPCA()
			{
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
			[System.ComponentModel.DefaultValue(Symbol.Barcode.UPC.Preambles.System)]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get
				{
					return m_Preamble;
				}
				set
				{
					m_Preamble = value;
				}
			}
		}
		/// <summary>
		/// MSI options: Redundancy starts true through its initializer. The count, scheme and
		/// report fields have no initializer, so they start at their type's zero or false value.
		/// </summary>
		public class dpMSI
		{
			private Symbol.Barcode.MSI.CheckDigitCounts	m_CheckDigitCount;
			private Symbol.Barcode.MSI.CheckDigitSchemes	m_CheckDigitScheme;
			private bool					m_bReportCheckDigit;
			private bool					m_bRedundancy = true;
			public dpMSI()
			{
			}
			[System.ComponentModel.DefaultValue(true)]
			public bool Redundancy
			{
				get
				{
					return m_bRedundancy;
				}
				set
				{
					m_bRedundancy = value;
				}
			}
			/// <summary>
			/// The attribute states One for tooling only. The field itself starts at the
			/// CheckDigitCounts zero value.
			/// </summary>
			[System.ComponentModel.DefaultValue(Symbol.Barcode.MSI.CheckDigitCounts.One)]
			public Symbol.Barcode.MSI.CheckDigitCounts CheckDigitCount
			{
				get
				{
					return m_CheckDigitCount;
				}
				set
				{
					m_CheckDigitCount = value;
				}
			}
			[System.ComponentModel.DefaultValue(Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10)]
			public Symbol.Barcode.MSI.CheckDigitSchemes CheckDigitScheme
			{
				get
				{
					return m_CheckDigitScheme;
				}
				set
				{
					m_CheckDigitScheme = value;
				}
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get
				{
					return m_bReportCheckDigit;
				}
				set
				{
					m_bReportCheckDigit = value;
				}
			}
		}
		/// <summary>
		/// EAN8 has one option, ConvertToEAN13, which starts false.
		/// </summary>
		public class dpEAN8
		{
			private bool m_bConvertToEAN13;
			public dpEAN8()
			{
			}
			[System.ComponentModel.DefaultValue(false)]
			public bool ConvertToEAN13
			{
				get
				{
					return m_bConvertToEAN13;
				}
				set
				{
					m_bConvertToEAN13 = value;
				}
			}
		}
		/// <summary>
		/// Creates the nested parameter object for each of the eleven symbologies that have a
		/// ...Params property. These are the only assignments to the m_dp fields, so those getters
		/// never return null and keep returning the same instances for the object's lifetime.
		/// </summary>
		public DecoderParams()
		{
			m_dpUPCE0 = new dpUPCE0();
			m_dpUPCA = new dpUPCA();
			m_dpEAN8 = new dpEAN8();
			m_dpCODABAR = new dpCODABAR();
			m_dpMSI = new dpMSI();
			m_dpCODE39 = new dpCODE39();
			m_dpCODE93 = new dpCODE93();
			m_dpCODE128 = new dpCODE128();
			m_dpD2OF5 = new dpD2OF5();
			m_dpI2OF5 = new dpI2OF5();
			m_dpKOREAN_3OF5 = new dpKOREAN_3OF5();
		}

		/// <summary>
		/// The initializer, not the attribute below it, is what makes UPCE0 start Enabled.
		/// </summary>
		private DisabledEnabled m_UPCE0 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled UPCE0
		{
			get
			{
				return m_UPCE0;
			}
			set
			{
				m_UPCE0 = value;
			}
		}

		/// <summary>
		/// Only the constructor assigns this field, and the property below has no setter.
		/// </summary>
		private dpUPCE0 m_dpUPCE0;
		/// <summary>
		/// Returns the live object rather than a copy of it. For example, setting
		/// UPCE0Params.ConvertToUPCA = true changes the object stored in m_dpUPCE0.
		/// </summary>
		public dpUPCE0 UPCE0Params
		{
			get
			{
				return m_dpUPCE0;
			}
		}

		private DisabledEnabled m_UPCA = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled UPCA
		{
			get
			{
				return m_UPCA;
			}
			set
			{
				m_UPCA = value;
			}
		}

		private dpUPCA m_dpUPCA;
		public dpUPCA UPCAParams
		{
			get
			{
				return m_dpUPCA;
			}
		}

		private DisabledEnabled m_EAN8 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled EAN8
		{
			get
			{
				return m_EAN8;
			}
			set
			{
				m_EAN8 = value;
			}
		}

		private dpEAN8 m_dpEAN8;
		public dpEAN8 EAN8Params
		{
			get
			{
				return m_dpEAN8;
			}
		}

		/// <summary>
		/// EAN13 has only an enable state. No parameter object exists for it, so it has no
		/// per-symbology options here.
		/// </summary>
		private DisabledEnabled m_EAN13 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled EAN13
		{
			get
			{
				return m_EAN13;
			}
			set
			{
				m_EAN13 = value;
			}
		}

		private DisabledEnabled m_CODABAR = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODABAR
		{
			get
			{
				return m_CODABAR;
			}
			set
			{
				m_CODABAR = value;
			}
		}

		private dpCODABAR m_dpCODABAR;
		public dpCODABAR CODABARParams
		{
			get
			{
				return m_dpCODABAR;
			}
		}

		private DisabledEnabled m_MSI = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled MSI
		{
			get
			{
				return m_MSI;
			}
			set
			{
				m_MSI = value;
			}
		}

		private dpMSI m_dpMSI;
		public dpMSI MSIParams
		{
			get
			{
				return m_dpMSI;
			}
		}

		private DisabledEnabled m_CODE39 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODE39
		{
			get
			{
				return m_CODE39;
			}
			set
			{
				m_CODE39 = value;
			}
		}

		private dpCODE39 m_dpCODE39;
		public dpCODE39 CODE39Params
		{
			get
			{
				return m_dpCODE39;
			}
		}

		/// <summary>
		/// D2OF5 starts Disabled, as KOREAN_3OF5 does. The other symbologies with an enable state
		/// here start Enabled, except CODE93.
		/// </summary>
		private DisabledEnabled m_D2OF5 = DisabledEnabled.Disabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Disabled)]
		public DisabledEnabled D2OF5
		{
			get
			{
				return m_D2OF5;
			}
			set
			{
				m_D2OF5 = value;
			}
		}

		/// <summary>
		/// Its options stay reachable, and can be changed, even while D2OF5 is Disabled; the enable
		/// state and the options are stored separately.
		/// </summary>
		private dpD2OF5 m_dpD2OF5;
		public dpD2OF5 D2OF5Params
		{
			get
			{
				return m_dpD2OF5;
			}
		}

		private DisabledEnabled m_I2OF5 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled I2OF5
		{
			get
			{
				return m_I2OF5;
			}
			set
			{
				m_I2OF5 = value;
			}
		}

		private dpI2OF5 m_dpI2OF5;
		public dpI2OF5 I2OF5Params
		{
			get
			{
				return m_dpI2OF5;
			}
		}

		/// <summary>
		/// CODE93 starts as Undefined, a third state distinct from both Enabled and Disabled, so
		/// code reading this value must handle all three cases.
		/// </summary>
		private DisabledEnabled m_CODE93 = DisabledEnabled.Undefined;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Undefined)]
		public DisabledEnabled CODE93
		{
			get
			{
				return m_CODE93;
			}
			set
			{
				m_CODE93 = value;
			}
		}

		private dpCODE93 m_dpCODE93;
		public dpCODE93 CODE93Params
		{
			get
			{
				return m_dpCODE93;
			}
		}

		/// <summary>
		/// CODE128 starts Enabled. Its subtype flags live separately in CODE128Params.
		/// </summary>
		private DisabledEnabled m_CODE128 = DisabledEnabled.Enabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODE128
		{
			get
			{
				return m_CODE128;
			}
			set
			{
				m_CODE128 = value;
			}
		}

		private dpCODE128 m_dpCODE128;
		public dpCODE128 CODE128Params
		{
			get
			{
				return m_dpCODE128;
			}
		}

		/// <summary>
		/// KOREAN_3OF5 starts Disabled through this initializer, which matches its DefaultValue
		/// attribute.
		/// </summary>
		private DisabledEnabled m_KOREAN_3OF5 = DisabledEnabled.Disabled;
		[System.ComponentModel.DefaultValue(DisabledEnabled.Disabled)]
		public DisabledEnabled KOREAN_3OF5
		{
			get
			{
				return m_KOREAN_3OF5;
			}
			set
			{
				m_KOREAN_3OF5 = value;
			}
		}

		private dpKOREAN_3OF5 m_dpKOREAN_3OF5;
		/// <summary>
		/// Like the other ...Params getters, returns the single instance built in the constructor,
		/// never null.
		/// </summary>
		public dpKOREAN_3OF5 KOREAN_3OF5Params
		{
			get
			{
				return m_dpKOREAN_3OF5;
			}
		}
	}
}
