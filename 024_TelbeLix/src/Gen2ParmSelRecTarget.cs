namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmSelRecTarget enumeration
    /// </summary>
    public enum Gen2ParmSelRecTarget : byte
    {
         /// <summary>
         /// Target sesstion S0
         /// </summary>
        TARGET_SESSION_S0 = 0,
        /// <summary>
        /// Target session S1
        /// </summary>
        TARGET_SESSION_S1 = 1,
        /// <summary>
        /// Target session S2
        /// </summary>
        TARGET_SESSION_S2 = 2,
        /// <summary>
        /// Target session S3
        /// </summary>
        TARGET_SESSION_S3 = 3,
        /// <summary>
        /// Target Flag SL
        /// </summary>
        TARGET_FLAG_SL = 4
    };
}
