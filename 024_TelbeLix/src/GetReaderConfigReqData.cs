namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the different Reader Configuration Data
    /// </summary>
    enum GetReaderConfigReqData : int
    {
        /// <summary>
        /// Configuration for ALL
        /// </summary>
        All,
        /// <summary>
        /// Configuration for Identification
        /// </summary>
        Identification,
        /// <summary>
        /// Configuration for AntennaProperties
        /// </summary>
        AntennaProperties,
        /// <summary>
        /// Configuration for AntennaConfiguration
        /// </summary>
        AntennaConfiguration,
        /// <summary>
        /// Configuration for ROReportSpec
        /// </summary>
        ROReportSpec,
        /// <summary>
        /// Configuration for ReaderEventNotificationSpec
        /// </summary>
        ReaderEventNotificationSpec,
        /// <summary>
        /// Configuration for AccessReportSpec
        /// </summary>
        AccessReportSpec,
        /// <summary>
        /// Configuration for ReaderConfigurationStateValue
        /// </summary>
        ReaderConfigurationStateValue,
        /// <summary>
        /// Configuration for KeepAliveSpec
        /// </summary>
        KeepAliveSpec,
        /// <summary>
        /// Configuration for GPIPortCurrentState
        /// </summary>
        GPIPortCurrentState
    };
}
