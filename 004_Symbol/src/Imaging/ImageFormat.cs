using System.Drawing;

namespace Symbol.Imaging
{
    /// <summary>
    /// This class is designed to control the image file and the way the file was taken.
    /// 
    /// </summary>
    public class ImageFormat
    {
        /// <summary>
        /// When this is null, each property reads and writes only the cached fields below. When it
        /// is set, each property goes straight to the device and the cached field is not used. The
        /// public constructor rejects null; the internal one makes the null case for GetLastImageFormat.
        /// </summary>
        private Imager m_clsImager;
        internal FileFormats m_fileFormat;
        internal int m_nJPEGQuality;
        internal int m_nJPEGSize;
        internal int m_nCropX;
        internal int m_nCropY;
        internal int m_nCropWidth;
        internal int m_nCropHeight;
        internal bool m_bMatchVFCrop;
        internal bool m_bFlipHorizontal;
        internal bool m_bFlipVertical;
        internal bool m_bNegative;
        internal int m_nRotate;

        /// <summary>
        /// This is the constructor. It takes an <l>Imager</l> argument to create the <l>ImageFormat</l> for the corresponding <l>Imager</l> instance.
        /// </summary>
        public ImageFormat(Imager imager)
        {
            if (imager == null)
            {
                throw new Symbol.Exceptions.InvalidUsageException(
                   "The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
        }

        internal ImageFormat() { }

        /// <summary>
        /// Gets or sets the image file format.
        /// </summary>
        [CapID(CapIDs.IMGCAP_FILEFORMAT)]
        public FileFormats FileFormat
        {
            get
            {
                if (m_clsImager == null)
                    return m_fileFormat;
                // 40000 is the numeric capability id used here for file format. It is passed as a
                // literal instead of the CapIDs member in the attribute, so a change to one needs
                // the same change to the other.
                return (FileFormats)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40000);
            }
            set
            {
                if (m_clsImager == null)
                    m_fileFormat = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40000, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the JPEG quality factor. The more highly compressed an image, the more granular its imperfections. Use the <l>JPEGQuality</l> property to set the image quality on a scale from 1 to 99.
        /// </summary>
        [CapID(CapIDs.IMGCAP_JPEGQUALITY)]
        public int JPEGQuality
        {
            get
            {
                if (m_clsImager == null)
                    return m_nJPEGQuality;
                // Range 1 to 99, as documented above. The device decides whether an out-of-range
                // value is rejected.
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40001);
            }
            set
            {
                if (m_clsImager == null)
                    m_nJPEGQuality = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40001, value);
            }
        }

        /// <summary>
        /// Gets or sets the image file size in bytes. Use this property to set the size you require for your picture.
        /// </summary>
        [CapID(CapIDs.IMGCAP_JPEGSIZE)]
        public int JPEGSize
        {
            get
            {
                if (m_clsImager == null)
                    return m_nJPEGSize;
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40002);
            }
            set
            {
                if (m_clsImager == null)
                    m_nJPEGSize = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40002, value);
            }
        }

        /// <summary>
        ///  Gets or sets a rectangular boundary within which the image is cropped before being saved to the file. 
        /// The rectangular boundary defines the origin (x- and y-coordinates), width, and height of the cropped image.
        /// </summary>
        public System.Drawing.Rectangle CropRect 
        {
            // Reads all four crop values from the device and also refreshes the cached fields.
            // Each read is a separate native call, so a failure partway leaves the cache partly
            // updated before the exception.
            get 
            {
                if (m_clsImager != null)
                {
                    m_nCropX = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40003);
                    m_nCropY = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40004);
                    m_nCropWidth = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40005);
                    m_nCropHeight = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40006);
                }

                return new System.Drawing.Rectangle(m_nCropX, m_nCropY, m_nCropWidth, m_nCropHeight);
            }
            // The cached fields are updated before the device writes. If one write throws, the
            // fields already hold the new rectangle while the device may hold a mix of old and new
            // values. Writes go in the order X, Y, width, height.
            set 
            {
                m_nCropX = value.X;
                m_nCropY = value.Y;
                m_nCropWidth = value.Width;
                m_nCropHeight = value.Height;

                if (m_clsImager != null)
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40003, m_nCropX);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40004, m_nCropY);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40005, m_nCropWidth);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40006, m_nCropHeight);
                }
            }
        }
        
        /// <summary>
        /// Indicates whether the size and shape of the input image is to be the same as the viewfinder capture.
        /// </summary>
        [CapID(CapIDs.IMGCAP_MATCHVFCAPCROP)]
        public bool MatchVFCrop
        {
            get
            {
                if (m_clsImager == null)
                    return m_bMatchVFCrop;
                // The device stores booleans as DWORD values: any nonzero value reads as true, and
                // writes always send 1 or 0.
                return (0 != IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40007));
            }
            set
            {
                if (m_clsImager == null)
                    m_bMatchVFCrop = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40007, (value ? 1 : 0));
            }
        }
        
        /// <summary>
        /// Indicates whether the image should be flipped along the horizontal axis.
        /// </summary>
        [CapID(CapIDs.IMGCAP_FLIPHORIZONTAL)]
        public bool FlipHorizontal
        {
            get
            {
                if (m_clsImager == null)
                    return m_bFlipHorizontal;
                return (0 != IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40008));
            }
            set
            {
                if (m_clsImager == null)
                    m_bFlipHorizontal = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40008, (value ? 1 : 0));
            }
        }

        /// <summary>
        /// Indicates whether the image should be flipped along the vertical axis.
        /// </summary>
        [CapID(CapIDs.IMGCAP_FLIPVERTICAL)]
        public bool FlipVertical
        {
            get
            {
                if (m_clsImager == null)
                    return m_bFlipVertical;
                return (0 != IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40009));
            }
            set
            {
                if (m_clsImager == null)
                    m_bFlipVertical = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40009, (value ? 1 : 0));
            }
        }

        /// <summary>
        /// Indicates whether the output image should be rotated in multiples of 90 degrees.
        /// </summary>
        [CapID(CapIDs.IMGCAP_ROTATE)]
        public int Rotate
        {
            get
            {
                if (m_clsImager == null)
                    return m_nRotate;
                // A raw integer passed through unchanged. This class does not check for multiples
                // of 90.
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40010);
            }
            set
            {
                if (m_clsImager == null)
                    m_nRotate = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40010, value);
            }
        }
        
        /// <summary>
        /// Indicates whether the output image should be negative of the picture taken.
        /// </summary>
        [CapID(CapIDs.IMGCAP_NEGATIVE)]
        public bool Negative
        {
            get
            {
                if (m_clsImager == null)
                    return m_bNegative;
                return (0 != IMGMarshal.GetCapCurrValue(m_clsImager.Handle, 40011));
            }
            set
            {
                if (m_clsImager == null)
                    m_bNegative = value;
                else
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, 40011, (value ? 1 : 0));
            }
        }
    }
}
