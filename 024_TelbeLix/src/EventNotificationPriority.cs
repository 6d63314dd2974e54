namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the Event notification Priority
    /// </summary>
    enum EventNotificationPriority : int
    {
        /// <summary>
        /// Immediate Priority
        /// </summary>
        Immediate, 
        /// <summary>
        /// Moderated Priority (Used when sereval sessions are run constantly)
        /// </summary>
        Moderated,  
        /// <summary>
        /// Never to priority (Normal ReadMode)
        /// </summary>
        Never      
    };
}
