/*
 * Exposes the e-compass sample rate and a read-only accuracy value, both read from the device on
 * each access. A sample rate set by the caller is recorded so that SetConfig can write it again
 * after the base buffer settings are applied.
 */
using System;

namespace Symbol.Sensor
{
    public class ECompassConfig : Config
    {
        private bool pIsSampleRateChanged = false;
        /// <summary>
        /// The default is never sent; it is replaced by the setter before the flag can be raised.
        /// </summary>
        private SAMPLE_RATE pSampleRate = SAMPLE_RATE.RATE_10_HZ;

        #region Constructor

        internal ECompassConfig(Sensor sensor) : base(sensor) { }
        #endregion

        #region Class Properties
        public SAMPLE_RATE SampleRate
        {
            get { return (SAMPLE_RATE)GetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE); }
            set
            {
                // Written to the device before it is recorded, so a failed write leaves the flag
                // unset.
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)value);
                pSampleRate = value;
                pIsSampleRateChanged = true;
            }
        }

        /// <summary>
        /// A live read; it throws unless the sensor is enabled.
        /// </summary>
        public Int32 Accuracy
        {
            get { return GetProperty(CONFIG_TYPE_INTERNAL.ACCURACY); }
        }

        #endregion

        #region Internal methods

        internal override void SetConfig()
        {
            base.SetConfig();

            // If the SampleRate property was set, refresh the property
            // Some devices don't honor the previous value even though they 
            // return the new value. 
            if (pIsSampleRateChanged)
            {
                // Writes the rate again after base.SetConfig.
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)pSampleRate);
            }
        }

        #endregion
    }
}
