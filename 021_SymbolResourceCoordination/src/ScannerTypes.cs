/*
 * Names scanner values for configuration index 0. Every member except NONE is a distinct single
 * bit, up to 0x8000.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Scanner type.
	/// </summary>
	public enum ScannerTypes : int
	{	
		NONE			= 0x00,
		SE1200HP		= 0x01,
		SE1224			= 0x02,
		SE2200			= 0x04,
		PICOIMAGER		= 0x08,
		SE1524			= 0x010,
		SE923			= 0x20,
		SE824			= 0x40,
		SE950			= 0x80,
		SE955			= 0x100,
		PICOIMAGER_HD	= 0x200,
		PICOIMAGER_DOT	= 0x400,
		EMULATION		= 0x8000
	}
}
