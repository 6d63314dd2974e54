namespace Symbol.Imaging2
{
	/// <summary>
	/// This structure contains the details regarding the status event raised by the SDK
	/// </summary>
	public class StatusData
	{
		/// <summary>
		/// Stores status event type
		/// </summary>
		internal STATUSEVENTTYPES pEventType;

		/// <summary>
		/// Default constructor for StatusData
		/// </summary>
		/// <param name="eventType">Event type for which the status event was raised</param>
		internal StatusData(STATUSEVENTTYPES eventType)
		{
			// The constructor is internal, so only this assembly creates status objects, and the
			// event type never changes after construction.
			this.pEventType = eventType;
		}

		/// <summary>
		/// Return the Event type for which the status event was raised
		/// </summary>
		public STATUSEVENTTYPES EventType
		{
			get
			{
				return pEventType;
			}
		}
	}
}
