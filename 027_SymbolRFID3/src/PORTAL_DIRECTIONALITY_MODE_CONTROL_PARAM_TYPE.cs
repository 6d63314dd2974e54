/*
 * Selects which union member is meaningful, and aim control is the only option.
 */
namespace Symbol.RFID3 
{
	public enum PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE 
	{
	    AIM_CONTROL = 0
	}
}
