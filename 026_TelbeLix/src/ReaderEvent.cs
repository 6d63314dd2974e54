using System;

namespace TelbeLix
{
    /// <summary>
    /// A generic interface for Events. This is an abstract method.
    /// </summary>
    interface ReaderEvent
    {
        //Returns the EventType.
        String EventType { get; }
        //Returns the EventName.
        String EventName { get; }
        //Enable or disable Event Reporting
        bool EnableEventReporting { set; get;}
        //Priority for the notification
        int NotificationPriority{set;get;}
        //Notification Frequency
        int NotificationFrequency{set;get;}
    }
}
