namespace Symbol.Imaging2
{
	/// <summary>Description of a status change</summary>
	public class StatusData
	{
		/// <summary>Stores data about a status change notification</summary>
		internal StatusData(STATUSEVENTTYPES eventType)
		{
			// The constructor is internal, so only this assembly creates status records; callers
			// receive them and read the type through EventType.
			pEventType = eventType;
		}

		/// <summary>The event type that has occurred</summary>
		public STATUSEVENTTYPES	EventType
		{
			get
			{
				return this.pEventType;
			}
		}

		/// <summary>The event type that has occurred</summary>
		internal STATUSEVENTTYPES	pEventType;
	}
}
