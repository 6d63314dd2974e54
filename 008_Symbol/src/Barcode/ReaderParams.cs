using System;
using System.ComponentModel;			

namespace Barcode
{		
	/// <summary>
	/// Encapsulates a number of Laser and Imager specific reader parameters.
	/// </summary>
	public class ReaderParams
	{
		/// <summary>
		/// Creates an instance of the ReaderParams class.
		/// </summary>
		public ReaderParams()
		{
            // The nested settings object is created once here and only ever handed out through a
            // get-only property, so callers always edit this same instance rather than replacing
            // it.
            m_rsReaderSpecific = new ReaderParams.READER_SPECIFIC();
		}

		/// <summary>
		/// Holds the only READER_SPECIFIC instance for this object. There is no setter, so it is
		/// never null after construction.
		/// </summary>
		private ReaderParams.READER_SPECIFIC m_rsReaderSpecific;
		/// <summary>
		/// Contains the reader specific hardwar parameters.
		/// </summary>
		public ReaderParams.READER_SPECIFIC ReaderSpecific
		{
			get
			{
                // Returns the live instance, not a copy, so changes made through the returned
                // object set that group's modified flag directly.
                return m_rsReaderSpecific;
			}
		}

		/// <summary>
		/// Encapsulates the laser, contact and imager specific reader parameters.
		/// </summary>
		public class READER_SPECIFIC
		{
			/// <summary>
			/// Creates an instance of the READER_SPECIFIC class.
			/// </summary>
			public READER_SPECIFIC()
			{
                // All three groups are built up front so the accessors never return null. Each
                // group starts unmodified, with every setting in its undefined state.
                m_lsLaserSpecific = new ReaderParams.LASER_SPECIFIC();
                m_csContactSpecific = new ReaderParams.CONTACT_SPECIFIC();
                m_isImagerSpecific = new ReaderParams.IMAGER_SPECIFIC();
			}
		
			/// <summary>
			/// Owned by this object for its whole life. No setter exists, so code that reads the
			/// modified flag can rely on the reference staying the same.
			/// </summary>
			private ReaderParams.LASER_SPECIFIC m_lsLaserSpecific;
			/// <summary>
			/// Contains the laser specific reader parameters.
			/// </summary>
			public ReaderParams.LASER_SPECIFIC LaserSpecific
			{
				get
				{
					// Returns the shared instance. Setting a property on it marks the laser group
					// as modified.
					return m_lsLaserSpecific;
				}
			}

			private ReaderParams.CONTACT_SPECIFIC m_csContactSpecific;
			/// <summary>
			/// Contains the contact specific reader parameters.
			/// </summary>
			public ReaderParams.CONTACT_SPECIFIC ContactSpecific
			{
				get
				{
					// Returns the shared instance. Setting a property on it marks the contact
					// group as modified.
					return m_csContactSpecific;
				}
			}

			private ReaderParams.IMAGER_SPECIFIC m_isImagerSpecific;
			/// <summary>
			/// Contains the imager specific reader parameters.
			/// </summary>
			public ReaderParams.IMAGER_SPECIFIC ImagerSpecific
			{
				get
				{
					// Returns the shared instance. Setting a property on it marks the imager group
					// as modified.
					return m_isImagerSpecific;
				}
			}
		}

		/// <summary>
		/// Encapsulates a number of Laser specific reader parameters.
		/// </summary>
		public class LASER_SPECIFIC
		{
			/// <summary>
			/// Indicates whether this structure has been modified since it was last read or written.
			/// </summary>
			internal bool m_bModified;

			/// <summary>
			/// Creates an instance of the LASER_SPECIFIC class.
			/// </summary>
			public LASER_SPECIFIC()
			{
				// Starts false so a newly built group reports no changes until a setter assigns a
				// value that differs from the current one.
				m_bModified = false;
			}

			/// <summary>
			/// Starts at the undefined value, which marks this setting as never assigned. Code that
			/// applies settings can skip it while it stays undefined.
			/// </summary>
			private AIM_TYPE m_AimType = AIM_TYPE.AIM_TYPE_UNDEFINED;
			/// <summary>
			/// Contains the scanner's aimer type.
			/// </summary>
			/// <remarks>
			/// A value of <i>AIM_TYPE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(AIM_TYPE.AIM_TYPE_UNDEFINED)]
			public AIM_TYPE AimType
			{
				get
				{
					return m_AimType;
				}
				set
				{
					// Assigning the value already held leaves the modified flag alone. Repeated
					// assignments of the same value therefore do not count as changes.
					if (value != m_AimType)
					{
						m_AimType = value;
						// The flag is shared by every property in this group. It only says that
						// something changed, not which setting it was.
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. Real values are counts of 10 ms units, so 50 means 500
			/// ms.
			/// </summary>
			private Int32 m_nAimDuration = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the aimer will burn.
			/// </summary>
			/// <remarks>
			/// If the current aim type is <i>AIM_TYPE_BLINK</i>, <i>AIM_TYPE_AFTER_BEAM</i>, or <i>AIM_TYPE_AFTER_MOTION</i>, the aimer will remain on for
			/// the time specified here. These values are applied once a decode has occurred. To specify how long the aimer is to burn during the reader's
			/// beam search timeout when no barcode is presented to the scanner, use the <b>BeamTimeout</b> property.
			/// <para>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 AimDuration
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

			private AIM_MODE m_AimMode = AIM_MODE.AIM_MODE_UNDEFINED;
			/// <summary>
			/// Contains the current aiming mode for the scanner's aimer.
			/// </summary>
			/// <remarks>
			/// A value of <i>AIM_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue( AIM_MODE.AIM_MODE_UNDEFINED )]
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
			/// Undefined is a third state beside Disabled and Enabled, so an unset option can be
			/// told apart from one that was explicitly disabled.
			/// </summary>
			private DisabledEnabled m_bNarrowBeam = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the laser beam emitted from the scanner is vertically compressed.
			/// </summary>
			/// <remarks>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue( DisabledEnabled.Undefined )]
			public DisabledEnabled NarrowBeam
			{
				get
				{
					return m_bNarrowBeam;
				}
				set
				{
					if (value != m_bNarrowBeam)
					{
						m_bNarrowBeam = value;
						m_bModified = true;
					}
				}
			}

			private RASTER_MODE m_RasterMode = RASTER_MODE.RASTER_MODE_UNDEFINED;
			/// <summary>
			/// Contains the current linear scan mode for the scanner.
			/// </summary>
			/// <remarks>
			/// A value of <i>RASTER_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(RASTER_MODE.RASTER_MODE_UNDEFINED)]
			public RASTER_MODE RasterMode
			{
				get
				{
					return m_RasterMode;
				}
				set
				{
					if (value != m_RasterMode)
					{
						m_RasterMode = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. A value of 300 would mean 3 seconds of decode attempts
			/// after a pull.
			/// </summary>
			private Int32 m_nBeamTimer = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the scanner attempts a decode following a scanner <i>Pull</i>.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 BeamTimer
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

			private DisabledEnabled m_bControlScanLed = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the scan LED output is controlled by the reader.
			/// </summary>
			/// <remarks>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue( DisabledEnabled.Undefined )]
			public DisabledEnabled ControlScanLed
			{
				get
				{
					return m_bControlScanLed;
				}
				set
				{
					if (value != m_bControlScanLed)
					{
						m_bControlScanLed = value;
						m_bModified = true;
					}
				}
			}

			private DisabledEnabled m_bScanLedLogicLevel = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines the logic level through which the reader controls the scan LED.
			/// </summary>
			/// <remarks>
			/// If the value of this property is set to true, the scan LED is controlled with logic high (typically 3.3V) to activate. Otherwise, the scan LED
			/// is controlled with logic low (typically ground).
			/// <para>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue( DisabledEnabled.Undefined )]
			public DisabledEnabled ScanLedLogicLevel
			{
				get
				{
					return m_bScanLedLogicLevel;
				}
				set
				{
					if (value != m_bScanLedLogicLevel)
					{
						m_bScanLedLogicLevel = value;
						m_bModified = true;
					}
				}
			}

			private DisabledEnabled m_bKlasseEinsEnable = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the Klasse Eins function is enabled.
			/// </summary>
			/// <remarks>
			/// Disabling the Klasse Eins function prevents the reader's AIM from burning in the event a beam search or linear search is unsuccessful
			/// due to poor barcode graphic quality. Use this option when looking for external transitions instead of internal barcode transitions such as
			/// magnetic code.
			/// <para>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue( DisabledEnabled.Undefined )]
			public DisabledEnabled KlasseEinsEnable
			{
				get
				{
					return m_bKlasseEinsEnable;
				}
				set
				{
					if (value != m_bKlasseEinsEnable)
					{
						m_bKlasseEinsEnable = value;
						m_bModified = true;
					}
				}
			}

			private DisabledEnabled m_bBidirRedundancy = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the decoder performs bidirectional redundancy checking.
			/// </summary>
			/// <remarks>
			/// Enabling bidirectional redundancy forces the decoder to compare successive symbol characters decoded in opposite directions, greatly
			/// minimizing the risk of misdecode. However careful alignment of the scanner with respect to the barcode is critical. Additionally, leading
			/// and trailing quiet zones must be physically closer together when using bidirectional redundancy.
			/// <para>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue( DisabledEnabled.Undefined )]
			public DisabledEnabled BidirRedundancy
			{
				get
				{
					return m_bBidirRedundancy;
				}
				set
				{
					if (value != m_bBidirRedundancy)
					{
						m_bBidirRedundancy = value;
						m_bModified = true;
					}
				}
			}

			private LINEAR_SECURITY_LEVEL m_LinearSecurityLevel = LINEAR_SECURITY_LEVEL.SECURITY_UNDEFINED;
			/// <summary>
			/// Controls the amount of security the scanner uses when decoding certain types of barcodes.
			/// </summary>
			/// <remarks>
			/// A value of <i>SECURITY_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(LINEAR_SECURITY_LEVEL.SECURITY_UNDEFINED)]
			public LINEAR_SECURITY_LEVEL LinearSecurityLevel
			{
				get
				{
					return m_LinearSecurityLevel;
				}
				set
				{
					if (value != m_LinearSecurityLevel)
					{
						m_LinearSecurityLevel = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. Units are 10 ms, so 20 means 200 ms of aimer time.
			/// </summary>
			private Int32 m_nPointerTimer = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the aimer will be on.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 PointerTimer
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
			/// -1 means not yet assigned. The setter does not check the documented range of 1 to
			/// 60; it stores whatever value it is given.
			/// </summary>
			private Int32 m_nRasterHeight = -1;
			/// <summary>
			/// Contains the value that the linear raster output height (in scan dot lines) when the reader is in raster linear scan mode.
			/// </summary>
			/// <remarks>
			/// This value must be between 1 and 60.
			/// <para>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 RasterHeight
			{
				get
				{
					return m_nRasterHeight;
				}
				set
				{
					if (value != m_nRasterHeight)
					{
						m_nRasterHeight = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// Kept as an Int32 rather than as the enum. The starting value 255 is what the getter
			/// returns, cast to DBP_MODE, before any assignment is made.
			/// </summary>
			private Int32 m_nDBPMode = 255;
			/// <summary>
			/// Contains the value that determines the reader's laser G force compensation mode.
			/// </summary>
            [DefaultValue(DBP_MODE.DBP_UNDEFINED)]
            public DBP_MODE DBPMode
			{
				get
				{
					// Casts the stored integer back to the enum. A value with no matching enum
					// member still comes back unchanged as a number.
					return (DBP_MODE)m_nDBPMode;
				}
				set
				{
                    // The comparison runs on the integer form, so the flag is set only when the
                    // numeric value actually changes.
                    if ((Int32)value != m_nDBPMode)
					{
                        m_nDBPMode = (Int32)value;
						m_bModified = true;
					}
				}
			}
		}

		/// <summary>
		/// Encapsulates a number of DCC specific reader parameters.
		/// </summary>
		public class CONTACT_SPECIFIC
		{
			/// <summary>
			/// Indicates whether this structure has been modified since it was last read or written.
			/// </summary>
			internal bool m_bModified;

			/// <summary>
			/// Creates an instance of the CONTACT_SPECIFIC class.
			/// </summary>
			public CONTACT_SPECIFIC()
			{
				// Starts false so a new contact group reports no changes until a setter assigns a
				// different value.
				m_bModified = false;
			}

			/// <summary>
			/// -1 means not yet assigned. Any other integer is stored as given, without a range
			/// check.
			/// </summary>
			private Int32 m_nQuietZoneRatio = -1;
			/// <summary>
			/// Contains the ratio of the narrow module to the quiet zone width.
			/// </summary>
			[DefaultValue(-1)]
			public Int32 QuietZoneRatio
			{
				get
				{
					return m_nQuietZoneRatio;
				}
				set
				{
					if (value != m_nQuietZoneRatio)
					{
						m_nQuietZoneRatio = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. This value is in whole milliseconds, unlike the 10 ms
			/// units used in the laser and imager groups.
			/// </summary>
			private Int32 m_nInitialScanTime = -1;
			/// <summary>
			/// Contains the time (in milliseconds) the reader waits in barcode search mode before going into low power mode.
			/// </summary>
			[DefaultValue(-1)]
			public Int32 InitialScanTime
			{
				get
				{
					return m_nInitialScanTime;
				}
				set
				{
					if (value != m_nInitialScanTime)
					{
						m_nInitialScanTime = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. This value is in whole milliseconds.
			/// </summary>
			private Int32 m_nPulseDelay = -1;
			/// <summary>
			/// Contains the pulse delay (in milliseconds) between two scans.
			/// </summary>
			[DefaultValue(-1)]
			public Int32 PulseDelay
			{
				get
				{
					return m_nPulseDelay;
				}
				set
				{
					if (value != m_nPulseDelay)
					{
						m_nPulseDelay = value;
						m_bModified = true;
					}
				}
			}
		}

		/// <summary>
		/// Encapsulates a number of Imager specific reader parameters.
		/// </summary>
		public class IMAGER_SPECIFIC
		{
			/// <summary>
			/// Indicates whether the h/w picklist property has been explicitly set since it was last read or written.
			/// </summary>
			internal bool m_bPicklistModeModified;

			/// <summary>
			/// Indicates whether the s/w picklist property has been explicitly set since it was last read or written.
			/// </summary>
			internal bool m_bPicklistModeExModified;

			/// <summary>
			/// Creates an instance of the IMAGER_SPECIFIC class.
			/// </summary>
			public IMAGER_SPECIFIC()
			{
				// Each picklist property has its own flag besides the group flag. This lets the
				// code that applies settings tell which of the two picklist forms the caller set.
				m_bPicklistModeModified = false;
				m_bPicklistModeExModified = false;
				// The viewfinder rectangle starts as a fresh zero-sized instance, so VFPosition is
				// non-null until someone assigns null to it.
				m_VFPosition = new Rectangle();
				// Cleared last, which leaves the new group reporting no changes.
				m_bModified = false;
			}

			/// <summary>
			/// Indicates whether this structure has been modified since it was last read or written.
			/// </summary>
			internal bool m_bModified;

			/// <summary>
			/// The imager group keeps its own copies of the aim settings. Values set here are
			/// separate from the laser group's values, and each group tracks its own modified flag.
			/// </summary>
			private AIM_TYPE m_AimType = AIM_TYPE.AIM_TYPE_UNDEFINED;
			/// <summary>
			/// Contains the scanner's aimer type.
			/// </summary>
			/// <remarks>
			/// A value of <i>AIM_TYPE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(AIM_TYPE.AIM_TYPE_UNDEFINED)]
			public AIM_TYPE AimType
			{
				get
				{
					return m_AimType;
				}
				set
				{
					if (value != m_AimType)
					{
						m_AimType = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// -1 means not yet assigned. Units are 10 ms.
			/// </summary>
			private Int32 m_nAimDuration = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the aimer will burn.
			/// </summary>
			/// <remarks>
			/// If the current aim type is <i>AIM_TYPE_BLINK</i>, <i>AIM_TYPE_AFTER_BEAM</i>, or <i>AIM_TYPE_AFTER_MOTION</i>, the aimer will remain on for
			/// the time specified here. These values are applied once a decode has occurred. To specify how long the aimer is to burn during the reader's
			/// beam search timeout when no barcode is presented to the scanner, use the <b>BeamTimeout</b> property.
			/// <para>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 AimDuration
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

			private AIM_MODE m_AimMode = AIM_MODE.AIM_MODE_UNDEFINED;
			/// <summary>
			/// Contains the current aiming mode for the scanner's aimer.
			/// </summary>
			/// <remarks>
			/// A value of <i>AIM_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(AIM_MODE.AIM_MODE_UNDEFINED)]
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
			/// -1 means not yet assigned. Units are 10 ms.
			/// </summary>
			private Int32 m_nBeamTimer = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the scanner attempts a decode following a scanner <i>Pull</i>.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 BeamTimer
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
			/// -1 means not yet assigned. Units are 10 ms.
			/// </summary>
			private Int32 m_nPointerTimer = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the aimer will be on.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 PointerTimer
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
			/// -1 means not yet assigned. Units are 10 ms, so 100 means one second of capture.
			/// </summary>
			private Int32 m_nImageCaptureTimeout = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the reader will remain capturing an image.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 ImageCaptureTimeout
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
			/// -1 means not yet assigned. Units are 10 ms.
			/// </summary>
			private Int32 m_nImageCompressionTimeout = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the reader allows for image compression to finish.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 ImageCompressionTimeout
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

			private LINEAR_SECURITY_LEVEL m_LinearSecurityLevel = LINEAR_SECURITY_LEVEL.SECURITY_UNDEFINED;
			/// <summary>
			/// Contains the amount of security the scanner uses when attempting to decode certain types of barcodes.
			/// </summary>
			/// <remarks>
			/// A value of <i>SECURITY_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(LINEAR_SECURITY_LEVEL.SECURITY_UNDEFINED)]
			public LINEAR_SECURITY_LEVEL LinearSecurityLevel
			{
				get
				{
					return m_LinearSecurityLevel;
				}
				set
				{
					if (value != m_LinearSecurityLevel)
					{
						m_LinearSecurityLevel = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// Starts undefined so that focus mode is left out until it is explicitly set.
			/// </summary>
			private FOCUS_MODE m_FocusMode = FOCUS_MODE.FOCUS_MODE_UNDEFINED;
			/// <summary>
			/// Contains the current focus mode for the scanner.
			/// </summary>
			/// <remarks>
			/// A value of <i>FOCUS_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(FOCUS_MODE.FOCUS_MODE_UNDEFINED)]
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
			/// Starts undefined. The value only matters for the fixed focus modes.
			/// </summary>
			private FOCUS_POSITION m_FocusPosition = FOCUS_POSITION.FOCUS_POSITION_UNDEFINED;
			/// <summary>
			/// Contains the value assigned to the current focus position.
			/// </summary>
			/// <remarks>
			/// The value of this property is relevant only when the focus mode is <i>FOCUS_POSITION_1</i> or <i>FOCUS_POSITION_2</i>.
			/// <para>
			/// A value of <i>FOCUS_POSITION_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </para>
			/// </remarks>
			[DefaultValue(FOCUS_POSITION.FOCUS_POSITION_UNDEFINED)]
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

			private DisabledEnabled m_bPoorQuality1DMode = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the scanner is in poor quality 1D bar code decoding mode.
			/// </summary>
			/// <remarks>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(DisabledEnabled.Undefined)]
			public DisabledEnabled PoorQuality1DMode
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
			/// Starts undefined. This is the older on/off form of the picklist setting.
			/// </summary>
			private DisabledEnabled m_bPicklistMode = DisabledEnabled.Undefined;
			/// <summary>
			/// Determines whether or not the scanner will not decode barcodes unless the cross hairs are pointed at the barcode.
			/// </summary>
			/// <remarks>
			/// A value of <i>Undefined</i> is used internally and cannot be assigned to this property.
			/// <para>
			/// Accessing this value in a property other than the <b>PicklistModeEx</b> property resets the value of the <b>PicklistModeEx</b> property.
			/// However, there is no inverse operation on the older <b>PicklistMode</b> property. Accessing one will never alter the other.
			/// </para>
			/// <para>
			/// If this value is set to <i>Enabled</i>, the scanning picklist (the reader will only decode those barcodes that are inside the aiming
			/// reticle). No beeps are given reminding the user to point the aiming reticle at the barcode, however, <i>BeamTimeout</i> timing
			/// will expire and the reader will go to low power mode. If scanner trigger is released while still waiting for a decode, the reader
			/// will lose focus but will return to normal operation mode (not low power mode).
			/// </para>
			/// </remarks>
			[DefaultValue(DisabledEnabled.Undefined)]
			public DisabledEnabled PicklistMode
			{
				get
				{
					return m_bPicklistMode;
				}
				set
				{
					// There is no equality check here, unlike the other setters. Any assignment,
					// even of the current value, marks both this property and the group as
					// modified, so code that applies settings treats the assignment as an explicit
					// request.
					m_bPicklistMode = value;
					// Records that the older picklist form was the one chosen. The other form's
					// flag is left as it is.
					m_bPicklistModeModified = true;
					m_bModified = true;
				}
			}

			/// <summary>
			/// Starts undefined. This is the newer, multi-valued picklist setting.
			/// </summary>
			private PICKLIST_MODE m_nPicklistModeEx = PICKLIST_MODE.PICKLIST_UNDEFINED;
			/// <summary>
			/// Determines how and when the scanner decodes barcodes that are inside the aiming reticle.
			/// </summary>
			/// <remarks>
			/// A value of <i>PICKLIST_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// <para>
			/// Accessing this value in a property other than the <b>PicklistMode</b> property resets the value of the <b>PicklistMode</b> property.
			/// However, there is no inverse operation on the newer <b>PicklistModeEx</b> property. Accessing one will never alter the other.
			/// </para>
			/// <para>
			/// If this value is set to <i>PICKLIST_RETICLE_HARDWARE</i> (equivalent to the <b>PicklistMode</b> property), the scanning picklist (the reader will only decode those barcodes that are inside the aiming
			/// reticle). No beeps are given reminding the user to point the aiming reticle at the barcode, however, <i>BeamTimeout</i> timing
			/// will expire and the reader will go to low power mode. If scanner trigger is released while still waiting for a decode, the reader
			/// will lose focus but will return to normal operation mode (not low power mode).
			/// </para>
			/// </remarks>
			[DefaultValue(PICKLIST_MODE.PICKLIST_UNDEFINED)]
			public PICKLIST_MODE PicklistModeEx
			{
				get
				{
					return m_nPicklistModeEx;
				}
				set
				{
					// As with PicklistMode, any assignment counts as explicit, including assigning
					// the value already held. Nothing here changes the older property's value or
					// flag.
					m_nPicklistModeEx = value;
					m_bPicklistModeExModified = true;
					m_bModified = true;
				}
			}

			/// <summary>
			/// Starts undefined so that DPM mode is left out until it is set.
			/// </summary>
			private DPM_MODE m_DPMMode = DPM_MODE.DPM_MODE_UNDEFINED;
			/// <summary>
			/// Contains the value that specifies the scanner's DPM mode.
			/// </summary>
			/// <remarks>
			/// A value of <i>DPM_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(DPM_MODE.DPM_MODE_UNDEFINED)]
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
			/// Starts undefined so that illumination mode is left out until it is set.
			/// </summary>
			private ILLUMINATION_MODE m_IlluminationMode = ILLUMINATION_MODE.ILLUMINATION_UNDEFINED;
			/// <summary>
			/// Contains the current illumination mode for the scanner.
			/// </summary>
			/// <remarks>
			/// A value of <i>ILLUMINATION_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(ILLUMINATION_MODE.ILLUMINATION_UNDEFINED)]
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
			/// Rectangle is a class, so this field holds a reference that callers can change in
			/// place.
			/// </summary>
			private Rectangle m_VFPosition;
			/// <summary>
			/// Contains the current position for the scanner's viewfinder.
			/// </summary>
			public Rectangle VFPosition
			{
				get
				{
					// Returns the stored instance itself. Changing its coordinates alters the
					// stored position but does not set the modified flag.
					return m_VFPosition;
				}
				set
				{
					// Rectangle defines no equality operator, so this compares references.
					// Assigning any other instance marks the group as modified, even if its
					// coordinates are the same.
					if (value != m_VFPosition)
					{
						m_VFPosition = value;
						m_bModified = true;
					}
				}
			}

			/// <summary>
			/// Starts undefined so that viewfinder mode is left out until it is set.
			/// </summary>
			private VIEWFINDER_MODE m_nVFMode = VIEWFINDER_MODE.VIEWFINDER_MODE_UNDEFINED;
			/// <summary>
			/// Contains the current viewfinder mode for the scanner.
			/// </summary>
			/// <remarks>
			/// A value of <i>VIEWFINDER_MODE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(VIEWFINDER_MODE.VIEWFINDER_MODE_UNDEFINED)]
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
			/// Starts undefined so that viewfinder feedback is left out until it is set.
			/// </summary>
			private VIEWFINDER_FEEDBACK m_nVFFeedback = VIEWFINDER_FEEDBACK.VIEWFINDER_FEEDBACK_UNDEFINED;
			/// <summary>
			/// Contains the current viewfinder feedback mode for the scanner.
			/// </summary>
			/// <remarks>
			/// A value of <i>VIEWFINDER_FEEDBACK_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(VIEWFINDER_FEEDBACK.VIEWFINDER_FEEDBACK_UNDEFINED)]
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
			/// -1 means not yet assigned. Units are 10 ms, so 150 shows feedback for 1.5 seconds.
			/// </summary>
			private Int32 m_nVFFeedbackTime = -1;
			/// <summary>
			/// Contains the amount of time (in units of 10 milliseconds) that the viewfinder screen displayed is when the viewfinder mode is set to <i>og_Viewfinder</i>.
			/// </summary>
			/// <remarks>
			/// A value of -1 is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(-1)]
			public Int32 VFFeedbackTime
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
			/// Contains the scanner's inverse 1D mode.
			/// </summary>
			/// <remarks>
			/// A value of <i>INVERSE_UNDEFINED</i> is used internally and cannot be assigned to this property.
			/// </remarks>
			[DefaultValue(INVERSE1D_MODE.INVERSE_UNDEFINED)]
			public INVERSE1D_MODE Inverse1DMode
			{
				get
				{
					return m_nInverse1DMode;
				}
				set
				{
					// The backing field is declared after this property. Its initializer still
					// runs at construction, before any property access.
					if (value != m_nInverse1DMode)
					{
						m_nInverse1DMode = value;
						m_bModified = true;
					}
				}
			}
			/// <summary>
			/// Starts undefined so that inverse 1D mode is left out until it is set.
			/// </summary>
			private INVERSE1D_MODE m_nInverse1DMode = INVERSE1D_MODE.INVERSE_UNDEFINED;
		}

		/// <summary>
		/// Encapsulates a rectangle.
		/// </summary>
		public class Rectangle
		{
			/// <summary>
			/// Creates an instance of the Rectangle class.
			/// </summary>
			public Rectangle()
			{
				// All four edges start at zero, which gives an empty rectangle at the origin.
				m_nLeft = 0;
				m_nTop = 0;
				m_nRight = 0;
				m_nBottom = 0;
			}

			/// <summary>
			/// Edges are stored as given. Nothing here makes Left stay at or below Right, or Top at
			/// or below Bottom.
			/// </summary>
			private int m_nLeft;
			/// <summary>
			/// Contains the x-coordinate of the upper-left corner of this Rectangle structure.
			/// </summary>
			public int Left
			{
				get
				{
					return m_nLeft;
				}
				set
				{
					// There is no validation and no change tracking. Edits made here never reach
					// any modified flag.
					m_nLeft = value;
				}
			}

			private int m_nTop;
			/// <summary>
			/// Contains the y-coordinate of the upper-left corner of this Rectangle structure.
			/// </summary>
			public int Top
			{
				get
				{
					return m_nTop;
				}
				set
				{
					m_nTop = value;
				}
			}

			private int m_nRight;
			/// <summary>
			/// Contains the x-coordinate of the lower-right corner of this Rectangle structure.
			/// </summary>
			public int Right
			{
				get
				{
					return m_nRight;
				}
				set
				{
					m_nRight = value;
				}
			}

			private int m_nBottom;
			/// <summary>
			/// Contains the y-coordinate of the lower-right corner of this Rectangle structure.
			/// </summary>
			public int Bottom
			{
				get
				{
					return m_nBottom;
				}
				set
				{
					m_nBottom = value;
				}
			}
		}
	}
}
