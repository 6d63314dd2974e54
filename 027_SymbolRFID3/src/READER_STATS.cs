/*
 * Operation counters copied from unmanaged code: 24 success and failure pairs, each a 32-bit
 * unsigned count, followed by reserved space. The field order is the native order, so reordering
 * or inserting a counter shifts every counter after it and misreads the native data.
 */
using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    internal struct READER_STATS
    {
		public uint identifiedSuccessCount;
		public uint identifiedFailureCount;
		public uint readSuccessCount;
		public uint readFailureCount;
		public uint writeSuccessCount;
		public uint writeFailureCount;
		public uint killSuccessCount;
		public uint killFailureCount; 
		public uint lockSuccessCount;
		public uint lockFailureCount; 
		public uint blockWriteSuccessCount;
		public uint blockWriteFailureCount;
		public uint blockEraseSuccessCount;
		public uint blockEraseFailureCount;
		public uint blockPermalockSuccessCount;
		public uint blockPermalockFailureCount;
		public uint nxpChangeEASSuccessCount;
		public uint nxpChangeEASFailureCount;
		public uint nxpEASAlarmSuccessCount;
		public uint nxpEASAlarmFailureCount;
		public uint nxpReadProtectSuccessCount;
		public uint nxpReadProtectFailureCount;
		public uint nxpResetReadProtectSuccessCount;
		public uint nxpResetReadProtectFailureCount;
		public uint nxpCalibrateSuccessCount;
		public uint nxpCalibrateFailureCount;
		public uint nxpChangeConfigSuccessCount;
		public uint nxpChangeConfigFailureCount;
		public uint fujitsuChangeWordLockSuccessCount;
		public uint fujitsuChangeWordLockFailureCount;
		public uint fujitsuChangeBlockLockSuccessCount;
		public uint fujitsuChangeBlockLockFailureCount;
		public uint fujitsuReadBlockLockSuccessCount;
		public uint fujitsuReadBlockLockFailureCount;
		public uint fujitsuChangeBlockOrAreaGroupPasswordSuccessCount;
		public uint fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
		public uint fujitsuBurstWriteSuccessCount;
  		public uint fujitsuBurstWriteFailureCount;
		public uint fujitsuBurstEraseSuccessCount;
		public uint fujitsuBurstEraseFailureCount;
		public uint fujitsuAreaReadLockSuccessCount;
		public uint fujitsuAreaReadLockFailureCount;
		public uint fujitsuAreaWriteLockSuccessCount;
		public uint fujitsuAreaWriteLockFailureCount;
		public uint fujitsuAreaWriteLockWOPasswordSuccessCount;
		public uint fujitsuAreaWriteLockWOPasswordFailureCount;
		public uint impinjQTSuccessCount;
		public uint impinjQTFailureCount;
		/// <summary>
		/// Reserved tail: the 48 counters plus these 26 make 74 uints, or 296 bytes. The 16
		/// pointers then add 64 bytes in 32-bit processes (360 total) or 128 in 64-bit ones (424
		/// total). No padding is needed because 296 is a multiple of 8.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=26)]
		public uint[] reserved;
		/// <summary>
		/// Both arrays need at least their declared lengths before the struct is marshaled to
		/// native memory.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
		public IntPtr[] lpReserved;
	}
}
