/*
 * Places six result structures at offset 0 so they share one block of memory, like a C union. Only
 * the member that matches the operation holds meaningful data, and writing one overwrites the
 * others. The struct is as large as its largest member.
 */
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// The result of one access operation; the tag's opCode names the member in use.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct ACCESS_OPERATION_RESULT_VALUE
    {
        /// <summary>
        /// Each member is marshalled inline as a structure.
        /// </summary>
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public FUJITSU_READ_BLOCKLOCK_RESULT ReadBlockLockResult;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public FUJITSU_BURST_WRITE_RESULT BurstWriteResult;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public FUJITSU_BURST_ERASE_RESULT BurstEraseResult;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public IMPINJ_QT_DATA qtData;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public NXP_CHANGE_CONFIG_WORD_RESULT nxpChangeConfigWordResult;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public RESERVED_ACCESS_OPERATION_RESULT reserved;
    }
}
