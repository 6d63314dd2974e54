namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the Air Protocol
    /// </summary>
    enum AirProtocol : int
    {
        /// <summary>
        /// Unspecified Air Protocol
        /// </summary>
        UNSPECIFIED,
        /// <summary>
        /// EPC Gen2 Air protocol
        /// </summary>
        EPC1GEN2
    };
}
