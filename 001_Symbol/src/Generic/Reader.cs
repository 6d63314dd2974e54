using System;

using Symbol.Marshaller;
using Symbol.Generic;
using Symbol.Exceptions;

namespace Symbol.Generic
{
	/// <summary>
	/// Abstract base class for all readers. Reducing overhead of need for casting and checks.
	/// </summary>
    public abstract class Reader : API, IDisposable
    {
        /// <summary>
        /// This window belongs to the reader, created when it is created.
        /// </summary>
        protected internal Symbol.Marshaller.SymbolMessageWindow m_clsReadMW;
        /// <summary>
        /// Reader actions to be registered. See <see cref="Actions"/>.
        /// </summary>
        protected internal Actions m_clsActions = null;

        /// <summary>
        /// Subclasses must create m_clsReadMW; GetNextReaderData returns null while it is unset.
        /// </summary>
        protected Reader() { }

        /// <summary>
        /// Interface to disposing. See <see cref="IDisposable"/>.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Actions object to be used with the reader.
        /// </summary>
        public Actions Actions
        {
            get { return m_clsActions; }
        }

        /// <summary>
        /// Returns the first read data in the reader queue. This should be
        /// used in a loop to get all read data.
        /// </summary>
        /// <returns>ReaderData in the queue.</returns>
        public ReaderData GetNextReaderData()
        {
            // An empty queue makes Dequeue throw; any failure here, including a non ReaderData
            // item, returns null, which is how the caller's read loop ends.
            try { return (ReaderData)m_clsReadMW.GetNextObject(); }
            catch { return null; }
        }

        /// <summary>
        /// This event gets called whenever new data is being read by the reader.
        /// This should be used to start a loop on GetNextReaderData to get the
        /// data received.
        /// </summary>
        public abstract event EventHandler ReadNotify;
    }
}
