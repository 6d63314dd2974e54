namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Trigger information for a currently registered Trigger.
	/// </summary>
	public struct RegisteredTriggerInfo
	{
		/// <summary>
		/// The trigger device information.
		/// </summary>
		public TriggerDevice device;
		/// <summary>
		/// The stage registered for with this device.
		/// </summary>
		public TriggerState registeredStage;
	}
}
