using System;

namespace Symbol.Generic
{
    /// <summary>
    /// Abstract base for data returned by a reader.
    /// </summary>
    public abstract class ReaderData : IDisposable
    {
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract Results Result { get; set;}
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract string Text { get;}
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract string Source { get;}
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract DateTime TimeStamp { get;}
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Dispose();
    }
}
