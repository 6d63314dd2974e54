/*
 * Names values for configuration index 11, returned by both ConfigData.WLAN and ConfigData.S24.
 * Every member except NONE is a single bit.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// WLan type.
	/// </summary>
	public enum WLANTypes : int
	{	
		NONE				= 0x00,
        ONBOARD				= 0x01,
        FH					= 0x02,
        DS					= 0x04,
        CISCO				= 0x08,
		PRISM				= 0x10,
		PHOTON				= 0x20,
		PHOTON_802_11_BGA	= 0x40,
		JEDI_802_11_BG      = 0x80,
		JEDI_802_11_BGA     = 0x100
        
	}
}
