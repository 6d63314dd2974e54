using System;

namespace TelbeLix
{
    /// <summary>
    /// This is the event handler for all the events for the RFID Reader.
    /// Event indicates the different type of events .
    /// The XMLContent returned is based on the type of event.
    /// </summary>
    public delegate void ReaderEventHandler(Object sender, ReaderEventArgs args);
}
