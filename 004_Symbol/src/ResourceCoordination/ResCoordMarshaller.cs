/*
 * Wraps a native resource coordination API for temperature, unit ID, configuration codes, ESN,
 * smart battery status, trigger state and version data. Each native function is bound from
 * RcmAPI32.dll and again from Rcm2API32.dll, and the shared static flag bUseRCM2 picks which
 * binding is called. OpenRCMDriver clears that flag when RCM2_Open cannot be called, and otherwise
 * counts opens that CloseRCMDriver undoes. Buffer-based wrappers allocate an accessor buffer, call
 * the native function, unmarshal only on success, free the buffer in finally and throw
 * System.Exception naming the result. The accessor classes define the byte layouts behind a
 * structure-info header.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Marshaller;
using Symbol.Exceptions;

#pragma warning disable 1591

namespace Symbol.ResourceCoordination
{
  // This enum follows the enum from rcmAPI.h
  public enum ConfigType
  {
    /// <summary>
    /// Values count up from 0 in declaration order, so inserting a member shifts every later code
    /// passed to GetConfigurationData.
    /// </summary>
    SCANNER = 0,
    DISPLAY,
    KEYBOARD,
    UART,
    TERMINAL,
    TRIGGER,
    AUDIO,
    TOUCH,
    BLUETOOTH,
    USB,
    DSP,
    WLAN,
    /// <summary>
    /// S24 takes WLAN's value (11), so the next member CAMERA becomes 12; a cast from 11 prints as
    /// only one of the two names.
    /// </summary>
    S24 = WLAN,
    CAMERA,
    /// <summary>
    /// CCD equals CAMERA (12), so WAN is 13 and GPS ends at 19.
    /// </summary>
    CCD = CAMERA,
    WAN,
    FLASHSIZE,
    RAMSIZE,
    DECODER,
    CONFIG_PARAM_DATA_OFFSET, // Not used
    LOCALE,
    GPS
  };

  // This enum follows the enum from rcmAPI.h
  public enum AudioTypes
  {
    NONE = 0,
    BEEPER = 1,
    CODEC = 2,
    CODEC_BEEPER = 4,
    SPEAKER_ALL = 8,
    SPEAKER_NO_RCVR = 16,
    SPEAKER_ONLY = 32
  };

  // This enum follows the enum from rcmAPI.h
  public enum BluetoothTypes
  {
    NONE = 0,
    SNAPPER,
    BCM,
    BCM2046
  };

  // This enum follows the enum from rcmAPI.h
  public enum DSPTypes
  {
    NONE = 0,
    TYPE0
  };

  // This enum follows the enum from rcmAPI.h
  public enum CameraTypes
  {
    NONE = 0,
    TYPE0,
    A2MP_AF_FL,
    /// <summary>
    /// The alias keeps the count going from 2, so A3MPAF_F0 is 3, A3MPAF_J0 is 4 and A2MPAF_J0 is
    /// 5.
    /// </summary>
    A2MP_AF = A2MP_AF_FL,
    A3MPAF_F0,
    A3MPAF_J0,
    A2MPAF_J0
  };

  // This enum follows the enum from rcmAPI.h
  public enum CCDTypes
  {
    NONE = 0,
    CAMERA
  };
}
#pragma warning restore 1591

namespace Symbol.ResourceCoordination
{
  internal class ResCoordMarshal
  {
    private const int UnitIDSize = 24;

    /// <summary>
    /// Each RCM_ binding has an RCM2_ twin that uses EntryPoint to reach the same exported name in
    /// Rcm2API32.dll; the wrappers choose between the two only through bUseRCM2.
    /// </summary>
    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetTemperatureInfo(System.IntPtr lpTemperatureInfo);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetTemperatureInfo")]
    private static extern uint RCM2_GetTemperatureInfo(System.IntPtr lpTemperatureInfo);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetUniqueUnitIdEx (System.IntPtr lpUnitIDEx);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetUniqueUnitIdEx")]
    private static extern uint RCM2_GetUniqueUnitIdEx (System.IntPtr lpUnitIDEx);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetConfigurationData (uint dwConfigType, ref uint lpdwConfigData);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetConfigurationData")]
    private static extern uint RCM2_GetConfigurationData (uint dwConfigType, ref uint lpdwConfigData);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetESN (System.IntPtr lpESN);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetESN")]
    private static extern uint RCM2_GetESN (System.IntPtr lpESN);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetSmartBatteryStatus (System.IntPtr lpSmartBatteryStatus);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetSmartBatteryStatus")]
    private static extern uint RCM2_GetSmartBatteryStatus (System.IntPtr lpSmartBatteryStatus);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetTriggerStatus (ref uint lpdwTriggerStatus);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetTriggerStatus")]
    private static extern uint RCM2_GetTriggerStatus (ref uint lpdwTriggerStatus);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetTriggerRegistration (ref uint lpdwTriggerStatus);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetTriggerRegistration")]
    private static extern uint RCM2_GetTriggerRegistration (ref uint lpdwTriggerStatus);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_RegisterTriggerMessage (uint dwTriggerMask, uint bExclusive, System.IntPtr hWnd, uint uiMessage, out System.IntPtr lphHandle);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_RegisterTriggerMessage")]
    private static extern uint RCM2_RegisterTriggerMessage (uint dwTriggerMask, uint bExclusive, System.IntPtr hWnd, uint uiMessage, out System.IntPtr lphHandle);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_DeregisterTrigger (System.IntPtr hHandle);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_DeregisterTrigger")]
    private static extern uint RCM2_DeregisterTrigger (System.IntPtr hHandle);

    [DllImport("RcmAPI32.dll")]
     private static extern uint RCM_GetVersion (System.IntPtr lpRcmVersionInfo);

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_GetVersion")]
    private static extern uint RCM2_GetVersion (System.IntPtr lpRcmVersionInfo);

    /// <summary>
    /// Open and close are bound only from Rcm2API32.dll, so the RCM_ path has no open or close
    /// step.
    /// </summary>
    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_Open")]
    private static extern uint RCM2_Open ();

    [DllImport("Rcm2API32.dll", EntryPoint = "RCM_Close")]
    private static extern uint RCM2_Close ();

    /// <summary>
    /// Shared by every wrapper: the count tracks nested OpenRCMDriver calls, and bUseRCM2 starts
    /// true, so calls made before any open go to Rcm2API32.dll.
    /// </summary>
    private static uint uRCMRefCount=0;
    private static bool bUseRCM2=true;

    //******************************************
    // Function: OpenRCMDriver
    public static void OpenRCMDriver()
    {
      // Once RCM2_Open has proved unavailable this returns at once, so the fallback is never
      // retried and nothing is counted.
      if (!bUseRCM2) return;

      //Tests if resource coordination manager driver is already open
      if(uRCMRefCount!=0)
      {
        // A nested open only raises the count; the native open ran on the first call.
        uRCMRefCount++;
        return;
      }

      RCMResults result;
      try
      {
        result=(RCMResults)RCM2_Open();
      }
      catch(System.MissingMethodException)
      {
        // RCM2_Open, RCM2_Close API not supported, subsequent calls should use the RCM_ API set
        bUseRCM2=false;
        return;
      }
      catch (System.Exception e)
      {
        // Any other failure is rethrown with the original message, leaving the count at 0 and
        // bUseRCM2 unchanged.
        throw new System.Exception("RCM_Open failed: " +e.Message);
      }
      // A non-success result also throws and leaves the count at 0, so the next OpenRCMDriver
      // tries the native open again.
      if(result!=RCMResults.E_RCM_SUCCESS)
        throw new System.Exception("RCM_Open failed: " + result);

      bUseRCM2=true;
      // The count starts at 1 only after a successful native open; each open needs a matching
      // CloseRCMDriver.
      uRCMRefCount=1;

    }

    //******************************************
    // Function: CloseRCMDriver
    public static void CloseRCMDriver()
    {
      uint ret;

      // There is nothing to close when the RCM_ fallback is active or no open is outstanding, so
      // extra closes are ignored.
      if (!bUseRCM2 || uRCMRefCount == 0) return;

      if (uRCMRefCount > 1)
      {
        // For example, after three opens the first two closes only step the count from 3 to 2 to
        // 1, and the third reaches RCM2_Close.
        uRCMRefCount--;
        return;
      }

      RCMResults result = RCMResults.E_RCM_NOTSUPPORTED;

      // Cleared before the native call, so a throwing or failing RCM2_Close still leaves the
      // driver counted as closed.
      uRCMRefCount=0;
      try
      {
        ret=RCM2_Close();
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_Close failed: " +e.Message);
      }

      if (ret != 0)
      {
        // result serves here only for its enum type: a defined code is printed by name, and any
        // other nonzero code in hex, e.g. 31 as 1F.
        if(System.Enum.IsDefined(result.GetType(), ret))
        {
          result = (RCMResults)ret;
          throw new System.Exception("RCM_Close failed: " + result);
        }
        else
          throw new System.Exception("RCM_Close failed: " + ret.ToString("X"));
      }
    }

    //******************************************
    // Function: RCM_GetTemperatureInfo

    public static uint GetTemperatureInfo()
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;
      uint uiTemperature;

      // The buffer holds the structure-info header followed by one 32-bit temperature value.
      System.IntPtr ip = SymbolMarshal.AllocHGlobal(SymbolMarshal.StructInfoSize + 4);

      try
      {
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetTemperatureInfo(ip);
        else
          result=(RCMResults)RCM_GetTemperatureInfo(ip);

        // The value is read from just past the header whether or not the call succeeded, but it is
        // returned only when result is E_RCM_SUCCESS.
        uiTemperature = (uint)Marshal.ReadInt32(ip, SymbolMarshal.StructInfoSize);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetTemperatureInfo failed: " + e.Message);
      }
      finally
      {
        // Freed on every path, including when the native call throws, before result is checked.
        SymbolMarshal.FreeHGlobal(ip);
      }

      if(result != RCMResults.E_RCM_SUCCESS)
        throw new System.Exception("RCM_GetTemperatureInfo failed: " + result);

      return uiTemperature;
    }

    //******************************************
    // Function: RCM_GetUniqueUnitIdEx

    public static byte[] GetUUIDEx ()
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;

      byte [] bUUID=null;
      // The parameterless constructor leaves UUID null, so the buffer is sized for 24 bytes plus
      // the header, and UnmarshalFrom sizes the array from the returned header.
      AccessUUIDEx accessor = new AccessUUIDEx();
      IntPtr ptr = accessor.AllocMarshalPtr();

      try
      {
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetUniqueUnitIdEx(ptr);
        else
          result=(RCMResults)RCM_GetUniqueUnitIdEx(ptr);

        if (result == RCMResults.E_RCM_SUCCESS)
        {
          // Offset 0, because AccessUUIDEx reads its own header.
          accessor.UnmarshalFrom(ptr, 0);
          bUUID = accessor.UUID;
        }
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetUniqueUnitIdEx failed: " + e.Message);
      }
      finally
      {
        accessor.FreeMarshalPtr(ptr);
      }

      if(result != RCMResults.E_RCM_SUCCESS)
        throw new System.Exception("RCM_GetUniqueUnitIdEx failed: " + result);

      return bUUID;
    }

    //******************************************
    // Function: RCM_GetConfigurationData

    public static uint GetConfigurationData(int type)
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;
      uint cmConfigData=0;

      try
      {
        // type is cast straight to uint with no check that it is a defined ConfigType; the
        // configuration word comes back through the ref argument and is returned only on success.
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetConfigurationData((uint)type, ref cmConfigData);
        else
          result=(RCMResults)RCM_GetConfigurationData((uint)type, ref cmConfigData);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetConfigurationData failed: " + e.Message);
      }

      if (result == RCMResults.E_RCM_SUCCESS)
        return cmConfigData;

      throw new System.Exception("RCM_GetConfigurationData failed: " + result);
    }

    //******************************************
    // Function: RCM_GetESN

    public static string GetESN()
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;
      string cmConfigData="";
      // The ESN buffer is a header, two 32-bit values and an 18-character string.
      AccessESN accessor = new AccessESN();
      IntPtr ptr = accessor.AllocMarshalPtr();
      int availableSlots=0;
      int errorNumber=0;

      try
      {
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetESN(ptr);
        else
          result=(RCMResults)RCM_GetESN(ptr);

        if (result == RCMResults.E_RCM_SUCCESS)
        {
          accessor.UnmarshalFrom(ptr, 0);

          // All three fields are unmarshalled, but only the ESN string is returned; the result
          // stays "" unless the call succeeds.
          availableSlots = (int)accessor[AccessESN.AvailSlots];
          cmConfigData = accessor[AccessESN.ESN];
          errorNumber = (int)accessor[AccessESN.Error];
        }
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetESN failed: " + e.Message);
      }
      finally
      {
        accessor.FreeMarshalPtr(ptr);
      }

      if (result == RCMResults.E_RCM_SUCCESS)
        return cmConfigData;

      throw new System.Exception("RCM_GetESN failed: " + result);
    }

    //******************************************
    // Function: GetSmartBatteryStatus (RCM_GetSmartBatteryStatus wrapper)

    public static void GetSmartBatteryStatus (ref string sBatterySerialNumber, ref string sBatteryPartNumber, ref short wChargeCycles, ref short wRatedCapacity, ref MfgDate clsBatteryMfgDate, ref byte byStateOfHealth)
    {
      RCMResults result = RCMResults.E_RCM_NOTSUPPORTED;
      uint uiTemp = 0;

      // The buffer is sized from AccessSmartBatteryStatus.MarshalSize, so the native call sees the
      // full battery record including the reserved bytes.
      AccessSmartBatteryStatus accessor = new AccessSmartBatteryStatus();

      IntPtr ptr = accessor.AllocMarshalPtr();

      try
      {
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetSmartBatteryStatus(ptr);
        else
          result=(RCMResults)RCM_GetSmartBatteryStatus(ptr);

        if (result == RCMResults.E_RCM_SUCCESS)
        {
          accessor.UnmarshalFrom(ptr, 0);

          sBatterySerialNumber = accessor[AccessSmartBatteryStatus.SerialNumber];
          sBatteryPartNumber = accessor[AccessSmartBatteryStatus.BatteryPartNumber];
          // Both counts are 2-byte objects, so the cast to short keeps their full width; values
          // above 32767 come out negative.
          wChargeCycles = (short) accessor[AccessSmartBatteryStatus.ChargeCycles];
          wRatedCapacity = (short) accessor[AccessSmartBatteryStatus.RatedCapacity];

          // The date word packs the month in bits 0-7, the day in bits 8-15 and the year in bits
          // 16-31; e.g. 0x00100302 gives month 2, day 3, year 16.
          uiTemp = accessor[AccessSmartBatteryStatus.BatteryMfgDate];
          clsBatteryMfgDate.m_Month = (byte) (uiTemp & 0xFF);
          clsBatteryMfgDate.m_Day = (byte) ((uiTemp >> 8) & 0xFF);
          clsBatteryMfgDate.m_Year = (short) ((uiTemp >> 16) & 0xFFFF);
          // StateOfHealth is a one-byte object, so this cast loses nothing.
          byStateOfHealth = (byte) accessor[AccessSmartBatteryStatus.StateOfHealth];
        }

      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetSmartBatteryStatus failed: " + e.Message);
      }
      finally
      {
        accessor.FreeMarshalPtr(ptr);
      }


      // On failure the ref arguments keep the values the caller passed in.
      if(result != RCMResults.E_RCM_SUCCESS)
        throw new System.Exception("RCM_GetSmartBatteryStatus failed: " + result);
    }

    //******************************************
    // Function: RCM_GetTriggerStatus

    public static uint GetTriggerStatus()
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;

      // Get the list
      uint uiListTriggersStatus=0;

      try
      {
        // The trigger bitmask is filled through the ref argument and returned only on success.
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetTriggerStatus(ref uiListTriggersStatus);
        else
          result=(RCMResults)RCM_GetTriggerStatus(ref uiListTriggersStatus);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetTriggerStatus failed: " + e.Message);
      }

      if(result == RCMResults.E_RCM_SUCCESS)
        return uiListTriggersStatus;

      throw new System.Exception("RCM_GetTriggerStatus failed: " + result);
    }

    //******************************************
    // Function: RCM_GetTriggerRegistration

    public static uint GetTriggerRegistration()
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;

      // Get the list
      uint uiListTriggersStatus=0;

      try
      {
        // Same shape as GetTriggerStatus, but it reads the registration word instead of the status
        // word.
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetTriggerRegistration(ref uiListTriggersStatus);
        else
          result=(RCMResults)RCM_GetTriggerRegistration(ref uiListTriggersStatus);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetTriggerRegistration failed: " + e.Message);
      }

      if(result == RCMResults.E_RCM_SUCCESS)
        return uiListTriggersStatus;

      throw new System.Exception("RCM_GetTriggerRegistration failed: " + result);
    }

    //******************************************
    // Function: RCM_RegisterTriggerMessage

    public static IntPtr RegisterTriggerMessage (TriggerID id, TriggerState stage, bool bExclusive,  IntPtr hWnd, uint uMsg)
    {
      RCMResults result = RCMResults.E_RCM_NOTSUPPORTED;

      IntPtr ptHandle;
      uint uTriggerMask;

      // ALL_TRIGGERS is passed as the mask on its own. For a single trigger, the id and stage bit
      // values are ANDed, so only bits set in both survive, and if they share no bits the mask is
      // 0.
      if (id == TriggerID.ALL_TRIGGERS)
      {
        uTriggerMask = (uint)id;
      }
      else
      {
        uTriggerMask = ((uint)id) & ((uint)stage);
      }

      try
      {
        // The exclusive flag goes over as 1 or 0 because the native parameter is a uint; on
        // success the handle written to ptHandle is returned to the caller.
        if (bUseRCM2)
          result=(RCMResults)RCM2_RegisterTriggerMessage (uTriggerMask, (bExclusive?(uint)1:(uint)0), hWnd, uMsg, out ptHandle);
        else
          result=(RCMResults)RCM_RegisterTriggerMessage (uTriggerMask, (bExclusive?(uint)1:(uint)0), hWnd, uMsg, out ptHandle);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_RegisterTriggerMessage failed: " + e.Message);
      }

      if(result == RCMResults.E_RCM_SUCCESS)
        return ptHandle;

      throw new System.Exception("RCM_RegisterTriggerMessage failed: " + result);
    }

    //******************************************
    // Function: RCM_DeregisterTrigger

    public static void DeregisterTrigger(IntPtr handle)
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;
      try
      {
        // The handle goes to the native deregister call unchanged; a non-success result throws
        // after the call returns.
        if (bUseRCM2)
          result=(RCMResults)RCM2_DeregisterTrigger(handle);
        else
          result=(RCMResults)RCM_DeregisterTrigger(handle);
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_DeregisterTrigger failed: " + e.Message);
      }

      if(result != RCMResults.E_RCM_SUCCESS)
        throw new System.Exception("RCM_DeregisterTrigger failed: " + result);
    }

    //******************************************
    // Function: RCM_GetVersion

    public static void GetVersion (out uint  uCAPIVersion, out uint  uResCoordVersion, out uint  uUUIDVersion, out uint uTemperatureVersion)
    {
      RCMResults result=RCMResults.E_RCM_NOTSUPPORTED;

      // AccessRCMVersionInfo has four uint slots and no objects, so its buffer is the header plus
      // 16 bytes.
      AccessRCMVersionInfo accessor = new AccessRCMVersionInfo();
      IntPtr ptr = accessor.AllocMarshalPtr();

      try
      {
        if (bUseRCM2)
          result=(RCMResults)RCM2_GetVersion(ptr);
        else
          result=(RCMResults)RCM_GetVersion(ptr);

        if (result == RCMResults.E_RCM_SUCCESS)
        {
          // Starts past StructInfoSize because AccessRCMVersionInfo has no UnmarshalFrom of its
          // own to read the header, unlike AccessESN.
          accessor.UnmarshalFrom(ptr, SymbolMarshal.StructInfoSize);

          uCAPIVersion = accessor[AccessRCMVersionInfo.CAPIVersion];
          uResCoordVersion = accessor[AccessRCMVersionInfo.ResCoordVersion];
          uUUIDVersion = accessor[AccessRCMVersionInfo.UUIDVersion];
          uTemperatureVersion = accessor[AccessRCMVersionInfo.TemperatureVersion];
        }
        else
        {
          // Thrown inside the try, so the catch below wraps it again before it reaches the caller.
          throw new System.Exception("RCM_GetVersion failed: " + result);
        }
      }
      catch (System.Exception e)
      {
        throw new System.Exception("RCM_GetVersion failed: " + e.Message);
      }
      finally
      {
        accessor.FreeMarshalPtr(ptr);
      }
    }
  }

  //*********************************************
  // Data accessors:

  //*********************************************
  class AccessUUIDEx : Accessable
  {
    /// <summary>
    /// Used while UUID is null; it matches the 24-byte buffer GetUUIDEx needs before the array
    /// exists.
    /// </summary>
    private const int DefaultSize = 24;

    public byte[] UUID;

    public override int Count
    {
      get
      {
        // Count is in bytes here, one per UUID element.
        return (UUID == null) ? DefaultSize : UUID.Length;
      }
    }

    public override int MarshalSize
    {
      get
      {
        return Count + SymbolMarshal.StructInfoSize;
      }
    }

    public override bool HasStructInfo
    {
      get
      {
        return true;
      }
    }

    //---------------------------------------------------------------------
    public AccessUUIDEx(byte[] UnitID)
    {
      // Fixes the size: Count and MarshalSize follow this array's length, and UnmarshalFrom fills
      // the array in place.
      UUID=UnitID;
    }

    public AccessUUIDEx()
    {
    }

    public override int MarshalTo(IntPtr pPtr, int nOffset)
    {
      // The second header size is written as 0, unlike the other accessors, which pass MarshalSize
      // twice; a null UUID writes only the header.
      nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, MarshalSize, 0);

      if(UUID != null)
      {
        foreach (byte value in UUID)
        {
          nOffset = SymbolMarshal.MarshalByteTo(pPtr, nOffset, value);
        }
      }

      return nOffset;
    }

    public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
    {
      uint uiStructSize = 0;

      nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref uiStructSize);
      // The first header dword must equal MarshalSize, which for a null UUID is StructInfoSize +
      // 24; a preset UUID changes the expected size to its own length plus the header.
      if ((long)uiStructSize != MarshalSize)
        throw new Exception("Corrupted StructInfo");

      uint uiBufferSize = 0;

      nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref uiBufferSize);

      // Only a null UUID is sized from the second dword, so a value of StructInfoSize + 24 gives
      // 24 bytes; a preset array keeps its length and is filled byte by byte.
      if (UUID == null)
        UUID = new Byte[(long)(uiBufferSize - SymbolMarshal.StructInfoSize)];

      for (int i = 0; i < UUID.Length; i++)
      {
        nOffset = SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref UUID[i]);
      }
      return nOffset;
    }
  };

  class AccessESN : Accessable
  {
    /// <summary>
    /// Object slots 0 and 1 are 4-byte values that come before the string in the buffer.
    /// </summary>
    public static UintObjectAccessor AvailSlots =
      new UintObjectAccessor((int) 0);

    public static UintObjectAccessor Error =
      new UintObjectAccessor((int) 1);

    /// <summary>
    /// 0 + 3 - 1 = 2, the StringObject slot created in the constructor.
    /// </summary>
    public static StringObjectAccessor ESN =
      new StringObjectAccessor((int) UintCount + ObjCount - 1);

    private const int MAX_ESN = 18;

    /// <summary>
    /// There are no plain uint slots; all three fields live in m_Objects.
    /// </summary>
    public override int Count
    {
      get
      {
        return UintCount;
      }
    }

    //----------------------------------------------------------------------
    private static int UintCount
    {
      get
      {
        return 0;
      }
    }

    private static int ObjCount
    {
      get
      {
        return 3;
      }
    }

    public override int MarshalSize
    {
      get
      {
        // The header, plus 8 bytes for the two uint objects, plus 36 bytes for 18 two-byte
        // characters.
        return
          SymbolMarshal.StructInfoSize +
          8 +
          MAX_ESN * 2;
      }
    }

    public override bool HasStructInfo
    {
      get
      {
        return true;
      }
    }

    //---------------------------------------------------------------------
    public AccessESN()
      : base(UintCount, new object[ObjCount])
    {
      m_Objects[0] = new UintObject();
      m_Objects[1] = new UintObject();
      m_Objects[2] = new StringObject(MAX_ESN);
    }

    //----------------------------------------------------------------------
    public override int MarshalTo(IntPtr pPtr, int nOffset)
    {
      // The header goes first, then the base writes the object slots in index order: the two
      // uints, then the string.
      nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, MarshalSize, MarshalSize);
      nOffset = base.MarshalTo(pPtr, nOffset);
      return nOffset;
    }

    //----------------------------------------------------------------------
    public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
    {
      nOffset = SymbolMarshal.UnmarshalStructInfoFrom(pPtr, nOffset, MarshalSize, MarshalSize);
      nOffset = base.UnmarshalFrom(pPtr, nOffset);
      return nOffset;
    }
  }

  /// <summary>
  /// Battery record in object index order: a 17-character serial, a 19-character part number, two
  /// 2-byte counts, a 4-byte date word, 27 reserved bytes and a 1-byte health value.
  /// </summary>
  class AccessSmartBatteryStatus : Accessable
  {
    private const int SERIAL_NUMBER_LENGTH = 12 + 1 + 4;
    private const int PART_NUMBER_LENGTH = 16 + 3;
    private const int RESERVED_BYTE_COUNT = 27;

    public static StringObjectAccessor SerialNumber =
      new StringObjectAccessor((int) 0);

    public static StringObjectAccessor BatteryPartNumber =
      new StringObjectAccessor((int) 1);

    public static UintObjectAccessor ChargeCycles =
      new UintObjectAccessor((int) 2);

    public static UintObjectAccessor RatedCapacity =
      new UintObjectAccessor((int) 3);

    public static UintObjectAccessor BatteryMfgDate =
      new UintObjectAccessor((int) 4);

    /// <summary>
    /// Reserved index 5 sits between the date and StateOfHealth, so the GapObject keeps the health
    /// byte at its offset; indexes must follow buffer order.
    /// </summary>
    public static ObjectAccessor m_Reserved =
      new ObjectAccessor((int) 5);

    public static UintObjectAccessor StateOfHealth =
      new UintObjectAccessor((int) 6);

    //----------------------------------------------------------------------
    private static int UintCount
    {
      get
      {
        return 0;
      }
    }

    //----------------------------------------------------------------------
    private static int ObjCount
    {
      get
      {
        return 7;
      }
    }

    public override int Count
    {
      get
      {
        return UintCount;
      }
    }

    public override int MarshalSize
    {
      get
      {
        // Header + 34 + 38 + 4 (two 2-byte counts) + 4 (date) + 1 (health) + 27 reserved = header
        // + 108 bytes.
        return
          SymbolMarshal.StructInfoSize +
          SERIAL_NUMBER_LENGTH * 2 +
          PART_NUMBER_LENGTH * 2 +
          4 +
          4 +
          1 +
          RESERVED_BYTE_COUNT;
      }
    }

    public override bool HasStructInfo
    {
      get
      {
        return true;
      }
    }

    //---------------------------------------------------------------------
    public AccessSmartBatteryStatus()
      : base(UintCount, new object[ObjCount])
    {
      m_Objects[0] = new StringObject(SERIAL_NUMBER_LENGTH);
      m_Objects[1] = new StringObject(PART_NUMBER_LENGTH);
      m_Objects[2] = new UintObject((uint)0, 2);
      m_Objects[3] = new UintObject((uint)0, 2);
      m_Objects[4] = new UintObject();
      m_Objects[5] = new GapObject(RESERVED_BYTE_COUNT);
      m_Objects[6] = new UintObject((uint)0, 1);
    }

    //----------------------------------------------------------------------
    public override int MarshalTo(IntPtr pPtr, int nOffset)
    {
      nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, MarshalSize, MarshalSize);
      nOffset = base.MarshalTo(pPtr, nOffset);
      return nOffset;
    }

    //----------------------------------------------------------------------
    public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
    {
      uint nStructInfoSize = 0;
      uint nTotalStructSize = 0;

      // Reads the two header dwords directly instead of checking them against MarshalSize, and
      // rejects only a first dword below the second; e.g. 100 then 120 throws, while 120 then 100
      // passes.
      nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref nStructInfoSize);
      nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref nTotalStructSize);

      if (nStructInfoSize < nTotalStructSize)
      {
         throw new WrongMarshalSizeException("Invalid StuctInfo, dwAllocated < dwUsed");
      }

      // The objects are read right after the two header dwords just consumed.
      nOffset = base.UnmarshalFrom(pPtr, nOffset);
      return nOffset;
    }
  }

  /// <summary>
  /// Four 32-bit version numbers behind a header. With no UnmarshalFrom override, GetVersion passes
  /// an offset past the header itself.
  /// </summary>
  class AccessRCMVersionInfo : Accessable
  {
    public static UintAccessor CAPIVersion =
      new UintAccessor((int) 0);

    public static UintAccessor ResCoordVersion =
      new UintAccessor((int) 1);

    public static UintAccessor UUIDVersion =
      new UintAccessor((int) 2);    

    public static UintAccessor TemperatureVersion =
      new UintAccessor((int) 3);

    //----------------------------------------------------------------------
    private static int UintCount
    {
      get
      {
        return 4;
      }
    }

    private static int ObjectCount
    {
      get
      {
        return 0;
      }
    }

    public override int Count
    {
      get
      {
        return UintCount;
      }
    }

    public override int MarshalSize
    {
      get
      {
        return (UintCount * 4) +
               SymbolMarshal.StructInfoSize;
      }
    }

    public override bool HasStructInfo
    {
      get
      {
        return true;
      }
    }

    //---------------------------------------------------------------------
    public AccessRCMVersionInfo()
      : base(UintCount)
    {}
  }
}
