/*
 * Range comparison modes, implicitly numbered 0 to 3 in declaration order.
 */
namespace Symbol.RFID3 {
	public enum MATCH_RANGE
	{
		WITHIN_RANGE,
		OUTSIDE_RANGE,
		GREATER_THAN_LOWER_LIMIT,
		LOWER_THAN_UPPER_LIMIT,
	}
}
