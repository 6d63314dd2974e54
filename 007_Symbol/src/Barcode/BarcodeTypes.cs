namespace Symbol.Barcode
{
	// Types the code base uses but does not declare. Their numbers are the scanner driver's and are
	// not given anywhere in the code, so they are chosen here (the scanner stand-in,
	// stubs/native/scnapi32.c, uses the same numbers). Only two decoder numbers follow from the code:
	// US4STATE is 0x77 (PInvokes.SetDecoderParameters) and RESERVED_53 is 0x53.

	/// <summary>Bar code symbologies (decoder types) as the driver reports them; each fits in a byte.</summary>
	public enum DecoderTypes
	{
		UNKNOWN = 0,
		UPCE0 = 1,
		UPCE1 = 2,
		UPCA = 3,
		MSI = 4,
		EAN8 = 5,
		EAN13 = 6,
		CODABAR = 7,
		CODE39 = 8,
		D2OF5 = 9,
		I2OF5 = 10,
		CODE11 = 11,
		CODE93 = 12,
		CODE128 = 13,
		PDF417 = 14,
		TRIOPTIC39 = 15,
		MICROPDF = 16,
		MACROPDF = 17,
		MACROMICROPDF = 18,
		WEBCODE = 19,
		COMPOSITE_AB = 20,
		AZTEC = 21,
		MICROQR = 22,
		KOREAN_3OF5 = 23,
		US4STATE_FICS = 24,
		MATRIX_2OF5 = 25,
		CHINESE_2OF5 = 26,
		CUECODE = 27,
		SIGNATURE = 28,
		POINTER = 29,
		IMAGE = 30,
		CANPOSTAL = 31,
		RESERVED_53 = 0x53,
		US4STATE = 0x77,
	}

	/// <summary>Aiming pattern type of a laser or imager; the driver's raw value passes through.</summary>
	public enum AIM_TYPE
	{
	}

	/// <summary>Aiming mode of a laser or imager; the driver's raw value passes through.</summary>
	public enum AIM_MODE
	{
	}

	/// <summary>Adaptive scanning mode of a laser; the driver's raw value passes through.</summary>
	public enum ADAPTIVESCANNING
	{
	}

	/// <summary>RSM (Remote Scanner Management) attribute numbers.</summary>
	public enum ATTRIB_NUMBER
	{
		DATE_OF_MANUFACTURE = 1,
		DATE_OF_SERVICE = 2,
		SERIAL_NUMBER = 3,
		MODEL_NUMBER = 4,
		BT_FRIENDLY_NAME = 5,
		BT_PINCODE = 6,
		FIRM_VERSION = 7,
		DEVICE_CLASS = 8,
		BT_ADDR = 9,
		RECONNECT_ATTEMPTS = 10,
		BLUETOOTH_AUTO_RECON = 11,
		HID_AUTO_RECON = 12,
		LOW_BATTERY_IND_CYCLE = 13,
		HARDWARE_VERSION = 14,
		PREFERRED_WIRELESSHOST = 15,
		SCANLINE_WIDTH = 16,
		PROXIMITY_DISTANCE = 17,
		PAGING_BEEP_SEQ = 18,
		BATTERY_ID = 19,
		GOOD_SCANS_DELAY = 20,
		BATTERY_STATUS = 21,
		BATTERY_CAPACITY = 22,
		BT_AUTHENTICATION = 23,
		BT_ENCRYPTION = 24,
		PIN_CODE_TYPE = 25,
		BT_INQUIRY_MODE = 26,
		MEMS_ENABLE = 27,
		PROXIMITY_ENABLE = 28,
		PAGING_ENABLE = 29,
		LOW_BATTERY_IND_EN = 30,
		SCAN_TRIG_WAKEUP_EN = 31,
		BEEP_ON_RECON_ATTEMPT = 32,
		EXCLUSIVE_CODE128_EN = 33,
		PROXIMITY_CONTINUOUS_EN = 34,
		DISABLE_GOOD_DECODE_LED_BEEP = 35,
		FORCE_PAIRING_SAVE = 36,
		BT_DISCONNECT = 37,
		BT_UNPAIR = 38,
		PAGING_ACTIVATE = 39,
	}

	/// <summary>Data type of an RSM attribute.</summary>
	public enum ATTRIB_TYPE
	{
		UNTYPED = 0,
		FLAG = 1,
		BYTE = 2,
		CHAR = 3,
		USHORT = 4,
		STRING = 5,
		ARRAY = 6,
		ACTION = 7,
	}

	/// <summary>Which value of an RSM attribute is read.</summary>
	public enum ATTRIB_VALUE_TYPE
	{
		CURRENT = 0,
		CUSTOM_DEFAULT = 1,
		FACTORY_DEFAULT = 2,
	}
}
