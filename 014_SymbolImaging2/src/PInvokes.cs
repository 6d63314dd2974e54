/*
 * Wraps native imaging, event and activator functions in instance methods, and most of those
 * methods turn a failing result code into an OperationFailureException. One instance holds the
 * imager handle. OpenImager stores it in ipImagerHandle, and the lock, capability, acquisition and
 * viewfinder wrappers all pass that field, so OpenImager must succeed before any of them is
 * called. GetImage is the exception: it takes the handle as an argument. Exception text joins the
 * native function name with a ResourceManager string looked up under the IMGResults member name.
 * Capability lists are read from unmanaged buffers as consecutive 4-byte values and freed on both
 * success and failure paths, while device search, multi-object waits and activator calls hand raw
 * codes back for the caller to judge.
 */
using System;
using System.Resources;

namespace Symbol.Imaging2
{
    /// <summary> PInvokes defines the native APIs that are called in the COREDLL that the Imaging.DLL opens.
    /// </summary>
    /// <remarks> The COREDLL's functions help keep the Imaging.DLL cross-platform-ish.
    /// COREDLL's functions help check the access right for the camera and imager.
    /// </remarks>
    internal class PInvokes
    {

        /// <summary>
        /// Supplies the error code passed to the exceptions raised by WaitForSingleObject.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("COREDLL.dll")]
        private static extern int GetLastError();

        /// <summary>
        /// Waits on single object
        /// </summary>
        /// <param name="lpHandle">handle</param>
        /// <param name="dwMilliseconds">milliseconds</param>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        private static extern uint WaitForSingleObject_W(IntPtr lpHandle, uint dwMilliseconds);

        /// <summary>
        /// Native call behind SetEvent and ResetEvent; the action selects set or reset, and those
        /// wrappers treat a zero return as failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", SetLastError = true)]
        internal static extern int EventModify(IntPtr hEvent, EventAction action);

        /// <summary>
        /// This overload is internal and takes Int32 flags; CreateEventWrapper passes uint values,
        /// so overload resolution binds that call to the private UInt32 overload below instead.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", SetLastError = true)]
        internal static extern IntPtr CreateEvent(IntPtr passZero, Int32 manualReset, Int32 initState, string name);

        [System.Runtime.InteropServices.DllImportAttribute("COREDLL.dll")] 
        private static extern IntPtr CreateEvent(IntPtr u, UInt32 bManualReset, UInt32 bInitialState, String sName);

        /// <summary>
        /// Called only through CloseHandle_W, which does not look at the returned bool.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Waits for multiple objects to singal
        /// </summary>
        /// <param name="nCount">Number of objects</param>
        /// <param name="lpHandles">array of object handles</param>
        /// <param name="fWaitAll">True to wait for all objects</param>
        /// <param name="dwMilliseconds">Timeout</param>
        /// <returns>Value indicating which object signaled</returns>
        [System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
        internal static extern uint WaitForMultipleObjects_W(
           uint nCount,
           IntPtr[] lpHandles,
                    bool fWaitAll,
           uint dwMilliseconds);

        /// <summary>
        /// Starts a device search by filling the first IMAGE_FINDINFO and writing a search handle,
        /// which FindNext and FindClose take afterwards; the Int32 result is cast to IMGResults by
        /// FindFirst.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern Int32 IMAGE_FindFirst(ref IMAGE_FINDINFO ptImageFindInfo, ref IntPtr hFind);


        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern Int32 IMAGE_FindNext(ref IMAGE_FINDINFO ptImageFindInfo, IntPtr hFind);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_FindClose(IntPtr hFind);


        /// <summary>
        /// The new device handle comes back only through hImager; OpenImager then stores it in the
        /// instance field.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_Open(
             string pszDeviceName,
        ref IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_Close(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_StartAcquisition(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_StopAcquisition(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_StartViewfinder(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_StopViewfinder(IntPtr hImager);

        /// <summary>
        /// Both reference arguments are outputs: the native side writes the byte count and a
        /// pointer to the image bytes, which GetImage then copies into managed memory.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetImage(
             IntPtr hImager,
         ref Int32 dwImageBufSize,
         ref System.IntPtr pvImageBuf);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_LockImager(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_UnLockImager(IntPtr hImager);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern Int32 IMAGE_GetCapImgAcqValue(
             IntPtr hImager,
              Int32 dwCapId,
             UInt32 dwValueBufSize,
         ref Int32 dwValue);

        /// <summary>
        /// The single-value capability calls pass DwordSize as the buffer size because the value is
        /// always one Int32 passed by reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetCapCurrValue(
             IntPtr hImager,
              Int32 dwCapId,
             UInt32 dwValueBufSize,
         ref Int32 dwValue);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_SetCapCurrValue(
             IntPtr hImager,
              Int32 dwCapId,
             UInt32 dwValueBufSize,
         ref Int32 dwValue);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern Int32 IMAGE_GetCapInfo(
             IntPtr hImager,
              Int32 dwCapId,
         ref CAPINFO ptCapInfo);

        /// <summary>
        /// pdwNumItems receives the item count, and dwEnumBufSize tells the native side how many
        /// bytes pdwEnumBuf can hold.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetCapEnum(
            IntPtr hImager,
             Int32 dwCapId,
        ref Int32 pdwNumItems,
             Int32 dwEnumBufSize,
            IntPtr pdwEnumBuf);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetCapDfltValue(
             IntPtr hImager,
              Int32 dwCapId,
             UInt32 dwValueBufSize,
         ref Int32 pvValueBuf);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetCapArray(
             IntPtr hImager,
             Int32 dwCapId,
         ref Int32 pdwNumItems,
             Int32 dwArrayBufSize,
            IntPtr pvArrayBufValueBuf);

        [System.Runtime.InteropServices.DllImport("ImgApi32.dll")]
        private static extern IMGResults IMAGE_GetCapRange(
             IntPtr hImager,
             Int32 dwCapId,
         ref Int32 pdwMinValue,
         ref Int32 pdwMaxValue,
         ref Int32 pdwStepSize);


        [System.Runtime.InteropServices.DllImport("Coredll.dll")]
        private static extern IntPtr GetCapture();

        /// <summary>
        /// The status is handed back unchanged by RegisterActivators_W, so its meaning is left to
        /// the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 RegisterActivators(
          ref ACTIVATORS_INFO lpActivatorsInfo  //pointer to activators info
          );

        [System.Runtime.InteropServices.DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 UnRegisterActivators();

        /// <summary>
        /// Both values are written back through the references; GetLastActivator_W ignores the
        /// UInt32 return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 GetLastActivator(
            ref bool lpbIsTrigger,     // IN -> TRUE if the last activator was a trigger key (FALSE otherwise)
            ref UInt32 lpdwCode         // IN -> activator code
            );


        /// <summary>
        /// Stays IntPtr.Zero until OpenImager succeeds, and CloseImager does not clear it.
        /// </summary>
        internal IntPtr ipImagerHandle;
        /// <summary>
        /// Source of exception message text; it is looked up by IMGResults member name or by
        /// ERROR_* keys.
        /// </summary>
        internal ResourceManager Resource;

        /// <summary>
        /// Byte width of a native DWORD, used as the buffer size for single-value capability calls
        /// and as the read stride when unpacking capability lists.
        /// </summary>
        internal int DwordSize = 4;

        /// <summary>
        /// Two UInt32 fields of 4 bytes each, matching the layout of STRUCT_INFO.
        /// </summary>
        internal int StructInfoSize = 8;//sizeof(uint) + sizeof(uint);

        /// <summary>
        /// Byte width of a native wide character.
        /// </summary>
        internal int WcharSize = 2;

        internal int ByteSize = 1;

        internal int WordSize = 2;



        /// <summary>
        /// Leaves the handle at IntPtr.Zero, so OpenImager has to run before any wrapper that uses
        /// the stored handle.
        /// </summary>
        internal PInvokes(ResourceManager resource)
        {
            this.Resource = resource;
            ipImagerHandle = System.IntPtr.Zero;
        }

        internal void LockImager()
        {
            IMGResults result = IMAGE_LockImager(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                // For example, E_IMG_LOCKFAILED produces the resource string named
                // "E_IMG_LOCKFAILED"; the numeric code also goes to the exception. If no such
                // resource exists, GetString yields null and the message is just the prefix.
                throw new OperationFailureException("IMAGE_LockImager: " + Resource.GetString(result.ToString()), (int)result);
            }
        }

        internal void UnlockImager()
        {
            IMGResults result = IMAGE_UnLockImager(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_UnlockImager: " + Resource.GetString(result.ToString()), (int)result);
            }
        }

        internal void GetCapInfo(int capId, ref CAPINFO clsCapInfo)
        {
            IMGResults result = (IMGResults)IMAGE_GetCapInfo(ipImagerHandle, capId, ref clsCapInfo);
            // Any nonzero result other than E_IMG_CAPNOTSUPPORTED throws. With that code the
            // method returns normally, so the caller gets no signal from it and must rely on the
            // struct contents.
            if ((int)result != 0
                && result != IMGResults.E_IMG_CAPNOTSUPPORTED) // for older devices
            {
                throw new OperationFailureException("IMAGE_GetCapInfo: " + Resource.GetString(result.ToString()), (int)result);
            }
        }

        internal IntPtr OpenImager(String sDevName)
        {
            // The local shadows the field so the field changes only after IMAGE_Open succeeds; a
            // failed open keeps whatever handle was stored before.
            IntPtr ipImagerHandle = System.IntPtr.Zero;
            IMGResults result = IMAGE_Open(sDevName, ref ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_Open: " + Resource.GetString(result.ToString()), (int)result);
            }
            this.ipImagerHandle = ipImagerHandle;
            return ipImagerHandle;
        }

        internal void CloseImager()
        {
            IMGResults result = IMAGE_Close(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_Close: " + Resource.GetString(result.ToString()), result);
            }
        }



        internal IMGResults FindFirst(ref IMAGE_FINDINFO findInfo, ref IntPtr ipFindHandle)
        {
            // Any non-success result throws, so this method only ever returns SUCCESS, and an
            // empty search surfaces as an exception rather than as a code.
            IMGResults result = (IMGResults)IMAGE_FindFirst(ref findInfo, ref ipFindHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_FindFirst: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        internal IMGResults FindNext(ref IMAGE_FINDINFO findInfo, IntPtr ipFindHandle)
        {

            // Unlike FindFirst this never throws; a search loop has to stop on the first result
            // other than SUCCESS.
            IMGResults result = (IMGResults)IMAGE_FindNext(ref findInfo, ipFindHandle);
            return result;
        }

        internal IMGResults FindClose(IntPtr hFind)
        {
            // The result is returned unchecked, so a failed close is reported only through the
            // return value.
            IMGResults result = IMAGE_FindClose(hFind);
            return result;
        }

        internal IMGResults StartAcquisition()
        {
            IMGResults result = IMAGE_StartAcquisition(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_StartAcquisition: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        internal IMGResults StopAcquisition()
        {
            IMGResults result = IMAGE_StopAcquisition(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_StopAcquisition: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        internal IMGResults StartViewfinder()
        {
            IMGResults result = IMAGE_StartViewfinder(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_StartViewfinder: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        internal IMGResults StopViewfinder()
        {
            IMGResults result = IMAGE_StopViewfinder(ipImagerHandle);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_StopViewfinder: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        internal int[] GetCapEnum(int capId, int nContainerSize)
        {
            // The caller sizes the buffer in bytes, and it must hold nNumItems 4-byte values; for
            // example, three items need at least 12 bytes.
            IntPtr ipEnumContainer = System.Runtime.InteropServices.Marshal.AllocHGlobal(nContainerSize);
            int nNumItems = 0;
            int[] arrEnumInts = null;
            IMGResults result = IMAGE_GetCapEnum(ipImagerHandle, capId, ref nNumItems, nContainerSize, ipEnumContainer);
            if (result != IMGResults.SUCCESS)
            {
                // Freed before throwing, because once the exception propagates nothing else holds
                // this pointer.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ipEnumContainer);
                throw new OperationFailureException("IMAGE_GetCapEnum: " + Resource.GetString(result.ToString()), (int)result);
            }
            //no exception
            // break up struct into array of ints so it is easier to deal with in c#
            int nReadPtr = 0;
            uint dw = 0;
            // A count of 0 yields an empty array rather than null.
            arrEnumInts = new int[nNumItems];
            for (int i = 0; i < nNumItems; i++)
            {
                // Reading as uint and casting back to int keeps the bit pattern: three items are
                // read at offsets 0, 4 and 8, and a stored 0xFFFFFFFF comes back as -1.
                dw = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(ipEnumContainer, nReadPtr);
                nReadPtr += DwordSize;
                arrEnumInts[i] = (int)dw;
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ipEnumContainer);
            return arrEnumInts;
        }

        internal int[] GetCapArray(int capId, int nContainerSize)
        {
            IntPtr ipEnumContainer = System.Runtime.InteropServices.Marshal.AllocHGlobal(nContainerSize);
            int nNumItems = 0;
            int[] arrEnumInts = null;
            IMGResults result = IMAGE_GetCapArray(ipImagerHandle, capId, ref nNumItems, nContainerSize, ipEnumContainer);
            // Values are read only on success; on failure arrEnumInts stays null, but the method
            // throws before it could be returned.
            if (result == IMGResults.SUCCESS)
            {
                // break up struct into array of ints so it is easier to deal with in c#
                int nReadPtr = 0;
                arrEnumInts = new int[nNumItems];
                for (int i = 0; i < nNumItems; i++)
                {
                    arrEnumInts[i] = System.Runtime.InteropServices.Marshal.ReadInt32(ipEnumContainer, nReadPtr);
                    nReadPtr += DwordSize;
                }
            }

            if (result != IMGResults.SUCCESS)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ipEnumContainer);
                throw new OperationFailureException("IMAGE_GetCapArray: " + Resource.GetString(result.ToString()), (int)result);
            }
            //no exception
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ipEnumContainer);
            return arrEnumInts;
        }

        internal Range GetCapRange(int capId)
        {
            int nMinVal = 0;
            int nMaxVal = 0;
            int nStepSize = 0;
            // All three outputs start at 0 and are filled by the native call, then passed to Range
            // in min, max, step order.
            IMGResults result = IMAGE_GetCapRange(ipImagerHandle, capId, ref nMinVal, ref nMaxVal, ref nStepSize);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_GetCapRange: " + Resource.GetString(result.ToString()), (int)result);
            }
            return new Range(nMinVal, nMaxVal, nStepSize);
        }

        internal int GetCapDfltValue(int capId)
        {
            int nCapValue = 0;
            // The cast tells the native side that the value buffer is one 4-byte Int32.
            IMGResults result = IMAGE_GetCapDfltValue(ipImagerHandle, capId, (uint)DwordSize, ref nCapValue);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_GetCapDfltValue: " + Resource.GetString(result.ToString()), (int)result);
            }
            return nCapValue;
        }

        internal int GetCapCurrValue(int capId)
        {
            int nCapValue = 0;
            IMGResults result = IMAGE_GetCapCurrValue(ipImagerHandle, capId, (uint)DwordSize, ref nCapValue);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_GetCapCurrValue: " + Resource.GetString(result.ToString()), (int)result);
            }
            return nCapValue;
        }

        internal IMGResults SetCapCurrValue(int capId, int nValue)
        {
            // nValue is passed by reference only because the native signature takes a pointer;
            // since it is a by-value parameter, the caller's own variable is not touched.
            IMGResults result = IMAGE_SetCapCurrValue
            (ipImagerHandle,
            capId,
            (uint)DwordSize,
            ref nValue);
            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_SetCapCurrValue: " + Resource.GetString(result.ToString()), (int)result);
            }
            return result;
        }

        /// <summary>
        /// Acquires the image from the imager device (via the IMAGE API) and returns it top user as a memory stream object. Internal function.
        /// </summary>
        internal System.IO.MemoryStream GetImage(IntPtr hImager, ref IMGResults CaptureResult)
        {
            int imagesize = 0;
            IntPtr ipNativeData = System.IntPtr.Zero;
            System.IO.MemoryStream memStream = null;
            // The native call sets imagesize and points ipNativeData at the image bytes;
            // CaptureResult is written through to the caller before any check.
            CaptureResult = IMAGE_GetImage(
                hImager,
                ref imagesize,
                ref ipNativeData);
            // Failure throws nothing here: the method returns null, and the caller must inspect
            // CaptureResult to learn why.
            if (CaptureResult != IMGResults.SUCCESS)
            {
               
               //No An exception is NOT raised for failed image data => 
               //this would have been caught by ImagerPlugin
            }
            else
            {

                // transfer data from buffer to new memory stream
                byte[] imageData = new byte[imagesize];
                // Copies exactly imagesize bytes from the native buffer into the new managed
                // array.
                System.Runtime.InteropServices.Marshal.Copy(ipNativeData, imageData, 0, imagesize);
                // With writable false the stream is read-only, and publiclyVisible true lets
                // GetBuffer return imageData itself; Position starts at 0.
                memStream = new System.IO.MemoryStream(imageData, 0, imagesize, false, true);
            }

            return memStream;
        }

        internal uint WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds)
        {
            // The raw value is returned: WAIT_OBJECT_0 plus n means the handle at index n
            // signaled, so 1 means lpHandles[1]. Timeouts and failures are not turned into
            // exceptions here.
            uint nRetVal = WaitForMultipleObjects_W(nCount, //number of objects
                                                     lpHandles, //array of object handles
                                                     fWaitAll, //wait for all
                                                     dwMilliseconds);//timeout
            return nRetVal;
        }

        internal uint WaitForSingleObject(IntPtr lpHandle, uint dwMilliseconds)
        {
                uint nRetVal = WaitForSingleObject_W(lpHandle, //object handles
                                                        dwMilliseconds);
                WaitResult result = (WaitResult)nRetVal;

                // Timeout (258), abandoned (0x80) and failed (0xFFFFFFFF) each throw with the last
                // error code; every other value, including WAIT_OBJECT_0 (0), is returned to the
                // caller.
                switch (result)
                {
                    case WaitResult.WAIT_TIMEOUT: 
                        throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
                    case WaitResult.WAIT_ABANDONED: 
                        throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
                    case WaitResult.WAIT_FAILED: 
                        throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
                }

                return nRetVal; //Success


        }


        

        internal IntPtr CreateEventWrapper(IntPtr hEvent, uint bManualReset,uint bInitialState, string sName)
        {
            // Passing uint values selects the private UInt32 CreateEvent overload, and hEvent goes
            // through as the native first parameter.
            IntPtr hRetEvent = CreateEvent(hEvent, bManualReset, bInitialState, sName);
            // A zero handle means creation failed; this throws a plain System.Exception, not
            // OperationFailureException.
            if (hRetEvent == System.IntPtr.Zero)
            {
                throw new System.Exception("CreateEvent : " + Resource.GetString("ERROR_CREATEEVENT"));
            }
            return hRetEvent;
        }
        internal UInt32 RegisterActivators_W(ref ACTIVATORS_INFO activatorsInfo)
        {
            // The native status is returned without any check or exception.
            UInt32 nRetVal = RegisterActivators(ref activatorsInfo);
            return nRetVal;
        }
        internal UInt32 UnRegisterActivators_W()
        {
            UInt32 nRetVal = UnRegisterActivators();
            return nRetVal;
        }
        /// <exception cref="System.Exception" />
        internal void SetEvent(IntPtr hEvent)
        {
            // EventModify returns 0 on failure, and both SetEvent and ResetEvent then throw a
            // plain System.Exception with resource text.
            if (0 == EventModify(hEvent, EventAction.EVENT_SET))
            {
                throw new System.Exception("SetEvent : " + Resource.GetString("ERROR_SETEVENT"));
            }
        }


        /// <exception cref="System.Exception" />
        internal void ResetEvent(IntPtr hEvent)
        {
            if (0 == EventModify(hEvent, EventAction.EVENT_RESET))
            {
                throw new System.Exception("ResetEvent : " + Resource.GetString("ERROR_RESETEVENT"));
            }
        }

        internal void CloseHandle_W(IntPtr m_hNotifyEvent)
        {
            // The native return value is not examined.
            CloseHandle(m_hNotifyEvent);
        }

        internal void GetLastActivator_W(ref bool bIsTrigger, ref UInt32 uCode)
        {
            
            // Results reach the caller only through the two ref arguments.
            GetLastActivator(ref bIsTrigger, ref uCode);

        }

        internal IntPtr GetCaptureWrapper()
        {
            // The Win32 GetCapture call returns the window holding mouse capture for the calling
            // thread, or zero when none does.
            return GetCapture();
        }

    }
}
