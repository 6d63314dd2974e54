/*
 * One source, holding its number, a count paired with a pointer to an antenna list, and reserved
 * slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
    internal struct PORTAL_DIRECTIONALITY_SOURCE
    {
        public ushort sourceID;
        public ushort numAntennas;
        public IntPtr lpPortalDirectionalityAntennaList;
        [MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]      
        public IntPtr[] reserved;
    }
}
