namespace Symbol.Barcode
{
	/// <summary>Digital Signature Image class options</summary>
	public class SIGNATURE
	{
		/// <summary>SIGNATURE class constructor
		/// </summary>
		public SIGNATURE()
		{}

		/// <summary>ImageFormat possible values 
		/// </summary>
		public enum ImageFormat
		{
			/// <summary>JPEG format</summary>
			IMAGE_FORMAT_JPEG = 1
		};
	}
}
