/*
 * Holds the frame-skip, brightness and settle values for auto exposure. When built with an imager,
 * each getter reads the device's current capability value through IMGMarshal and caches it in its
 * field, and each setter writes to the device and then caches the value. When built without one,
 * as AcquisitionParams does for its imager-less form, the fields serve as plain storage.
 */
using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// Auto-exposure settings
    /// </summary>
    public class AutoExposureSettings
    {
        /// <summary>
        /// Null only after the internal constructor; every accessor tests it to choose between
        /// device access and the cached field alone.
        /// </summary>
        private Imager m_clsImager;
        /// <summary>
        /// Each of these fields holds the last value read from or written to the device, or the
        /// only copy when there is no imager.
        /// </summary>
        internal int m_nFrameSkip;
        internal int m_nBrightness;
        internal int m_nSettle;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoExposureSettings"/> class.
        /// </summary>
        /// <param name="imager">The imager object to use.</param>
        public AutoExposureSettings(Imager imager)
        {
            if (imager == null)
            {
                throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
        }

        /// <summary>
        /// Leaves m_clsImager null, so the properties never call IMGMarshal and simply store what
        /// is assigned.
        /// </summary>
        internal AutoExposureSettings() { }

        /// <summary>
        /// Gets/sets Auto-exposure frame skip count.
        /// </summary>
        /// <value>Negative values are not allowed.</value>
        [CapID(CapIDs.ACQCAP_AEFRAMESKIP)]
        public int FrameSkip
        {
            get
            {
                if (m_clsImager != null)
                    m_nFrameSkip = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AEFRAMESKIP);
                return m_nFrameSkip;
            }
            set
            {
                // Checked before any device write, so -1 throws InvalidUsageException and leaves
                // both the device and the field unchanged, while 0 is accepted.
                if (value < 0)
                {
                    throw new InvalidUsageException("Negative values are not allowed...");
                }

                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AEFRAMESKIP, value);
                // Reached only after the device write returns, so if that call throws, the old
                // cached value stays.
                m_nFrameSkip = value;
            }
        }

        /// <summary>
        /// Gets/sets Auto-exposure brightness.
        /// </summary>
        /// <value>Negative values are not allowed.</value>
        [CapID(CapIDs.ACQCAP_BRIGHTNESS)]
        public int Brightness
        {
            get
            {
                if (m_clsImager != null)
                    m_nBrightness = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_BRIGHTNESS);
                return m_nBrightness;
            }
            set
            {
                // Same rule as FrameSkip: negative values throw before reaching the device.
                if (value < 0)
                {
                    throw new InvalidUsageException("Negative values are not allowed...");
                }

                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_BRIGHTNESS, value);
                m_nBrightness = value;
            }
        }

        /// <summary>
        /// Gets/sets Auto-exposure settle value.
        /// </summary>
        /// <value>Negative values are not allowed.</value>
        [CapID(CapIDs.ACQCAP_AESETTLE)]
        public int Settle
        {
            get
            {
                if (m_clsImager != null)
                    m_nSettle = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AESETTLE);
                return m_nSettle;
            }
            set
            {
                // Same rule as FrameSkip: negative values throw before reaching the device.
                if (value < 0)
                {
                    throw new InvalidUsageException("Negative values are not allowed...");
                }

                if (m_clsImager != null)
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.ACQCAP_AESETTLE, value);
                m_nSettle = value;
            }
        }
    }
}
