/*
 * Defines the integer codes that describe a terminal's configuration and hardware: terminal model,
 * triggers and their stages, result codes, keyboard, touch, display, WAN, WLAN, UART, GPS, USB and
 * scanner types. It also defines a struct recording a trigger device together with the stage it
 * was registered for. No methods are declared, so the types carry values only. Some enumerations
 * give each member its own bit, while others number members in ranges grouped by the upper hex
 * digits, so whether values may be combined with bitwise OR depends on the enumeration. Several
 * enumerations hold two names with one value.
 */
using System;
using System.Windows.Forms;

namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Enumeration of TerminalTypes.
	/// External interface for terminal configuration type information.
	/// </summary>
	public enum TerminalTypes : int
	{
	    // Configuration type constants for N, W and C terminals.
		NONE                                = 0,
		/// <summary>
		/// GUN, BRICK and SHORT each take one bit (1, 2, 4). The codes after them are not single
		/// bits but numbers grouped by range: 0x3xx for MC3000 and MC3100, 0x4xx for MC1000, 0x5xx
		/// for WT40x0 and MC55, 0x6xx for ASPEN and VC6090, 0x7xx for MC70 and MC75, 0x8xx for UCA,
		/// STEALTH and MC17, and 0x9xx for MK500 and MK4000.
		/// </summary>
		GUN                                 = 0x00000001,
		BRICK								= 0x00000002,
		SHORT								= 0x00000004,
		NITRO								= 0x00000200,
		CONFIG_TYPE_TERMINAL_MC3000_CORE_42	= 0x00000300,
		CONFIG_TYPE_TERMINAL_MC3000_PRO_42	= 0x00000301,
		CONFIG_TYPE_TERMINAL_MC3000_CORE_50	= 0x00000302,
		CONFIG_TYPE_TERMINAL_MC3000_PRO_50	= 0x00000303,
		CONFIG_TYPE_TERMINAL_MC3000_WM_61	= 0x00000304,
		CONFIG_TYPE_TERMINAL_MC3100_PRO_60	= 0x00000310,
		CONFIG_TYPE_TERMINAL_MC3100_WM_61   = 0x00000311,
		/// <summary>
		/// In the 0x32x and 0x33x groups the last hex digit marks the variant the same way: 1 for
		/// GUN, 2 for ROTATE, 3 for STRAIGHT_SHOOTER.
		/// </summary>
		CONFIG_TYPE_TERMINAL_MC3100_PRO_60_GUN	        = 0x00000321,
		CONFIG_TYPE_TERMINAL_MC3100_PRO_60_ROTATE	    = 0x00000322,
		CONFIG_TYPE_TERMINAL_MC3100_PRO_60_STRAIGHT_SHOOTER	= 0x00000323,
		CONFIG_TYPE_TERMINAL_MC3100_WM_61_GUN	        = 0x00000331,
		CONFIG_TYPE_TERMINAL_MC3100_WM_61_ROTATE	    = 0x00000332,
		CONFIG_TYPE_TERMINAL_MC3100_WM_61_STRAIGHT_SHOOTER	= 0x00000333,
		CONFIG_TYPE_TERMINAL_MC1000_CORE_42_ENG	            = 0x00000400,
		CONFIG_TYPE_TERMINAL_MC1000_CORE_42_CHS	            = 0x00000401,
		CONFIG_TYPE_TERMINAL_MC1000_CORE_42_KOR	            = 0x00000402,
		CONFIG_TYPE_TERMINAL_MC1000_CORE_42_JPN	            = 0x00000403,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_ENG              = 0x00000501,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_ENG              = 0x00000502,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_FRA              = 0x00000503,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_ITA              = 0x00000504,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_GER              = 0x00000505,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_ESN              = 0x00000506,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_CHS              = 0x00000507,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_JPN              = 0x00000508,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_KOR              = 0x00000509,
		CONFIG_TYPE_TERMINAL_WT4070_PRO_50_CHT              = 0x0000050a,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_FRA              = 0x0000050b,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_ITA              = 0x0000050c,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_GER              = 0x0000050d,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_ESN              = 0x0000050e,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_CHS              = 0x0000050f,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_JPN              = 0x00000510,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_KOR              = 0x00000511,
		CONFIG_TYPE_TERMINAL_WT4090_PRO_50_CHT              = 0x00000512,
		CONFIG_TYPE_TERMINAL_MC55_WM_60                     = 0x00000550,
		CONFIG_TYPE_TERMINAL_MC55_WM_61                     = 0x00000551,
		CONFIG_TYPE_TERMINAL_MC55_CE_60                     = 0x00000560,
		/// <summary>
		/// ASPEN and VC6090 share 0x600 here and 0x601 below, so both names give the same value,
		/// and calling ToString on that value may return either name.
		/// </summary>
		CONFIG_TYPE_TERMINAL_ASPEN_WM_60                    = 0x00000600,
		CONFIG_TYPE_TERMINAL_VC6090_WM_60                   = 0x00000600,
		CONFIG_TYPE_TERMINAL_ASPEN_WM_61                    = 0x00000601,
		CONFIG_TYPE_TERMINAL_VC6090_WM_61                   = 0x00000601,
		CONFIG_TYPE_TERMINAL_MC70_WM_50                     = 0x00000701,
		CONFIG_TYPE_TERMINAL_MC75_WM_60                     = 0x00000750,
		CONFIG_TYPE_TERMINAL_MC75_PRO_60                    = 0x00000751,
		CONFIG_TYPE_TERMINAL_MC75_WM_61                     = 0x00000752,
		CONFIG_TYPE_TERMINAL_UCA_DEV						= 0x00000800,
		CONFIG_TYPE_TERMINAL_UCA_EVT1						= 0x00000801,
		CONFIG_TYPE_TERMINAL_UCA_H323						= 0x00000802,
		CONFIG_TYPE_TERMINAL_UCA_SIP_H323					= 0x00000803,
		CONFIG_TYPE_TERMINAL_UCA_SCCP						= 0x00000804,
        CONFIG_TYPE_TERMINAL_UCA                            = 0x00000805,
		CONFIG_TYPE_TERMINAL_STEALTH                        = 0x00000840,
        CONFIG_TYPE_TERMINAL_MC17         = 0x00000850,
        CONFIG_TYPE_TERMINAL_MK500        = 0x00000950,
        CONFIG_TYPE_TERMINAL_MK4000        = 0x00000965,

		/// <summary>
		/// EMULATOR is bit 15, 0x8000, above every other terminal code here; the largest of those
		/// is MC95_WM_61 at 0x2950.
		/// </summary>
		EMULATOR	=0x00008000,
		
		// MPA Terminals
		MPA_1_5	= 0x00001500,

        // MPA v2 WM 6.1 configuration
        MPA2_WM_61 = 0x00002000,
        // MPA v2 CE 6.0 configuration
        MPA2_CE_60 = 0x00002001,

        // MC95 pocket Notepad WM 6.1
        MC95_WM_61 = 0x00002950,
	}

	/// <summary>
	/// Enumeration of triggers.  As some devices have specific layout on the triggers design did not want pre added trigger number.
	/// PDT does not have GPIO and PDT does not have triggers, would only allocate what config will be used by various computer.
	/// </summary>
	public enum TriggerID : int
	{
		/// <summary>
		/// Each trigger repeats one bit in the low and the high byte, so the TriggerState masks
		/// pick out one half. For example, TRIGGER3 is 0x0404: 0x0404 &amp; STAGE1 (0x00FF) gives
		/// 0x0004, while 0x0404 &amp; STAGE2 (0xFF00) gives 0x0400.
		/// </summary>
		TRIGGER1        = 0x0101,
		TRIGGER2        = 0x0202,
		TRIGGER3        = 0x0404,
		TRIGGER4        = 0x0808,
		TRIGGER5        = 0x1010,
		TRIGGER6        = 0x2020,
		TRIGGER7        = 0x4040,
		EXTERNAL_TRIGGER= 0x8080,
		/// <summary>
		/// ALL_TRIGGERS sets all sixteen bits, which equals the OR of the eight trigger values
		/// above, from 0x0101 through 0x8080.
		/// </summary>
		ALL_TRIGGERS    = 0xFFFF,
	}

	/// <summary>
	/// Enumeration of combined states of all triggers.
	/// </summary>
	public enum TriggerState: int
	{
		/// <summary>
		/// STAGE1 covers the low byte and STAGE2 the high byte of a TriggerID value. RELEASED is
		/// zero, which is also the default value of this type.
		/// </summary>
		STAGE1     = 0x00FF,
		STAGE2     = 0xFF00,
		RELEASED   = 0x0000,
	}

	/// <summary>
	/// Enumeration of RCM Result codes.
	/// </summary>
	internal enum RCMResults : uint
	{
		/// <summary>
		/// Success is zero, and every error code has the form 0xA00000nn, with nn counting up from
		/// 0x01 to 0x18. These values exceed int.MaxValue, so the enum needs its uint base; they
		/// would not fit an int.
		/// </summary>
		E_RCM_SUCCESS               = 0x00000000,
		E_RCM_ALREADYINITIALIZED	= 0xA0000001,
		E_RCM_CREATEEVENTFAILED     = 0xA0000002,
		E_RCM_CREATETHREADFAILED	= 0xA0000003,
		E_RCM_NOTENOUGHMEMORY       = 0xA0000004,
		E_RCM_NOTINITIALIZED		= 0xA0000005,
		E_RCM_INVALIDDVCCONTEXT     = 0xA0000006,
		E_RCM_INVALIDOPNCONTEXT     = 0xA0000007,
		E_RCM_CANTREADREGVALUE      = 0xA0000008,
		E_RCM_CANTOPENREGKEY		= 0xA0000009,
		E_RCM_INVALIDIOCTRL			= 0xA000000A,
		E_RCM_NULLPTR				= 0xA000000B,
		E_RCM_BADSTRUCTINFO			= 0xA000000C,
		E_RCM_PARAMMISSING			= 0xA000000D,
		E_RCM_BUFFERTOOSMALL		= 0xA000000E,
		E_RCM_MISSINGFIELD			= 0xA000000F,
		E_RCM_INVALIDHANDLE			= 0xA0000010,
		E_RCM_INVALIDPARAM			= 0xA0000011,
		E_RCM_INVALIDDEVICENAME		= 0xA0000012,
		E_RCM_TRIGGERINUSE			= 0xA0000013,
		E_RCM_NOTIFYERROR			= 0xA0000014,
		E_RCM_NOTSUPPORTED			= 0xA0000015,
		E_RCM_INVALIDCONFIGTYPE		= 0xA0000016,
		E_RCM_EXCEPTION				= 0xA0000017, // Exception occured in Initialize
		E_RCM_WIN32ERROR			= 0xA0000018, // Return status for Win32 errors
	}

	/// <summary>
	/// Keyboard Enumeration
	/// </summary>
	public enum KeyboardTypes : int
	{
		NONE				= 0x0,
		/// <summary>
		/// Only the first five keyboard codes, 0x01 to 0x10, are single bits. From 0x20 on the
		/// codes are numbers grouped by model range, such as 0x1xx for MC3000, 0x5xx for MC17 and
		/// MC55, 0x6xx for MK500 and 0x7xx for MC75.
		/// </summary>
		KEYS_53				= 0x01,
		KEY_43				= 0x02,
		KEYS_53_VT			= 0x04,
		KEYS_53_3270		= 0x08,
		KEYS_53_5250		= 0x10,
		PDT9000_28KEY		= 0x20,
		KEY_3801			= 0x21,
		KEY_3802			= 0x22,
		PDT9000_53KEY_THD	= 0x23,
		PDT9000_28KEY_COKE	= 0x24,
		MC95_ALPHA_NUMERIC		= 0x30,
		MC95_TELE_NUMERIC_BIO	= 0x31,
		MC95_TELE_NUMERIC		= 0x32,
		MC95_LEGACY_NUMERIC		= 0x33,
		MC95_ALPHA_PRIMARY		= 0x34,
		PDT9000_20KEY		= 0x40,
		MC3000_28KEY		= 0x101,
		MC3000_38KEY		= 0x102,
		MC3000_48KEY		= 0x103,
		MC3000_28KEY_FP		= 0x104,
		MC70_NUMERICKEY		= 0x201,
		MC70_QWERTYKEY		= 0x202,
		WT4090_TRPLTAP		= 0x301,
		WT4090_DBLTAP		= 0x302,
		URA_SMALL_DEV		= 0x401,
		URA_BIG_DEV			= 0x402,
		URA_SMALL			= 0x403,
		URA_BIG				= 0x404,
		STEALTH				= 0x440,
		MC17_KEYBOARD		= 0x500,
		MC55_QWERTYKEY		= 0x550,
		MC55_AZERTYKEY		= 0x551,
		MC55_QWERTZKEY		= 0x552, 
		MC55_NUMERICKEY		= 0x553,
		MC55_PIMKEY			= 0x554,
        MK500_KEYBOARD      = 0x600,
        MC75_NUMERICKEY     = 0x700,
		MC75_QWERTYKEY		= 0x701,
        MC75_AZERTYKEY      = 0x702,
        MC75_QWERTZKEY      = 0x703,
		ASPEN_69KEY			= 0x800,

		/// <summary>
		/// MATRIX, MATRIX_REMAP and DYNAMIC are the bits 0x1000, 0x2000 and 0x8000. Each lies above
		/// the largest model code, ASPEN_69KEY at 0x800.
		/// </summary>
		MATRIX				= 0x1000,
		MATRIX_REMAP		= 0x2000,
		DYNAMIC				= 0x8000,
	}

	/// <summary>
	/// Touch Enumeration
	/// </summary>
	public enum TouchTypes : int
	{ 
		/// <summary>
		/// Touch codes count up rather than use bits, so CODEC at 0x03 is its own type and not
		/// TYPE0 combined with PRODUCTION.
		/// </summary>
		NONE				= 0x0,
		TYPE0				= 0x01,
		PRODUCTION			= 0x02,
		CODEC 				= 0x03,
	}

	/// <summary>
	/// Display Enumeration
	/// </summary>
	public enum DisplayTypes : int
	{
		/// <summary>
		/// The two CONFIG_TYPE_DISPLAY_PDT9000 codes and PDT9000_PPD_BW are 1, 2 and 4. Panel codes
		/// start at 0x100 and are grouped by range, with further groups at 0x15x, 0x2xx and 0x300.
		/// </summary>
		NONE                                        = 0x00000000,
		CONFIG_TYPE_DISPLAY_PDT9000_COLOR           = 0x00000001,
		CONFIG_TYPE_DISPLAY_PDT9000_BW              = 0x00000002,

		PDT9000_PPD_BW                              = 0x00000004,

		LQ039Q2DS53_COLOR							= 0x00000100,
		LQ035Q2DD54_COLOR							= 0x00000101,
		PALM160X160_MONO							= 0x00000102,
		LQ030B7DD01_COLOR_324						= 0x00000103,			
		ES50512FLWP_MONO_320						= 0x00000104,
		ES50528FLWP_MONO_240						= 0x00000105,
		LQ121S1DG41_COLOR_VGA						= 0x00000106,
		LQ121S1DG41_COLOR_HALF_VGA          		= 0x00000107,
		LTD121C30S_COLOR_VGA						= 0x00000108,
		G121SN01_COLOR_VGA							= 0x00000109,
		LQ035Q7DH02_COLOR							= 0x0000010A,
		LTP283QV_COLOR								= 0x0000010B,
		LS037V7DW01_COLOR_VGA						= 0x0000010C,
		TD037MHEA1_COLOR_VGA						= 0x0000010D,
		ST7565R_MONO    							= 0x0000010E,
		TX07D04VM_COLOR     						= 0x00000110,
		CONFIG_TYPE_DISPLAY_LS037V7DW01_COLOR_QVGA 	= 0x00000111,
		CONFIG_TYPE_DISPLAY_TD037MHEA1_COLOR_QVGA	= 0x00000112,
		CONFIG_TYPE_DISPLAY_A035QN02_COLOR_QVGA		= 0x00000113,

		TD035SHED1_COLOR_VGA						= 0x00000150,
		CONFIG_TYPE_DISPLAY_TD035SHED1_COLOR_QVGA	= 0x00000155,

		TD028TTEA1_COLOR							= 0x00000200,
		LH350V01_COLOR_VGA							= 0x00000201,
		LH350V01_COLOR_QVGA							= 0x00000202,
		LH370V01_COLOR_VGA							= 0x00000203,
		L5F30981T00_COLOR_320                       = 0x00000204, 
		LTA065B0D0F_COLOR                           = 0x00000300,     
	};

	/// <summary>
	/// WAN Enumeration
	/// </summary>
	public enum WANTypes : int
	{
		/// <summary>
		/// WAN codes count up from 0x01 to 0x16 and are not bits. For example, 0x03 is
		/// MC46_GPRS_850, not G20 (1) combined with C18 (2).
		/// </summary>
		NONE                        = 0x00000000,
		G20                         = 0x00000001,
		C18                         = 0x00000002,      
		MC46_GPRS_850               = 0x00000003,
		CDMA_VERIZON                = 0x00000004,
		CDMA_BELL_MOBILITY          = 0x00000005,
		CDMA_WESTERN_WIRELESS       = 0x00000006,
		CDMA_TELUS                  = 0x00000007,
		CDMA_MOBILENET              = 0x00000008,
		CDMA_SK_TELECOM             = 0x00000009,
		CDMA_NEW_ZEALAND_MOBILE     = 0x0000000a,
		CDMA_TELSTRA                = 0x0000000b,
		CDMA_CHINA_UNICOM           = 0x0000000c,
		NEXTEL_IDEN                 = 0x0000000d,
		WAN_MC75                    = 0x0000000e,
		WAN_EVDO                    = 0x0000000f,

		IDEN_SOUTHERNLINC           = 0x00000010,
		IDEN_KTPOWERTEL             = 0x00000011,

         // PowerHammer HSDPA setup
        HSDPA_HC25					= 0x00000012,

        // PowerHammer EVDO setup
        EVDO_MC5725					= 0x00000013,
    
        // Ferrara setup
        HSPA_MC8790					= 0x00000014,
    
        // Sable setup
        EVDO_MC5727					= 0x00000015,
    
        // Sable setup
        HSDPA_HC28					= 0x00000016,

        // Alias for PowerHammer HSDPA
        GSM                         = 0x12,

        // Sable and Ferrara EVDO and EVDO-HSPA
        CDMA                        = 0x15,

        /// <summary>
        /// DYNAMIC is bit 15, 0x8000, set apart from the counted codes. The GSM and CDMA aliases
        /// above repeat 0x12 and 0x15, the values of HSDPA_HC25 and EVDO_MC5727, so ToString on
        /// those values may return either name.
        /// </summary>
        DYNAMIC						= 0x00008000,
	}

	/// <summary>
	/// WLAN Enumeration
	/// </summary>
	public enum WLANTypes : int
	{
		/// <summary>
		/// After NONE, each WLAN code takes its own bit from 0x01 up to 0x100. Any set of them can
		/// therefore be ORed into one value without two members overlapping.
		/// </summary>
		NONE         = 0x00000000,
		ONBOARD      = 0x00000001,
		FH           = 0x00000002,
		DS           = 0x00000004,
		CISCO        = 0x00000008,
		PRISM        = 0x00000010,
		PHOTON       = 0x00000020, 
		PHOTON_802_11_BGA = 0x00000040,
		JEDI_802_11_BG    = 0x00000080,
		JEDI_802_11_BGA   = 0x00000100,
	}

	/// <summary>
	/// UART Enumeration
	/// </summary>
	public enum UARTTypes : int
	{
		/// <summary>
		/// UART, GPS and USB each define only NONE and one other type at 0x01.
		/// </summary>
		NONE             = 0x00000000,
		EXT_DUART        = 0x00000001,
	}

	/// <summary>
	/// GPS Enumeration
	/// </summary>
	public enum GPSType : int
	{
		NONE         = 0x00000000,
		GSC3F_LP     = 0x00000001,
	}

	/// <summary>
	/// USB Enumeration
	/// </summary>
	public enum USBTypes : int
	{
		NONE       = 0x00000000,
		TYPE0      = 0x01,
	}

	// SCANNER Enumeration
	public enum ScannerTypes : int
	{
		/// <summary>
		/// After NONE, scanner codes are single bits from 0x01 to 0x800, and EMULATION sits apart
		/// at 0x8000, bit 15.
		/// </summary>
		NONE       = 0x00000000,
		SE1200HP   = 0x01,
		SE1224     = 0x02,
		SE2200     = 0x04,
		PICOIMAGER = 0x08,
		SE1524     = 0x10,
		SE923      = 0x20,
		SE824      = 0x40,
		SE950      = 0x80,
		SE955	   = 0x100,
		PICOIMAGER_HD = 0x200,
		PICOIMAGER_DOT = 0x400,
		BLOCKBUSTER = 0x800,
		EMULATION       = 0x8000,
	}

	/// <summary>
	/// Represents Trigger info.
	/// </summary>
    public struct RegisteredTriggerInfo
    {
        /// <summary>
        /// A default-constructed value leaves registeredStage at zero, which is
        /// TriggerState.RELEASED. Assigning the struct copies both fields, so setting
        /// registeredStage on a copy leaves the original unchanged.
        /// </summary>
        public TriggerDevice device;
        public TriggerState registeredStage;
    }
}
