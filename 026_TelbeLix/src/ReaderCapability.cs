namespace TelbeLix
{	
	///<summary>Summarizes the reader capabilities for a model</summary>	
	public class ReaderCapability
	{
		/// <summary>
		/// Auto and on-demand modes default to supported; every other feature defaults to
		/// unsupported until the full constructor sets it.
		/// </summary>
		private bool autoModeSupported = true;
		private bool onDemandModeSupported = true;
		private bool heartBeatSupported = false;
		private bool rfSurveySupported =false;
		private bool hoppingSupported = false;
		private bool gpioSupported = false;
		private bool utcClockSupported = false;
		private bool ntpClientSupported = false;
		private bool loggingSupported = false;
		private bool triggerSupported = false;
		private bool sensorSupported = false;
		
	///<summary>This constructor shall be used internally by the API for populating the capabilities of a reader.</summary>
		internal ReaderCapability(){}
        ///<summary>This constructor shall be used internally by the API for populating the capabilities of a reader.</summary>
		internal ReaderCapability(bool autoModeSupported, bool onDemandModeSupported,
			bool heartBeatSupported, bool RFSurveySupported,bool hoppingSupported,
			bool GPIOSupported , bool UTCClockSupported ,bool NTPClientSupported,
			bool loggingSupported,bool TriggerSupported,bool SensorSupported)
		{
			this.autoModeSupported = autoModeSupported;
			this.onDemandModeSupported = onDemandModeSupported;
			this.heartBeatSupported=heartBeatSupported;
			this.rfSurveySupported=RFSurveySupported;
			this.hoppingSupported=hoppingSupported;
			this.gpioSupported=GPIOSupported;
			this.utcClockSupported=UTCClockSupported;
			this.ntpClientSupported=NTPClientSupported;
			this.loggingSupported=loggingSupported;
			this.triggerSupported=TriggerSupported;
			this.sensorSupported=SensorSupported;
		}
		/// <summary>Returns true if AutoMode is supported.</summary>
		public bool AutoModeSupported
		{
			get
			{return autoModeSupported;}
		}
		/// <summary>Returns true if OnDemand mode is supported</summary>
		public  bool OnDemandSupported
		{
			get
			{return onDemandModeSupported;}
		}
		/// <summary>Returns true if heartbeat is supported</summary>
		public bool HeartBeatSupported
		{
			get
			{return heartBeatSupported;}
		}
		/// <summary>Returns true if RF Survey is supported</summary>
		public bool RFSurveySupported
		{
			get
			{return rfSurveySupported;}
		}
		/// <summary>Returns true if RF Channel hopping is supported</summary>
		public bool HoppingSupported
		{
			get
			{return hoppingSupported;}
		}
		/// <summary>Returns true if GPIO is supported</summary>
		public bool GPIOSupported
		{
			get
			{return gpioSupported;}
		}
		/// <summary>Returns true if UTCClock is supported</summary>
		public bool UTCClockSupported
		{
			get
			{return utcClockSupported;}
		}
		/// <summary>Returns true if NTPClient is supported</summary>
		public bool NTPClientSupported
		{
			get
			{return ntpClientSupported;}
		}
		/// <summary>Returns true if Persistant Logging is supported</summary>
		public bool LoggingSupported
		{
			get
			{return loggingSupported;}
		}
		/// <summary>Returns true if Trigger is supported</summary>
		public bool TriggerSupported
		{
			get
			{return triggerSupported;}
		}
		/// <summary>Returns true if Sensor Operations(Battery) are supported</summary>
		public bool SensorSupported
		{
			get
			{return sensorSupported;}
		}
	}
}
