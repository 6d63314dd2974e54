using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Symbol.Imaging2.Design
{
	/// <summary>
	/// Imaging2 class provides the way to control the Imaging2.dll.
	/// </summary>
	public class Imaging2 : Component
	{
		#region " Constructors "
		/// <summary>
		/// Defaults are the first available device, imager off, and no native instance until
		/// EnableImager is set true at run time.
		/// </summary>
		public Imaging2()
		{
			pDeviceType = DEVICETYPES.FIRSTAVAILABLE;
			pbEnableImager = false;
			pImaging2 = null;
			pConfig = new Config();
		}
		#endregion

		#region "MANAGED PUBLIC METHODS"
		/// <summary>
		/// Gets the imager object of type Imaging2.
		/// </summary>
		public Symbol.Imaging2.Imaging2 GetImaging2() {
			return pImaging2;
		}
		#endregion

		#region "CALLBACKS"
        public delegate void StatusEventHandler(object sender, StatusData imagingStatus);

        public delegate void CaptureEventHandler(object sender, ImageData imageData);

		private event StatusEventHandler OnStatusEvent;

		/// <summary>
		/// This event is called whenever any status event is generated.
		/// </summary>
		public event StatusEventHandler OnStatus {
			add {
				OnStatusEvent += value;
			}
			remove {
				OnStatusEvent -= value;
			}
		}

		private event CaptureEventHandler OnCaptureEvent;

		/// <summary>
		/// This event is called when the image has been captured.
		/// </summary>
		public event CaptureEventHandler OnCapture {
			add {
				OnCaptureEvent += value;
			}
			remove {
				OnCaptureEvent -= value;
			}
		}

		#endregion
		#region "MANAGED PUBLIC PROPERTIES"
		/// <summary>
		/// Gets the configuration objects.
		/// </summary>
		public Config Config {
			get {
				return pConfig;
			}
		}
		
		/// <summary>
		/// Gets/Sets to enable the imager.
		/// </summary>
		public bool EnableImager {
			get {
                return pbEnableImager;
			}
			set {
				// Assigning the current value again does nothing, so a repeated true never creates
				// a second native imager.
				if (value != pbEnableImager) {
					pbEnableImager = value;

					// Don't perform the following in design mode
					if (this.Site != null && this.Site.DesignMode) {
						return;
					}

					// Do imaging
					try {
						if (value) {
							Enable();
						}
						else {
							Disable();
						}
                    }
                    catch {
						pbEnableImager = !value;
						throw;
					}
				}
			}
		}

		private void Enable() {
			// Triggers and image parameters are applied before the handlers are attached and
			// acquisition starts, so the first capture already uses them.
			pImaging2 = new Symbol.Imaging2.Imaging2(pDeviceType, "Symbol.Imaging2.Design.Resource");
			pImaging2.Config.Activators.Triggers = new Triggers[] { pConfig.Trigger };
			SetParameters();
			pImaging2.OnStatus += new Symbol.Imaging2.Imaging2.OnStatusHandler(myImaging2_OnStatus);
			pImaging2.OnCapture += new Symbol.Imaging2.Imaging2.OnCaptureHandler(myImaging2_OnCapture);
			// Config supplies a new Control by default, so this is skipped only when a caller sets
			// ViewFinder to null.
			if (pConfig.ViewFinder != null) {
				pImaging2.StartAcquisition(pConfig.ViewFinder);
			}
			// An empty name captures to memory. Any other name captures to that file.
			if (pConfig.ImageFileName != "") {
				pImaging2.CaptureImage(pConfig.ImageFileName, true);
			}
			else {
				pImaging2.CaptureImage();
			}
		}

		private void Disable() {
			// Does nothing when Enable never created an instance. Acquisition is stopped before
			// the viewfinder, then the instance is released.
			if (pImaging2 != null) {
				pImaging2.StopAcquisition();
				pImaging2.StopViewfinder();
				pImaging2.Dispose();
			}
		}
		private void SetParameters() {
			try {
				// A setting is pushed only when it differs from its "not set" marker (Default or
				// -1), so the device keeps its own value otherwise. The first failure goes to
				// EnableImager's caller, and the settings after it are not applied.
				if (pConfig.ImageFormat.FileFormat != FileFormats.Default) {
					pImaging2.Config.ImageCapability.FileFormat.Value = (Symbol.Imaging2.FileFormats)pConfig.ImageFormat.FileFormat;
				}
				if (pConfig.ImageFormat.FlipHorizontal != BOOL_VALUES.Default) {
					// The enum is converted through int: zero gives false and any nonzero value
					// gives true.
					pImaging2.Config.ImageCapability.FlipHorizontal.Value = Convert.ToBoolean((int)pConfig.ImageFormat.FlipHorizontal);
				}
				if (pConfig.ImageFormat.FlipVertical != BOOL_VALUES.Default) {
					pImaging2.Config.ImageCapability.FlipVertical.Value = Convert.ToBoolean((int)pConfig.ImageFormat.FlipVertical);
				}
				if (pConfig.ImageFormat.JPEGQuality != -1) {
					pImaging2.Config.ImageCapability.JpegQuality.Value = pConfig.ImageFormat.JPEGQuality;
				}
				if (pConfig.ImageFormat.JPEGSize != -1) {
					pImaging2.Config.ImageCapability.JpegSize.Value = pConfig.ImageFormat.JPEGSize;
				}
                if (pConfig.ImageFormat.Negative != BOOL_VALUES.Default)
                {
					pImaging2.Config.ImageCapability.Negative.Value = Convert.ToBoolean((int)pConfig.ImageFormat.Negative);
				}
			}
			catch { throw; }
		}
		#endregion
		#region "CALLED CALLBACKS"
		/// <summary>
		/// Subscribers are told first. On UNFREEZE, while the imager is enabled, another capture is
		/// requested, which keeps captures repeating.
		/// </summary>
		private void myImaging2_OnStatus(StatusData statusData) {
			if (OnStatusEvent != null) {
				OnStatusEvent(this, statusData);
			}
			if (statusData.EventType == STATUSEVENTTYPES.UNFREEZE) {
				if (pbEnableImager == true) {
					if (pConfig.ImageFileName != "") {
						pImaging2.CaptureImage(pConfig.ImageFileName, true);
					}
					else {
						pImaging2.CaptureImage();
					}
				}
			}
		}

		private void myImaging2_OnCapture(ImageData imageData) {
			if (OnCaptureEvent != null) {
				OnCaptureEvent(this, imageData);
			}
		}
		#endregion

		#region "MANAGED PUBLIC PROPERTIES"
		/// <summary>
		/// Returns or sets the device to be used.
		/// </summary>
		public DEVICETYPES DeviceType {
			get {
				return pDeviceType;
			}
			set {
				pDeviceType = value;
			}
		}
		#endregion

		#region " Global Variable Declarations "

		private ImageData imageData;
		private DEVICETYPES pDeviceType;
		private Symbol.Imaging2.Imaging2 pImaging2 = null;
		private Config pConfig = null;
		bool pbEnableImager = false;
        #endregion
	}
}
