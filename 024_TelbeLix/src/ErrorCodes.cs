namespace TelbeLix
{
    /// <summary>
    /// String error codes; a constant's name need not match its value, as NotImplemented maps to
    /// "NotSupported".
    /// </summary>
    class ErrorCodes
    {
        public const string UsernameAuthenticationOnly = "UsernameAuthenticationOnly";
        public const string HttpServerStartFailure = "HttpServerStartFailure"; //  Http server start failed
        public const string NotImplemented = "NotSupported"; // The requested method is not currently implemented
        public const string InvalidReaderConfigurationReturned = "InvalidReaderConfigurationReturned"; //Invalid configuration received from reader
        public const string ErrorInCreatingDevice = "Error while creating device - Check Paramaters";
        // Reader status codes (err=) after which enabling the device is worth a retry.
        public const int SDK_ERROR_DEVICE_READ_POINT_NOT_FOUND_FAIL = 49;
        public const int SDK_ERROR_DEVICE_NOT_ENABLED_AUTONOMOUS = 128;


    }
}
