/*
 * A sequential struct of eight 16-bit fields in the native SYSTEMTIME order, filled from a
 * DateTime by its constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
	/// <summary>
	/// Date and time in the layout of the native SYSTEMTIME structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SYSTEMTIME
	{
		[MarshalAs(UnmanagedType.U2)]
		public short  Year;
		[MarshalAs(UnmanagedType.U2)]
		public short  Month;
		[MarshalAs(UnmanagedType.U2)]
		public short  DayOfWeek;
		[MarshalAs(UnmanagedType.U2)]
		public short Day;
		[MarshalAs(UnmanagedType.U2)]
		public short Hour;
		[MarshalAs(UnmanagedType.U2)]
		public short Minute;
		[MarshalAs(UnmanagedType.U2)]
		public short Second;
		[MarshalAs(UnmanagedType.U2)]
		public short Milliseconds;
		public SYSTEMTIME(DateTime dt)
		{
			Year = (short)dt.Year;
			Month = (short)dt.Month;
			// The DayOfWeek enum converts to its number, so Sunday is 0 and Saturday is 6.
			DayOfWeek = (short)dt.DayOfWeek;
			Day = (short)dt.Day;
			Hour = (short)dt.Hour;
			Minute = (short)dt.Minute;
			Second = (short)dt.Second;
			// Millisecond lies from 0 to 999, which fits in a short.
			Milliseconds = (short)dt.Millisecond;
		}
	}
}
