using System;

namespace Symbol.RFID3 {
	/// <summary>
	/// Starts at 1, so a zeroed struct holds no valid operation.
	/// </summary>
	public enum RECOMMISSION_OPERATION_CODE 
	{
		RECOMMISSION_DISABLE_PERMALOCK = 1,			// Disable Permalock
		RECOMMISSION_DISABLE_USER_MEMORY,			// Disable User Memory
		RECOMMISSION_DISABLE_USER_MEMORY_2ND_OPTION,	// Disable User Memory - 2nd Option
		RECOMMISSION_DISABLE_PASSWORD,				// Disable Password
		RECOMMISSION_DISABLE_PERMALOCK_PASSWORD,	// Disable Permanent lock and password
		RECOMMISSION_DISABLE_USER_MEMORY_PASSWORD,	// Disable User Memory and password
		RECOMMISSION_DISABLE_USER_MEMORY_PASSWORD_2ND_OPTION // Disable User Memory and password - 2nd option
	}
}
