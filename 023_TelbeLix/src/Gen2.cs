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

        /// <summary>Gen2 inventoried flag targeted by an inventory round.</summary>
        public enum TargetFlag : byte { A = 0 }

        /// <summary>Gen2 memory banks; the value is sent as the bank number.</summary>
        public enum MemoryBank : byte { RESERVED = 0, EPC = 1, TID = 2, USER = 3 }

        /// <summary>Gen2 Select command Target field (0-3 sessions S0-S3, 4 the SL flag).</summary>
        public enum SelectTarget : byte { }

        /// <summary>Gen2 Select command Action field (0-7).</summary>
        public enum SelectAction : byte { }
    }

    /// <summary>
    /// Result of a tag access, one byte per tag in the module's reply; 0 is success.
    /// </summary>
    public enum Gen2AccessStatus : byte { NOT_ATTEMPTED = 0xFF }

    /// <summary>Options of a Gen2 write, sent to the module as one byte.</summary>
    public enum Gen2ParmWriteOpts : byte { None = 0 }

    /// <summary>Lock options applied after a Gen2 write, sent to the module as one byte.</summary>
    public enum Gen2ParmWriteLockOpts : byte { None = 0 }

    /// <summary>The reader's general purpose I/O pins.</summary>
    public enum IOPins : int { PIN_0, PIN_1, PIN_2, PIN_3, PIN_4, PIN_5 }
}
