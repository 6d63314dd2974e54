/*
 * Reader capability block filled by unmanaged code, holding identity and version strings, hardware
 * counts, feature flags, RF tables and pointers to further native data. Marshaling copies the
 * fields by position, so they must keep their native order and sizes; one inserted or resized
 * field shifts every later offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		internal struct READER_CAPS
		{
			[MarshalAs(UnmanagedType.Struct)]
			public STRUCT_INFO structInfo;
			[MarshalAs (UnmanagedType.Struct)]
			public READER_ID readerID;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
			public string firmWareVersion;
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
			public string modelName;
			public ushort numAntennas;
			public ushort numGPIs;
			public ushort numGPOs;
			/// <summary>
			/// Flags are bytes rather than bool, so each takes one native byte; a bool would
			/// marshal as a four-byte value.
			/// </summary>
			public byte utcClockSupported;
			[MarshalAs(UnmanagedType.Struct)]
			public RECEIVE_SENSITIVITY_TABLE receiveSensitivtyTable;
			[MarshalAs(UnmanagedType.Struct)]
			public PER_ANTENNA_RECEIVE_SENSITIVITY_RANGE perAntennaReceiveSensitivtyRange; 
			public byte blockEraseSupported;
			public byte blockWriteSupported;
			public byte stateAwareSingulationSupported;
			public byte recommissionSupported;
			public byte blockPermalockSupported;
			public byte writeUMISupported;
			public byte radioPowerControlSupported;
			public ushort maxNumOperationsInAccessSequence;
			public ushort maxNumPreFilters;
			[MarshalAs(UnmanagedType.Struct)]
			public RF_MODES rfModes;
			public ushort countryCode;
			public COMMUNICATION_STANDARD communicationStandard;
			[MarshalAs(UnmanagedType.Struct)]
			public TRANSMIT_POWER_LEVEL_TABLE transmitPowerLevelTable;
			public byte hoppingEnabled;
			[MarshalAs(UnmanagedType.Struct)]
			public FREQ_HOP_INFO freqHopInfo;
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED_FREQ_INFO fixedFreqInfo;
			public byte tagEventReportingSupported;
			public byte rssiFilterSupported;
			public byte NXPCommandsSupported;
			public byte tagLocationingSupported;
			/// <summary>
			/// This holds only an address, because the table itself lives in native memory and is
			/// read separately.
			/// </summary>
			public IntPtr lpDutyCycleTable;
			public byte FujitsuCommandsSupported;
			public byte ImpinjCommandsSupported;
			public byte PortalDirectionalitySupported;
			public IntPtr lpVersions;
			/// <summary>
			/// This one byte keeps SledBatteryStatusSupported at its native offset after the
			/// preceding pointer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
			public byte[] reserved1;
			public byte SledBatteryStatusSupported;
			/// <summary>
			/// These arrays need at least 4 and 23 elements before the struct is marshaled to
			/// native memory, or marshaling throws.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
			public uint[] reserved32;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=23)]
			public IntPtr[] lpReserved;
		};
}
