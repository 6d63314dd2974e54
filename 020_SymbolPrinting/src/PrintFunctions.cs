using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

using Symbol.Printing;
using Symbol.Printing.Structs;

namespace Symbol.Printing
{
	/// <summary>
	/// This class is a wrapper around PrintAPI32.dll
	/// </summary>
	internal class PrintFunctions
	{
		// size of Structure RECT.
		public const int RECTSize = 16;
		// size of Structure POINT.
		public const int POINTSize = 8;

		// result reported when a printer find operation fails
		private const Results ResultUnknown = unchecked((Results)0xA000001D);

		// PrintAPI32.dll methods
		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindFirst")]
		private static extern IntPtr Print_FindFirst(IntPtr szName, ref int dwSize);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindNext")]
		private static extern int Print_FindNext(IntPtr hFindHandle, IntPtr szName, ref int dwSize);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindClose")]
		private static extern int Print_FindClose(IntPtr hFindHandle);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_CreateDC", CharSet = CharSet.Unicode)]
		private static extern IntPtr Print_CreateDC(string szDriver, string szDevice, string szOutput, IntPtr lpInitData);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_DeleteDC")]
		private static extern int Print_DeleteDC(IntPtr hDC);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_StartDoc")]
		private static extern int Print_StartDoc(IntPtr hDC, IntPtr lpdi);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_EndDoc")]
		private static extern int Print_EndDoc(IntPtr hDC);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_AbortDoc")]
		private static extern int Print_AbortDoc(IntPtr hDC);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_StartPage")]
		private static extern int Print_StartPage(IntPtr hDC);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_EndPage")]
		private static extern int Print_EndPage(IntPtr hDC);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_GetDeviceCaps")]
		private static extern int Print_GetDeviceCaps(IntPtr hDC, int nIndex);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_GetVersion")]
		private static extern int Print_GetVersion(IntPtr hDC, ref PRINT_VERSION_INFO lpPrintVersionInfo);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_BarCode")]
		private static extern int Print_BarCode(IntPtr hDC, int nAngle, uint uBarCodeType, UInt32 dwBarCodeFlags,
			IntPtr lpBarCodeInfo, int nBarCodeInfoSize, string lpBarCodeData, int nCount, IntPtr lpBoundingRect,
			ref byte lpBackgndBrush, IntPtr lpConstraint, string lpLabelText, IntPtr lpTextRect, UInt32 uFormat);
			
		[DllImport("PrintAPI32.dll", EntryPoint = "Print_BitBlt")]
		private static extern int Print_BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth,
			int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_DrawText")]
		private static extern int Print_DrawText(IntPtr hDC, string lpString, int nCount, IntPtr lpRect, uint uFormat);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_PolyLine")]
		private static extern int Print_PolyLine(IntPtr hDC, IntPtr lpPt, int nPoints);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindFirstFont")]
		private static extern IntPtr Print_FindFirstFont(IntPtr hDC, IntPtr lpFontInfo);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindNextFont")]
		private static extern int Print_FindNextFont(IntPtr hDC, IntPtr hFind, IntPtr lpFontInfo);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_FindCloseFont")]
		private static extern int Print_FindCloseFont(IntPtr hDC, IntPtr hFind);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_GetFont", CharSet = CharSet.Unicode)]
		private static extern IntPtr Print_GetFont(IntPtr hDC, string sFontName);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_GetFontInfo", CharSet = CharSet.Unicode)]
		private static extern int Print_GetFontInfo(IntPtr hDC, IntPtr hFont, ref PRINT_FONTINFO lpFontInfo);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_LoadImage", CharSet = CharSet.Unicode)]
		private static extern IntPtr Print_LoadImage(string sImageFileName, int bInvert);

		[DllImport("PrintAPI32.dll", EntryPoint = "Print_GetLastError")]
		private static extern int Print_GetLastError();

		// CoreDll methods
		[DllImport("CoreDLL.dll", EntryPoint = "SelectObject")]
		private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "CreateFontIndirect")]
		private static extern IntPtr CreateFontIndirect(IntPtr lpLogFont);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "CreateCompatibleDC")]
		private static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "CreateDIBSection")]
		private static extern IntPtr CreateDIBSection(IntPtr hDC, IntPtr hBmpInfo,
			UInt32 uUsage, ref IntPtr ppvBits, IntPtr hSection, UInt32 dwOffset);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "CreatePen")]
		private static extern IntPtr CreatePen(int nPenStyle, int nWidth, UInt32 uColor);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "DeleteObject")]
		private static extern UInt32 DeleteObject(IntPtr hObject);

		[DllImportAttribute("CoreDLL.Dll", EntryPoint = "DeleteDC")]
		private static extern UInt32 DeleteDC(IntPtr hDC);

		// Regisrty methods
		[DllImportAttribute("CoreDLL.dll", EntryPoint = "RegQueryValueEx")]
		private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, UInt32 uReserved,
			out UInt32 lpType, IntPtr lpData, ref UInt32 lpcbData);

		[DllImportAttribute("CoreDLL.dll", EntryPoint = "RegEnumKeyEx")]
		private static extern int RegEnumKeyEx(IntPtr hKey, uint dwIndex, IntPtr lpName, ref UInt32 lpcbName, UInt32 uReserved,
			IntPtr lpClass, IntPtr lpcbClass, IntPtr lpftLastWriteTime);

		/// <summary>
		/// Holds the single open printer enumeration shared by every caller; FindFirst replaces it
		/// and FindClose resets it to zero, so only one enumeration can run at a time.
		/// </summary>
		private static IntPtr m_hFindHandle;

		// Methods of this class

		/// <summary>
		/// This method retrieves information about the first installed printer. We can
		/// call this method when we start enumerating printers and call FindNext() to retrieve
		/// next printer. To end the enumeration, we call FindClose().
		/// </summary>
		/// <returns>string containing printer name.</returns>
		public static string FindFirst()
		{
			int nSize = 0;
			string sPrinterName = null;
			IntPtr lpName = IntPtr.Zero;
			if (m_hFindHandle != IntPtr.Zero)
			{
				// close find first
				FindClose();
			}
			// query buffer size
			m_hFindHandle = PrintFunctions.Print_FindFirst((IntPtr)0, ref nSize);
			// A zero handle on the size query means no printer was found or the call failed, so
			// nothing is allocated.
			if (m_hFindHandle == (IntPtr)0)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindFirst failed",
					ResultUnknown
				);
			}
			// allocate buffer
			lpName = Marshal.AllocHGlobal(nSize);
			// initialize unmamanged buffer
			for (int i = 0; i < nSize; i++)
			{
				// Zero-filling the buffer means the later string read ends at a null even when the
				// driver writes fewer bytes than it asked for.
				Marshal.WriteByte(lpName, i, 0);
			}
			try
			{
				// ask Print_FindFirst to return the printer name in lpName
				m_hFindHandle = PrintFunctions.Print_FindFirst(lpName, ref nSize);
				if (m_hFindHandle != (IntPtr)0)
				{
					// The name is read as UTF-16, so nSize is taken as a byte count for a
					// wide-character string.
					sPrinterName = Marshal.PtrToStringUni(lpName);
				}
			}
			catch (Exception exc)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindFirst failed: " + exc.Message,
					-1
				);					
			}
			finally
			{
				// The buffer is freed on every path, including when the second call throws, so the
				// name must be copied out before this point.
				Marshal.FreeHGlobal(lpName);
			}
			// Checked after the finally block so the buffer is already freed before the error is
			// reported.
			if (m_hFindHandle == (IntPtr)0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindFirst failed: " + ec.ToString(),
					(int)ec
				);					
			}
			return sPrinterName;
		}

		/// <summary>
		/// This method retrieves information about the next installed printer. It returns a 
		/// string containing installed printer name. We need to call FindFirst() first, before
		/// using FindNext().
		/// </summary>
		/// <returns>string containing printer name.</returns>
		public static string FindNext()
		{
			int nSize = 0;
			string sPrinterName = null;
			// FindFirst must have succeeded, and FindClose must not have been called since.
			if (m_hFindHandle == (IntPtr)0)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Invalid call to FindNext",
					ResultUnknown
				);
			}
			// Same two-step pattern as FindFirst: a null buffer asks only for the required size in
			// nSize.
			int myRet = PrintFunctions.Print_FindNext(m_hFindHandle, (IntPtr)0, ref nSize);
			// A zero return on the size query is reported with the generic result, not the driver
			// error code.
			if (myRet == 0)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindNext failed",
					ResultUnknown
				);
			}
			// allocate buffer
			IntPtr lpName = Marshal.AllocHGlobal(nSize);
			// initialize unmamanged part
			for (int i = 0; i < nSize; i++)
			{
				Marshal.WriteByte(lpName, i, 0);
			}
			try
			{
				// ask Print_FindNext to return the printer name in lpName
				myRet = PrintFunctions.Print_FindNext(m_hFindHandle, lpName, ref nSize);
				if (myRet != 0)
				{
					sPrinterName = Marshal.PtrToStringUni(lpName);
				}
			}
			catch (Exception exc)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindNext failed: " + exc.Message,
					-1
				);					
			}
			finally
			{
				Marshal.FreeHGlobal(lpName);
			}
			// A zero return here usually means the enumeration is exhausted; callers see it as an
			// exception carrying the driver's last error.
			if (myRet == 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindNext failed: " + ec.ToString(),
					(int)ec
				);					
			}
			return sPrinterName;
		}

		/// <summary>
		/// This method closes the find performed earlier by FindFirst()/FindNext().
		/// </summary>
		public static void FindClose()
		{
			// Calling this with no open enumeration does nothing, so calling it twice is harmless.
			if (m_hFindHandle == (IntPtr)0)
			{
				return;
			}
			int myRet = PrintFunctions.Print_FindClose(m_hFindHandle);
			// The handle is cleared before the result is checked, so a failed close still leaves
			// the class ready for a new FindFirst.
			m_hFindHandle = (IntPtr)0;
			if (myRet == 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_FindClose failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method creates a printing device context. We need this handle to be able to print.
		/// </summary>
		/// <param name="sPrinterName">Printer name.</param>
		/// <returns>IntPtr containing device context.</returns>
		public static IntPtr CreatePrintDC(string sPrinterName)
		{
			// Only the device name is passed; driver, output and init data are left null or zero
			// for the driver to choose.
			IntPtr hDC = PrintFunctions.Print_CreateDC(null, sPrinterName, null, IntPtr.Zero);
			if (hDC == (IntPtr)0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_CreateDC failed: " + ec.ToString(),
					(int)ec
				);					
			}
			return hDC;
		}

		/// <summary>
		/// This method deletes the device context.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void DeletePrintDC(IntPtr hDC)
		{
			int myRet = PrintFunctions.Print_DeleteDC(hDC);
			if (myRet == 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_DeleteDC failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method starts a print job.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void StartDoc(IntPtr hDC)
		{
			// No document info is passed. Zero or a negative return both count as failure.
			int myRet = PrintFunctions.Print_StartDoc(hDC, (IntPtr)0);
			// The document and page calls all treat values of zero or below as failure, not only
			// zero.
			if (myRet <= 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_StartDoc failed: " + ec.ToString(),
					(int)ec
				);
			}
		}

		/// <summary>
		/// This method ends a print job.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void EndDoc(IntPtr hDC)
		{
			int myRet = PrintFunctions.Print_EndDoc(hDC);
			if (myRet <= 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_EndDoc failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method aborts a print job.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void AbortDoc(IntPtr hDC)
		{
			int myRet = PrintFunctions.Print_AbortDoc(hDC);
			if (myRet <= 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_AbortDoc failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method starts a print page of current print job.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void StarPage(IntPtr hDC)
		{
			int myRet = PrintFunctions.Print_StartPage(hDC);
			if (myRet <= 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_StartPage failed: " + ec.ToString(),
					(int)ec
				);
			}
		}

		/// <summary>
		/// This method ends a print page of current print job.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		public static void EndPage(IntPtr hDC)
		{
			int myRet = PrintFunctions.Print_EndPage(hDC);
			if (myRet <= 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_EndPage failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method gets API, PDD, MDD and TLD versions
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		/// <param name="clsVersions">returns levels object</param>
		public static void GetVersions(IntPtr hDC, out DriverVersions clsVersions)
		{
			int	myRet;
			PRINT_VERSION_INFO st_versions = new PRINT_VERSION_INFO();
			// dwAllocated tells the driver how many bytes the struct holds, so it must stay equal
			// to the managed size of PRINT_VERSION_INFO.
			st_versions.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(PRINT_VERSION_INFO));
			// 8 covers only the STRUCT_INFO header of two uints, which is the part filled in
			// before the call.
			st_versions.StructInfo.dwUsed = 8;
			myRet = PrintFunctions.Print_GetVersion(hDC, ref st_versions);
			if (myRet > 0)
			{
				// Each version is turned into a plain decimal string of the raw uint, with no
				// major or minor split.
				clsVersions.m_sCAPIVersion = st_versions.dwCAPIVersion.ToString();
				clsVersions.m_sPDDVersion = st_versions.dwPddVersion.ToString();
				clsVersions.m_sMDDVersion = st_versions.dwMddVersion.ToString();
				clsVersions.m_sTLDVersion = st_versions.dwTldVersion.ToString();

				// The wrapper's own assembly version is reported next to the driver versions.
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				AssemblyName myAssemblyName = myAssembly.GetName();
				clsVersions.m_sAssemblyVersion = myAssemblyName.Version.ToString();
			}
			else
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_GetVersion failed: " + ec.ToString(),
					(int)ec
				);					
			}
		}

		/// <summary>
		/// This method acts as a wrapper around PrintAPI32 method.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		/// <param name="nIndex">Capability index</param>
		/// <returns>Value of the capability.</returns>
		public static int GetDeviceCaps(IntPtr hDC, int nIndex)
		{
			// The value goes back unchecked, so a failed call returns whatever the driver reports.
			return PrintFunctions.Print_GetDeviceCaps(hDC, nIndex);
		}

		/// <summary>
		/// This method acts as a wrapper around PrintAPI32 method. This method return default
		/// font used by printer.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		/// <returns>Default print font.</returns>
		public static IntPtr GetDefaultFont(IntPtr hDC)
		{
			// A null font name asks for the printer's default font. A zero handle is returned as
			// is and never turned into an exception.
			return PrintFunctions.Print_GetFont(hDC, null);
		}

		/// <summary>
		/// This method acts as a wrapper around GetFontInfo method. It returns information regarding font.
		/// </summary>
		/// <param name="hDC">Device context hadle.</param>
		/// <param name="hFont">Font handle.</param>
		public static PRINT_FONTINFO GetFontInfo(IntPtr hDC, IntPtr hFont)
		{
			int myRet;
			PRINT_FONTINFO clsFontInfo = new PRINT_FONTINFO();
			try
			{
				// Only exceptions from the interop call are wrapped here; a zero return is handled
				// below.
				myRet = PrintFunctions.Print_GetFontInfo(hDC, hFont, ref clsFontInfo);
			}
			catch (Exception exc)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_GetFontInfo failed: " + exc.Message,
					-1
				);
			}
			if (myRet == 0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_GetFontInfo failed: " + ec.ToString(),
					(int)ec
				);
			}
			return clsFontInfo;
		}

		/// <summary>
		/// This method wraps around the Print_GetLastError method.
		/// </summary>
		/// <returns>ErrorCode indicating error set by last call.</returns>
		public static ErrorCodes GetLastError()
		{
			ErrorCodes ec = ErrorCodes.UNKNOWN_ERROR;
			try
			{
				// Any int the driver returns is cast even if no named ErrorCodes member matches
				// it.
				ec = (ErrorCodes)PrintFunctions.Print_GetLastError();
			}
			catch
			{
				// most likely method not loaded
			}
			return ec;
		}

		// Loads an bitmap in unmanaged memory and return a IntPtr to the loaded bitmap
		public static IntPtr LoadImage(string sBmpFile, bool bInvert)
		{
			IntPtr hBitmap;
			try
			{
				// The driver takes the invert flag as an int, 1 or 0.
				hBitmap = PrintFunctions.Print_LoadImage(sBmpFile, bInvert ? 1 : 0);
			}
			catch (MissingMethodException exc)
			{
				throw exc; // re-throw
			}
			catch (Exception exc)
			{
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_LoadImage failed: " + exc.Message,
					-1
				);					
			}
			if (hBitmap == (IntPtr)0)
			{
				ErrorCodes ec = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException(
					"Print_LoadBMPImage failed: " + ec.ToString(),
					(int)ec
				);					
			}
			return hBitmap;
		}

		// Structure marshalling
		public static void RectangleFToRECT(RectangleF rectangle, IntPtr lpRect)
		{
			int offset = 0;

			// write Left
			Marshal.WriteInt32(lpRect, offset, (int)rectangle.Left);
			offset += 4; // int32

			// write Top
			Marshal.WriteInt32(lpRect, offset, (int)rectangle.Top);
			offset += 4; // int32

			// write Right
			Marshal.WriteInt32(lpRect, offset, (int)rectangle.Right);
			offset += 4; // int32

			// write Bottom
			Marshal.WriteInt32(lpRect, offset, (int)rectangle.Bottom);
			offset += 4; // int32
		}

		/// <summary>
		/// Each point takes 8 bytes (POINTSize), so lpPoints must hold at least points.Length * 8
		/// bytes; 3 points need 24.
		/// </summary>
		public static void PointsToPOINTS(Point[] points, IntPtr lpPoints)
		{
			int offset = 0;

			for (int i = 0; i < points.Length; i++)
			{
				// write Left
				Marshal.WriteInt32(lpPoints, offset, points[i].X);
				offset += 4; // int32

				// write Top
				Marshal.WriteInt32(lpPoints, offset, points[i].Y);
				offset += 4; // int32
			}
		}
	}
}
