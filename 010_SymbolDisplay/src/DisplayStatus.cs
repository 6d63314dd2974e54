/*
 * Immutable record that the polling thread queues for each detected change, pairing the event kind
 * with the display setting that changed.
 */
using System;

namespace Symbol.Display
{
	///<summary>DisplayStatus</summary>
    public class DisplayStatus
    {
        private EventTypes m_EventType;
        private ChangeType m_DisplayChange;

        public DisplayStatus(EventTypes et, ChangeType ct)
        {
            m_EventType = et;
            m_DisplayChange = ct;
        }

        public EventTypes Type
        {
            get { return m_EventType; }
        }

        public ChangeType Change
        {
            get { return m_DisplayChange; }
        }
    }
}
