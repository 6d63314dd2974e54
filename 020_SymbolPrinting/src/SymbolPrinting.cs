/*
 * Public enums and delegates shared by the printing layer, plus internal device-capability
 * indices. Their numeric values travel unchanged to the native calls or come back from them, so
 * changing any value changes what the printer driver receives. ErrorCodes is the type
 * PrintFunctions.GetLastError casts the native last-error integer into, and its names appear in
 * exception messages through ToString.
 */
using System;

namespace Symbol.Printing
{
	// Public enums
	public enum RasterOperations : int
	{
		/// <summary>
		/// These are GDI raster-operation codes, suited to the uint dwRop argument of a bit-block
		/// transfer such as Print_BitBlt.
		/// </summary>
		SRCCOPY		= 0x00CC0020, /* dest = source                   */
		NOTSRCCOPY	= 0x00330008, /* dest = (NOT source)             */
	}

	/// <summary>
	/// Members combine by bitwise OR, for example BARCODE_FLIP_HORIZONTAL |
	/// BARCODE_SUPPRESS_LABEL_TEXT gives 0x0005.
	/// </summary>
	[FlagsAttribute]
	public enum BarCodeFlags : int
	{
		BARCODE_FLIP_HORIZONTAL = 0x0001,
		BARCODE_FLIP_VERTICAL   = 0x0002,
		BARCODE_SUPPRESS_LABEL_TEXT = 0x0004,
	}

	/// <summary>
	/// Not a flags enum; LEFT is 0, so it is the value in effect when no alignment is chosen.
	/// </summary>
	public enum FormatFlags : int
	{
		LEFT    = 0x00000000,
		CENTER  = 0x00000001,
		RIGHT   = 0x00000002,
	}

	public enum BarCodeTypes : int
	{
		UPCA = 0,
		UPCE = 1,
		/// <summary>
		/// UPCE and UPCE0 share the value 1, so they name the same type, and ToString on 1 may
		/// return either name.
		/// </summary>
		UPCE0 = 1,
		UPCE1 = 2,
		CODABAR = 3,
		CODE39 = 4,
		CPDE93 = 5,
		CODE128 = 6,
		EAN8 = 7,
		EAN13 = 8,
		MSI = 9,
		I2OF5 = 10,
		PDF417 = 11,
		/// <summary>
		/// Numbering skips 12 to 15 here, so values in that range match no member.
		/// </summary>
		UPCAPLUS2 = 16,
		UPCAPLUS5 = 17,
		UPCEPLUS2 = 18,
		UPCEPLUS5 = 19,
		EAN13PLUS5 = 20,
		CODE128SETA = 21,
		CODE128SETB = 22,
		CODE128SETC = 23,

		/// <summary>
		/// CODE39N is an alias for CODE39 (4); the members after it form separate groups in the
		/// 0x300 and 0x40 ranges.
		/// </summary>
		CODE39N = CODE39,
		CODE39W = 0x00000301,
		INTERLEAVED2OF5 = 0x00000302,
		EAN128 = 0x00000303,
		CODE11 = 0x40,
		INDUSTRIAL2OF5 = 0x41,
		STANDARD2OF5 = 0x42,
		PLESSEY = 0x43,
		POST_NET = 0x44,
		UPC_E = 0x45,
		UPC_EAN_EXT = 0x46,
		LOGMARS = 0x47,
		CODE49 = 0x48
	}

	public enum PaperKind : int
	{
		Default = 0,
		Label = 1,
	}

	public enum PrinterResolutionKind : int
	{
		Custom = 0,
		Draft = 1,
		High = 2,
		Low = 3,
		Medium = 4,
	}

	public delegate void PrintEventHandler(object sender, PrintEventArgs e);

	public delegate void PrintPageEventHandler(object sender, PrintPageEventArgs e);

	public enum SymbolFontFamilies : int
	{
		/// <summary>
		/// Each family sits in the upper four bits of a byte, for example SWISS = 2 &lt;&lt; 4 =
		/// 0x20, the position used by LOGFONT.lfPitchAndFamily, where the low bits hold the pitch.
		/// </summary>
		DONTCARE    = (0 << 4),  
		ROMAN       = (1 << 4),  
		SWISS       = (2 << 4),  
		MODERN      = (3 << 4),  
		SCRIPT      = (4 << 4),  
		DECORATIVE  = (5 << 4),  
		USER		= (15 << 4),  
	}

	// device capability indices
	internal enum DevCapsIndex : int
	{
		/// <summary>
		/// Each value is a GDI capability index passed as nIndex to PrintFunctions.GetDeviceCaps;
		/// the physical page metrics use 110 to 113.
		/// </summary>
		DRIVERVERSION	= 0,
		TECHNOLOGY		= 2,
		HORZSIZE		= 4,
		VERTSIZE		= 6,
		HORZRES			= 8,
		VERTRES			= 10,
		BITSPIXEL		= 12,
		PLANES			= 14,
		NUMBRUSHES		= 16,
		NUMPENS			= 18,
		NUMMARKERS		= 20,
		NUMFONTS		= 22,
		NUMCOLORS		= 24,
		PDEVICESIZE		= 26,
		CURVECAPS		= 28,
		LINECAPS		= 30,
		POLYGONALCAPS	= 32,
		TEXTCAPS		= 34,
		CLIPCAPS		= 36,
		RASTERCAPS		= 38,
		ASPECTX			= 40,
		ASPECTY			= 42,
		ASPECTXY		= 44,
		PHYSICALWIDTH	= 110,
		PHYSICALHEIGHT	= 111,
		PHYSICALOFFSETX	= 112,
		PHYSICALOFFSETY	= 113,
	}

	public enum ErrorCodes : int
	{
		/// <summary>
		/// GetLastError casts the raw native integer directly, so a code not listed here still
		/// converts, and its ToString gives the bare number.
		/// </summary>
		PRINTAPI_SUCCESS				= 0,
		PRINTAPI_TLD_NOTFOUND			= 1,
		PRINTAPI_PDD_NOTFOUND			= 2,
		PRINTAPI_NOT_SUPPORTED			= 3,
		PRINTAPI_PRINTER_NOT_READY		= 7,
		PRINTAPI_INVALID_HANDLE			= 8,
		PRINTAPI_INVALID_PARAMETER		= 9,
		PRINTAPI_FIND_FREE_SLOT_FAILED	= 10,
		PRINTAPI_CREATEFILE_FAILED		= 11,
		PRINTAPI_DEVICE_IOCTL_FAILED	= 12,
		PRINTAPI_CREATEDC_FAILED		= 13,
		PRINTAPI_DELETEDC_FAILED		= 14,
		PRINTAPI_LOCAL_ALLOC_FAILED		= 15,
		PRINTAPI_BITMAP_ROP_FAILED		= 16,
		PRINTAPI_COM_PORT_OPEN_FAILED	= 17,
		PRINTAPI_MULTICHAR_TO_MULTIBYTE_FAILED	= 18,
		PRINTAPI_INVALID_DATA				= 19,
		PRINTAPI_LOW_BATTERY				= 20,
		PRINTAPI_ONEIL_COMMAND_ERROR		= 21,
		PRINTAPI_OUT_OF_VOLTAGE_RANGE		= 22,
		PRINTAPI_OUT_OF_TEMPARATURE			= 23,
		PRINTAPI_ONEIL_DATA_ERROR			= 24,
		PRINTAPI_ONEIL_FONT_NOTAVAILABLE	= 25,
		PRINTAPI_ONEIL_GLOBALPARAMETER_ERROR	= 26,
		PRINTAPI_ONEIL_OVERRUN_BUFFER		= 27,
		PRINTAPI_ONEIL_FIELDPARAMETER_ERROR	= 28,
		PRINTAPI_ONEIL_QMARK_NOTFOUND		= 29,
		PRINTAPI_ONEIL_ROW_COLUMN_ERROR		= 30,
		PRINTAPI_ONEIL_SYNTAX_ERROR			= 31,
		PRINTAPI_ONEIL_LEVERUP				= 32,
		PRINTAPI_ONEIL_NO_PAPER				= 33,
		PRINTAPI_GET_PRINTER_STATUS_FAILED	= 34,
		PRINTAPI_COMTEC_NO_PAPER			= 35,
		PRINTAPI_COMTEC_LATCH_OPEN			= 36,
		PRINTAPI_ONEIL_GET_STATUS_UNKNOWN_ERROR	= 37,

		PRINTAPI_WRITE_COM_FAILED			= 50,
		PRINTAPI_READ_COM_FAILED			= 51,

		PRINTAPI_SOCK_SEND_BUF_FAILED		= 60,
		PRINTAPI_SOCK_SHUTDOWN_FAILED		= 61,
		PRINTAPI_SOCK_WAIT_TIMEOUT			= 62,
		PRINTAPI_WSAE_NOT_SOCK				= 63,
		PRINTAPI_SOCK_INVALID_PRINTMODE		= 64,
		PRINTAPI_SOCK_WSA_STARTUP_FAILED	= 65,
		PRINTAPI_SOCK_CREATE_FAILED			= 66,
		PRINTAPI_SOCK_GET_OPTION_FAILED		= 67,
		PRINTAPI_SOCK_PRINTER_NOT_FOUND		= 68,
		PRINTAPI_SOCK_CONNECT_FAILED		= 69,
		PRINTAPI_SOCK_GET_HOST_NAME_FAILED	= 70,
		PRINTAPI_SOCK_SEND_FAILED			= 71,
		PRINTAPI_SOCK_RECV_FAILED			= 72,
		PRINTAPI_SOCK_SELECT_FAILED			= 73,
		PRINTAPI_SOCK_WSAETIMEDOUT			= 74,

		PRINTAPI_REG_QUERY_FAILED			= 90,
		PRINTAPI_REG_OPENKEY_FAILED			= 91,
		PRINTAPI_REG_INVALID_VALUE_TYPE		= 92,
		PRINTAPI_REG_ENUMKEY_FAILED			= 93,
		PRINTAPI_REG_NO_MORE_ITEMS			= 94,

		PRINTAPI_SHLOADBITAMP_FAILED		= 101,
		PRINTAPI_CREATECOMPATIBLEDC_FAILED	= 102,
		PRINTAPI_OPENFILE_FAILED			= 103,
		PRINTAPI_READFILE_FAILED			= 104,
		PRINTAPI_CLOSEFILE_FAILED			= 105,
		PRINTAPI_GETOBJECT_FAILED			= 106,
		PRINTAPI_CREATEDIBSECTION_FAILED	= 107,

		PRINTAPI_PGP1000_PRINT_HEADUP		= 130,
		PRINTAPI_PGP1000_PAPER_ERROR		= 131,
		PRINTAPI_PGP1000_DATA_ERROR			= 132,
		PRINTAPI_PGP1000_COMMAND_ERROR		= 134,
		PRINTAPI_PGP1000_GET_STATUS_UNKNOWN_ERROR	= 135,

		/// <summary>
		/// GetLastError returns this when the native call itself throws; the wrapper's catch blocks
		/// also report -1 as the failure code.
		/// </summary>
		UNKNOWN_ERROR						= -1,
	}
}
