using System;

namespace Symbol.Imaging2
{
    //***********
    //ImagingEnums.cs
    //Definition of enumeration used by the Imaging.DLL
    //Imaging.DLL cpp source (laticed in ImagingEnums.cs)
    //Replace TW with IMG
    //
    //Note:
    //Please read the DLL Specification in addition to this file.
    //*************

    /// <summary>
    /// Exposed to the user - Defines the style of cropping performed
    /// </summary>
    public enum CropStyles : int
    {
        /// <summary> Fill the cropping space </summary>
        FILL = 0,
        /// <summary> Make cropping space slightly lighter than the actual video </summary>
        LIGHTEN = 1,
        /// <summary> Make cropping space slightly darker than the actual video </summary>
        DARKEN = 2,
        /// <summary> Put a frame around the cropping space </summary>
        FRAME = 3
    }

    /// <summary>
    /// The device types supported by Imaging.
    /// </summary>
    public enum DEVICETYPES : int
    {
        /// <summary> Internal device - built-in laser-based imaging hardware, 1st instance </summary>
        INTERNAL_IMAGER1 = 0,
        /// <summary> Internal device - built-in camera hardware, 1st instance </summary>
        INTERNAL_CAMERA1 = 1,
        /// <summary> Bluetooth device - 1st instance of a bluetooth imager </summary>
        BT_IMAGER1 = 10,
        /// <summary> Bluetooth device - 1st instance of a bluetooth camera </summary>
        BT_CAMERA1 = 11,
        /// <summary> USB Serial device - 1st instance of a serial imager </summary>
        SERIAL_IMAGER1 = 20,
        /// <summary> USB Serial device - 1st instance of a serial camera </summary>
        SERIAL_CAMERA1 = 21,
        /// <summary> Try to find the first device of any kind that is available </summary>
        FIRSTAVAILABLE = 255
    }

    /// <summary>
    /// Exposed to the user - what to do when device status event is raised
    /// What event occured
    /// </summary>
    public enum STATUSEVENTTYPES : int
    {
        /// <summary> User pressed the capture button</summary>
        CAPTURE = 0,
        /// <summary> User killed the viewfinder</summary>
        FREEZE = 1,
        /// <summary> User resumed viewfinder</summary>
        UNFREEZE = 2,
        /// <summary> User saved the image in the viewfinder to a file </summary>
        FILESAVE = 3
    }

    /// <summary>
    /// The return values for methods within this DLL
    /// </summary>
    /// <remarks>These return values are listed in IMAGE_Errors.h, with prefix added to avoid conflicting with SDK host headers.  Keep synchronized with MDD and PDD</remarks>
    public enum IMGResults : int
    {
        // no GENERAL_ERROR and NO_ERROR, replaced by UNKNOWN_ERROR is simply -1, and SUCCESS = 0
        // not all these are used by this dll, but keep synchronized with the lower level driver in CommandConstants.h:IMG_ERROR (for design)

        SUCCESS = 0,
        /// <summary> is a failure, but can't be defined in terms of OperationFailureException or NonOperationFailureException.  Will return NO_ERROR if action is successful. </summary>
        UNKNOWN_ERROR = -1,

        /// <summary>
        /// These codes share the 0xA0000000 prefix and are cast unchecked because the values exceed
        /// Int32.MaxValue; as Int32 they are negative. Keep them equal to the native driver codes.
        /// </summary>
        E_IMG_NULLPTR = unchecked((int)(0xA0000001)),
        E_IMG_NOTENOUGHMEMORY = unchecked((int)(0xA0000002)),
        E_IMG_INVALIDHANDLE = unchecked((int)(0xA0000003)),
        E_IMG_INVALIDDEVICE = unchecked((int)(0xA0000004)),
        E_IMG_NOTINITIALIZED = unchecked((int)(0xA0000005)),
        E_IMG_CANTLOADDEVICE = unchecked((int)(0xA0000006)),
        E_IMG_CANTUNLOADDEVICE = unchecked((int)(0xA0000007)),
        /// <summary> captured nothing, no barcode? </summary>
        E_IMG_NOIMAGE = unchecked((int)(0xA0000008)),
        /// <summary> log event - API defined for future use?  Maybe used internally but undocumented. </summary>
        E_IMG_NOMOREITEMS = unchecked((int)(0xA0000009)),
        E_IMG_CANTSTARTDEVICE = unchecked((int)(0xA000000A)),
        /// <summary> user's buffer size for image was too small </summary>
        E_IMG_BUFFERSIZEIN = unchecked((int)(0xA000000B)),
        /// <summary> actual size of image </summary>
        E_IMG_BUFFERSIZEOUT = unchecked((int)(0xA000000C)),
        E_IMG_STRUCTSIZE = unchecked((int)(0xA000000D)),
        /// <summary> pv pointer error </summary>
        E_IMG_MAPPOINTERFAILED = unchecked((int)(0xA000000E)),
        E_IMG_BUFFERTOSMALL = unchecked((int)(0xA000000F)),
        /// <summary> can't lock down the device </summary>
        E_IMG_LOCKFAILED = unchecked((int)(0xA0000010)),
        /// <summary> trying to snap image when the device was not acquiring </summary>
        E_IMG_NOTACQUIRING = unchecked((int)(0xA0000011)),
        /// <summary> cant find the IMAGE startup keys in the registry </summary>
        E_IMG_CANTOPENREGKEY = unchecked((int)(0xA0000012)),
        /// <summary> names of device paramertes wrong </summary>
        E_IMG_READINGPARAMKEY = unchecked((int)(0xA0000013)),
        E_IMG_OPENINGPARAMKEY = unchecked((int)(0xA0000014)),
        /// <summary> INTERNAL ERROR - probably driver error </summary>
        E_IMG_READINGACTIVEKEY = unchecked((int)(0xA0000015)),
        E_IMG_OPENINGACTIVEKEY = unchecked((int)(0xA0000016)),
        /// <summary> next four look like flushed out programming errors </summary>
        E_IMG_INVALIDOPENCONTEXT = unchecked((int)(0xA0000017)),
        E_IMG_INVALIDDEVCONTEXT = unchecked((int)(0xA0000018)),
        /// <summary> assert dump? </summary>
        E_IMG_INVALIDIOCTRL = unchecked((int)(0xA0000019)),
        E_IMG_PDDNOTLOADED = unchecked((int)(0xA000001A)),

        /// <summary> user accesed unsupported functionality </summary>
        E_IMG_CAPNOTSUPPORTED = unchecked((int)(0xA000001B)),
        E_IMG_CAPINVALIDVALUE = unchecked((int)(0xA000001C)),
        E_IMG_CAPINVALIDTYPE = unchecked((int)(0xA000001D)),
        E_IMG_CAPINVALIDCONTAINER = unchecked((int)(0xA000001E)),
        E_IMG_CAPREADONLY = unchecked((int)(0xA000001F)),

        /// <summary> the OS failed on our request </summary>
        E_IMG_WIN32ERROR = unchecked((int)(0xA0000020)),
        E_IMG_EXCEPTION = unchecked((int)(0xA0000021)),
        /// <summary> INTERNAL ERROR - file corrupt/missing? </summary>
        E_IMG_MISSINGFIELD = unchecked((int)(0xA0000022)),
        /// <summary> in startup of module </summary>
        E_IMG_DEVICEFAILURE = unchecked((int)(0xA0000023)),
        E_IMG_INVALIDPDDCONTEXT = unchecked((int)(0xA0000024)),
        /// <summary> NULL is invalid HWND </summary>
        E_IMG_INVALIDWINDOWHANDLE = unchecked((int)(0xA0000025)),
        /// <summary> previously named E_IMG_TIMEDOUT </summary>
        E_IMG_GETIMAGETIMEDOUT = unchecked((int)(0xA0000026)),
        E_IMG_BADIMAGEFORMAT = unchecked((int)(0xA0000027)),
        E_IMG_DEVICENOTSTARTED = unchecked((int)(0xA0000028)),
        E_IMG_DEVICEDISABLED = unchecked((int)(0xA0000029)),
        /// <summary> failed to load PDD library </summary>
        E_IMG_CANTLOADHALDLL = unchecked((int)(0xA000002A)),
        /// <summary> loaded, but is not a PDD library </summary>
        E_IMG_INVALIDHALDLL = unchecked((int)(0xA000002B)),
        E_IMG_RUNNING = unchecked((int)(0xA000002C)),

        // following values moved out of imaging errors to imaging result in ImagingGlobals.cs:

        /// <summary> request is in progress </summary>
        PENDING = unchecked((int)(0xA0000050)),
        /// <summary>
        /// Results above the driver's error block are produced at the managed level; the gap from
        /// PENDING leaves room for more.
        /// </summary>
        NOCAPTUREISSUED = unchecked((int)(0xA0000070)),
        FILEALREADYEXISTS = unchecked((int)(0xA0000071)),
        NOACTIVATORSPRESENT = unchecked((int)(0xA0000072)),
        ACTIVATORREGISTRATIONFAILURE = unchecked((int)(0xA0000073)),
    }

    /// <summary>
    /// This enumeration is disabled for the this release
    /// Defines the branch of functionality being enquired about
    /// Used in calls to <see cref="Imager.SupportsCapability">Imaging.SupportsCapability</see>
    /// </summary>
    internal enum InternalCapIDs : int
    {
        /// <summary> Query if the Imaging device supports a functionality category </summary>
        DEVCAP_SUPPORTEDCAPS = 10000,
        /// <summary> Query the Imaging DLL version </summary>
        VERCAP_CAPIVERSION = 20000,
        /// <summary> Query the DLLL MDD version </summary>
        VERCAP_MDDVERSION = 20001,
        /// <summary> Query the DLLL PDD version </summary>
        VERCAP_PDDVERSION = 20002,
        /// <summary> Query the Imaging device hardware version of the device in use </summary>
        VERCAP_HARDWAREVERSION = 20003,
        /// <summary> Query the version of the JPEG library being used by the driver model </summary>
        VERCAP_JPEGLIBVERSION = 20004,
        /// <summary> Query the summary window handle to which viewfinder displays </summary>
        VFCAP_WINHANDLE = 50007
    }

    /// <summary>
    /// Exposed to the user
    /// Defines the branch of functionality being enquired about
    /// Used in calls to <see cref="Imager.SupportsCapability">Imaging.SupportsCapability</see>
    /// </summary>
    public enum CapIDs : int
    {
        /// <summary> Power mode currently set on device </summary>
        DEVCAP_POWERMODE = 10001,
        /// <summary> Default  resolution - X axis </summary>
        DEVCAP_XNATIVERESOLUTION = 10002,
        /// <summary> Default  resolution - Y axis </summary>
        DEVCAP_YNATIVERESOLUTION = 10003,
        /// <summary> Default  color format </summary>
        DEVCAP_COLORFORMAT = 10004,
        /// <summary> Device bit ordering </summary>
        DEVCAP_BITORDER = 10005,
        /// <summary> Default plane or chunky </summary>
        DEVCAP_PLANEORCHUNKY = 10006,
        /// <summary> Is light source valid? </summary>
        DEVCAP_LIGHTSOURCE = 10007,
        /// <summary> Get image timeout </summary>
        DEVCAP_GETIMAGETIMEOUT = 10008,
        /// <summary> Supported resolutions </summary>
        DEVCAP_RESOLUTION = 10011,

        /// <summary> Focal length </summary>
        ACQCAP_FOCUSLENGTH = 30000,
        /// <summary> Automatic exposure or not </summary>
        ACQCAP_AUTOEXPOSURE = 30001,
        /// <summary> Brightness value </summary>
        ACQCAP_BRIGHTNESS = 30002,
        /// <summary> Exposure time </summary>
        ACQCAP_EXPOSURETIME = 30003,
        /// <summary> Analog gain </summary>
        ACQCAP_GAINANALOG = 30004,
        /// <summary> Digital gain </summary>
        ACQCAP_GAINDIGITAL = 30005,
        /// <summary> Check of the light source is on </summary>
        ACQCAP_LAMPSTATE = 30006,
        /// <summary> Type of aiming pattern </summary>
        ACQCAP_AIMING = 30007,
        /// <summary> Auto exposure settle property </summary>
        ACQCAP_AESETTLE = 30008,
        /// <summary> Auto exposure can skip frames </summary>
        ACQCAP_AEFRAMESKIP = 30009,
        /// <summary> One of the image file formats exposed in <see cref="FileFormats"> Imaging.FileFormats </see> </summary>
        // image
        IMGCAP_FILEFORMAT = 40000,
        /// <summary> User wants higher or lower compression.  0-100 scale.  100 is best quality.  Only valid if image file format is JPEG</summary>
        IMGCAP_JPEGQUALITY = 40001,
        /// <summary> Size of data in imaging buffer </summary>
        IMGCAP_JPEGSIZE = 40002,
        /// <summary> X coordinate of cropping rectangle </summary>
        IMGCAP_CROPX = 40003,
        /// <summary> Y coordinate of cropping rectangle </summary>
        IMGCAP_CROPY = 40004,
        /// <summary> Width of cropping rectangle </summary>
        IMGCAP_CROPWIDTH = 40005,
        /// <summary> Height of cropping rectangle </summary>
        IMGCAP_CROPHEIGHT = 40006,
        /// <summary> Capture cropping has same coordinates as the viewfinder cropping? </summary>
        IMGCAP_MATCHVFCAPCROP = 40007,
        /// <summary> Flip image horizontally prior to capture </summary>
        IMGCAP_FLIPHORIZONTAL = 40008,
        /// <summary> Flip image vertically prior to capture </summary>
        IMGCAP_FLIPVERTICAL = 40009,
        /// <summary> Rotate the capture </summary>
        IMGCAP_ROTATE = 40010,
        /// <summary> Invert the image color </summary>
        IMGCAP_NEGATIVE = 40011,

        // viewfinder
        /// <summary> X coordinate of cropping rectangle </summary>
        VFCAP_CROPX = 50000,
        /// <summary> Y coordinate of cropping rectangle </summary>
        VFCAP_CROPY = 50001,
        /// <summary> Width of cropping rectangle </summary>
        VFCAP_CROPWIDTH = 50002,
        /// <summary> Height of cropping rectangle </summary>
        VFCAP_CROPHEIGHT = 50003,
        /// <summary> Defines how the cropping is done, one of values in <see cref="CropStyles"> CropStyles </see> </summary>
        VFCAP_CROPSTYLE = 50004,
        /// <summary> Keeps aspect ratio during cropping or not </summary>
        VFCAP_FIXASPECTRATIO = 50005,
        /// <summary> Video refresh rate </summary>
        VFCAP_FRAMERATE = 50006,
        /// <summary> X coordinate of video on screen </summary>
        VFCAP_WINX = 50008,
        /// <summary> Y coordinate of video on screen </summary>
        VFCAP_WINY = 50009,
        /// <summary> Width of the video on screen </summary>
        VFCAP_WINWIDTH = 50010,
        /// <summary> Height of the video on screen </summary>
        VFCAP_WINHEIGHT = 50011
    }

    /// <summary>
    /// These are data types for the capability structure
    /// </summary>
    internal enum CapDataTypes : int
    {
        /// <summary> In the case of an error </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Values must match the native capability type IDs stored in CAPINFO.dwDataTypeId.
        /// </summary>
        DWORD = 5,
        BOOL = 6
    }

    /// <summary>
    /// These are container types for the capability structure
    /// </summary>
    internal enum CapContainerTypes : int
    {
        /// <summary> In case of an error </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Selects whether a capability is read with GetCapArray, GetCapEnum, a single value or
        /// GetCapRange; values must match CAPINFO.dwContainerId.
        /// </summary>
        ARRAY = 3,
        ENUMERATION = 4,
        ONEVALUE = 5,
        RANGE = 6
    }

    /// <summary>
    /// Exposed to the user. 
    /// Lists the image file formats supported
    /// </summary>
    public enum FileFormats : int
    {
        /// <summary>
        /// Gaps in the numbering match the native file format IDs, so these values must not be
        /// renumbered.
        /// </summary>
        TWFF_TIFF = 0,
        TWFF_BMP = 2,
        TWFF_JPEG = 4,
        /// <summary> Raw image data </summary>
        TWFF_DIB = 99
    }

    /// <summary>
    /// Exposed to the user. 
    /// Lists the order in which the bits are packed
    /// </summary>
    public enum BitOrders : int
    {
        LSBFIRST = 0,
        MSBFIRST = 1
    }

    /// <summary>
    /// Exposed to the user
    /// List the power modes supported
    /// </summary>
    public enum PowerModes : int
    {
        /// <summary> Device is off </summary>
        OFF = 0,
        STANDBY = 1,
        HALTED = 2,
        RUNNING = 3,
        ACQUIRING = 4
    }

    /// <summary>
    /// Exposed to the user
    /// List the resolutions supported
    /// </summary>
    public enum Resolutions : int
    {
        /// <summary>
        /// These are indices passed to the driver, not pixel sizes; R_160x120 and R_160x120_QQVGA
        /// share dimensions but are different entries.
        /// </summary>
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
        R_3032x2008 = 19,
        /// <summary>
        /// Reserved for a resolution the driver reports that is not listed here.
        /// </summary>
        UNKNOWN = -1
    }

    /// <summary>
    /// Exposed to the user
    /// Lists the color formats supported
    /// </summary>
    public enum ColorFormats : int
    {
        /// <summary>
        /// Numbering starts at 1, so zero is not a valid format.
        /// </summary>
        MONO1 = 1,
        MONO4 = 2,
        MONO8 = 3,
        RGB4 = 4,
        RGB8 = 5,
        RGB565 = 6,
        RGB555 = 7,
        RGB24 = 8,
        RGB32 = 9,
        AYUV = 10,
        UYVY = 11,
        Y411 = 12,
        Y211 = 13,
        YUY2 = 14,
        YVYU = 15,
        IF09 = 16,
        IYUV = 17,
        YV12 = 18,
        YVU9 = 19
    }

    /// <summary>
    /// Exposed to the user
    /// Lists the color data formats supported
    /// </summary>
    public enum ColorDataFormats : int
    {
        CHUNKY = 0,
        PLANAR = 1
    }

    /// <summary>
    /// Exposed to the user
    /// List the Aiming modes supported
    /// </summary>
    public enum AimingModes : int
    {
        OFF = 0,
        NORMAL = 1,
        PICKLIST = 2
    }

    /// <summary>
    /// Exposed to the user
    /// list the light sources supported
    /// </summary>
    public enum LightSources : int
    {
        /// <summary>
        /// Numeric order does not follow the wavelength order of the colors; keep the numeric
        /// values as they are.
        /// </summary>
        RED = 0,
        GREEN = 1,
        BLUE = 2,
        NONE = 3,
        WHITE = 4,
        UV = 5,
        IR = 6
    }
}
