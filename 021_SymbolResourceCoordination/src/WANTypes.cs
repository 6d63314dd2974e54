/*
 * Names WAN values for configuration index 14 (ConfigData.WAN). The values run consecutively from
 * 0x00 to 0x13, so each is a separate code rather than a bit flag, and a reading must be compared
 * for equality.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// WAN type.
	/// </summary>
	public enum WANTypes : int
	{	
		NONE					= 0x00,
        G20						= 0x01,
        C18						= 0x02,
        MC46_GPRS_850			= 0x03,
        CDMA_VERIZON			= 0x04,
        CDMA_BELL_MOBILITY		= 0x05,
        CDMA_WESTERN_WIRELESS	= 0x06,
        CDMA_TELUS				= 0x07,
        CDMA_MOBILENET			= 0x08,
        CDMA_SK_TELECOM			= 0x09,
        CDMA_NEW_ZEALAND_MOBILE	= 0x0A,
        CDMA_TELSTRA			= 0x0B,
        CDMA_CHINA_UNICOM		= 0x0C,
		NEXTEL_IDEN				= 0x0D,
		WAN_MC75				= 0x0E,
		WAN_EVDO				= 0x0F,
		IDEN_SOUTHERNLINC		= 0x10,
		IDEN_KTPOWERTEL			= 0x11,
		HSDPA_HC25				= 0x12,
		EVDO_MC5725				= 0x13
	}
}
