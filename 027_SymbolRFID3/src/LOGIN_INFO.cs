/*
 * Login request laid out for unmanaged code, with host, user and password each stored inline as a
 * 260-character buffer that cuts longer text to fit.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LOGIN_INFO
    {
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string hostName;
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string userName;
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string password;
        public RFID_VERSION version;
        public byte forceLogin;
        /// <summary>
        /// These three bytes, together with the one-byte forceLogin, fill four bytes before the
        /// reserved pointers.
        /// </summary>
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] reserved1;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=2)]
        public IntPtr[] reserved;
    }
}
