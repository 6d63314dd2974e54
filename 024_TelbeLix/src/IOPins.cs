namespace TelbeLix
{
    /// <summary>
    /// Enumeration for I/O pins in the XR series reader
    /// </summary>
    public enum IOPins : int
    {
        /// <summary>
        /// Pin 0 on the reader
        /// </summary>
        PIN_0,
        /// <summary>
        /// Pin 1 on the reader
        /// </summary>
        PIN_1,
        /// <summary>
        /// Pin 2 on the reader
        /// </summary>
        PIN_2,
        /// <summary>
        /// Pin 3 on the reader
        /// </summary>
        PIN_3,
        /// <summary>
        /// Pin 4 on the reader
        /// </summary>
        PIN_4,
        /// <summary>
        /// Pin 5 on the reader
        /// </summary>
        PIN_5
    };
}
