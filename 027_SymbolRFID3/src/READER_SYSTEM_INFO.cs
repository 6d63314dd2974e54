/*
 * System status reported by unmanaged code, holding five inline 260-character text fields, memory
 * sizes, two one-byte CPU usage values and reserved space.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	internal struct READER_SYSTEM_INFO
	{
		public STRUCT_INFO structInfo;
		[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
		public string radioFirmwareVersion;
		[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
		public string fPGAVersion;
		[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
		public string upTime;
		[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
		public string readerName;
		[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
		public string readerLocation;
		public uint ramAvailable;
		public uint flashAvailable;
		public uint ramUsed;
		public uint ramTotal;
		public byte cpuUsageForUserProcesses;
		public byte cpuUsageForSystemProcesses;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
		public uint[] reserved32;
		/// <summary>
		/// This is a pointer, not inline text like the fields above, so the serial number has to be
		/// read from native memory separately.
		/// </summary>
		public IntPtr serialNumber;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=8)]
		public IntPtr[] lpReserved;
    };          
}
