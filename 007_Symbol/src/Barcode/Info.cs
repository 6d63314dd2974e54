using System;

namespace Symbol.Barcode
{
	/// ---------------------------------------------------------------
	/// Info class.  Contains information about the reader and its capabilities
	/// ---------------------------------------------------------------
	public class Info
	{
		/// ---------------------------------------------------------------
		/// vars
		/// ---------------------------------------------------------------

		/// <summary>
		/// This is a handle to that device's reader
		/// </summary>
		internal Reader m_clsReader;
		/// <summary>
		/// Stores all the supported Decoders on the device
		/// </summary>
		internal DecoderTypes[] m_Decoders;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports Setting Beam Width
		/// </summary>
		internal bool m_bBeamWidthSupported;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports Enabling Aimer Mode
		/// </summary>
		internal bool m_bAimModeSupported;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports Setting Decode direction
		/// </summary>
		internal bool m_bDirectionSupported;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports configurable feedback
		/// Sounds and lights
		/// </summary>
		internal bool m_bFeedbackSupported;
		/// <summary>
		/// Stores the mask for Image formats supported by the Reader
		/// </summary>
		internal int m_SupportedImageFormats;
		/// <summary>
		/// Stores the high resolution rectangle supported
		/// </summary>
		internal Rectangle m_MaxImageRect;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports 1D and/or 2D Direct part marked symbols
		/// </summary>
		internal bool m_bDPMCapable;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports ViewFinder real time imaging
		/// </summary>
		internal bool m_bViewFinderCapable;
		/// <summary>
		/// Stores the boolean flag to indicate if Reader supports adaptive scanning
		/// </summary>
		internal bool m_bAdaptiveScanning;
		/// <summary>
		/// Stores the list of Beam Widths supported by the Reader
		/// </summary>
		internal BEAM_WIDTH[] m_SupportedBeamWidths;
		/// <summary>
		/// Stores the boolean flag to indicate if GetDeviceInfo has been called or not
		/// </summary>
		internal bool m_bGetDeviceInfoCalled;
		/// ---------------------------------------------------------------
		/// Info constructor
		/// ---------------------------------------------------------------
		public Info(Reader r)
		{
			// Capability fields start at false, zero or null and keep those values until the first
			// capability getter triggers the device query.
			m_clsReader = r;
			m_Decoders = null;
			m_bBeamWidthSupported = false;
			m_bAimModeSupported = false;
			m_bDirectionSupported = false;
			m_bFeedbackSupported = false;
			m_SupportedImageFormats = 0;
			// The rectangle stays at all zeros until the device reports its maximum image size.
			m_MaxImageRect = new Rectangle();
			m_MaxImageRect.Left = 0;
			m_MaxImageRect.Top = 0;
			m_MaxImageRect.Right = 0;
			m_MaxImageRect.Bottom = 0;
			m_bDPMCapable = false;
			m_bViewFinderCapable = false;
			m_bAdaptiveScanning = false;
			m_bGetDeviceInfoCalled = false;
			
		}
		
		/// ---------------------------------------------------------------
		/// is_EnabledProp function. Check for Enabled
		/// ---------------------------------------------------------------
		[
		Symbol.Attributes.PropertyType(typeof(Boolean), "bool"),
		Symbol.Attributes.PropertyValue("False", (int)0),
		Symbol.Attributes.PropertyValue("True", (int)1),
		Symbol.Attributes.PropertyName("IsEnabled")
		]
		public Boolean IsEnabled
		{
			get
			{
				// Reflects the reader's current flag and is never cached here.
				return m_clsReader.m_bEnabled;
			}
		}

		/// ---------------------------------------------------------------
		/// is_SimulatingProp function. Check if Simulating
		/// ---------------------------------------------------------------
		[
		Symbol.Attributes.PropertyType(typeof(Boolean), "bool"),
		Symbol.Attributes.PropertyValue("False", (int)0),
		Symbol.Attributes.PropertyValue("True", (int)1),
		Symbol.Attributes.PropertyName("IsSimulating")
		]
		public Boolean IsSimulating
		{
			get
			{
				// Read from the reader on each call, like IsEnabled.
				return m_clsReader.m_bSimulating;
			}
		}

		/// ---------------------------------------------------------------
		/// PendingReadsProp function. Number of pending reads
		/// ---------------------------------------------------------------
		[
		Symbol.Attributes.PropertyType(typeof(UInt32), "uint"),
		Symbol.Attributes.PropertyName("PendingReads")
		]
		public int PendingReads
		{
			get
			{
				// Counts the reads the reader still holds in its pending list, so the value
				// changes as reads are queued and completed.
				return m_clsReader.m_PendingReads.Count;
			}
		}
		/// ---------------------------------------------------------------
		/// SoftTriggerProp function. Gets or sets the soft trigger
		/// ---------------------------------------------------------------
		[
		Symbol.Attributes.PropertyType(typeof(Boolean), "bool"),
		Symbol.Attributes.PropertyValue("False", (int)0),
		Symbol.Attributes.PropertyValue("True", (int)1),
		Symbol.Attributes.PropertyName("SoftTrigger")
		]
		public virtual Boolean SoftTrigger
		{
			get
			{
				// Asks the reader each time instead of caching, so the value follows trigger
				// changes made elsewhere.
				return m_clsReader.Actions.GetSoftTrigger();
			}
			set
			{
				
				// Setting true while the trigger is already on first turns it off, so the device
				// sees a fresh press; without the release, a second true would be an unchanged
				// state and start no new read.
				if (SoftTrigger == true)
				{
					if (value == true)
					{
						m_clsReader.Actions.SetSoftTrigger(false);
					}
				}
				// Always runs, so setting false just releases the trigger and setting true on an
				// idle trigger presses it once.
				m_clsReader.Actions.SetSoftTrigger(value);
			}
		}
		#region Proprietary Properties
		/// <summary>
		/// Property to get the Supported Decoders
		/// </summary>
		public DecoderTypes[] Decoders
		{
			get
			{
				// All capability getters share one flag, so the first one read fetches every field
				// and later reads, through any getter, return the cached values without asking the
				// device again.
				if(!m_bGetDeviceInfoCalled)
				{
					// GetDeviceInfo is given this object and fills the capability fields; the flag
					// is set only after it returns, so if it throws the next getter tries again.
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_Decoders;
			}
		}
		/// <summary>
		/// Property to get if BeamWidth is supported or not
		/// </summary>
		public bool IsBeamWidthSupported
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bBeamWidthSupported; 
			}
		}
		/// <summary>
		/// Property to get if AimMode is supported or not
		/// </summary>
		public bool IsAimModeSupported
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bAimModeSupported; 
			}
		}
		/// <summary>
		/// Property to get if Direction is supported or not
		/// </summary>
		public bool IsDirectionSupported
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bDirectionSupported; 
			}
		}
		/// <summary>
		/// Property to get if Feedback is supported or not
		/// </summary>
		public bool IsFeedbackSupported
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bFeedbackSupported; 
			}
		}
		/// <summary>
		/// Property to get list of Image formats supported
		/// </summary>
		public int SupportedImageFormats
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_SupportedImageFormats; 
			}
		}
		/// <summary>
		/// Property to get the maximum image resolution supported
		/// </summary>
		public Rectangle MaxImageRect
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_MaxImageRect; 
			}
		}
		/// <summary>
		/// Property to get if Direct Part Marking symbologies are supported
		/// </summary>
		public bool DPMCapable
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bDPMCapable; 
			}
		}
		/// <summary>
		/// Property to get if ViewFinder is supported or not
		/// </summary>
		public bool ViewFinderCapable
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bViewFinderCapable; 
			}
		}
		/// <summary>
		/// Property to get if Adaptive Scanning is supported or not
		/// </summary>
		public bool AdaptiveScanning
		{
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bAdaptiveScanning; 
			}
		}
		/// <summary>
		/// Property to get the supported BeamWidths
		/// </summary>
		public BEAM_WIDTH[] SupportedBeamWidths
		{
			// Like the other capability getters this one calls GetDeviceInfo on first use, so it
			// returns the reader's beam widths even when no other capability property was read.
			get 
			{
				if(!m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_SupportedBeamWidths; 
			}
		}
		#endregion

	}
}
