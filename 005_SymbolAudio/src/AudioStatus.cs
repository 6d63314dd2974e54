namespace Symbol.Audio
{
	/// <summary>
	/// AUDIO Status Event Types
	/// </summary>
	public enum EventTypes
	{
		/// <summary>
		/// Indicates a state change notification.
		/// </summary>
		STATE_CHANGE,
		/// <summary>
		/// Indicates that an event has failed.
		/// </summary>
		ERROR,
	};	
	// Details ofr Changes Type
	public enum ChangeType
	{
		///<summary>The BeeperVolume has changed. This is a STATE_CHANGE event.
		/// </summary>
		BeeperVolume,	
		///<summary>The EarSaveDelay has changed. This is a STATE_CHANGE event.
		/// </summary>
		EarSaveDelay,
	};

	/// <summary>
	/// Gives the details of the Status and the Changes
	/// </summary>
	public class AudioStatus
	{
		/// <summary>
		/// Immutable once built; both fields are set only by the constructor.
		/// </summary>
		private  EventTypes m_EventType;
		private  ChangeType m_AudioChange;
		
		/// <summary>
		/// Parameterized Constructor which Assigns the Values to the class 
		/// </summary>
		/// <param name="et">EventType</param>
		/// <param name="ct">ChangeType</param>
		public AudioStatus(EventTypes et, ChangeType ct)
		{
			// No check ties ct to et; an ERROR event still carries a ChangeType.
			m_EventType = et;
			m_AudioChange = ct;
		}
		
		/// <summary>
		/// Returns the EventType
		/// </summary>
		public EventTypes Type
		{
			get 
			{
				return m_EventType;
			}
		}

		/// <summary>
		/// Returns the CHangeType
		/// </summary>
		public ChangeType Change
		{
			get
			{
				return m_AudioChange;
			}
		}
		
	}
}
