/*
 * Union whose two members both start at offset zero and share one block of 64 or 128 bytes,
 * depending on pointer size.
 */
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Explicit)]
    internal struct LOCATION_INFO_VALUE
    {
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)] 
        public RELATIVE_DISTANCE_INFO info;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)] 
        public RESERVED_LOCATION_INFO reserved;
    }
}
