namespace TelbeLix
{
    /// <summary>
    /// Options available for the tag selection during inventory.
    /// </summary>
    public enum Gen2ParameterSel : byte
    {
        /// <summary>
        /// Ignore SL Flag (all tags respond)
        /// </summary>
        Ignore_SL = 0,
        /// <summary>
        /// SL Flag Not Asserted
        /// </summary>
        SL_Not_Set = 1,
        /// <summary>
        /// SL Flag Asserted
        /// </summary>
        SL_Set = 2,
    }
}
