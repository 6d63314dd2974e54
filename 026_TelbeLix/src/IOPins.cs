using System;

namespace TelbeLix

{
    /// <summary>
    /// Indicates the IO Pin Index.
    /// </summary>
    public enum IOPins
    {
        /// <summary>
        /// IO Pin 1
        /// </summary>
        PIN_0 = 0,
        /// <summary>
        /// IO Pin 2
        /// </summary>
        PIN_1 = 1,
        /// <summary>
        /// IO Pin 3
        /// </summary>
        PIN_2 = 2,
        /// <summary>
        /// IO Pin 4
        /// </summary>
        PIN_3 = 3,
        /// <summary>
        /// IO Pin 5
        /// </summary>
        PIN_4 = 4,
        /// <summary>
        /// IO Pin 6
        /// </summary>
        PIN_5 = 5,
    }
}
