/*
 * Direction of a portal antenna, where in is 0 and out is 1.
 */
namespace Symbol.RFID3 {
	public enum PORTAL_ANTENNA_DIRECTION
	{
		ANTENNA_IN  = 0,							
		ANTENNA_OUT = 1
	}
}
