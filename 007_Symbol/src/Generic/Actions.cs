using System;

namespace Symbol.Generic
{
	/// <summary>
	/// Abstract class derived by Symbol.Barcode.Actions and Symbol.BTDevice.Actions.
    /// The class allows enabling, disabling, and flushing the current reader..
    /// Example:
    /// if (m_clsActions != null)
    ///	{
    ///	    ReaderData clsReadData = m_clsActions.NewReaderData();
    ///	    if (clsReadData != null)
    ///	    {
    ///		    m_clsActions.Read(clsReadData);
    ///		    if (clsReadData.Result== Results.SUCCESS)
    ///		    {
    ///			    //clsReadData should be processed here.
    ///		    }
    ///	    }
    ///	}
	/// </summary>
	/// <remarks />
	public abstract class Actions : IDisposable
    {
        /// <summary>
        /// Enabled the reader.
        /// </summary>
        public abstract void Enable();

        /// <summary>
        /// Disabled the reader.
        /// </summary>
        public abstract void Disable();

        /// <summary>
        /// Flushes the reader.
        /// </summary>
        public abstract void Flush();

        /// <summary>
        /// Reads the reader.
        /// </summary>
        /// <param name="clsReaderData">Generic.ReaderData object.</param>
        public abstract void Read(ReaderData clsReaderData);

        /// <summary>
        /// Creates a new instance of the Generic.ReaderData class.
        /// </summary>
        /// <returns>Generic.ReaderData object.</returns>
        public abstract ReaderData NewReaderData();

        /// <summary>
        /// IO cleanup.
        /// </summary>
        public abstract void Dispose();
    }
}
