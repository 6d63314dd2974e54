/*
 * Holds reporting settings for one named tag event. The name is set only by the constructor and
 * EventType is always "Tag". Source, priority, frequency and the reporting flag stay null, 0, 0
 * and false until assigned.
 */
namespace TelbeLix
{
	internal class TagEvent: ReaderEvent
	{
		private string eventName;
		private string eventSource;
		private int notificationPriority;
		private int notificationFrequency;
		private bool eventReportingStatus;
		private string eventType = "Tag";

		public TagEvent( string eventName)
		{
			this.eventName=eventName;
		}
		public string EventSource
		{
			get{return eventSource;}
			set{eventSource=value;}
		}
		public string EventType
		{
			get
			{return eventType;}
		}
		public string EventName
		{
			get
			{return eventName;}
		}
		public int NotificationPriority
		{
			get{return notificationPriority;}
			set{notificationPriority=value;}
		}
		public int NotificationFrequency
		{
			get{return notificationFrequency;}
			set{notificationFrequency=value;}
		}
		public bool EnableEventReporting
		{
			get{return eventReportingStatus;}
			set{eventReportingStatus=value;}
		}

	}
}
