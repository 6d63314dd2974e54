/*
 * Reads a sensor's value range from the device on request through its Config.
 */
namespace Symbol.Sensor
{
    public class DataBounds
    {
        private Config pConfig;

		internal DataBounds(Config config)
        {
            pConfig = config;
        }

        /// <summary>
        /// Makes two separate reads, MIN_VALUE and then MAX_VALUE. Each throws unless the sensor is
        /// enabled, and nothing is cached.
        /// </summary>
        public DataBoundParams Get()
        {
            int min = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.MIN_VALUE);
            int max = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.MAX_VALUE);
            return new DataBoundParams(min, max);
        }

        internal void Dispose()
        {
            pConfig = null;
        }
    }
}
