using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Drawing;


namespace Symbol.Printing
{
	/************************************************************/
	/*															*/
	/*  PrinterSettings											*/
	/*															*/
	/************************************************************/
	/// <summary>
	/// The PrinterSettings class allows you to obtain or change the settings for a printer.
	/// </summary>
	public class PrinterSettings
	{

		#region private and protected constants
		private const string m_sRegKeyPath = "\\Drivers\\BuiltIn\\SymPrint";
		private const string m_sRegKeyPath1 = "\\Drivers\\BuiltIn\\SymPrint1";

		#endregion

		#region private and protected attributes
		private string m_sDefaultPrinterName;
		private string m_sPrinterName;
		private bool m_bIsValid;
		private bool m_bPrintToFile;
		private string m_sOutputFile;
		private static StringCollection m_clsInstalledPrinters;
		private PrinterResolutionCollection m_clsPrinterResolutions;
		private PaperSizeCollection m_clsPaperSizes;
		private DriverVersions m_clsVersions;
		private DeviceCapacities m_clsCapacities;
		private static Symbol.Generic.Device[] m_clsAvailableDevices;
		private SymbolFont[] m_clsSupportedFonts;
		private SymbolFont m_clsDefaultFont;

		#endregion

		#region constructors
		/// <summary>
		/// The default constructor
		/// </summary>
		public PrinterSettings()
		{
			FindDefault();
			// Without a default printer, no printer info is loaded. The collections stay null and
			// IsValid is false until PrinterName is set.
			if (m_sDefaultPrinterName != null)
			{						// we don't allow default printer to be null
				m_sPrinterName = m_sDefaultPrinterName;
				m_bIsValid = true;
				GetPrinterInfo();
			}
			else
			{
				m_bIsValid = false;
			}
		}
		#endregion

		#region static properties
		/// <summary>
		/// Gets the printer names of all printers installed on the computer or device.
		/// </summary>
		public static StringCollection InstalledPrinters
		{
			get
			{
				// The printer list is read once per process and cached in a static field. Printers
				// installed later are not seen.
				if (m_clsInstalledPrinters == null)
				{
					EnumeratePrinters();
				}
				return m_clsInstalledPrinters;
			}
		}
		
		public static Symbol.Generic.Device[] AvailableDevices
		{
			get
			{
				if (m_clsAvailableDevices == null)
				{
					EnumeratePrinters();
				}
				return m_clsAvailableDevices;
			}
		}
		#endregion

		#region instance properties
		/// <summary>
		/// Gets a value indicating whether the printer is the default printer.
		/// </summary>
		public bool IsDefaultPrinter 
		{
			get
			{
				// If the constructor found no default and PrinterName is also null, both are null
				// and this returns true.
				return m_sPrinterName == m_sDefaultPrinterName; 
			}
		}
		/// <summary>
		/// Gets or sets the name of the printer to use.
		/// </summary>
		public string PrinterName
		{
			get
			{
				return m_sPrinterName;
			}
			set
			{
				// Setting null clears everything. Setting the current name again does nothing, so
				// the cached fonts are kept.
				if (value == null)
				{
					m_sPrinterName = null;
					m_bIsValid = false;
					ClearPrinterInfo();
				}
				else if (m_sPrinterName != value)
				{
					m_sPrinterName = value;
					// A name that is not in InstalledPrinters is still stored, but IsValid becomes
					// false and the printer info is cleared.
					m_bIsValid = InstalledPrinters.Find(value);
					// Fonts are reset for every new name, because they are loaded lazily per
					// printer by SupportedFonts and DefaultFont.
					m_clsSupportedFonts = null;
					m_clsDefaultFont = null;
					if (m_bIsValid)
					{
						GetPrinterInfo();
					}
					else
					{
						ClearPrinterInfo();
					}
				}
			}
		}
		/// <summary>
		/// Gets whether the PrinterSettings currently refer to a valid printer on the network.
		/// </summary>
		public bool IsValid
		{
			get{ return m_bIsValid; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the printing output goes to a file instead of to a physical printer.
		/// </summary>
		public bool PrintToFile
		{
			get
			{
				return m_bPrintToFile;
			}
			set
			{
				m_bPrintToFile = value;
			}
		}
		/// <summary>
		/// Gets or sets the name of output file when the printer is set to print to file.
		/// </summary>
		public string PrintToFileName
		{
			get
			{
				return m_sOutputFile;
			}
			set
			{
				m_sOutputFile = value;
			}
		}
		/// <summary>
		/// Gets the printer resolutions that are available for this printer.
		/// </summary>
		public PrinterResolutionCollection PrinterResolutions
		{
			get{ return m_clsPrinterResolutions; }
		}
		/// <summary>
		/// Gets the paper sizes that are available for this printer.
		/// </summary>
		public PaperSizeCollection PaperSizes
		{
			get{ return m_clsPaperSizes; }
		}
		/// <summary>
		/// Gets the versions of CAPI and PrintAPI drivers
		/// </summary>
		public DriverVersions Versions
		{
			get{ return m_clsVersions; }
		}
		/// <summary>
		/// Gets the capacities of the printer in terms of printing texts, lines, polygons, curves.
		/// </summary>
		public DeviceCapacities Capacities
		{
			get{ return m_clsCapacities; }
		}
		/// <summary>
		/// Gets the fonts that are available for this printer.
		/// </summary>
		public SymbolFont[] SupportedFonts
		{
			get
			{
				if (m_clsSupportedFonts == null)
				{
					GetSupportedFonts();
				}
				return m_clsSupportedFonts;
			}
		}

		/// <summary>
		/// Gets the default font for the device.
		/// </summary>
		public SymbolFont DefaultFont
		{
			get
			{
				if (m_clsDefaultFont == null)
				{
					GetDefaultFont();
				}
				return m_clsDefaultFont;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets a string that describes the printer, which is the name of the printer.
		/// </summary>
		/// <returns>
		/// A string that represents the name of the current PrinterSettings.
		/// </returns>
		public override string ToString()
		{
			return m_sPrinterName;
		}
		#endregion

		#region Miscellaneous
		/// <summary>
		/// Class StringCollection: a collection of printer names.
		/// </summary>
		public class StringCollection : ICollection
		{
			private ArrayList m_clsStringList;
			/// <summary>
			/// constructor
			/// </summary>
			public StringCollection(string[] strings)
			{
				// The array is copied into a new list, while the ArrayList constructor below keeps
				// the list it is given.
				m_clsStringList = new ArrayList(strings);
			}
			/// <summary>
			/// constructor
			/// </summary>
			public StringCollection(ArrayList strings)
			{
				m_clsStringList = strings;
			}
			/// <summary>
			/// Tests whether given printer name is in the collection.
			/// </summary>
			/// <param name="s">printer name</param>
			/// <returns>true: the printer name is in the collection; false: the printer name is not in the collection</returns>
			public bool Find(string s)
			{
				// The match is exact and case-sensitive. A null name never matches a non-null
				// entry.
				foreach (string printer in m_clsStringList)
				{
					if (s == printer)
					{
						return true;
					}
				}
				return false;
			}
			/// <summary>
			/// Gets the number of items in the collection.
			/// </summary>
			public int Count
			{
				get
				{
					return m_clsStringList.Count;
				}
			}
			/// <summary>
			/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return m_clsStringList.IsSynchronized;
				}
			}
			/// <summary>
			/// Gets an object that can be used to synchronize access to the collection.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return m_clsStringList.SyncRoot;
				}
			}
			/// <summary>
			/// Copies the elements of the collection to an array, starting at the specified index.
			/// </summary>
			/// <param name="array">An array to copy the elements to</param>
			/// <param name="index">The zero-based relative position in the array at which to start copying the elements</param>
			public void CopyTo(Array array, int index)
			{
				m_clsStringList.CopyTo(array, index);
			}
			/// <summary>
			/// Returns an enumerator that can iterate through the collection.
			/// </summary>
			/// <returns>A System.Collections.IEnumerator that can iterate through the collection.</returns>
			public IEnumerator GetEnumerator()
			{
				return m_clsStringList.GetEnumerator();
			}
		}
		/// <summary>
		/// Class PaperSizeCollection
		/// </summary>
		public class PaperSizeCollection : ICollection
		{
			private ArrayList m_clsPaperSizeList;

			/// <summary>
			/// Constructor
			/// </summary>
			public PaperSizeCollection(PaperSize[] array)
			{
				m_clsPaperSizeList = new ArrayList(array);
			}
			/// <summary>
			/// Gets the number of items in the collection.
			/// </summary>
			public int Count
			{
				get
				{
					return m_clsPaperSizeList.Count;
				}
			}
			/// <summary>
			/// Indexer to get an specific paper size
			/// </summary>
			public virtual PaperSize this[int index]
			{
				get
				{
					return(PaperSize) m_clsPaperSizeList[index];
				}
			}

			/// <summary>
			/// Returns an enumerator that can iterate through the collection.
			/// </summary>
			/// <returns>A System.Collections.IEnumerator that can iterate through the collection.</returns>
			public IEnumerator GetEnumerator()
			{
				return m_clsPaperSizeList.GetEnumerator();
			}
			/// <summary>
			/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return m_clsPaperSizeList.IsSynchronized;
				}
			}
			/// <summary>
			/// Gets an object that can be used to synchronize access to the collection.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return m_clsPaperSizeList.SyncRoot;
				}
			}
			/// <summary>
			/// Copies the elements of the collection to an array, starting at the specified index.
			/// </summary>
			/// <param name="array">An array to copy the elements to</param>
			/// <param name="index">The zero-based relative position in the array at which to start copying the elements</param>
			public void CopyTo(Array array, int index)
			{
				m_clsPaperSizeList.CopyTo(array, index);
			}
		}
		/// <summary>
		/// Class PrinterResolutionCollection: a printer resolution collection.
		/// </summary>
		public class PrinterResolutionCollection : ICollection
		{
			private ArrayList m_clsPrinterResolutionList;

			/// <summary>
			/// constructor
			/// </summary>
			public PrinterResolutionCollection(PrinterResolution[] array)
			{
				m_clsPrinterResolutionList = new ArrayList(array);
			}

			/// <summary>
			/// Gets the number of items in the collection.
			/// </summary>
			public int Count
			{
				get
				{
					return m_clsPrinterResolutionList.Count;
				}
			}
			/// <summary>
			/// Indexer property
			/// </summary>
			public virtual PrinterResolution this[int index]
			{
				get
				{
					return(PrinterResolution) m_clsPrinterResolutionList[index];
				}
			}

			/// <summary>
			/// Returns an enumerator that can iterate through the collection.
			/// </summary>
			/// <returns>A System.Collections.IEnumerator that can iterate through the collection.</returns>
			public IEnumerator GetEnumerator()
			{
				return m_clsPrinterResolutionList.GetEnumerator();
			}
			/// <summary>
			/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return m_clsPrinterResolutionList.IsSynchronized;
				}
			}
			/// <summary>
			/// Gets an object that can be used to synchronize access to the collection.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return m_clsPrinterResolutionList.SyncRoot;
				}
			}
			/// <summary>
			/// Copies the elements of the collection to an array, starting at the specified index.
			/// </summary>
			/// <param name="array">An array to copy the elements to</param>
			/// <param name="index">The zero-based relative position in the array at which to start copying the elements</param>
			public void CopyTo(Array array, int index)
			{
				m_clsPrinterResolutionList.CopyTo(array, index);
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Enumerate all printers installed onto the device
		/// </summary>
		private static void EnumeratePrinters()
		{
			bool bGetNext = true;
			ArrayList printerList = new ArrayList();
			// FindFirst is called outside the try block, so a device with no printers throws here
			// instead of returning an empty list.
			printerList.Add(PrintFunctions.FindFirst());
			while (bGetNext)
			{
				// FindNext signals the end of the list by throwing. Any exception stops the loop,
				// and the names collected so far are kept.
				try
				{
					printerList.Add(PrintFunctions.FindNext());
				}
				catch
				{
					bGetNext = false;
				}
			}
			// AvailableDevices is rebuilt from the same name list, so the two static lists always
			// have the same count and order. Each device uses the printer name for both of its
			// arguments.
			PrintFunctions.FindClose();
			m_clsInstalledPrinters = new StringCollection(printerList);
			m_clsAvailableDevices = new Symbol.Generic.Device[m_clsInstalledPrinters.Count];
			int i = 0;
			foreach (string name in m_clsInstalledPrinters)
			{
				m_clsAvailableDevices[i++] = new Symbol.Generic.Device(name, name);
			}
		}

		/// <summary>
		/// Find the default printer
		/// </summary>
        private void FindDefault()
        {
			m_sDefaultPrinterName = null;
			IntPtr hPrintKey = IntPtr.Zero;
			// 0x80000002 is HKEY_LOCAL_MACHINE. The default printer's name is read from the
			// DeviceName value under SymPrint1.
			int result = Win32.W32RegOpenKey(new IntPtr(unchecked((int)0x80000002)), m_sRegKeyPath1, 0, 0, out hPrintKey);
			if (result != Win32.ERROR_SUCCESS)
			{
				return;
			}
			result = Win32.W32RegQueryString(hPrintKey, "DeviceName", ref m_sDefaultPrinterName);
			// If the value is missing or unreadable, the printer counts as "no default", so the
			// constructor marks the settings as not valid.
			if (result != Win32.ERROR_SUCCESS)
			{
				m_sDefaultPrinterName = null;
			}
			// The key is closed only when it was opened. When the open fails, the method returns
			// earlier with nothing to close.
			Win32.W32RegCloseKey(hPrintKey);
        }

		/// <summary>
		/// Get and set printer info
		/// </summary>
		private void GetPrinterInfo()
		{

			IntPtr hDC = PrintFunctions.CreatePrintDC(m_sPrinterName);
			PrintFunctions.GetVersions(hDC, out m_clsVersions);
			uint capacity = (uint)PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.CURVECAPS);
			this.m_clsCapacities.m_uCurveCaps = capacity;
			capacity = (uint)PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.LINECAPS);
			this.m_clsCapacities.m_uLineCaps = capacity;
			capacity = (uint)PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.POLYGONALCAPS);
			this.m_clsCapacities.m_uPolygonalCaps = capacity;
			capacity = (uint)PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.RASTERCAPS);
			this.m_clsCapacities.m_uRasterCaps = capacity;
			capacity = (uint)PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.TEXTCAPS);
			this.m_clsCapacities.m_uTextCaps = capacity;

			// The device's own size in millimetres is the fallback. A PageSize Height or Width in
			// the registry overrides each value on its own.
			int nPaperHeight = PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.VERTSIZE);
			int nPaperWidth = PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.HORZSIZE);
			IntPtr hKey;
			string sKey = m_sRegKeyPath + "\\" + m_sPrinterName + "\\PageSize";
			int result = Win32.W32RegOpenKey(new IntPtr(unchecked((int)0x80000002)), sKey, 0, 0, out hKey);
			int val;
			if (result == Win32.ERROR_SUCCESS)
			{
				result = Win32.W32RegQueryDword(hKey, "Height", out val);
				if (result == Win32.ERROR_SUCCESS)
				{
					nPaperHeight = val;
				}
				result = Win32.W32RegQueryDword(hKey, "Width", out val);
				if (result == Win32.ERROR_SUCCESS)
				{
					nPaperWidth = val;
				}
				Win32.W32RegCloseKey(hKey);
			}
			// Only one paper size and one resolution are reported. The resolution is always marked
			// Draft.
			PaperSize sz = new PaperSize("Default", nPaperWidth, nPaperHeight);
			m_clsPaperSizes = new PaperSizeCollection(new PaperSize[]{sz});

			int nResolutionX = PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.HORZRES);
			int nResolutionY = PrintFunctions.GetDeviceCaps(hDC, (int)DevCapsIndex.VERTRES);
			// HORZRES and VERTRES give the printable area in pixels, and they are stored as the X
			// and Y of the resolution.
			PrinterResolution resolution = new PrinterResolution(nResolutionX, nResolutionY, PrinterResolutionKind.Draft);
			m_clsPrinterResolutions = new PrinterResolutionCollection(new PrinterResolution[]{resolution});

			PrintFunctions.DeletePrintDC(hDC);

			
		}

		/// <summary>
		/// Clean up printer info we have.
		/// </summary>
		private void ClearPrinterInfo()
		{
			// Capacities and Versions are structs held by value, so they are zeroed or nulled in
			// place rather than set to null.
			m_clsCapacities.Clear();
			m_clsDefaultFont = null;
			m_clsPaperSizes = null;
			m_clsVersions.Clear();
			m_clsPrinterResolutions = null;
			m_clsSupportedFonts = null;
		}

		/// <summary>
		/// Get the supported fonts of the active printer
		/// </summary>
		private void GetSupportedFonts()
		{
			IntPtr hFontKey;
			string sKey = PrinterSettings.m_sRegKeyPath + "\\" +
				m_sPrinterName + "\\Fonts";		

			int val = Win32.W32RegOpenKey(new IntPtr(unchecked((int)0x80000002)), sKey, 0, 0, out hFontKey);
			if (val != Win32.ERROR_SUCCESS)
			{
				// If the Fonts key is missing, an exception is thrown instead of returning an
				// empty array, and m_clsSupportedFonts stays null. The next call tries again.
				throw new Symbol.Exceptions.OperationFailureException("Couldn't find printer supported fonts", Results.E_FAIL);
			}

			ArrayList fonts = new ArrayList();
            int index = 0;
			string subkey;
			// Subkeys are enumerated by index until the registry reports an error, which also ends
			// the loop at the last subkey.
			while(Win32.W32EnumerateKey(hFontKey, index++, out subkey) == Win32.ERROR_SUCCESS)
			{
				SymbolFont font;
				try
				{
					font = new SymbolFont(sKey + "\\" + subkey);
				}
				catch
				{
					// A subkey that SymbolFont cannot build from is skipped, so one bad entry does
					// not hide the other fonts.
					continue;
				}
				// Contains uses SymbolFont's equality, so repeated entries are stored once.
				if (!fonts.Contains(font))
				{
					fonts.Add(font);
				}
			}
			Win32.W32RegCloseKey(hFontKey);

			m_clsSupportedFonts = new SymbolFont[fonts.Count];
			fonts.CopyTo(m_clsSupportedFonts);
		}

		/// <summary>
		/// Get the default font
		/// </summary>
		private void GetDefaultFont()
		{
			IntPtr hFontKey;
			string sKey = PrinterSettings.m_sRegKeyPath + "\\" +
				m_sPrinterName + "\\Fonts";		

			int val = Win32.W32RegOpenKey(new IntPtr(unchecked((int)0x80000002)), sKey, 0, 0, out hFontKey);
			if (val == Win32.ERROR_SUCCESS)
			{
				string sDefaultFont = null;
				// The unnamed (default) value of the Fonts key names the subkey of the default
				// font.
				Win32.W32RegQueryString(hFontKey, null, ref sDefaultFont);
				if (sDefaultFont != null)
				{
					m_clsDefaultFont = new SymbolFont(sKey + "\\" + sDefaultFont);
				}
				Win32.W32RegCloseKey(hFontKey);
			}

			// for symbol modular printer backward compatibility
			if (m_clsDefaultFont == null && m_clsVersions.CAPIVersion != null && !m_clsVersions.CAPIVersion.StartsWith("1."))
			{
				try
				{
					IntPtr hDC = PrintFunctions.CreatePrintDC(m_sPrinterName);
					IntPtr hFont = PrintFunctions.GetDefaultFont(hDC);
					Structs.PRINT_FONTINFO dfi = PrintFunctions.GetFontInfo(hDC, hFont);
					PrintFunctions.DeletePrintDC(hDC);

					string sFaceName = dfi.LogFont.lfFaceName;
					int nSize = dfi.LogFont.lfHeight;
					int nCharWidth = dfi.LogFont.lfWidth;

					// The face name must not be empty, the height must be positive and the width
					// must not be negative, or no default font is set. Any failure in this block
					// leaves DefaultFont null.
					if (sFaceName != "" && nSize > 0 && nCharWidth >= 0)
					{
						m_clsDefaultFont = new SymbolFont(nSize, nCharWidth, sFaceName);
						m_clsDefaultFont.Name = dfi.szFontName;
						m_clsDefaultFont.Family = (SymbolFontFamilies)dfi.LogFont.lfPitchAndFamily;
					}
				}
				catch {}
			}
		}
		#endregion
	}
	/// <summary>
	/// Class PaperSize: specifies a paper dimensions and paper kind.
	/// </summary>
	public class PaperSize
	{
		private string m_sPaperName;
		private int m_nWidth;
		private int m_nHeight;

	
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		public PaperSize(string name, int width, int height)
		{
			m_sPaperName = name;
			m_nWidth = width;
			m_nHeight = height;
		}
		/// <summary>
		/// Gets or sets the height of the paper.
		/// </summary>
		public int Height
		{
			get
			{
				return m_nHeight;
			}
			set
			{
				m_nHeight = value;
			}
		}
		/// <summary>
		/// Gets the paper size kind.
		/// </summary>
		public PaperKind Kind
		{
			get
			{
				// Every paper size reports the Default kind, whatever its name or dimensions.
				return PaperKind.Default;
			}
		}
		/// <summary>
		/// Gets or sets the paper size name.
		/// </summary>
		public string PaperName
		{
			get
			{
				return m_sPaperName;
			}
			set
			{
				m_sPaperName = value;
			}
		}
		/// <summary>
		/// Gets or sets the width of the paper.
		/// </summary>
		public int Width
		{
			get
			{
				return m_nWidth;
			}
			set
			{
				m_nWidth = value;
			}
		}
	}

	/// <summary>
	/// Class PrinterResolution: data structure
	/// </summary>
	public class PrinterResolution
	{
		private int m_nX, m_nY;
		private PrinterResolutionKind m_Kind;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="x">horizontal printer resolution</param>
		/// <param name="y">vertical printer resolution</param> 
		/// <param name="kind">printer resolution kind</param>
		public PrinterResolution(int x, int y, PrinterResolutionKind kind)
		{
			m_nX = x;
			m_nY = y;
			m_Kind = kind;
		}
		/// <summary>
		/// Gets the resolution setting.
		/// </summary>			
		public PrinterResolutionKind Kind
		{
			get{ return m_Kind; }
		}
		/// <summary>
		/// Gets the horizontal printer resolution.
		/// </summary>
		public int X
		{
			get{ return m_nX; }
		}
		/// <summary>
		/// Gets the vertical printer resolution.
		/// </summary>
		public int Y
		{
			get{ return m_nY; }
		}
	}

#region Driver Versions and data structures

	/// <summary>
	/// Class DriverVersions: data structure
	/// </summary>
	public struct DriverVersions
	{
		internal string m_sAssemblyVersion, m_sCAPIVersion, m_sMDDVersion, m_sPDDVersion, m_sTLDVersion;
		/// <summary>
		/// Gets the version of the driver assembly.
		/// </summary>
		public string AssemblyVersion
		{
			get{ return m_sAssemblyVersion; }
		}
		/// <summary>
		/// Gets the version of the CAPI driver.
		/// </summary>
		public string CAPIVersion
		{
			get{ return m_sCAPIVersion; }
		}
		/// <summary>
		/// Gets the version of the MDD driver.
		/// </summary>
		public string MDDVersion
		{
			get{ return m_sMDDVersion; }
		}
		/// <summary>
		/// Gets the version of the PDD driver
		/// </summary>
		public string PDDVersion
		{
			get{ return m_sPDDVersion; }
		}
		/// <summary>
		/// Gets the version of the TLD driver.
		/// </summary>
		public string TLDVersion
		{
			get{ return m_sTLDVersion; }
		}
		/// <summary>
		/// used by GetVersions to convert uint to string
		/// </summary>
		internal static string GetStringVersion(uint version)
		{
			// The high 16 bits are the major number and the low 16 bits are the minor number. For
			// example, 0x00020005 gives "2.5". Each half is cast to short, so a half of 0x8000 or
			// more prints as a negative number.
			short high = (short)((version >> 16) & 0xFFFF);
			short low = (short)(version & 0xFFFF);
			return high.ToString() + "."+ low.ToString();
		}
		/// <summary>
		/// used to clear a DriverVersions
		/// </summary>
		internal void Clear()
		{
			m_sAssemblyVersion = m_sCAPIVersion = m_sMDDVersion = m_sPDDVersion = m_sTLDVersion = null;
		}
	}

	/// <summary>
	/// Class DeviceCapacities: data structure
	/// </summary>
	public struct DeviceCapacities
	{
		internal uint m_uTextCaps, m_uLineCaps, m_uPolygonalCaps, m_uCurveCaps, m_uRasterCaps;
		/// <summary>
		/// Gets the text drawing capability of the device. 
		/// </summary>
		public int TextCaps 
		{
			get{ return (int)m_uTextCaps; }
		}
		/// <summary>
		/// Gets the line drawing capability of the device. 
		/// </summary>
		public int LineCaps 
		{
			get{ return (int)m_uLineCaps; }
		}
		/// <summary>
		/// Gets the polygon drawing capability of the device. 
		/// </summary>
		public int PolygonalCaps 
		{
			get{ return (int)m_uPolygonalCaps; }
		}
		/// <summary>
		/// Gets the curve drawing capability of the device. 
		/// </summary>
		public int CurveCaps 
		{
			get{ return (int)m_uCurveCaps; }
		}
		/// <summary>
		/// Gets the raster operation capability of the device.
		/// </summary>
		public int RasterCaps 
		{
			get{ return (int)m_uRasterCaps; }
		}
		/// <summary>
		/// used to clear a DeviceCapacities
		/// </summary>
		internal void Clear()
		{
			m_uTextCaps = m_uLineCaps = m_uPolygonalCaps = m_uCurveCaps = m_uRasterCaps = 0;
		}
	}

#endregion

#region Base print command (inherited by all other print command classes).

	/// <summary>
	/// Print cmd base class.  Any print cmd must derive from this
	/// </summary>
	internal abstract class PrintCmd : IComparable, IDisposable
	{
		private RectangleF m_clsLocation;
		/// <summary>
		/// Constructor
		/// </summary>
		public PrintCmd(RectangleF location)
		{
			m_clsLocation = location;
		}
		/// <summary>
		/// Send the print cmd to the printer
		/// </summary>
		public abstract void IssueCmd(IntPtr hDC);
		/// <summary>
		/// Output the print cmd as text to a file
		/// </summary>
		public virtual void OutputToFile(StreamWriter output)
		{
			// The location is written as left, top, right, bottom. The XML output of
			// PrintBarcodeCmd instead writes x, y, width, height.
			string location = "{" + m_clsLocation.X + ", " + m_clsLocation.Y + ", " + m_clsLocation.Right + ", " + m_clsLocation.Bottom + "}";
			output.WriteLine(location + "\t" + this.ToString());
		}
		/// <summary>
		/// Output the print cmd as xml
		/// </summary>
		public abstract void OutputToXml(XmlTextWriter output);
		/// <summary>
		/// define the native function to select an object into the printer
		/// </summary>
		[DllImport("CoreDLL.dll")]
		protected static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
		/// <summary>
		/// define the native function to release an object from resource
		/// </summary>
		[DllImport("CoreDLL.Dll")]
		protected static extern uint DeleteObject(IntPtr hObject);
		/// <summary>
		/// sort print commands by location
		/// </summary>
		public int CompareTo(Object obj)
		{
			if (obj is PrintCmd)
			{
				PrintCmd other = (PrintCmd)obj;
				// Commands sort by their top edge first and then by their left edge. This gives
				// row-by-row, left-to-right order.
				int result = m_clsLocation.Top.CompareTo(other.m_clsLocation.Top);
				if (result == 0)
				{
					result = m_clsLocation.Left.CompareTo(other.m_clsLocation.Left);
				}
				return result;
			}
			// Comparing with anything that is not a PrintCmd, including null, throws instead of
			// ordering it.
			throw new ArgumentException("object is not a PrintCmd");
		}
		/// <summary>
		/// Called to free resource allocated in marshaling
		/// </summary>
		public virtual void Dispose()
		{}
	}

	/// <summary>
	/// Print barcode cmd class
	/// </summary>
	internal class PrintBarcodeCmd : PrintCmd
	{
		private IntPtr m_lpBoundingRect;
		private IntPtr m_lpTextRect;
		private Structs.PRINT_BARCODEINFOEX m_barcodeInfo;
		private int m_nAngle;
		private int m_nBarcodeInfoSize;
		private uint m_uBarcodeType;
		private uint m_uBarcodeFlags;
		private string m_sBarcodeData;
		private string m_sLabelText;
		private RectangleF m_clsBoundingRect;
		private RectangleF m_clsTextRect;
		private BarCodeInfo m_clsBarcodeInfo;
		private string m_sPrinterName;
		/// <summary>
		/// Native function to issue command to printer
		/// </summary>
		[DllImport("PrintAPI32.dll", CharSet = CharSet.Unicode)]
		private static extern int Print_BarCodeEx(IntPtr hDC,
			int nAngle,
			uint uBarCodeType,
			uint dwBarCodeFlags,
			IntPtr lpBarCodeInfo,
			int nBarCodeInfoSize,
			string lpBarCodeData,
			int nCount,
			IntPtr lpBoundingRect,
			ref byte lpBackgndBrush,
			IntPtr lpConstraint,
			string lpLabelText,
			IntPtr lpTextRect,
			uint uFormat);
		/// <summary>
		/// Native function to issue command to printer
		/// </summary>
		[DllImport("PrintAPI32.dll", CharSet = CharSet.Unicode)]
		private static extern int Print_BarCodeEx(IntPtr hDC,
			int nAngle,
			uint uBarCodeType,
			uint dwBarCodeFlags,
			ref Structs.PRINT_BARCODEINFOEX lpBarCodeInfo,
			int nBarCodeInfoSize,
			string lpBarCodeData,
			int nCount,
			IntPtr lpBoundingRect,
			ref byte lpBackgndBrush,
			IntPtr lpConstraint,
			string lpLabelText,
			IntPtr lpTextRect,
			uint uFormat);
		/// <summary>
		/// Constructor
		/// </summary>
		public PrintBarcodeCmd(string sPrinterName, uint uBarCodeType, BarCodeInfo clsBarcodeInfo, string sBarCodeData, RectangleF clsBoundingRect, string sLabelText, RectangleF clsTextRect) : base(clsBoundingRect)
		{
			m_clsBoundingRect = clsBoundingRect;
			m_clsTextRect = clsTextRect;
			m_clsBarcodeInfo = clsBarcodeInfo;
			m_sPrinterName = sPrinterName;
			m_uBarcodeType = uBarCodeType;
			// In this constructor, the flags and angle come from the BarCodeInfo. The other
			// constructor takes them directly and uses no info structure.
			m_uBarcodeFlags = (uint)clsBarcodeInfo.Flags;
			m_nAngle = clsBarcodeInfo.Angle;
			m_sBarcodeData = sBarCodeData;
			m_sLabelText = sLabelText;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public PrintBarcodeCmd(int nAngle, uint uBarCodeType, uint uBarCodeFlags, string sBarCodeData, RectangleF clsBoundingRect, string sLabelText, RectangleF clsTextRect) : base(clsBoundingRect)
		{
			m_clsBoundingRect = clsBoundingRect;
			m_clsTextRect = clsTextRect;
			m_clsBarcodeInfo = null;
			m_sPrinterName = null;
			m_uBarcodeType = uBarCodeType;
			m_uBarcodeFlags = uBarCodeFlags;
			m_nAngle = nAngle;
			m_nBarcodeInfoSize = 0;
			m_sBarcodeData = sBarCodeData;
			m_sLabelText = sLabelText;
		}
		/// <summary>
		/// Called to marshal native structures
		/// </summary>
		private void MarshalParams()
		{
			// The 16-byte buffer holds a native RECT of four 32-bit fields. It is zeroed first so
			// that every field is defined before RectangleFToRECT writes into it.
			m_lpBoundingRect = Marshal.AllocHGlobal(16);
			for (int i = 0; i < 16; i++)
			{
				Marshal.WriteByte(m_lpBoundingRect, i, 0);
			}
			PrintFunctions.RectangleFToRECT(m_clsBoundingRect, m_lpBoundingRect);

			// An empty text rectangle is passed as a null pointer, and no buffer is allocated for
			// it. Dispose skips null pointers, so nothing is freed for it either.
			if (m_clsTextRect.IsEmpty)
			{
				m_lpTextRect = IntPtr.Zero;
			}
			else
			{
				m_lpTextRect = Marshal.AllocHGlobal(16);
				for (int i = 0; i < 16; i++)
				{
					Marshal.WriteByte(m_lpTextRect, i, 0);
				}
				PrintFunctions.RectangleFToRECT((m_clsTextRect), m_lpTextRect);
			}

			if (m_clsBarcodeInfo != null)
			{
				m_barcodeInfo.Cval = m_clsBarcodeInfo.NumberOfColumns;
				m_barcodeInfo.Density = m_clsBarcodeInfo.Density;
				m_barcodeInfo.Dval = m_clsBarcodeInfo.NumberOfColumns;
				m_barcodeInfo.ratio = m_clsBarcodeInfo.RatioWideToNarrow;
				m_barcodeInfo.Sval = m_clsBarcodeInfo.SecurityLevel;
				m_barcodeInfo.TextType = m_clsBarcodeInfo.TextType;
				m_barcodeInfo.unIncrementDecrement = (uint)m_clsBarcodeInfo.IncrementDecrement;
				m_barcodeInfo.width = m_clsBarcodeInfo.NarrowBarWidth;
				m_barcodeInfo.XDval = m_clsBarcodeInfo.NarrowElementWidth;
				m_barcodeInfo.YDval = m_clsBarcodeInfo.NarrowElementHeight;
				// The size is measured only after every field is set and only when the structure
				// is used. It is the size that goes to the native call beside the structure.
				m_nBarcodeInfoSize = Marshal.SizeOf(m_barcodeInfo);
			}
		}
		/// <summary>
		/// Called to send print command to printer
		/// </summary>
		public override void IssueCmd(IntPtr hDC)
		{
			int ret;
			byte bkgndBrush = 0;
			// Each character of the barcode data counts as two bytes, so the data length passed
			// below is in bytes. For example, a 12-character string is passed as 24.
			int nLen = 2;
			try
			{
				MarshalParams();
				if (m_clsBarcodeInfo == null)
				{
					// With no BarCodeInfo, the native call gets a null info pointer and an info
					// size of zero, because m_nBarcodeInfoSize is only set when MarshalParams
					// fills the structure.
					ret = Print_BarCodeEx(
						hDC,//device context
						m_nAngle, //barcode angle
						m_uBarcodeType,//barcode type
						m_uBarcodeFlags,//flags
						IntPtr.Zero,//null barcodeinfo
						m_nBarcodeInfoSize,//barcodeinfo size
						m_sBarcodeData,
						m_sBarcodeData.Length * nLen,//data length
						m_lpBoundingRect,//bounding rect
						ref bkgndBrush,//background brush
						IntPtr.Zero,//constraint
						m_sLabelText,//label text
						m_lpTextRect,//label text rect
						0);//format
				}
				else
				{
					ret = Print_BarCodeEx(
						hDC,//device context
						m_nAngle, //barcode angle
						m_uBarcodeType,//barcode type
						m_uBarcodeFlags,//flags
						ref m_barcodeInfo,//barcodeinfo
						m_nBarcodeInfoSize,//barcodeinfo size
						m_sBarcodeData,
						m_sBarcodeData.Length * nLen,//data length
						m_lpBoundingRect,//bounding rect
						ref bkgndBrush,//background brush
						IntPtr.Zero,//constraint
						m_sLabelText,//label text
						m_lpTextRect,//label text rect
						0);//format
				}
            }
            catch (Exception e)
            {
				throw new Symbol.Exceptions.OperationFailureException("Print_BarCode failed: " + e.Message, Results.E_FAIL);
            }
			finally
			{
				// Dispose runs in the finally block, so the rectangle buffers from MarshalParams
				// are freed whether the native call returns or throws. It runs before the return
				// value is checked below.
				this.Dispose();
			}
			// A result of zero or less means the driver rejected the command. The driver's own
			// last error is read and used as the exception's result code.
			if (ret <=0 )
			{
				ErrorCodes eResult = PrintFunctions.GetLastError();
				throw new Symbol.Exceptions.OperationFailureException("Print_BarCode failed: " + eResult.ToString(), (int)eResult);
			}
		}
		/// <summary>
		/// Called to print xml
		/// </summary>
		public override void OutputToXml(XmlTextWriter output)
		{
			output.WriteStartElement("BARCODE");
			output.WriteAttributeString("Data", m_sBarcodeData);
			string rect = "{" + m_clsBoundingRect.X + ", " + m_clsBoundingRect.Y + ", " + m_clsBoundingRect.Width + ", " + m_clsBoundingRect.Height + "}";
			output.WriteAttributeString("Rect", rect);
			output.WriteAttributeString("Type", m_uBarcodeType.ToString());
			output.WriteAttributeString("Flag", m_uBarcodeFlags.ToString());

			// The label and its rectangle are written only when a text rectangle exists. Label
			// text without a rectangle is left out of the XML but still appears in ToString.
			if (!m_clsTextRect.IsEmpty)
			{
				output.WriteElementString("Label", m_sLabelText);
				rect = "{" + m_clsTextRect.X + ", " + m_clsTextRect.Y + ", " + m_clsTextRect.Width + ", " + m_clsTextRect.Height + "}";
				output.WriteElementString("LabelRect", rect);
			}

			if (m_clsBarcodeInfo != null)
			{
				output.WriteElementString("Angle", m_clsBarcodeInfo.Angle.ToString());
				output.WriteElementString("NarrwoBarWidth", m_clsBarcodeInfo.NarrowBarWidth.ToString());
				output.WriteElementString("NarrowElementHeight", m_clsBarcodeInfo.NarrowElementHeight.ToString());
				output.WriteElementString("NarrowElementWidth", m_clsBarcodeInfo.NarrowElementWidth.ToString());
				output.WriteElementString("NumberOfColumns", m_clsBarcodeInfo.NumberOfColumns.ToString());
				output.WriteElementString("RatioWideToNarrow", m_clsBarcodeInfo.RatioWideToNarrow.ToString());
				output.WriteElementString("SecurityLevel", m_clsBarcodeInfo.SecurityLevel.ToString());
			}
			output.WriteEndElement();
		}
		/// <summary>
		/// Called to convert print command to a string
		/// </summary>
		public override string ToString()
		{
			// The text form lists the data, and the label only when it is not empty.
			string ret = "BARCODE \"" + m_sBarcodeData + "\"";
			if (m_sLabelText != null && m_sLabelText.Length > 0)
			{
				ret += " LABEL \"" + m_sLabelText + "\"";
			}
			return ret;
		}
		/// <summary>
		/// Called to release resource
		/// </summary>
		public override void Dispose()
		{
			// Both pointers are set back to zero after being freed, so a later Dispose call does
			// nothing. IssueCmd calls Dispose every time, and a caller may call it again.
			if (m_lpBoundingRect != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_lpBoundingRect);
			}
			if (m_lpTextRect != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_lpTextRect);
			}
			m_lpBoundingRect = IntPtr.Zero;
			m_lpTextRect = IntPtr.Zero;
		}
	}
#endregion

}
