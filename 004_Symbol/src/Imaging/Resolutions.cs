	/*
	 * Codes are not sorted by size; R_1024x768, for example, is zero.
	 */
	using Symbol;

namespace Symbol.Imaging
{
  public enum Resolutions
  {
    R_1024x768 = 0,
    R_800x600 = 1,
    R_752x480 = 2,
    R_640x480 = 3,
    R_1280x1024 = 4,
    R_160x120 = 5,
    R_320x240 = 6,
    /// <summary>
    /// Same size as R_160x120 but a separate code: seven, not five.
    /// </summary>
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
