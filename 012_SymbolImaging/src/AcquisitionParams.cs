/*
 * Exposes the imager's acquisition capabilities as properties that pass through to the device.
 * Getters read the current capability value with IMGMarshal.GetCapCurrValue on the imager's handle
 * and cache it in the matching field. Setters write the value with SetCapCurrValue and update the
 * field. The fields hold the last known value, which is what a property returns when no imager is
 * attached. Boolean capabilities are sent as 1 or 0 and read back as true for any non-zero value.
 * Aiming and AimingMode share one capability, and setting the mode stops later Aiming writes from
 * reaching the device.
 */
using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
	/// <summary>
	/// Contains all the acquisition related parameters.
	/// </summary>
	public class AcquisitionParams
	{
		/// <summary>
		/// Source of the device handle for every capability call; set by the constructor.
		/// </summary>
		internal Imager m_clsImager;

		internal int m_nFocusLength;
		internal bool m_bAutoExposure;
		internal AutoExposureSettings	m_clsAESettings;
		internal int m_nExposureTime;
		internal int m_nAnalogGain;
		internal int m_nDigitalGain;
		internal bool m_bLampOn;
		internal bool m_bAiming;
		internal int m_nAiming;
		/// <summary>
		/// Becomes true after the first AimingMode write with an imager and is not cleared in this
		/// class, so later Aiming sets only update m_bAiming.
		/// </summary>
		internal bool m_bAimingModeSet = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="imager"></param>
		public AcquisitionParams(Imager imager)
		{
			// A null imager throws InvalidUsageException before any field is assigned, so no
			// partly built instance is returned.
			if(imager == null)
			{
				throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
			}
			m_clsImager	= imager;
			// The auto exposure settings object gets the same imager, so both classes read and
			// write through the same device handle.
			m_clsAESettings	= new AutoExposureSettings(imager);
		}

		/// <summary>
		/// Gets or sets the focus length.
		/// </summary>
        [CapID(CapIDs.ACQCAP_FOCUSLENGTH)]
		public int FocusLength
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nFocusLength	=  IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_FOCUSLENGTH);
				}
				return m_nFocusLength;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_FOCUSLENGTH, value);
				}
				m_nFocusLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the auto exposure.
		/// </summary>
        [CapID(CapIDs.ACQCAP_AUTOEXPOSURE)]
		public bool AutoExposure
		{
			get
			{
				if(m_clsImager != null)
				{
					m_bAutoExposure	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AUTOEXPOSURE) == 0 ? false : true;
				}
				return m_bAutoExposure;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AUTOEXPOSURE, value ? 1 : 0);
				}
				m_bAutoExposure = value;
			}
		}

		/// <summary>
		/// Gets the auto exposure settings.
		/// </summary>
        [PropertyClass(typeof(AutoExposureSettings), "AutoExposureSettings")]
		public AutoExposureSettings AutoExposureSettings
		{
			get
			{
				return (m_clsAESettings);
			}
		}

		/// <summary>
		/// Gets or sets the exposure time.
		/// </summary>
        [CapID(CapIDs.ACQCAP_EXPOSURETIME)]
		public int ExposureTime
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nExposureTime	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_EXPOSURETIME);
				}
				return m_nExposureTime;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_EXPOSURETIME, value);
				}
				else
				{
					// With an imager the value goes only to the device and the field keeps its old
					// value until the next get refreshes it from the device.
					m_nExposureTime = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the analog gain.
		/// </summary>
        [CapID(CapIDs.ACQCAP_GAINANALOG)]
		public int AnalogGain
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nAnalogGain	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINANALOG);
				}
				return m_nAnalogGain;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINANALOG, value);
				}
				m_nAnalogGain = value;
			}
		}

		/// <summary>
		/// Gets or sets the digital gain.
		/// </summary>
        [CapID(CapIDs.ACQCAP_GAINDIGITAL)]
		public int DigitalGain
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nDigitalGain	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINDIGITAL);
				}
				return m_nDigitalGain;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINDIGITAL, value);
				}
				m_nDigitalGain = value;
			}
		}

		/// <summary>
		/// Gets or sets the lamp state.
		/// </summary>
        [CapID(CapIDs.ACQCAP_LAMPSTATE)]
		public bool LampOn
		{
			get
			{
				if(m_clsImager != null)
				{
					m_bLampOn	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_LAMPSTATE) == 0 ? false : true;
				}
				return m_bLampOn;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_LAMPSTATE, value ? 1 : 0);
				}
				m_bLampOn = value;
			}
		}

		/// <summary>
		/// Gets or sets the enabling of aiming.
		/// </summary>
        [CapID(CapIDs.ACQCAP_AIMING)]
		public bool Aiming
		{
			get
			{
				if(m_clsImager != null)
				{
					// Because this capability also holds the aiming mode, any non-zero mode reads
					// back as true; for example a mode value of 2 gives Aiming == true.
					m_bAiming	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING) == 0 ? false : true;
				}
				return m_bAiming;
			}
			set
			{
				if(m_clsImager != null)
				{
					// Once a mode has been chosen, writing 1 or 0 here would overwrite the mode
					// value in the shared capability, so the write is skipped.
					if(!m_bAimingModeSet)
					{
						IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING, value ? 1 : 0);
					}
				}
				m_bAiming = value;
			}
		}

		/// <summary>
		/// Gets/sets the aiming mode.
		/// </summary>
        [CapID(CapIDs.ACQCAP_AIMING)]
		public AimingModes AimingMode
		{
			get
			{
				if(m_clsImager != null)
				{
					m_nAiming	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING);
				}
				// The raw device value is cast without a range check, so a value outside
				// AimingModes is returned as is.
				return (AimingModes)m_nAiming;
			}
			set
			{
				if(m_clsImager != null)
				{
					IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING, (int)value);
					// The flag is set only when the device was actually written; without an imager
					// just the cached mode changes.
					m_bAimingModeSet = true;
				}
				m_nAiming = (int)value;
			}
		}

	}
}
