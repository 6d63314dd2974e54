namespace TelbeLix
{
    /// <summary>
    /// Gen2ParameterSel enumeration
    /// </summary>
    public enum Gen2ParameterSel : byte
    {
        /// <summary>
        /// All tags ignore SL
        /// </summary>
        Ignore_SL = 0,
        /// <summary>
        /// Match tags with deasserted SL
        /// </summary>
        SL_Not_Set = 2,
        /// <summary>
        /// Match tags with asserted SL
        /// </summary>
        SL_Set = 3
    };
}
