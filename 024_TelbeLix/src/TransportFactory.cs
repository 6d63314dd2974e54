using System;

namespace TelbeLix
{
    /// <summary>
    /// Creates the transport for a connection mode of an XR reader: "Autonomous" is the HTTP interface,
    /// "OnDemand" the TCP byte stream (RFIDReader.AUTONOMOUS_MODE / ONDEMAND_MODE).
    /// </summary>
    internal static class TransportFactory
    {
        public static ReaderTransport GetReaderTransport(string mode, CommunicationSettings comm)
        {
            if (mode == RFIDReader.AUTONOMOUS_MODE)
            {
                return new HttpTransport(comm);
            }
            if (mode == RFIDReader.ONDEMAND_MODE)
            {
                return new ByteStreamTransport(comm);
            }
            throw new ApiException("Unknown transport mode: " + mode);
        }
    }
}
