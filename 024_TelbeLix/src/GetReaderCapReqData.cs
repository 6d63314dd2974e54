namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the GetReaderCapability request
    /// </summary>
    enum GetReaderCapReqData : int
    {
        /// <summary>
        /// Configuration for ALL
        /// </summary>
        ALL,
        /// <summary>
        /// Configuration for GeneralDeviceCapabilities
        /// </summary>
        GeneralDeviceCapabilities
    };
}
