/*
 * Adds a low/high Threshold, bound to this config, to the common proximity configuration.
 */
namespace Symbol.Sensor
{
    public class ProximityConfig : Config
    {
		private Threshold pThreshold;

		internal ProximityConfig(Sensor sensor) : base(sensor)
        {
            pThreshold = new Threshold(this);
        }

        public Threshold Threshold
        {
            get { return pThreshold; }
        }

        /// <summary>
        /// Runs the base disposal first, then releases the threshold.
        /// </summary>
        internal override void Dispose()
        {
            base.Dispose();
            pThreshold.Dispose();
            pThreshold = null;
        }
    }
}
