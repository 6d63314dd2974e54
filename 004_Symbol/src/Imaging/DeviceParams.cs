using Symbol.Attributes;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// Device Parameters
    /// </summary>
    public class DeviceParams
    {
        private Imager m_clsImager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceParams"/> class.
        /// </summary>
        /// <param name="imager">The imager caller object composing this object.</param>
        public DeviceParams(Imager imager)
        {
            // No null check here; every property dereferences the imager, so a null imager fails
            // on first access.
            m_clsImager = imager;
        }

        /// <summary>
        /// Gets/Sets power mode of the device
        /// </summary>
        [CapID(CapIDs.DEVCAP_POWERMODE)]
        public PowerModes PowerMode
        {
            get
            {
                // Device parameters are never cached; every get and set goes straight to the
                // hardware.
                return (PowerModes)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_POWERMODE);
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_POWERMODE, (int)value);
            }
        }

        /// <summary>
        /// Gets native hardware X resolution 
        /// </summary>
        [CapID(CapIDs.DEVCAP_XNATIVERESOLUTION)]
        public int XNativeResolution
        {
            get
            {
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_XNATIVERESOLUTION);
            }
        }

        /// <summary>
        /// Gets native hardware Y resolution 
        /// </summary>
        [CapID(CapIDs.DEVCAP_YNATIVERESOLUTION)]
        public int YNativeResolution
        {
            get
            {
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_YNATIVERESOLUTION);
            }
        }

        /// <summary>
        /// gets the physical sensor color format
        /// </summary>
        [CapID(CapIDs.DEVCAP_COLORFORMAT)]
        public ColorFormats ColorFormat
        {
            get
            {
                return (ColorFormats)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_COLORFORMAT);
            }
        }

        /// <summary>
        /// Gets the physical sensor bit order
        /// </summary>
        [CapID(CapIDs.DEVCAP_BITORDER)]
        public BitOrders BitOrder
        {
            get
            {
                return (BitOrders)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_BITORDER);
            }
        }

        /// <summary>
        /// gets the physical sensor color data format
        /// </summary>
        [CapID(CapIDs.DEVCAP_PLANEORCHUNKY)]
        public ColorDataFormats ColorDataFormat
        {
            get
            {
                return (ColorDataFormats)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_PLANEORCHUNKY);
            }
        }

        /// <summary>
        /// Gets the light source
        /// </summary>
        [CapID(CapIDs.DEVCAP_LIGHTSOURCE)]
        public LightSources LightSource
        {
            get
            {
                return (LightSources)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_LIGHTSOURCE);
            }
        }

        /// <summary>
        /// Gets/Sets the image acquisition timeout value
        /// </summary>
        [CapID(CapIDs.DEVCAP_GETIMAGETIMEOUT)]
        public int GetImageTimeout
        {
            get
            {
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_GETIMAGETIMEOUT);
            }
            set
            {
                // A negative timeout is rejected before reaching the device.
                if (value < 0)
                {
                    throw new InvalidUsageException("Negative values are not allowed...");
                }

                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_GETIMAGETIMEOUT, value);
            }
        }

        /// <summary>
        /// Gets/Sets the resolution
        /// </summary>
        [CapID(CapIDs.DEVCAP_RESOLUTION)]
        public Resolutions Resolution
        {
            get
            {
                return (Resolutions)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_RESOLUTION);
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.DEVCAP_RESOLUTION, (int)value);
            }
        }
    }
}
