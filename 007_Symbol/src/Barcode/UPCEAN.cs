namespace Symbol.Barcode
{
	/// <summary>UPC/EAN class holds options for UPC and EAN decoding</summary>
	public class UPCEAN
	{
		/// <summary>UPCEAN class constructor
		/// </summary>
		public UPCEAN()	
		{}

		/// <summary>UPC/EAN supplemental checking fields 
		/// </summary>
		public enum SupplementalModes
		{
			/// <summary>None</summary>
			None				= 0, 
			/// <summary>Always</summary>
			Always				= 1, 
			/// <summary>Auto</summary>
			Auto				= 2, 
			/// <summary>Smart</summary>
			Smart				= 3, 
			/// <summary>378 and 379</summary>
            S_378_379 = 4, 
			/// <summary>978 and 979</summary>
            S_978_979 = 5,
			/// <summary>977</summary>
            S_977 = 6,
			/// <summary>414, 419, 434 and 439</summary>
            S_414_419_434_439 = 7,
		}

		/// <summary>UPC/EAN security checking fields 
		/// </summary>
		public enum SecurityLevels
		{
			/// <summary>None</summary>
			None				= 0,
			/// <summary>Ambiguous</summary>
			Ambiguous			= 1,
			/// <summary>All</summary>
			All					= 2,
			/// <summary>0</summary>
			LEVEL0				= 0,
			/// <summary>1</summary>
			LEVEL1				= 1,
			/// <summary>2</summary>
			LEVEL2				= 2,
			/// <summary>3</summary>
			LEVEL3				= 3
		}

		/// <summary>UPC/EAN Coupon Reporting modes
		/// </summary>
		public enum COUPON_REPORT_MODES
		{
			/// <summary>Old</summary>
			OLD = 0, 
			/// <summary>New</summary>
			NEW = 1, 
			/// <summary>Both</summary>
			BOTH = 2
		}

		/// <summary>UPC/EAN Bookland formats
		/// </summary>
		public enum BooklandFormat
		{
			/// <summary>Bookland isbn-10 format</summary>
			BOOKLAND_FORMAT_ISBN_10 = 0,

			/// <summary>Bookland isbn-13 format</summary>
			BOOKLAND_FORMAT_ISBN_13 = 1
		}
	}
}
