/*
 * Numeric codes shared with the imaging driver: public enums that callers read and set as
 * capability values, internal ones that steer how CapabilityInfo decodes a capability, and
 * IMGResults for failure codes. The numbers themselves cross the native boundary, so renumbering a
 * member changes what the device receives, not just managed code.
 */
namespace Symbol.Imaging
{
	public enum AimingModes
	{
		OFF = 0,
		NORMAL = 1,
		PICKLIST = 2
	}

	/// <summary>
	/// CapabilityInfo casts raw driver ints into this enum and six others (ColorFormats,
	/// FileFormats, LightSources, ColorDataFormats, PowerModes, CropStyles) for their matching
	/// capability ids; the cast does not check membership, so an unknown driver value survives as
	/// an unnamed number.
	/// </summary>
	public enum BitOrders
	{
		LSBFIRST = 0,
		MSBFIRST = 1
	}

	/// <summary>
	/// CapabilityInfo casts CAPINFO.dwContainerId to this type: ENUMERATION and ARRAY read a list
	/// of ints, ONEVALUE reads the single default, RANGE fills a Range instead. Any other id leaves
	/// the value list null, and ARRAY is the only container for which no default is read.
	/// </summary>
	internal enum CapContainerTypes
	{
		UNKNOWN = 0,
		ARRAY = 3,
		ENUMERATION = 4,
		ONEVALUE = 5,
		RANGE = 6
	}

	/// <summary>
	/// Chooses how the default is boxed: BOOL becomes a bool, with 0 false and anything else true;
	/// DWORD sets no value type at that step; every other id is boxed as an int typed as object.
	/// </summary>
	internal enum CapDataTypes
	{
		UNKNOWN = 0,
		DWORD = 5,
		BOOL = 6
	}

	/// <summary>
	/// Capabilities.SupportedCaps drops any id the device reports that is not a member here, so
	/// adding a member makes that capability visible. 10000, the 20000 block and 50007 belong to
	/// InternalCapIDs instead.
	/// </summary>
	public enum CapIDs
	{
		// Device capabilities
		DEVCAP_POWERMODE          = 10001,
		DEVCAP_XNATIVERESOLUTION  = 10002,
		DEVCAP_YNATIVERESOLUTION  = 10003,
		DEVCAP_COLORFORMAT        = 10004,
		DEVCAP_BITORDER           = 10005,
		DEVCAP_PLANEORCHUNKY      = 10006,
		DEVCAP_LIGHTSOURCE        = 10007,
		DEVCAP_GETIMAGETIMEOUT    = 10008,
		DEVCAP_RESOLUTION         = 10011,

		// Acquisition capabilities
		ACQCAP_FOCUSLENGTH        = 30000,
		ACQCAP_AUTOEXPOSURE       = 30001,
		ACQCAP_BRIGHTNESS         = 30002,
		ACQCAP_EXPOSURETIME       = 30003,
		ACQCAP_GAINANALOG         = 30004,
		ACQCAP_GAINDIGITAL        = 30005,
		ACQCAP_LAMPSTATE          = 30006,
		ACQCAP_AIMING             = 30007,
		ACQCAP_AESETTLE           = 30008,
		ACQCAP_AEFRAMESKIP        = 30009,
 
		// Image capabilities
		IMGCAP_FILEFORMAT         = 40000,
		IMGCAP_JPEGQUALITY        = 40001,
		IMGCAP_JPEGSIZE           = 40002,
		IMGCAP_CROPX              = 40003,
		IMGCAP_CROPY              = 40004,
		IMGCAP_CROPWIDTH          = 40005,
		IMGCAP_CROPHEIGHT         = 40006,
		IMGCAP_MATCHVFCAPCROP     = 40007,
		IMGCAP_FLIPHORIZONTAL     = 40008,
		IMGCAP_FLIPVERTICAL       = 40009,
		IMGCAP_ROTATE             = 40010,
		IMGCAP_NEGATIVE           = 40011,
 
		// Viewfinder capabilities
		VFCAP_CROPX               = 50000,
		VFCAP_CROPY               = 50001,
		VFCAP_CROPWIDTH           = 50002,
		VFCAP_CROPHEIGHT          = 50003,
		VFCAP_CROPSTYLE           = 50004,
		VFCAP_FIXASPECTRATIO      = 50005,
		VFCAP_FRAMERATE           = 50006,
		VFCAP_WINX                = 50008,
		VFCAP_WINY                = 50009,
		VFCAP_WINWIDTH            = 50010,
		VFCAP_WINHEIGHT           = 50011
	}

	public enum ColorDataFormats
	{
		CHUNKY = 0,
		PLANAR = 1
	}

	public enum ColorFormats
	{
		MONO1 = 1,
		MONO4 = 2,
		MONO8 = 3,
		RGB4    = 4,
		RGB8    = 5,
		RGB565  = 6,
		RGB555  = 7,
		RGB24   = 8,
		RGB32   = 9,
		AYUV    = 10,
		UYVY    = 11,
		Y411    = 12,
		Y211    = 13,
		YUY2    = 14,
		YVYU    = 15,
		IF09    = 16,
		IYUV    = 17,
		YV12    = 18,
		YVU9    = 19
	}

	public enum CropStyles
	{
		FILL    = 0,
		LIGHTEN = 1,
		DARKEN  = 2,
		FRAME   = 3
	}

	/// <summary>
	/// Driver codes, not a sequence; GetLastImageFormat casts the IMGCAP_FILEFORMAT value straight
	/// into this type.
	/// </summary>
	public enum FileFormats
	{
		TIFF = 0,
		BMP  = 2,
		JPEG = 4,
		PNG  = 7,
		DIB  = 99
	}

	/// <summary>
	/// Matched against OperationFailureException.Result; GetLastImageFormat and GetLastAcqParams
	/// swallow only E_IMG_CAPNOTSUPPORTED and rethrow every other code.
	/// </summary>
	public enum IMGResults
	{
		SUCCESS                     = 0,
		UNKNOWN_ERROR               = -1,
		E_IMG_NULLPTR               = -1610612735,
		E_IMG_NOTENOUGHMEMORY       = -1610612734,
		E_IMG_INVALIDHANDLE         = -1610612733,
		E_IMG_INVALIDDEVICE         = -1610612732,
		E_IMG_NOTINITIALIZED        = -1610612731,
		E_IMG_CANTLOADDEVICE        = -1610612730,
		E_IMG_CANTUNLOADDEVICE      = -1610612729,
		E_IMG_NOIMAGE               = -1610612728,
		E_IMG_NOMOREITEMS           = -1610612727,
		E_IMG_CANTSTARTDEVICE       = -1610612726,
		E_IMG_BUFFERSIZEIN          = -1610612725,
		E_IMG_BUFFERSIZEOUT         = -1610612724,
		E_IMG_STRUCTSIZE            = -1610612723,
		E_IMG_MAPPOINTERFAILED      = -1610612722,
		E_IMG_BUFFERTOSMALL         = -1610612721,
		E_IMG_LOCKFAILED            = -1610612720,
		E_IMG_NOTACQUIRING          = -1610612719,
		E_IMG_CANTOPENREGKEY        = -1610612718,
		E_IMG_READINGPARAMKEY       = -1610612717,
		E_IMG_OPENINGPARAMKEY       = -1610612716,
		E_IMG_READINGACTIVEKEY      = -1610612715,
		E_IMG_OPENINGACTIVEKEY      = -1610612714,
		E_IMG_INVALIDOPENCONTEXT    = -1610612713,
		E_IMG_INVALIDDEVCONTEXT     = -1610612712,
		E_IMG_INVALIDIOCTRL         = -1610612711,
		E_IMG_PDDNOTLOADED          = -1610612710,
		E_IMG_CAPNOTSUPPORTED       = -1610612709,
		E_IMG_CAPINVALIDVALUE       = -1610612708,
		E_IMG_CAPINVALIDTYPE        = -1610612707,
		E_IMG_CAPINVALIDCONTAINER   = -1610612706,
		E_IMG_CAPREADONLY           = -1610612705,
		E_IMG_WIN32ERROR            = -1610612704,
		E_IMG_EXCEPTION             = -1610612703,
		E_IMG_MISSINGFIELD          = -1610612702,
		E_IMG_DEVICEFAILURE         = -1610612701,
		E_IMG_INVALIDPDDCONTEXT     = -1610612700,
		E_IMG_INVALIDWINDOWHANDLE   = -1610612699,
		E_IMG_GETIMAGETIMEDOUT      = -1610612698,
		E_IMG_BADIMAGEFORMAT        = -1610612697,
		E_IMG_DEVICENOTSTARTED      = -1610612696,
		E_IMG_DEVICEDISABLED        = -1610612695,
		E_IMG_CANTLOADHALDLL        = -1610612694,
		E_IMG_INVALIDHALDLL         = -1610612693,
		E_IMG_RUNNING               = -1610612692
	}

	/// <summary>
	/// Kept out of CapIDs, so SupportedCaps never lists them; DEVCAP_SUPPORTEDCAPS is the id
	/// queried to fetch the device's capability list.
	/// </summary>
	internal enum InternalCapIDs
	{
		DEVCAP_SUPPORTEDCAPS		= 10000,
		VERCAP_CAPIVERSION		= 20000,
		VERCAP_MDDVERSION		= 20001,
		VERCAP_PDDVERSION		= 20002,
		VERCAP_HARDWAREVERSION	    = 20003,
		VERCAP_JPEGLIBVERSION		= 20004,
		VFCAP_WINHANDLE			= 50007
	}

	public enum LightSources
	{
		RED   = 0,
		GREEN = 1,
		BLUE  = 2,
		NONE  = 3,
		WHITE = 4,
		UV    = 5,
		IR    = 6
	}

	public enum PowerModes
	{
		OFF       = 0,
		STANDBY   = 1,
		HALTED    = 2,
		RUNNING   = 3,
		ACQUIRING = 4
	}

	public enum Resolutions
	{
		R_1024x768 = 0,
		R_800x600 = 1,
		R_752x480 = 2,
		R_640x480 = 3,
		R_1280x1024 = 4,
		R_160x120 = 5,
		R_320x240 = 6,
		R_160x120_QQVGA = 7,
		R_80x60 = 8,
		R_352x288 = 9,
		R_176x144 = 10,
		R_88x72 = 11,
		R_44x36 = 12,
		R_128x96 = 13,
		R_1280x960 = 14,
		R_1600x1200 = 15,
		R_2048x1536 = 16,
		R_2240x1680 = 17,
		R_2560x1920 = 18,
		R_3032x2008 = 19
	}
}
