namespace Symbol.RFID
{
    /// <summary>
    /// STAGE1 covers the low byte and STAGE2 the next byte, so the two bit masks do not overlap.
    /// </summary>
    public enum TriggerState
    {
        /// <summary>
        /// Asynchronous Event flags to indicate trigger is pulled
        /// </summary>
        STAGE1		=	0xFF,
        STAGE2		=	0xFF00,
        RELEASED	=	0
    }
}
