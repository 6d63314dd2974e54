	/*
	 * Five power states numbered zero to four, from OFF to ACQUIRING.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum PowerModes
  {
    OFF = 0,
    STANDBY = 1,
    HALTED = 2,
    RUNNING = 3,
    ACQUIRING = 4
  }
}
