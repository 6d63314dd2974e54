namespace TelbeLix
{
    /// <summary>
    /// Enumeration fro the Access Spec Stop triger type
    /// </summary>
    enum AccessSpecStopTriggerType:byte
    {
        /// <summary>
        /// Null Value
        /// </summary>
        Null = 0,
        /// <summary>
        /// Operation Count
        /// </summary>
        OperationCount = 1, 
    };
}
