	/*
	 * Public pixel formats numbered one to nineteen; with no zero member, default(ColorFormats)
	 * matches no name.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum ColorFormats
  {
    MONO1 = 1,
    MONO4 = 2,
    MONO8 = 3,
    RGB4 = 4,
    RGB8 = 5,
    RGB565 = 6,
    RGB555 = 7,
    RGB24 = 8,
    RGB32 = 9,
    AYUV = 10,
    UYVY = 11,
    Y411 = 12,
    Y211 = 13,
    YUY2 = 14,
    YVYU = 15,
    IF09 = 16,
    IYUV = 17,
    YV12 = 18,
    YVU9 = 19
  }
}
