using System;

namespace TelbeLix
{
    /// <summary>
    /// Tag Memory Banks
    /// </summary>
    public enum MemoryBank: int
    {
        /// <summary>
        /// Values match the two-bit Gen2 memory bank numbers 0 to 3.
        /// </summary>
        RESERVED = 00,
        EPC = 01,
        TID = 02,
        USER = 03,
    }
}
