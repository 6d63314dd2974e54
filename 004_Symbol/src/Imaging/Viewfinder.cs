using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// Provides access to the ViewFinder in an imaging device.
    /// </summary>
    /// <remarks>
    /// The viewfinder acts as a preview monitor while aiming the imager at what
    /// is to be captured. To access the viewfinder, you must first acquire an
    /// <see cref="Imager">Imager</see> object for the device.
    /// </remarks>
    public class Viewfinder
    {
        [DllImport("Coredll.dll")] 
        private static extern IntPtr GetCapture();

        private IntPtr hVF = IntPtr.Zero;
        private Imager m_clsImager;
        private bool m_bStarted;

        /// <summary>
        /// Instantiates an imager viewfinder object.
        /// </summary>
        /// <param name="imager">An instance of the imager object to which to
        /// attach a viewfinder to.</param>
        /// <remarks>
        /// You must instantiate a viewfinder by supplying a valid instance of an
        /// imager object to the constructor.
        /// </remarks>
        public Viewfinder(Imager imager)
        {
            if (imager == null)
            {
                throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
            }

            m_clsImager = imager;
            m_bStarted = false;
        }

        /// <summary>
        /// Gets or sets the rectangle used for cropping the ViewFinder image.
        /// </summary>
        public Rectangle CropRect
        {
            get
            {
                // Each edge is a separate device call, so the rectangle is not read atomically.
                int x = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPX);
                int y = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPY);
                int width = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPWIDTH);
                int height = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPHEIGHT);
                return new Rectangle(x, y, width, height);
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPX, value.X);
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPY, value.Y);
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPWIDTH, value.Width);
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPHEIGHT, value.Height);
            }
        }

        /// <summary>
        /// Gets or sets the crop style of the viewfinder image.
        /// </summary>
        [Symbol.Imaging.CapID(Symbol.Imaging.CapIDs.VFCAP_CROPSTYLE)] 
        public CropStyles CropStyle
        {
            get
            {
                return (CropStyles)IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPSTYLE);
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPSTYLE, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the flag that indicates whether the viewfinder maintains the original image aspect
        /// ratio.
        /// </summary>
        /// <remarks>
        /// This value is used in conjunction with the size of the control supplied when a
        /// viewfinder is started. When set to true, the aspect ratio of the image will be maintained based
        /// on the supplied control's width and height -and- the width and height of the device image.
        /// If false, the viewfinder image may be clipped if the aspect ratio between the
        /// supplied control and image do not match exactly.
        /// </remarks>
        [Symbol.Imaging.CapID(Symbol.Imaging.CapIDs.VFCAP_FIXASPECTRATIO)] 
        public bool FixAspectRatio
        {
            get
            {
                return (IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FIXASPECTRATIO) == 0) ? false : true;
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FIXASPECTRATIO, value ? 1 : 0);
            }
        }

        /// <summary>
        /// Gets the viewfinder frame rate.
        /// </summary>
        [Symbol.Imaging.CapID(Symbol.Imaging.CapIDs.VFCAP_FRAMERATE)] 
        public int FrameRate
        {
            get
            {
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FRAMERATE);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the viewfinder is started.
        /// </summary>
        public bool IsStarted
        {
            get { return m_bStarted; }
        }

        /// <summary>
        /// Provides a means to start the viewfinder and use it on a
        /// windows-based application. For use with desktop .NET applications
        /// only.
        /// </summary>
        /// <param name="control">Supplied windows control (e.g. picture box,
        /// panel, etc.) where the viewfinder is to be located within the
        /// application.</param>
        public void Start(Control control)
        {
            // A second Start is ignored, so a resized control is only picked up after Stop and
            // Start.
            if (m_bStarted)
                return;
            // Taking mouse capture briefly is how the control's native window handle is obtained
            // through GetCapture.
            control.Capture = true;
            hVF = GetCapture();
            control.Capture = false;

            // Set the desired size of the viewfinder
            IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_WINWIDTH, control.Width);
            IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_WINHEIGHT, control.Height);

            // The window handle is passed as an int capability value.
            IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VFCAP_WINHANDLE, (int)hVF.ToInt64());

            // Start the viewfinder
            IMGMarshal.StartViewfinder(m_clsImager.Handle);

            m_bStarted = true;
        }

        /// <summary>
        /// Restarts with the window from an earlier public Start. It does nothing if no window was
        /// ever captured.
        /// </summary>
        internal void Start()
        {
            if (hVF != IntPtr.Zero)
            {
                IMGMarshal.StartViewfinder(m_clsImager.Handle);
                m_bStarted = true;
            }
        }
        /// <summary>
        /// Stops the viewfinder and releases the window.
        /// </summary>
        public void Stop()
        {
            // Stop is idempotent; hVF is kept so the internal Start can resume later.
            if (!m_bStarted)
                return;

            // Stop the VF
            IMGMarshal.StopViewfinder(m_clsImager.Handle);
            m_bStarted = false;
        }
    }
}
