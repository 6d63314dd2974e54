/*
 * Reader families, numbered 0 to 2 in declaration order.
 */
namespace Symbol.RFID3 {
	public enum READER_TYPE
	{
		XR = 0,
		FX,
		MC
	}
}
