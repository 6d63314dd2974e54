using System;

namespace Symbol.Generic
{
    /// <summary>
    /// Abstract base for reader actions.
    /// </summary>
    public abstract class Actions : IDisposable
    {
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Enable();
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Disable();
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Flush();
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Read(ReaderData clsReaderData);
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract ReaderData NewReaderData();
        /// <summary>
        /// Abstract.
        /// </summary>
        public abstract void Dispose();
    }
}
