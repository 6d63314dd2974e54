namespace TelbeLix
{
    /// <summary>
    /// Gen2ParameterSession enumeration
    /// </summary>
    public enum Gen2ParameterSession : byte
    {
        /// <summary>
        /// Session S0
        /// </summary>
        S0 = 0,
        /// <summary>
        /// Session S1
        /// </summary>
        S1 = 1,
        /// <summary>
        /// Session S2
        /// </summary>
        S2 = 2,
        /// <summary>
        /// Session S3
        /// </summary>
        S3 = 3
    };
}
