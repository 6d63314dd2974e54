using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// Imager image acquisition settings
    /// </summary>
    public class AcquisitionParams
    {
        internal Imager m_clsImager;

        internal int m_nFocusLength;
        internal bool m_bAutoExposure;

        internal AutoExposureSettings m_clsAESettings;

        internal int m_nExposureTime;
        internal int m_nAnalogGain;
        internal int m_nDigitalGain;

        internal bool m_bLampOn;

        internal bool m_bAiming;
        internal int m_nAiming;

        //Need a variable to decide if aiming state has been set. Useful when restoring preferences.
        internal bool m_bAimingModeSet = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="AcquisitionParams"/> class.
        /// </summary>
        /// <param name="imager">The imager object to use.</param>
        public AcquisitionParams(Imager imager)
        {
            if (imager == null)
            {
                // Constructing without an imager is rejected so that a hardware handle is always
                // present.
                throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
            // The auto-exposure settings share this imager, so their reads and writes reach the
            // same device.
            m_clsAESettings = new AutoExposureSettings(imager);
        }

        // Without an imager (for GetLastAcqParams), each property reads and writes only the cached fields.
        internal AcquisitionParams() { m_clsAESettings = new AutoExposureSettings(); }

        /// <summary>
        /// Gets/Sets the focus value of the imager (if imager focus property has been specified).
        /// </summary>
        [CapID(CapIDs.ACQCAP_FOCUSLENGTH)]
        public int FocusLength
        {
            get
            {
                // Each getter re-reads the device and refreshes the cached field, so the field
                // holds the last value seen on the hardware.
                if (m_clsImager != null)
                    m_nFocusLength = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_FOCUSLENGTH);

                return m_nFocusLength;
            }
            set
            {
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_FOCUSLENGTH, value);

                m_nFocusLength = value;
            }
        }

        /// <summary>
        /// Gets/Set auto exposure enable flag
        /// </summary>
        [CapID(CapIDs.ACQCAP_AUTOEXPOSURE)]
        public bool AutoExposure
        {
            get
            {
                if (m_clsImager != null)
                    m_bAutoExposure = !(IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AUTOEXPOSURE) == 0);
                return m_bAutoExposure;
            }
            set
            {
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AUTOEXPOSURE, value ? 1 : 0);
                m_bAutoExposure = value;
            }
        }

        /// <summary>
        /// Gets the auto-exposure settings 
        /// </summary>
        [PropertyClass(typeof(AutoExposureSettings), "AutoExposureSettings")]
        public AutoExposureSettings AutoExposureSettings
        {
            get
            {
                return m_clsAESettings;
            }
        }

        /// <summary>
        /// Gets/sets the exposure time.
        /// </summary>
        [CapID(CapIDs.ACQCAP_EXPOSURETIME)]
        public int ExposureTime
        {
            get
            {
                if (m_clsImager != null)
                    m_nExposureTime = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_EXPOSURETIME);
                return m_nExposureTime;
            }
            set
            {
                // Unlike the other setters, the cached field is updated only when there is no
                // imager; with an imager the next get refreshes it from the device.
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_EXPOSURETIME, (int)value);
                else
                    m_nExposureTime = (int)value;
            }
        }

        /// <summary>
        /// Gets/sets the analog gain value.
        /// </summary>
        [CapID(CapIDs.ACQCAP_GAINANALOG)]
        public int AnalogGain
        {
            get
            {
                if (m_clsImager != null)
                    m_nAnalogGain = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINANALOG);
                return m_nAnalogGain;
            }
            set
            {
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINANALOG, value);

                m_nAnalogGain = value;
            }
        }

        /// <summary>
        /// Gets/sets the digital gain value.
        /// </summary>
        [CapID(CapIDs.ACQCAP_GAINDIGITAL)]
        public int DigitalGain
        {
            get
            {
                if (m_clsImager != null)
                    m_nDigitalGain = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINDIGITAL);
                return m_nDigitalGain;
            }
            set
            {
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_GAINDIGITAL, value);

                m_nDigitalGain = value;
            }
        }

        /// <summary>
        /// Gets/sets the lamp state value (Illumination Lamp State).
        /// </summary>
        [CapID(CapIDs.ACQCAP_LAMPSTATE)]
        public bool LampOn
        {
            get
            {
                if (m_clsImager != null)
                    m_bLampOn = !(IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_LAMPSTATE) == 0);

                return m_bLampOn;
            }
            set
            {
                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_LAMPSTATE, value ? 1 : 0);

                m_bLampOn = value;
            }
        }

        /// <summary>
        /// Gets/sets an indicator of whether to turn aiming on/off.
        /// </summary>
        [CapID(CapIDs.ACQCAP_AIMING)]
        public bool Aiming
        {
            get
            {
                if (m_clsImager != null)
                    m_bAiming = !(IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING) == 0);

                return m_bAiming;
            }
            set
            {                
                if (m_clsImager != null)
                {
                    // Once AimingMode has been written to the device, the boolean Aiming setter no
                    // longer writes the shared aiming capability, so a restored bool cannot
                    // overwrite the chosen mode.
                    if (!m_bAimingModeSet)//If AimingMode is set in the app, then ignore setting Aiming.
                    {                        
                        IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING, value ? 1 : 0);
                    }
                }
                // The cached flag changes even when the device write is skipped.
                m_bAiming = value;
            }
        }

        /// <summary>
        /// Gets/sets the type of aiming.
        /// </summary>
        [CapID(CapIDs.ACQCAP_AIMING)]
        public AimingModes AimingMode
        {
            // Aiming and AimingMode read and write the same capability; this one exposes the raw
            // value as an AimingModes enum.
            get
            {
                if (m_clsImager != null)
                    m_nAiming = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING);
                return (AimingModes)m_nAiming;
            }
            set
            {
                if (m_clsImager != null)
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AIMING, (int)value);
                    // Set only after a device write; it stays set for the life of this object, and
                    // nothing shown clears it.
                    m_bAimingModeSet = true;
                }

                m_nAiming = (int)value;
            }
        }
    }
}
