/*
 * Alarm report holding a 64-bit alarm code and an antenna number, followed by four reserved
 * pointer slots.
 */
using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    internal struct NXP_EAS_ALARM_DATA
    {
			public ulong alarmcode;
			public ushort antennaID;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
      public IntPtr[] reserved;
    }
}
