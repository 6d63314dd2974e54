namespace TelbeLix
{
	/// <summary>
	/// This class provides the Trigger wise information.
	/// </summary>
	public class TriggerEventArgs:ReaderEventArgs
	{
		
		/// <summary>
		/// Initializes a new TriggerEventArgs instance for the trigger report event received.
		/// </summary>
		/// <param name="readerName">Reader name from which the event received.</param>
		/// <param name="triggerState">Reference to TriggerState about the trigger source</param>
		public TriggerEventArgs(string readerName, TriggerState triggerState):base(readerName)
		{
			// Stored by reference. What TriggerState holds is defined by that type.
			this.triggerState = triggerState;
		}		
		private TriggerState triggerState;
		/// <summary>
		/// Returns TriggerState for the Trigger Source raised.
		/// </summary>
		public TriggerState TriggerState
		{
			get{return triggerState;}
		}
	}
}
