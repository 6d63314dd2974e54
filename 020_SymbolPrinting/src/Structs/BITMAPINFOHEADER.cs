/*
 * Declares a bitmap header struct laid out in field order for marshaling; Init is its only method
 * and fills biSize.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Printing.Structs
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct BITMAPINFOHEADER
	{
		internal UInt32 	biSize;
		internal Int32  	biWidth;
		internal Int32  	biHeight;
		internal UInt16 	biPlanes;
		internal UInt16 	biBitCount;
		internal UInt32 	biCompression;
		internal UInt32 	biSizeImage;
		internal Int32  	biXPelsPerMeter;
		internal Int32  	biYPelsPerMeter;
		internal UInt32 	biClrUsed;
		internal UInt32 	biClrImportant;
		internal void Init()
		{
			// Marshal.SizeOf yields the struct's unmanaged, marshaled size.
			biSize = (UInt32) Marshal.SizeOf(this);
		}
	}
}
