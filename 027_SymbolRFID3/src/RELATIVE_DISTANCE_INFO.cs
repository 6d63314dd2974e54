/*
 * Relative distance result, sized to match RESERVED_LOCATION_INFO in the LOCATION_INFO_VALUE
 * union.
 */
using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential)]
    internal struct RELATIVE_DISTANCE_INFO
    {
        /// <summary>
        /// Two ushorts are followed by fifteen pointers: 4 + 15×4 = 64 bytes in 32-bit processes.
        /// In 64-bit ones the pointers align to 8, giving 8 + 15×8 = 128 bytes, the same as sixteen
        /// reserved pointers.
        /// </summary>
        public ushort relativeDistance;
        public ushort reserved1;    // Reserved
        public IntPtr reserved2;    // Reserved
        public IntPtr reserved3;    // Reserved
        public IntPtr reserved4;    // Reserved
        public IntPtr reserved5;    // Reserved
        public IntPtr reserved6;    // Reserved
        public IntPtr reserved7;    // Reserved
        public IntPtr reserved8;    // Reserved
        public IntPtr reserved9;    // Reserved
        public IntPtr reserved10;   // Reserved
        public IntPtr reserved11;   // Reserved
        public IntPtr reserved12;   // Reserved
        public IntPtr reserved13;   // Reserved
        public IntPtr reserved14;   // Reserved
        public IntPtr reserved15;   // Reserved
        public IntPtr reserved16;   // Reserved
    }
}
