/*
 * Names display values that configuration index 1 (ConfigData.DISPLAY) may report. The first three
 * values after NONE are single bits. From 0x0100 up, the values are distinct codes that share
 * bits, so a reading must be compared for equality rather than tested with a bit mask.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Display type.
	/// </summary>
	public enum DisplayTypes : int
	{	
		NONE						= 0x00,
		CONFIG_TYPE_DISPLAY_PDT9000_COLOR	= 0x01,
		CONFIG_TYPE_DISPLAY_PDT9000_BW	= 0x02,
		PDT9000_PPD_BW				= 0x04,
		LQ039Q2DS53_COLOR			= 0x0100,
		LQ035Q2DD54_COLOR			= 0x0101,
		PALM160X160_MONO			= 0x0102,
		LQ030B7DD01_COLOR_324		= 0x0103,
		ES50512FLWP_MONO_320		= 0x0104,
		ES50528FLWP_MONO_240		= 0x0105,
        LQ121S1DG41_COLOR_VGA       = 0x0106,
        LQ121S1DG41_COLOR_HALF_VGA  = 0x0107,
        LTD121C30S_COLOR_VGA        = 0x0108,
        G121SN01_COLOR_VGA          = 0x0109,
        LQ035Q7DH02_COLOR			= 0x010A,
		LTP283QV_COLOR			    = 0x010B,
        LS037V7DW01_COLOR_VGA       = 0x010C,
        TD037MHEA1_COLOR_VGA        = 0x010D,
        ST7565R_MONO                = 0x010E,
		/// <summary>
		/// The codes skip 0x010F here and then jump to 0x0150 and 0x0200, so a new member needs a
		/// value checked against the whole list.
		/// </summary>
		TX07D04VM_COLOR				= 0x0110,
		TD035SHED1_COLOR_VGA		= 0x0150,
        TD028TTEA1_COLOR            = 0x0200,
	}
}
