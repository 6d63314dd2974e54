using Symbol.Exceptions;
using Symbol.Attributes;

namespace Symbol.Barcode
{
	/// <summary>
	/// Exposes a reader's state and capabilities. The capability fields start at false, zero or
	/// null and are filled by a single GetDeviceInfo query the first time a capability property is
	/// read.
	/// </summary>
	public class Info
	{
		internal Reader m_clsReader;
		internal DecoderTypes[] m_Decoders;
		internal bool m_bBeamWidthSupported;
		internal bool m_bAimModeSupported;
		internal bool m_bDirectionSupported;
		internal bool m_bFeedbackSupported;
		internal int m_SupportedImageFormats;
		internal Rectangle m_MaxImageRect;
		internal bool m_bDPMCapable;
		internal bool m_bViewFinderCapable;
		internal bool m_bAdaptiveScanning;
		internal BEAM_WIDTH[] m_SupportedBeamWidths;
		
		/// <summary>
		/// This flag is shared by every capability getter, so one device query fills all of them.
		/// It is set only after GetDeviceInfo returns, so if the query throws, the next read tries
		/// again.
		/// </summary>
		internal bool m_bGetDeviceInfoCalled;
		
		///<summary>
		///Constructor
		///</summary>			
		public Info(Reader r)
		{
			m_clsReader = r;
			m_Decoders = null;
			m_bBeamWidthSupported = false;
			m_bAimModeSupported = false;
			m_bDirectionSupported = false;
			m_bFeedbackSupported = false;
			m_SupportedImageFormats = 0;
			// All edges stay zero until the device query runs.
			m_MaxImageRect = new Rectangle ();
			m_MaxImageRect.Left = 0;
			m_MaxImageRect.Top = 0;
			m_MaxImageRect.Right = 0;
			m_MaxImageRect.Bottom = 0;
			m_bDPMCapable = false;
			m_bViewFinderCapable = false;
			m_bAdaptiveScanning = false;
			
			m_bGetDeviceInfoCalled = false;
		}
		
		/// <summary>
		/// Gets barcode reader state. TRUE if reader is enabled. False if reader is disabled.
		/// </summary>
		[PropertyName("IsEnabled"), PropertyType(typeof(bool), "bool"), PropertyValue("False", false), PropertyValue("True", true)]
		public bool IsEnabled
		{
			get
			{
				return m_clsReader.m_bEnabled;
			}
		}

		/// <summary>
		/// Gets a bool value indicating whether the reader is simulated.
		/// Internal use only.
		/// </summary>
		[PropertyName("IsSimulating"), PropertyType(typeof(bool), "bool"), PropertyValue("False", false), PropertyValue("True", true)]
		public bool IsSimulating
		{
			get
			{
				return m_clsReader.m_bSimulating;
			}
		}

		/// <summary>
		/// Gets the number of pending reads of the reader.
		/// </summary>
		[PropertyName("PendingReads"), PropertyType(typeof(uint), "uint")]
		public int PendingReads
		{
			get
			{
				return m_clsReader.m_PendingReads.Count;
			}
		}

		/// <summary>
		/// Gets or sets method to configure soft trigger for the reader. The bool value when true indicates that the software action has pulled the trigger (simulates a trigger pull by software). When it is false it indicates that the soft trigger is inactive.
		/// The possible values for this property are: True and False.
		/// </summary>
        [PropertyName("SoftTrigger"), PropertyType(typeof(bool), "bool"), PropertyValue("False", false), PropertyValue("True", true)]
		public virtual bool SoftTrigger
		{
			get
			{
				return m_clsReader.Actions.GetSoftTrigger();
			}
			set
			{
				// Release a trigger that is already pulled before pulling it again
				if (this.SoftTrigger)
				{
					// A true-to-true set first sends false, so the driver sees a new pull rather
					// than a repeat of the current state. Setting false, or setting true from
					// released, goes straight to the call below.
					if (value == true)
					{
						m_clsReader.Actions.SetSoftTrigger(false);
					}
				}

				m_clsReader.Actions.SetSoftTrigger(value);
			}
		}

		/// <summary>
		/// The list of the supported decoders for the current reader.
		/// </summary>
        public DecoderTypes[] Decoders
        {
            get
            {
                // This is the lazy device query. Any capability property can trigger it first, and
                // later reads return the cached fields without calling the driver.
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_Decoders;
            }
        }

		/// <summary>
		/// Represents if BEAM_WIDTH_SUPPORT flag is set for the GetDeviceInfo method.
		/// </summary>
        public bool IsBeamWidthSupported
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bBeamWidthSupported;
            }
        }

		/// <summary>
		/// Represents if AIM_MODE_SUPPORT flag is set for the GetDeviceInfo method.
		/// </summary>
        public bool IsAimModeSupported
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bAimModeSupported;
            }
        }

		/// <summary>
		/// Represents if LASER_ON_DIRECTION flag is set for the GetDeviceInfo method.
		/// </summary>
        public bool IsDirectionSupported
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bDirectionSupported;
            }
        }

		/// <summary>
		/// Represents if LED_FEEDBACK flag is set for the GetDeviceInfo method.
		/// </summary>
        public bool IsFeedbackSupported
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bFeedbackSupported;
            }
        }

		/// <summary>
		/// Represents set of IMAGE_FORMAT flags, for the GetDeviceInfo method.
		/// </summary>
        public int SupportedImageFormats
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_SupportedImageFormats;
            }
        }

		/// <summary>
		/// Represents maximum camera image rectangle size for image capturing as 
		/// width and height in pixels.
		/// </summary>
        public Rectangle MaxImageRect
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_MaxImageRect;
            }
        }
        
		/// <summary>
		/// Represents if DPM support is set for the GetDeviceInfo method.
		/// </summary>
        public bool DPMCapable
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }
 
                return this.m_bDPMCapable;
           }
        }
        
		/// <summary>
		/// Represents if the viewfinder is capable.
		/// </summary>
        public bool ViewFinderCapable
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bViewFinderCapable;
            }
        }
        
		/// <summary>
		/// Represents if adaptive scanning is supported.
		/// </summary>
        public bool AdaptiveScanning
        {
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_bAdaptiveScanning;
            }
        }

		/// <summary>
		/// The list of supported beam width.
		/// </summary>
        public BEAM_WIDTH[] SupportedBeamWidths
        {
            // Like the other capability getters, this one triggers the device query on first use.
            get
            {
                if (!m_bGetDeviceInfoCalled)
                {
		            m_clsReader.Actions.GetDeviceInfo(this);
		            m_bGetDeviceInfoCalled = true;
                }

                return this.m_SupportedBeamWidths;
            }
        }
	}
}
