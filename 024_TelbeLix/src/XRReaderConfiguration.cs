namespace TelbeLix
{
    // Structure to represent the reader status information
    // RESERVED for future use
    internal struct XRReaderStatus
    {
        /// <summary>
        /// Reader serial no
        /// </summary>
        public string serialNo;

        /// <summary>
        /// MAJOR version no for image
        /// </summary>
        public string majorVersionNo;

        /// <summary>
        /// minor version no for image
        /// </summary>
        public string minorVersionNo;

        /// <summary>
        /// build no for image
        /// </summary>
        public string buildNo;

        /// <summary>
        /// reset status
        /// </summary>
        public int resetStatus;

        /// <summary>
        /// antenna status
        /// </summary>
        public int antenna1Status;

        /// <summary>
        /// antenna status
        /// </summary>
        public int antenna2Status;

        /// <summary>
        /// antenna status
        /// </summary>
        public int antenna3Status;

        /// <summary>
        /// antenna status
        /// </summary>
        public int antenna4Status;
    };

    // Interface to define all the operations that can be performed on the XR400 connected reader 
    internal interface ReaderTransport
    {
        /// <summary>
        /// Carries transport management notices, separate from the public ReaderEventHandler
        /// events.
        /// </summary>
        event ManagementEventHandler transportManagementEventHandler;
        /// <summary>
        /// connect to the reader
        /// </summary>
        /// <returns>int status for the connect operation if successful</returns>
        int Connect();

        /// <summary>
        /// close the connection and clean up
        /// </summary>
        int Disconnect();

        /// <summary>
        /// rough indication of connection to the reader is currently available or not
        /// </summary>
        bool Ping();

        /// <summary>
        /// represents whether the connection is currently active or not
        /// </summary>
        bool IsConnected();
        
        /// <summary>
        /// Sends the serialized protocol request to the reader
        /// </summary>
        /// <param name="command">The serialized object of type LTKCOMMAND</param>
        object SendCommand(object command /* LTKCOMMAND */);

        /// <summary>
        /// Sends the serialized protocol request to the reader and returns the protocol response.
        /// This api is introduced to cater the needs of server. To avoid event processing in time 
        /// critical operations on the server, this api will be useful.  This api retires WaitEvent 
        /// and UnregisterForEvent.
        /// </summary>
        /// <param name="command">LTKCOMMAND to send to the reader</param>
        /// <param name="raiseEvent">true if event has to be raised</param>
        /// <returns>LTKCONTAINER as response</returns>
        object SendCommand(object command /* LTKCOMMAND */, bool raiseEvent);


        /// <summary>
        /// Gives back the settings this transport uses for its connection.
        /// </summary>
        CommunicationSettings GetCommunicationSettings();
    }

    /// <summary>
    /// Handlers for transport management events get an XRManagementEventArgs.
    /// </summary>
    internal delegate void ManagementEventHandler(object obj, XRManagementEventArgs args);
}
