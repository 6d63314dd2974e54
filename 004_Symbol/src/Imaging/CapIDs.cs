	using Symbol;

namespace Symbol.Imaging
{
  /// <summary>
  /// Each group occupies its own block of ten thousand: DevCaps 10000s, AcqCaps 30000s, ImgCaps
  /// 40000s, VfCaps 50000s. The hex comments give the same values, for example 10001 is 0x2711.
  /// </summary>
  public enum CapIDs
  {
    DEVCAP_POWERMODE = 10001, // DevCaps group, 0x2711 hex
    DEVCAP_XNATIVERESOLUTION = 10002, // DevCaps group, 0x2712 hex
    DEVCAP_YNATIVERESOLUTION = 10003, // DevCaps group, 0x2713 hex
    DEVCAP_COLORFORMAT = 10004, // DevCaps group, 0x2714 hex
    DEVCAP_BITORDER = 10005, // DevCaps group, 0x2715 hex
    DEVCAP_PLANEORCHUNKY = 10006, // DevCaps group, 0x2716 hex
    DEVCAP_LIGHTSOURCE = 10007, // DevCaps group, 0x2717 hex
    DEVCAP_GETIMAGETIMEOUT = 10008, // DevCaps group, 0x2718 hex
    /// <summary>
    /// The numbering jumps from 10008 to 10011, so 10009 and 10010 have no name here.
    /// </summary>
    DEVCAP_RESOLUTION = 10011, // DevCaps group, 0x271B hex
    ACQCAP_FOCUSLENGTH = 30000, // AcqCaps group, 0x7530 hex
    ACQCAP_AUTOEXPOSURE = 30001, // AcqCaps group, 0x7531 hex
    ACQCAP_BRIGHTNESS = 30002, // AcqCaps group, 0x7532 hex
    ACQCAP_EXPOSURETIME = 30003, // AcqCaps group, 0x7533 hex
    ACQCAP_GAINANALOG = 30004, // AcqCaps group, 0x7534 hex
    ACQCAP_GAINDIGITAL = 30005, // AcqCaps group, 0x7535 hex
    ACQCAP_LAMPSTATE = 30006, // AcqCaps group, 0x7536 hex
    ACQCAP_AIMING = 30007, // AcqCaps group, 0x7537 hex
    ACQCAP_AESETTLE = 30008, // AcqCaps group, 0x7538 hex
    ACQCAP_AEFRAMESKIP = 30009, // AcqCaps group, 0x7539 hex
    IMGCAP_FILEFORMAT = 40000, // ImgCaps group, 0x9C40 hex
    IMGCAP_JPEGQUALITY = 40001, // ImgCaps group, 0x9C41 hex
    IMGCAP_JPEGSIZE = 40002, // ImgCaps group, 0x9C42 hex
    IMGCAP_CROPX = 40003, // ImgCaps group, 0x9C43 hex
    IMGCAP_CROPY = 40004, // ImgCaps group, 0x9C44 hex
    IMGCAP_CROPWIDTH = 40005, // ImgCaps group, 0x9C45 hex
    IMGCAP_CROPHEIGHT = 40006, // ImgCaps group, 0x9C46 hex
    IMGCAP_MATCHVFCAPCROP = 40007, // ImgCaps group, 0x9C47 hex
    IMGCAP_FLIPHORIZONTAL = 40008, // ImgCaps group, 0x9C48 hex
    IMGCAP_FLIPVERTICAL = 40009, // ImgCaps group, 0x9C49 hex
    IMGCAP_ROTATE = 40010, // ImgCaps group, 0x9C4A hex
    IMGCAP_NEGATIVE = 40011, // ImgCaps group, 0x9C4B hex
    /// <summary>
    /// InternalCapIDs uses 50007 for VFCAP_WINHANDLE, which is why this list goes from 50006 to
    /// 50008.
    /// </summary>
    VFCAP_CROPX = 50000, // VfCaps group, 0xC350 hex
    VFCAP_CROPY = 50001, // VfCaps group, 0xC351 hex
    VFCAP_CROPWIDTH = 50002, // VfCaps group, 0xC352 hex
    VFCAP_CROPHEIGHT = 50003, // VfCaps group, 0xC353 hex
    VFCAP_CROPSTYLE = 50004, // VfCaps group, 0xC354 hex
    VFCAP_FIXASPECTRATIO = 50005, // VfCaps group, 0xC355 hex
    VFCAP_FRAMERATE = 50006, // VfCaps group, 0xC356 hex
    /// <summary>
    /// These last four have no hex comment; 50008 is 0xC358, continuing the same block.
    /// </summary>
    VFCAP_WINX = 50008,
    VFCAP_WINY = 50009,
    VFCAP_WINWIDTH = 50010,
    VFCAP_WINHEIGHT = 50011
  }
}
