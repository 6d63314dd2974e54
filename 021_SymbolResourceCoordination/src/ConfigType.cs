/*
 * Indexes passed to ResCoordMarshal.GetConfigurationData. ConfigData's constructor reads indexes 0
 * through 16 except 13, plus 20, and GetConfigData takes any int.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Configuration Type.
	/// </summary>
	public enum ConfigType : int
	{
		SCANNER				= 0,
		DISPLAY				= 1,
		KEYBOARD			= 2,
		UART				= 3,
		TERMINAL			= 4,
		TRIGGER				= 5,
		AUDIO				= 6,
		TOUCH				= 7,
		BLUETOOTH			= 8,
		USB					= 9,
		DSP					= 10,
		WLAN				= 11,
        /// <summary>
        /// S24 repeats index 11, so it reads the same entry as WLAN.
        /// </summary>
        S24                 = 11,
 		CAMERA			    = 12,
		/// <summary>
		/// ConfigData.CCD returns the index 12 reading, so index 13 is only reachable through
		/// GetConfigData.
		/// </summary>
		CCD		            = 13,
        WAN                 = 14,
        FLASHSIZE           = 15,
        RAMSIZE             = 16,
		DECODER				= 17,
		CONFIG_PARAM_DATA_OFFSET = 18, //Not used
		LOCALE				= 19, //Not used
		GPS					= 20, //GPS Type
	}
}
