/*
 * Reports a barcode reader's state and capabilities. IsEnabled, IsSimulating and PendingReads read
 * the Reader's fields on every call, and SoftTrigger goes through the reader's Actions object. The
 * capability properties share one lazy fetch: whichever of them is read first calls GetDeviceInfo
 * once with this object so it can fill the fields. Later reads of any of them return those stored
 * values.
 */
using Symbol.Attributes;

namespace Symbol.Barcode
{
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
		/// Set to true after the first successful device-info fetch, which stops further fetches.
		/// Nothing shown here sets it back to false.
		/// </summary>
		internal bool m_bGetDeviceInfoCalled;

		/// <summary>
		/// Each capability stays at false, zero or null until the first capability property is read
		/// and triggers the fetch.
		/// </summary>
		public Info( Reader r )
		{
			m_clsReader = r;
			m_Decoders = null;
			m_bBeamWidthSupported = false;
			m_bAimModeSupported = false;
			m_bDirectionSupported = false;
			m_bFeedbackSupported = false;
			m_SupportedImageFormats = 0;
			// The maximum image rectangle starts with all four edges at zero.
			m_MaxImageRect = new Rectangle();
			m_MaxImageRect.Left = 0;
			m_MaxImageRect.Top = 0;
			m_MaxImageRect.Right = 0;
			m_MaxImageRect.Bottom = 0;
			m_bDPMCapable = false;
			m_bViewFinderCapable = false;
			m_bAdaptiveScanning = false;
			// m_SupportedBeamWidths is not assigned here, so it stays null until the fetch fills
			// it.
			m_bGetDeviceInfoCalled = false;
		}


		// Public Properties.
		[PropertyValue( "False", 0)]
		[PropertyValue( "True", 1)]
		[PropertyName( "IsEnabled" )]
		[PropertyType( typeof(bool), "bool" )]
		public bool IsEnabled { get { return m_clsReader.m_bEnabled; } }

		[PropertyValue( "False", 0)]
		[PropertyValue( "True", 1)]
		[PropertyName( "IsSimulating" )]
		[PropertyType( typeof(bool), "bool" )]
		public bool IsSimulating { get { return m_clsReader.m_bSimulating; } }

		/// <summary>
		/// Counts the reader's pending-read collection at the moment of the call, so the value can
		/// change between reads.
		/// </summary>
		[PropertyName( "PendingReads" )]
		[PropertyType( typeof(uint), "uint" )]
		public int PendingReads
		{
			get
			{
				return m_clsReader.m_PendingReads.Count;
			}
		}

		[PropertyValue( "False", 0)]
		[PropertyValue( "True", 1)]
		[PropertyName( "SoftTrigger" )]
		[PropertyType( typeof(bool), "bool" )]
		public virtual bool SoftTrigger
		{
			get
			{
				return m_clsReader.Actions.GetSoftTrigger();
			}
			set
			{
				// If the trigger is already on and true is requested, it is turned off first and
				// then on again. So true to true gives an off-then-on pair instead of doing
				// nothing. Every other case passes the value straight through.
				if (true == this.SoftTrigger)
					if (true == value)
						m_clsReader.Actions.SetSoftTrigger(false);
				m_clsReader.Actions.SetSoftTrigger(value);
			}
		}

		public DecoderTypes[] Decoders
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					// One call fills every capability field, not only the decoder list.
					m_clsReader.Actions.GetDeviceInfo(this);
					// The flag is set only after the fetch returns, so if GetDeviceInfo throws,
					// the next read tries the fetch again.
					m_bGetDeviceInfoCalled = true;
				}
				// Returns null if the fetch did not assign a decoder list.
				return m_Decoders;
			}
		}

		public bool IsBeamWidthSupported
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bBeamWidthSupported;
			}
		}
		public bool IsAimModeSupported
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bAimModeSupported;
			}
		}
		public bool IsDirectionSupported
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bDirectionSupported;
			}
		}
		public bool IsFeedbackSupported
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bFeedbackSupported;
			}
		}
		public int SupportedImageFormats
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_SupportedImageFormats;
			}
		}
		public Rectangle MaxImageRect
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_MaxImageRect;
			}
		}
		public bool DPMCapable
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bDPMCapable;
			}
		}
		public bool ViewFinderCapable
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bViewFinderCapable;
			}
		}
		public bool AdaptiveScanning
		{
			get
			{
				// This is the same first-read guard as the other capability properties, so it only
				// fetches if none of them has been read yet.
				if(false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_bAdaptiveScanning;
			}
		}
		/// <summary>
		/// Like the other capability properties, this one triggers the device-info fetch on first read
		/// and then returns the cached value.
		/// </summary>
		public BEAM_WIDTH[] SupportedBeamWidths
		{
			get
			{
				if (false == m_bGetDeviceInfoCalled)
				{
					m_clsReader.Actions.GetDeviceInfo(this);
					m_bGetDeviceInfoCalled = true;
				}
				return m_SupportedBeamWidths;
			}
		}
	}
}
