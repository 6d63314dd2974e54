using System;

namespace Symbol.Generic
{
	/// <summary>
	/// Base class for all reader data types. 
	/// </summary>
	public abstract class ReaderData : IDisposable
	{
		/// <summary>
		/// Propperty for retrieval or setting of the reader data results.
		/// </summary>
		public abstract Results Result 
		{
			// Settable so that a caller or a simulation can override the outcome reported for this
			// data.
			get; set;
		}

		/// <summary>
		/// Text represantation of the barcode data.
		/// </summary>
		public abstract string Text 
		{
			get;
		}

		/// <summary>
		/// String that identifies the source of the reader data.
		/// Contains reader specific information and barcode data format descriptor.
		/// </summary>
		public abstract string Source
		{
			get;
		}
	
		/// <summary>
		/// System time stamp of the reader data.
		/// </summary>
		public abstract DateTime TimeStamp
		{
			get;
		}
		
		/// <summary>
		/// Disposes any allocated resources. 
		/// User should call this method when ReaderData object is not needed any more.
		/// Garbage collection is not guaranteed to happen soon enough, and explicit call
		/// to Dispose() method is used to flag objects eligible for immediate garbage collection.
		/// </summary>
		public abstract void Dispose();
	}
}
