	/*
	 * Seven light sources numbered zero to six, with NONE between BLUE and WHITE.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum LightSources
  {
    RED = 0,
    GREEN = 1,
    BLUE = 2,
    NONE = 3,
    WHITE = 4,
    UV = 5,
    IR = 6
  }
}
