using System;
using System.Resources;
using System.Runtime.InteropServices;

namespace Symbol.Imaging2
{
    /// <summary>
    /// PInvokes Class
    /// </summary>
	internal class PInvokes
	{
		/// <summary>
		/// Handle of the open imager. It stays IntPtr.Zero until OpenImager succeeds, and every
		/// capability, acquisition and viewfinder wrapper passes this field.
		/// </summary>
		internal IntPtr	ipImagerHandle;
        /// <summary>
        /// Resource strings are looked up by the IMGResults member name, so renaming an IMGResults
        /// member changes which message text is found.
        /// </summary>
        internal ResourceManager Resource;

		/// <summary>
		/// These sizes in bytes match the native layout. DwordSize is the buffer size sent for
		/// every single-value capability call and the step between items read out of enum and array
		/// buffers.
		/// </summary>
		internal int DwordSize      = 4;
		/// <summary>
		/// Two 32-bit counters of STRUCT_INFO, so 2 × 4 = 8 bytes.
		/// </summary>
		internal int StructInfoSize = 8;
		internal int WcharSize      = 2;
		internal int ByteSize		= 1;
		internal int WordSize		= 2;

        // construct a new PInvoke class
        internal PInvokes(ResourceManager resource)
		{
            // The ResourceManager is only used to build exception messages. A missing key gives a
            // message without the lookup text, not a different error code.
            Resource = resource;
			ipImagerHandle = IntPtr.Zero;

        }
        #region GetLastError
        [DllImport("COREDLL.dll")]
        private static extern int GetLastError();
        #endregion
        #region outside dlls needed
        /// <summary>
        /// SetLastError lets GetLastError report why the wait failed, but only while no other
        /// P/Invoke has run in between.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        static extern UInt32 WaitForSingleObject_W([In] IntPtr lpHandle, [In] UInt32
            dwMilliseconds);

        /// <summary>
        /// On Windows CE, SetEvent and ResetEvent are exported through EventModify, so the event
        /// wrappers below call this with an EventAction code.
        /// </summary>
        [DllImport("Coredll.dll", SetLastError = true)]
        internal static extern int EventModify(IntPtr hEvent, EventAction action);

        [DllImport("Coredll.dll", SetLastError = true)]
        internal static extern IntPtr CreateEvent(IntPtr passZero, int manualReset, int initState, string name);

        /// <summary>
        /// This overload takes UInt32 flags and is the one CreateEventWrapper uses. The int
        /// overload above has the same native signature.
        /// </summary>
        [DllImport("COREDLL.dll")]
        static extern IntPtr CreateEvent(
     IntPtr u,
     UInt32 bManualReset,
     UInt32 bInitialState,
     string sName);
        [DllImport("Coredll.dll", SetLastError = true)]
        static extern bool CloseHandle(
            [In] IntPtr handle);
        /// <summary>
        /// The return value is WAIT_OBJECT_0 plus the index of the signaled handle, WAIT_TIMEOUT,
        /// or WAIT_FAILED, and it is passed back unchanged.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
        internal static extern UInt32 WaitForMultipleObjects_W(UInt32
            nCount, IntPtr[] lpHandles, bool fWaitAll, UInt32 dwMilliseconds);
        #endregion
        #region memory stream clr wrappers
        // List all API wrapper functions.
        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS (WINAPI IMAGE_FindFirst)  (IMAGE_FINDINFO *ptImageFindInfo, HANDLE *pFindHandle) */
        private static extern int IMAGE_FindFirst(ref IMAGE_FINDINFO ptImageFindInfo, ref IntPtr hFind);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS (WINAPI IMAGE_FindNext)   (IMAGE_FINDINFO *ptImageFindInfo, HANDLE hFindHandle) */
        private static extern int IMAGE_FindNext(ref IMAGE_FINDINFO ptImageFindInfo, IntPtr hFind);

        /// <summary>
        /// The native function returns IMAGEAPI_RESULTS. Declaring the return as IMGResults relies
        /// on the enum values matching those codes.
        /// </summary>
        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS (WINAPI IMAGE_FindClose)  (HANDLE hFindHandle) */
        private static extern IMGResults IMAGE_FindClose(IntPtr hFind);

        /* window.h - entry points */
        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_Open)  (IN String pszDeviceName,IN OUT IntPtr *pImgHandle) */
        private static extern IMGResults IMAGE_Open (
            [In]String pszDeviceName,
            ref IntPtr hImager);


        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_Close) (IN IntPtr hImgHandle) */
        private static extern IMGResults IMAGE_Close(
            [In] IntPtr hImager);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_StartAcquisition)  (IN IntPtr hImgHandle) */
        private static extern IMGResults IMAGE_StartAcquisition([In] IntPtr hImager);


        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_StopAcquisitionImage)  (IN IntPtr hImgHandle) */
        private static extern IMGResults IMAGE_StopAcquisition([In] IntPtr hImager);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_StartViewfinder) (IN IntPtr hImgHandle) */
        private static extern IMGResults IMAGE_StartViewfinder([In] IntPtr hImager);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_StopViewfinder)  (IN IntPtr hImgHandle) */
        private static extern IMGResults IMAGE_StopViewfinder([In] IntPtr hImager);
        

        /* capture.h - entry points */

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetImage)          (IN IntPtr hImgHandle, IN OUT UInt32 *pnImageSize, IntPtr *ppImageBuffer) */
        private static extern IMGResults IMAGE_GetImage([In] IntPtr hImager, ref Int32 dwImageBufSize, ref IntPtr pvImageBuf);
        
        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_LockImager)        (IN IntPtr hImgHandle);                                        */
        private static extern IMGResults IMAGE_LockImager([In] IntPtr hImager);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_UnLockImager)      (IN IntPtr hImgHandle)                                         */
        private static extern IMGResults IMAGE_UnLockImager([In] IntPtr hImager);

        /* cap.h - entry points */

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapImgAcqValue) (IN IntPtr hImgHandle, UInt32 dwCapId, IN UInt32 dwValueBufSize, IntPtr pvValueBuf) */
        private static extern Int32 IMAGE_GetCapImgAcqValue([In] IntPtr hImager, Int32 dwCapId, UInt32 dwValueBufSize, ref Int32 dwValue);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapCurrValue)   (IN IntPtr hImgHandle, UInt32 dwCapId, IN UInt32 dwValueBufSize, IntPtr pvValueBuf) */
        private static extern IMGResults IMAGE_GetCapCurrValue([In] IntPtr hImager, Int32 dwCapId, UInt32 dwValueBufSize, ref Int32 dwValue);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_SetCapCurrValue)   (IN IntPtr hImgHandle, UInt32 dwCapId, IN UInt32 dwValueBufSize, IntPtr pvValueBuf) */
        private static extern IMGResults IMAGE_SetCapCurrValue([In] IntPtr hImager, Int32 dwCapId, UInt32 dwValueBufSize, ref Int32 dwValue);

        /// <summary>
        /// The return is declared as Int32 and cast to IMGResults in GetCapInfo.
        /// </summary>
        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapInfo)        (IN IntPtr hImgHandle, UInt32 dwCapId, OUT IMAGE_CAPINFO *ptCapInfo) */
        private static extern Int32 IMAGE_GetCapInfo([In] IntPtr hImager, Int32 dwCapId, ref CAPINFO ptCapInfo);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapEnum)        (IN IntPtr hImgHandle, UInt32 dwCapId, OUT UInt32 *pdwNumItems, IN UInt32 dwEnumBufSize, IntPtr pvEnumBuf) */
        private static extern IMGResults IMAGE_GetCapEnum([In] IntPtr hImager, Int32 dwCapId, ref Int32 pdwNumItems, Int32 dwEnumBufSize, IntPtr pdwEnumBuf);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapDefValue)    (IN IntPtr hImgHandle, UInt32 dwCapId, IN UInt32 dwValueBufSize, IntPtr pvEnumBuf) */
        private static extern IMGResults IMAGE_GetCapDfltValue([In] IntPtr hImager, Int32 dwCapId, UInt32 dwValueBufSize, ref Int32 pvValueBuf);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapArray)       (IN IntPtr hImgHandle, UInt32 dwCapId, OUT UInt32 *pdwNumItems, IN UInt32 dwArrayBufSize, IntPtr pvEnumBuf) */
        private static extern IMGResults IMAGE_GetCapArray([In] IntPtr hImager, Int32 dwCapId, ref Int32 pdwNumItems, Int32 dwArrayBufSize, IntPtr pvArrayBufValueBuf);

        [DllImport("ImgApi32.dll")]       /* IMAGEAPI_RESULTS  (WINAPI IMAGE_GetCapRange)       (IN IntPtr hImgHandle, UInt32 dwCapId, OUT UInt32* pdwMinValue, OUT UInt32* pdwMaxValue, OUT UInt32* pdwStepSize) */
        private static extern IMGResults IMAGE_GetCapRange([In] IntPtr hImager, Int32 dwCapId, ref Int32 pdwMinValue, ref Int32 pdwMaxValue, ref Int32 pdwStepSize);
        #endregion
        #region regular external calls
        [DllImport("Coredll.dll")]
        private static extern IntPtr GetCapture();

        /// <summary>
        /// Trigger-key registration comes from a separate services DLL. Calls fail at runtime with
        /// a missing-DLL error if that DLL is not on the device.
        /// </summary>
        [DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 RegisterActivators(ref ACTIVATORS_INFO lpActivatorsInfo);

        [DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 UnRegisterActivators();

        [DllImport("EMDKServices.dll", SetLastError = true)]
        private static extern UInt32 GetLastActivator(ref bool lpbIsTrigger, ref UInt32 lpdwCode);
        #endregion

        #region wrapper calls

        #region MemoryStream/image functions
        // lock the imager session
        internal void LockImager()
        {
            IMGResults result = IMAGE_LockImager(ipImagerHandle);

            // Any result other than SUCCESS is thrown, so a caller cannot see a lock that failed
            // without an exception.
            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_LockImager: " + Resource.GetString(result.ToString()),(int)result);
        }

        // unlock the image session
        internal void UnlockImager()
        {
            IMGResults result = IMAGE_UnLockImager(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_UnlockImager: " + Resource.GetString(result.ToString()),(int)result);
        }

        // Determine supported feature for a particular device.
        internal void GetCapInfo(int capId, ref CAPINFO clsCapInfo)
        {

            // CAPINFO.StructInfo must be set by the caller before this call, because the native
            // side uses it to check the struct size.
            IMGResults result = (IMGResults)IMAGE_GetCapInfo(ipImagerHandle, capId, ref clsCapInfo);

            // E_IMG_CAPNOTSUPPORTED is not treated as an error. The caller reads bSupported in the
            // returned CAPINFO to find out whether the capability exists.
            if (result != IMGResults.SUCCESS && result != IMGResults.E_IMG_CAPNOTSUPPORTED)
                throw new OperationFailureException("IMAGE_GetCapInfo: " + Resource.GetString(result.ToString()),(int)result);
        }

        // wrapper function. 
        // Interacts with lower level image apis: IMAGE_Open
        // dwDynHandle is returned.
        //
        // Opens an imager device, performs any required initialization, and returns a handle. 
        internal IntPtr OpenImager(string sDevName)
        {
            // The handle is kept only if IMAGE_Open succeeds. On failure the exception is thrown
            // before ipImagerHandle is overwritten.
            IntPtr hImager = IntPtr.Zero;
            IMGResults result = IMAGE_Open(sDevName, ref hImager);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_Open: " + Resource.GetString(result.ToString()),(int)result);

            // we need to keep that open so some functions can work.
            ipImagerHandle = hImager;

            return hImager;
        }
        
        // Stops image acquisition and releases any resources, as required. 
        internal void CloseImager()
        {
            // Closes whatever handle ipImagerHandle currently holds. The field keeps its old value
            // after the close.
            IMGResults result = IMAGE_Close(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_Close: " + Resource.GetString(result.ToString()), result);
        }
        
        // Wrapper for IMAGE_FindFirst
        // ipFindHandle is always 0 upon calling this function
        //
        // Initializes the enumeration of the supported devices in the codec profile database and returns
        // information about the first device.
        internal IMGResults FindFirst(ref IMAGE_FINDINFO findInfo, ref IntPtr ipFindHandle)
        {
            // Every result other than SUCCESS throws, including E_IMG_NOMOREITEMS. This means an
            // empty device list surfaces as an exception here rather than as a return code.
            IMGResults result = (IMGResults)IMAGE_FindFirst(ref findInfo, ref ipFindHandle);
                
            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_FindFirst: " + Resource.GetString(result.ToString()),(int)result);

            return result;
        }

        // Wrapper for IMAGE_FindNext
        //
        // Retrieves information about the next device in the codec profile database
        // during enumeration.  
        internal IMGResults FindNext(ref IMAGE_FINDINFO findInfo, IntPtr ipFindHandle)
        {
            // Unlike FindFirst, this does not throw. An enumeration loop ends when the result is
            // not SUCCESS, normally E_IMG_NOMOREITEMS.
            IMGResults result = (IMGResults)IMAGE_FindNext(ref findInfo, ipFindHandle);

            return result;
        }

        // Wrapper for IMAGE_FindClose
        // Closes the handle used for a FindFirst/FindNext enumeration of devices.
        internal IMGResults FindClose( IntPtr hFind )
        {
            // The result is returned without throwing, so the caller decides whether a failed
            // close matters.
            IMGResults result = IMAGE_FindClose (hFind);

            return result;
        }
        
        // Wrapper for IMAGE_StartAcquisition
        // 
        // Starts the constant acquisition of images.  This function can only be issued when no other imaging
        // operation is in progress.
        internal IMGResults StartAcquisition()
        {
            IMGResults result = IMAGE_StartAcquisition(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_StartAcquisition: " + Resource.GetString(result.ToString()),(int)result);

            return result;
        }

        // Wrapper for IMAGE_StopAcquisition
        //
        // Stops the constant acquisition of images
        internal IMGResults StopAcquisition()
        {
            IMGResults result = IMAGE_StopAcquisition(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_StopAcquisition: " + Resource.GetString(result.ToString()),(int)result);

            return result;
        }

        // Wrapper for IMAGE_StartViewfinder
        //
        // Starts capturing images for display with the window, returns error if no window is attached to the imager
        internal IMGResults StartViewfinder()
        {
            IMGResults result = IMAGE_StartViewfinder(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_StartViewfinder: " + Resource.GetString(result.ToString()),(int)result);

            return result;
        }

        // Wrapper for IMAGE_StopViewfinder
        //
        // Stops capturing images for display with the window.  
        internal IMGResults StopViewfinder()
        {
            IMGResults result = IMAGE_StopViewfinder(ipImagerHandle);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_StopViewfinder: " + Resource.GetString(result.ToString()),(int)result);

            return result;
        }

        // Wrapper for IMAGE_GetCapEnum 
        //
        // This function determines the number of enum items and copies the items out to a previously set buffer
        internal int [] GetCapEnum(int capId, int nContainerSize)
        {
            // nContainerSize is in bytes and must hold nItems × 4 bytes. For example, 5 enum items
            // need at least 20 bytes.
            IntPtr container = Marshal.AllocHGlobal(nContainerSize);

            int     nItems		= 0;
            int[]   nArray      = null;
            
            IMGResults result = IMAGE_GetCapEnum(ipImagerHandle, capId, ref nItems, nContainerSize, container);

            if (result != IMGResults.SUCCESS)
            {
                // The unmanaged buffer is freed before throwing, because the caller never sees the
                // pointer.
                Marshal.FreeHGlobal(container);
                throw new OperationFailureException("IMAGE_GetCapEnum: " + Resource.GetString(result.ToString()),(int)result);
            }

            int pos = 0;
            uint temp=0;

            // nItems comes from the native side. If it is 0, an empty array is returned.
            nArray = new int[nItems];

            for (int i=0; i<nItems; i++)
            {
                // Each item is read as a 32-bit value at byte offsets 0, 4, 8, and so on, then
                // kept as int. Values above int.MaxValue come back negative.
                temp = (uint)Marshal.ReadInt32(container, pos);
                pos+=4;
                nArray[i] = (int)temp;
            }

            Marshal.FreeHGlobal(container);

            return nArray;
        }
        // Get array CAPs
        // return nArray that list all available arry items
        // arry inside LJINER is of strust LONG
        internal int [] GetCapArray(int capId, int nContainerSize)
        {
            // Same buffer rule as GetCapEnum: nContainerSize must cover nItems × DwordSize bytes.
            IntPtr container = Marshal.AllocHGlobal(nContainerSize);
            
            int     nItems      = 0;
            int   [] nArray         = null;
			IMGResults    result;

            
            result = IMAGE_GetCapArray(ipImagerHandle, capId, ref nItems, nContainerSize,container);

            
            
            // The array is filled only on success. On failure nArray stays null, but the branch
            // below throws before it could be returned.
            if (result == IMGResults.SUCCESS)
            {
				int cpos=0;
                


                nArray = new int [nItems];

                for (int i=0; i<nItems; i++)
                {
                    nArray[i]    = Marshal.ReadInt32(container, cpos);
                    cpos += DwordSize;
				}
			}


			
            // The buffer is freed on both the failure and the success path.
            if (result != IMGResults.SUCCESS)
            {
                
			    Marshal.FreeHGlobal(container);
                throw new OperationFailureException("IMAGE_GetCapArray: " + Resource.GetString(result.ToString()),(int)result);
            }

			
            Marshal.FreeHGlobal(container);
            
            return nArray;
		}
        // wrapper function for Range cap.
        internal Symbol.Imaging2.Range GetCapRange(int capId)
        {
            int minValue = 0;
            int maxValue = 0;
            int stepSize = 0;

            // All three values are written by the native call. They start at 0 only so the ref
            // arguments are initialized.
            IMGResults result = IMAGE_GetCapRange(ipImagerHandle,capId, ref minValue, ref maxValue, ref stepSize);

            if (result != IMGResults.SUCCESS)
            {
                throw new OperationFailureException("IMAGE_GetCapRange: " + Resource.GetString(result.ToString()),(int)result);
            }

            return new Symbol.Imaging2.Range(minValue, maxValue, stepSize);

        }
        // Gets the default value 
        internal int GetCapDfltValue(int capId)
        {
            int nValue = 0;
            // The buffer size is fixed at DwordSize, so this only suits capabilities whose value
            // fits in 4 bytes.
            IMGResults result = IMAGE_GetCapDfltValue(ipImagerHandle, capId, (uint)DwordSize, ref nValue);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_GetCapDfltValue: " + Resource.GetString(result.ToString()),(int)result);

            return nValue;
        }
        // Get current value 
        internal int GetCapCurrValue(int capId)
        {
            int nValue = 0;

            // Same 4-byte limit as GetCapDfltValue.
            IMGResults result = IMAGE_GetCapCurrValue(ipImagerHandle, capId, (uint)DwordSize, ref nValue);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_GetCapCurrValue: " + Resource.GetString(result.ToString()),(int)result);

            return nValue;
        }

        // Generic function for all propety setting functions
        internal IMGResults SetCapCurrValue(int capId, int nValue)
        {
            // nValue is passed by ref only because the native call takes a buffer pointer. The
            // caller's value is not changed.
            IMGResults result = IMAGE_SetCapCurrValue(ipImagerHandle, capId, (uint)DwordSize, ref nValue);

            if (result != IMGResults.SUCCESS)
                throw new OperationFailureException("IMAGE_SetCapCurrValue: " + Resource.GetString(result.ToString()), (int)result);

            return result;
        }

        /// <summary>
        /// Get image and return a memory stream to the caller
        /// </summary>
        /// <param name="hImager">Image object handle</param>
        /// <param name="CaptureResult">OUT The result of the capture request</param>
        /// <returns></returns>
        internal System.IO.MemoryStream GetImage(IntPtr hImager, ref IMGResults CaptureResult)
        {
            int     nSize = 0;
            IntPtr  pbBuf = IntPtr.Zero;
            System.IO.MemoryStream memoryStream = null;

            // The image pointer is only read here. The buffer stays owned by the native side and
            // is not freed by this method.
            CaptureResult = IMAGE_GetImage(hImager, ref nSize, ref pbBuf );

            // On any other result, null is returned and the outcome is reported only through
            // CaptureResult, so callers must check it before using the stream.
            if (CaptureResult== IMGResults.SUCCESS)
            {
                byte[] imageArray = new byte[nSize];

                // The native buffer is copied into a managed array, so the stream stays valid
                // after the native buffer is reused.
                Marshal.Copy(pbBuf, imageArray, 0, nSize);
                // The stream is read-only (writable false), and GetBuffer is allowed because
                // publiclyVisible is true.
                memoryStream = new System.IO.MemoryStream(imageArray, 0, nSize,false, true);
            }

            return memoryStream;
        }
        #endregion

        #region Event Functions
        internal UInt32 WaitForMultipleObjects(UInt32 nCount, IntPtr[] lpHandles, bool fWaitAll, UInt32 dwMilliseconds)
        {
            UInt32 uWaitRes = WaitForMultipleObjects_W( nCount, lpHandles, fWaitAll, dwMilliseconds );

            return uWaitRes;
        }
        internal UInt32 WaitForSingleObject(IntPtr lpHandle, UInt32 dwMilliseconds)
        {
            // Only WAIT_OBJECT_0 returns normally. Timeout, abandoned and failed waits all throw
            // with the last Win32 error code.
            UInt32 uWaitRes = WaitForSingleObject_W(lpHandle, dwMilliseconds);

            WaitResult waitRes = (WaitResult)uWaitRes;

            switch (waitRes)
            {
                case WaitResult.WAIT_TIMEOUT:
                    // A timeout is not a Win32 failure, so the error code here may be 0.
                    throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
                    
                case WaitResult.WAIT_ABANDONED:
                    throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
                    
                case WaitResult.WAIT_FAILED:
                    throw new OperationFailureException("WaitForSingleObject: ", GetLastError());
            }
            return uWaitRes;
        }
        #endregion
        #region AimingActivation functions
        internal IntPtr CreateEventWrapper(IntPtr hEvent, UInt32 bManualReset, UInt32 bInitialState, string sName)

        {
            // The event handle returned here is owned by the caller and must be released with
            // CloseHandle_W.
            IntPtr eventcreated = CreateEvent ( hEvent, bManualReset, bInitialState, sName);

            if (eventcreated == IntPtr.Zero)
            {
                throw new Exception("CreateEvent : " + Resource.GetString("ERROR_CREATEEVENT"));
            }
            return eventcreated;
        }
        internal UInt32 RegisterActivators_W(ref ACTIVATORS_INFO activatorsInfo)
        {
            UInt32 result = RegisterActivators(ref activatorsInfo);

            return result;
        }
        internal UInt32 UnRegisterActivators_W()
        {
            UInt32 result = UnRegisterActivators();

            return result;
        }
        internal void SetEvent(IntPtr hEvent)

        {
            // EventModify returns 0 on failure.
            if (EventModify( hEvent, EventAction.EVENT_SET) == 0)
            {
                throw new Exception("SetEvent : " + Resource.GetString("ERROR_SETEVENT"));
            }
        }

        internal void ResetEvent(IntPtr hEvent)
        {
            if (EventModify(hEvent, EventAction.EVENT_RESET) == 0)
            {
                throw new Exception("ResetEvent : " + Resource.GetString("ERROR_RESETEVENT"));
            }
        }

        internal void CloseHandle_W(IntPtr m_hNotifyEvent)
        {
            // The result is discarded, so a failed close is not reported.
            bool result = CloseHandle(m_hNotifyEvent);
        }

        internal void GetLastActivator_W(ref bool bIsTrigger, ref UInt32 uCode)
        {
            // The result is discarded. bIsTrigger and uCode keep whatever the native call left in
            // them.
            UInt32 result = GetLastActivator(ref bIsTrigger, ref uCode);
        }

        internal IntPtr GetCaptureWrapper()
        {
            return GetCapture();
        }
        #endregion

        #endregion
    }
}
