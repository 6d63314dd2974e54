/*
 * Adds a low/high Threshold, bound to this config, to the common ambient-light configuration.
 */
namespace Symbol.Sensor
{
    public class AmbientLightConfig : Config
    {
		private Threshold pThreshold;

		internal AmbientLightConfig(Sensor sensor) : base(sensor)
        {
            pThreshold = new Threshold(this);
        }

        public Threshold Threshold
        {
            get { return pThreshold; }
        }

        /// <summary>
        /// The base disposal and the threshold's disposal each drop their own references to this
        /// config.
        /// </summary>
        internal override void Dispose()
        {
            base.Dispose();
            pThreshold.Dispose();
            pThreshold = null;
        }
    }
}
