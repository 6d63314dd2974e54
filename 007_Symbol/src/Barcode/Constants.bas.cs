/*
 * Builds scanner device control codes by OR-ing a function number with access flags and a shared
 * base value.
 */
namespace Symbol.Barcode
{
	/// <summary>Legacy from SWAPI</summary>
	internal class Constants
	{
		/// <summary>Legacy from SWAPI</summary>
		public Constants() {}
		/* IOCTL Definitions */
		public static int METHOD_BUFFERED = 0;
		public static int METHOD_NEITHER = 0;
		/// <summary>
		/// The unchecked cast is needed because the literal exceeds int.MaxValue; both method
		/// values are 0, so both SCAN values match.
		/// </summary>
		public static int SCAN_BUFFERED = unchecked((int)0xA0000000) | METHOD_BUFFERED;
		public static int SCAN_NEITHER = unchecked((int)0xA0000000) | METHOD_NEITHER;

		public static int FILE_READ = 0x00004000;   
		public static int FILE_WRITE = 0x00008000;
		/// <summary>
		/// Static fields initialize in textual order, so the flags above must be declared first or
		/// this reads 0.
		/// </summary>
		public static int FILE_READ_WRITE = FILE_READ | FILE_WRITE;

		public static int IOCTL_SCAN = 0x2010 | FILE_READ_WRITE | SCAN_BUFFERED;
		public static int IOCTL_GET_EVENT = 0x2068 | FILE_READ | SCAN_BUFFERED;
		public static int IOCTL_WAIT_EVENT = 0x206c | FILE_READ_WRITE | SCAN_BUFFERED;
		public static int IOCTL_CANCEL_EVENT = 0x2070 | FILE_WRITE | SCAN_NEITHER;
	}
}
