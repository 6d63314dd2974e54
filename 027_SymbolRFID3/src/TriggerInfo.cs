using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Represents trigger Information
	/// </summary>
	public class TriggerInfo
	{
		/// <summary>
		/// Constructor to build the default value
		/// </summary>
		public TriggerInfo()
		{
			// The default constructor allocates all three sub-objects, so none of the fields is
			// null after it.
			StartTrigger = new StartTrigger();
			StopTrigger  = new StopTrigger();
			TagEventReportInfo = new TagEventReportInfo();
			// Only this constructor sets a default report trigger of 1. The other constructors
			// take the value from the caller.
			m_nTagReportTrigger = 1;
			m_bEnableTagEventReport = false;

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="startTrigger">The Start Trigger</param>
		/// <param name="stopTrigger">The Stop Trigger</param>
		/// <param name="tagReportTrigger">Report when the tags met the required criterion</param>
		public TriggerInfo(StartTrigger startTrigger, StopTrigger stopTrigger, uint tagReportTrigger)
		{
			// These are stored as given with no null check. Null triggers remain null in this
			// object.
			StartTrigger = startTrigger;
			StopTrigger  = stopTrigger;
			// TagEventReportInfo is not set here, so it stays null after this constructor.
			EnableTagEventReport = false;
			m_nTagReportTrigger = tagReportTrigger;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="startTrigger">The Start Trigger</param>
		/// <param name="stopTrigger">The Stop Trigger</param>
		/// <param name="tagReportTrigger">Report when the tags met the required criterion</param>
		/// <param name="tagEventReportInfo">The event moderation parameters </param>
		public TriggerInfo(StartTrigger startTrigger, StopTrigger stopTrigger, TagEventReportInfo tagEventReportInfo, uint tagReportTrigger)
		{
			// EnableTagEventReport is not set here, so it keeps its field default of false even
			// though report info is supplied.
			StartTrigger = startTrigger;
			StopTrigger  = stopTrigger;
			TagEventReportInfo = tagEventReportInfo;
			m_nTagReportTrigger = tagReportTrigger;
		}

		/// <summary>
		/// Gets or sets the tag report trigger.
		/// </summary>
		public uint TagReportTrigger
		{
			get
			{
				return m_nTagReportTrigger;
			}
			set
			{
				m_nTagReportTrigger = value;
			}
		}

		/// <summary>
		/// Gets or sets the option to enable tag event reporting
		/// </summary>
		public bool EnableTagEventReport
		{
			get
			{
				return m_bEnableTagEventReport;
			}
			set
			{
				m_bEnableTagEventReport = value;
			}
		}
		/// <summary>
		/// Gets or sets the start trigger
		/// </summary>
		public StartTrigger StartTrigger;
		/// <summary>
		/// Gets or sets the stop trigger
		/// </summary>
		public StopTrigger StopTrigger;
	    /// <summary>
        /// Gets or sets the tag report info.
        /// </summary>
		public TagEventReportInfo TagEventReportInfo;
		private uint m_nTagReportTrigger;
		private bool m_bEnableTagEventReport;			
	}
	
	/// <summary>
	///Represents start trigger Information 
	/// </summary>
	public class StartTrigger
	{
		/// <summary>
		/// Constructor to create Start Trigger
		/// </summary>
		internal StartTrigger()
		{
			// The constructor is internal, so callers get a StartTrigger only through
			// TriggerInfo's default constructor.
			GPI = new GPITrigger();
			Periodic = new PeriodicTrigger();
			Handheld = new HandheldTrigger();
		}

		/// <summary>
		/// Gets or sets the start trigger type.
		/// </summary>
		public START_TRIGGER_TYPE Type
		{
			get
			{
				return m_eTriggerType;
			}
			set
			{
				m_eTriggerType = value;
			}
		}

		/// <summary>
		/// Type is never set in the constructor, so it holds the enum's zero value until assigned.
		/// </summary>
		private START_TRIGGER_TYPE m_eTriggerType;
		/// <summary>
		/// Gets or sets a handheld trigger
		/// </summary>
		public HandheldTrigger Handheld;
		/// <summary>
		/// Gets or sets the general purpose input trigger
		/// </summary>
		public GPITrigger GPI;
		/// <summary>
		/// Gets or sets the periodic trigger
		/// </summary>
		public PeriodicTrigger Periodic;
	}

	/// <summary>
	/// Represents stop trigger Information
	/// </summary>
	public class StopTrigger 
	{
		/// <summary>
		/// Constructor to create Stop Trigger
		/// </summary>
		internal StopTrigger()
		{
			// TagObservation and NumAttempts are separate instances, so setting N or Timeout on
			// one never changes the other.
			TagObservation = new TriggerWithTimeout();
			NumAttempts = new TriggerWithTimeout();
			GPI = new GPITrigger();
			Handheld = new HandheldTrigger();
		}

		/// <summary>
		/// Gets or sets the stop trigger type.
		/// </summary>
		public STOP_TRIGGER_TYPE Type
		{
			get
			{
				return m_eTriggerType;
			}
			set
			{
				m_eTriggerType = value;
			}
		}
		/// <summary>
		/// Gets or sets the stop trigger duration, in milliseconds.
		/// </summary>
		public uint Duration
		{
			get
			{
				return m_nDuration;
			}
			set
			{
				m_nDuration = value;
			}
		}

		private STOP_TRIGGER_TYPE m_eTriggerType;
		private uint m_nDuration;
		/// <summary>
		/// Gets or sets the tag observation trigger
		/// </summary>
		public TriggerWithTimeout TagObservation;
		/// <summary>
		/// Gets or sets the number of attempts to trigger
		/// </summary>
		public TriggerWithTimeout NumAttempts;
		/// <summary>
		/// Gets or sets the general purpose input trigger
		/// </summary>
		public GPITrigger GPI;
		/// <summary>
		/// Gets or sets a handheld trigger
		/// </summary>
		public HandheldTrigger Handheld;
		
	}


	/// <summary>
	/// Represents GPI trigger information
	/// </summary>
	public class GPITrigger
	{
		/// <summary>
		/// Creates an instance of GPI Trigger
		/// </summary>
		public GPITrigger()
		{
		}
		/// <summary>
		/// Gets or sets the port number for the GPI
		/// </summary>
		public int PortNumber
		{
			get
			{
				return m_nGPIPortNumber;
			}
			set
			{
				m_nGPIPortNumber = value;
			}
		}

		int m_nGPIPortNumber;
		/// <summary>
		/// Gets or sets the Timeout value, in milliseconds,  for the GPI
		/// </summary>
		public uint Timeout
		{
			get
			{
				return m_nGPITimeout;
			}
			set
			{
				m_nGPITimeout = value;
			}
		}


		uint m_nGPITimeout;
		/// <summary>
		/// Gets or sets the Event state for the GPI
		/// </summary>
		public bool GPIEvent
		{
			get
			{
				return m_bGPIEvent;
			}
			set
			{
				m_bGPIEvent = value;
			}
		}

		bool m_bGPIEvent;

	}
	/// <summary>
	/// Represents handheld trigger information
	/// </summary>
	public class HandheldTrigger
	{
		/// <summary>
		/// Creates an instance of Handheld trigger
		/// </summary>
		public HandheldTrigger()
		{

		}
		/// <summary>
		/// Gets or sets the handheld trigger timeout in milliseconds
		/// </summary>
		public uint Timeout
		{
			get
			{
				return m_nHandheldTriggerTimeout;
			}
			set
			{
				m_nHandheldTriggerTimeout = value;
			}
		}
		uint m_nHandheldTriggerTimeout;

		/// <summary>
		/// Gets or sets the handheld trigger event
		/// </summary>
		public HANDHELD_TRIGGER_EVENT_TYPE HandheldEvent
		{
			get
			{
				return m_eHandheldTriggerEvent;
			}
			set
			{
				m_eHandheldTriggerEvent = value;
			}
		}

		HANDHELD_TRIGGER_EVENT_TYPE m_eHandheldTriggerEvent;

	}
	/// <summary>
	/// Represents periodic trigger information
	/// </summary>
	public class PeriodicTrigger
	{
		/// <summary>
		/// Creates an instance of periodic trigger
		/// </summary>
		internal PeriodicTrigger()
		{
		}
		/// <summary>
		/// Gets or sets the period in milliseconds
		/// </summary>
		public uint Period
		{
			get
			{
				return m_nPeriod;
			}
			set
			{
				m_nPeriod = value;
			}
		}
		/// <summary>
		/// Gets or sets the start time of the periodic trigger
		/// </summary>
		public DateTime StartTime;

		uint m_nPeriod;
	}
	
	/// <summary>
	/// Represents time out trigger
	/// </summary>
	public class TriggerWithTimeout
	{
		internal TriggerWithTimeout()
		{
			// Both count and timeout start at zero, which is the field default anyway.
			m_nN = 0;
			m_nTimeout = 0;
		}
		
		// Property
		/// <summary>
		/// Gets or sets the count N
		/// </summary>
		public ushort N
		{
			get
			{
				return m_nN;
			}
			set
			{
				m_nN = value;
			}
		}

		// Property
		/// <summary>
		/// Gets or sets the timeout
		/// </summary>
		public uint Timeout
		{
			get
			{
				return m_nTimeout;
			}
			set
			{
				m_nTimeout = value;
			}
		}

		ushort m_nN;
		uint m_nTimeout;
	}

	/// <summary>
	/// Represents tag event report trigger
	/// </summary>
	public class TagEventReportInfo
	{
		internal TagEventReportInfo()
		{
			// Every report trigger defaults to IMMEDIATE with a zero moderation timeout.
			m_reportNewTagEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
			m_newTagEventModeratedTimeoutMilliseconds = 0;
			m_reportTagInvisibleEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
			m_tagInvisibleEventModeratedTimeoutMilliseconds = 0;
			m_reportTagBackToVisibilityEvent = TAG_EVENT_REPORT_TRIGGER.IMMEDIATE;
			m_tagBackToVisibilityModeratedTimeoutMilliseconds = 0;
		}

		// Properties
		/// <summary>
		/// Gets or sets the TAG_EVENT_REPORT_TRIGGER value for TAG_STATE_AWARE_SINGULATION_ACTION_INVENTORY action
		/// </summary>
		public TAG_EVENT_REPORT_TRIGGER ReportNewTagEvent
		{
			get
			{
				return m_reportNewTagEvent;
			}
			set
			{
				m_reportNewTagEvent = value;
			}
		}

		// Properties
		/// <summary>
		/// Gets or sets the new tag event moderated timeout in milliseconds.
		/// </summary>
		public ushort NewTagEventModeratedTimeoutMilliseconds
		{
			get
			{
				return m_newTagEventModeratedTimeoutMilliseconds;
			}
			set
			{
				m_newTagEventModeratedTimeoutMilliseconds = value;
			}
		}

		// Properties
		/// <summary>
		/// Gets or sets the TAG_EVENT_REPORT_TRIGGER value for TAG_STATE_AWARE_SINGULATION_ACTION_SELECT action
		/// </summary>
		public TAG_EVENT_REPORT_TRIGGER ReportTagInvisibleEvent
		{
			get
			{
				return m_reportTagInvisibleEvent;
			}
			set
			{
				m_reportTagInvisibleEvent = value;
			}
		}

		// Properties
		/// <summary>
		/// Gets or sets the tag invisible event moderated timeout in milliseconds.
		/// </summary>
		public ushort TagInvisibleEventModeratedTimeoutMilliseconds
		{
			get
			{
				return m_tagInvisibleEventModeratedTimeoutMilliseconds;
			}
			set
			{
				m_tagInvisibleEventModeratedTimeoutMilliseconds = value;
			}
		}

		// Properties
		/// <summary>
		/// Gets or sets the TAG_EVENT_REPORT_TRIGGER value for TAG_STATE_AWARE_SINGULATION_ACTION_UNSELECT_INVENTORY action
		/// </summary>
		public TAG_EVENT_REPORT_TRIGGER ReportTagBackToVisibilityEvent
		{
			get
			{
				return m_reportTagBackToVisibilityEvent;
			}
			set
			{
				m_reportTagBackToVisibilityEvent = value;
			}
		}

		// Properties
		/// <summary>
		/// Gets or sets the tag back to visibility event moderated timeout in milliseconds.
		/// </summary>
		public ushort TagBackToVisibilityModeratedTimeoutMilliseconds
		{
			get
			{
				return m_tagBackToVisibilityModeratedTimeoutMilliseconds;
			}
			set
			{
				m_tagBackToVisibilityModeratedTimeoutMilliseconds = value;
			}
		}
		
		private TAG_EVENT_REPORT_TRIGGER m_reportNewTagEvent;
		/// <summary>
		/// A ushort caps each moderation timeout at 65535 ms, about 65.5 seconds.
		/// </summary>
		private ushort m_newTagEventModeratedTimeoutMilliseconds;

		private TAG_EVENT_REPORT_TRIGGER m_reportTagInvisibleEvent;
		private ushort m_tagInvisibleEventModeratedTimeoutMilliseconds;

		private TAG_EVENT_REPORT_TRIGGER m_reportTagBackToVisibilityEvent;
		private ushort m_tagBackToVisibilityModeratedTimeoutMilliseconds;
		
	}

}
