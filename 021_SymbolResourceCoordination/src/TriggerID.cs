namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// List TriggerIDs available.  
	/// The XP 1.1+ will only ever return Trigger 1 under device information, but the ID should
	/// be used in case code needs to be backwards compatible with 1.0
	/// By using the ALL_TRIGGERS constant, users may register for messages from all of the Triggers mentioned above.
	/// </summary>
	public enum TriggerID : int
	{
		/// <summary>
		/// Each ID repeats one bit in both bytes: the low byte selects stage 1 and the high byte
		/// stage 2. ALL_TRIGGERS sets every bit.
		/// </summary>
		TRIGGER1			= 0x0101,	//moving to 0x0101s to reflect that we support
		TRIGGER2			= 0x0202,	//backward system/stage notification
		TRIGGER3			= 0x0404,
        TRIGGER4            = 0x0808,
        TRIGGER5            = 0x1010,
        TRIGGER6            = 0x2020,
        TRIGGER7            = 0x4040,
		EXTERNAL_TRIGGER	= 0x8080,
		ALL_TRIGGERS		= 0xFFFF
	}
}
