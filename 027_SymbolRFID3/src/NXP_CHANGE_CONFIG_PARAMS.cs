/*
 * Config-word change request holding an access password, a 16-bit config word and four reserved
 * pointer slots.
 */
using System;
using System.Runtime.InteropServices;


namespace Symbol.RFID3 {
    internal struct NXP_CHANGE_CONFIG_PARAMS
    {
        public uint accessPassword;
        public ushort ChangeConfigWord;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
        public IntPtr[] reserved;
    }
}
