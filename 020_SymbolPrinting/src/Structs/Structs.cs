/*
 * Declares the unmanaged structure layouts handed to the print and GDI calls, either by reference
 * or through raw pointers. C# structs lay out sequentially by default, so field order, field types
 * and the MarshalAs sizes fix the byte layout the native side reads, and no field may be reordered
 * or retyped. PRINT_VERSION_INFO and PRINT_FONTINFO are filled in place by Print_GetVersion and
 * Print_GetFontInfo in PrintFunctions.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Printing.Structs
{
	// structure for STRUCT_INFO
	internal struct STRUCT_INFO
	{
		/// <summary>
		/// GetVersions sets this to Marshal.SizeOf of the whole PRINT_VERSION_INFO, telling the
		/// native side how much room the caller's structure has.
		/// </summary>
		internal uint dwAllocated;
		/// <summary>
		/// GetVersions sets this to 8, the size of this STRUCT_INFO itself (two 4-byte uints).
		/// </summary>
		internal uint dwUsed;
	}

	// structure for BITMAPINFO
	internal struct BITMAPINFO
	{
		internal BITMAPINFOHEADER bmiHeader;

		/// <summary>
		/// The colour table is embedded inline as 16 four-byte entries, 64 bytes directly after the
		/// header.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		internal RGBQUAD[] bmiColors;
	}

	// structure for RGBQUAD
	internal struct RGBQUAD
	{
		/// <summary>
		/// Fields run blue, green, red, reserved, the Windows byte order for a palette entry.
		/// </summary>
		internal byte rgbBlue;
		internal byte rgbGreen;
		internal byte rgbRed;
		internal byte rgbReserved;
	}

	// structure for Comtec Barcode data
	internal struct COMTEC_BARCODEINFO
	{
		internal int width;
		internal int ratio;
		internal int XDval;
		internal int YDval;
		internal int Cval;
		internal int Sval;
	}

	// structure for Oneil Barcode data
	internal struct ONEIL_BARCODEINFO
	{
		internal int width;
		internal int ratio;
		internal int XDval;
		internal int YDval;
		internal int Dval;
		internal int Sval;
	}

	// struture for Print Barcode data
	internal struct PRINT_BARCODEINFO
	{
		internal int width;
		/// <summary>
		/// ratio is a float here, while the two vendor structures above hold it as an int, so these
		/// layouts are not interchangeable.
		/// </summary>
		internal float ratio;
		internal int XDval;
		internal int YDval;
		internal int Dval;
		internal int Cval;
		internal int Sval;
		internal int Density;
		internal int TextType;
		internal uint unIncrementDecrement;
	}

	// struture for Print Barcode data
	internal struct PRINT_BARCODEINFOEX
	{
		internal int width;
		internal float ratio;
		internal int XDval;
		internal int YDval;
		internal int Dval;
		internal int Cval;
		internal int Sval;
		internal int Density;
		internal int TextType;
		internal uint unIncrementDecrement;
	}

	// structure for version information
	internal struct PRINT_VERSION_INFO
	{
		internal STRUCT_INFO StructInfo;
		internal uint dwCAPIVersion;
		internal uint dwPddVersion;
		internal uint dwMddVersion;
		internal uint dwTldVersion;
	}

	// structure for font information
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct LOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public Byte lfItalic;
		public Byte lfUnderline;
		public Byte lfStrikeOut;
		public Byte lfCharSet;
		public Byte lfOutPrecision;
		public Byte lfClipPrecision;
		public Byte lfQuality;
		public Byte lfPitchAndFamily;
		/// <summary>
		/// With the Unicode charset this embeds 32 UTF-16 characters (64 bytes) inline; longer face
		/// names are cut to fit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct PRINT_FONTINFO
	{
		/// <summary>
		/// 100 UTF-16 characters, 200 bytes, sit inline before LogFont, so LogFont's offset depends
		/// on this size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
		internal string szFontName;
		internal LOGFONT LogFont;
	}
}
