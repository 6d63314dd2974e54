namespace Symbol.Barcode
{
	/// <summary>
	/// UPC symbology.
	/// </summary>
	public class UPC
	{
		/// <summary>
		/// Base class only carrying the Preambles enum; the UPC variants below add nothing else.
		/// </summary>
		public UPC()
		{
		}
		/// <summary>
		/// Preambles
		/// </summary>
		public enum Preambles
		{
			/// <summary>
			/// No preamble
			/// </summary>
			None				= 0,
			/// <summary>
			/// System
			/// </summary>
			System				= 1,
			/// <summary>
			/// Country and System
			/// </summary>
			CountryAndSystem	= 2
		}
	}
	/// <summary>
	/// UPCE0
	/// </summary>
	public class UPCE0 : UPC
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UPCE0()
		:base()
		{}
	}
	/// <summary>
	/// UPCE1
	/// </summary>
	public class UPCE1 : UPC
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UPCE1()
		:base()
		{}
	}
	/// <summary>
	/// UPCA
	/// </summary>
	public class UPCA : UPC
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UPCA()
		:base()
		{}
	}
	/// <summary>
	/// MSI
	/// </summary>
	public class MSI
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MSI()
		{}
		/// <summary>
		/// CheckDigitSchemes
		/// </summary>
		public enum CheckDigitSchemes
		{
			/// <summary>
			/// 2 Checks Digits Scheme "Mod_11_10"
			/// </summary>
			Mod_11_10 = 0,
			/// <summary>
			/// 2 Checks Digits Scheme "Mod_10_10"
			/// </summary>
			Mod_10_10 = 1
		}
		/// <summary>
		/// CheckDigitCounts
		/// </summary>
		public enum CheckDigitCounts
		{
			/// <summary>
			/// One Check Digit
			/// </summary>
			One = 0,
			/// <summary>
			/// Two Check Digits
			/// </summary>
			Two = 1
		}
	}
	/// <summary>
	/// I2OF5
	/// </summary>
	public class I2OF5
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public I2OF5()
		{}
		/// <summary>
		/// CheckDigitSchemes
		/// </summary>
		public enum CheckDigitSchemes
		{
			/// <summary>
			/// No check digit
			/// </summary>
			None = 0,
			/// <summary>
			/// USS check digit
			/// </summary>
			USS = 1,
			/// <summary>
			/// OPCC check digit
			/// </summary>
			OPCC = 2
		}
	}
	/// <summary>
	/// CODE11
	/// </summary>
	public class CODE11
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CODE11()
		{}
		/// <summary>
		/// CheckDigitCounts
		/// </summary>
		public enum CheckDigitCounts
		{
			/// <summary>
			/// None
			/// </summary>
			None = 0,
			/// <summary>
			/// One Check Digit
			/// </summary>
			One = 1,
			/// <summary>
			/// Two Check Digits
			/// </summary>
			Two = 2
		}
	}
}
