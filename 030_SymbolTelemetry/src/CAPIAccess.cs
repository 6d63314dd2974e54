/*
 * Gives .NET code access to the native VBusCApi32 telemetry library and to the Coredll event and
 * wait calls, through thin wrappers that pass arguments straight through and return the raw 32-bit
 * status word. Callers test that word with IsSuccess and turn it into a VBusResults value with
 * GetVBusAssemblyCode. VBUSOpen takes the session handle by ref, and every other VBUS wrapper
 * takes that handle first; filter handles from AddTParamFilter then feed the register, query,
 * request and remove calls. The J1939 helpers pack a source address, a priority and a wake-up flag
 * into one int by running three private bit setters on a local struct seeded from the caller's
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Telemetry
{
  /// <summary>
  /// This class provides the means to access the complete VBusCApi32.dll (C-API Library) unmanaged code from .NET.
  /// </summary>
  internal class CAPIAccess
  {
    #region Private Constants
    //VBusCApi32.h constants
    private const int IGNORE_J1939_SA_FLAG       = 0x20000000;
    /// <summary>
    /// Bit 30 marks the priority field as ignored, just as IGNORE_J1939_SA_FLAG above (bit 29)
    /// marks the source-address byte as ignored.
    /// </summary>
    private const int IGNORE_J1939_PRI_FLAG      = 0x40000000;
    /// <summary>
    /// This is declared uint because 0x80000000 is outside the int range, so SetJ1939TFilterWakeUp
    /// widens it to long before combining it with the int word.
    /// </summary>
    private const uint WAKEUP_ON_INCOMING_J1939_FLAG  = 0x80000000;
    /// <summary>
    /// This sentinel is compared with the caller's source address; a match sets the ignore flag
    /// instead of writing the low byte.
    /// </summary>
    private const int ANY_J1939_PACKET_SA        = -1;
    /// <summary>
    /// This sentinel is compared with the caller's priority; a match sets the ignore flag instead
    /// of writing bits 26 to 28.
    /// </summary>
    private const int ANY_J1939_PACKET_PRIORITY  = -1;
    #endregion Private Constants

    #region Unmanaged VBusCApi32.dll Method Declarations

    /// <summary>
    /// Each VBUS import returns the library's status word as uint, which the wrappers below hand
    /// back unchanged.
    /// </summary>
    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_Open(VBUS_OPEN_SETTING enVbusOpenSetting, ref IntPtr lphVBusSession);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_Close(IntPtr hVBusSession);

    //VBUS_TPARAM functions

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetSupportedTParamsCount(IntPtr hVBusSession, ref uint lpdwCount);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetSupportedTParamsList(IntPtr hVBusSession, VBUS_TPARAM_ID[] lpTParamsID_s, uint dwMaxNumber, ref uint lpActualNumber);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetTParamSpec(IntPtr hVBusSession, ref VBUS_TPARAM_INFO lpTParamInfo);


    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_AddTParamFilter(IntPtr hVBusSession, ref VBUS_TFILTER_INFO lptFilterInfo, ref IntPtr lphFilter);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_RemoveTParamFilter(IntPtr hVBusSession, IntPtr hFilter);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_RegisterToFilter(IntPtr hVBusSession, IntPtr hFilter, ref VBUS_REGISTRATION_INFO lpRegInfo);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_UnRegisterFromFilter(IntPtr hVBusSession, IntPtr hFilter);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetTParamFilterInfo(IntPtr hVBusSession, IntPtr hFilter, ref VBUS_TFILTER_INFO lptFilterInfo);

    /// <summary>
    /// Unlike VBUS_GetStreamTParamValue below, this query is scoped to a filter handle; both return
    /// the protocol, parameter ID, value and byte count through ref arguments.
    /// </summary>
    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_QueryTParamValue(IntPtr hVBusSession, IntPtr hFilter, ref VBUS_PROTOCOL_ID lpProtocolID, ref VBUS_TPARAM_ID lptParamID, ref VBUS_TPARAM_VALUE lptParamValue, ref uint lpdwActualBytesLen);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetStreamTParamValue(IntPtr hVBusSession, ref VBUS_PROTOCOL_ID lpProtocolID, ref VBUS_TPARAM_ID lptParamID, ref VBUS_TPARAM_VALUE lptParamValue, ref uint lpdwActualBytesLen);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_RequestTParam(IntPtr hVBusSession, IntPtr hFilter, uint dwTxAckTimeout);


    //VBUS_SERVICE functions

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_SetVBusDetectionMethod(IntPtr hVBusSession, VBUS_DETECT_METHOD enVBusDetectMethod);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetVBusDetectionMethod(IntPtr hVBusSession, ref VBUS_DETECT_METHOD lpDetectMethod);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_SetVBusStartupCommTiming(IntPtr hVBusSession, VBUS_START_CONNECTION_TIMING enVBusStartupCommTiming);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetVBusStartupCommTiming(IntPtr hVBusSession, ref VBUS_START_CONNECTION_TIMING lpVBusStartupCommTiming);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_ShutdownComm(IntPtr hVBusSession);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_StartupComm(IntPtr hVBusSession);   

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetServiceState(IntPtr hVBusSession, ref uint lpdwState);


    //ECU Identification functions

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_SetECUInfo(IntPtr hVBusSession, ref VBUS_ECU_ID_INFO lpECUInfo);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetECUInfo(IntPtr hVBusSession, ref VBUS_ECU_ID_INFO lpECUInfo);


    //Other functions

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetVersion(IntPtr hVBusSession, ref VBUS_VERSION_INFO lpVBusVersionInfo);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_GetActiveProtoID(IntPtr hVBusSession, ref VBUS_PROTOCOL_ID lpVBusProtocolID);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_AddSupportedTParam(IntPtr hVBusSession, ref VBUS_TPARAM_INFO lpTParamInfo);

    [DllImport("VBusCApi32.dll")]
    static extern private uint VBUS_RemoveSupportedTParam(IntPtr hVBusSession, VBUS_TPARAM_ID tParamID);

    /// <summary>
    /// This native export shares its name with the managed SetJ1939TFilterInfo below, and overload
    /// resolution tells them apart by parameter list.
    /// </summary>
    [DllImport("VBusCApi32.dll")]
    static extern private void SetJ1939TFilterInfo(ref J1939_TFILTER_INFO lpJ1939TFilterInfo, int dwSourceAddress, int dwPriority, bool bWakeUpOnIncomingMsg);
    #endregion Unmanaged VBusCApi32.dll Method Declarations

    #region Unmanaged coredll.dll Method Declarations
    /// <summary>
    /// SetLastError lets Marshal.GetLastWin32Error report the failure cause after a failed wait.
    /// </summary>
    [DllImport("Coredll.dll", SetLastError=true)]
    internal static extern uint WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds);

    /// <summary>
    /// manualReset and initState are Win32 BOOLs passed as int, where any nonzero value means true.
    /// </summary>
    [DllImport("Coredll.dll")]
    internal static extern IntPtr CreateEvent(IntPtr passZero, int manualReset, int initState, string name);

    /// <summary>
    /// On Windows CE, EventModify is the primitive behind SetEvent and ResetEvent; it returns
    /// nonzero on success.
    /// </summary>
    [DllImport("Coredll.dll", SetLastError=true)]
    internal static extern int EventModify(IntPtr hEvent, EventAction action);
    #endregion Unmanaged coredll.dll Method Declarations

    #region Managed API wrappers to the Unmanaged calls
    /// <summary>
    /// Every wrapper in this region adds no checking, so a failed native call only shows up in the
    /// returned code, which callers must pass to IsSuccess.
    /// </summary>
    internal static uint VBUSOpen(VBUS_OPEN_SETTING enVbusOpenSetting, ref IntPtr lphVBusSession)
    {
      return VBUS_Open(enVbusOpenSetting, ref lphVBusSession);
    }

    internal static uint VBUSClose(IntPtr lphVBusSession)
    {
      return VBUS_Close(lphVBusSession);
    }

    internal static uint GetSupportedTParamsCount(IntPtr hVBusSession, ref uint lpdwCount)
    {
      return VBUS_GetSupportedTParamsCount(hVBusSession, ref lpdwCount);
    }

    internal static uint GetSupportedTParamsList(IntPtr hVBusSession, ref VBUS_TPARAM_ID[] lpTParamsID_s, uint dwMaxNumber, ref uint lpActualNumber)
    {
      return VBUS_GetSupportedTParamsList(hVBusSession, lpTParamsID_s, dwMaxNumber, ref lpActualNumber);
    }

    internal static uint GetTParamSpec(IntPtr hVBusSession, ref VBUS_TPARAM_INFO lpTParamInfo)
    {
      return VBUS_GetTParamSpec(hVBusSession, ref lpTParamInfo);
    }

    /// <summary>
    /// The handle written through lphFilter identifies the filter in later RegisterToFilter,
    /// QueryTParamValue, RequestTParam and RemoveTParamFilter calls.
    /// </summary>
    internal static uint AddTParamFilter(IntPtr hVBusSession, ref VBUS_TFILTER_INFO lptFilterInfo, ref IntPtr lphFilter)
    {
      return VBUS_AddTParamFilter(hVBusSession, ref lptFilterInfo, ref lphFilter);
    }

    internal static uint RemoveTParamFilter(IntPtr hVBusSession, IntPtr hFilter)
    {
      return VBUS_RemoveTParamFilter(hVBusSession, hFilter);
    }

    internal static uint RegisterToFilter(IntPtr hVBusSession, IntPtr hFilter, ref VBUS_REGISTRATION_INFO lpRegInfo)
    {
      return VBUS_RegisterToFilter(hVBusSession, hFilter, ref lpRegInfo);
    }

    internal static uint UnRegisterFromFilter(IntPtr hVBusSession, IntPtr hFilter)
    {
      return VBUS_UnRegisterFromFilter(hVBusSession, hFilter);
    }

    internal static uint QueryTParamValue(IntPtr hVBusSession, IntPtr hFilter, ref VBUS_PROTOCOL_ID lpProtocolID, ref VBUS_TPARAM_ID lptParamID, ref VBUS_TPARAM_VALUE lptParamValue, ref uint lpdwActualBytesLen)
    {
      return VBUS_QueryTParamValue(hVBusSession, hFilter, ref lpProtocolID, ref lptParamID, ref lptParamValue, ref lpdwActualBytesLen);
    }

    internal static uint GetStreamTParamValue(IntPtr hVBusSession, ref VBUS_PROTOCOL_ID lpProtocolID, ref VBUS_TPARAM_ID lptParamID, ref VBUS_TPARAM_VALUE lptParamValue, ref uint lpdwActualBytesLen)
    {
      return VBUS_GetStreamTParamValue(hVBusSession, ref lpProtocolID, ref lptParamID, ref lptParamValue, ref lpdwActualBytesLen);
    }

    internal static uint RequestTParam(IntPtr hVBusSession, IntPtr hFilter, uint dwTxAckTimeout)
    {
      return VBUS_RequestTParam(hVBusSession, hFilter, dwTxAckTimeout);
    }

    internal static uint SetVBusDetectionMethod(IntPtr hVBusSession, VBUS_DETECT_METHOD enVBusDetectMethod)
    {
      return VBUS_SetVBusDetectionMethod(hVBusSession, enVBusDetectMethod);
    }

    internal static uint GetVBusDetectionMethod(IntPtr hVBusSession, ref VBUS_DETECT_METHOD lpDetectMethod)
    {
      return VBUS_GetVBusDetectionMethod(hVBusSession, ref lpDetectMethod);
    }

    internal static uint SetVBusStartupCommTiming(IntPtr hVBusSession, VBUS_START_CONNECTION_TIMING enVBusStartupCommTiming)
    {
      return VBUS_SetVBusStartupCommTiming(hVBusSession, enVBusStartupCommTiming);
    }

    internal static uint GetVBusStartupCommTiming(IntPtr hVBusSession, ref VBUS_START_CONNECTION_TIMING lpVBusStartupCommTiming)
    {
      return VBUS_GetVBusStartupCommTiming(hVBusSession, ref lpVBusStartupCommTiming);
    }

    /// <summary>
    /// ShutdownComm and StartupComm below act on the same session handle.
    /// </summary>
    internal static uint ShutdownComm(IntPtr hVBusSession)
    {
      return VBUS_ShutdownComm(hVBusSession);
    }

    internal static uint StartupComm(IntPtr hVBusSession)
    {
      return VBUS_StartupComm(hVBusSession);
    }		

    internal static uint GetServiceState(IntPtr hVBusSession, ref uint lpdwState)
    {
      return VBUS_GetServiceState(hVBusSession, ref lpdwState);
    }

    internal static uint SetECUInfo(IntPtr hVBusSession, ref VBUS_ECU_ID_INFO lpECUInfo)
    {
      return VBUS_SetECUInfo(hVBusSession, ref lpECUInfo);
    }

    internal static uint GetECUInfo(IntPtr hVBusSession, ref VBUS_ECU_ID_INFO lpECUInfo)
    {
      return VBUS_GetECUInfo(hVBusSession, ref lpECUInfo);
    }

    internal static uint GetVersion(IntPtr hVBusSession, ref VBUS_VERSION_INFO lpVBusVersionInfo)
    {
      return VBUS_GetVersion(hVBusSession, ref lpVBusVersionInfo);
    }

    internal static uint GetActiveProtoID(IntPtr hVBusSession, ref VBUS_PROTOCOL_ID lpVBusProtocolID)
    {
      return VBUS_GetActiveProtoID(hVBusSession, ref lpVBusProtocolID);
    }

    internal static uint AddSupportedTParam(IntPtr hVBusSession, ref VBUS_TPARAM_INFO lpTParamInfo)
    {
      return VBUS_AddSupportedTParam(hVBusSession, ref lpTParamInfo);
    }

    internal static uint RemoveSupportedTParam(IntPtr hVBusSession, VBUS_TPARAM_ID tParamID)
    {
      return VBUS_RemoveSupportedTParam(hVBusSession, tParamID);
    }

    /// <summary>
    /// The filter flags travel in SourceAddress. On return, eParamInfo holds the packed word with
    /// the address, priority and wake-up fields updated.
    /// </summary>
    internal static void SetJ1939TFilterInfo(ref VBus.EnabledParameters.EParamInfo eParamInfo)
    {
        // A new struct starts with dwSA at zero, but it is overwritten on the next line.
        J1939_TFILTER_INFO J1939TFilterInfo = new J1939_TFILTER_INFO();

        // Seeding dwSA with the current SourceAddress keeps bits 8 to 25, which no setter
        // touches.
        J1939TFilterInfo.dwSA = eParamInfo.J1939Info.SourceAddress;

        // The three setters write disjoint bits (0-7 and 29, then 26-28 and 30, then 31), so their
        // order does not change the result. For example, with SourceAddress 0, SourceAddress2
        // 0x25, Priority 6 and wake-up on, the word goes 0x00000025, then 0x18000025, then
        // 0x98000025, which is -1744830427 as an int.
        SetJ1939TFilterSA(ref J1939TFilterInfo, eParamInfo.J1939Info.SourceAddress2);
        SetJ1939TFilterPriority(ref J1939TFilterInfo, eParamInfo.J1939Info.Priority);
        SetJ1939TFilterWakeUp(ref J1939TFilterInfo, eParamInfo.J1939Info.WakeUpOnIncomingMsg);

        // The packed word replaces SourceAddress in the caller's struct; SourceAddress2 and
        // Priority keep their original values.
        eParamInfo.J1939Info.SourceAddress = J1939TFilterInfo.dwSA;
    }

    private static void SetJ1939TFilterSA(ref J1939_TFILTER_INFO lpTFilterInfo, int dwSourceAddress)
    {
        // For -1 only bit 29 is set, and the low byte keeps whatever the seeded word held.
        if (CAPIAccess.ANY_J1939_PACKET_SA == dwSourceAddress)
        {
            //any source address: set the 29th bit.
            SuppressJ1939TFilterSA(ref lpTFilterInfo);
            return;
        }

        // The ignore flag is cleared first, so an address set after an earlier "any" call takes
        // effect again.
        lpTFilterInfo.dwSA &= (~CAPIAccess.IGNORE_J1939_SA_FLAG);// clear 29th bit (Enable SA). 
        // The int is sign-extended to long for the mask, so bit 31 and the other high bits survive
        // the cast back while bits 0 to 7 are zeroed.
        lpTFilterInfo.dwSA = (int)(lpTFilterInfo.dwSA & 0XFFFFFF00L); //clear the lower 8 bits.
        // Only the low byte of the argument is kept; for example 0x1FF is stored as 0xFF.
        lpTFilterInfo.dwSA |= (dwSourceAddress & 0x000000FF); //set each bit of the specified value.
    }

    private static void SuppressJ1939TFilterSA(ref J1939_TFILTER_INFO lpTFilterInfo)
    {
        lpTFilterInfo.dwSA |= CAPIAccess.IGNORE_J1939_SA_FLAG;
    }

    private static void SetJ1939TFilterPriority(ref J1939_TFILTER_INFO lpTFilterInfo, int dwPriority)
    {
        // For -1 only bit 30 is set, leaving any earlier priority in bits 26 to 28 untouched.
        if (CAPIAccess.ANY_J1939_PACKET_PRIORITY == dwPriority)
        {
            //any priority: set the 30th bit.
            SuppressJ1939TFilterPriority(ref lpTFilterInfo);
            return;
        }

        lpTFilterInfo.dwSA &= (~CAPIAccess.IGNORE_J1939_PRI_FLAG); //clear 30th bit (ENABLE PRIORITY).
        // The mask 0xE3FFFFFF zeroes exactly bits 26 to 28 and keeps every other bit, including
        // the address byte and the flags.
        lpTFilterInfo.dwSA = (int)(lpTFilterInfo.dwSA & 0XE3FFFFFFL); //clear 26,27 and 28 (3bits) for priority value.
        // The priority is masked to three bits before shifting, so 9 is stored as 1.
        lpTFilterInfo.dwSA |= ((dwPriority & 0x07) << 26); //put the 3-bit priority value into bits 26 to 28.
    }

    private static void SuppressJ1939TFilterPriority(ref J1939_TFILTER_INFO lpTFilterInfo)
    {
        lpTFilterInfo.dwSA |= CAPIAccess.IGNORE_J1939_PRI_FLAG;
    }

    private static void SetJ1939TFilterWakeUp(ref J1939_TFILTER_INFO lpTFilterInfo, bool bWakeUpOnIncomingMsg)
    {
        // Setting or clearing bit 31 turns the packed int negative or non-negative, respectively.
        if (true == bWakeUpOnIncomingMsg)
        {
            // The OR is done in long, and in the default unchecked context the cast keeps the low
            // 32 bits, giving a negative int.
            lpTFilterInfo.dwSA = (int)(lpTFilterInfo.dwSA | (long)CAPIAccess.WAKEUP_ON_INCOMING_J1939_FLAG);
        }
        else
        {
            // ~0x80000000L clears bit 31 and every sign-extended upper bit, so the cast back
            // yields a non-negative int.
            lpTFilterInfo.dwSA = (int)(lpTFilterInfo.dwSA & ~((long)CAPIAccess.WAKEUP_ON_INCOMING_J1939_FLAG));
        }
    }

    /// <summary>
    /// To manipulate event object for a given event handle.
    /// </summary>
    /// <param name="hEvent">An event handle.</param>
    /// <returns>Returns true if the specified event is set, false otherwise</returns>
    internal static bool SetEvent(IntPtr hEvent)
    {
      // Convert.ToBoolean maps any nonzero EventModify result to true and zero to false.
      return Convert.ToBoolean(EventModify(hEvent, EventAction.EVENT_SET));
    }

    /// <summary>
    /// To manipulate event object for a given event handle.
    /// </summary>
    /// <param name="hEvent">An event handle.</param>
    /// <returns>Returns true if the specified event is reset, false otherwise</returns>
    internal static bool ResetEvent(IntPtr hEvent)
    {
      // As in SetEvent, a zero result from EventModify becomes false.
      return Convert.ToBoolean(EventModify(hEvent, EventAction.EVENT_RESET));
    }
    #endregion Managed API wrappers to the Unmanaged calls

    #region static methods to detect service error and their assembly codes
    /// <summary>
    /// To check whether a return code represents successful operation or not
    /// </summary>
    /// <param name="code">
    /// Contains the return code obtained from a VBUS-CAPI service operation. 
    /// </param>
    /// <returns>
    /// Returns true if exited without any error or returned with a warning, false otherwise
    /// </returns>
    internal static bool IsSuccess(uint code)
    {
      // The top two bits carry severity: 00 and 01 count as success, and 10 and 11 as failure, so
      // the test is the same as checking that bit 31 is clear. For example, 0x40000005 returns
      // true, while 0x80000001 and 0xC0000002 return false.
      return ((0xC0000000u & code) == 0) || 0x40000000u == (code & 0xC0000000u);
    }

    /// <summary>
    /// Get VBus service error codes 
    /// </summary>
    /// <param name="vBusCAPICode">C-Api assembly code</param>
    /// <returns>VBusResults</returns>
    internal static VBusResults GetVBusAssemblyCode(uint vBusCAPICode)
    {
      // The cast does no validation, so a code without a named VBusResults member still comes back
      // as that numeric enum value.
      return (VBusResults) vBusCAPICode;
    }
    #endregion static methods to detect service error and their assembly codes
  }
}
