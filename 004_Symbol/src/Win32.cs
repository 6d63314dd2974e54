using System;
using System.Runtime.InteropServices;
using Symbol;
using Symbol.Marshaller;

namespace Symbol
{
	public class Win32 
	{
		[DllImport("COREDLL.dll")]
		public static extern int PostMessage(IntPtr hWnd, int nMsg, IntPtr ipWParam, IntPtr ipLParam);
		[DllImport("COREDLL.dll")]
		public static extern int SendMessage(IntPtr hWnd, int nMsg, IntPtr ipWParam, IntPtr ipLParam);
		#region SimulationFlagType Enum


		public enum SimulationFlagType
		{
			Always						= 0,
			Never						= 1,
			Auto						= 2,
			error						= 3
		}

		#endregion

		private enum SPI
		{
			GETPLATFORMTYPE	= 0x101,
			GETOEMINFO		= 0x102	
		}

		public static string PlatformType
		{
			get
			{
			    // The length passed is in characters: a 1024-byte buffer holds 512 UTF-16
			    // characters, so Len/2 is the count the call may fill.
			    int Len     = 1024;
				IntPtr ipBuffer = SymbolMarshal.AllocHGlobal( Len );
				Win32.SystemParametersInfo( Win32.SPI.GETPLATFORMTYPE, Len/2, ipBuffer, 0 );
				// The buffer is read back as a null-terminated Unicode string; the result of
				// SystemParametersInfo is not checked.
				string Type = Marshal.PtrToStringUni( ipBuffer );
				SymbolMarshal.FreeHGlobal(ipBuffer);
				return Type;
			}
		}

		[DllImport("COREDLL.DLL")]
		private static extern int SystemParametersInfo(SPI action, int param, IntPtr pBuf, int winIni);

		//Registry functions
		#region Registry Enums
		///
		///<summary>Registry Value type enumerations.</summary>
		///
		public enum RegTypes:int
		{
			REG_NONE				= 0x0000,
			REG_SZ					= 0x0001,
			REG_EXPAND_SZ			= 0x0002,
			REG_BINARY				= 0x0003,
			REG_DWORD				= 0x0004,
			REG_DWORD_LITTLE_ENDIAN	= 0x0004,
			REG_DWORD_BIG_ENDIAN	= 0x0005,
			REG_LINK				= 0x0006,
			REG_MULTI_SZ			= 0x0007,
			REG_RESOURCE_LIST		= 0x0008
		};
		public enum RegDispositionType:int
		{
			REG_CREATED_NEW_KEY		= 0x01,
			REG_OPENED_EXISTING_KEY	= 0x02
		}
		/// <summary>The registry calls return zero on success.</summary>
		public const int ERROR_SUCCESS = 0;
		public enum RegKeyHandles:int 
		{
			HKEY_CLASSES_ROOT		= unchecked((int)0x80000000),
			HKEY_CURRENT_USER		= unchecked((int)0x80000001),
			HKEY_LOCAL_MACHINE		= unchecked((int)0x80000002),
			HKEY_USERS				= unchecked((int)0x80000003)
		}
		#endregion

		[DllImport("CoreDLL.dll")]
		private static extern int RegCreateKeyEx(IntPtr hKey,string lpSubKey,int uReserved,
			string lpClass,int dwOptions,int samDesired, string lpSecurityAttributes,
			out IntPtr phkResult, ref int lpdwDisposition);
		[DllImport("CoreDLL.dll")]
		private static extern int RegOpenKeyEx(IntPtr  hKey,string lpSubKey,int nlOptions,
			int samDesired, out IntPtr phkResult);
		[DllImport("CoreDLL.dll")]
		private static extern int RegSetValueEx(IntPtr hKey,string lpValueName,int uReserved,
			int uType,IntPtr lpData,int nDataSize);
		[DllImport("CoreDLL.dll")]
		private static extern int RegQueryValueEx(IntPtr hKey,string lpValueName,int uReserved,
			out int lpType,IntPtr lpData,ref int lpcbData);
		[DllImport("CoreDLL.dll")]
		private static extern int RegCloseKey(IntPtr hKey);
		[DllImport("CoreDLL.dll")]
		private static extern int RegEnumKeyEx(IntPtr hKey,uint dwIndex, IntPtr lpName,ref uint lpcbName,							
			uint uReserved,IntPtr lpClass,IntPtr lpcbClass,IntPtr lpftLastWriteTime);
		
		/// <summary>
		/// Call to RegOpenKeyEx to retrieve a key to the registry.
		/// </summary>
		/// <param name="iphKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="sSubKey">Name of the subkey (e.g. "Comm\GSPRT1")</param>
		/// <param name="nOptions">Special Open options (use 0 , for standard open)</param>
		/// <param name="nReserved">Desired security access</param>
		/// <param name="ipNewHKey">Pointer to newly opened key</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list)</returns>
		public static int W32RegOpenKey(IntPtr iphKey, string sSubKey, int nOptions, int nReserved,
			out IntPtr ipNewHKey)
		{
			return RegOpenKeyEx(iphKey,sSubKey,nOptions,nReserved, out ipNewHKey);
		}


		/// <summary>
		/// Calls Win32 RegCreatekeyEx.
		/// </summary>
		/// <param name="hKey">Key presently open in the registry .</param>
		/// <param name="sSubKey">Name of the subkey.</param>
		/// <param name="nReserved">Reserved for future expansion.</param>
		/// <param name="sClass">Class string.</param>
		/// <param name="nOptions">Options associated with creating a new key.</param>
		/// <param name="nsamDesired">Desired security access to the key.</param>
		/// <param name="sSecurityAttributes">Security attributes to associate with new key.  Use null for default.</param>
		/// <param name="ipNewHKey">Pointer to new registry key.</param>
		/// <param name="nDisposition">Indicates whether key was created new or if it was opened.</param>
		/// <returns>Success = 0; Fail any other value (see Wce.h for a complete list).</returns>
		public static int W32RegCreateKey(IntPtr hKey, string sSubKey, int nReserved, string sClass, 
			int nOptions, int nsamDesired, string sSecurityAttributes,out IntPtr ipNewHKey, ref int nDisposition)
		{
			return RegCreateKeyEx(hKey, sSubKey, nReserved, sClass, nOptions, 
				nsamDesired, sSecurityAttributes, out ipNewHKey, ref nDisposition);
		}

		/// <summary>
		/// Call to RegSetValueEx to write a DWORD value into a given key
		/// </summary>
		/// <param name="hKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="sValueName">Name of the value to set</param>
		/// <param name="nValue">Value to write</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list)</returns>
		public static int W32RegSetDWORD(IntPtr hKey, string sValueName, int nValue)
		{
			// A DWORD value is always written as four bytes, regardless of the value.
			const int size = sizeof(int);
			IntPtr ipValue = SymbolMarshal.AllocHGlobal(size);
			SymbolMarshal.MarshalDwordTo(ipValue, 0, (uint)nValue);
			int nResult = RegSetValueEx(hKey,sValueName,0, (int)RegTypes.REG_DWORD, ipValue, size);
			if (nResult != 0)
			{
				SymbolMarshal.FreeHGlobal(ipValue);
				return nResult;
			}
			SymbolMarshal.FreeHGlobal(ipValue);
			return 0;
		}

		/// <summary>
		/// Call to RegSetValueEx to write a string value into a given key
		/// </summary>
		/// <param name="hKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="sValueName">Name of the value to set</param>
		/// <param name="sValue">String to write</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list) </returns>
		public static int W32RegSetString(IntPtr hKey, string sValueName, string sValue)
		{
			const int MAX_PATH = 260;
			// The byte count sent to RegSetValueEx is the fixed 260-byte buffer, not the string
			// length, so the stored value always occupies 260 bytes.
			const int size = MAX_PATH;
			IntPtr ipValue		= SymbolMarshal.AllocHGlobal(Math.Max(MAX_PATH, (sValue.Length + 1) * 2));
			// The string is copied at offset 0 of a block of at least 260 bytes; the copy covers sValue.Length
			// characters and sValue must not be null.
			SymbolMarshal.MarshalStringTo(ipValue, 0, sValue, sValue.Length);
			int nResult = RegSetValueEx(hKey,sValueName,0, (int)RegTypes.REG_SZ, ipValue, size);
			if (nResult != 0)
			{
				SymbolMarshal.FreeHGlobal(ipValue);
				return nResult;
			}
			SymbolMarshal.FreeHGlobal(ipValue);
			return 0;
		}

		/// <summary>
		/// Call to RegQueryValueEx, to retrieve a string from the registry.
		/// </summary>
		/// <param name="iphKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="sValueName">Name of the value to query</param>
		/// <param name="sData">Data to be read from the registry</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list) </returns>
		public static int W32RegQueryString(IntPtr iphKey, string sValueName, ref string sData )
		{
			const int MAX_PATH  = 260;
			int nType;                   
			// cbData goes in as the buffer size and comes back as the number of bytes the value
			// actually holds, which then bounds the unmarshalled string.
			int cbData			= MAX_PATH;
			IntPtr ipData		= SymbolMarshal.AllocHGlobal(MAX_PATH);
			int nResult			= RegQueryValueEx(iphKey, sValueName,0, out nType, ipData,ref cbData);
			if (nResult != 0)
			{
				SymbolMarshal.FreeHGlobal(ipData);
				return nResult;
			}
			// Only reached on success; on failure sData keeps whatever the caller passed in.
			SymbolMarshal.UnmarshalStringFrom(ipData, 0, ref sData, cbData / 2);
			SymbolMarshal.FreeHGlobal(ipData);
			return 0;
		}

		/// <summary>
		/// Call to RegQueryValueEx, to retrieve a DWORD from the registry.
		/// </summary>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list)</returns>
		public static int W32RegQueryDword(IntPtr hKey, string sValueName, out int nValue )
		{
			int nType;
			// cbData starts at four bytes, the size of a DWORD; the returned type in nType is not
			// checked.
			int cbData				= sizeof(int);
			uint nTemp				= 0;
			// nValue is zeroed up front so every early return leaves it at 0.
			nValue					= 0;
			IntPtr ipData			= SymbolMarshal.AllocHGlobal(cbData);
			int nResult				= RegQueryValueEx(hKey, sValueName,0, out nType, ipData, ref cbData);
			if(nResult != 0)
			{
				SymbolMarshal.FreeHGlobal(ipData);
				return nResult;
			}
			SymbolMarshal.UnmarshalDwordFrom(ipData, 0, ref nTemp);
			SymbolMarshal.FreeHGlobal(ipData);
			// The raw DWORD is reinterpreted as signed, so 0xFFFFFFFF comes back as -1.
			nValue = (int) nTemp;
			return 0;
		}

		/// <summary>
		/// Call to RegSetValueEx to write a given value into a given key
		/// </summary>
		/// <param name="iphKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="sValueName">Name of the value to set.  (Use "" or null for the default value).</param>
		/// <param name="nReserved">Reserved, use 0</param>
		/// <param name="nType">Type of data to store.</param>
		/// <param name="sData">Data to be written to the registry.</param>
		/// <param name="nDataSize">Size of data to store.</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list) </returns>
		public static int W32RegSetKey(IntPtr iphKey, string sValueName, int nReserved, int nType, string sData, int nDataSize)
		{
			const int MAX_PATH = 260;
			IntPtr ipData = new IntPtr();
			ipData = SymbolMarshal.AllocHGlobal(Math.Max(MAX_PATH, (sData.Length + 1) * 2));
			SymbolMarshal.MarshalStringTo(ipData, 0, sData, sData.Length);
			// nDataSize is passed through unchanged and is not checked against the allocated
			// buffer.
			int nRetVal = RegSetValueEx(iphKey, sValueName, nReserved, nType, ipData, nDataSize);
			SymbolMarshal.FreeHGlobal(ipData);
			return nRetVal;
		}

		/// <summary>
		/// Call to RegEnumKeyEx to enumerate the subkeys of a given key
		/// </summary>
		/// <param name="hKey">Key open in the registry (e.g. HKEY_CLASSES_ROOT)</param>
		/// <param name="nIndex">The number of the key to enumerate</param>
		/// <param name="sSubKey">The name of the key</param>
		/// <returns>Success = 0; Fail = any other value (see Wce.h for a complete list) </returns>
		public static int W32EnumerateKey(IntPtr hKey, int nIndex, out string  sSubKey)
		{
			const int MAX_PATH = 260;
			int nRetVal;
            // cbLen goes in as the buffer capacity and comes back holding the length of the name
            // actually written.
            uint cbLen = MAX_PATH;
            // sSubKey stays null whenever the enumeration fails, including once the index passes
            // the last subkey.
            sSubKey = null;
            IntPtr ipName = SymbolMarshal.AllocHGlobal(MAX_PATH * 2);
            nRetVal = RegEnumKeyEx(hKey, (uint)nIndex, ipName, ref cbLen, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
			if(nRetVal != 0)
			{
				SymbolMarshal.FreeHGlobal(ipName);
				return nRetVal;
			}
		    SymbolMarshal.UnmarshalStringFrom(ipName, 0, ref sSubKey, (int)cbLen);
            SymbolMarshal.FreeHGlobal(ipName);
			return 0;
		}

		public static int W32RegCloseKey(IntPtr iphKey)
		{
			int nRetVal = RegCloseKey(iphKey);
			return nRetVal;
		}

		/// <summary>
		/// Checks to see the state of the simulation flag in the registry.
		/// 
		/// this will check the key  HKEY_LOCAL_MACHINE\Drivers\USB\LoadClients\{264FB910-63FC-4a6e-B731-72796BD666B7}.
		/// In this key there should be a string named simulation. This string will be set to Always, Never, or Auto.
		/// Auto will tell the driver to check and see if there is a USB connection and if there is not it will call the
		/// simulation driver.
		/// </summary>
		/// <param name="KeyName">Registry Key Path</param>
		public static SimulationFlagType GetSimulationFlag(string KeyName)
		{
			IntPtr hKey = SymbolMarshal.NULL;
			// The predefined root handle is built from its signed enum value, so
			// HKEY_LOCAL_MACHINE becomes the pointer 0x80000002.
			int rc = W32RegOpenKey(new IntPtr((int)RegKeyHandles.HKEY_LOCAL_MACHINE), KeyName,0,0,out hKey);
			if (rc!=0)
				return SimulationFlagType.error;

			string value = "Simulation";
			string data = null;

			// A missing value and a failed read both map to error, just as a failed open does.
			rc = W32RegQueryString(hKey,value,ref data);

			if(rc!=0)
			{
				W32RegCloseKey(hKey);
				return SimulationFlagType.error;
			}

			// Matching uses prefixes and is case-sensitive, so "Always" followed by anything still
			// counts as Always, while "always" falls through to error.
			if(data.StartsWith("Always"))
			{
				W32RegCloseKey(hKey);
				return SimulationFlagType.Always;
			}
			if(data.StartsWith("Never"))
			{
				W32RegCloseKey(hKey);
				return SimulationFlagType.Never;
			}
			if(data.StartsWith("Auto"))
			{
				W32RegCloseKey(hKey);
				return SimulationFlagType.Auto;
			}

			// Every exit after a successful open closes the key exactly once.
			W32RegCloseKey(hKey);
			return SimulationFlagType.error;
		}

		
		#region Event
		//API EventHandling code, Found in winuser.h
		//Declared here simply so we can perform PostMessage
		//to pass users ID's through to the Wnds as it loops.
		//We also use SendMessage to choose specific apps to
		//review current status.

		[DllImport("COREDLL.dll")]
		private static extern int WaitForSingleObject(IntPtr hEvent,int nTimeout);
		[DllImport("COREDLL.dll")]
		private static extern int WaitForMultipleObjects(int nCount,IntPtr hEvents,int nWaitAll,int nTimeout);
		[DllImport("COREDLL.dll")]
		private static extern IntPtr CreateEvent(uint u,uint bManualReset,uint bInitialState,string sName);
		[DllImport("COREDLL.dll")]
		private static extern uint EventModify(IntPtr hEvent,int nEventSet);
		[DllImport("COREDLL.dll")]
		private static extern uint CloseHandle(IntPtr hEvent);
		public enum EventEnums:int 
		{
			WAIT_OBJECT_0					= 0,
			WAIT_TIMEOUT					= 258,
			WAIT_ABANDONED_0				= 128,
			INFINITE						= -1,
			EVENT_SET						= 3,
			EVENT_RESET						= 2
		}

		/// <summary>
		/// Owns a native event handle from creation until Dispose; Dispose may be called more than
		/// once because the handle is zeroed after closing.
		/// </summary>
		public class W32Event:IDisposable
		{
			IntPtr m_iphEvent = SymbolMarshal.NULL;
			/// <summary>
			/// Constructor to create an event
			/// </summary>
			/// <param name="bManualReset"></param>
			/// <param name="InitialState"></param>
			public W32Event(bool bManualReset, bool InitialState)
			{
				InitializeEvent(bManualReset, InitialState, null);
			}

			/// <summary>
			/// Constructor to create an event
			/// </summary>
			/// <param name="bManualReset"></param>
			/// <param name="InitialState"></param>
			/// <param name="sName"></param>
			public W32Event(bool bManualReset, bool InitialState, string sName)
			{
				InitializeEvent(bManualReset, InitialState, sName);
			}

			public bool SetEvent()
			{
				// EventModify returns nonzero on success, so the conversion yields true exactly
				// when the call succeeded.
				return Convert.ToBoolean(EventModify(m_iphEvent, (int)EventEnums.EVENT_SET));
			}

			public bool ResetEvent()
			{
				return Convert.ToBoolean(EventModify(m_iphEvent, (int)EventEnums.EVENT_RESET));
			}

			/// <summary>
			/// Dispose event
			/// </summary>
			public void Dispose()
			{
				// A zero handle means creation failed or Dispose already ran, and CloseHandle is
				// skipped.
				if (m_iphEvent.ToInt32() !=0)
					CloseHandle(m_iphEvent);
				m_iphEvent = SymbolMarshal.NULL;
			}

			public IntPtr Handle { get { return m_iphEvent; } }

			/// <summary>
			/// Creates event
			/// </summary>
			/// <param name="bManualReset"></param>
			/// <param name="InitialState"></param>
			/// <param name="sName"></param>
			private void InitializeEvent(bool bManualReset, bool InitialState, string sName)
			{
				// A null name creates an unnamed event; the returned handle is stored without
				// checking it for zero.
				m_iphEvent = CreateEvent(0, 
					Convert.ToUInt32(bManualReset), 
					Convert.ToUInt32(InitialState), 
					sName);
			}
		}

		/// <summary>
		/// Events
		/// </summary>
		/// <param name="clsEvent"></param>
		/// <param name="nTimeout"></param>
		/// <returns></returns>
		public static int W32WaitForSingleObject(W32Event clsEvent, int nTimeout)
		{
			return WaitForSingleObject(clsEvent.Handle,nTimeout);
		}

		public static int W32WaitForMultipleObjects(W32Event[] clsEvents, bool bWaitAll, int nTimeout)
		{
			const int MAX_PATH = 1024;
			// A fixed block of 1024 handle slots is allocated; the loop writes past it if more
			// than 1024 events are passed.
			IntPtr ipWaitArray = SymbolMarshal.AllocHGlobal(IntPtr.Size * MAX_PATH);	
			for (int i = 0; i < clsEvents.Length; i++)
			{
				// Each handle is stored in a pointer-sized slot, so slot i lies at byte offset i*IntPtr.Size.
				Marshal.WriteIntPtr(ipWaitArray, i * IntPtr.Size, clsEvents[i].Handle);
			}	
			// The return value follows the Win32 convention: WAIT_OBJECT_0 plus the index of the
			// signalled event, or WAIT_TIMEOUT.
			int nRetVal = WaitForMultipleObjects(clsEvents.Length, ipWaitArray, Convert.ToInt32(bWaitAll), nTimeout);
			SymbolMarshal.FreeHGlobal(ipWaitArray);
			return nRetVal;
		}
		#endregion 	

		#region Cursors

		// Cursor Functions

		private static bool m_bWaitCursor = false;
        [DllImport("COREDLL.dll")]
        private static extern IntPtr SetCursor(IntPtr hCursor);
		[DllImport("COREDLL.dll")]
		private static extern IntPtr LoadCursor(IntPtr hInstance, IntPtr idCursor);

	    public static bool WaitCursor
	    {
	        get
	        {
	            return m_bWaitCursor;
	        }
	        set
	        {
	            // The cursor is only touched when the state changes, so setting the same value
	            // twice makes no native call.
	            if (m_bWaitCursor != value)
	            {
                    if (value)
                    {
                        SetCursor(LoadCursor(IntPtr.Zero, (IntPtr)32514));
                    }
                    else
                    {
         
                        // Setting a null cursor removes the cursor image instead of restoring an
                        // arrow.
                        SetCursor(IntPtr.Zero);

                    }

	                m_bWaitCursor = value;
	            }
	        }
	    }
		#endregion
		

		public static string W32GetLastError()
		{
            // The error is formatted as uppercase hexadecimal with no prefix, so 87 reads "57".
            return GetLastError().ToString("X");
		}

		public static int W32GetLastErrorCode()
		{
            uint err = GetLastError();
            // The cast keeps the bit pattern, so codes with the high bit set come out negative.
            return (int)err;
		}

		[DllImport("COREDLL.dll")]
        private static extern uint GetLastError();
	}
}
