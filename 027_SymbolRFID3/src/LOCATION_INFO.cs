/*
 * Wraps the location union with four reserved pointer slots, laid out in declaration order for
 * unmanaged code.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential)]
    internal struct LOCATION_INFO
    {
        [MarshalAs (UnmanagedType.Struct)] 
        public LOCATION_INFO_VALUE value;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
        public IntPtr[] reserved;
    }
}
