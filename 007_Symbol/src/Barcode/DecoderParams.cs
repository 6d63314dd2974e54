/*
 * Holds a barcode decoder configuration, one entry per symbology. Each symbology has a
 * DisabledEnabled switch, and all except EAN13 also have a nested parameter object with that
 * symbology's options. The constructor creates each parameter object once and exposes it through a
 * get-only property, so callers change options by mutating that instance in place. The nested
 * classes are plain property bags with no validation and no links to each other. No call order is
 * required beyond construction.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Barcode
{
	public class DecoderParams {
		/// <summary>
		/// Each symbology pairs a switch field with a params field. Where a switch has an
		/// initializer, that is the value a new instance starts with.
		/// </summary>
		private DisabledEnabled						m_UPCE0						= DisabledEnabled.Enabled;
		private dpUPCE0										m_dpUPCE0;
		private DisabledEnabled						m_UPCA						= DisabledEnabled.Enabled;
		private dpUPCA										m_dpUPCA;
		private DisabledEnabled						m_EAN8						= DisabledEnabled.Enabled;
		private dpEAN8										m_dpEAN8;
		private DisabledEnabled						m_EAN13						= DisabledEnabled.Enabled;
		private DisabledEnabled						m_CODABAR					= DisabledEnabled.Enabled;
		private dpCODABAR									m_dpCODABAR;										 
		private DisabledEnabled						m_MSI							= DisabledEnabled.Enabled;
		private dpMSI											m_dpMSI;
		private DisabledEnabled						m_CODE39					= DisabledEnabled.Enabled;
		private dpCODE39									m_dpCODE39;				
		/// <summary>
		/// CODE93 starts as Undefined rather than Enabled or Disabled, which matches the
		/// DefaultValue on its property.
		/// </summary>
		private DisabledEnabled						m_CODE93					= DisabledEnabled.Undefined;
		private dpCODE93									m_dpCODE93;
		private DisabledEnabled						m_CODE128					= DisabledEnabled.Enabled;
		private dpCODE128									m_dpCODE128;
		/// <summary>
		/// With no initializer, this switch starts at whichever DisabledEnabled member has the
		/// value zero.
		/// </summary>
		private DisabledEnabled						m_D2OF5;
		private dpD2OF5										m_dpD2OF5;
		private DisabledEnabled						m_I2OF5						= DisabledEnabled.Enabled;
		private dpI2OF5										m_dpI2OF5;
		/// <summary>
		/// KOREAN_3OF5 is the only switch explicitly initialised to Disabled.
		/// </summary>
		private DisabledEnabled						m_KOREAN_3OF5			= DisabledEnabled.Disabled;
		private dpKOREAN_3OF5							m_dpKOREAN_3OF5;		
        
		
		/// <summary>
		/// Allocates all eleven params objects held by fields. None of the Params properties has a
		/// setter, so these references stay non-null and unchanged for the life of this object.
		/// </summary>
		public DecoderParams()
		{			
			m_dpUPCE0						= new dpUPCE0();
			m_dpUPCA						= new dpUPCA();
			m_dpEAN8						= new dpEAN8();
			m_dpCODABAR					= new dpCODABAR();
			m_dpMSI							= new dpMSI();
			m_dpCODE39					= new dpCODE39();
			m_dpCODE93					= new dpCODE93();
			m_dpCODE128					= new dpCODE128();
			m_dpD2OF5						= new dpD2OF5();
			m_dpI2OF5						= new dpI2OF5();
			m_dpKOREAN_3OF5	    = new dpKOREAN_3OF5();
		}


		/// <summary>
		/// DefaultValueAttribute is only metadata that designers and serializers read to decide
		/// whether a value counts as the default. The field initializer is what actually sets the
		/// starting value. The setter stores any enum value without checks.
		/// </summary>
		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled UPCE0
		{
			get {return m_UPCE0;}
			set {m_UPCE0 = value;}
		}

		/// <summary>
		/// Returns the same instance on every call, so edits made through it are kept in this
		/// DecoderParams.
		/// </summary>
		public dpUPCE0 UPCE0Params
		{
			get {return m_dpUPCE0;}
		}


		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled UPCA
		{
			get {return m_UPCA;}
			set {m_UPCA = value;}
		}

		
		public dpUPCA UPCAParams
		{
			get {return m_dpUPCA;}
		}

		
		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled EAN8
		{
			get {return m_EAN8;}
			set {m_EAN8 = value;}
		}

		public dpEAN8 EAN8Params
		{
			get {return m_dpEAN8;}
		}


		/// <summary>
		/// EAN13 has only an on/off switch; it has no params object.
		/// </summary>
		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled EAN13
		{
			get {return m_EAN13;}
			set {m_EAN13 = value;}
		}

		
		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODABAR
		{
			get {return m_CODABAR;}
			set {m_CODABAR = value;}
		}

		public dpCODABAR CODABARParams
		{
			get {return m_dpCODABAR;}
		}

		
		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled MSI
		{
			get {return m_MSI;}
			set {m_MSI = value;}
		}

		public dpMSI MSIParams
		{
			get {return m_dpMSI;}
		}


		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODE39
		{
			get {return m_CODE39;}
			set {m_CODE39 = value;}
		}

		public dpCODE39 CODE39Params
		{
			get {return m_dpCODE39;}
		}


		/// <summary>
		/// D2OF5 is one of two switches whose DefaultValue is Disabled; KOREAN_3OF5 is the other.
		/// </summary>
		[DefaultValue(DisabledEnabled.Disabled)]
		public DisabledEnabled D2OF5
		{
			get {return m_D2OF5;}
			set {m_D2OF5 = value;}
		}

		public dpD2OF5 D2OF5Params
		{
			get {return m_dpD2OF5;}
		}


		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled I2OF5
		{
			get {return m_I2OF5;}
			set {m_I2OF5 = value;}
		}

		public dpI2OF5 I2OF5Params
		{
			get {return m_dpI2OF5;}
		}


		/// <summary>
		/// This DefaultValue is Undefined, the same as the field's initializer.
		/// </summary>
		[DefaultValue(DisabledEnabled.Undefined)]
		public DisabledEnabled CODE93
		{
			get {return m_CODE93;}
			set {m_CODE93 = value;}
		}

		public dpCODE93 CODE93Params
		{
			get {return m_dpCODE93;}
		}


		[DefaultValue(DisabledEnabled.Enabled)]
		public DisabledEnabled CODE128
		{
			get {return m_CODE128;}
			set {m_CODE128 = value;}
		}

		public dpCODE128 CODE128Params
		{
			get {return m_dpCODE128;}
		}


		[DefaultValue(DisabledEnabled.Disabled)]
		public DisabledEnabled KOREAN_3OF5
		{
			get {return m_KOREAN_3OF5;}
			set {m_KOREAN_3OF5 = value;}
		}

		public dpKOREAN_3OF5 KOREAN_3OF5Params
		{
			get {return m_dpKOREAN_3OF5;}
		}

		// Decoder params classes

		public class dpCODABAR {
			/// <summary>
			/// Tags this options class with its decoder type. It is internal, so only code in the
			/// same assembly can read it.
			/// </summary>
			internal const DecoderTypes Type = DecoderTypes.CODABAR;

			/// <summary>
			/// Redundancy is the only CODABAR option that starts as true; both editing flags start
			/// false.
			/// </summary>
			private bool												m_bRedundancy			=true;
			private bool												m_bClsiEditing;
			private bool												m_bNotisEditing;

			public dpCODABAR(){}

			[DefaultValue(true)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(false)]
			public bool ClsiEditing
			{
				get {return m_bClsiEditing;}
				set {m_bClsiEditing = value;}
			}

			[DefaultValue(false)]
			public bool NotisEditing
			{
				get {return m_bNotisEditing;}
				set {m_bNotisEditing = value;}
			}
		}

		public class dpCODE39 {
			/// <summary>
			/// All seven CODE39 options have no initializer, so each starts false, which agrees
			/// with every DefaultValue(false) below.
			/// </summary>
			private bool												m_bVerifyCheckDigit;
			private bool												m_bReportCheckDigit;
			private bool												m_bConcatenation;
			private bool												m_bFullAscii;
			private bool												m_bRedundancy;
			private bool												m_bConvertToCode32;
			private bool												m_bCode32Prefix;

			public dpCODE39(){}

			[DefaultValue(false)]
			public bool VerifyCheckDigit
			{
				get {return m_bVerifyCheckDigit;}
				set {m_bVerifyCheckDigit = value;}
			}

			[DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}

			[DefaultValue(false)]
			public bool Concatenation
			{
				get {return m_bConcatenation;}
				set {m_bConcatenation = value;}
			}

			[DefaultValue(false)]
			public bool FullAscii
			{
				get {return m_bFullAscii;}
				set {m_bFullAscii = value;}
			}

			[DefaultValue(false)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(false)]
			public bool ConvertToCode32
			{
				get {return m_bConvertToCode32;}
				set {m_bConvertToCode32 = value;}
			}

			[DefaultValue(false)]
			public bool Code32Prefix
			{
				get {return m_bCode32Prefix;}
				set {m_bCode32Prefix = value;}
			}
		}

		public class dpD2OF5 {
			/// <summary>
			/// D2OF5 has a single option, Redundancy, and it starts true.
			/// </summary>
			private bool											m_bRedundancy			= true;

			public dpD2OF5(){}

			[DefaultValue(true)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}
		}

		public class dpI2OF5 {
			/// <summary>
			/// The check digit scheme has no initializer, so it starts at the zero member of
			/// CheckDigitSchemes.
			/// </summary>
			private Symbol.Barcode.I2OF5.CheckDigitSchemes	m_CheckDigitScheme;
			private bool										m_bReportCheckDigit;
			private bool										m_bConvertToEAN13;
			/// <summary>
			/// For I2OF5 only Redundancy starts true; reporting the check digit and converting to
			/// EAN13 start false.
			/// </summary>
			private bool										m_bRedundancy			= true;

			public dpI2OF5(){}

			[DefaultValue(true)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(Symbol.Barcode.I2OF5.CheckDigitSchemes.None)]
			public Symbol.Barcode.I2OF5.CheckDigitSchemes CheckDigitScheme
			{
				get {return m_CheckDigitScheme;}
				set {m_CheckDigitScheme = value;}
			}

			[DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}

			[DefaultValue(false)]
			public bool ConvertToEAN13
			{
				get {return m_bConvertToEAN13;}
				set {m_bConvertToEAN13 = value;}
			}
		}

		public class dpKOREAN_3OF5 {
			/// <summary>
			/// Like dpD2OF5, this class holds only Redundancy, and it starts true.
			/// </summary>
			private bool											m_bRedundancy			= true;

			public dpKOREAN_3OF5(){}

			[DefaultValue(true)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}
		}

		/// <summary>
		/// Options for CODE11: a redundancy flag, a check digit count and a report flag. All three
		/// fields lack initializers, so they start at false or the zero enum member.
		/// </summary>
		public class dpCODE11 {
			private bool											m_bRedundancy;
			/// <summary>
			/// Holds a CheckDigitCounts enum value even though the name has the boolean prefix.
			/// </summary>
			private Symbol.Barcode.CODE11.CheckDigitCounts			m_bCheckDigitCount;
			private bool										m_bReportCheckDigit;
			


			public dpCODE11(){}

			[DefaultValue(false)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(false)]
			public Symbol.Barcode.CODE11.CheckDigitCounts CheckDigitCount
			{
				get {return m_bCheckDigitCount;}
				set {m_bCheckDigitCount = value;}
			}

			[DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}
		}

		public class dpCODE93 {
			/// <summary>
			/// CODE93 has only Redundancy, and it starts false.
			/// </summary>
			private bool											m_bRedundancy;
			public dpCODE93(){}

			[DefaultValue(false)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}
		}

		public class dpCODE128 {
			/// <summary>
			/// Redundancy starts false, while the three Code 128 variant flags below start true.
			/// </summary>
			private bool											m_bRedundancy;
			private bool											m_bEAN128	= true;
			private bool											m_bISBT128	= true;
			private bool											m_bOther128	= true;

			public dpCODE128(){}

			[DefaultValue(false)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(true)]
			public bool EAN128
			{
				get {return m_bEAN128;}
				set {m_bEAN128 = value;}
			}

			[DefaultValue(true)]
			public bool ISBT128
			{
				get {return m_bISBT128;}
				set {m_bISBT128 = value;}
			}

			[DefaultValue(true)]
			public bool Other128
			{
				get {return m_bOther128;}
				set {m_bOther128 = value;}
			}
		}

		/// <summary>
		/// Carries no options; it only has a parameterless constructor.
		/// </summary>
		public class dpPDF417 {
			public dpPDF417(){}
		}

		public class dpUPCE0 {
			/// <summary>
			/// For UPCE0 all three options start at false or the zero enum member.
			/// </summary>
			private bool									m_bReportCheckDigit;
			private Symbol.Barcode.UPC.Preambles			m_Preamble;
			private bool									m_bConvertToUPCA;

			public dpUPCE0(){}

			[DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}

			[DefaultValue(Symbol.Barcode.UPC.Preambles.None)]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get {return m_Preamble;}
				set {m_Preamble = value;}
			}

			[DefaultValue(false)]
			public bool ConvertToUPCA
			{
				get {return m_bConvertToUPCA;}
				set {m_bConvertToUPCA = value;}
			}
		}

		public class dpUPCA {
			/// <summary>
			/// Unlike dpUPCE0, UPCA reports the check digit by default and starts with the System
			/// preamble. Both initializers match their DefaultValue attributes.
			/// </summary>
			private bool									m_bReportCheckDigit		= true;
			private Symbol.Barcode.UPC.Preambles			m_Preamble				= Symbol.Barcode.UPC.Preambles.System;

			public dpUPCA(){}

			[DefaultValue(true)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}

			[DefaultValue(Symbol.Barcode.UPC.Preambles.System)]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get {return m_Preamble;}
				set {m_Preamble = value;}
			}
		}

		public class dpMSI {
			/// <summary>
			/// The two enum fields have no initializers, so each starts at the zero member of its
			/// enum type.
			/// </summary>
			private Symbol.Barcode.MSI.CheckDigitCounts		m_CheckDigitCount;
			private Symbol.Barcode.MSI.CheckDigitSchemes	m_CheckDigitScheme;
			private bool									m_bReportCheckDigit;
			/// <summary>
			/// Redundancy is the only MSI option explicitly initialised; it starts true.
			/// </summary>
			private bool									m_bRedundancy			= true;

			public dpMSI(){}

			[DefaultValue(true)]
			public bool Redundancy
			{
				get {return m_bRedundancy;}
				set {m_bRedundancy = value;}
			}

			[DefaultValue(Symbol.Barcode.MSI.CheckDigitCounts.One)]
			public Symbol.Barcode.MSI.CheckDigitCounts CheckDigitCount
			{
				get {return m_CheckDigitCount;}
				set {m_CheckDigitCount = value;}
			}

			[DefaultValue(Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10)]
			public Symbol.Barcode.MSI.CheckDigitSchemes CheckDigitScheme
			{
				get {return m_CheckDigitScheme;}
				set {m_CheckDigitScheme = value;}
			}

			[DefaultValue(false)]
			public bool ReportCheckDigit
			{
				get {return m_bReportCheckDigit;}
				set {m_bReportCheckDigit = value;}
			}
		}

		public class dpEAN8 {
			/// <summary>
			/// EAN8 has one option, converting to EAN13, and it starts false.
			/// </summary>
			private bool									m_bConvertToEAN13;

			public dpEAN8(){}

			[DefaultValue(false)]
			public bool ConvertToEAN13
			{
				get {return m_bConvertToEAN13;}
				set {m_bConvertToEAN13 = value;}
			}

		}
	}

}
