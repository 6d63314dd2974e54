/*
 * Reads and writes a sensor's low and high thresholds through its Config. Set orders the two
 * writes so the low value never has to go above the high value, and on a partial failure it tries
 * to restore the first value written.
 */
namespace Symbol.Sensor
{
    public class Threshold
    {
        private Config pConfig;

		internal Threshold(Config config)
        {
            pConfig = config;
        }

        /// <summary>
        /// Two live reads, low then high. Each throws unless the sensor is enabled.
        /// </summary>
        public ThresholdParams Get()
        {
            int low = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.LOW_THRESHOLD);
            int high = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.HIGH_THRESHOLD);
            return new ThresholdParams(low, high);
        }

        public void Set(ThresholdParams thresholdParams)
        {
            int origLowThreshold;
            // Only the current high value decides the order; the low value is read only in the
            // branch that can need it for rollback.
            int origHighThreshold = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.HIGH_THRESHOLD);

            // Determine order of setting the new values
            if (thresholdParams.Low < origHighThreshold)
            {
                origLowThreshold = pConfig.GetProperty(CONFIG_TYPE_INTERNAL.LOW_THRESHOLD);
                // Set low first then high  
                pConfig.SetProperty(CONFIG_TYPE_INTERNAL.LOW_THRESHOLD, thresholdParams.Low);

                try
                {
                    pConfig.SetProperty(CONFIG_TYPE_INTERNAL.HIGH_THRESHOLD, thresholdParams.High);
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        // Restores the low value so the pair is again the one that existed before
                        // the call.
                        pConfig.SetProperty(CONFIG_TYPE_INTERNAL.LOW_THRESHOLD, origLowThreshold);
                    }
                    catch
                    {
                        // Both the second write and the restore failed, so the combined code
                        // reports that only the new low value is in place.
                        throw new OperationFailureException(Resources.FAILED_TO_SET_HIGH_THRESHOLD_NEW_LOW_THRESHOLD_SET, Results.FAILED_TO_SET_HIGH_THRESHOLD_NEW_LOW_THRESHOLD_SET);
                    }

                    // The pair is back at its original values, so the high-threshold error is
                    // rethrown.
                    throw ex;
                }
            }
            else
            {
                // Set high first then low
                pConfig.SetProperty(CONFIG_TYPE_INTERNAL.HIGH_THRESHOLD, thresholdParams.High);

                try
                {
                    pConfig.SetProperty(CONFIG_TYPE_INTERNAL.LOW_THRESHOLD, thresholdParams.Low);
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        // Restores the high value so the pair is again the one that existed before
                        // the call.
                        pConfig.SetProperty(CONFIG_TYPE_INTERNAL.HIGH_THRESHOLD, origHighThreshold);
                    }
                    catch
                    {
                        throw new OperationFailureException(Resources.FAILED_TO_SET_LOW_THRESHOLD_NEW_HIGH_THRESHOLD_SET, Results.FAILED_TO_SET_LOW_THRESHOLD_NEW_HIGH_THRESHOLD_SET);
                    }

                    // The pair is back at its original values, so the low-threshold error is
                    // rethrown.
                    throw ex;
                }
            }
        }

        internal void Dispose()
        {
            pConfig = null;
        }
    }
}
