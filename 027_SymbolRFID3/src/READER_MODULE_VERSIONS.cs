/*
 * A version count together with a pointer to the list it counts, plus reserved pointer slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
    internal struct READER_MODULE_VERSIONS
    {
		public ushort numVersions;
		public IntPtr pVersionList;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public IntPtr[] lpReserved;
    }
}
