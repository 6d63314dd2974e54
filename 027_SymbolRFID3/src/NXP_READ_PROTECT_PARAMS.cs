/*
 * Read-protect request that carries only an access password, plus four reserved pointer slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    internal struct NXP_READ_PROTECT_PARAMS
    {
        public uint accessPassword;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
        public IntPtr[] reserved;
    }
}
