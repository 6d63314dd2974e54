using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace TelbeLix
{
    /// <summary>
    /// Unlike TagReadEventHandler, the sender here is an RFIDReader object, not a plain object.
    /// </summary>
    internal delegate void TagEventHandler( RFIDReader reader, TagListArgs args );

    /// <summary>
    /// The handler type passed to RegisterForTagEvents and UnRegisterForTagEvents.
    /// </summary>
    internal delegate void TagReadEventHandler( object reader, TagListArgs args );

    /// <summary>
    /// The sender is the transport server that got the notice from the reader.
    /// </summary>
    internal delegate void ReaderNotificationEventHandler( object transportServer, ReaderNotificationEventArgs args );

    /// <summary>
    /// Interface to represent a reader event and its reporting settings
    /// </summary>
    internal interface ReaderEvent
    {
        /// <summary>
        /// Each event has a type and a name, with its own reporting settings.
        /// </summary>
        string EventType { get; }

        string EventName { get; }

        /// <summary>
        /// While this is false, the event is not reported and the priority and frequency settings
        /// have no effect.
        /// </summary>
        bool EnableEventReporting { get; set; }

        int NotificationPriority { get; set; }

        int NotificationFrequency { get; set; }
    }

    /// <summary>
    /// Settings and operations for XR series readers; the read point maps link each LLRP read point
    /// ID to its antenna name.
    /// </summary>
    internal interface IXRSeriesReader
    {
        #region Configuration
        /// <summary>
        /// Sets and gets the SinglePort for the reader used for tag event call back.
        /// </summary>
        long SinglePort { get; set; }

        /// <summary>
        /// Sets and gets the friendly name of reader.
        /// </summary>        
        string ReaderName { get; set; }

        /// <summary>
        /// Sets and gets the description of reader.
        /// </summary>
        string ReaderDescription { get; set; }

        /// <summary>
        /// Gets firmware version.
        /// </summary>
        string FirmwareVersion { get; }

        /// <summary>
        /// Gets Serial Number of reader.
        /// </summary>
        string ReaderSN { get; }

        /// <summary>
        /// Sets and gets the Device date time in [YYYY-MM-DDThh:mm:ss+/-hh:mm] format.
        /// </summary>
        string DeviceDateTime { get; set; }

        /// <summary>
        /// Sets and gets the NTP server used to synchronize the device time.
        /// </summary>
        string NTPServer { get; set; }

        /// <summary>
        /// Sets and gets the Time interval in millisecond (0 - No Duplicate Elimination) within which duplicates 
        /// should be avoided during tag read.
        /// </summary>
        long DuplicateEliminationTime { get; set; }

        /// <summary>
        /// Gets the LLRP Read Point Id along with  Name (IP addresss) of the Antennas connected to the reader.
        /// This map will contain all the read points configured with LLRP-RPC Bridge irrespective 
        /// of Enable and Disable.
        /// </summary>
        Dictionary<int, string> ReadPointMap { get; }

        /// <summary>
        /// Gets the LLRP Read Point Id along with Name(IP addresss) of the Antennas connected to the reader.
        /// This map will contain only enabled read points
        /// </summary>
        Dictionary<int, string> ActiveReadPointMap { get; }
        /// <summary>
        /// gets resheduled data for calculating sleep Timeout the second time.
        /// </summary>
        void notify();
        #endregion

        #region Operation

        /// <summary>
        /// This method will be used to enable and disable antennas connected to reader.
        /// </summary>
        /// <param name="readPointName">Name (IP addresss of the Antennas)returned in ReadPointMap by Get method</param>
        /// <param name="enable">true - enable antenna, false - disable antenna</param>
        /// <returns>status of the enabling/disabling operation</returns>
        Int32 EnableReadPoint( String readPointName, Boolean enable );

        /// <summary>
        /// Registers LLRP RPC to receive LLRPTagEvents.  This method is specific to XR400 reader
        /// </summary>
        void RegisterForTagEvents( TagReadEventHandler handler );

        /// <summary>
        /// Unregisters the TagEventHandler to the LLRP RPC.  This method is specific to XR400 reader
        /// </summary>
        void UnRegisterForTagEvents( TagReadEventHandler handler );

        #endregion
    } 
}
