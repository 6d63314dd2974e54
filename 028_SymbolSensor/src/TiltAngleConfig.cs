using System;

namespace Symbol.Sensor
{
    /// <summary>
    /// Tilt angle settings; the sample rate is remembered after a successful write so SetConfig can
    /// send it again.
    /// </summary>
    public class TiltAngleConfig : Config
    {
        private bool pIsSampleRateChanged = false;
        private SAMPLE_RATE pSampleRate = SAMPLE_RATE.RATE_10_HZ;

        #region Constructor

		internal TiltAngleConfig(Sensor sensor) : base(sensor) { }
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
        /// The rate is resent only when it was set through this object, never the 10 Hz default.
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
