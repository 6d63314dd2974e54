/*
 * Holds reporting settings for one named exception event. The name is fixed at construction and
 * EventType is always "Exception". Source, priority, frequency and the reporting flag stay null,
 * 0, 0 and false until set.
 */
namespace TelbeLix
{
	internal class ExceptionEvent: ReaderEvent
	{
		private string eventName;
		private string eventSource;
		private int notificationPriority;
		private int notificationFrequency;
		private bool eventReportingStatus;
		private string eventType = "Exception";

		public ExceptionEvent( string eventName)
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
