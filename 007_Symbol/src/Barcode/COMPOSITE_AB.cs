namespace Symbol.Barcode
{
	/// <summary>Composite AB class holds options for Composite AB decoding
	/// </summary>
	public class COMPOSITE_AB
	{
		/// <summary>COMPOSITE_AB constructor
		/// </summary>
		public COMPOSITE_AB()
		{}

		/// <summary>UCC_LINK_Mode possible values
		/// </summary>
		public enum UCCLinkMode
		{
			/// <summary>UCC_NEVER</summary>
			UCC_NEVER = 0,
			/// <summary>UCC_ALWAYS</summary>
			UCC_ALWAYS = 1,
			/// <summary>UCC_AUTO</summary>
			UCC_AUTO = 2
		}
	}
}
