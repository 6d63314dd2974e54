using System;

namespace TelbeLix
{
    /// <summary>
    /// Class to handle reader messages as string to construct a simple event with a single string argument.
    /// </summary>
    internal class StringEventArgs : EventArgs
    {
        /// <summary>
        /// Message carried by the event.
        /// </summary>
        private string message;

        /// <summary>
        /// Constructs a StringEventArgs.
        /// </summary>
        /// <param name="status">The message string for the event argument.</param>
        public StringEventArgs(string status)
        {
            // The message is stored as given, null included, and has no setter, so it stays fixed
            // for the event's lifetime.
            message = status;
        }

        /// <summary>
        /// The message string for the event argumet.
        /// </summary>
        public string Message
        {
            get
            {
                return message;
            }
        }

    }
}
