namespace Symbol.Barcode
{
	using System;
	using System.Runtime.InteropServices;

#region Imager Structures

	/// <summary>
	/// Rectangle structure
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		/// <summary>
		/// Fields are marshalled in declaration order as four 32-bit signed integers, 16 bytes in
		/// all, so the order left, top, right, bottom must not change. MaxImageRect in DEVICE_INFO
		/// is laid out with this struct.
		/// </summary>
		internal int left;									/*  X-coordinate of upper left corner  */
		/// <summary>
		/// Reordering or retyping any field shifts every later field of DEVICE_INFO that follows
		/// MaxImageRect.
		/// </summary>
		internal int top;									/*  Y-coordinate of upper left corner  */
		/// <summary>
		/// Values are plain signed integers. Nothing here checks that right is not less than left.
		/// </summary>
		internal int right;									/*  X-coordinate of lower right corner  */
		/// <summary>
		/// Nothing here checks that bottom is not less than top, so code that derives a height from
		/// these fields should allow for a negative result.
		/// </summary>
		internal int bottom;								/*  Y-coordinate of lower right corner  */
	}

	/// <summary>
	/// Structure allocation/usage information
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct STRUCTURE_INFO
	{
		/// <summary>
		/// Every struct passed to the driver starts with this 8-byte header, so field offsets after
		/// it are counted from byte 8. For example, dwDecoderCount in DECODER_LIST sits at byte 8,
		/// and its 128-byte Decoders array at byte 12. That makes DECODER_LIST 8 + 4 + 128 = 140
		/// bytes. Allocated must stay first and both fields must stay 32-bit for those offsets to
		/// hold.
		/// </summary>
		internal Int32 Allocated;			// Number of bytes allocated for structure
		/// <summary>
		/// Kept as a separate count from Allocated, so the number of bytes used can be read apart
		/// from the number allocated.
		/// </summary>
		internal Int32 Used;				// Number of bytes used by structure
	}

	/// <summary>
	/// Decoder list
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DECODERS
	{
		/// <summary>
		/// Number of decoders in the list
		/// </summary>
		internal UInt32			dwDecoderCount;

		/// <summary>
		/// An array of decoders
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=128)]
		internal byte[]			Decoders;
	};

	/// <summary>
	/// Decoder list
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DECODER_LIST
	{
		/// <summary>
		/// Decoder list information
		/// </summary>
		internal STRUCTURE_INFO StructInfo;

		/// <summary>
		/// An array of decoders
		/// </summary>
		internal DECODERS Decoders;
	};

	/// <summary>
	/// Device information
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DEVICE_INFO
	{
		/// <summary>
		/// Device information
		/// </summary>
		internal STRUCTURE_INFO StructInfo;

		/// <summary>
		/// An array of decoders
		/// </summary>
		internal DECODERS Decoders;

		/// <summary>
		/// A bit mask of supported beam widths
		/// </summary>
		internal UInt32		dwSupportedBeamWidths;

		/// <summary>
		/// TRUE if aiming is feasible
		/// </summary>
		internal Int32		bAimMode;					/* TRUE if aiming is feasible */

		/// <summary>
		/// True if laser scanning direction can be changed.
		/// </summary>
		internal Int32		bDirection;

		/// <summary>
		/// TRUE if local feedback can be produced
		/// </summary>
		internal Int32		bFeedback;

		/// <summary>
		/// A bit mask of supported Image data formats
		/// </summary>
		internal UInt32		dwSupportedImageFormats;

		/// <summary>
		/// The maximum supported image area.
		/// </summary>
		internal RECT		MaxImageRect;

		/// <summary>
		/// UINT bit-masked of supported DPM capabilities. This 
		/// field may be ignored by non-imaging devices.
		/// </summary>
		internal UInt32	dwDPMCapable;

		/// <summary>
		/// UINT indicate if viewfinder mode is supported. This
		/// field may be ignored by non-imaging devices.
		/// </summary>
		/// <remarks>
		/// Only valid value is SB_VIEWFINDER_MODE_ENABLED_STATIC_RETICLE
		/// or SB_VIEWFINDER_MODE_DISABLED.
		/// </remarks>
		internal Int32		bViewfinder;

		/// <summary>
		/// UINT indicate if adaptive scanning is supported. This
		/// field may be ignored by non-imaging devices.
		/// </summary>
		internal Int32		bAdaptiveScanning;
	};

	/// <summary>
	/// Scan and feedback parameters.
	/// This structure is used in a device that has a single indicator (light source)
	/// to be used for all types of scanning and feedback.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct FEEDBACK_PARAMS
	{
		/// <summary>
		/// Amount allocated/used
		/// </summary>
		public STRUCTURE_INFO StructInfo;
	
		/// <summary>
		/// Duration of successful decode beep, in milliseconds. This value is used for both
		/// NORMAL and BRIEF.
		/// </summary>
		public UInt32 dwBeepTime;
	
		/// <summary>
		/// Frequency of successful decode beep, in cycles/second (Hz). This value is used for both
		/// NORMAL and BRIEF.
		/// </summary>
		public UInt32 dwBeepFrequency;
	
		/// <summary>
		/// Duration of successful decode LED flash (# of milliseconds). Relevant to local feedback
		/// only. This value is used for both NORMAL and BRIEF.
		/// </summary>
		public UInt32 dwLedTime;
	
		/// <summary>
		/// A WAVE file containing feedback for a successful scan. Has no effect unless both beep time and
		/// frequency are nonzero. This value is used for both NORMAL and BRIEF.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szWaveFile;

		/// <summary>
		/// Beeper volume, pitch, and beep pattern.  This value is used for both NORMAL and BRIEF.
		/// </summary>
		public UInt32 dwBeepPattern;

		/// <summary>
		/// LED pattern designating the LED color and pattern of the flashing.  This value is used 
		/// for both NORMAL and BRIEF.
		/// </summary>
		public UInt32 dwLedPattern;
	}

	/// <summary>
	/// Scanner version information
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SCAN_VERSION_INFO
	{
		/// <summary>
		/// Amount allocated/used
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		internal STRUCTURE_INFO StructInfo;

		/// <summary>
		/// Version number in nibble format (A.B.C.D) for scanning 
		/// driver software.
		/// </summary>
		internal UInt32 dwHardwareVersion;		

		/// <summary>
		/// Version number in nibble format (A.B.C.D) for the decoding 
		/// portion of the software.
		/// </summary>
		internal UInt32 dwDecoderVersion;		

		/// <summary>
		/// Version number in nibble format (A.B.C.D) for the physical 
		/// device driver.
		/// </summary>
		internal UInt32 dwPddVersion;			

		/// <summary>
		/// Version number in nibble format (A.B.C.D) for the logical 
		/// device driver.
		/// </summary>
		internal UInt32 dwMddVersion;			

		/// <summary>
		/// Version number in nibble format (A.B.C.D) for the 
		/// Scanning API.
		/// </summary>
		internal UInt32 dwCAPIVersion;			

		/// <summary>
		/// Build version number.
		/// </summary>
		internal UInt32 dwDecoderBuildVersion;	
	}

	/// <summary>
	/// Used to enumerate the supported scanners (local and tethered).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct SCAN_FINDINFO
	{
		/// <summary>
		/// Amount allocated/used
		/// </summary>
		internal STRUCTURE_INFO StructInfo;

		/// <summary>
		/// String representing the device name.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=6)]
		internal String szDeviceName;

		/// <summary>
		/// String representing the port name.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=6)]
		internal String szPortName;

		/// <summary>
		/// String containing the friendly name of the device.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		internal String szFriendlyName;

		/// <summary>
		/// String containing the registry path to the device entry; this exists for both
		/// internal devices and serial tethered devices that have been manually installed.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		internal String szRegistryBasePath;

		/// <summary>
		/// Device type.  Can be a local laser device or one of the tethered scanning devices,
		/// or the tethered camera.
		/// </summary>
		internal UInt32 dwDeviceType;

		/// <summary>
		/// Device model number.
		/// </summary>
		internal UInt32 dwDeviceModel;
	}

#endregion Imager Structures

#region Enumerations

	/// <summary>
	/// <para>
	///  Defines the Enumerations for the different types of States for a Scanner.
	/// </para>
	/// </summary>
	public enum States
	{
		/// <summary>BT_CONNECTION_STATE_DISCONNECTED 0</summary>
		BT_CONNECTION_STATE_DISCONNECTED=0,
		/// <summary>BT_CONNECTION_STATE_CONNECTED 1</summary>
		BT_CONNECTION_STATE_CONNECTED=1,
		/// <summary>STOPPED 1</summary>
		STOPPED=1, 
		/// <summary>IDLE 2</summary>
		IDLE,
		/// <summary>WAITING 3</summary>
		WAITING, 
		/// <summary>READY 4</summary>
		READY, 
		/// <summary>AIMING 5</summary>
		AIMING, 
		/// <summary>EMPTY 6</summary>
		EMPTY,
		/// <summary>ERROR 7</summary>
		ERROR,
		/// <summary>FIRST 1	</summary>
		FIRST = STOPPED,
		/// <summary>LAST 7	</summary>
		LAST = ERROR 
	}

	/// <summary>
	/// <para>
	///  Defines the Enumerations for the different types of events for a Scanner.
	/// </para>
	/// </summary>
	public enum EventTypes
	{
		/// <summary>ERROR  0	</summary>
		ERROR			= 0,
		/// <summary>STATE_CHANGE 1</summary>
		STATE_CHANGE    = 1,
		/// <summary>ACTIVITY 2</summary>
		ACTIVITY		= 2,
		/// <summary>IMAGE_CAPTURE 3</summary>
		IMAGE_CAPTURE	= 3,
		/// <summary>IMAGE_ERROR 4</summary>
		IMAGE_ERROR		= 4,
		/// <summary>SEQUENCE_START 5</summary>
		SEQUENCE_START		= 5,
		/// <summary>SEQUENCE_CONTINUE 6</summary>
		SEQUENCE_CONTINUE	= 6,
		/// <summary>SEQUENCE_FAIL 7</summary>
		SEQUENCE_FAIL		= 7,
		/// <summary>SEQUENCE_ERROR 8</summary>
		SEQUENCE_ERROR		= 8,
		/// <summary>SEQUENCE_DUPLICATE 9</summary>
		SEQUENCE_DUPLICATE	= 9,
		/// <summary>SEQUENCE_INVALID 10</summary>
		SEQUENCE_INVALID	= 10,
		/// <summary>BT_CONNECTION_STATE_CHANGE 11</summary>
		BT_CONNECTION_STATE_CHANGE = 11,			///< Bluetooth connection state change
		/// <summary>FIRST ERROR	</summary>
		FIRST = ERROR,
		/// <summary>LAST BT_CONNECTION_STATE_CHANGE	</summary>
		LAST = BT_CONNECTION_STATE_CHANGE 
    }

	/// <summary>
	/// <para>
	///  Defines the different types of feedback.
	/// </para>
	/// </summary>
	public enum FEEDBACKTYPES
	{
		/// <summary>REMOTE 0</summary>
		REMOTE  = 0,
		/// <summary>LOCAL 1</summary>
		LOCAL   = 1,
		/// <summary>BOTH 2</summary>
		BOTH    = 2
	}

	/// <summary>
	/// <para>
	///  Defines the different types of scanning methods.
	/// </para>
	/// </summary>
	public enum ScanTypes
	{
		/// <summary>Foreground 0</summary>
		Foreground=0, 
		/// <summary>Background 1</summary>
		Background=1, 
		/// <summary>Monitor 2</summary>
		Monitor=2 
	}

	/// <summary>
	/// <para>
	///  Defines the different beam widths of the laser scanner.
	/// </para>
	/// </summary>
	public enum BEAM_WIDTH
	{
		/// <summary>NORMAL 0</summary>
		NORMAL = 0,
		/// <summary>NARROW 1</summary>
		NARROW = 1,
		/// <summary>WIDE 2</summary>
		WIDE = 2
	}

	/// <summary>
	/// <para>
	///  Defines the different types of transports that are available
	///  for both connections to local and tethered scanning devices.
	/// </para>
	/// </summary>
	public enum TRANSPORT_TYPE
	{
		/// <summary>INTERNAL 65536</summary>
		INTERNAL			= 0x00010000,	
		/// <summary>SERIAL_SSI 131072</summary>
		SERIAL_SSI          = 0x00020000, 	
		/// <summary>BLUETOOTH_SSI 262144 </summary>
		BLUETOOTH_SSI       = 0x00040000, 	
		/// <summary>UNKNOWN 268435455</summary>
		UNKNOWN				= 0x0FFFFFFF   
	}
	
	/// <summary>
	/// <para>
	///  Defines the different types of interfaces available for connections
	///  to a tethered device.
	/// </para>
	/// </summary>
	public enum INTERFACE_TYPE
	{
		/// <summary>INTERFACE_TYPE_QSNAC 0</summary>
		INTERFACE_TYPE_QSNAC,
		/// <summary>INTERFACE_TYPE_SSI 1</summary>
		INTERFACE_TYPE_SSI,
		/// <summary>INTERFACE_TYPE_LS48XX 2</summary>
		INTERFACE_TYPE_LS48XX,
		/// <summary>INTERFACE_TYPE_LIGHTHOUSE 3</summary>
		INTERFACE_TYPE_LIGHTHOUSE,
		/// <summary>INTERFACE_TYPE_CAMSCAN 4</summary>
		INTERFACE_TYPE_CAMSCAN,
	}

	/// <summary>
	/// <para>
	///  Defines the different type of readers.
	/// </para>
	/// </summary>
	public enum READER_TYPE
	{
		/// <summary>READER_TYPE_LASER 0</summary>
		READER_TYPE_LASER,
		/// <summary>READER_TYPE_CONTACT 1</summary>
		READER_TYPE_CONTACT, 
		/// <summary>READER_TYPE_IMAGER 2</summary>
		READER_TYPE_IMAGER
	}

	/// <summary>
	/// <para>
	///  Defines the different types of scanners.
	/// </para>
	/// </summary>
	public enum SCANNER_TYPE
	{
		/// <summary>LASER 1</summary>
		LASER		= 0x00000001,		// Internal laser scanner
		/// <summary>IMAGER 2</summary>
		IMAGER		= 0x00000002,		// Internal 1D/2D imager
		/// <summary>CAMERA 4</summary>
		CAMERA		= 0x00000004,		// Internal camera
		/// <summary>UNKNOWN 268435455</summary>
		UNKNOWN		= 0x0FFFFFFF		// Unknown port type
	}
	
	/// <summary>
	/// <para>
	///  Defines the data lengths for reader related to the RDR file.
	/// </para>
	/// </summary>
	public enum ReaderDataLengths
	{
		/// <summary>
		/// The integer value of the maximum data length without needing 
		/// to adjust the pool size is 55.
		/// </summary>
		DefaultText = 55,

		/// <summary>
		/// The integer value for the maximum label length is 7905
		/// </summary>
		MaximumLabel = 7905
	};

	/// <summary>
	/// <para>
	///  Defines the types of data that the reader handles.
	/// </para>
	/// </summary>
	public enum ReaderDataTypes
	{
		/// <summary>Binary 0</summary>
		Binary, 
		/// <summary>Text 1</summary>
		Text
	};

	/// <summary>
	/// <para>
	/// Defines if something is enabled or not.
	/// </para>
	/// </summary>
	public enum DisabledEnabled
	{
		/// <summary>Disabled 0</summary>
		Disabled = 0,
		/// <summary>Enabled 1</summary>
		Enabled = 1
	}

#endregion Enumerations

#region Imager Enumerations

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum LCD_MODE
	{
		///<summary>LCD_MODE_DISABLE</summary>
		DISABLE	= 0,	
		///<summary>LCD_MODE_ENABLE</summary>
		ENABLE	= 1
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum ILLUMINATION_MODE
	{
		///<summary>ILLUMINATION_AUTO</summary>
		ILLUMINATION_AUTO = 0,
		///<summary>ILLUMINATION_ALWAYS_OFF</summary>
		ILLUMINATION_ALWAYS_OFF = 1,
		///<summary>ILLUMINATION_ALWAYS_ON</summary>
		ILLUMINATION_ALWAYS_ON = 2
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum PICKLIST_MODE
	{
		///<summary>PICKLIST_DISABLED</summary>
		PICKLIST_DISABLED = 0,
		///<summary>PICKLIST_HARDWARE_RETICLE</summary>
		PICKLIST_HARDWARE_RETICLE = 1,
		///<summary>PICKLIST_SOFTWARE_RETICLE</summary>
		PICKLIST_SOFTWARE_RETICLE = 2
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum FOCUS_MODE
	{
		///<summary>FOCUS_MODE_FIXED</summary>
		FOCUS_MODE_FIXED = 0,
		///<summary>FOCUS_MODE_AUTO</summary>
		FOCUS_MODE_AUTO = 1
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum FOCUS_POSITION
	{
		///<summary>FOCUS_POSITION_FAR</summary>
		FOCUS_POSITION_FAR = 0,
		///<summary>FOCUS_POSITION_NEAR</summary>
		FOCUS_POSITION_NEAR = 1
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum ISBT128_CONCAT_MODE
	{
		///<summary>ISBT128_CONCAT_MODE_NEVER</summary>
		NEVER	= 0,	
		///<summary>ISBT128_CONCAT_MODE_ALWAYS</summary>
		ALWAYS	= 1,
		///<summary>ISBT128_CONCAT_MODE_AUTO</summary>
		AUTO	= 2
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum CodeIdTypes
	{
		///<summary>NONE</summary>
		None			= 0,	
		///<summary>SYMBOL</summary>
		Symbol			= 1,	
		///<summary>AIM</summary>
		AIM				= 2
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum INVERSE1D_MODE
	{
		///<summary>INVERSE_DISABLE</summary>
		INVERSE_DISABLE	= 0,	
		///<summary>INVERSE_ENABLE</summary>
		INVERSE_ENABLE	= 1,	
		///<summary>INVERSE_AUTO</summary>
		INVERSE_AUTO	= 2
	}

	/// <summary>
	/// States that feedback modes that the device can have.
	/// </summary>
	public enum VIEWFINDER_FEEDBACK
	{
		///<summary>VIEWFINDER_FEEDBACK_DISABLED</summary>
		VIEWFINDER_FEEDBACK_DISABLED = 0,
		///<summary>VIEWFINDER_FEEDBACK_ENABLED</summary>
		VIEWFINDER_FEEDBACK_ENABLED = 1,
		///<summary>VIEWFINDER_FEEDBACK_RETICLE</summary>
		VIEWFINDER_FEEDBACK_RETICLE = 2
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum DPM_MODE
	{
		///<summary>DPM_MODE_ENABLED</summary>
		DPM_MODE_ENABLED =	1,
		///<summary>DPM_MODE_DISABLED</summary>
		DPM_MODE_DISABLED =	0
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum VIEWFINDER_MODE
	{
		///<summary>VIEWFINDER_MODE_DISABLED</summary>
		VIEWFINDER_MODE_DISABLED = 0,
		///<summary>VIEWFINDER_MODE_ENABLED</summary>
		VIEWFINDER_MODE_ENABLED  = 1,
		///<summary>VIEWFINDER_MODE_STATIC_RETICLE</summary>
		VIEWFINDER_MODE_STATIC_RETICLE = 2,
		///<summary>VIEWFINDER_MODE_DYNAMIC_RETICLE</summary>
		VIEWFINDER_MODE_DYNAMIC_RETICLE = 3,
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum DBP_MODE
	{
		///<summary>DBP_NORMAL</summary>
		DBP_NORMAL = 0,		///< Normal mode
		///<summary>DBP_COMPOSITE</summary>
		DBP_COMPOSITE = 1	///< Composite mode
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum LINEAR_SECURITY_LEVEL
	{
		///<summary>SECURITY_REDUNDANCY_AND_LENGTH</summary>
		SECURITY_REDUNDANCY_AND_LENGTH = 0,
		///<summary>SECURITY_SHORT_OR_CODABAR</summary>
		SECURITY_SHORT_OR_CODABAR      = 1,
		///<summary>SECURITY_ALL_TWICE</summary>
		SECURITY_ALL_TWICE             = 2,
		///<summary>SECURITY_LONG_AND_SHORT</summary>
		SECURITY_LONG_AND_SHORT        = 3,
		///<summary>SECURITY_ALL_THRICE</summary>
		SECURITY_ALL_THRICE            = 4
	}

	/// <summary>
	/// States that the device can have.
	/// </summary>
	public enum RASTER_MODE
	{
		///<summary>RASTER_MODE_NONE</summary>
		RASTER_MODE_NONE = 0,
		///<summary>RASTER_MODE_OPEN_ALWAYS</summary>
		RASTER_MODE_OPEN_ALWAYS = 1,
		///<summary>RASTER_MODE_SMART</summary>
		RASTER_MODE_SMART = 2
	}

#endregion Imager Enumerations

#region Imager Parameter Structures

	/// <summary>
	/// Structure containing parameter values for UPC/EAN decoder
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct UPC_EAN_PARAMS
	{
		/// <summary>
		/// amount memory allocated/used
		/// </summary>
		public STRUCTURE_INFO StructInfo;

		/// <summary>
		/// Security level.
		/// </summary>
		public UInt32	dwSecurityLevel;			

		/// <summary>
		/// TRUE to decode 2-digit supplementals.
		/// </summary>
		public Int32 bSupplemental2;				

		/// <summary>
		/// TRUE to decode 5-digit supplementals.
		/// </summary>
		public Int32 bSupplemental5;				

		/// <summary>
		/// Rules for decoding or not decoding supplementals.
		/// </summary>
		public UInt32	dwSupplementalMode;			

		/// <summary>
		/// Maximum retries when decoding supplemental barcodes.
		/// </summary>
		public UInt32	dwRetryCount;	

		/// <summary>
		/// TRUE to decode with random weight check digit.
		/// </summary>
		public Int32 bRandomWeightCheckDigit;		

		/// <summary>
		/// TRUE to enable linear decoder (for failed case).
		/// </summary>
		public Int32 bLinearDecode;				

		/// <summary>
		/// TRUE to decode bookland buffering with ISBN.
		/// </summary>
		public Int32 bBookland;					

		/// <summary>
		/// TRUE to decode with UPC/EAN coupon.
		/// </summary>
		public Int32 bCoupon;						

		/// <summary>
		/// Format for decoded Bookland ISBN codes.
		/// </summary>
		public UInt32 dwBooklandFormat;			

		/// <summary>
		/// TRUE to convert RSS labels to UPC/EAN format.
		/// </summary>
		public Int32 bConvertRSSToUPCEAN;			
			
		/// <summary>
		/// Report mode for decoded coupon codes.
		/// </summary>
		public UInt32 dwCouponReportMode;			
	}


	/// <summary>
	/// Structure containing parameter values for scanner operation
	/// </summary>
	/// 
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct SCAN_PARAMS
	{
		/// <summary>
		/// Amount allocated/used
		/// </summary>
		public STRUCTURE_INFO StructInfo;

		/// <summary>
		/// Whether/How to generate AIM/Symbol code IDs
		/// </summary>
		public UInt32 dwCodeIdType;					

		/// <summary>
		/// foreground, background, or monitor.
		/// </summary>
		public UInt32 dwScanType;					

		/// <summary>
		/// remote or local.
		/// </summary>
		public UInt32 dwFeedbackType;				

		/// <summary>
		/// Decode beep in milliseconds.
		/// </summary>
		public UInt32 dwDecodeBeepTime;				

		/// <summary>
		/// Decode beep in hertz.
		/// </summary>
		public UInt32 dwDecodeBeepFrequency;		

		/// <summary>
		/// Decode flash in milliseconds.
		/// </summary>
		public UInt32 dwDecodeLedTime;				
  
		/// <summary>
		/// User-defined decode WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szWaveFile;					
  
		/// <summary>
		/// Start beep time.
		/// </summary>
		public UInt32 dwStartBeepTime;				
  
		/// <summary>
		/// Start beep frequency.
		/// </summary>
		public UInt32 dwStartBeepFrequency;			

		/// <summary>
		/// Start flash time.
		/// </summary>
		public UInt32 dwStartLedTime;				
  
		/// <summary>
		/// Start feedback WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szStartWaveFile;				
  
		/// <summary>
		/// Intermediate beep time.
		/// </summary>
		public UInt32 dwIntermedBeepTime;			
  
		/// <summary>
		/// Intermediate beep frequency.
		/// </summary>
		public UInt32 dwIntermedBeepFrequency;		
  
		/// <summary>
		/// Intermediate flash time.
		/// </summary>
		public UInt32 dwIntermedLedTime;			
  
		/// <summary>
		/// Intermediate feedback WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szIntermedWaveFile;			
  
		/// <summary>
		/// Fatal error beep time.
		/// </summary>
		public UInt32 dwFatalBeepTime;				
  
		/// <summary>
		/// Fatal error beep frequency.
		/// </summary>
		public UInt32 dwFatalBeepFrequency;			
  
		/// <summary>
		/// Fatal error flash time.
		/// </summary>
		public UInt32 dwFatalLedTime;				
  
		/// <summary>
		/// Fatal error feedback WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szFatalWaveFile;				
  
		/// <summary>
		/// Nonfatal error beep time.
		/// </summary>
		public UInt32 dwNonfatalBeepTime;			
  
		/// <summary>
		/// Nonfatal error beep frequency.
		/// </summary>
		public UInt32 dwNonfatalBeepFrequency;		
  
		/// <summary>
		/// Nonfatal error flash time.
		/// </summary>
		public UInt32 dwNonfatalLedTime;			
  
		/// <summary>
		/// Nonfatal error feedback WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szNonfatalWaveFile;			
  
		/// <summary>
		/// Activity beep time.
		/// </summary>
		public UInt32 dwActivityBeepTime;			
  
		/// <summary>
		/// Activity beep frequency.
		/// </summary>
		public UInt32 dwActivityBeepFrequency;		
  
		/// <summary>
		/// Activity flash time.
		/// </summary>
		public UInt32 dwActivityLedTime;			
  
		/// <summary>
		/// Activity feedback WAVE file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public String szActivityWaveFile;			
	}

#endregion Imager Parameter Structures
}
