using System;

namespace TelbeLix
{
    #region Tag_Event
    /// <summary>
    /// Represents the Tag Event
    /// </summary>
    internal class TagEvent : ReaderEvent
    {
        /// <summary>
        /// EventName
        /// </summary>
        readonly string eventName;

        /// <summary>
        /// Source of the Event
        /// </summary>
        string eventSource;

        /// <summary>
        /// Event notification priority
        /// </summary>
        int notificationPriority;

        /// <summary>
        /// Event notification frequency
        /// </summary>
        int notificationFrequency;

        /// <summary>
        /// Enable or disable the event
        /// </summary>
        bool eventReportingStatus;

        /// <summary>
        /// Event type
        /// </summary>
        readonly string eventType = "Tag";

        #region Constructors

        /// <summary>
        /// Constructor for TagEvent
        /// </summary>
        /// <param name="eventName">Name of the Event</param>
        public TagEvent(string eventName)
        {
            // The name can be set only here. Source, priority, frequency and reporting stay null,
            // 0, 0 and false until assigned.
            this.eventName = eventName;
        }

        #endregion

        #region Public_Properties
        /// <summary>
        /// Identifies the source of event.
        /// </summary>
        public string EventSource
        {
            get
            {
                return eventSource;
            }
            set
            {
                eventSource = value;
            }
        }

        /// <summary>
        /// Event Type
        /// </summary>
        public string EventType
        {
            get
            {
                // Fixed to "Tag" for every instance, so consumers can tell this apart from an
                // "Exception" event.
                return eventType;
            }
        }

        /// <summary>
        /// Event Name
        /// </summary>
        public string EventName
        {
            get
            {
                return eventName;
            }
        }

        /// <summary>
        /// Event Priority
        /// </summary>
        public int NotificationPriority
        {
            get
            {
                return notificationPriority;
            }
            set
            {
                notificationPriority = value;
            }
        }

        /// <summary>
        /// Event Notification Frequency in milliseconds
        /// </summary>
        public int NotificationFrequency
        {
            get
            {
                return notificationFrequency;
            }
            set
            {
                // Stored as given with no range check. Zero or negative values are not rejected
                // here.
                notificationFrequency = value;
            }
        }

        /// <summary>
        /// Enables or Disables event
        /// </summary>
        public bool EnableEventReporting
        {
            get
            {
                return eventReportingStatus;
            }
            set
            {
                // False by default, so reporting is off until a caller enables it.
                eventReportingStatus = value;
            }
        }
        #endregion

    }
    #endregion
        
    #region Exception_Event
    /// <summary>
    /// Represents the Exception Event
    /// </summary>
    internal class ExceptionEvent : ReaderEvent
    {
        /// <summary>
        /// EventName
        /// </summary>
        readonly string eventName;

        /// <summary>
        /// Source of the Event
        /// </summary>
        string eventSource;

        /// <summary>
        /// Event notification priority
        /// </summary>
        int notificationPriority;

        /// <summary>
        /// Event notification frequency
        /// </summary>
        int notificationFrequency;

        /// <summary>
        /// Enable or disable the event
        /// </summary>
        bool eventReportingStatus;

        /// <summary>
        /// Event type
        /// </summary>
        readonly string eventType = "Exception";

        #region Constructors

        /// <summary>
        /// Constructor for ExceptionEvent
        /// </summary>
        /// <param name="eventName">Name of the Event</param>
        public ExceptionEvent(string eventName)
        {
            // The name can be set only here. The other settings keep their defaults (null, 0,
            // false) until assigned.
            this.eventName = eventName;
        }

        #endregion

        #region Public_Properties
        /// <summary>
        /// Identifies the source of event.
        /// </summary>
        public string EventSource
        {
            get
            {
                return eventSource;
            }
            set
            {
                eventSource = value;
            }
        }

        /// <summary>
        /// Event Type
        /// </summary>
        public string EventType
        {
            get
            {
                // Always "Exception", which distinguishes this from TagEvent. The two classes
                // otherwise expose the same members.
                return eventType;
            }
        }

        /// <summary>
        /// Event Name
        /// </summary>
        public string EventName
        {
            get
            {
                return eventName;
            }
        }

        /// <summary>
        /// Event Priority
        /// </summary>
        public int NotificationPriority
        {
            get
            {
                return notificationPriority;
            }
            set
            {
                notificationPriority = value;
            }
        }

        /// <summary>
        /// Event Notification Frequency in milliseconds
        /// </summary>
        public int NotificationFrequency
        {
            get
            {
                return notificationFrequency;
            }
            set
            {
                // No validation; any int is kept as given.
                notificationFrequency = value;
            }
        }

        /// <summary>
        /// Enables or Disables event
        /// </summary>
        public bool EnableEventReporting
        {
            get
            {
                return eventReportingStatus;
            }
            set
            {
                // Reporting starts disabled and must be switched on explicitly.
                eventReportingStatus = value;
            }
        }
        #endregion

    }
    #endregion
}
