/*
 * Placeholder that fills 32 pointer-sized slots, so that the later READER_CAPS fields keep their
 * native offsets.
 */
using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    internal struct PER_ANTENNA_RECEIVE_SENSITIVITY_RANGE
    {
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=32)]     
			public IntPtr[] reserved;
    } 
}
