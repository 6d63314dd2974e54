using System;
namespace TelbeLix
{
	/// <summary>
	/// This class provides the Reader status and time stamp when admin events is received.
	/// </summary>
	public class ManagementEventArgs:ReaderEventArgs
	{
		/// <summary>
		/// Initializes a new ManagementEventArgs instance for the management event.
		/// </summary>
		/// <param name="readerName">Reader name in which the event occured.</param>
		/// <param name="readerStatus">Reader Status when even occured</param>
		/// <param name="antennae">Antenna status for all the antennae</param>
		public ManagementEventArgs(string readerName, ReaderStatus readerStatus, AntennaConfig[] antennae):base(readerName)
		{
			this.readerStatus = readerStatus;
			// The timestamp is local time taken when the args are built, not when the reader
			// raised the event, and no property exposes it.
			this.timeStamp = DateTime.Now;
			// Kept by reference; this may be null.
			this.antennae = antennae;
		}
		
		private ReaderStatus readerStatus;
		/// <summary>
		/// Gets the ReaderStatus
		/// </summary>
		public ReaderStatus ReaderStatus
		{
			get{return readerStatus;}
		}
		private DateTime timeStamp;
		AntennaConfig[] antennae;
		/// <summary>
		/// Gets the antenna status
		/// </summary>
		public AntennaConfig[] AntennaStatus
		{
			get{return antennae;}
		}
	}
}
