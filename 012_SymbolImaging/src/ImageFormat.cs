/*
 * Exposes the output-image settings of one Imager as properties, each tied to a driver capability
 * ID. When an Imager is held, a setter passes the value through IMGMarshal.SetCapCurrValue and a
 * getter reads it with IMGMarshal.GetCapCurrValue on the imager's Handle. Every access is
 * therefore a native call, and a failing result code surfaces as an OperationFailureException.
 * When no Imager is held, the value lives only in the matching internal field. Booleans cross to
 * the driver as 1 or 0, and the crop rectangle is split into four separate capabilities.
 */
using System;
using System.Drawing;

namespace Symbol.Imaging
{
    #region Image Format
    public class ImageFormat
    {
        /// <summary>
        /// Set only in the constructor. Its Handle is passed to every IMGMarshal call, so the
        /// imager must still be open whenever a property is used.
        /// </summary>
        private Imager m_clsImager;

        /// <summary>
        /// These internal backing fields are reachable elsewhere in this assembly. The scalar ones
        /// are read or written only on the branch taken when no imager is held. The crop fields are
        /// also refreshed from the driver by CropRect.
        /// </summary>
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
        /// Binds these settings to the given imager for the object's whole lifetime, since no code
        /// shown here replaces m_clsImager afterwards.
        /// </summary>
        public ImageFormat(Imager imager)
        {
            if (imager == null)
            {
                // Throw InvalidUsageException if the imager instance is null.
                throw new Symbol.Exceptions.InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
        }


        /// <summary>
        /// Sets/gets file format
        /// </summary>
        [CapID(CapIDs.IMGCAP_FILEFORMAT)]
        public FileFormats FileFormat
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_fileFormat = value;
                }
                else
                {
                    // The enum is sent as its underlying int. The driver decides which values it
                    // accepts, and a rejected one throws from inside IMGMarshal.
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FILEFORMAT, (int)value);
                }
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_fileFormat;
                }
                else
                {
                    // The raw int is cast back without a check, so a number the enum does not name
                    // still comes back as a FileFormats holding that number.
                    return (FileFormats)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FILEFORMAT);
                }                
            }
        }

        /// <summary>
        /// Sets/gets quality of the JPEG image
        /// </summary>
        [CapID(CapIDs.IMGCAP_JPEGQUALITY)]
        public Int32 JPEGQuality
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_nJPEGQuality = value;
                }
                else
                {
                    // No range check is made here; the value goes straight to the JPEG quality
                    // capability, and only the driver's result code can reject it.
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_JPEGQUALITY, value);
                }                
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_nJPEGQuality;
                }
                else
                {
                    return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_JPEGQUALITY);
                }  
            }
        }

        /// <summary>
        /// Sets/gets JPEG file size
        /// </summary>
        [CapID(CapIDs.IMGCAP_JPEGSIZE)]
        public Int32 JPEGSize
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_nJPEGSize = value;
                }
                else
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_JPEGSIZE, value);
                }  
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_nJPEGSize;
                }
                else
                {
                    // Each get is a fresh native query; nothing is cached on this branch, so two
                    // reads can differ if the driver changes the value in between.
                    return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_JPEGSIZE);
                }  
            }
        }

        /// <summary>
        /// Sets/gets crop rectangle
        /// </summary>
        public Rectangle CropRect
        {
            set
            {
                // The fields are updated before any driver call, so they hold the new rectangle
                // even if a later native call throws.
                m_nCropX = value.X;
                m_nCropY = value.Y;
                m_nCropWidth = value.Width;
                m_nCropHeight = value.Height;

                if (m_clsImager != null)
                {
                    // These are four separate native sets in the order X, Y, width, height. If one
                    // throws, the ones before it stay applied and the rest are skipped. For
                    // example, a failure on width leaves X and Y changed but width and height as
                    // they were.
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_X, m_nCropX);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_Y, m_nCropY);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_WIDTH, m_nCropWidth);
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_HEIGHT, m_nCropHeight);  
                }
            }
            get
            {
                if (m_clsImager != null)
                {
                    // Reads each edge afresh from the driver and overwrites the cached fields, so
                    // the result reflects the driver's current values rather than the last
                    // rectangle assigned.
                    m_nCropX = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_X);
                    m_nCropY = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_Y);
                    m_nCropWidth = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_WIDTH);
                    m_nCropHeight = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_CROP_HEIGHT);
                }

                // With no imager held, this returns the last rectangle assigned, or (0, 0, 0, 0)
                // if none has been assigned.
                return new Rectangle(m_nCropX, m_nCropY, m_nCropWidth, m_nCropHeight);
            }
        }

        /// <summary>
        /// Sets/gets crop rectangle to match the viewfinder
        /// </summary>
        [CapID(CapIDs.IMGCAP_MATCHVFCAPCROP)]
        public Boolean MatchVFCrop
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_bMatchVFCrop = value;
                }
                else
                {
                    // True is sent as 1 and false as 0, the same encoding used by FlipHorizontal,
                    // FlipVertical and Negative.
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_MATCHVFCAPCROP, ((value == true) ? 1 : 0));
                } 
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_bMatchVFCrop;
                }
                else
                {
                    // Any nonzero value read back counts as true, so a driver value of 2 returns
                    // true just as 1 does.
                    return ((IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_MATCHVFCAPCROP) == 0) ? false : true);
                } 
            }
        }

        /// <summary>
        /// Sets/gets a flag to flip the image horizontally (mirror image)
        /// </summary>
        [CapID(CapIDs.IMGCAP_FLIPHORIZONTAL)]
        public Boolean FlipHorizontal
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_bFlipHorizontal = value;
                }
                else
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FLIPHORIZONTAL, ((value == true) ? 1 : 0));
                } 
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_bFlipHorizontal;
                }
                else
                {
                    return ((IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FLIPHORIZONTAL) == 0) ? false : true);
                } 
            }
        }

        /// <summary>
        /// Sets/gets a flag to flip the image vertically
        /// </summary>
        [CapID(CapIDs.IMGCAP_FLIPVERTICAL)]
        public Boolean FlipVertical
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_bFlipVertical = value;
                }
                else
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FLIPVERTICAL, ((value == true) ? 1 : 0));
                } 
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_bFlipVertical;
                }
                else
                {
                    return ((IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_FLIPVERTICAL) == 0) ? false : true);
                } 
            }
        }

        /// <summary>
        /// Sets/gets a flag to rotate the image by 90, 180, OR 270 degrees
        /// </summary>
        [CapID(CapIDs.IMGCAP_ROTATE)]
        public Int32 Rotate
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_nRotate = value;
                }
                else
                {
                    // The angle goes to the driver unchecked, so which values are accepted depends
                    // on the driver's result code.
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_ROTATE, value);
                } 
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_nRotate;
                }
                else
                {
                    return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_ROTATE);
                } 
            }
        }

        /// <summary>
        /// Sets/gets a flag to present the image in its negative form
        /// </summary>
        [CapID(CapIDs.IMGCAP_NEGATIVE)]
        public Boolean Negative
        {
            set
            {
                if (m_clsImager == null)
                {
                    m_bNegative = value;
                }
                else
                {
                    IMGMarshal.SetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_NEGATIVE, ((value == true) ? 1 : 0));
                } 
            }

            get
            {
                if (m_clsImager == null)
                {
                    return m_bNegative;
                }
                else
                {
                    return ((IMGMarshal.GetCapCurrValue(m_clsImager.Handle, CapIDs.IMGCAP_NEGATIVE) == 0) ? false : true);
                } 
            }
        }
    }
    #endregion
}
