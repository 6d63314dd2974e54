	using Symbol;

namespace Imaging
{
  /// <summary>
  /// Values are passed to the device as plain integers, so the numbers matter more than the names;
  /// FIRST_AVAILABLE_TRIGGER and ALL_AVAILABLE_TRIGGERS sit outside the zero-based
  /// TRIGGER1..TRIGGER7 run.
  /// </summary>
  public enum TRIGGER_ID
  {
    FIRST_AVAILABLE_TRIGGER = -1, // Depends on the host device.
    TRIGGER1 = 0,
    TRIGGER2 = 1,
    TRIGGER3 = 2,
    TRIGGER4 = 3,
    TRIGGER5 = 4,
    TRIGGER6 = 5,
    TRIGGER7 = 6,
    ALL_AVAILABLE_TRIGGERS = 7 // Depends on the host device.
  };
}
