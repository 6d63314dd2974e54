using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// Offset and length are 16-bit, so neither can go above 65535.
    /// </summary>
    internal struct READ_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;     // Memory bank to read
        public ushort offset;              // Starting offset for the read
        public ushort length;              // Length of the read
        public uint accessPassword;        // Access Password required for the operation
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)] 
		public IntPtr[] reserved;          // Reserved for future use
    }
}
