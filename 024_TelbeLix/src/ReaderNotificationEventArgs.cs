using System;

namespace TelbeLix
{
    /// <summary>
    /// A notification the transport server got from a reader; reader is the reader's address, the key under
    /// which its autonomous reader registered for notifications.
    /// </summary>
    internal class ReaderNotificationEventArgs : EventArgs
    {
        public readonly string reader;

        public ReaderNotificationEventArgs(string readerIp)
        {
            this.reader = readerIp;
        }
    }
}
