/*
 * Describes a connection for unmanaged code: a one-byte client flag, a port, an inline host string
 * and six reserved pointer slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LLRP_CONNECTION_CONFIG
    {
        public byte  isClient;
        public uint  port;
        /// <summary>
        /// The host is stored inline as 260 characters, and longer text is cut to fit along with
        /// its terminator.
        /// </summary>
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string hostServerIP;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=6)]
        public IntPtr[] reserved;
    }
}
