  /*
   * Bridges managed Symbol.RFID code to the native RfidApi32.dll reader library. Private P/Invoke
   * declarations bind its exports, and public static wrappers call them and turn status codes into
   * exceptions. The status-checking wrappers start from UNKNOWN_ERROR and adopt the native status
   * only when RFIDResults defines it. On anything but SUCCESS they look up the library's status
   * text and throw OperationFailureException with the code. Structured data moves through Access*
   * helper objects that supply a native buffer, are sometimes marshalled into it first, and are
   * unmarshalled from it after success. Callers pass the handles returned by Open and FindFirst
   * back into later wrappers.
   */
  using System;
  using System.Runtime.InteropServices;
  using Symbol;
  using Symbol.Marshaller;
  using Symbol.Exceptions;
  using System.Windows.Forms;
  using Microsoft.WindowsCE.Forms;

  namespace Symbol.RFID
  {
    #region RFIDMarshal

    /// <summary>
    /// Groups the native bindings and their checked wrappers. The wrappers are static and receive
    /// the reader handle (or a Reader) as an argument, so calling them needs no RFIDMarshal
    /// instance.
    /// </summary>
    internal class RFIDMarshal
    {
      /// <summary>
      /// The declarations below bind RfidApi32.dll exports with the Winapi calling convention, and
      /// most return a UInt32 status that the wrappers compare against RFIDResults. A ref IntPtr
      /// parameter, as hFind here, lets the native side write a new handle back into the caller's
      /// managed variable.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      static extern UInt32 RFID_FindFirst(IntPtr hReader, IntPtr ptRFIDFindInfo, ref IntPtr hFind);

      /// <summary>
      /// hFind is passed by value here: the enumeration continues from the handle that
      /// RFID_FindFirst wrote, and the handle itself is not replaced.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_FindNext(IntPtr hReader, IntPtr ptRFIDFindInfo, IntPtr hFind);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_FindClose(IntPtr hReader, IntPtr hFind);

      /// <summary>
      /// The reader handle is ref, so the native call writes the newly opened handle into the
      /// managed variable supplied by Open.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_Open(ref IntPtr hReader);

      /// <summary>
      /// Takes the handle by ref, so the native side may update it; Close passes its own parameter
      /// copy, so such an update stays local to that wrapper.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_Close(ref IntPtr hReader);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_OpenReader(IntPtr hReader, Int32 port);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_CloseReader(IntPtr hReader);

      /// <summary>
      /// Returns a pointer to native text rather than a status; GetCommandStatusText reads it as a
      /// null-terminated UTF-16 string.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static IntPtr RFID_GetCommandStatusText(IntPtr hReader, Int32 stat);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetStats(IntPtr hReader, IntPtr pStats);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCaps(IntPtr hReader, IntPtr pCaps);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetTagList(IntPtr hReader, IntPtr pTagList);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_RegisterMonitorEvent(IntPtr hReader, ref IntPtr hMonitor);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetTXMessage(IntPtr hReader, IntPtr hWnd, Int32 nMessage);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetRXMessage(IntPtr hReader, IntPtr hWnd, Int32 nMessage);

      /// <summary>
      /// A managed bool in a P/Invoke signature is marshalled by default as a 4-byte Win32 BOOL, so
      /// the out value is converted from that integer form on return.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetPowerState(IntPtr hReader, out bool bPowerState);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetPowerState(IntPtr hReader, bool bNewPowerState);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetRFPowerState(IntPtr hReader, ref bool bRFPowerState);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetRFPowerState(IntPtr hReader, ref bool bRFPowerState);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetTagID(IntPtr hReader, IntPtr pTag);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_InitCardComm(IntPtr hReader, ulong baud, Int32 port);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_CloseCardComm(IntPtr hReader);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetReaderNumber(IntPtr hReader, ref byte ReaderNumber);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetReaderNumber(IntPtr hReader, byte ReaderNumberSet);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetActiveAntenna(IntPtr hReader, ref byte ActiveAntenna);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetActiveAntenna(IntPtr hReader, Byte ActiveAntenna);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetAntennaSequence(IntPtr hReader, ref byte AntennaSequence, ref Int32 nLength);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetAntennaSequence(IntPtr hReader, out System.Text.StringBuilder AntennaSequence, Int32 nLength);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_Reboot(IntPtr hReader);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetRFAttenuation(IntPtr hReader, out  UInt32 nRFAttenuationDB);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static Int32 RFID_SetRFAttenuation(IntPtr hReader, UInt32 nRFAttenuationDB);

      /// <summary>
      /// Byte[] arguments such as TagID are marshalled as a pointer to the array's first element,
      /// with the array contents made visible to the native side for the duration of the call.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ProgramTags(IntPtr hReader, Byte[] TagID, byte nTagLength, byte nTagVerifyCount, byte nEraseAttempts, byte nProgramAttempts);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_EraseTag(IntPtr hReader, byte nTagVerifyCount, byte nEraseAttempts);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_LockTag(IntPtr hReader, byte nTagLength, byte nTagVerifyCount, byte nLockAttempts, byte nTagKillCode);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_KillTag(IntPtr hReader, Byte[] TagID, byte nTagLength, byte nTagVerifyCount, byte nKillAttempts, byte nTagKillCode);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ClearTagInventory(IntPtr hReader);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetTagMask(IntPtr hReader, IntPtr pTagMask);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetTagMask(IntPtr hReader, IntPtr pTagMask);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ReadTagInventoryArray(IntPtr hReader, IntPtr pTagList, bool bClearInventory, Byte inCnt, Byte[] inArray);
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ReadTagInventoryScroll(IntPtr hReader, IntPtr pTagList, bool bClearScrollTagInventory);

      /// <summary>
      /// Every tuning argument after the flag is a single Byte, so each one the caller supplies is
      /// limited to 0 through 255.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ReadTagInventoryParamList(
      IntPtr hReader,
      IntPtr pTagList,
      bool bClearInventory,
      Byte cInventoryType,
      Byte cOuterLoop,
      Byte cInnerLoop,
      Byte cOuterWakes,
      Byte cInnerOuterWakes,
      Byte cHoppingFlag,
      Byte cNumSleeps);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_ReadTagInventory(IntPtr hReader, IntPtr pTagList, bool bClearInventory);
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetStatusMessage(IntPtr hReader, IntPtr hWnd, Int32 nMessage);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_FlashFirmware(IntPtr hReader, string szFlashFileNameParam);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_FlashFirmwareStop(IntPtr hReader);

      /// <summary>
      /// phTrigger is written back through ref, and hDlg is the window handle passed as the message
      /// target; EnableTriggerMessage supplies it from the Reader.
      /// </summary>
      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_EnableTriggerMessage(ref IntPtr phTrigger, IntPtr hReader, bool bFlag, IntPtr hDlg, UInt32 nTriggerMessage, UInt32 dwTriggerMask);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapInfo(IntPtr hReader, UInt32 dwCapId, IntPtr pCapInfo);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetCapCurrValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, IntPtr pvValueBuf);

      /// <summary>
      /// Binds the same native export as RFID_SetCapCurrValue via EntryPoint but declares the value
      /// buffer as ref UInt32. The marshaller then passes the address of one managed UInt32 instead
      /// of an IntPtr to separately allocated memory.
      /// </summary>
      [DllImport("RfidApi32.dll", EntryPoint = "RFID_SetCapCurrValue", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetCapCurrOneValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, ref UInt32 dwValueBuf);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapCurrValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, IntPtr pvValueBuf);

      /// <summary>
      /// Same export as RFID_GetCapCurrValue, re-declared with a ref UInt32 buffer so one value can
      /// be read straight into a managed variable.
      /// </summary>
      [DllImport("RfidApi32.dll", EntryPoint = "RFID_GetCapCurrValue", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapCurrOneValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, ref UInt32 dwValueBuf);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapDfltValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, IntPtr pvValueBuf);

      /// <summary>
      /// Same export as RFID_GetCapDfltValue, re-declared with a ref UInt32 buffer; GetCapDfltValue
      /// uses this form to read a single default into a local.
      /// </summary>
      [DllImport("RfidApi32.dll", EntryPoint = "RFID_GetCapDfltValue", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapDfltOneValue(IntPtr hReader, UInt32 dwCapId, ref UInt32 pdwNumItems, UInt32 dwValueBufSize, ref UInt32 dwValueBuf);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetCapDfltValue(IntPtr hReader, UInt32 dwCapId);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_SetCapDflts(IntPtr hReader);

      [DllImport("RfidApi32.dll", CallingConvention = CallingConvention.Winapi)]
      extern static UInt32 RFID_GetCapList(IntPtr hReader, ref UInt32 dwCapId, ref UInt32 NumCaps);

      /// <summary>
      /// The Reader this instance was created for, set once by the constructor.
      /// </summary>
      private Reader m_clsReader = null;

      /// <summary>
      /// Stores the supplied Reader; no native call is made and no handle is opened here.
      /// </summary>
      public RFIDMarshal(Reader clsReader)
      {
        m_clsReader = clsReader;
      }

      #region RFID API Wrappers

      /// <summary>
      /// Starts an enumeration. It fills clsFindInfo with the first entry and returns the find
      /// handle that FindNext and FindClose take as hFind. Any status other than SUCCESS throws, so
      /// the caller never receives a handle from a failed start.
      /// </summary>
      public static IntPtr FindFirst(IntPtr hReader, AccessFindInfo clsFindInfo)
      {
        // Starting from UNKNOWN_ERROR means that a status absent from RFIDResults, or an exception
        // before the status is read, can never be mistaken for SUCCESS.
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        // The helper supplies the native buffer that the library fills; the finally block below
        // releases it whether the call succeeds, fails or throws.
        IntPtr ipFindInfo = clsFindInfo.AllocMarshalPtr();
        // Starts at IntPtr.Zero and only changes if the native call writes a handle through the
        // ref parameter.
        IntPtr hFind = IntPtr.Zero;
        try
        {
          Int32 stat = (Int32)RFID_FindFirst(hReader, ipFindInfo, ref hFind);
          // Only a status that names a defined RFIDResults member replaces UNKNOWN_ERROR, so an
          // unrecognized native code still reaches the failure path, reported as UNKNOWN_ERROR.
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          // The buffer is copied back into clsFindInfo only on SUCCESS, so a failed call leaves
          // the managed object as it was.
          if (results == RFIDResults.SUCCESS)
          {
            clsFindInfo.UnmarshalFrom(ipFindInfo, 0);
          }
        }
        catch (Exception e)
        {
          // Managed exceptions raised here, such as DllNotFoundException or
          // EntryPointNotFoundException from the binding, or an error from UnmarshalFrom, are
          // rewrapped with the function name and keep the original as InnerException.
          throw new Exception("RFID_FindFirst failed: " + e.Message, e);
        }
        finally
        {
          // Runs before the status check below, so the native buffer is released even on the path
          // that throws OperationFailureException.
          clsFindInfo.FreeMarshalPtr(ipFindInfo);
        }
        // The status check sits outside the try. The OperationFailureException thrown here is
        // therefore not caught and rewrapped as a plain Exception by the catch block above.
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          // If this lookup itself fails, its wrapped exception propagates instead of the
          // OperationFailureException below.
          text = GetCommandStatusText(hReader, (Int32)results);
          // The exception carries (Int32)results. For an unrecognized native status that is the
          // value of UNKNOWN_ERROR, not the raw code the library returned.
          throw new Symbol.Exceptions.OperationFailureException("RFID_FindFirst failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        // Reached only after SUCCESS, with whatever handle the native call wrote into hFind.
        return hFind;
      } // FindFirst

      /// <summary>
      /// Advances an enumeration started by FindFirst. It returns true after reading the next entry
      /// into clsFindInfo and false at RFID_FIND_COMPLETE, and throws on any other status. A caller
      /// typically loops while this returns true, then calls FindClose with the same hFind.
      /// </summary>
      public static bool FindNext(IntPtr hReader, AccessFindInfo clsFindInfo, IntPtr hFind)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        // A buffer is requested for each call and released in finally; nothing from clsFindInfo is
        // marshalled into it before the native call.
        IntPtr ipFindInfo = clsFindInfo.AllocMarshalPtr();
        try
        {
          Int32 stat = (Int32)RFID_FindNext(hReader, ipFindInfo, hFind);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            clsFindInfo.UnmarshalFrom(ipFindInfo, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_FindNext failed: " + e.Message, e);
        }
        finally
        {
          clsFindInfo.FreeMarshalPtr(ipFindInfo);
        }
        // Checked before the general failure test, so reaching the end of the enumeration returns
        // false instead of throwing. clsFindInfo is not updated in this case, because only SUCCESS
        // unmarshals.
        if (results == RFIDResults.RFID_FIND_COMPLETE)
        {
          return false;
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_FindNext failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        // True means clsFindInfo now holds the entry just read.
        return true;
      } // FindNext

      /// <summary>
      /// Ends the enumeration identified by hFind; any status but SUCCESS throws with the library's
      /// text.
      /// </summary>
      public static void FindClose(IntPtr hReader, IntPtr hFind)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          // No buffer is involved, so unlike FindFirst and FindNext there is no finally block to
          // release anything.
          Int32 stat = (Int32)RFID_FindClose(hReader, hFind);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_FindClose failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_FindClose failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // FindClose

      /// <summary>
      /// Opens a session with the library and returns the reader handle that the other wrappers
      /// take as hReader. It throws OperationFailureException with the status text when the native
      /// result is not SUCCESS.
      /// </summary>
      public static IntPtr Open()
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        // Begins as IntPtr.Zero; the native call writes the opened handle through ref.
        IntPtr hReader = IntPtr.Zero;
        try
        {
          Int32 stat = (Int32)RFID_Open(ref hReader);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_Open failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          // The failing handle is whatever the native call left in hReader, and it is passed
          // unchanged to the text lookup.
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_Open failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        return hReader;
      } // Open

      /// <summary>
      /// Closes the session for hReader. The parameter is a copy, so any value the native side
      /// writes back through ref is not seen by the caller's variable.
      /// </summary>
      public static void Close(IntPtr hReader)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          Int32 stat = (Int32)RFID_Close(ref hReader);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_Close failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_Close failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // Close

      /// <summary>
      /// Opens the reader on the given port number within an existing session handle; port is
      /// passed through unchanged as an Int32.
      /// </summary>
      public static void OpenReader(IntPtr hReader, int port)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        try
        {
          Int32 stat = (Int32)RFID_OpenReader(hReader, port);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_OpenReader failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_OpenReader failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // OpenReader

      /// <summary>
      /// Closes the reader opened by OpenReader on this handle; a non-SUCCESS status throws with
      /// the library's text.
      /// </summary>
      public static void CloseReader(IntPtr hReader)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          Int32 stat = (Int32)RFID_CloseReader(hReader);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_CloseReader failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_CloseReader failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // CloseReader

      /// <summary>
      /// Passes the verify count and attempt count straight to the native erase call; each is a
      /// byte, so the range is 0 to 255.
      /// </summary>
      public static void EraseTag(IntPtr hReader, byte nTagVerifyCount, byte nEraseAttempts)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          // The status stays UInt32 here and is cast to Int32 only for the defined-value lookup.
          UInt32 stat = RFID_EraseTag(hReader, nTagVerifyCount, nEraseAttempts);
          // The cast to Int32 is unchecked by default: a status such as 0xFFFFFFFF becomes -1 and
          // is then tested like any other code.
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            // The original UInt32 is converted directly to the enum, giving the same member the
            // Int32 lookup just confirmed.
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_EraseTag failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_EraseTag failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // EraseTag

      /// <summary>
      /// Forwards the tag ID bytes, the tag length and the verify, attempt and kill-code bytes
      /// unchanged to the native kill call, and throws on any non-SUCCESS status.
      /// </summary>
      public static void KillTag(IntPtr hReader, byte[] TagID, byte nTagLength, byte nTagVerifyCount, byte nKillAttempts, byte nTagKillCode)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          // TagID is marshalled as a pointer to its first byte; nTagLength is a separate argument
          // and is not derived from TagID.Length here.
          UInt32 stat = RFID_KillTag(hReader, TagID, nTagLength, nTagVerifyCount, nKillAttempts, nTagKillCode);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_KillTag failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_KillTag failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // KillTag

      /// <summary>
      /// Same checked pattern as KillTag, but the native lock call takes no tag ID array, only the
      /// length, verify count, attempt count and kill code.
      /// </summary>
      public static void LockTag(IntPtr hReader, byte nTagLength, byte nTagVerifyCount, byte nLockAttempts, byte nTagKillCode)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          UInt32 stat = RFID_LockTag(hReader, nTagLength, nTagVerifyCount, nLockAttempts, nTagKillCode);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_LockTag failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_LockTag failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // LockTag

      /// <summary>
      /// Forwards a tag ID and its write parameters to the native programming call. Like the other
      /// tag wrappers it has no output, and any failure status throws.
      /// </summary>
      public static void ProgramTags(IntPtr hReader, byte[] TagID, byte nTagLength, byte nTagVerifyCount, byte nEraseAttempts, byte nProgramAttempts)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          UInt32 stat = RFID_ProgramTags(hReader, TagID, nTagLength, nTagVerifyCount, nEraseAttempts, nProgramAttempts);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_ProgramTags failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_ProgramTags failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // ProgramTags

      /// <summary>
      /// Reads the current tag into a locally created AccessTag through a temporary native buffer.
      /// The buffer is freed in finally, and a non-SUCCESS status throws as in the other wrappers.
      /// </summary>
      public static void GetTagID(IntPtr hReader)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        AccessTag clsTagID = new AccessTag();

        IntPtr ipTagID = clsTagID.AllocMarshalPtr();
        try
        {
          Int32 stat = (Int32)RFID_GetTagID(hReader, ipTagID);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            // The AccessTag is filled from the buffer only after SUCCESS, before the buffer is
            // released in finally.
            clsTagID.UnmarshalFrom(ipTagID, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetTagID failed: " + e.Message, e);
        }
        finally
        {
          clsTagID.FreeMarshalPtr(ipTagID);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetTagID failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetTagID

      /// <summary>
      /// Reads the tag inventory into the native buffer owned by clsTagList and then unmarshals it
      /// into the list. The buffer belongs to the list, so nothing is allocated or freed here.
      /// </summary>
      public static void ReadTagInventory(IntPtr hReader, AccessTagList clsTagList, bool bClearInventory)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        // Without a list buffer the method returns immediately: no native call is made, the list
        // is unchanged, and no exception signals it.
        if (clsTagList.m_ipTagList == IntPtr.Zero)
        {
          return;
        }
        try
        {
          // bClearInventory is passed through unchanged; no list contents are marshalled into the
          // buffer first, unlike ReadTagInventoryArray.
          Int32 stat = (Int32)RFID_ReadTagInventory(hReader, clsTagList.m_ipTagList, bClearInventory);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            // On SUCCESS the list object is refreshed from its own buffer at offset 0.
            clsTagList.UnmarshalFrom(clsTagList.m_ipTagList, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_ReadTagInventory failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_ReadTagInventory failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // ReadTagInventory

      /// <summary>
      /// Variant of ReadTagInventory that also passes a count byte and a byte array. Before the
      /// call it copies the list's managed state into the list's own buffer, so the native side
      /// starts from the list's current contents.
      /// </summary>
      public static void ReadTagInventoryArray(IntPtr hReader, AccessTagList clsTagList, bool bClearInventory, byte nInCount, byte[] inArray)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        // Same silent early return as ReadTagInventory when the list has no native buffer.
        if (clsTagList.m_ipTagList == IntPtr.Zero)
        {
          return;
        }
        try
        {
          // Must precede the native call: it writes clsTagList into m_ipTagList so the library
          // reads the current list data. If MarshalTo throws, the catch below rewraps the error
          // and no native call is made.
          clsTagList.MarshalTo(clsTagList.m_ipTagList, 0);
          // nInCount and inArray are forwarded as given; nInCount is a byte, so 0 to 255, and is
          // not checked against inArray.Length here.
          Int32 stat = (Int32)RFID_ReadTagInventoryArray(hReader, clsTagList.m_ipTagList, bClearInventory, nInCount, inArray);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            clsTagList.UnmarshalFrom(clsTagList.m_ipTagList, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_ReadTagInventoryArray failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_ReadTagInventoryArray failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // ReadTagInventoryArray

      /// <summary>
      /// Same flow as ReadTagInventory, calling the scroll variant of the native read. The list's
      /// buffer is used in place and is refreshed into clsTagList only after SUCCESS.
      /// </summary>
      public static void ReadTagInventoryScroll(IntPtr hReader, AccessTagList clsTagList, bool bClearInventory)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        if (clsTagList.m_ipTagList == IntPtr.Zero)
        {
          return;
        }
        try
        {
          Int32 stat = (Int32)RFID_ReadTagInventoryScroll(hReader, clsTagList.m_ipTagList, bClearInventory);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            clsTagList.UnmarshalFrom(clsTagList.m_ipTagList, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_ReadTagInventoryScroll failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_ReadTagInventoryScroll failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // ReadTagInventoryScroll

      /// <summary>
      /// Issues the native defaults command for the reader. On success it returns nReturn, which
      /// nothing here changes from 0; every failure throws instead of returning a value.
      /// </summary>
      public static UInt32 SetCapDflts(IntPtr hReader)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        // Need a value to return..
        UInt32 nReturn = 0;

        try
        {
          UInt32 stat = RFID_SetCapDflts(hReader);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetCapDflts failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetCapDflts failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        return nReturn;
      } // SetCapDflts

      /// <summary>
      /// Reads the current value of one capability into dwValueBuf through the one-value binding,
      /// with an item count of 1.
      /// </summary>
      public static void GetCapCurrOneValue(IntPtr hReader, UInt32 nCapId, UInt32 dwValueBufSize, ref UInt32 dwValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        // The count is a local, so whatever the native side writes back to it is not returned to
        // the caller.
        UInt32 nNumItems = 1;
        try
        {
          UInt32 stat = RFID_GetCapCurrOneValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ref dwValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetCapCurrOneValue

      /// <summary>
      /// Writes the caller's single UInt32 as the current value of capability nCapId.
      /// dwValueBufSize is whatever the caller passes, for example 4 for one UInt32.
      /// </summary>
      public static void SetCapCurrOneValue(IntPtr hReader, UInt32 nCapId, UInt32 dwValueBufSize, ref UInt32 dwValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        UInt32 nNumItems = 1;
        try
        {
          // Because dwValueBuf is ref, the native call receives the address of the caller's
          // variable and can write back into it as well as read from it.
          UInt32 stat = RFID_SetCapCurrOneValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ref dwValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // SetCapCurrOneValue

      /// <summary>
      /// Reads a capability through the ref UInt32 binding with a caller-chosen count. The buffer
      /// is a single UInt32 variable whatever nNumItems says. Failure messages name
      /// RFID_GetCapCurrOneValue.
      /// </summary>
      public static void GetCapCurrValue(IntPtr hReader, UInt32 nCapId, UInt32 nNumItems, UInt32 dwValueBufSize, ref UInt32 dwValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        try
        {
          // nNumItems is the by-value parameter copy, so any count written back by the native side
          // does not reach the caller.
          UInt32 stat = RFID_GetCapCurrOneValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ref dwValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetCapCurrValue

      /// <summary>
      /// Writes a capability through the ref UInt32 binding with a caller-chosen item count and
      /// size; errors are reported under the RFID_SetCapCurrOneValue name.
      /// </summary>
      public static void SetCapCurrValue(IntPtr hReader, UInt32 nCapId, UInt32 nNumItems, UInt32 dwValueBufSize, ref UInt32 dwValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        try
        {
          UInt32 stat = RFID_SetCapCurrOneValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ref dwValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // SetCapCurrValue

      /// <summary>
      /// Overload for multi-value reads. The caller supplies and owns ipValueBuf together with its
      /// size in bytes, and nothing is allocated, copied or freed here.
      /// </summary>
      public static void GetCapCurrValue(IntPtr hReader, UInt32 nCapId, UInt32 nNumItems, UInt32 dwValueBufSize, IntPtr ipValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        try
        {
          // The values land directly in the caller's unmanaged memory; no unmarshalling step
          // follows, so the caller reads them from ipValueBuf itself.
          UInt32 stat = RFID_GetCapCurrValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ipValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetCapCurrValue

      /// <summary>
      /// Overload that passes a caller-owned unmanaged buffer to the native setter; the caller is
      /// responsible for filling it before the call and for releasing it afterwards.
      /// </summary>
      public static void SetCapCurrValue(IntPtr hReader, UInt32 nCapId, UInt32 nNumItems, UInt32 dwValueBufSize, IntPtr ipValueBuf)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        try
        {
          UInt32 stat = RFID_SetCapCurrValue(hReader, nCapId, ref nNumItems, dwValueBufSize, ipValueBuf);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetCapCurrOneValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetCapCurrOneValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // SetCapCurrValue

      /// <summary>
      /// Returns the default value of one capability as a UInt32. On any non-SUCCESS status it
      /// throws, so a returned 0 is a real default and not an error marker.
      /// </summary>
      public static UInt32 GetCapDfltValue(IntPtr hReader, UInt32 capId)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;
        // Need a value to return..
        UInt32 nReturn = 0;

        try
        {
          // Passes nReturn by reference as the single value buffer, with an item count of one.
          UInt32 nNumItems = 1;
          // sizeof(UInt32) is the constant 4, so the library is told the buffer holds one 4-byte
          // item: nNumItems = 1, size = 4, destination = nReturn.
          UInt32 stat = RFID_GetCapDfltOneValue(hReader, capId, ref nNumItems, (UInt32)sizeof(UInt32), ref nReturn);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCapDfltValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCapDfltValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        // Holds the value the native call wrote through ref.
        return nReturn;
      } // GetCapDfltValue

      /// <summary>
      /// Passes only the reader handle and capability id to the native default-setting call and
      /// throws on any status other than SUCCESS.
      /// </summary>
      public static void SetCapDfltValue(IntPtr hReader, UInt32 capId, UInt32 nValue)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          UInt32 stat = RFID_SetCapDfltValue(hReader, capId);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetCapDfltValue failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetCapDfltValue failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // SetCapDfltValue

      /// <summary>
      /// Fills clsCapInfo with information about capability capId. It returns false when the
      /// library reports RFID_CAPNOTSUPPORTED, true on SUCCESS, and throws for any other status.
      /// </summary>
      public static bool GetCapInfo(IntPtr hReader, UInt32 capId, AccessCapInfo clsCapInfo)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        IntPtr ipCapInfo = clsCapInfo.AllocMarshalPtr();
        try
        {
          Int32 stat = (Int32)RFID_GetCapInfo(hReader, capId, ipCapInfo);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            // Only SUCCESS copies the buffer into clsCapInfo, so after a false return the object
            // still holds its previous contents.
            clsCapInfo.UnmarshalFrom(ipCapInfo, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCapInfo failed: " + e.Message, e);
        }
        finally
        {
          clsCapInfo.FreeMarshalPtr(ipCapInfo);
        }
        // Tested before the general failure check, so an unsupported capability is a normal false
        // result rather than an exception.
        if (results == RFIDResults.RFID_CAPNOTSUPPORTED)
        {
          return false;
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCapInfo failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        return true;
      } // GetCapInfo

      public static void GetCapList(IntPtr hReader)
      {
      } // GetCapList

      /// <summary>
      /// Fills clsCaps with the reader's capabilities through a temporary native buffer. It returns
      /// quietly without calling the library when no buffer could be obtained.
      /// </summary>
      public static void GetCaps(IntPtr hReader, AccessCaps clsCaps)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        IntPtr ipCaps = clsCaps.AllocMarshalPtr();

        // This early return happens before the try, so no FreeMarshalPtr call is made for the zero
        // pointer and no exception is raised.
        if (ipCaps == IntPtr.Zero)
        {
          return;
        }
        try
        {
          Int32 stat = (Int32)RFID_GetCaps(hReader, ipCaps);
          if (Enum.IsDefined(typeof(RFIDResults), stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            // Copies the native capability block back into clsCaps only after SUCCESS; the finally
            // block then frees the buffer.
            clsCaps.UnmarshalFrom(ipCaps, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetCaps failed: " + e.Message, e);
        }
        finally
        {
          clsCaps.FreeMarshalPtr(ipCaps);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetCaps failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetCaps

      /// <summary>
      /// Reads the reader's power state through an out parameter and returns it only after SUCCESS;
      /// any other status throws instead.
      /// </summary>
      public static bool GetPowerState (IntPtr hReader)
      {
        bool bPowerState;
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          // The out argument satisfies C#'s definite-assignment rule, which is why bPowerState can
          // be returned below without an initializer.
          UInt32 stat = RFID_GetPowerState(hReader, out bPowerState);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetPowerState failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetPowerState failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        return bPowerState;
      } // GetPowerState

      /// <summary>
      /// Sends the requested power state to the reader. After SUCCESS it returns the same
      /// bPowerState value it was given; the state is not read back from the library.
      /// </summary>
      public static bool SetPowerState(IntPtr hReader, bool bPowerState)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          UInt32 stat = RFID_SetPowerState(hReader, bPowerState);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetPowerState failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetPowerState failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
        return bPowerState;
      } // SetPowerState

      /// <summary>
      /// Turns a status code into the library's descriptive text and is used by every failure path
      /// above. new string(char*) copies UTF-16 characters up to the first null character, and a
      /// null pointer yields an empty string.
      /// </summary>
      unsafe public static string GetCommandStatusText(IntPtr hReader, Int32 nStat)
      {
        IntPtr ipText = IntPtr.Zero;
        try
        {
        ipText = RFID_GetCommandStatusText(hReader, nStat);
        // The string is copied out of native memory at once, so the result does not depend on the
        // native pointer afterwards.
        return new string((char*)ipText);
        }
        catch (Exception e)
        {
          // Any exception here, including an access violation from a bad pointer, is rewrapped. In
          // a caller's failure path, this rewrapped exception replaces the
          // OperationFailureException it was building.
          throw new Exception("RFID_GetCommandStatusText failed: " + e.Message, e);
        }
      }

      /// <summary>
      /// Takes a Reader instead of a raw handle because it needs both the reader's handle and the
      /// window of its trigger message helper. The window handle is passed as the target for
      /// nTriggerMessage, filtered by nTriggerMask.
      /// </summary>
      public static void EnableTriggerMessage(Reader clsReader, ref IntPtr hTrigger, bool bFlag, UInt32 nTriggerMessage, UInt32 nTriggerMask)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        try
        {
          // hTrigger is ref through both layers, so a handle written by the native side reaches
          // the caller's variable directly.
          UInt32 stat = RFID_EnableTriggerMessage(
                                                  ref hTrigger,
                                                  clsReader.m_hReader,
                                                  bFlag,
                                                  clsReader.m_clsTriggerMW.Hwnd,
                                                  nTriggerMessage,
                                                  nTriggerMask);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_EnableTriggerMessage failed: " + e.Message, e);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          // Uses the handle from clsReader, since this method has no separate hReader parameter.
          text = GetCommandStatusText(clsReader.m_hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_EnableTriggerMessage failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } //EnableTriggerMessage

      /// <summary>
      /// Reads the reader's current tag mask into clsTagMask through a temporary buffer. It pairs
      /// with SetTagMask, which writes the mask in the other direction.
      /// </summary>
      public static void GetTagMask(IntPtr hReader, AccessTagMask clsTagMask)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        IntPtr ipTagMask = clsTagMask.AllocMarshalPtr();

        try
        {
          // No MarshalTo precedes this call, so the library fills the buffer without receiving the
          // current contents of clsTagMask.
          UInt32 stat = RFID_GetTagMask(hReader, ipTagMask);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
          if (results == RFIDResults.SUCCESS)
          {
            clsTagMask.UnmarshalFrom(ipTagMask, 0);
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_GetTagMask failed: " + e.Message, e);
        }
        finally
        {
          clsTagMask.FreeMarshalPtr(ipTagMask);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_GetTagMask failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // GetTagMask


      /// <summary>
      /// Sends clsTagMask to the reader by marshalling it into a temporary native buffer, calling
      /// the native setter, and freeing the buffer in finally.
      /// </summary>
      public static void SetTagMask(IntPtr hReader, AccessTagMask clsTagMask)
      {
        RFIDResults results = RFIDResults.UNKNOWN_ERROR;

        IntPtr ipTagMask = clsTagMask.AllocMarshalPtr();

        try
        {
          // Must run before RFID_SetTagMask: it copies the managed mask into the buffer that the
          // library reads. Nothing is unmarshalled afterwards, because this direction only sends
          // data.
          clsTagMask.MarshalTo(ipTagMask, 0);
          UInt32 stat = RFID_SetTagMask(hReader, ipTagMask);
          if (Enum.IsDefined(typeof(RFIDResults), (Int32)stat))
          {
            results = (RFIDResults)stat;
          }
        }
        catch (Exception e)
        {
          throw new Exception("RFID_SetTagMask failed: " + e.Message, e);
        }
        finally
        {
          clsTagMask.FreeMarshalPtr(ipTagMask);
        }
        if (results != RFIDResults.SUCCESS)
        {
          String text;
          text = GetCommandStatusText(hReader, (Int32)results);
          throw new Symbol.Exceptions.OperationFailureException("RFID_SetTagMask failed: " +
                                                                results.ToString() + " " +
                                                                text.ToString(), (Int32)results);
        }
      } // SetTagMask

      #endregion
    }
    #endregion
}
