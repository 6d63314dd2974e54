using System;

namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Provides data for the trigger event
	/// </summary>
	public class TriggerEventArgs : EventArgs
	{
		/// <summary>
		/// The event args are fixed at construction. Both states come from Trigger.GetState applied
		/// to statuses masked to the source trigger.
		/// </summary>
		private TriggerState	m_prevState;
		private TriggerState	m_newState;
		private TriggerID		m_triggerID;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="prevState">Trigger's previous state</param>
		/// <param name="newState">Trigger's current state</param>
		/// <param name="triggerID">Trigger that supplied the message</param>
		public TriggerEventArgs(TriggerState prevState, TriggerState newState, TriggerID triggerID)
		{
			m_prevState = prevState;
			m_newState = newState;
			m_triggerID = triggerID;
		}

		/// <summary>
		/// Returns the previous state of the trigger
		/// </summary>
		public TriggerState PreviousState
		{
			get{ return m_prevState; }
		}

		/// <summary>
		/// Returns the current state of the trigger
		/// </summary>
		public TriggerState NewState
		{
			get{ return m_newState; }
		}

		/// <summary>
		/// Returns the trigger that supplied the message.  Normally this will be identical
		/// to the ID provided for registration, but if you register notifications for ALL_TRIGGERS
		/// then this will show which trigger generated the message.
		/// </summary>
		public TriggerID TriggerID
		{
			// With ALL_TRIGGERS, this can combine several trigger bits if more than one trigger
			// changed in a single message.
			get{return m_triggerID;}
		}
	}
}
