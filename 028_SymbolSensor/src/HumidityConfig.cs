using System;

namespace Symbol.Sensor
{
    /// <summary>
    /// Humidity settings; the sample rate is cached after a successful write so SetConfig can send
    /// it again.
    /// </summary>
    public class HumidityConfig : Config
    {
        private bool pIsSampleRateChanged = false;
        private SAMPLE_RATE pSampleRate = SAMPLE_RATE.RATE_10_HZ;

        #region Constructor

		internal HumidityConfig(Sensor sensor) : base(sensor) { }
        #endregion

        #region Class Properties

        public SAMPLE_RATE SampleRate
        {
            get { return (SAMPLE_RATE)GetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE); }
            set
            {
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)value);
                pSampleRate = value;
                pIsSampleRateChanged = true;
            }
        }


        #endregion

        #region Internal methods

        /// <summary>
        /// Resends the rate only when it was set through this object, never the default.
        /// </summary>
        internal override void SetConfig()
        {
            base.SetConfig();

            // If the SampleRate property was set, refresh the property
            // Some devices don't honor the previous value even though they 
            // return the new value. 
            if (pIsSampleRateChanged)
            {
                SetProperty(CONFIG_TYPE_INTERNAL.SAMPLE_RATE, (Int32)pSampleRate);
            }
        }

        #endregion
    }
}
