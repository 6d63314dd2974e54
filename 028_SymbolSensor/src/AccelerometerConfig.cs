/*
 * Exposes the accelerometer's range and sample rate as properties that read and write the device
 * on each access through the inherited GetProperty and SetProperty. Setting SampleRate also
 * records the value, so that SetConfig can write it again after the base settings are applied.
 */
using System;

namespace Symbol.Sensor
{
    public class AccelerometerConfig : Config
    {
        #region Constructor

        internal AccelerometerConfig(Sensor sensor) : base(sensor) { }
        #endregion

        #region Class Properties


        /// <summary>
        /// Not cached: each get and set goes to the device and throws unless the sensor is enabled.
        /// </summary>
        public int Range
        {
            get { return GetProperty(CONFIG_TYPE_INTERNAL.RANGE); }
            set { SetProperty(CONFIG_TYPE_INTERNAL.RANGE, value); }
        }

        public SAMPLE_RATE SampleRate
        {
            get { return (SAMPLE_RATE)GetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE); }
            // The device is written first, so if SetProperty throws, the recorded rate and flag
            // stay unchanged.
            set
            {
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)value);
                pSampleRate = value;
                pIsSampleRateChanged = true;
            }
        }

        private bool pIsSampleRateChanged = false;
        /// <summary>
        /// The default is never sent, because the flag is only raised by the setter.
        /// </summary>
        private SAMPLE_RATE pSampleRate = SAMPLE_RATE.RATE_10_HZ;

        #endregion

        #region Internal methods

        internal override void SetConfig()
        {
            base.SetConfig();

            // If the SampleRate property was set, refresh the property
            // Some devices don't honor the previous value even though they 
            // return the new value. 
            if(pIsSampleRateChanged)
            {
                // Runs after base.SetConfig, so the sample rate is written after the buffer size.
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)pSampleRate);
            }
        }

        #endregion
    }
}
