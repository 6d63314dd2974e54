namespace TelbeLix
{
    /// <summary>
    /// Represents the capabilities supported by RFID Device.
    /// </summary>
    public class ReaderCapability
    {
        // member variables
        private bool autoModeSupported = true;
        /// <summary>
        /// The parameterless constructor leaves auto and on-demand mode reported as supported.
        /// Every other capability stays false until the full constructor sets it.
        /// </summary>
        private bool onDemandModeSupported = true;
        private bool heartBeatSupported;
        private bool rfSurveySupported;
        private bool hoppingSupported;
        private bool gpioSupported;
        private bool utcClockSupported;
        private bool ntpClientSupported;
        private bool loggingSupported;
        private bool triggerSupported;
        private bool sensorSupported;

        /// <summary>
        /// Default constructor
        /// </summary>
        internal ReaderCapability()
        {
        }

        /// <summary>
        /// Constructore
        /// </summary>
        /// <param name="autoModeSupported"></param>
        /// <param name="onDemandModeSupported"></param>
        /// <param name="heartBeatSupported"></param>
        /// <param name="RFSurveySupported"></param>
        /// <param name="hoppingSupported"></param>
        /// <param name="GPIOSupported"></param>
        /// <param name="UTCClockSupported"></param>
        /// <param name="NTPClientSupported"></param>
        /// <param name="loggingSupported"></param>
        /// <param name="TriggerSupported"></param>
        /// <param name="SensorSupported"></param>
        internal ReaderCapability(bool autoModeSupported, bool onDemandModeSupported,
            bool heartBeatSupported, bool RFSurveySupported,
            bool hoppingSupported, bool GPIOSupported,
            bool UTCClockSupported, bool NTPClientSupported,
            bool loggingSupported, bool TriggerSupported,
            bool SensorSupported)
        {
            // Every flag is overwritten here, including the two that default to true. Callers must
            // pass all eleven values explicitly.
            this.autoModeSupported = autoModeSupported;
            this.onDemandModeSupported = onDemandModeSupported;
            this.heartBeatSupported = heartBeatSupported;
            this.rfSurveySupported = RFSurveySupported;
            this.hoppingSupported = hoppingSupported;
            this.gpioSupported = GPIOSupported;
            this.utcClockSupported = UTCClockSupported;
            this.ntpClientSupported = NTPClientSupported;
            this.loggingSupported = loggingSupported;
            this.triggerSupported = TriggerSupported;
            this.sensorSupported = SensorSupported;
        }

        /// <summary>
        /// Indicates whether the reader support "Auto Mode" operation.
        /// </summary>
        public bool AutoModeSupported
        {
            // Read-only; capabilities are fixed once the object is built.
            get
            {
                return this.autoModeSupported;
            }
        }

        /// <summary>
        /// Indicates whether the reader support "On Demand" operation.
        /// </summary>
        public bool OnDemandSupported
        {
            get
            {
                return this.onDemandModeSupported;
            }
        }

        /// <summary>
        /// Indicates whether the HeartBeat is supported or not.
        /// </summary>
        public bool HeartBeatSupported
        {
            get
            {
                return this.heartBeatSupported;
            }
        }

        /// <summary>
        /// Indicates whether RFSurvey operations are supported
        /// </summary>
        public bool RFSurveySupported
        {
            get
            {
                return this.rfSurveySupported;
            }
        }

        /// <summary>
        /// Indicates whether fixed or hopping channel support
        /// </summary>
        public bool HoppingSupported
        {
            get
            {
                return this.hoppingSupported;
            }
        }

        /// <summary>
        /// Indicates whether reader support GPIO operations.
        /// </summary>
        public bool GPIOSupported
        {
            get
            {
                return this.gpioSupported;
            }
        }

        /// <summary>
        /// Indicates whether UTC support is supported or not.
        /// </summary>
        public bool UTCClockSupported
        {
            get
            {
                return this.utcClockSupported;
            }
        }

        /// <summary>
        /// Indicates whether NTP client support is supported or not.
        /// </summary>
        public bool NTPClientSupported
        {
            get
            {
                return this.ntpClientSupported;
            }
        }

        /// <summary>
        /// Indicates whether the reader supports logging operations.
        /// </summary>
        public bool LoggingSupported
        {
            get
            {
                return this.loggingSupported;
            }
        }

        /// <summary>
        /// Indicates whether the reader supports trigger.
        /// </summary>
        public bool TriggerSupported
        {
            get
            {
                return this.triggerSupported;
            }
        }

        /// <summary>
        /// Indicates whether the reader supports sensors
        /// </summary>
        public bool SensorSupported
        {
            get
            {
                return this.sensorSupported;
            }
        }
    }
}
