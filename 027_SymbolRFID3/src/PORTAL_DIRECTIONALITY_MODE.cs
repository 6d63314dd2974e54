/*
 * Directionality modes: antenna index only (0), or antenna index with RF metrics (1).
 */
namespace Symbol.RFID3 
{
	public enum PORTAL_DIRECTIONALITY_MODE
	{
	    MODE_ANTENNA_INDEX = 0,
		MODE_ANTENNA_INDEX_WITH_RFMETRICS
	}
}
