	using Symbol;

namespace Symbol.Imaging
{
	/// <summary>
	/// Codes share numbers with Symbol.Results but mean something else: -1610612735 is
	/// E_IMG_NULLPTR here and E_SCN_OPENINGACTIVEKEY there. Always check which enum a returned code
	/// belongs to.
	/// </summary>
	public enum IMGResults {
		SUCCESS = 0x00000000, // The operation was completed successfully.
		/// <summary>
		/// UNKNOWN_ERROR is -1, not one of the 0xA00000xx codes that follow.
		/// </summary>
		UNKNOWN_ERROR = -1, // An unknown error has occurred.
		E_IMG_NULLPTR = -1610612735, // A NULL was passed in as an argument.
		E_IMG_NOTENOUGHMEMORY = -1610612734, // Requested operation could not complete due to lack of memory.
		E_IMG_INVALIDHANDLE = -1610612733, // An invalid handle was passed in as an argument.
		E_IMG_INVALIDDEVICE = -1610612732, // The device being accessed is invalid.
		E_IMG_NOTINITIALIZED = -1610612731, // The handle is not yet initialized.
		E_IMG_CANTLOADDEVICE = -1610612730, // The MDD could not be loaded.
		E_IMG_CANTUNLOADDEVICE = -1610612729, // The MDD could not be unloaded.
		E_IMG_NOIMAGE = -1610612728, // No image is available.
		E_IMG_NOMOREITEMS = -1610612727, // No more items available.
		E_IMG_CANTSTARTDEVICE = -1610612726, // The device could not be started.
		E_IMG_BUFFERSIZEIN = -1610612725, // Input buffer size is incorrect.
		E_IMG_BUFFERSIZEOUT = -1610612724, // Output buffer size is incorrect.
		E_IMG_STRUCTSIZE = -1610612723, // A structure is of incorrect size.
		E_IMG_MAPPOINTERFAILED = -1610612722, // Failed to map a pointer.
		E_IMG_BUFFERTOSMALL = -1610612721, // The buffer size is too small.
		E_IMG_LOCKFAILED = -1610612720, // Couldn’t acquire the resource lock.
		E_IMG_NOTACQUIRING = -1610612719, // The interface is not currently acquiring an image.
		E_IMG_CANTOPENREGKEY = -1610612718, // Cannot open device hardware specific registry key.
		E_IMG_READINGPARAMKEY = -1610612717, // Error reading device hardware specific parameters.
		E_IMG_OPENINGPARAMKEY = -1610612716, // Error opening the device hardware specific parameters.
		E_IMG_READINGACTIVEKEY = -1610612715, // Error reading device specific active registry key.
		E_IMG_OPENINGACTIVEKEY = -1610612714, // Error opening device specific active registry key.
		E_IMG_INVALIDOPENCONTEXT = -1610612713, // Invalid open context. The open context ptr is invalid
		E_IMG_INVALIDDEVCONTEXT = -1610612712, // Invalid device context. The device context returned from MDD Init is invalid.
		E_IMG_INVALIDIOCTRL = -1610612711, // The io ctrl code is not supported by this device.
		E_IMG_PDDNOTLOADED = -1610612710, // Couldn’t load the PDD.
		E_IMG_CAPNOTSUPPORTED = -1610612709, // The capability is not suppported
		E_IMG_CAPINVALIDVALUE = -1610612708, // Invalid capability value
		E_IMG_CAPINVALIDTYPE = -1610612707, // Invalid capability type
		E_IMG_CAPINVALIDCONTAINER = -1610612706, // Invalid capability container.
		E_IMG_CAPREADONLY = -1610612705, // Capability settings cannot be modified
		E_IMG_WIN32ERROR = -1610612704, // Win32 error occurred
		E_IMG_EXCEPTION = -1610612703, // Unhandled internal exception occurred
		E_IMG_MISSINGFIELD = -1610612702, // A field is missing in a struct passed in
		E_IMG_DEVICEFAILURE = -1610612701, // Device failure
		E_IMG_INVALIDPDDCONTEXT = -1610612700, // The pdd context pointer is invalid
		E_IMG_INVALIDWINDOWHANDLE = -1610612699, // The specified window handle is invalid
		E_IMG_GETIMAGETIMEDOUT = -1610612698, // The get image operation timed out
		E_IMG_BADIMAGEFORMAT = -1610612697, // The format of the acquired image cannot be determined
		E_IMG_DEVICENOTSTARTED = -1610612696, // The device is not started
		E_IMG_DEVICEDISABLED = -1610612695, // The device is disabled
		E_IMG_CANTLOADHALDLL = -1610612694, // Cannot load the HAL DLL
		E_IMG_INVALIDHALDLL = -1610612693, // The loaded HAL DLL is invalid
		E_IMG_RUNNING = -1610612692 // The interface is already in use.
	};
}
