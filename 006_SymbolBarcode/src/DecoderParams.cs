using System;

namespace Symbol.Barcode
{
	#region class DecoderParams
	/// <summary>
	/// The DecoderParams class holds decoder settings.
	/// </summary>
	public class DecoderParams
	{
		#region class dpUPCE0
		/// <summary>
		/// The dpUPCE0 class holds UPC-E class on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.UPCE0Params.Preamble = UPC.Preambles.System;
		/// </code>
		/// </example>
		public class dpUPCE0
		{
			private bool m_bReportCheckDigit;
			/// <summary>
			/// UPC-E0 defaults to no preamble, while UPC-A defaults to the System preamble. Keep
			/// each initializer in step with its own DefaultValue attribute rather than copying one
			/// from the other.
			/// </summary>
			private UPC.Preambles m_Preamble = UPC.Preambles.None;
			/// <summary>
			/// Starts false, so UPC-E0 scans are reported as their own type unless conversion is
			/// switched on.
			/// </summary>
			private bool m_bConvertToUPCA;

			/// <summary>
			/// On/off setting of UPC-E0 check digit reporting.
			/// <list type="bullet">
			/// <item><description>On - UPC-E0 reports its check digit after scan</description></item>
			/// <item><description>Off - UPC-E0 does not report its check digit after scan</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// UPC-E0 preamble setting.
			/// </summary>
			/// <remarks>
			///	<para>
			/// <c>UPC.Preambles.None</c> is the default.
			/// </para>
			/// </remarks>
			[System.ComponentModel.DefaultValue(UPC.Preambles.None)]
			public UPC.Preambles Preamble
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
			/// <summary>
			/// On/off setting of UPC-E0 ConvertToUPCA.
			/// <list type="bullet">
			/// <item><description>On - UPC-E0 scan is converted to UPC-A</description></item>
			/// <item><description>Off - UPC-E0 is an independent barcode type</description></item>
			/// </list>
			/// </summary>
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
		/// The dpUPCE0 controls UPC-E0 on/off and parameters
		/// </summary>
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
		/// The dpUPCE0 provides UPC-E0 parameters
		/// </summary>
		public dpUPCE0 UPCE0Params
		{
			get
			{
				return	m_dpUPCE0;
			}
		}
		#endregion			// dpUPCE0

		#region class dpUPCA
		/// <summary>
		/// The dpUPCA class holds UPC-A on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.UPCAParams.Preamble = UPC.Preambles.System;
		/// </code>
		/// </example>
		public class dpUPCA
		{
			private bool m_bReportCheckDigit;
			/// <summary>
			/// UPC-A defaults to the System preamble, unlike UPC-E0, and this must stay equal to
			/// the DefaultValue attribute on Preamble.
			/// </summary>
			private UPC.Preambles m_Preamble = UPC.Preambles.System;

			/// <summary>
			/// On/off setting of UPC-A check digit reporting.
			/// <list type="bullet">
			/// <item><description>On - UPC-A reports its check digit after scan</description></item>
			/// <item><description>Off - UPC-A does not report its check digit after scan</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// UPC-A preamble setting.
			/// </summary>
			/// <remarks>
			///	<para>
			/// <c>UPC.Preambles.System</c> is the default.
			/// </para>
			/// </remarks>
			[System.ComponentModel.DefaultValue(UPC.Preambles.System)]
			public UPC.Preambles Preamble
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
		/// The dpUPCA controls UPC-A on/off and parameters
		/// </summary>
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
		/// <summary>
		/// The dpUPCA provides UPC-A parameters
		/// </summary>
		public dpUPCA UPCAParams
		{
			get
			{
				return	m_dpUPCA;
			}
		}
		#endregion			// dpUPCA

		#region class dpEAN8
		/// <summary>
		/// The dpEAN8 class holds EAN8 on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.EAN8Params.ConvertToEAN13 = true;
		/// </code>
		/// </example>
		public class dpEAN8
		{
			/// <summary>
			/// The explicit false matches the DefaultValue attribute, so EAN8 scans stay a separate
			/// type by default.
			/// </summary>
			private bool m_bConvertToEAN13 = false;

			/// <summary>
			/// On/off switch for EAN8 being converted to EAN13.
			/// <list type="bullet">
			/// <item><description>On - EAN8 barcodes are converted to EAN13</description></item>
			/// <item><description>Off - EAN8 is an independent barcode type</description></item>
			/// </list>
			/// </summary>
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
		/// The dpEAN8 controls EAN8 on/off and parameters
		/// </summary>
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
		/// <summary>
		/// The dpEAN8 provides EAN8 parameters
		/// </summary>
		public dpEAN8 EAN8Params
		{
			get
			{
				return	m_dpEAN8;
			}
		}
		#endregion			// dpEAN8

		#region EAN13
		/// <summary>
		/// The EAN13 property controls EAN13 on/off
		/// </summary>
		/// <example>
		/// The following example demonstrates controlling EAN13 setting.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.EAN13 = DisabledEnabled.Enabled;
		/// </code>
		/// </example>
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
		#endregion			// EAN13

		#region class dpCODABAR
		/// <summary>
		/// The dpCODABAR class holds CODABAR on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.CODABARParams.Redundancy = true;
		/// </code>
		/// </example>
		public class dpCODABAR
		{
			/// <summary>
			/// A compile-time constant tying this parameter set to the CODABAR decoder type; it is
			/// internal, so it is not visible outside this assembly.
			/// </summary>
			internal const DecoderTypes Type = DecoderTypes.CODABAR;
			/// <summary>
			/// ClsiEditing and NotisEditing both start false, and each is stored separately; this
			/// class does not stop both from being set.
			/// </summary>
			private bool m_bClsiEditing;
			private bool m_bNotisEditing;
			/// <summary>
			/// Redundancy defaults to true for CODABAR, as it does for MSI and I2OF5. CODE39,
			/// D2OF5, CODE128 and KOREAN_3OF5 default to false, so the defaults are not uniform
			/// across types.
			/// </summary>
			private bool m_bRedundancy = true;

			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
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
			/// <summary>
			/// ClsiEditing=true: enables CLSI editing of CODABAR
			/// </summary>
			[System.ComponentModel.DefaultValue(false)]
			public bool ClsiEditing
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
			/// <summary>
			/// NotisEditing=true: enables NOTIS editing of CODABAR
			/// </summary>
			[System.ComponentModel.DefaultValue(false)]
			public bool NotisEditing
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
		/// The dpCODABAR controls CODABAR on/off and parameters
		/// </summary>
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
		/// <summary>
		/// The dpCODABAR provides CODABAR parameters
		/// </summary>
		public dpCODABAR CODABARParams
		{
			get
			{
				return	m_dpCODABAR;
			}
		}
		#endregion			// dpCODABAR

		#region class dpMSI
		/// <summary>
		/// The dpMSI class holds MSI on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.MSIParams.ReportCheckDigit = true;
		/// </code>
		/// </example>
		public class dpMSI
		{
			private bool m_bRedundancy = true;
			/// <summary>
			/// MSI defaults to one check digit with the Mod_11_10 scheme; both initializers must
			/// match their DefaultValue attributes.
			/// </summary>
			private MSI.CheckDigitCounts m_CheckDigitCount = Symbol.Barcode.MSI.CheckDigitCounts.One;
			private MSI.CheckDigitSchemes m_CheckDigitScheme = Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10;
			/// <summary>
			/// The explicit false matches the DefaultValue attribute on ReportCheckDigit.
			/// </summary>
			private bool m_bReportCheckDigit = false;

			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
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

			/// <summary>
			///	Number of MSI check digits.
			/// </summary>
			/// <remarks>
			///	<para>
			/// Default is <c>MSI.CheckDigitCounts.One</c>.
			/// </para>
			/// </remarks>
			[System.ComponentModel.DefaultValue(Symbol.Barcode.MSI.CheckDigitCounts.One)]
			public MSI.CheckDigitCounts CheckDigitCount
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

			/// <summary>
			/// MSI check digit scheme.
			/// </summary>
			/// <remarks>
			///	<para>
			/// <c>MSI.CheckDigitSchemes.Mod_11_10</c> is the default.
			/// </para>
			/// </remarks>
			[System.ComponentModel.DefaultValue(Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10)]
			public MSI.CheckDigitSchemes CheckDigitScheme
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
			/// <summary>
			/// On/off setting of MSI check digit reporting.
			/// <list type="bullet">
			/// <item><description>On - MSI decoder reports its check digit after scan</description></item>
			/// <item><description>Off - MSI decoder does not report its check digit after scan</description></item>
			/// </list>
			/// </summary>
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
		/// The dpMSI controls MSI on/off and parameters
		/// </summary>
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
		/// <summary>
		/// The dpMSI provides MSI parameters
		/// </summary>
		public dpMSI MSIParams
		{
			get
			{
				return	m_dpMSI;
			}
		}
		#endregion			// dpMSI

		#region class dpCODE39
		/// <summary>
		/// The dpCODE39 class holds CODE39 on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.CODE39Params.ConvertToCode32 = true;
		/// </code>
		/// </example>
		public class dpCODE39
		{
			/// <summary>
			/// All CODE39 options start false through the default bool value, which matches every
			/// DefaultValue attribute in this class. Any option given a different initializer needs
			/// its attribute changed too.
			/// </summary>
			private bool m_bVerifyCheckDigit;
			private bool m_bReportCheckDigit;
			private bool m_bConcatenation;
			private bool m_bFullAscii;
			private bool m_bRedundancy;
			/// <summary>
			/// ConvertToCode32 and Code32Prefix are stored independently; this class does not
			/// require conversion to be on when the prefix flag is set.
			/// </summary>
			private bool m_bConvertToCode32;
			private bool m_bCode32Prefix;
			/// <summary>
			/// On/off setting of verifying Code39 check digit.
			/// <list type="bullet">
			/// <item><description>On - scans are only accepted if check digit accompanying the Code39 symbol is correct</description></item>
			/// <item><description>Off - scans are accepted regardless of the check digit validity</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// On/off setting of reporting CODE39 check digit.
			/// <list type="bullet">
			/// <item><description>On - Code39 barcodes are reported with check digit included</description></item>
			/// <item><description>Off - Code39 barcodes are reported without the check digit</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			///	On/off setting of CODE39 concatenation.
			/// </summary>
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

			/// <summary>
			/// On/off setting of CODE39FullASCII.
			/// <list type="bullet">
			/// <item><description>On - CODE39 Full ASCII decode</description></item>
			/// <item><description>Off - regular CODE39 decode</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
			/// </summary>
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
			/// On/off setting of converting CODE39 scan to Code32.
			/// <list type="bullet">
			/// <item><description>On - CODE39 barcodes are reported as Code32 instead of CODE39</description></item>
			/// <item><description>Off - CODE39 decoder report barcodes as regular CODE39</description></item>
			/// </list>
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

			/// <summary>
			/// On/off setting of prefixing Code32 barcode reporting with 'A'.
			/// <list type="bullet">
			/// <item><description>On - Code32 barcodes are prefixed with 'A'</description></item>
			/// <item><description>Off - Code32 barcodes are not prefixed (default)</description></item>
			/// </list>
			/// </summary>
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
		/// The dpCODE39 controls CODE39 on/off and parameters
		/// </summary>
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

		/// <summary>
		/// The dpCODE39 provides CODE39 parameters
		/// </summary>
		public dpCODE39 CODE39Params
		{
			get
			{
				return	m_dpCODE39;
			}
		}
		#endregion			// dpCODE39

		#region class dpD2OF5
		/// <summary>
		/// The dpD2OF5 class holds D2OF5 barcode type on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.D2OF5Params.Redundancy = true;
		/// </code>
		/// </example>
		public class dpD2OF5
		{
			/// <summary>
			/// Starts false, matching the attribute. Note that D2OF5 itself is disabled by default.
			/// </summary>
			private bool m_bRedundancy;

			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
			/// </summary>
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
		/// The dpD2OF5 controls D2OF5 on/off and parameters
		/// </summary>
		/// <remarks>
		///	<para>
		/// Use <c>D2OF5 = DisabledEnabled.Enabled</c> when using this property.
		/// </para>
		/// </remarks>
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
		/// The dpD2OF5 provides D2OF5 parameters
		/// </summary>
		public dpD2OF5 D2OF5Params
		{
			get
			{
				return	m_dpD2OF5;
			}
		}

		#endregion			// dpD2OF5

		#region class dpI2OF5
		/// <summary>
		/// The dpI2OF5 class holds I2OF5 on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.I2OF5Params.CheckDigitScheme = I2OF5.CheckDigitSchemes.USS;
		/// </code>
		/// </example>
		public class dpI2OF5
		{
			private bool m_bReportCheckDigit;
			/// <summary>
			/// Starts false, so I2OF5 scans stay their own type unless conversion is switched on.
			/// </summary>
			private bool m_bConvertToEAN13;
			/// <summary>
			/// I2OF5 defaults to redundancy on and to no check digit scheme; these values must
			/// match their DefaultValue attributes.
			/// </summary>
			private bool m_bRedundancy				= true;
			private I2OF5.CheckDigitSchemes m_CheckDigitScheme		= Symbol.Barcode.I2OF5.CheckDigitSchemes.None;
			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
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
			/// <summary>
			/// I2OF5 check digit scheme.
			/// </summary>
			/// <remarks>
			///	<para>
			/// Default is <c>I2OF5.CheckDigitSchemes.None</c>.
			/// </para>
			/// </remarks>
			[System.ComponentModel.DefaultValue(Symbol.Barcode.I2OF5.CheckDigitSchemes.None)]
			public I2OF5.CheckDigitSchemes CheckDigitScheme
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
			/// <summary>
			/// On/off setting of I2OF5 check digit reporting.
			/// <list type="bullet">
			/// <item><description>On - I2OF5 decoder reports its check digit after scan</description></item>
			/// <item><description>Off - I2OF5 decoder does not report its check digit after scan</description></item>
			/// </list>
			/// </summary>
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
			/// <summary>
			/// On/off switch for I2OF5 being converted to EAN13 (if possible).
			/// <list type="bullet">
			/// <item><description>On - I2OF5 barcodes are converted to EAN13 where possible</description></item>
			/// <item><description>Off - I2OF5 is an independent barcode type</description></item>
			/// </list>
			/// </summary>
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
		/// The dpI2OF5 controls I2OF5 on/off and parameters
		/// </summary>
		/// <remarks>
		///	<para>
		/// Use <c>I2OF5 = DisabledEnabled.Enabled</c> when using this property.
		/// </para>
		/// </remarks>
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
		/// <summary>
		/// The dpI2OF5 provides I2OF5 parameters
		/// </summary>
		public dpI2OF5 I2OF5Params
		{
			get
			{
				return	m_dpI2OF5;
			}
		}

		#endregion			// dpI2OF5

		#region class dpCODE11
		/// <summary>
		/// The dpCODE11 class holds basic parameters of CODE11
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters
		/// <code>
		/// DecoderParams.dpCODE11 code11 = new DecoderParams.dpCODE11();
		/// code11.ReportCheckDigit = true;
		/// </code>
		/// </example>
		public class dpCODE11
		{
			/// <summary>
			/// These fields take the language defaults of false and the zero value of
			/// CODE11.CheckDigitCounts.
			/// </summary>
			private bool m_bRedundancy;
			private bool m_bReportCheckDigit;
			private CODE11.CheckDigitCounts m_bCheckDigitCount;
			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
			/// </summary>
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
			///	Number of CODE11 check digits.
			/// </summary>
			[System.ComponentModel.DefaultValue(false)]
			public CODE11.CheckDigitCounts CheckDigitCount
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

			/// <summary>
			/// On/off setting of CODE11 check digit reporting.
			/// <list type="bullet">
			/// <item><description>On - CODE-11 decoder reports its check digit after scan</description></item>
			/// <item><description>Off - CODE-11 decoder does not report its check digit after scan</description></item>
			/// </list>
			/// </summary>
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
		#endregion			// dpCODE11
		#region class dpCODE128
		/// <summary>
		/// The dpCODE128 class holds CODE128 on/off and parameters
		/// </summary>
		/// <example>
		/// The following example demonstrates some parameters.
		/// <code>
		/// DecoderParams dp = new DecoderParams();
		/// dp.CODE128Params.EAN128 = true;
		/// </code>
		/// </example>
		public class dpCODE128
		{
            /// <summary>
            /// Redundancy starts false, while the three pattern filters start true, so every
            /// CODE128 variant is accepted by default.
            /// </summary>
            private bool m_bRedundancy;
            /// <summary>
            /// Turning off all three of EAN128, ISBT128 and Other128 leaves no CODE128 pattern
            /// allowed, and this class does not stop that combination.
            /// </summary>
            private bool m_bEAN128 = true;
            private bool m_bISBT128 = true;
            private bool m_bOther128 = true;

			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
			/// </summary>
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
			/// On/off setting of EAN128.
			/// <list type="bullet">
			/// <item><description>On - allow EAN128 for CODE128</description></item>
			/// <item><description>Off - forbid all EAN128 bit patterns from CODE128</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// On/off setting of ISBT128Flag.
			/// <list type="bullet">
			/// <item><description>On - allow ISBT128 for CODE128</description></item>
			/// <item><description>Off - forbid all ISBT128 bit patterns from CODE128</description></item>
			/// </list>
			/// </summary>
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

			/// <summary>
			/// On/off setting of CODE128 bit patterns, other than EAN128 or ISBT128.
			/// <list type="bullet">
			/// <item><description>On - allow all other bit patterns</description></item>
			/// <item><description>Off - forbid all other bit patterns from CODE128 to be decoded</description></item>
			/// </list>
			/// </summary>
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
		/// The dpCODE128 controls CODE128 on/off and parameters
		/// </summary>
		/// <remarks>
		///	<para>
		/// Use <c>CODE128 = DisabledEnabled.Enabled</c> when using this property.
		/// </para>
		/// </remarks>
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
		/// <summary>
		/// The dpCODE128 provides CODE128 parameters
		/// </summary>
		public dpCODE128 CODE128Params
		{
			get
			{
				return	m_dpCODE128;
			}
		}
		#endregion			// dpCODE128

		#region class dpKOREAN_3OF5
		/// <summary>
		/// The dpKOREAN_3OF5 class holds KOREAN_3OF5 parameters
		/// </summary>
		public class dpKOREAN_3OF5
		{
			/// <summary>
			/// Starts false, matching the attribute on Redundancy.
			/// </summary>
			private bool m_bRedundancy;
			/// <summary>
			/// On/off setting of redundancy decoding.
			/// <list type="bullet">
			/// <item><description>On - barcode is evaluated until a valid decode is accomplished</description></item>
			/// <item><description>Off - barcode is only evaluated once (1D) or twice (2D) before decode attempt</description></item>
			/// </list>
			/// </summary>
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
		/// The dpKOREAN_3OF5 controls KOREAN_3OF5 on/off parameters
		/// </summary>
		[System.ComponentModel.DefaultValue(DisabledEnabled.Disabled)]
		internal DisabledEnabled KOREAN_3OF5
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

		/// <summary>
		/// The dpKOREAN_3OF5 provides KOREAN_3OF5 parameters
		/// </summary>
		internal dpKOREAN_3OF5 KOREAN_3OF5Params
		{
			get
			{
				return	m_dpKOREAN_3OF5;
			}
		}
		#endregion			// dpKOREAN_3OF5

		#region class dpPDF417
		/// <summary>
		/// The dpPDF417 class for PDF417 parameters
		/// </summary>
		public class dpPDF417
		{
		}
		#endregion

		/// <summary>
		/// Each nested parameter object is created once in the constructor and exposed only through
		/// a get-only property. Its reference therefore stays the same for the life of this
		/// instance, and callers change settings by mutating it in place.
		/// </summary>
		private DecoderParams.dpUPCE0		m_dpUPCE0;
		private DecoderParams.dpUPCA		m_dpUPCA;
		private	DecoderParams.dpEAN8		m_dpEAN8;
		private	DecoderParams.dpCODABAR		m_dpCODABAR;
		private DecoderParams.dpMSI			m_dpMSI;
		private DecoderParams.dpCODE39		m_dpCODE39;
		private DecoderParams.dpCODE128		m_dpCODE128;
		private DecoderParams.dpD2OF5		m_dpD2OF5;
		private DecoderParams.dpI2OF5		m_dpI2OF5;
		private DecoderParams.dpKOREAN_3OF5	m_dpKOREAN_3OF5;

		/// <summary>
		/// These initial values must match the DefaultValue attribute on each matching property.
		/// Designers and serializers read the attribute to decide whether a value differs from its
		/// default, so a mismatch would make them skip or wrongly reset a setting.
		/// </summary>
		private DisabledEnabled m_UPCE0		= DisabledEnabled.Enabled;
		private DisabledEnabled m_UPCA		= DisabledEnabled.Enabled;
		private DisabledEnabled m_EAN8		= DisabledEnabled.Enabled;
		private DisabledEnabled m_EAN13		= DisabledEnabled.Enabled;
		private DisabledEnabled m_CODABAR	= DisabledEnabled.Enabled;
		private DisabledEnabled m_MSI		= DisabledEnabled.Enabled;
		private DisabledEnabled m_CODE39	= DisabledEnabled.Enabled;
		private DisabledEnabled m_CODE128	= DisabledEnabled.Enabled;
		/// <summary>
		/// D2OF5 starts disabled, unlike most types here, so changing its D2OF5Params has no effect
		/// until D2OF5 is set to Enabled.
		/// </summary>
		private DisabledEnabled m_D2OF5		= DisabledEnabled.Disabled;
		private DisabledEnabled m_I2OF5		= DisabledEnabled.Enabled;
		/// <summary>
		/// KOREAN_3OF5 starts disabled, and its on/off and parameter properties are internal, so
		/// only code in this assembly can turn it on.
		/// </summary>
		private DisabledEnabled m_KOREAN_3OF5 = DisabledEnabled.Disabled;

		/// <summary>
		/// A new instance of a parameter class
		/// </summary>
		public DecoderParams()
		{
			// All parameter objects are built here, so the *Params getters never return null for
			// an instance made through this constructor. A parameter object added later needs its
			// own line here, or its getter will return null.
			m_dpUPCE0 =	new dpUPCE0();
			m_dpUPCA =	new dpUPCA();
			m_dpEAN8 =	new dpEAN8();
			m_dpCODABAR =	new dpCODABAR();
			m_dpMSI =	new dpMSI();
			m_dpCODE39 =	new dpCODE39();
			m_dpCODE128 = new dpCODE128();
			m_dpD2OF5 = new dpD2OF5();
			m_dpI2OF5 = new dpI2OF5();
			m_dpKOREAN_3OF5 = new dpKOREAN_3OF5();
		}
	}
    #endregion
}
