namespace Symbol.Imaging2
{
    /// <summary>
    /// Powermodes to be passed as an argument to IMGSetValue
    /// </summary>
    public enum PowerModes
    {
        /// <summary>
        /// Power off
        /// </summary>
        OFF,

        /// <summary>
        /// Standby	
        /// </summary>
        STANDBY,

        /// <summary>
        /// Halted
        /// </summary>
        HALTED,

        /// <summary>
        /// Running
        /// </summary>
        RUNNING,

        /// <summary>
        /// Acquiring a single image	
        /// </summary>
        ACQUIRING
    }

    /// <summary>
    /// Aiming mode
    /// </summary>
    public enum AimingModes
    {
        /// <summary>
        /// Off
        /// </summary>
        OFF,

        /// <summary>
        /// Normal mode
        /// </summary>
        NORMAL,

        /// <summary>
        /// Picklist mode
        /// </summary>
        PICKLIST
    }

    /// <summary>
    /// Crop style
    /// </summary>
    public enum CropStyles
    {
        /// <summary>
        /// Fill mode
        /// </summary>
        FILL,

        /// <summary>
        /// Lighten mode
        /// </summary>
        LIGHTEN,

        /// <summary>
        /// Darken mode
        /// </summary>
        DARKEN,

        /// <summary>
        /// Frame mode
        /// </summary>
        FRAME
    }

    /// <summary>
    /// Fileformats.
    /// </summary>
    public enum FileFormats
    {
        /// <summary>
        /// TIFF image
        /// </summary>
        TWFF_TIFF,

        /// <summary>
        /// BMP
        /// </summary>
        TWFF_BMP = 2,

        /// <summary>
        /// JPEG
        /// </summary>
        TWFF_JPEG = 4,

        /// <summary>
        /// DIB
        /// </summary>
        TWFF_DIB = 99
    }

    /// <summary>
    /// Light sources
    /// </summary>
    public enum LightSources
    {
        /// <summary>
        /// Red light
        /// </summary>
        RED,

        /// <summary>
        /// Green light
        /// </summary>
        GREEN,

        /// <summary>
        /// Blue light
        /// </summary>
        BLUE,

        /// <summary>
        /// No light
        /// </summary>
        NONE,

        /// <summary>
        /// White light
        /// </summary>
        WHITE,

        /// <summary>
        /// Ultraviolet light
        /// </summary>
        UV,

        /// <summary>
        /// Infrared light
        /// </summary>
        IR
    }

    /// <summary>
    /// Bit orders
    /// </summary>
    public enum BitOrders
    {
        /// <summary>
        /// Least significant bit first
        /// </summary>
        LSBFIRST,
        
        /// <summary>
        /// Most significant bit first
        /// </summary>
        MSBFIRST
    }

    /// <summary>
    /// The different Color Formats allowed
    /// </summary>
    public enum ColorFormats
    {
        /// <summary>
        /// (1 bit per pixel, [LSB-MSB])
        /// </summary>
        MONO1 = 1,

        /// <summary>
        /// (4 bit per pixel, [LSB-MSB])
        /// </summary>
        MONO4,

        /// <summary>
        /// (8 bits per pixel)
        /// </summary>
        MONO8,

        /// <summary>
        /// (4 bits per pixel, [LSB-MSB])
        /// </summary>
        RGB4,

        /// <summary>
        /// (8 bits per pixel)
        /// </summary>
        RGB8,

        /// <summary>
        /// (16 bits per pixel, [LSB-MSB]) 5 bits red, 6 bits green, 5 bits blue.
        /// </summary>
        RGB565,

        /// <summary>
        /// (16 bits per pixel, [LSB-MSB]) 5 bits red, 5 bits green, 5 bits blue
        /// </summary>
        RGB555,

        /// <summary>
        /// (24 bits per pixel, [blue-green-red])
        /// </summary>
        RGB24,

        /// <summary>
        /// (32 bits per pixel, [blue-green-red])
        /// </summary>
        RGB32,

        /// <summary>
        /// (32 bits per pixel, [alpha-Y-U-V])
        /// </summary>
        AYUV,

        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        UYVY,

        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        Y411, 

        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        Y211,
        
        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        YUY2,
        
        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        YVYU,
        
        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y]), Planar, 16 Y's, 8 Cb, 8 Cr, 4x4-pixel square has 16 Y, 4 Cb and 4 Cr.
        /// </summary>
        IF09, 

        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        IYUV,
        
        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        YV12,
        
        /// <summary>
        /// (16 bits per pixel, [U-Y-V-Y])
        /// </summary>
        YVU9
    }

    /// <summary>
    /// The coding of color data in units of bits per pixel.
    /// </summary>
    public enum ColorDataFormats
    {
        /// <summary>
        /// Chunky	
        /// </summary>
        CHUNKY,

        /// <summary>
        /// Planar
        /// </summary>
        PLANAR,
    }

    /// <summary>
    /// Supported the various device types within the same vendor ID.
    /// </summary>
	public enum DEVICETYPES
	{
        /// <summary>
        /// Internal imager
        /// </summary>
		INTERNAL_IMAGER1 = 0,

		/// <summary>
		/// Internal camera
		/// </summary>
		INTERNAL_CAMERA1 = 1,

        /// <summary>
        /// Bluetooth imager
        /// </summary>
        BT_IMAGER1 = 10,

        /// <summary>
        /// Bluetooth camera
        /// </summary>
		BT_CAMERA1 = 11,

        /// <summary>
        /// Serial imager
        /// </summary>
        SERIAL_IMAGER1 = 20,

        /// <summary>
        /// Serial camera
        /// </summary>
		SERIAL_CAMERA1 = 21,

        /// <summary>
        /// First available device
        /// </summary>
		FIRSTAVAILABLE=255
	}
    
    /// <summary>
    /// The front of the back cameras in CX
    /// </summary>
	public enum Triggers: uint
	{
		/// <summary>
		/// Camera trigger top
		/// </summary>
        TRIGGER1 = 0x00000100,
        
        /// <summary>
        /// Camera trigger bottom
        /// </summary>
        TRIGGER2 = 0x00000200,

        /// <summary>
        /// Bit flag. Values can be ORed, and all bits from 0x100 to 0x4000 fall inside ALLTRIGGERS.
        /// </summary>
        TRIGGER3 = 0x00000400,

		/// <summary>
		/// Bit flag, ORed with the others when several triggers are registered.
		/// </summary>
		TRIGGER4 = 0x00000800,
		
		/// <summary>
		/// Camera button left
		/// </summary>
		TRIGGER5 = 0x00001000,

        /// <summary>
        /// Camera button right
        /// </summary>
		TRIGGER6 = 0x00002000,

		/// <summary>
		/// Highest defined trigger bit. ALLTRIGGERS (0xffff) also covers the lower bits that no
		/// member names.
		/// </summary>
		TRIGGER7 = 0x00004000,
		
		/// <summary>
		/// All of the above triggers
		/// </summary>
        ALLTRIGGERS = 0x0000ffff,

        /// <summary>
        /// None
        /// </summary>
        NONE = 0x00000000
	}

    /// <summary>
    /// The supported device status changed events
    /// </summary>
    public enum STATUSEVENTTYPES
    {
        /// <summary>
        /// Camera is capturing an image
        /// </summary>
        CAPTURE,

        /// <summary>
        /// Camera is freezing the images.
        /// </summary>
        FREEZE,

        /// <summary>
        /// Camera unfreezes the image.
        /// </summary>
        UNFREEZE,

        /// <summary>
        /// Camera is saving an image to a file.
        /// </summary>
        FILESAVE
    }

    /// <summary>
    /// Result codes returned by the imaging functions
    /// </summary>
    public enum IMGResults
    {
        /// <summary>
        /// Codes other than SUCCESS and UNKNOWN_ERROR are 32-bit values with the high bits
        /// 0xA0000000 read as signed. For example, -1610612735 is 0xA0000001.
        /// </summary>
        SUCCESS = 0,
        /// <summary>
        /// The member name is the resource key for the message, so renaming a member changes which
        /// text is looked up.
        /// </summary>
        UNKNOWN_ERROR = -1,
        E_IMG_NULLPTR = -1610612735,
        E_IMG_NOTENOUGHMEMORY = -1610612734,
        E_IMG_INVALIDHANDLE = -1610612733,
        E_IMG_INVALIDDEVICE = -1610612732,
        E_IMG_NOTINITIALIZED = -1610612731,
        E_IMG_CANTLOADDEVICE = -1610612730,
        E_IMG_CANTUNLOADDEVICE = -1610612729,
        E_IMG_NOIMAGE = -1610612728,
        E_IMG_NOMOREITEMS = -1610612727,
        E_IMG_CANTSTARTDEVICE = -1610612726,
        E_IMG_BUFFERSIZEIN = -1610612725,
        E_IMG_BUFFERSIZEOUT = -1610612724,
        E_IMG_STRUCTSIZE = -1610612723,
        E_IMG_MAPPOINTERFAILED = -1610612722,
        E_IMG_BUFFERTOSMALL = -1610612721,
        E_IMG_LOCKFAILED = -1610612720,
        E_IMG_NOTACQUIRING = -1610612719,
        E_IMG_CANTOPENREGKEY = -1610612718,
        E_IMG_READINGPARAMKEY = -1610612717,
        E_IMG_OPENINGPARAMKEY = -1610612716,
        E_IMG_READINGACTIVEKEY = -1610612715,
        E_IMG_OPENINGACTIVEKEY = -1610612714,
        E_IMG_INVALIDOPENCONTEXT = -1610612713,
        E_IMG_INVALIDDEVCONTEXT = -1610612712,
        E_IMG_INVALIDIOCTRL = -1610612711,
        E_IMG_PDDNOTLOADED = -1610612710,
        E_IMG_CAPNOTSUPPORTED = -1610612709,
        E_IMG_CAPINVALIDVALUE = -1610612708,
        E_IMG_CAPINVALIDTYPE = -1610612707,
        E_IMG_CAPINVALIDCONTAINER = -1610612706,
        E_IMG_CAPREADONLY = -1610612705,
        E_IMG_WIN32ERROR = -1610612704,
        E_IMG_EXCEPTION = -1610612703,
        E_IMG_MISSINGFIELD = -1610612702,
        E_IMG_DEVICEFAILURE = -1610612701,
        E_IMG_INVALIDPDDCONTEXT = -1610612700,
        E_IMG_INVALIDWINDOWHANDLE = -1610612699,
        E_IMG_GETIMAGETIMEDOUT = -1610612698,
        E_IMG_BADIMAGEFORMAT = -1610612697,
        E_IMG_DEVICENOTSTARTED = -1610612696,
        E_IMG_DEVICEDISABLED = -1610612695,
        E_IMG_CANTLOADHALDLL = -1610612694,
        E_IMG_INVALIDHALDLL = -1610612693,
        E_IMG_RUNNING = -1610612692,
        /// <summary>
        /// PENDING is 0xA0000050, and the last four codes sit at 0xA0000070 and above. These values
        /// must stay exactly as the native side returns them.
        /// </summary>
        PENDING = -1610612656,
        NOCAPTUREISSUED = -1610612624,
        FILEALREADYEXISTS = -1610612623,
        NOACTIVATORSPRESENT = -1610612622,
        ACTIVATORREGISTRATIONFAILURE = -1610612621
    }

    /// <summary>
    /// Supported image resolutions
    /// </summary>
    public enum Resolutions
    {
        /// <summary>
        /// Values are passed straight to DEVCAP_RESOLUTION, so they must match the native indices,
        /// not the pixel sizes.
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
        /// -1 is outside the native index range and marks a resolution that cannot be mapped.
        /// </summary>
        UNKNOWN = -1
    }

    #region Enums and constants needed for the IMAGE_GetCapCurrValue Semantics
    /// <summary>
    /// The different CAPS
    /// </summary>	
    public enum CapIDs
    {
        /// <summary>
        /// device power mode (no container)
        /// </summary>
        DEVCAP_POWERMODE = 10001,

        /// <summary>
        /// native resolution in x direction (no container)
        /// </summary>
        DEVCAP_XNATIVERESOLUTION,

        /// <summary>
        /// native resolution in y direction (no container)
        /// </summary>
        DEVCAP_YNATIVERESOLUTION,
        
        /// <summary>
        /// color format (no container)
        /// </summary>
        DEVCAP_COLORFORMAT,

        /// <summary>
        /// bit order used for TIFF and BMP image file types (no container)
        /// </summary>
        DEVCAP_BITORDER,      

        /// <summary>
        /// color data organization (no container)
        /// </summary>
        DEVCAP_PLANEORCHUNKY,

        /// <summary>
        /// light source for video images (no container)
        /// </summary>
        DEVCAP_LIGHTSOURCE,

        /// <summary>
        /// timeout in milliseconds for GetImage function to return (no container)
        /// </summary>
        DEVCAP_GETIMAGETIMEOUT,      

        /// <summary>
        /// resolution for video and still images (no container)
        /// </summary>  
        DEVCAP_RESOLUTION = 10011,

        /// <summary>
        /// focus length for lens (see description for details) (no container)
        /// </summary>
        ACQCAP_FOCUSLENGTH = 30000,
        
        /// <summary>
        /// automatic control of image characteristics (no container)
        /// </summary> 
        ACQCAP_AUTOEXPOSURE,

        /// <summary>
        /// brightness of the image (no container)
        /// </summary>
        ACQCAP_BRIGHTNESS,

        /// <summary>
        /// exposure time required to acquire image  (no container)
        /// </summary>
        ACQCAP_EXPOSURETIME,

        /// <summary>
        /// analog gain  (no container)
        /// </summary>
        ACQCAP_GAINANALOG,

        /// <summary>
        /// digital gain  (no container)
        /// </summary>
        ACQCAP_GAINDIGITAL,

        /// <summary>
        /// light state (default if not present: ON) (no container)
        /// </summary>
        ACQCAP_LAMPSTATE,

        /// <summary>
        /// aiming beam state  (no container)
        /// </summary>
        ACQCAP_AIMING,

        /// <summary>
        /// firmware autoexposure settle time  (no container)
        /// </summary>
        ACQCAP_AESETTLE,

        /// <summary>
        /// Firmware autoexposure frame skip value  (no container)
        /// </summary>
        ACQCAP_AEFRAMESKIP,

        /// <summary>
        /// file format of image file  (no container)
        /// </summary>
        IMGCAP_FILEFORMAT = 40000,

        /// <summary>
        /// JPEG compression quality  (no container)
        /// </summary>
        IMGCAP_JPEGQUALITY,

        /// <summary>
        /// size of the image in bytes  (no container)
        /// </summary>
        IMGCAP_JPEGSIZE,

        /// <summary>
        /// crop X value  (no container)
        /// </summary>
        IMGCAP_CROPX,

        /// <summary>
        /// crop Y value  (no container)
        /// </summary>
        IMGCAP_CROPY,

        /// <summary>
        /// crop width  (no container)
        /// </summary>
        IMGCAP_CROPWIDTH,

        /// <summary>
        /// crop height  (no container)
        /// </summary>
        IMGCAP_CROPHEIGHT,

        /// <summary>
        /// crop and size image to viewfinder window size (no container)
        /// </summary>
        IMGCAP_MATCHVFCAPCROP,

        /// <summary>
        /// image has been mirror flipped  (no container)
        /// </summary>
        IMGCAP_FLIPHORIZONTAL,

        /// <summary>
        /// image has been flip vertically  (no container)
        /// </summary>
        IMGCAP_FLIPVERTICAL,

        /// <summary>
        /// image has been rotated  (no container)
        /// </summary>
        IMGCAP_ROTATE,

        /// <summary>
        /// image has been negated (no container)
        /// </summary>
        IMGCAP_NEGATIVE,

        /// <summary>
        /// upper left X position  (no container)
        /// </summary>
        VFCAP_CROPX = 50000,
        
        /// <summary>
        /// upper left Y position  (no container)
        /// </summary>
        VFCAP_CROPY,

        /// <summary>
        /// crop width  (no container)
        /// </summary>
        VFCAP_CROPWIDTH,

        /// <summary>
        /// crop height  (no container)
        /// </summary>
        VFCAP_CROPHEIGHT,

        /// <summary>
        /// treatment of uncommon aspect ratio  (no container)
        /// </summary>
        VFCAP_CROPSTYLE,

        /// <summary>
        /// specific aspect ratio to obtain  (no container)
        /// </summary>
        VFCAP_FIXASPECTRATIO,

        /// <summary>
        /// number of frames per second  (no container)
        /// </summary>
        VFCAP_FRAMERATE,

        /// <summary>
        ///  upper left X position of the viewfinder window  (no container)
        /// </summary>
        VFCAP_WINX = 50008,
        
        /// <summary>
        /// upper left Y position of the viewfinder window  (no container)
        /// </summary>
        VFCAP_WINY,
        
        /// <summary>
        /// width of the viewfinder window  (no container)
        /// </summary>
        VFCAP_WINWIDTH,

        /// <summary>
        /// height of the viewfinder window  (no container)
        /// </summary>
        VFCAP_WINHEIGHT
    }
    #endregion
}
