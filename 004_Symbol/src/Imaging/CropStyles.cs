	/*
	 * Public crop styles: FILL, LIGHTEN, DARKEN and FRAME, numbered zero to three.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum CropStyles
  {
    FILL = 0,
    LIGHTEN = 1,
    DARKEN = 2,
    FRAME = 3
  }
}
