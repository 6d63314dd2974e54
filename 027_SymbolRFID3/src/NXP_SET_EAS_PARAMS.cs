/*
 * EAS state change request holding an access password, a one-byte state and four reserved pointer
 * slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    internal struct NXP_SET_EAS_PARAMS
    {
        public uint accessPassword;
        public byte EASState;
       	[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)] 
        public IntPtr[] reserved;
    }
}
