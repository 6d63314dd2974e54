using System;
using Symbol.ResourceCoordination;

namespace Symbol.Generic
{
	/// <summary>
	/// Represents an RFID or bar code reader and its emulations.  Abstracts read and trigger operations.
	/// </summary>
	public abstract class Reader : API, IDisposable
	{
		/// <summary>Marshalling wrapper around a MessageWindow message pump</summary>
		protected internal Symbol.Marshaller.SymbolMessageWindow m_clsReadMW = null;

		/// <summary>Contains Actions supported by the Reader</summary>
		protected internal Actions m_clsActions = null;

		/// <summary>
		/// Protected constructor use by derived classes to initialize all Reader specific
		/// Actions and behavior.  Note this constructor does not do anything except initialize
		/// the base class.
		/// </summary>
		protected Reader () : base ()
		{
		}

		/// <summary>
		/// Implements IDisposable
		/// </summary>
		public abstract void Dispose ();

		/// <summary>
		/// Triggers when any read notification is available.  Use GetNextReaderData
		/// to retrieve bar code or tag data information
		/// </summary>
		public abstract event EventHandler ReadNotify;

		/// <summary>
		/// Provides access to the reader actions
		/// </summary>
		public Actions Actions
		{
			get
			{
				return m_clsActions;
			}
		}

		/// <summary>
		/// Used within ReadNotify events to retrieve the next ReaderData available object
		/// </summary>
		/// <returns>
		/// ReaderData representing registered read data from the reader.
		/// </returns>
		public ReaderData GetNextReaderData ()
		{
			// Returns null when nothing is queued, so ReadNotify handlers can call this once per
			// event without guarding against an empty queue.
			try
			{
				// A bad cast or an empty queue raises an exception here, and the caller gets null
				// instead, so callers must check for null rather than catch.
				return (ReaderData) m_clsReadMW.GetNextObject ();
			}
			catch
			{
				return null;
			}
		}
	}//class Reader
}//namespace Symbol.Generic
