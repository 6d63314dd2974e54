namespace Symbol.RFID3 {
	/// <summary>
	/// Values are passed to the native layer as numbers, so they must keep these exact assignments.
	/// </summary>
	public enum LOCK_PRIVILEGE
	{
		LOCK_PRIVILEGE_NONE = 0,						    // None
		LOCK_PRIVILEGE_READ_WRITE = 1,					    // Lock
		LOCK_PRIVILEGE_PERMA_LOCK = 2,					    // Permanently Lock
		LOCK_PRIVILEGE_PERMA_UNLOCK = 3,					// Permanently Unlock
		LOCK_PRIVILEGE_UNLOCK = 4,						    // Unlock
	}
}
