namespace TelbeLix
{
    /// <summary>
    /// This indicates the state of the Reader Trigger.
    /// </summary>
    public enum TriggerState : int
    {
        /// <summary>
        /// Trigger is pressed
        /// </summary>
        PRESSED,
        /// <summary>
        /// Trigger is released
        /// </summary>
        RELEASED,
    }
}
