	/*
	 * Public color data layout: CHUNKY is zero and PLANAR is one.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum ColorDataFormats
  {
    CHUNKY = 0,
    PLANAR = 1
  }
}
