namespace TelbeLix
{
    /// <summary>
    /// Error codes of XRTransportException: 1 = the connection to the reader was lost or timed out,
    /// 2 = the reader gave no response in time (the codes the autonomous reader's handlers tell apart).
    /// </summary>
    internal enum XRExceptionState
    {
        COMM_TIMEOUT = 1,
        RESPONSE_TIMEOUT = 2
    }

    /// <summary>
    /// Values of the "LinkConnectivity"/"IPConnectivity" management events: 1 = the link to the reader is down.
    /// </summary>
    internal static class XRManagementStatus
    {
        public const int Disconnected = 1;
    }

    /// <summary>
    /// Antenna.AntennaStatus: RFIDReader.SetAntennaStatus stores 1 (active) or 0 (inactive); NOT_CONNECTED
    /// marks a port at which the reader reports no antenna.
    /// </summary>
    internal enum AntennaStatus
    {
        NOT_CONNECTED = 2
    }
}
