namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the C1G2 Read Results
    /// </summary>
    enum C1G2ReadResult : byte
    {
        /// <summary>
        /// Success status
        /// </summary>
        Success=0,
        /// <summary>
        /// Non-Specific Tag Error
        /// </summary>
        NonSpecificTagError=1,
        /// <summary>
        /// Tag did not respond
        /// </summary>
        NoResponse=2
    };
}
