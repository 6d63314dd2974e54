namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the AISpec Stop trigger type
    /// </summary>
    enum AISpecStopTriggerType :int
    {
        /// <summary>
        /// No value
        /// </summary>
        Null = 0,
        /// <summary>
        /// Duration trigger based 
        /// </summary>
        Duration = 1,
        /// <summary>
        /// GPI with a timeout value as trigger
        /// </summary>
        GPIwithtimeout = 2,
        /// <summary>
        /// Stop after number of tag observations
        /// </summary>
        TagObservation = 3,
    };
}
