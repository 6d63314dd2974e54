using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;

using System.Windows.Forms;
using System.Drawing;

namespace Symbol.Imaging
{
	/// <summary>
	/// Contains the methods to control viewfinder.
	/// </summary>
	public class Viewfinder
	{
		[DllImport("Coredll.dll")]
		static extern IntPtr GetCapture();

		/// <summary>
		/// This is the window handle that receives the preview. It stays zero until Start(Control)
		/// has run, and the internal Start() checks it.
		/// </summary>
		private IntPtr hVF = IntPtr.Zero;

		Imager m_clsImager;
		bool m_bStarted = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="imager">Indicates the imager</param>
		public Viewfinder(Imager imager)
		{
			if(imager == null)
			{
				throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");
			}
			m_clsImager	= imager;
			m_bStarted	= false;
		}
		/// <summary>
		/// Gets or sets the area that will be cropped
		/// </summary>
		/// 
		public Rectangle CropRect
		{
			get 
			{
				int nLeft = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_LEFT);
                           	// Each edge is read by a separate call, so the rectangle is not read
                           	// atomically.
                           	int nTop = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_TOP);
                    		int nWidth = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_WIDTH);
                    		int nHeight = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_HEIGHT);

                    		return new Rectangle(nLeft, nTop, nWidth, nHeight);
			}
   			set
			{
				// The four values are written one by one. If a later call fails, the earlier edges
				// have already been applied.
				IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_LEFT, value.X);
                    		IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_TOP, value.Y);
                    		IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_WIDTH, value.Width);
                    		IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPRECT_HEIGHT, value.Height);

			}
		}

		/// <summary>
        /// Gets or sets the cropping style.
        /// </summary>
        [CapID(CapIDs.VFCAP_CROPSTYLE)]
		public CropStyles CropStyle
		{
			get
			{
				return (CropStyles) IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPSTYLE);
			}
			set
			{
				IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_CROPSTYLE, (int)value);
			}
		}

		/// <summary>
 		/// Gets or sets whether to FixAspectRatio to True/False
		/// </summary>
        [CapID(CapIDs.VFCAP_FIXASPECTRATIO)]
        public bool FixAspectRatio
        {
			get
            {
                // Any nonzero value counts as true.
                return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FIXASPECTRATIO) == 0 ? false : true;
            }
            set
            {
                IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FIXASPECTRATIO, value ? 1 : 0);
            }
        }

		/// <summary>
		/// Gets the frame per second in the current mode.
		/// </summary>
        [CapID(CapIDs.VFCAP_FRAMERATE)]
		public int FrameRate
		{
			get
			{
				return IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_FRAMERATE);
			}
		}

		/// <summary>
		/// Gets whether the imager is started.
		/// </summary>
		public bool IsStarted
		{
			get
			{
				return (m_bStarted);
			}
		}

		/// <summary>
		/// Starts the viewfinder
		/// </summary>
		/// <param name="control">The control to be used as a viewfinder to display the image.</param>
		public void Start(Control control)
		{
			// A second call while running is ignored, even with a different control. Call Stop
			// first to move the preview to another control.
			if(m_bStarted)
			{
				return;
			}

			// Setting Capture and then calling GetCapture yields the control's native window
			// handle. Capture is released at once so the control keeps normal mouse input.
			control.Capture = true;
			hVF = GetCapture();
			control.Capture = false;

			// Set the viewfinder size
			IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_WIDTH, control.Width);
			// The size and the window handle are set before the viewfinder starts, so the preview
			// starts with this control's bounds.
			IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_HEIGHT, control.Height);

			// Set the window handle of the viewfinder
			IMGMarshal.SetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VFCAP_HWND, (int)hVF);

			// start the viewfinder
			IMGMarshal.StartViewfinder(m_clsImager.Handle);
			m_bStarted = true;
		}

		/// <summary>
		/// Restarts the preview in the window handle kept from the last Start(Control). It does
		/// nothing if that method never ran.
		/// </summary>
		internal void Start()
		{
			if(hVF != IntPtr.Zero)
			{
				IMGMarshal.StartViewfinder(m_clsImager.Handle);
				m_bStarted = true;
			}
		}

		/// <summary>
		/// Stops the viewfinder
		/// </summary>
		public void Stop()
		{
			// Calling Stop when the viewfinder is not running has no effect.
			if(m_bStarted)
			{
				IMGMarshal.StopViewfinder(m_clsImager.Handle);
				m_bStarted = false;
			}
		}
	}
}
