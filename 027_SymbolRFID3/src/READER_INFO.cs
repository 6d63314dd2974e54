using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    internal struct READER_INFO
    {
        /// Name of the reader
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string name;
        /// Descriptive Name of the reader
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string description;
        /// Location to identify the reader physically
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string location;
        /// Person/Designation to be contacted in case of any issues with the reader 
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
        public string contact;
		/// <summary>
		/// Four reserved pointer slots after four 260-character strings keep the native size.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 4)]   
        public IntPtr[] reserved;
    }
}
