/*
 * Wraps native keyboard-driver, display and configuration entry points in static methods that
 * KeyPad calls, turning each native status into a return value or an exception. The keybddr.Dll
 * wrappers treat a zero return as failure, while the DispAPI32 key-light wrappers treat nonzero as
 * failure and pass that code on in an OperationFailureException. A missing entry point surfaces as
 * MissingMethodException: the alpha-mode wrappers rethrow it unchanged so KeyPad can fall back to
 * key-state calls, while the notification and mapping wrappers wrap it in a plain Exception.
 * Key-light mode and timeout are written as a pair, so each setter first reads the current pair to
 * keep the half it does not change.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Keyboard
{
	internal class Marshal
	{
        #region extern
		/// <summary>
		/// GetAlphaMode returns the mode itself, nonzero meaning alpha; the other keybddr.Dll
		/// imports return a status that the wrappers below read as failure when zero.
		/// </summary>
		[DllImport("keybddr.Dll", EntryPoint="GetAlphaMode")]
		private	static	extern	uint	GetAlphaMode();

		[DllImport("keybddr.Dll", EntryPoint="GetKeyLiteMode")]
		private	static extern uint GetKeyLiteMode( ref uint lpdwKeyLiteMode );

		[DllImport("keybddr.Dll", EntryPoint="GetKeyLiteTimeout" )]
		private	static extern uint GetKeyLiteTimeout( ref uint lpdwKeyLiteTimeout );

		[DllImport("keybddr.Dll", EntryPoint="RegisterKeyboardNotification")]
		private	static extern uint RegisterKeyboardNotification(IntPtr hWnd, uint Msg);

		[DllImport("keybddr.Dll", EntryPoint="RegisterKeyStateNotification")]
		private	static extern uint RegisterKeyStateNotification(IntPtr hWnd, uint Msg);

		[DllImport("keybddr.Dll", EntryPoint="SetAlphaMode")]
		private	static extern uint SetAlphaMode(uint dwMode);

		[DllImport("keybddr.Dll", EntryPoint="SetKeyLiteMode")]
		private	static extern uint SetKeyLiteMode(uint dwKeyLiteMode);

		[DllImport("keybddr.Dll", EntryPoint="SetKeyLiteTimeout")]
		private	static extern uint SetKeyLiteTimeout(uint dwKeyLiteTimeout);

		/// <summary>
		/// bUpdateRegistry is a uint here, so the public SetKeyState wrapper maps true to 1 and
		/// false to 0.
		/// </summary>
		[DllImport("keybddr.Dll", EntryPoint="SetKeyState")]
		private	static extern uint SetKeyState(uint dwState, uint dwActiveModifier, uint bUpdateRegistry);

		[DllImport("keybddr.Dll", EntryPoint="SetMappingTable")]
		private	static extern uint SetMappingTable(string szFileName, uint bUpdateRegistry);

		[DllImport("keybddr.Dll", EntryPoint="SetMultiMappingTable")]
		private	static extern uint SetMultiMappingTable(string szFileName, uint bUpdateRegistry);

		[DllImport("keybddr.Dll", EntryPoint="UnregisterKeyStateNotification")]
		private	static extern uint UnregisterKeyStateNotification(IntPtr hWnd);

		[DllImport("keybddr.Dll", EntryPoint="UnregisterKeyboardNotification")]
		private	static extern uint UnregisterKeyboardNotification(IntPtr hWnd);

		/// <summary>
		/// Both RCM libraries export RCM_GetConfigurationData; separate managed names with explicit
		/// EntryPoint values let each one bind to its own DLL.
		/// </summary>
		[DllImport("RcmAPI32.dll", EntryPoint="RCM_GetConfigurationData")]
		private static extern UInt32 RCM_GetConfigurationData(UInt32 dwConfigType, ref UInt32 lpdwConfigData);

		[DllImport("Rcm2API32.dll", EntryPoint="RCM_GetConfigurationData")]
		private static extern UInt32 RCM2_GetConfigurationData(UInt32 dwConfigType, ref UInt32 lpdwConfigData);


		[DllImport("Rcm2API32.dll", EntryPoint="RCM_Open")]
		private static extern UInt32 RCM2_Open();

		[DllImport("Rcm2API32.dll", EntryPoint="RCM_Close")]
		private static extern UInt32 RCM2_Close();

		/// <summary>
		/// Both display calls return zero on success, and state and timeout always travel together,
		/// which is why the setters read before they write.
		/// </summary>
		[DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetKeyLiteInfo")]
		private static extern UInt32 DISPLAY_GetKeyLiteInfo(ref UInt32 dwKeyLiteState, ref UInt32 dwKeyLiteTimeout);

		[DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_SetKeyLiteInfo")]
		private static extern UInt32 DISPLAY_SetKeyLiteInfo(UInt32 dwKeyLiteState, UInt32 dwKeyLiteTimeout);

		[DllImport("CoreDll.dll")]
		private	static extern	Int16 GetKeyState(int nVirtKey);

		#endregion extern

        #region class methodds

		public static bool IsAlphaMode()
		{
			uint uiResult;

			// The first catch lets MissingMethodException reach KeyPad.AlphaMode unchanged, since
			// that exception is what triggers its NumLock-based fallback; without it the general
			// catch would absorb it.
			try
			{
				uiResult = GetAlphaMode();
			}
			catch(MissingMethodException e)
			{
				// this exception will bubble up
				throw e;
			}
			catch(Exception e)
			{
				// Other failures are rethrown as a plain Exception carrying only the original
				// message text.
				throw new Exception("GetAlphaMode failed - " + e.Message);
			}

			// A nonzero driver result means alpha mode is on.
			return (uiResult != 0);
		}	// IsAlphaMode


		public static void SetAlphaMode(bool AlphaOn)
		{
			uint	uiResult;
			try
			{
				uiResult = SetAlphaMode(AlphaOn?(uint)1:(uint)0);
			}
			catch(MissingMethodException e)
			{
				// this exception will bubble up
				throw e;
			}
			catch(Exception e)
			{
				throw new Exception("SetAlphaMode failed - " + e.Message);
			}

			// Unlike IsAlphaMode, the result here is a status: zero means the driver refused the
			// change.
			if(uiResult == 0) 
			{
				throw new Exception("SetAlphaMode failed");
			}
		}	// SetAlphaMode





		public static KeyLiteStates GetKeyLiteMode()
		{
			UInt32	uiResult;

			UInt32	dwTimeout = 0;
			UInt32	dwState = 0;

			try
			{
				uiResult = DISPLAY_GetKeyLiteInfo(ref dwState, ref dwTimeout);
			}
			catch(Exception e)
			{
				throw new Exception("GetKeyLiteInfo failed.", e);
			}

			// A nonzero result is the driver's failure code, carried in the exception.
			if (uiResult != 0)
			{
				throw new OperationFailureException("GetKeyLiteInfo failed.", (int) uiResult);
			}

			// The cast does not check range, so a driver state outside KeyLiteStates comes back as
			// an undefined enum value.
			return (KeyLiteStates)dwState;
		}	// GetKeyLiteMode()


		public static void SetKeyLiteMode(KeyLiteStates state)
		{
			uint uiResult;
			UInt32	dwState;
			UInt32	dwTimeout=0;
			UInt32  dwKeyLight=0;
			try
			{
				// Reading first keeps the current timeout and changes only the state: with a
				// device timeout of 30, SetKeyLiteMode(KeyLite_State_On) writes the pair (1, 30).
				uiResult = DISPLAY_GetKeyLiteInfo(ref dwKeyLight, ref dwTimeout);
				// If the read fails, the write is skipped and uiResult keeps the read's failure
				// code for the check below.
				if(uiResult == 0)
				{
					dwState = (UInt32)state;
			
					uiResult = DISPLAY_SetKeyLiteInfo(dwState, (UInt32)dwTimeout);
				}
			}
			catch(Exception e)
			{
				throw new Exception("SetKeyLiteMode failed.", e);
			}

			// if the first result has been set by the set call, things are wrong
			if (uiResult != 0)
			{
				throw new OperationFailureException("SetKeyLiteMode failed.", (int) uiResult);
			}
		}	// SetKeyLiteMode()


		public static uint GetKeyLiteTimer()
		{
			UInt32	uiResult;
			UInt32	dwTimeout = 0;
			UInt32	dwState = 0;

			try
			{
				uiResult = DISPLAY_GetKeyLiteInfo(ref dwState, ref dwTimeout);
			}
			catch(Exception e)
			{
				throw new Exception("GetKeyLiteInfo failed.", e);
			}

			if (uiResult != 0)
			{
				throw new OperationFailureException("GetKeyLiteInfo failed.", (int) uiResult);
			}

			// The state read alongside is discarded; only the timeout value is returned.
			return dwTimeout;
		}	// GetKeyLiteTimer()


		public static void SetKeyLiteTimer(UInt32 timeout)
		{
			uint uiResult;
			UInt32	dwState;
			UInt32	dwTimeout=0;
			UInt32  dwKeyLight=0;

			try
			{
				uiResult = DISPLAY_GetKeyLiteInfo(ref dwKeyLight, ref dwTimeout);
				if(uiResult == 0)
				{
					// Writing back the state just read keeps the key-light mode as it was and
					// replaces only the timeout.
					dwState = dwKeyLight;
					uiResult = DISPLAY_SetKeyLiteInfo(dwState, (UInt32)timeout);
				}
			}
			catch(Exception e)
			{
				throw new Exception("SetKeyLiteTimer failed.", e);
			}

			// if the first result has been set by the set call, things are wrong
			if (uiResult != 0)
			{
				throw new OperationFailureException("SetKeyLiteTimer failed.", (int) uiResult);
			}
		}	// SetKeyLiteTimer()


		public static void RegisterKeyboardNotify(IntPtr hWnd, uint uMsg)
		{
			uint	uiResult;

			try
			{
				uiResult = RegisterKeyboardNotification(hWnd, uMsg);
			}
			catch(MissingMethodException e)
			{
				// A missing entry point is reported as unsupported in a plain Exception, which
				// KeyPad's AlphaNotify add accessor lets propagate before any handler is stored.
				throw new Exception("Keyboard notification is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("RegisterKeyboardNotication failed - " + e.Message, e);
			}
			if (uiResult == 0)
			{
				// The driver gives no error code, so -1 is passed as the code.
				throw new OperationFailureException("RegisterKeyboardNotication failed", -1);
			}
		}	// RegisterKeyboardNotify


		public static void UnregisterKeyboardNotify(IntPtr hWnd)
		{
			uint	uiResult;

			try
			{
				uiResult = UnregisterKeyboardNotification(hWnd);
			}
			catch(MissingMethodException e)
			{
				throw new Exception("Keyboard notification is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("UnregisterKeyboardNotication failed - " + e.Message, e);
			}

			if (uiResult == 0)
			{
				throw new OperationFailureException("UnregisterKeyboardNotication failed", -1);
			}
		}	// UnregisterKeyboardNotify


		public static void RegisterKeyStateNotify(IntPtr hWnd, uint uMsg)
		{
			uint	uiResult;

			try
			{
				// KeyPad's constructor calls this once with its message window, so a failure here
				// makes constructing a KeyPad throw.
				uiResult = RegisterKeyStateNotification(hWnd, uMsg);
			}
			catch(MissingMethodException e)
			{
				throw new Exception("KeyState notification is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("RegisterKeyStateNotication failed - " + e.Message, e);
			}

			if (uiResult == 0)
			{
				throw new OperationFailureException("RegisterKeyStateNotication failed", -1);
			}
		}	// RegisterKeyStateNotify


		public static void UnregisterKeyStateNotify(IntPtr hWnd)
		{
			uint	uiResult;

			try
			{
				// Reached from KeyPad's Dispose while key-state handlers remain; its exceptions
				// are swallowed there.
				uiResult = UnregisterKeyStateNotification(hWnd);
			}
			catch(MissingMethodException e)
			{
				throw new Exception("KeyState notification is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("UnregisterKeyStateNotication failed - " + e.Message, e);
			}

			if (uiResult == 0)
			{
				throw new OperationFailureException("UnregisterKeyStateNotication failed", -1);
			}
		}	// UnregisterKeyStateNotify


		public static void SetKeyState(uint uState, uint uActiveModifier, bool bUpdateRegistry)
		{
			uint	uiResult;

			try
			{
				// The bool becomes 1 or 0 for the native uint parameter.
				uiResult = SetKeyState(uState, uActiveModifier, bUpdateRegistry?(uint)1:(uint)0);
			}
			catch(Exception e)
			{
				throw new Exception("SetKeyState failed - " + e.Message, e);
			}

			if (uiResult == 0)
			{
				throw new OperationFailureException("SetKeyState failed", -1);
			}
		}	// SetKeyState


		public static void SetKBMappingTable(string szFileName, uint bUpdateRegistry)
		{
			uint uiRetCode;

			//attempt to set mapping table
			try
			{
				// bUpdateRegistry is passed straight through, so any nonzero value reaches the
				// driver as is.
				uiRetCode = SetMappingTable(szFileName, bUpdateRegistry);
			}
			catch(MissingMethodException e)
			{
				throw new Exception("SetMappingTable is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("SetMappingTable failed - " + e.Message, e);
			}

			if (uiRetCode == 0)
			{
				throw new OperationFailureException("SetMappingTable failed", -1);
			}
		}	// SetKBMappingTable


		public static void SetKBMultiMappingTable(string sFileName, uint bUpdateRegistry)
		{
			uint retCode;

			//attempt to set mapping table
			try
			{
				// Same pattern as SetKBMappingTable, calling the multi-table entry point instead.
				retCode = SetMultiMappingTable(sFileName, bUpdateRegistry);
			}
			catch(MissingMethodException e)
			{
				throw new Exception("SetMultiMappingTable is not supported.", e);
			}
			catch(Exception e)
			{
				throw new Exception("SetMultiMappingTable failed - " + e.Message, e);
			}
			if (retCode == 0) 
			{
				throw new OperationFailureException("SetMultiMappingTable failed", -1);
			}
		}	// SetKBMultiMappingTable


		/// <summary>
		/// Checks the registry first and asks the RCM configuration API only when that yields zero;
		/// true means some nonzero presence value was found.
		/// </summary>
		public static bool IsKeyboardAvailable()
		{
			IntPtr retKey = SymbolMarshal.NULL;
			int retCode;
			uint dwRCM = 0;
			bool useRCM2 = true;

			// check registry in new marshal area
			retCode = Win32.W32RegOpenKey(new IntPtr(-2147483646), "Software\\Symbol\\Keyboard\\Settings", 0, 0, out retKey);
			// A zero return from the open means success; a failed open leaves dwRCM at 0 so the
			// RCM path runs.
			if (retCode==0)
			{
				string pszValue="KeyboardPresent";
				int dwData=0;

				retCode = Win32.W32RegQueryDword(retKey, pszValue, out dwData);
				dwRCM = (uint)dwData;

				// A failed query discards whatever dwData held, again sending control to the RCM
				// path.
				if (retCode != 0)
					dwRCM = 0;

				Win32.W32RegCloseKey(retKey);
			}

			// if not found, try RCM*API32.dll
			if (dwRCM==0)	
			{
				try
				{
					// determine which RCM API library is installed
					RCM2_Open();
				}
				catch(MissingMethodException)
				{
					// Only a MissingMethodException switches to the older RcmAPI32 library; after
					// a successful RCM2_Open the read is followed by RCM2_Close.
					useRCM2 = false;
				}

				// Any failure while reading is swallowed, leaving dwRCM at 0 and the result false.
				try
				{
					if (useRCM2)
					{
						RCM2_GetConfigurationData(2, ref dwRCM);
						RCM2_Close();
					}
					else
					{
						RCM_GetConfigurationData(2, ref dwRCM);
					}
				}
				catch
				{
				}
			}

			return (dwRCM != 0);
		}	// IsKeyboardAvailable


		/// <summary> 
        /// Attempts to determine if the key KeyState is pressed 
		/// </summary> 
        /// <param name="nVirtualKey">Virtual key to be tested</param>
		/// <returns>True if the key KeyState is pressed, false otherwise.</returns> 
		public static bool IsKeyOn(int nVirtualKey)
		{
			// Because the toggle bit also counts, IsKeyOn(VK_NUMLOCK) is true while NumLock is
			// locked even when the key is not held.
			return (GetKeyState(nVirtualKey) != 0);
		}
        #endregion class methodds     
	}
}
