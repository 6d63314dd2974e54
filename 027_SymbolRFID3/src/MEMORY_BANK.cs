using System;

namespace Symbol.RFID3 {
	/// <summary>
	/// Numbers match the bank numbering sent to the tag, so they must not change.
	/// </summary>
	public enum MEMORY_BANK
	{
		MEMORY_BANK_RESERVED = 0,					                // Reserved Memory Bank
		MEMORY_BANK_EPC = 1,							            // EPC Memory Bank
		MEMORY_BANK_TID = 2,							            // TID Memory Bank
		MEMORY_BANK_USER = 3,						                // USER Memory Bank
	}
}
