using System.Windows.Forms;

namespace Symbol.Imaging2.Design
{
	/// <summary>
	/// This class provides the configuration properties used to control imaging.
	/// </summary>	
	public class Config
	{
		/// <summary>
		/// Created once and exposed without a setter, so callers change its properties instead of
		/// replacing it.
		/// </summary>
		private ImageFormats pImageFormatParams;
		private Control pViewFinder;
		/// <summary>
		/// An empty string means capture to memory, because Imaging2 compares against "" to choose
		/// the target.
		/// </summary>
		private string privateImageFileName = "";
		/// <summary>
		/// Defaults to all triggers. Enable wraps this single value in a one-element array.
		/// </summary>
		private Triggers privateDeviceIdForTrigger = Triggers.ALLTRIGGERS;

		internal Config()
		{
			pImageFormatParams = new ImageFormats();
			// The default viewfinder is a new Control with no parent. Set ViewFinder to null to
			// skip starting acquisition.
			pViewFinder = new Control();            
		}

        #region "MANAGED PUBLIC PROPERTIES"
		/// <summary>
		/// Specifies the ImageFormat params.
		/// </summary>
		public ImageFormats ImageFormat {
			get {
				return pImageFormatParams;
			}
		}

		/// <summary>
		/// Specifies the viewfinder control.
		/// </summary>
		public System.Windows.Forms.Control ViewFinder {
			get {
				return pViewFinder;
			}
			set {
				pViewFinder = value;
			}
		}

		/// <summary>
		/// This file will be used to store the capture image.
		/// </summary>
		public string ImageFileName {
			get {
				return privateImageFileName;
			}
			set {
				privateImageFileName = value;
			}
		}

		/// <summary>
		/// Specifies the Trigger button to be used for snap image.
		/// </summary>
		public Triggers Trigger {
			get {
				return privateDeviceIdForTrigger;
			}
			set {
				privateDeviceIdForTrigger = value;
			}
		}
		#endregion
	}	

	/// <summary>
	/// Available image format parameters.
	/// Note that not all the cameras will support all the directFormatParams.
	/// Eg. FlipHorizontal, FlipVertical, Negate
	/// </summary>
	public class ImageFormats
	{
		/// <summary>
		/// Default and -1 mean "leave the device setting alone", and Imaging2 skips any field still
		/// holding them.
		/// </summary>
		private FileFormats privateFileFormat = FileFormats.Default;
		private int privateJPEGQuality = -1;
		private int privateJPEGSize = -1;
		private BOOL_VALUES privateFlipHorizontal = BOOL_VALUES.Default;
		private BOOL_VALUES privateFlipVertical = BOOL_VALUES.Default;
		private BOOL_VALUES privateNegetive = BOOL_VALUES.Default;

		/// <summary>
		/// Sets a file format of the image.
		/// </summary>
		public FileFormats FileFormat {
			get {
				return privateFileFormat;
			}
			set {
				privateFileFormat = value;
			}
		}

		/// <summary>
		/// Sets the quality of an image compressed in JPEG format based on a scale from 1 to 100.<br></br><br></br>
		/// Supports only JPEG image formats.
		/// </summary>
		public int JPEGQuality {
			// Not range-checked here. Any value other than -1 is passed to the device as is.
			get {
				return privateJPEGQuality;
			}
			set {
				privateJPEGQuality = value;
			}
		}

		/// <summary>
		/// Sets the image in HighRes or LowRes mode for JPEG image formats.<br></br><br></br>
		/// Supports only JPEG image formats.
		/// </summary>
		public int JPEGSize {
			// Not range-checked here. Any value other than -1 is passed to the device as is.
			get {
				return privateJPEGSize;
			}
			set {
				privateJPEGSize = value;
			}
		}

		/// <summary>
		/// Flip the capture image along an horizontal axis.<br></br><br></br>
		/// Supports some imaging devices.
		/// </summary>
		public BOOL_VALUES FlipHorizontal {
			get {
				return privateFlipHorizontal;
			}
			set {
				privateFlipHorizontal = value;
			}
		}

		/// <summary>
		/// Flip the capture image along an vertical axis.<br></br><br></br>
		/// Supports some imaging devices.
		/// </summary>
		public BOOL_VALUES FlipVertical {
			get {
				return privateFlipVertical;
			}
			set {
				privateFlipVertical = value;
			}
		}

		/// <summary>
		/// Sets whether to negate the image before capturing.<br></br><br></br>
		/// Supports some imaging devices.
		/// </summary>
		public BOOL_VALUES Negative {
			get {
				return privateNegetive;
			}
			set {
				privateNegetive = value;
			}
		}

	}
}
