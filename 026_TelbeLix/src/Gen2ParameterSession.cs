namespace TelbeLix
{
    /// <summary>
    /// Session to appear while reading the tags. 
    /// </summary>
    public enum Gen2ParameterSession : byte
    {
        /// <summary>
        /// Session 0
        /// </summary>
        S0,
        /// <summary>
        /// Session 1
        /// </summary>
        S1,
        /// <summary>
        /// Session 2
        /// </summary>
        S2,
        /// <summary>
        /// Session 3.
        /// </summary>
        S3,
    }
}
