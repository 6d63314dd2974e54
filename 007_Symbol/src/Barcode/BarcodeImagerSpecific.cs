using System;
using Symbol.Exceptions;

namespace Symbol.Barcode
{
	#region PublicClasses
	/// <summary>
	/// A set of attributes that are specific to imager only.
	/// </summary>
	public class IMAGER_SPECIFIC
	{
		// Private scanner config variables
		private AIM_TYPE m_AimType;
		/// <summary>
		/// None of these fields is set by the constructor, so each starts at its type's default (0,
		/// false or the enum's zero value) until it is assigned.
		/// </summary>
		private int m_nAimDuration;
		private AIM_MODE m_AimMode;
		private int m_nBeamTimer;
		private int m_nPointerTimer;
		private int m_nImageCaptureTimeout;
		private int m_nImageCompressionTimeout;
		private LINEAR_SECURITY_LEVEL m_LinearSecurityLevel;
		private FOCUS_MODE m_FocusMode;
		private FOCUS_POSITION m_FocusPosition;
		private bool m_bPoorQuality1DMode;
		private bool m_bPicklistMode;
		/// <summary>
		/// Set once the obsolete PicklistMode is assigned, even to the value it already holds, and
		/// never cleared here.
		/// </summary>
		internal bool m_bPicklistModeModified;
		private PICKLIST_MODE m_nPicklistModeEx;
		/// <summary>
		/// Same rule as for PicklistMode, but for PicklistModeEx, so the two picklist settings are
		/// tracked apart.
		/// </summary>
		internal bool m_bPicklistModeExModified;
		private DPM_MODE m_DPMMode;
		private ILLUMINATION_MODE m_IlluminationMode;
		private Rectangle m_VFPosition;
		private VIEWFINDER_MODE m_nVFMode;
		private VIEWFINDER_FEEDBACK m_nVFFeedback;
		private int m_nVFFeedbackTime;
		private INVERSE1D_MODE m_nInverse1DMode;
		private int m_nSameSymbolTimeout;
		private int m_nDifferentSymbolTimeout;
		private LCD_MODE m_LCDMode;

		/// <summary>
		/// Dirty flag: true after any setter actually changes a value. This class never resets it.
		/// </summary>
		internal bool m_bModified;

		/// <summary>
		/// Constructor.
		/// </summary>
		public IMAGER_SPECIFIC()
		{
			m_bPicklistModeModified = false;
			m_bPicklistModeExModified = false;
			// Starts as a zeroed rectangle so VFPosition never returns null.
			m_VFPosition = new Rectangle();
			m_bModified = false;
		}


		/// <summary>
		/// Specify the type of symbol targeting pattern. <see cref="AIM_TYPE" />.
		/// </summary>
		public AIM_TYPE AimType
		{
			get
			{
				return m_AimType;
			}
			set
			{
				// Assigning the current value leaves the dirty flag untouched, so only real
				// changes are marked for sending. Most setters below follow the same rule.
				if (value != m_AimType)
				{
					m_AimType = value;
					m_bModified = true;
				}
			}
		}
				
		
		/// <summary>
		/// Specify aiming pattern (laser sight) duration in milliseconds.
		/// </summary>
		public int AimDuration
		{
			get
			{
				return m_nAimDuration;
			}
			set
			{
				if (value != m_nAimDuration)
				{
					m_nAimDuration = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify how the aiming pattern should activate.<see cref="AIM_MODE" />.
		/// </summary>
		public AIM_MODE AimMode
		{
			get
			{
				return m_AimMode;
			}
			set
			{
				if (value != m_AimMode)
				{
					m_AimMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the duration the aiming pattern will be projected after the symbol has been decoded (in milliseconds).
		/// </summary>
		public int BeamTimer
		{
			get
			{
				return m_nBeamTimer;
			}
			set
			{
				if (value != m_nBeamTimer)
				{
					m_nBeamTimer = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the duration the aiming pattern will continue to be projected after the trigger is released (in milliseconds).
		/// </summary>
		public int PointerTimer
		{
			get
			{
				return m_nPointerTimer;
			}
			set
			{
				if (value != m_nPointerTimer)
				{
					m_nPointerTimer = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the preferred image capture time in milliseconds. 
		/// </summary>
		public int ImageCaptureTimeout
		{
			get
			{
				return m_nImageCaptureTimeout;
			}
			set
			{
				if (value != m_nImageCaptureTimeout)
				{
					m_nImageCaptureTimeout = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify preferred image compression time in milliseconds.
		/// </summary>
		public int ImageCompressionTimeout
		{
			get
			{
				return m_nImageCompressionTimeout;
			}
			set
			{
				if (value != m_nImageCompressionTimeout)
				{
					m_nImageCompressionTimeout = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the minimum elements of data that are captured before Good Read beep is produced.
		/// Important when scanning linear symbologies.
		/// Set varying levels of decode security for non redundant symbologies.
		/// See <see cref="LINEAR_SECURITY_LEVEL" />
		/// </summary>
		public LINEAR_SECURITY_LEVEL LinearSecurityLevel
		{
			set
			{
				if (value != m_LinearSecurityLevel)
				{
					m_LinearSecurityLevel = value;
					m_bModified = true;
				}
			}
			get
			{
				return m_LinearSecurityLevel;
			}
		}
		
			
		/// <summary>
		/// Specify the focus mode of the scanner. See <see cref="FOCUS_MODE" />.
		/// </summary>
		/// <remarks>
		/// FOCUS_POSITION_CLOSE mode provides best range. Focus is set to its nearest position.
		/// It also has the worst depth of field because of its narrow range.
		/// FOCUS_POSITION_AUTO: Tells the engine to determine the best focus position based on 
		/// symbol density. Dense symbol = young focus position. 
		/// FOCUS_POSITION_OTHER: Allows application developer to specify positionon a "real"
		/// focus range, scale from 0 to 10. 0 = young focus, 10 = old focus position.
		/// </remarks>
		public FOCUS_MODE FocusMode
		{
			get
			{
				return m_FocusMode;
			}
			set
			{
				if (value != m_FocusMode)
				{
					m_FocusMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the focus position of the scanner.
		/// </summary>
		/// <remarks>
		/// This function has no effect when FOCUS_POSITION_MODE is set to FOCUS_MODE_AUTO
		/// or FOCUS_MODE_ONESHOT.
		/// FOCUS_MODE_OTHER allows setting the focus position of the scanner.
		/// FOCUS_POSITION_AUTO allows the scanner to determine the best focus position based
		/// on symbol density, where dense symbols require young focus position.
		/// Note:  Not all imager scanners support this function. 
		/// Please check the scanner data book for
		/// further information.
		/// See <see cref="FOCUS_POSITION" />.
		/// </remarks>
		public FOCUS_POSITION FocusPosition
		{
			get
			{
				return m_FocusPosition;
			}
			set
			{
				if (value != m_FocusPosition)
				{
					m_FocusPosition = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify Poor Quality 1D setting (enable/disable).
		/// </summary>
		/// <remarks>
		/// Setting this parameter to true (ON) will improve the scanner's performance in
		/// reading poor quality 1D bar codes.
		/// Note:  Not all imager scanners support this function. Please check the scanner 
		/// data book for further information.
		/// </remarks>
		public bool PoorQuality1DMode
		{
			get
			{
				return m_bPoorQuality1DMode;
			}
			set
			{
				if (value != m_bPoorQuality1DMode)
				{
					m_bPoorQuality1DMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>	
		/// Enables or disables picklist mode.
		/// </summary>
		/// <remarks>
		/// If set to true, only barcode data that is under the displayed aiming patterns
		/// is decoded. If set to false, the aiming patterns work normally and full frame
		/// targeting is enabled.
		/// DPM_MODE_ON PICKLIST_MODE_OFF (true)
		/// Decodes only DPM barcodes DPM_MODE_ON PICKLIST_MODE_ON  (false)
		/// Decodes all barcodes (except DPM) center picked DPM_MODE_OFF
		/// PICKLIST_MODE_OFF (true) Decodes only all barcodes (except DPM) center picked
		/// DPM_MODE_OFF PICKLIST_MODE_ON (false)
		/// Decodes all barcodes (except DPM) center and framing
		/// Note:  Not all imager scanners support Advanced Data Formatting Enabled
		/// <see cref="DPM_MODE" />.
		/// </remarks>
		/// 
		[Obsolete("Use PicklistModeEx instead")]
		public bool PicklistMode
		{
			set
			{
				// Unlike most setters here there is no equality check, so every assignment marks
				// the setting as changed, even to the current value.
				m_bPicklistMode = value;
				m_bPicklistModeModified = true;
				m_bModified = true;
			}
			get
			{
				return m_bPicklistMode;
			}
		}
		
		
		/// <summary>
		/// Enable or disable picklist mode. Supported on selected models only.
		/// </summary>
		/// 		/// <remarks>
		/// Picklist mode defines the shape of frame within which the symbols can be decoded.
		/// Frame around aiming pattern (DPM_MODE_DEFAULT_SELECTABLE, DPM_MODE_OFF) decode
		///  one symbol inside the frame around the aiming pattern
		/// default:
		/// DPM Default: On
		/// HD Default: On (SE4400 - 8 and above)
		/// HD Default: Off (Others)
		/// center (DPM_MODE_DEFAULT_SELECTABLE, DPM_MODE_OFF) decode one symbol (single read) at the close to center of the aiming pattern. The intended user would be warehouse. new in host imaging 2.1N
		/// framing mode - file mode(DPM_MODE_DEFAULT_SELECTABLE, DPM_MODE_OFF) decode all the symbols inside the aiming pattern.
		/// *framing mode - image mode (DPM_MODE_ON, DPM_MODE_OFF) try to decode all the symbols inside the aiming pattern. however, it favors center symbol.
		/// Framing mode is the mode that is supported in HHP picklist SE955. The difference is that people may pick up one symbol when the HHP picklist SE955 will pick up all symbols. This is not performance issue; to get as many data as possible, framing mode (single read) will be the right choice.
		/// </remarks>
		public PICKLIST_MODE PicklistModeEx
		{
			set
			{
				// No equality check here either: any assignment marks PicklistModeEx as changed.
				m_nPicklistModeEx = value;
				m_bPicklistModeExModified = true;
				m_bModified = true;
			}
			get
			{
				return m_nPicklistModeEx;
			}
		}



		/// <summary>
		/// Enables or disables DPM mode.
		/// </summary>
		public DPM_MODE DPMMode
		{
			get
			{
				return m_DPMMode;
			}
			set
			{
				if (value != m_DPMMode)
				{
					m_DPMMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Used when images are captured in very dark environments.
		/// </summary>
		/// <remarks>
		/// Illumination mode tells the scanner to provide the illumination with the scanner.
		/// If this function is disabled (off), the scanner will not provide any illumination.
		/// No illumination is usually desired when the scanner is used with a photo filter or 
		/// other measuring devices.
		/// Note:  Not all imager scanners support this function. Please check the scanner 
		/// databook for further information.
		/// See <see cref="ILLUMINATION_MODE" />.
		/// </remarks>
		public ILLUMINATION_MODE IlluminationMode
		{
			get
			{
				return m_IlluminationMode;
			}
			set
			{
				if (value != m_IlluminationMode)
				{
					m_IlluminationMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify viewfinder location and size in scanner coordinate system.
		/// Viewfinder location is not supported in scanners that use LCD 
		/// and the viewfinder has a fixed location. <see cref="Rectangle" />.
		/// </summary>
		public Rectangle VFPosition
		{
			get
			{
				return m_VFPosition;
			}
			set
			{
				// Rectangle is a class without an equality override, so this compares references.
				// Assigning a new rectangle with the same edges still counts as a change, and
				// editing the fields of the current one does not.
				if (value != m_VFPosition)
				{
					m_VFPosition = value;
					m_bModified = true;
				}
			}
		}

		
		/// <summary>
		/// Specify Viewfinder mode.
		/// </summary>
		/// <remarks>
		/// Viewfinder mode allows users to adjust the size of the viewfinder window.
		/// Shrinking the viewfinder size (VIEWFINDER_MODE_ON_SMALL) helps to improve 
		/// decoder performance and throughput. 
		/// Note:  Not all imager scanners support this function. Please check the 
		/// scanner databook for further information.
		/// </remarks>
		public VIEWFINDER_MODE VFMode
		{
			get
			{
				return m_nVFMode;
			}
			set
			{
				if (value != m_nVFMode)
				{
					m_nVFMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify how the viewfinder provides the decode success feedback.
		/// Not supported in scanners that use LCD and the viewfinder has a fixed location.
		/// </summary>
		public VIEWFINDER_FEEDBACK VFFeedback
		{
			get
			{
				return m_nVFFeedback;
			}
			set
			{
				if (value != m_nVFFeedback)
				{
					m_nVFFeedback = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify how long the viewfinder provides the decode success feedback (in milliseconds).
		/// Not supported in scanners that use LCD and the viewfinder has a fixed location.
		/// </summary>
		public int VFFeedbackTime
		{
			get
			{
				return m_nVFFeedbackTime;
			}
			set
			{
				if (value != m_nVFFeedbackTime)
				{
					m_nVFFeedbackTime = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify 1D linear as white on black or black on white.
		/// </summary>
		/// <remarks>
		/// Note:  Not all imager scanners support this function. Please check the scanner 
		/// databook for further information.
		/// </remarks>
		public INVERSE1D_MODE Inverse1DMode
		{
			get
			{
				return m_nInverse1DMode;
			}
			set
			{
				if (value != m_nInverse1DMode)
				{
					m_nInverse1DMode = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the amount of time to wait before the same bar code will be produced as input (in milliseconds).
		/// </summary>
		public int SameSymbolTimeout
		{
			get
			{
				return m_nSameSymbolTimeout;
			}
			set
			{   
				if (value != m_nSameSymbolTimeout)
				{
					// The negative check runs only when the value differs, and it runs before
					// assignment, so a rejected value leaves the old timeout and the dirty flag
					// unchanged.
					if (value < 0)
					{
						throw new InvalidUsageException("Negative values are not allowed...");
					}
					m_nSameSymbolTimeout = value;
					m_bModified = true;
				}
			}
		}


		/// <summary>
		/// Specify the amount of time to wait before a different symbol will be picked up (in 100ms).
		/// </summary>
		public int DifferentSymbolTimeout
		{
			get
			{
				return m_nDifferentSymbolTimeout;
			}
			set
			{   
				if (value != m_nDifferentSymbolTimeout)
				{
					// Same check-then-assign order as SameSymbolTimeout. Units here are 100 ms
					// steps, so 5 means 500 ms.
					if (value < 0)
					{
						throw new InvalidUsageException("Negative values are not allowed...");
					}
					m_nDifferentSymbolTimeout = value;
					m_bModified = true;
				}
			}
		}
		
		
		/// <summary>
		/// Enables or disables LCD on scanner. Supported on selected models only. <see cref="LCD_MODE" />.
		/// </summary>
		public LCD_MODE LCDMode
		{
			get
			{
				return m_LCDMode;
			}
			set
			{
				if (value != m_LCDMode)
				{
					m_LCDMode = value;
					m_bModified = true;
				}
			}
		}
	}


	/// <summary>
	/// Rectangle in scanner coordinate system.
	/// </summary>
	public class Rectangle
	{
		/// <summary>
		/// Left edge.
		/// </summary>
		public int Left;

		/// <summary>
		/// Top edge.
		/// </summary>
		public int Top;

		/// <summary>
		/// Right edge.
		/// </summary>
		public int Right;

		/// <summary>
		/// Bottom edge.
		/// </summary>
		public int Bottom;

		/// <summary>
		/// Constructor. All edges are set to zero.
		/// </summary>
		public Rectangle()
		{
			Left = 0;
			Top = 0;
			Right = 0;
			Bottom = 0;
		}
	}
	#endregion
}
