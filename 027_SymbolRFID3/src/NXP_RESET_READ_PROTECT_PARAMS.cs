/*
 * Reset read-protect request, with the same layout as NXP_READ_PROTECT_PARAMS.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    internal struct NXP_RESET_READ_PROTECT_PARAMS
    {
        public uint accessPassword;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
        public IntPtr[] reserved;
    }
}
