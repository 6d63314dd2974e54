using System;
using System.Runtime.InteropServices;
using System.IO;

using Symbol;
using Symbol.Exceptions;
using Symbol.Imaging.Structs;

namespace Symbol.Imaging
{
    /// <summary>
    /// This class contains all methods that map directly to the Image APIs
    /// </summary>
    internal class IMGMarshal
    {
        private const int DwordSize = 4; //sizeof(DWORD)
        private const int MaxDeviceName = 6;
        private const int MaxPath = 260; //MAX_PATH

        #region IMGPlus Native Methods
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_FindFirst(ref IMAGE_FINDINFO ptImageFindInfo, ref IntPtr hFind);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_FindNext(ref IMAGE_FINDINFO ptImageFindInfo, IntPtr hFind);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_FindClose(IntPtr hFind);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_Open(string pszDeviceName, ref IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_Close(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_StartAcquisition(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_StopAcquisition(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_StartViewfinder(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_StopViewfinder(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetImage(IntPtr hImager, ref int dwImageBufSize, ref IntPtr pvImageBuf);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_LockImager(IntPtr hImager);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_UnLockImager(IntPtr hImager);        
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapImgAcqValue(IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapCurrValue(IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_SetCapCurrValue(IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapInfo(IntPtr hImager, int dwCapId, ref CAPINFO ptCapInfo);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapEnum(IntPtr hImager, int dwCapId, ref int pdwNumItems, int dwEnumBufSize, IntPtr pdwEnumBuf);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapDfltValue(IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int pvValueBuf);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapArray(IntPtr hImager, int dwCapId, ref int pdwNumItems, int dwArrayBufSize, IntPtr pvArrayBufValueBuf);
        [DllImport("ImgApi32.dll")]
        private static extern int IMAGE_GetCapRange(IntPtr hImager, int dwCapId, ref int pdwMinValue, ref int pdwMaxValue, ref int pdwStepSize);

        #endregion

        #region Public Methods

        /// <summary>
        /// Construct the IMGMarshal
        /// </summary>
        public IMGMarshal()
        {

        }

        /// <summary>
        /// Method to call into the native code for finding first imager
        /// </summary>
        /// <param name="ipFindInfo">Find information filled in by the driver</param>
        /// <returns>Handle to the search</returns>
        public static IntPtr FindFirst(ref IMAGE_FINDINFO ipFindInfo)
        {
            // The result starts as UNKNOWN_ERROR so that any native return code missing from
            // IMGResults is treated as a failure rather than cast to an undefined enum value.
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            // The driver reads the size header before filling the struct; dwAllocated must match
            // the marshalled size of IMAGE_FINDINFO and dwUsed covers only the two header DWORDs
            // (2 x 4 = 8 bytes). Changing the struct layout means updating both values here and in
            // FindNext.
            ipFindInfo.StructInfo.dwAllocated = 1060;
            ipFindInfo.StructInfo.dwUsed = 8;
            IntPtr hFind = new IntPtr();

            try
            {
                int result = IMAGE_FindFirst(ref ipFindInfo, ref hFind);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                // A marshalling failure, such as a missing ImgApi32.dll or entry point, surfaces
                // here as a plain Exception, separate from the driver error codes reported below.
                throw (new Exception("IMAGE_FindFirst failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_FindFirst failed: " + eResult.ToString(), (int)eResult));
            }

            // The search handle stays open after a successful find; the caller owns it and must
            // release it with FindClose.
            return hFind;
        }

        /// <summary>
        /// Method to call for next imager
        /// </summary>
        /// <param name="ipFindInfo">Find information filled in by the driver</param>
        /// <param name="hFind">Handle to the search</param>
        /// <returns>If true, then another item is found. If false, then no more items exist. Exceptions are thrown if there are other errors</returns>
        public static bool FindNext(ref IMAGE_FINDINFO ipFindInfo, IntPtr hFind)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            // The header is reset on every call because the driver may overwrite the struct,
            // including these fields, on each pass.
            ipFindInfo.StructInfo.dwAllocated = 1060;
            ipFindInfo.StructInfo.dwUsed = 8;

            try
            {
                int result = IMAGE_FindNext(ref ipFindInfo, hFind);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_FindNext failed: " + ex.Message, ex));
            }

            // Running out of items is the normal end of the enumeration, so it is reported as
            // false instead of an exception; any other non-success code still throws.
            if (eResult == IMGResults.E_IMG_NOMOREITEMS)
            {
                return false;
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_FindNext failed: " + eResult.ToString(), (int)eResult));
            }
            return true;
        }

        /// <summary>
        /// Closes the search handle.
        /// </summary>
        /// <param name="hFind">Handle to the search</param>
        public static void FindClose(IntPtr hFind)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_FindClose(hFind);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_FindClose failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_FindClose failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Wraps the native function that opens the imager.
        /// </summary>
        /// <param name="sDevName">Friendly name of the imager to open</param>
        /// <returns>Handle to the opened imager</returns>
        public static IntPtr OpenImager(string sDevName)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            // The handle starts as zero and is written by the driver only on success; on failure
            // this method throws, so a zero handle is never returned.
            IntPtr hImager = new IntPtr();

            try
            {
                int result = IMAGE_Open(sDevName, ref hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_Open failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_Open failed: " + eResult.ToString(), (int)eResult));
            }

            // The caller owns the returned handle and must release it with CloseImager.
            return hImager;
        }

        /// <summary>
        /// Wraps the native function for closing the imager.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>None</returns>
        public static void CloseImager(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_Close(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_Close failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_Close failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Wraps the native function that starts the acquisition.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>None</returns>
        public static void StartAcquisition(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_StartAcquisition(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_StartAcquisition failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_StartAcquisition failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Wraps the native function that stops the acquisition.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>None</returns>
        public static void StopAcquisition(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_StopAcquisition(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_StopAcquisition failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_StopAcquisition failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Starts a viewfinder.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>None</returns>
        public static void StartViewfinder(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_StartViewfinder(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_StartViewfinder failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_StartViewfinder failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Stops a viewfinder.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>None</returns>
        public static void StopViewfinder(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_StopViewfinder(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_StopViewfinder failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_StopViewfinder failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Gets an image buffer from the image driver and marshals it to .NET
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <returns>Stream holding the image data</returns>
        public static MemoryStream GetImage(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            int nImageBufSize = 0;
            IntPtr pvImageBuf = new IntPtr();

            int result;
            try
            {
                // The driver supplies both the buffer pointer and its size in bytes; the buffer is
                // not allocated or freed on this side.
                result = IMAGE_GetImage(hImager, ref nImageBufSize, ref pvImageBuf);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetImage failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetImage failed: " + eResult.ToString(), (int)eResult));
            }

            // The image is copied into managed memory right away so the returned stream does not
            // depend on the driver buffer staying valid. A size of zero yields an empty stream.
            byte[] outImageBuffer = new byte[nImageBufSize];
            Marshal.Copy(pvImageBuf, outImageBuffer, 0, nImageBufSize);
            // The stream is read-only (writable is false) but publiclyVisible is true, so callers
            // can call GetBuffer to reach the underlying bytes without another copy.
            MemoryStream clsOutImageStream = new MemoryStream(outImageBuffer, 0, nImageBufSize, false, true);
            return clsOutImageStream;
        }

        /// <summary>
        /// Locks access to the imager so that only this thread may manipulate it.
        /// Attributes, and the image buffer should now be considered critical sections.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        public static void LockImager(IntPtr hImager)
        {
            // LockImager and UnlockImager are expected to be called in pairs; a failed lock
            // throws, so no unlock is needed in that case.
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_LockImager(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_LockImager failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_LockImager failed: " + eResult.ToString(), (int)eResult));            
            }
        }

        /// <summary>
        /// Unlocks the imager after LockImager was called
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        public static void UnlockImager(IntPtr hImager)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            try
            {
                int result = IMAGE_UnLockImager(hImager);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_UnlockImager failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_UnlockImager failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Gets the value of a given cap for the acquired image.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <returns>Value of the cap</returns>
        public static int GetCapImgAcqValue(IntPtr hImager, int capId)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            int nValue = 0;
            try
            {
                // Every scalar cap is read or written as one 32-bit value, so the size passed to
                // the driver is always DwordSize (4 bytes). Caps wider than a DWORD cannot go
                // through these helpers.
                int result = IMAGE_GetCapImgAcqValue(hImager, capId, DwordSize, ref nValue);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapImgAcqValue failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapImgAcqValue failed: " + eResult.ToString(), (int)eResult));
            }

            return nValue;
        }

        /// <summary>
        /// Returns the current value of a given cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <returns>Current value of the cap</returns>
        public static int GetCapCurrValue(IntPtr hImager, int capId)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            int nValue = 0;
            try
            {
                int result = IMAGE_GetCapCurrValue(hImager, capId, DwordSize, ref nValue);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapCurrValue failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapCurrValue failed: " + eResult.ToString(), (int)eResult));
            }

            return nValue;
        }

        /// <summary>
        /// Updates the value for a given cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <param name="nValue">New value for the cap.</param>
        public static void SetCapCurrValue(IntPtr hImager, int capId, int nValue)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            try
            {
                int result = IMAGE_SetCapCurrValue(hImager, capId, DwordSize, ref nValue);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_SetCapCurrValue failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_SetCapCurrValue failed: " + eResult.ToString(), (int)eResult));
            }
        }

        /// <summary>
        /// Gets the capability info for the specified capability ID.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <param name="clsCapInfo">Receives the capability info</param>
        /// <returns>False if the cap is not supported, otherwise true</returns>
        public static bool GetCapInfo(IntPtr hImager, int capId, ref CAPINFO clsCapInfo)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            // Unlike the other wrappers, this call is not wrapped in try/catch, so a marshalling
            // exception propagates unwrapped to the caller.
            int result = IMAGE_GetCapInfo(hImager, capId, ref clsCapInfo);

            if (Enum.IsDefined(typeof(IMGResults), result))
            {
                eResult = (IMGResults)result;
            }

            // An unsupported cap is an expected answer here and returns false, so callers can
            // probe caps without catching exceptions.
            if (eResult == IMGResults.E_IMG_CAPNOTSUPPORTED)
            {
                return false;
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapInfo failed: " + eResult.ToString(), (int)eResult));
            }

            return true;
        }

        /// <summary>
        /// Gets the list of supported values for a given cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <param name="nContainerSize">Size of the container class</param>
        /// <returns>Supported values</returns>
        public static int[] GetCapEnum(IntPtr hImager, int capId, int nContainerSize)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            // nContainerSize is the byte size of the buffer given to the driver; it must hold
            // every value the driver may return (for example, 10 values need 40 bytes). The buffer
            // is freed in finally, whether the call succeeds or fails.
            IntPtr pvEnumBuf = Marshal.AllocHGlobal(nContainerSize);
            int nNumValues = 0;
            int[] pnSupportedValues = null;
            try
            {
                int result = IMAGE_GetCapEnum(hImager, capId, ref nNumValues, nContainerSize, pvEnumBuf);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }

                if (eResult == IMGResults.E_IMG_NOERROR)
                {
                    int nOffset = 0;
                    // The count written by the driver sets the array length; a count of zero gives
                    // an empty array rather than null.
                    pnSupportedValues = new int[nNumValues];

                    //marshal items out one at a time
                    for (int i = 0; i < nNumValues; i++)
                    {
                        // Values are read at 4-byte steps (offsets 0, 4, 8, ...) because the
                        // driver packs them as consecutive DWORDs.
                        pnSupportedValues[i] = Marshal.ReadInt32(pvEnumBuf, nOffset);
                        nOffset += DwordSize;
                    }
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapEnum failed: " + ex.Message, ex));
            }
            finally
            {
                // The buffer is freed before the result is checked, so the error path below cannot
                // leak it.
                Marshal.FreeHGlobal(pvEnumBuf);
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapEnum failed: " + eResult.ToString(), (int)eResult));
            }

            // The array is non-null only when the call succeeded; every failure path throws before
            // reaching this return.
            return pnSupportedValues;
        }


        /// <summary>
        /// Gets the array of values for a given cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <param name="nContainerSize">Size of the container class</param>
        /// <returns>Array values</returns>
        public static int[] GetCapArray(IntPtr hImager, int capId, int nContainerSize)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            // Same buffer rules as GetCapEnum: the size is in bytes, the buffer is read in 4-byte
            // steps, and it is always freed in finally.
            IntPtr pvArrayBufValueBuf = Marshal.AllocHGlobal(nContainerSize);

            int nNumValues = 0;
            int[] pnSupportedValues = null;

            try
            {
                int result = IMAGE_GetCapArray(hImager, capId, ref nNumValues, nContainerSize, pvArrayBufValueBuf);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
                if (eResult == IMGResults.E_IMG_NOERROR)
                {
                    int nOffset = 0;
                    pnSupportedValues = new int[nNumValues];

                    //marshal items out one at a time
                    for (int i = 0; i < nNumValues; i++)
                    {
                        pnSupportedValues[i] = Marshal.ReadInt32(pvArrayBufValueBuf, nOffset);
                        nOffset += DwordSize;
                    }
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapArray failed: " + ex.Message, ex));
            }
            finally
            {
                Marshal.FreeHGlobal(pvArrayBufValueBuf);
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapArray failed: " + eResult.ToString(), (int)eResult));
            }

            return pnSupportedValues;
        }

        /// <summary>
        /// Gets the range of valid values for a given cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <returns>min, max, and inc fields</returns>
        public static Range GetCapRange(IntPtr hImager, int capId)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;

            int nMinValue = 0;
            int nMaxValue = 0;
            int nStepSize = 0;
            try
            {
                // The driver fills all three out values; they stay 0 only if the call fails, and
                // the call then throws before a Range is built.
                int result = IMAGE_GetCapRange(hImager, capId, ref nMinValue, ref nMaxValue, ref nStepSize);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapRange failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapRange failed: " + eResult.ToString(), (int)eResult));
            }

            return new Range(nMinValue, nMaxValue, nStepSize);
        }

        /// <summary>
        /// Returns the default value for a cap.
        /// </summary>
        /// <param name="hImager">Valid imager handle that is already open</param>
        /// <param name="capId">Capability ID</param>
        /// <returns>Default value of the cap</returns>
        public static int GetCapDfltValue(IntPtr hImager, int capId)
        {
            IMGResults eResult = IMGResults.UNKNOWN_ERROR;
            int nValue = 0;
            try
            {
                int result = IMAGE_GetCapDfltValue(hImager, capId, DwordSize, ref nValue);
                if (Enum.IsDefined(typeof(IMGResults), result))
                {
                    eResult = (IMGResults)result;
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("IMAGE_GetCapDfltValue failed: " + ex.Message, ex));
            }

            if (eResult != IMGResults.E_IMG_NOERROR)
            {
                throw (new OperationFailureException("IMAGE_GetCapDfltValue failed: " + eResult.ToString(), (int)eResult));
            }

            return nValue;
        }

        #endregion
    }
}
