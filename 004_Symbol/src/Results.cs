using System;


	using Symbol;

namespace Symbol
{
    /// <summary>
    /// Several members share a value, so converting a code back to a name is ambiguous: CANCELED
    /// equals E_SCN_READCANCELLED, NOTENABLED equals E_SCN_NOTENABLED, PENDING equals
    /// E_SCN_READNOTPENDING, and each MSR3000_ERR_* equals the MSR_ERR_* with the same number.
    /// </summary>
    public enum Results
    {
        /// <summary>
        /// SUCCESS and MSR_SUCCESS are both zero, so a test against zero covers both families.
        /// </summary>
        SUCCESS = 0x00000000, // The operation was completed successfully
        /// <summary>
        /// The scanner codes are negative because they are 32-bit values with the top bit set;
        /// -1610612735 is 0xA0000001 read as a signed int.
        /// </summary>
        CANCELED = -1610612707, // User cancelled the operation
        NOTENABLED = -1610612720, // Object is not enabled
        PENDING = -1610612705, // Asyncronous operation is pending
        /// <summary>
        /// MSR codes are positive and start at 0x20000001, so they never overlap the negative E_SCN
        /// codes.
        /// </summary>
        MSR3000_ERR_PARAMETER = 0x20000002, // A function has been called with a non−supported parameter
        MSR3000_ERR_SIZE = 0x20000006, // A structure has the wrong (not expected) size
        MSR3000_ERR_NODATA = 0x20000010, // No data has been received from the Device
        MSR3000_ERR_OSERROR = 0x2000001A, // An Operating System error has been generated
        MSR3000_ERR_DEVICEREMOVED = 0x20000021,// The specified device is no longer attached
        E_SCN_OPENINGACTIVEKEY = -1610612735,
        E_SCN_READINGACTIVEKEY = -1610612734,
        E_SCN_OPENINGPARAMKEY = -1610612733,
        E_SCN_READINGPARAMKEY = -1610612732,
        E_SCN_NOTENOUGHMEMORY = -1610612731,
        E_SCN_INVALIDDVCCONTEXT = -1610612730,
        E_SCN_INVALIDOPENCONTEXT = -1610612729,
        E_SCN_NOTINITIALIZED = -1610612728,
        E_SCN_CANTLOADDEVICE = -1610612727,
        E_SCN_INVALIDDEVICE = -1610612726,
        E_SCN_DEVICEFAILURE = -1610612725,
        E_SCN_CANTSTARTDEVICE = -1610612724,
        E_SCN_CANTGETDEFAULTS = -1610612723,
        E_SCN_NOTSTARTED = -1610612722,
        E_SCN_ALREADYSTARTED = -1610612721,
        E_SCN_NOTENABLED = -1610612720,
        E_SCN_ALREADYENABLED = -1610612719,
        E_SCN_INVALIDIOCTRL = -1610612718,
        E_SCN_NULLPTR = -1610612717,
        E_SCN_INVALIDARG = -1610612716,
        E_SCN_BUFFERSIZEIN = -1610612715,
        E_SCN_BUFFERSIZEOUT = -1610612714,
        E_SCN_STRUCTSIZE = -1610612713,
        E_SCN_MISSINGFIELD = -1610612712,
        E_SCN_INVALIDHANDLE = -1610612711,
        E_SCN_INVALIDPARAM = -1610612710,
        E_SCN_CREATEEVENT = -1610612709,
        E_SCN_CREATETHREAD = -1610612708,
        E_SCN_READCANCELLED = -1610612707,
        E_SCN_READTIMEOUT = -1610612706,
        E_SCN_READNOTPENDING = -1610612705,
        E_SCN_READPENDING = -1610612704,
        E_SCN_BUFFERTOOSMALL = -1610612703,
        E_SCN_INVALIDSCANBUFFER = -1610612702,
        E_SCN_READINCOMPATIBLE = -1610612701,
        E_SCN_NOFEEDBACK = -1610612700,
        /// <summary>
        /// The sequence skips -1610612699, so the numbers are not contiguous and cannot be computed
        /// from an offset.
        /// </summary>
        E_SCN_NOTSUPPORTED = -1610612698,
        E_SCN_WRONGSTATE = -1610612697,
        E_SCN_NOMOREITEMS = -1610612696,
        E_SCN_CANTOPENREGKEY = -1610612695,
        E_SCN_CANTREADREGVAL = -1610612694,
        E_SCN_EXCEPTION = -1610612693,
        E_SCN_WIN32ERROR = -1610612692,
        E_SCN_ALREADYINUSE = -1610612691,
        E_SCN_NOTINUSE = -1610612690,
        E_SCN_CANTLOADDECODERDLL = -1610612689,
        E_SCN_INVALIDDECODERDLL = -1610612688,
        E_SCN_INVALIDSYMBOL = -1610612687,
        E_SCN_INVALIDLICENSE = -1610612686,
        E_SCN_NOTINSEQUENCE = -1610612685,
        E_SCN_DUPLICATESYMBOL = -1610612684,
        E_SCN_CANTLOADHALDLL = -1610612683,
        E_SCN_INVALIDHALDLL = -1610612682,
        E_SCN_CANTLOADCOMPRESSIONDLL = -1610612681,
        E_SCN_I2CFAILURE = -1610612680,
        E_SCN_DEVICEDISABLED = -1610612679,
        E_SCN_RSMATTRIBINVALID = -1610612678,
        E_SCN_INVALIDRESPONSE = -1610612677,
        E_SCN_MISSING_CONFIG = -1610612676,
        MSR_SUCCESS = 0x00000000,
        MSR_ERR_GLOBAL = 0x20000001,
        MSR_ERR_PARAMETER = 0x20000002,
        MSR_ERR_NOTOPEN = 0x20000003,
        MSR_ERR_STILLOPEN = 0x20000004,
        MSR_ERR_MEMORY = 0x20000005,
        MSR_ERR_SIZE = 0x20000006,
        MSR_ERR_NAK = 0x20000007,
        MSR_ERR_BAD_ANS = 0x20000008,
        MSR_ERR_TIMEOUT = 0x20000009,
        MSR_ERR_ROM = 0x2000000A,
        MSR_ERR_RAM = 0x2000000B,
        MSR_ERR_EEPROM = 0x2000000C,
        MSR_ERR_RES = 0x2000000D,
        MSR_ERR_CHECKSUM = 0x2000000E,
        MSR_ERR_BADREAD = 0x2000000F,
        MSR_ERR_NODATA = 0x20000010,
        MSR_ERR_NULLPOINTER = 0x20000011,
        MSR_ERR_BUSY = 0x20000012,
        MSR_ERR_WAKEUP = 0x20000013,
        MSR_ERR_BUFFERED_MODE = 0x20000014,
        MSR_ERR_UNBUFFERED_MODE = 0x20000015,
        MSR_ERR_PORTEVENT = 0x20000016,
        MSR_ERR_OPENFAILURE = 0x20000017,
        MSR_ERR_BATTERYLOW = 0x20000018,
        MSR_ERR_POWERDOWN = 0x20000019,
        MSR_ERR_OSERROR = 0x2000001A,
        /// <summary>
        /// Codes the managed parts raise themselves (device not found, invalid parameters, ...); their own
        /// range keeps them apart from the scanner and MSR codes. NO_DEVICE_FOUND is what MSR_FindNext returns
        /// when no more card readers are left.
        /// </summary>
        E_DEVICE_NOTFOUND = 0x30000001,
        E_GEN_TRYAGAIN = 0x30000002,
        E_NTFY_INVALIDPARAMS = 0x30000003,
        NO_DEVICE_FOUND = 0x30000004,
        E_PARAM_INVALID = 0x30000005,
        E_PARAM_OUTOFRANGE = 0x30000006,
        SYMBOLIC_INVALID_PARAMETER = 0x30000007,
        E_FAIL = 0x30000008,
        OPERATION_IN_PROGRESS = 0x30000009
    };
}
