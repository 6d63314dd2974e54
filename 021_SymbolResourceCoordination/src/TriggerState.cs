namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// State of the Trigger.
	/// </summary>
	public enum TriggerState : int
	{
		/// <summary>
		/// These are masks over a status word. Any low-byte bit means stage 1 and any high-byte bit
		/// means stage 2.
		/// </summary>
		STAGE1			= 0xFF,
		STAGE2			= 0xFF00,
		RELEASED		= 0x0	
	}
}
