	/*
	 * Values are sparse (0, 2, 4, 7, 99), so don't use them as indices.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum FileFormats
  {
    TIFF = 0,
    BMP = 2,
    JPEG = 4,
    PNG = 7,
    DIB = 99
  }
}
