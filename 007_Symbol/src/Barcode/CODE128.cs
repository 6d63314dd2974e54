namespace Symbol.Barcode
{
	/// <summary>Code128 class holds options for CODE128 decoding
	/// </summary>
	public class CODE128
	{
		/// <summary>CODE128 constructor 
		/// </summary>
		public CODE128()
		{}

		/// <summary>CODE128 security levels 
		/// </summary>
		public enum SECURITYLEVEL
		{
			/// <summary>none</summary>
			LEVEL_0			= 0,
			/// <summary>level 1</summary>
			LEVEL_1			= 1,
			/// <summary>level 2</summary>
			LEVEL_2			= 2,
			/// <summary>level 3</summary>
			LEVEL_3			= 3
		}
	}
}
