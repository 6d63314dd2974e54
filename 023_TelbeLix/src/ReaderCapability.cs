namespace TelbeLix
{
    /// <summary>
    /// This class represents the capabilities of a reader
    /// </summary>
    public class ReaderCapability
    {
        /// <summary>
        /// Autonomous and on-demand modes default to supported; every other capability defaults to
        /// unsupported.
        /// </summary>
        private bool autoModeSupported = true;
        private bool onDemandModeSupported = true;
        private bool heartBeatSupported = false;
        private bool rfSurveySupported = false;
        private bool hoppingSupported = false;
        private bool gpioSupported = false;
        private bool utcClockSupported = false;
        private bool ntpClientSupported = false;
        private bool loggingSupported = false;
        private bool triggerSupported = false;
        private bool sensorSupported = false;

        /// <summary>
        /// Uses the field defaults: only autonomous and on-demand modes are reported as supported.
        /// </summary>
        internal ReaderCapability()
        {
        }

        /// <summary>
        /// Takes every flag explicitly, in field order, and replaces all the defaults.
        /// </summary>
        internal ReaderCapability(bool autoModeSupported, bool onDemandModeSupported,
            bool heartBeatSupported, bool RFSurveySupported, bool hoppingSupported,
            bool GPIOSupported, bool UTCClockSupported, bool NTPClientSupported,
            bool loggingSupported, bool TriggerSupported, bool SensorSupported)
        {
            this.autoModeSupported = autoModeSupported;
            this.onDemandModeSupported = onDemandModeSupported;
            this.heartBeatSupported = heartBeatSupported;
            rfSurveySupported = RFSurveySupported;
            this.hoppingSupported = hoppingSupported;
            gpioSupported = GPIOSupported;
            utcClockSupported = UTCClockSupported;
            ntpClientSupported = NTPClientSupported;
            this.loggingSupported = loggingSupported;
            triggerSupported = TriggerSupported;
            sensorSupported = SensorSupported;
        }

        /// <summary>
        /// This property returns whether autonomous mode is supported.
        /// </summary>
        public bool AutoModeSupported
        {
            get { return autoModeSupported;  }
        }

        /// <summary>
        /// This property returns whether on demand mode is supported.
        /// </summary>
        public bool OnDemandSupported
        {
            get { return onDemandModeSupported; }
        }

        /// <summary>
        /// This property returns whether heart beat is supported by reader
        /// </summary>
        public bool HeartBeatSupported
        {
            get { return heartBeatSupported; }
        }

        /// <summary>
        /// This property returns whether RF Survey is supported
        /// </summary>
        public bool RFSurveySupported
        {
            get { return rfSurveySupported; }
        }
        /// <summary>
        /// This property returns whether Hopping is supported
        /// </summary>
        public bool HoppingSupported
        {
            get { return hoppingSupported; }
        }
        /// <summary>
        /// This property returns whether GPIO is supported
        /// </summary>
        public bool GPIOSupported
        {
            get { return gpioSupported; }
        }
        /// <summary>
        /// This property returns whether UTC Clock is supported
        /// </summary>
        public bool UTCClockSupported
        {
            get { return utcClockSupported; }
        }
        /// <summary>
        /// This property returns whether NTP Client is supported
        /// </summary>
        public bool NTPClientSupported
        {
            get { return ntpClientSupported; }
        }
        /// <summary>
        /// This property returns whether Logging is supported
        /// </summary>
        public bool LoggingSupported
        {
            get { return loggingSupported; }
        }
        /// <summary>
        /// This property returns whether Trigger is supported
        /// </summary>
        public bool TriggerSupported
        {
            get { return triggerSupported; }
        }
        /// <summary>
        /// This property returns whether Sensor is supported
        /// </summary>
        public bool SensorSupported
        {
            get { return sensorSupported; }
        }
    }
}
