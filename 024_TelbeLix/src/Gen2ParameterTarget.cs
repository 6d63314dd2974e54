namespace TelbeLix
{
    /// <summary>
    /// Gen2ParameterTarget enumeration
    /// </summary>
    public enum Gen2ParameterTarget : byte
    {
        /// <summary>
        /// Inventory tags with asserted Flag 
        /// </summary>
        Bit_A = 0,
        /// <summary>
        /// Inventory tags with deasserted Flag 
        /// </summary>
        Bit_B = 1
    };
}
