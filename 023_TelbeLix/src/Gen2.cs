using System;

namespace TelbeLix
{
    /// <summary>
    /// The Gen2 air-protocol values the reader API takes, sent to the MPR module as single bytes.
    /// </summary>
    public static class Gen2
    {
        /// <summary>
        /// Which tags take part in an inventory (the Gen2 Sel field). The values match
        /// InternalInventorySelectFlag, which is OR'd with RSSI_On and Phase_On on the wire.
        /// </summary>
        public enum InventorySelectFlag : byte { Ignore_SL = 0x00, All = 0x01 }

        /// <summary>Gen2 session of an inventory round.</summary>
        public enum SessionFlag : byte { S0 = 0 }

        /// <summary>Gen2 inventoried flag targeted by an inventory round; Bit_A is another name of A.</summary>
        public enum TargetFlag : byte { A = 0, Bit_A = A }

        /// <summary>Gen2 memory banks; the value is sent as the bank number.</summary>
        public enum MemoryBank : byte { RESERVED = 0, EPC = 1, TID = 2, USER = 3 }

        /// <summary>Gen2 Select command Target field: the inventoried flag of session S0-S3, or the SL flag.</summary>
        public enum SelectTarget : byte { S0 = 0, S1 = 1, S2 = 2, S3 = 3, SL = 4 }

        /// <summary>
        /// Gen2 Select command Action field: what matching tags do, then what the others do. Assert sets SL or the
        /// target session's flag to A, Deassert clears SL or sets the flag to B, Negate inverts SL or swaps A and B.
        /// </summary>
        public enum SelectAction : byte
        {
            Assert_Deassert = 0, Assert_Nothing = 1, Nothing_Deassert = 2, Negate_Nothing = 3,
            Deassert_Assert = 4, Deassert_Nothing = 5, Nothing_Assert = 6, Nothing_Negate = 7
        }
    }

    /// <summary>
    /// Result of a tag access, one byte per tag in the module's reply; 0 is success.
    /// </summary>
    public enum Gen2AccessStatus : byte { NOT_ATTEMPTED = 0xFF }

    /// <summary>Options of a Gen2 write, sent to the module as one byte; NORMAL_WRITE is another name of None.</summary>
    public enum Gen2ParmWriteOpts : byte { None = 0, NORMAL_WRITE = None }

    /// <summary>Lock options applied after a Gen2 write, sent to the module as one byte; DONT_LOCK is another name of None.</summary>
    public enum Gen2ParmWriteLockOpts : byte { None = 0, DONT_LOCK = None }

    /// <summary>The reader's general purpose I/O pins.</summary>
    public enum IOPins : int { PIN_0, PIN_1, PIN_2, PIN_3, PIN_4, PIN_5 }
}
