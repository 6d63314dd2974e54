namespace TelbeLix
{
    /// <summary>
    /// Indicates the different read modes
    /// </summary>
    public enum ReadMode: int
    {
        /// <summary>
        /// The explicit values fix the numeric codes 0 to 2.
        /// </summary>
        AUTONOMOUS = 00,
        ONDEMAND = 01,
        TRIGGERED = 02,
    }
}
