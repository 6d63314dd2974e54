/*
 * Orientation sensor configuration with only the common Config settings.
 */
namespace Symbol.Sensor
{
    public class OrientationConfig : Config
    {
        #region Constructor
		internal OrientationConfig(Sensor sensor) : base(sensor) { }
        #endregion
    }
}
