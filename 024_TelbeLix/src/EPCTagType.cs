using System;

namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the different types of EPC tags
    /// </summary>
    enum EPCTagType : byte
    {
        /// <summary>
        /// EPC TAG Type Class 0
        /// </summary>
        CLASS0 = 0,
        /// <summary>
        /// EPC Tag Class 1 
        /// </summary>
        CLASS1 = 1,
        /// <summary>
        /// EPC Tag Class 1 Gen 2
        /// </summary>
        CLASS1_GEN2 = 2,
        /// <summary>
        /// EPC 64 bit tag
        /// </summary>
        EPC64 = 3
    };
}
