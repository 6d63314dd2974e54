namespace TelbeLix
{
	/// <summary>
	/// This class provides the proximity value when the proximity reported event received.
	/// </summary>
	public class ProximityEventArgs:ReaderEventArgs
	{
		/// <summary>
		/// Raw 16-bit proximity value passed through unchanged; no unit or scaling is applied here.
		/// </summary>
		private ushort proximity;

		/// <summary>
		/// Initializes a new ProximityEventArgs instance for the proximity reported event.
		/// </summary>
		/// <param name="readerName">Reader name in which the event occured.</param>
		/// <param name="proximity">Proximity value to notify</param>
		public ProximityEventArgs(string readerName, ushort proximity):base(readerName)
		{
			this.proximity = proximity;
		}
		/// <summary>
		/// Gets the proximity value to notify
		/// </summary>
		public ushort Proximity
		{
			get{return proximity;}
		}
	}
}
