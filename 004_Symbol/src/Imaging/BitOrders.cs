	/*
	 * Public bit-order choice: LSBFIRST is zero and MSBFIRST is one.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum BitOrders
  {
    LSBFIRST = 0,
    MSBFIRST = 1
  }
}
