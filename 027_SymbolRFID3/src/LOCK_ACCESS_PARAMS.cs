/*
 * Lock request for native code: five privilege entries, as many as LOCK_DATA_FIELD has members,
 * plus an access password.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    internal struct LOCK_ACCESS_PARAMS
    {
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=5)]
        public LOCK_PRIVILEGE[] privilege;
        public uint accessPassword;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
        public IntPtr[] reserved;
    }
}
