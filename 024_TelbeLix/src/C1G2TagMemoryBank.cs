using System;

namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the C1G2TagMemoryBank
    /// </summary>
    enum C1G2TagMemoryBank : int
    {
        /// <summary>
        /// Reserved memory bank
        /// </summary>
        Reserved,
        /// <summary>
        /// EPC Memory bank
        /// </summary>
        EPC,
        /// <summary>
        /// TID memory bank
        /// </summary>
        TID,
        /// <summary>
        /// User memory bank
        /// </summary>
        User
    };
}
