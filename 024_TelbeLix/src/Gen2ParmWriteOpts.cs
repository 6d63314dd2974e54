namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmWriteOpts enumeration 
    /// </summary>
    public enum Gen2ParmWriteOpts : byte
    {
        /// <summary>
        /// Use internal block write command
        /// </summary>
        USE_BLOCK_WRITE = 1,
        /// <summary>
        /// Block erase then block write
        /// </summary>
        BLOCK_ERASE_FIRST = 2,
        /// <summary>
        /// Unused
        /// </summary>
        RFU1 = 3,   
        /// <summary>
        /// Unused
        /// </summary>
        RFU2 = 4,
        /// <summary>
        /// Unused
        /// </summary>
        RFU3 = 5,
        /// <summary>
        /// Unused
        /// </summary>
        RFU4 = 6,
        /// <summary>
        /// Unused
        /// </summary>
        RFU5 = 7,
    };
}
