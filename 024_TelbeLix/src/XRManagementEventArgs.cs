/*
 * Defines three EventArgs types whose data is set in their constructors. XRManagementEventArgs
 * holds a context object, a type string, an integer value and an optional message, all exposed
 * through read-only properties. TagListArgs pairs a TagEventType with a tag list, and
 * GPIInternalStatusEventArgs holds an array of input states.
 */
using System;


namespace TelbeLix
{
    /// <summary>
    /// Class defines arguments for events raised by XR Management events
    /// </summary>
    internal class XRManagementEventArgs : EventArgs
    {
        public XRManagementEventArgs(object eventContext, string eventArgsType, int eventArgsValue)
        {
            this.eventContext = eventContext;
            this.eventArgsType = eventArgsType;
            this.eventArgsValue = eventArgsValue;
        }

        /// <summary>
        /// Same as the three-argument constructor plus a message; when the other constructor is
        /// used, EventArgsMessage is null.
        /// </summary>
        public XRManagementEventArgs(object eventContext, string eventArgsType, int eventArgsValue, string message)
        {
            this.eventContext = eventContext;
            this.eventArgsType = eventArgsType;
            this.eventArgsValue = eventArgsValue;
            this.eventArgsMessage = message;
        }

        public object EventContext
        {
            get { return eventContext; }
        }

        public string EventArgsType
        {
            get { return eventArgsType; }
        }

        public int EventArgsValue
        {
            get { return eventArgsValue; }
        }

        public string EventArgsMessage
        {
            get { return eventArgsMessage; }
        }
        /// <summary>
        /// No constructor assigns eventArgsCode, so this always returns 0.
        /// </summary>
        public int EventArgsCode
        {
            get { return eventArgsCode; }
        }
        private object eventContext;
        private string eventArgsType;
        private int eventArgsValue;
        private string eventArgsMessage;
        private int eventArgsCode;
    }

    internal class TagListArgs : EventArgs
    {
        #region Public members
        // identifies the event type of this event.  Used to enumerate through tag-lists as well.
        public readonly TagEventType eventType;

        // typically, the application should not modify the contents of the list.  
        public readonly System.Collections.IList tagList;

        public TagListArgs(TagEventType eventType, System.Collections.IList tagList)
        {
            this.eventType = eventType;
            // readonly fixes only the reference; the list it points to can still be changed by
            // anyone holding it.
            this.tagList = tagList;
        }
        #endregion
    }

    internal class GPIInternalStatusEventArgs : EventArgs
    {
        public bool[] gpiStatus;

        public GPIInternalStatusEventArgs(bool[] inputStatus)
        {
            // The array reference is stored as given, so later changes to the caller's array show
            // through gpiStatus.
            this.gpiStatus = inputStatus;
        }
    }
}
