/*
 * Static wrappers around the ImgApi32.dll imager functions: each one calls the native function,
 * turns its integer result into an IMGResults value, and throws unless the call succeeded.
 * FindFirst returns a search handle that FindNext and FindClose take. OpenImager returns an imager
 * handle that the acquisition, viewfinder, image, lock and capability methods take, and
 * CloseImager releases it. Most wrappers start from UNKNOWN_ERROR, map the native code only when
 * the enum defines it, and wrap any exception from the call itself in a plain Exception named
 * after the native function. Capability values are passed as single 32-bit integers, with
 * DwordSize given as the buffer size.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Symbol.Imaging
{
    internal class IMGMarshal
	{
		/// <summary>
		/// Byte width of one native DWORD. It is passed as the value buffer size for the
		/// single-value capability calls, and it is the step between entries when reading enum and
		/// array buffers.
		/// </summary>
		const int DwordSize = 4; // sizeof(DWORD);		
		const int MaxDeviceName = 6;	//IMG_MAX_DEVICE_NAME
		const int MaxPath = 260; //IMG_MAX_PATH

		/// <summary>
		/// Each import returns the native result code as a plain int, and the wrappers below
		/// convert it. SetLastError = true makes the marshaler keep the native last-error value for
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_FindFirst(
			ref Structs.IMAGE_FINDINFO ptImageFindInfo, ref IntPtr hFind);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_FindNext(
			ref Structs.IMAGE_FINDINFO ptImageFindInfo, IntPtr hFind);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_FindClose(IntPtr hFind);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_Open(
			[MarshalAs(UnmanagedType.LPStr)] string pszDeviceName, ref IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_Close(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_StartAcquisition(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_StopAcquisition(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_StartViewfinder(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_StopViewfinder(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetImage(IntPtr hImager, ref int dwImageBufSize, ref IntPtr pvImageBuf);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_LockImager(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_UnLockImager(IntPtr hImager);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapImgAcqValue(
			IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapCurrValue(
			IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_SetCapCurrValue(
			IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int dwValue);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapInfo(
			IntPtr hImager, int dwCapId, ref Structs.CAPINFO ptCapInfo);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapEnum(
			IntPtr hImager, int dwCapId, ref int pdwNumItems, int dwEnumBufSize, IntPtr pdwEnumBuf);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapDfltValue(
			IntPtr hImager, int dwCapId, uint dwValueBufSize, ref int pvValueBuf);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapArray(
			IntPtr hImager, int dwCapId, ref int pdwNumItems, int dwArrayBufSize, IntPtr pvArrayBufValueBuf);

		[DllImport("ImgApi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int IMAGE_GetCapRange(
			IntPtr hImager, int dwCapId, ref int pdwMinValue, ref int pdwMaxValue, ref int pdwStepSize);

		/// <summary>
		/// Starts a device search and returns the native search handle. Any result other than
		/// SUCCESS throws, including the case where no device is found, so FindFirst never returns
		/// a handle from a failed call. The StructInfo header is filled in before the call so the
		/// native side knows how much space the struct offers and how much is already used.
		/// </summary>
		public static IntPtr FindFirst(ref Structs.IMAGE_FINDINFO ipFindInfo)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;

			//The order is:
			//Allocated memory
			//Bytes used
			//Number of devices
			//[0] hImager
			//[1] pszDeviceName
			//[2] Size of device specific data
			//[3] pszDeviceSpecificData 
			ipFindInfo.StructInfo.dwAllocated = 1060;
			// 2 DWORDs + estimated struct size.
			ipFindInfo.StructInfo.dwUsed = 2 * DwordSize;

			// Zero until the native call writes the handle through the ref parameter. On failure
			// the method throws, so this Zero never reaches the caller.
			IntPtr hFind= IntPtr.Zero;
			try
			{
				//IMGRV FindFirst(IMGFINDINFO *ptFindInfo, HANDLE *phFind);
				int wmRetVal = IMAGE_FindFirst(ref ipFindInfo, ref hFind);
				// A native code that IMGResults does not define leaves the value at UNKNOWN_ERROR.
				// The check below then throws with "IMAGE_FindFirst failed: UNKNOWN_ERROR" and
				// that enum's number, not the raw code.
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				// Catches managed exceptions thrown by the call itself, such as a missing DLL or
				// entry point. They are rethrown with the function name while keeping the original
				// as InnerException.
				throw new Exception("IMAGE_FindFirst failed: " + exc.Message, exc);
			}
			finally
			{
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_FindFirst failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return hFind;
		}

		/// <summary>
		/// Advances the search started by FindFirst, filling ipFindInfo with the next device. It
		/// returns true on SUCCESS, false on E_IMG_NOMOREITEMS, and throws for every other code. A
		/// caller loops while this is true and then passes hFind to FindClose.
		/// </summary>
		public static bool FindNext(ref Structs.IMAGE_FINDINFO ipFindInfo, IntPtr hFind)
		{
			// The header is reset on each call because the same struct, passed by ref, comes back
			// holding whatever the previous native call wrote into it.
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;

			//The order is:
			//Allocated memory
			//Bytes used
			ipFindInfo.StructInfo.dwAllocated = 1060;
			// 2 DWORDs + estimated struct size.
			ipFindInfo.StructInfo.dwUsed = 2 * DwordSize;

			try
			{
				//IMGRV FindNext(IMGFINDINFO *ptFindInfo, HANDLE hFind);
				int wmRetVal = IMAGE_FindNext(ref ipFindInfo, hFind);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_FindNext failed: " + exc.Message, exc);
			}
			finally
			{
			}

			// End of enumeration must be tested before the SUCCESS check; otherwise the normal end
			// of the list would be thrown as a failure.
			bool LocalBool = (appEnumRetVal == IMGResults.E_IMG_NOMOREITEMS);
			if (LocalBool) return false;

			LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_FindNext failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
 
			return true;
		}

		/// <summary>
		/// Releases the search handle from FindFirst, and throws if the native close does not
		/// report SUCCESS.
		/// </summary>
		public static void FindClose(IntPtr hFind)
        {
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				int wmRetVal = IMAGE_FindClose(hFind);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_FindClose failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_FindClose failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}


		/// <summary>
		/// Opens the named device and returns the imager handle the native call writes. The name is
		/// marshaled as an ANSI string (LPStr). A failed open throws, so a handle of IntPtr.Zero is
		/// never returned.
		/// </summary>
		public static IntPtr OpenImager(string sDevName)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			IntPtr hImager = IntPtr.Zero;

			try
			{
				//IMGRV Open(char *pszDeviceName, HANDLE *phImager);
				int wmRetVal = IMAGE_Open(sDevName, ref hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_Open failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_Open failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return hImager;
		}

		/// <summary>
		/// Releases an imager handle from OpenImager. A non-SUCCESS result throws, so the caller
		/// learns that the close failed.
		/// </summary>
		public static void CloseImager(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV Close(HANDLE hImager);
				int wmRetVal = IMAGE_Close(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_Close failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_Close failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		/// <summary>
		/// Acquisition, viewfinder and lock calls below share one pattern: the single handle
		/// argument goes in, and nothing comes back except an exception when the result is not
		/// SUCCESS.
		/// </summary>
		public static void StartAcquisition(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV StartAcquisition(HANDLE hImager);
				int wmRetVal = IMAGE_StartAcquisition(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_StartAcquisition failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_StartAcquisition failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		public static void StopAcquisition(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV StopAcquisition(HANDLE hImager);
				int wmRetVal = IMAGE_StopAcquisition(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_StopAcquisition failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_StopAcquisition failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		public static void StartViewfinder(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV StartViewfinder(HANDLE hImager);
				int wmRetVal = IMAGE_StartViewfinder(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_StartViewfinder failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_StartViewfinder failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		public static void StopViewfinder(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV StopViewfinder(HANDLE hImager);
				int wmRetVal = IMAGE_StopViewfinder(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_StopViewfinder failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_StopViewfinder failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		/// <summary>
		/// Fetches one image: the native call reports its size and a pointer to the data. Those
		/// bytes are copied into a managed array, and only the copy is returned.
		/// </summary>
		public static MemoryStream GetImage(IntPtr hImager)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			Int32 nSize = 0;
			IntPtr pvData = IntPtr.Zero;

			try
			{
				//IMGRV GetImage(HANDLE hImager, DWORD *pdwImageBufSize, UINT8 **ppvImageBuf);
				int wmRetVal = IMAGE_GetImage(hImager, ref nSize, ref pvData);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_GetImage failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetImage failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);


			// The copy happens only after the SUCCESS check, so nSize and pvData come from a
			// successful call. With nSize 0 the array and stream are empty and Marshal.Copy copies
			// nothing. With nSize 1024 the stream has Length 1024 and Position 0.
			byte[] img = new byte[nSize];
			Marshal.Copy(pvData, img, 0, nSize);
			// writable is false, so the stream rejects writes. publiclyVisible is true, so
			// GetBuffer returns the underlying array without another copy.
			MemoryStream ms = new MemoryStream(img, 0, nSize, false, true);

			return ms;
		}

        /// <summary>
        /// Locks the imager through the native call. UnlockImager below is the matching native call
        /// and follows the same throw-on-failure rule.
        /// </summary>
        public static void LockImager(IntPtr hImager)
        {
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV LockImager(HANDLE hImager);
				int wmRetVal = IMAGE_LockImager(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_LockImager failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_LockImager failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

        public static void UnlockImager(IntPtr hImager)
        {
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			try
			{
				//IMGRV UnLockImager(HANDLE hImager);
				int wmRetVal = IMAGE_UnLockImager(hImager);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_UnlockImager failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_UnlockImager failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}


		/// <summary>
		/// Reads a capability value for the given capId as one 32-bit integer, declaring a
		/// DwordSize buffer. nVal is returned only when the call reports SUCCESS.
		/// </summary>
		public static int GetCapImgAcqValue(IntPtr hImager, int capId)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			int nVal = 0;
			

			try
			{
				//IMGRV GetCapImgAcqValue(HANDLE hImager, DWORD dwCapId, DWORD dwValueBufSize, UINT32* pdwValue);
				int wmRetVal = IMAGE_GetCapImgAcqValue(hImager, capId, (uint)DwordSize, ref nVal);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_GetCapImgAcqValue failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapImgAcqValue failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return nVal;
		}

		/// <summary>
		/// Same shape as GetCapImgAcqValue, but reads the capability's current value. The
		/// ImageFormat properties read device settings through this method.
		/// </summary>
		public static int GetCapCurrValue(IntPtr hImager, int capId)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			int nVal = 0;


			try
			{
				//IMGRV GetCapCurrValue(HANDLE hImager, DWORD dwCapId, DWORD dwValueBufSize, UINT32* pdwValue);
				int wmRetVal = IMAGE_GetCapCurrValue(hImager, capId, (uint)DwordSize, ref nVal);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_GetCapCurrValue failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapCurrValue failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return nVal;
		}

		/// <summary>
		/// nValue is passed by ref only because the native signature takes a pointer. It is the
		/// method's own parameter copy, so the caller's variable is never changed.
		/// </summary>
		public static void SetCapCurrValue(IntPtr hImager, int capId, int nValue)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;

			try
			{
				//IMGRV SetCapCurrValue(HANDLE hImager, DWORD dwCapId, DWORD dwValueBufSize, UINT32* pdwValue);
				int wmRetVal = IMAGE_SetCapCurrValue(hImager, capId, (uint)DwordSize, ref nValue);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_SetCapCurrValue failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_SetCapCurrValue failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);
		}

		/// <summary>
		/// Fills clsCapInfo for capId and returns false when the result is E_IMG_CAPNOTSUPPORTED,
		/// so callers can test for support without catching. Other non-SUCCESS codes throw. There
		/// is no try/catch here, so marshaling exceptions reach the caller unwrapped.
		/// </summary>
		public static bool GetCapInfo(IntPtr hImager, int capId, ref Structs.CAPINFO clsCapInfo)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;

			//IMGRV GetCapInfo(HANDLE hImager, DWORD dwCapId, IMGCAPINFO *ptCapInfo);
			int wmRetVal = IMAGE_GetCapInfo(hImager, capId, ref clsCapInfo);
			bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
			if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;

			bool LocalBool = (appEnumRetVal == IMGResults.E_IMG_CAPNOTSUPPORTED);
			if (LocalBool) return false;

			LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
                throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapInfo failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return true;
		}

		/// <summary>
		/// Reads the list of allowed values for a capability into a managed int array.
		/// nContainerSize is the size in bytes of the unmanaged buffer the native call fills, and
		/// nItems is the count it reports back.
		/// </summary>
		public static int[] GetCapEnum(IntPtr hImager, int capId, int nContainerSize)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			// Allocated before the try, so the finally below frees it on every path after a
			// successful allocation, including both throws.
			IntPtr pdwEnum = Marshal.AllocHGlobal(nContainerSize);
			int nItems = 0;
			int[] EnumVals = null;

			try
			{
				//IMGRV GetCapEnum(HANDLE hImager, DWORD dwCapId, DWORD *pdwNumItems, DWORD dwEnumBufSize, UINT8 *pdwEnumBuf);
				int wmRetVal = IMAGE_GetCapEnum(hImager, capId, ref nItems, nContainerSize, pdwEnum);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;

				if (appEnumRetVal == IMGResults.SUCCESS)
				{
					int nOffset = 0;
					EnumVals = new int[nItems];

					// The entries must be read inside the try, before the finally frees the
					// buffer. They are read DwordSize bytes apart: with nItems 3 the offsets are
					// 0, 4 and 8.
					for (int i = 0; i < nItems; i++)
					{
						EnumVals[i] = Marshal.ReadInt32(pdwEnum, nOffset);
						nOffset += DwordSize;
					}
				}
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_GetCapEnum failed: " + exc.Message, exc);
			}
			finally
			{
				Marshal.FreeHGlobal(pdwEnum);
			}

			// EnumVals stays null only when the call did not succeed, and that case throws here. A
			// caller therefore receives an array, which is empty when nItems is 0.
			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapEnum failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return EnumVals;
		}

        /// <summary>
        /// Same buffer handling as GetCapEnum: the caller sizes the buffer in bytes, entries are
        /// read at 4-byte steps inside the try, and the buffer is freed in finally. The only
        /// difference is that it calls IMAGE_GetCapArray.
        /// </summary>
        public static int[] GetCapArray(IntPtr hImager, int capId, int nContainerSize)
        {
            IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
            IntPtr pdwEnum = Marshal.AllocHGlobal(nContainerSize);
            int nItems = 0;
            int[] array = null;

            try
            {
                int wmRetVal = IMAGE_GetCapArray(hImager, capId, ref nItems, nContainerSize, pdwEnum);
                bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
                if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;

                if (appEnumRetVal == IMGResults.SUCCESS)
                {
                    int nOffset = 0;
                    array = new int[nItems];

                    for (int i = 0; i < nItems; i++)
                    {
                        array[i] = Marshal.ReadInt32(pdwEnum, nOffset);
                        nOffset += DwordSize;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("IMAGE_GetCapArray failed: " + exc.Message, exc);
            }
            finally
            {
                Marshal.FreeHGlobal(pdwEnum);
            }

            bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
            if (!LocalBool)
                throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapArray failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

            return array;
        }

		/// <summary>
		/// Reads a capability's minimum, maximum and step through three ref integers. It builds a
		/// Range from them in that order, but only after the SUCCESS check.
		/// </summary>
		public static Range GetCapRange(IntPtr hImager, int capId)
		{
			IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
			int nMin = 0;
			int nMax = 0;
			int nStep = 0;

			try
			{
				int wmRetVal = IMAGE_GetCapRange(hImager, capId, ref nMin, ref nMax, ref nStep);
				bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
				if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
			}
			catch (Exception exc)
			{
				throw new Exception("IMAGE_GetCapRange failed: " + exc.Message, exc);
			}

			bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
			if (!LocalBool)
				throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapRange failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

			return new Range(nMin, nMax, nStep);
		}

        /// <summary>
        /// Reads a capability's default value as one 32-bit integer, with the same buffer size and
        /// failure rules as GetCapCurrValue.
        /// </summary>
        public static int GetCapDfltValue(IntPtr hImager, int capId)
        {
            IMGResults appEnumRetVal = IMGResults.UNKNOWN_ERROR;
            int nVal = 0;


            try
            {
                int wmRetVal = IMAGE_GetCapDfltValue(hImager, capId, (uint)DwordSize, ref nVal);
                bool isDefined = Enum.IsDefined(typeof(IMGResults), wmRetVal);
                if (isDefined) appEnumRetVal = (IMGResults)wmRetVal;
            }
            catch (Exception exc)
            {
                throw new Exception("IMAGE_GetCapDfltValue failed: " + exc.Message, exc);
            }

            bool LocalBool = (appEnumRetVal == IMGResults.SUCCESS);
            if (!LocalBool)
                throw new Symbol.Exceptions.OperationFailureException("IMAGE_GetCapDfltValue failed: " + appEnumRetVal.ToString(), (int)appEnumRetVal);

            return nVal;
        }

    }
}
