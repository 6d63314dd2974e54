using System;
using System.Drawing;
using Symbol;
using Symbol.Exceptions;
using Symbol.Generic;

namespace Symbol.Imaging 
{
	/// <summary>
	/// Owns one native imager handle, opened in the constructor and closed by Dispose or the
	/// finalizer; the helper objects all take this instance and reach the device through Handle.
	/// </summary>
	public class Imager : IDisposable
	{
	#region Public Methods 
		/// <summary>
		/// Throws OperationFailureException with result -1 unless the device is an Imaging.Device;
		/// the handle is opened before any helper object is built, since they use it.
		/// </summary>
		public Imager (Symbol.Generic.Device device)
		{
			// Is this an imaging device?
			if (!(device is Imaging.Device))
				throw new OperationFailureException("Invalid device!", -1);

			// Get a handle to the imager
			m_hImager = IMGMarshal.OpenImager(device.DeviceName);

			// Create object to find viewfinder
			m_clsViewfinder = new Viewfinder(this);

			// Create the image format object
			m_clsImageFormat = new ImageFormat(this);

			// Create device parameters object
			m_clsDevParams = new DeviceParams(this);

			// Create acquisition parameters object
			m_clsAcqParams = new AcquisitionParams(this);

			// Create capabilities object
			m_clsCaps = new Capabilities(this);

			// Create version object
			m_clsVersion = new Version(this);

			// Set the acquisition indicator to false
			m_bStarted = false;
		}

		/// <summary>
		/// Runs only if Dispose was never called, because Dispose suppresses finalization.
		/// </summary>
		~Imager ()
		{
			Dispose();
		}
	#endregion

	#region Properties
		public Viewfinder Viewfinder
		{
			get { return m_clsViewfinder; }
		}

		public ImageFormat ImageFormat 
		{
			get { return m_clsImageFormat; }
		}

		public DeviceParams DevParams
		{
			get { return m_clsDevParams; }
		}

		public AcquisitionParams AcqParams 
		{
			get { return m_clsAcqParams; }
		}

		public Capabilities Capabilities
		{
			get { return m_clsCaps; }
		}

		public Version Version
		{
			get { return m_clsVersion; }
		}

		public bool IsStarted
		{
			get { return m_bStarted; }
		}

		/// <summary>
		/// Raw native handle shared with the helper objects; it is IntPtr.Zero once the imager has
		/// been disposed.
		/// </summary>
		internal IntPtr Handle
		{
			get { return m_hImager; }
		}
	#endregion

	#region Public Methods
		/// <summary>
		/// Repeated calls are no-ops while started; the flag is set only after the native start
		/// returns, so a throwing start leaves IsStarted false.
		/// </summary>
		public void StartAcquisition()
		{
			// Start the acquisition process (if it hasn't already)
			if (!m_bStarted)
			{
				IMGMarshal.StartAcquisition(m_hImager);
				m_bStarted = true;
			}
		}

		/// <summary>
		/// Mirrors StartAcquisition: the flag is cleared only after the native stop returns without
		/// throwing.
		/// </summary>
		public void StopAcquisition()
		{
			// Stop the acquisition process (if it hasn't already)
			if (m_bStarted)
			{
				IMGMarshal.StopAcquisition(m_hImager);
				m_bStarted = false;
			}
		}

		/// <summary>
		/// Not guarded by IsStarted; any native failure surfaces from the marshal call.
		/// </summary>
		public System.IO.MemoryStream GetImage()
		{
			return IMGMarshal.GetImage(m_hImager);
		}

		public void Lock()
		{
			IMGMarshal.LockImager(m_hImager);
		}

		public void Unlock()
		{
			IMGMarshal.UnlockImager(m_hImager);
		}

		/// <summary>
		/// Builds a fresh ImageFormat from the values last applied; each group of capabilities is
		/// read in its own try block, so an unsupported one leaves its fields at their defaults
		/// while the other groups are still filled.
		/// </summary>
		public ImageFormat GetLastImageFormat()
		{
			ImageFormat imageFormat = new ImageFormat(this);

			// The following capabilities are optional, so we'll check it but
			// won't worry about throwing an exception if it's unsupported.
			try
			{
				// Get the image crop rect
				int nCropX = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_CROPX);
				int nCropY = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_CROPY);
				int nCropCX = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_CROPWIDTH);
				int nCropCY = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_CROPHEIGHT);
				// The crop rectangle is set only when all four values were read; one unsupported
				// value leaves the whole rectangle untouched.
				imageFormat.CropRect = new Rectangle(nCropX, nCropY, nCropCX, nCropCY);
			
			}
			catch (OperationFailureException ex)
			{
				// Only E_IMG_CAPNOTSUPPORTED is swallowed; every other failure propagates, with
				// its stack trace reset by "throw ex".
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}
			
			// Determine the image file format
			try
			{
				imageFormat.m_fileFormat = (FileFormats) IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_FILEFORMAT);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			// Unsupported capabilities are skipped; any other failure is rethrown.
			try
			{
				// Is flip horizontal enabled?
				imageFormat.m_bFlipHorizontal = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_FLIPHORIZONTAL) == 0) ? false : true;
	
				// Is flip vertical enabled?
				imageFormat.m_bFlipVertical = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_FLIPVERTICAL) == 0) ? false : true;

				// Is negative image enabled?
				imageFormat.m_bNegative = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_NEGATIVE) == 0) ? false : true;
	
				// What is the rotate value?
				imageFormat.m_nRotate = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_ROTATE);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			// The JPEG ones are optional
			try
			{
				// Determine the JPEG quality setting
				imageFormat.m_nJPEGQuality = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_JPEGQUALITY);
	
				// Determine the JPEG image size
				imageFormat.m_nJPEGSize = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.IMGCAP_JPEGSIZE);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			return imageFormat;

		}

		/// <summary>
		/// Same pattern as GetLastImageFormat: independent groups, each skipped as a whole if any
		/// capability in it is unsupported.
		/// </summary>
		public AcquisitionParams GetLastAcqParams()
		{
			AcquisitionParams acqParams = new AcquisitionParams(this);

			// The following capabilities are optional, so we'll check it but
			// won't worry about throwing an exception if it's unsupported.
			try
			{
				// Determine the aiming state
				acqParams.m_bAiming = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_AIMING) == 0) ? false : true;

				// Determine the aiming mode
				acqParams.m_nAiming = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_AIMING);

			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			// Unsupported capabilities are skipped; any other failure is rethrown.
			try 
			{
				// Determine the exposure value
				acqParams.m_nExposureTime = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_EXPOSURETIME);

				// Determine the analog gain
				acqParams.m_nAnalogGain = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_GAINANALOG);

				// Determine the digital gain
				acqParams.m_nDigitalGain = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_GAINDIGITAL);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}
		
			// Get the focus length parameter
			try
			{
				acqParams.m_nFocusLength = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_FOCUSLENGTH);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			// Determine the lamp state
			try
			{
				acqParams.m_bLampOn = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_LAMPSTATE) == 0) ? false : true;
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			// Determine auto-exposure settings
			try
			{
				// Brightness, frame skip and settle are skipped together with the auto-exposure
				// flag if any one of them is unsupported.
				acqParams.m_bAutoExposure = (IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_AUTOEXPOSURE) == 0) ? false : true;
				acqParams.AutoExposureSettings.m_nBrightness = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_BRIGHTNESS);
				acqParams.AutoExposureSettings.m_nFrameSkip = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_AEFRAMESKIP);
				acqParams.AutoExposureSettings.m_nSettle = IMGMarshal.GetCapImgAcqValue(m_hImager, (int) CapIDs.ACQCAP_AESETTLE);
			}
			catch (OperationFailureException ex)
			{
				if (ex.Result != (int) IMGResults.E_IMG_CAPNOTSUPPORTED)
					throw ex;
			}

			return acqParams;
		}
	#endregion

		/// <summary>
		/// Close errors are swallowed and the handle is always zeroed, so a second call never
		/// closes it again.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (m_hImager != IntPtr.Zero)
			{
				try
				{
					IMGMarshal.CloseImager(m_hImager);
				}
				catch
				{
				}
				finally
				{
					m_hImager = IntPtr.Zero;
				}

			}
	
			m_bDisposed = true;
		}

		/// <summary>
		/// Guarded by m_bDisposed so repeated calls do nothing.
		/// </summary>
		public void Dispose()
		{
			if (!m_bDisposed)
			{ 
				Dispose(true);

				GC.SuppressFinalize(this);
			}
		}

	#region Private Members
		// Handle to the imager object
		private IntPtr m_hImager;

		// The viewfinder object
		private Viewfinder m_clsViewfinder;

		// The image format object
		private ImageFormat m_clsImageFormat;

		// The device parameters object
		private DeviceParams m_clsDevParams;

		// The acquisition parmameters object
		private AcquisitionParams m_clsAcqParams;

		// The capabilities object
		private Capabilities m_clsCaps;

		// The version object
		private Version m_clsVersion;

		// Keeps track of whether or not we've started acquiring
		private bool m_bStarted;

		/// <summary>
		/// Set once Dispose(bool) has run; it is never cleared.
		/// </summary>
		private bool m_bDisposed;
	#endregion
	}
}
