/*
 * Names keyboard values that configuration index 2 (ConfigData.KEYBOARD) may report. Values 0x21
 * to 0x24 share the 0x20 bit, and later ranges such as 0x101 to 0x103 also share bits, so a
 * reading must be compared for equality, not masked.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Keyboard type.
	/// </summary>
	public enum KeyboardTypes : int
	{	
		NONE			= 0x00,
		KEYS_53			= 0x01,
		KEY_43			= 0x02,
		KEYS_53_VT		= 0x04,
		KEYS_53_3270	= 0x08,
		KEYS_53_5250    = 0x10,
		PDT9000_28KEY	= 0x20,
		KEY_3801		= 0x21,
		KEY_3802		= 0x22,
		PDT9000_53KEY_THD = 0x23,
		PDT9000_28KEY_COKE = 0x24,
		PDT9000_20KEY   = 0x40,
		MC3000_28KEY	= 0x101,
		MC3000_38KEY	= 0x102,
		MC3000_48KEY	= 0x103,
		MC70_NUMERICKEY = 0x201,
		MC70_QWERTYKEY  = 0x202,
		WT4090_TRPLTAP	= 0x301,
		WT4090_DBLTAP	= 0x302,
		URA_SMALL_DEV	= 0x401,
		URA_BIG_DEV		= 0x402,
		URA_SMALL		= 0x403,
		URA_BIG			= 0x404,
		STEALTH			= 0x440,
		MC17_KEYBOARD	= 0x500,
		MC75_NUMERICKEY = 0x700,
		MC75_AZERTYKEY	= 0x702,
		/// <summary>
		/// This member is listed after 0x702, but its value is 0x701, so the source order does not
		/// follow the numbers.
		/// </summary>
		MC75_QWERTYKEY  = 0x701,
		MATRIX			= 0x1000,
		MATRIX_REMAP	= 0x2000,
		DYNAMIC			= 0x8000
	}
}
