	/*
	 * Public aiming modes: OFF, NORMAL and PICKLIST, numbered zero to two.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum AimingModes
  {
    OFF = 0,
    NORMAL = 1,
    PICKLIST = 2
  }
}
