namespace Symbol.Barcode
{
	/// <summary>Code39 class holds options for CODE39 decoding
	/// </summary>
	public class CODE39
	{
		/// <summary>CODE39 constructor
		/// </summary>
		public CODE39()
		{}

		/// <summary>CODE39 security levels 
		/// </summary>
		public enum SECURITYLEVEL
		{
			/// <summary>None</summary>
			LEVEL_0				= 0, 
			/// <summary>level 1</summary>
			LEVEL_1				= 1,
			/// <summary>level 2</summary>
			LEVEL_2				= 2, 
			/// <summary>level 3</summary>
			LEVEL_3				= 3
		}
	}
}
