using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using Symbol.Marshaller;

namespace Symbol.Keyboard
{
	// Key State Constants
	public struct KeyStates
	{
		public const int KEYSTATE_UNSHIFT	= 0x0001;
		public const int KEYSTATE_SHIFT		= 0x0002;
		public const int KEYSTATE_CTRL		= 0x0004;
		public const int KEYSTATE_ALT		= 0x0008;
		public const int KEYSTATE_UNDEF		= 0x0010;
		public const int KEYSTATE_NUMLOCK	= 0x0020;
		public const int KEYSTATE_CAPSLOCK	= 0x0040;
		public const int KEYSTATE_FUNC		= 0x0080;
	}

	// KeyLite state and event
	public enum KeyLiteStates : int
	{
		KeyLite_State_Off			= 0x0000,
		KeyLite_State_On			= 0x0001,
		KeyLite_State_TrackBackLight= 0x0002,
		KeyLite_State_Timeout		= 0x0003,
	}

	/// <summary>
	/// The KeyPad class control key states, keyboard backlight, 
	/// alpha notification and key state notification events.
	/// </summary>
	public partial class KeyPad:IDisposable 
	{
		private Version m_clsVersion;

		// Virtual key 
		private const int VK_NUMLOCK = 0x90;
		private const int VK_SHIFT = 0x10;
		private const int VK_CAPITAL = 0x14;
		private const int VK_MENU = 0x12; //ALT = VK_MENU, VK_LMENU, VK_RMENU
		private const int VK_CONTROL = 0x11; //CTRL = VK_CONTROL, VK_LCONTROL, VK_RCONTROL
        
		/// <summary>
		/// Constructor
		/// </summary>
		public KeyPad()
		{
			// Construction fails outright unless the registry flag or the configuration API
			// reports a keypad, so an instance never exists without one.
			if (!global::Symbol.Keyboard.Marshal.IsKeyboardAvailable())
				throw new Exception("Keyboard is not available!");

			m_clsVersion = new Version();
			m_eAlphaNotify = null ;

			// Attached to the field directly, before any application handler, so the cached
			// modifier flags follow every key state notification for the object's lifetime.
			m_eKeyStateNotify += new KeyboardEventHandler(OnKeyStateChange);

			// Seeds the cached flags, because no notification has arrived yet and AlphaMode's
			// fallbacks read m_bNumLock and m_bCapital.
			CheckKeyState();

			// The window must exist before registering, since its handle is where the driver posts
			// the notification messages.
			m_clsMessageWindow = new KeyboardMessageWindow(new KeyboardMessageWindow.MessageWindowNotify(DoKeyboardNotify));

			// register key state notify
			global::Symbol.Keyboard.Marshal.RegisterKeyStateNotify(m_clsMessageWindow.Hwnd, (uint) KeyboardMessageWindow.UM_KEYSTATENOTIFY);

		}	// Constructor


		/// <summary>
		/// Destructor
		/// </summary>
		~KeyPad()
		{
			Dispose(false);
		}

        
		/// <summary> 
		/// Chooses which layout to send to the input panel – numeric or alphabetic. 
		/// </summary>
		private bool m_bAlpha;


		/// <summary>
		/// get/set alpha mode to on/off
		/// </summary>
		public bool AlphaMode
		{
			get
			{
				try
				{
					m_bAlpha = global::Symbol.Keyboard.Marshal.IsAlphaMode();
				}
				catch(MissingMethodException)
				{
					// When the driver has no GetAlphaMode export, alpha is inferred from the
					// cached NumLock flag: NumLock on means numeric.
					m_bAlpha = !m_bNumLock;		// not exact but ok
				}

				return m_bAlpha;
			}
			set
			{
				try
				{
					global::Symbol.Keyboard.Marshal.SetAlphaMode(value);
				}
				catch(MissingMethodException)
				{
					// Fallback without SetAlphaMode: alpha sends UNSHIFT (0x0001), numeric sends
					// NUMLOCK (0x0020), and a cached caps lock is kept, e.g. numeric with caps
					// gives 0x0020 | 0x0040 = 0x0060. The registry is not updated.
					int nKeyState;

					if (value)
						nKeyState = KeyStates.KEYSTATE_UNSHIFT;
					else
						nKeyState = KeyStates.KEYSTATE_NUMLOCK;

					if (m_bCapital)
						nKeyState |= KeyStates.KEYSTATE_CAPSLOCK;

					global::Symbol.Keyboard.Marshal.SetKeyState((uint)nKeyState, (uint)KeyStates.KEYSTATE_UNSHIFT, false);
				}
			}
		}	// AlphaMode


		private bool m_bNumLock;

		/// <summary>
		/// get/set keypad light mode
		/// </summary>
		public KeyLiteStates KeyLiteMode
		{
			get
			{
				return global::Symbol.Keyboard.Marshal.GetKeyLiteMode();
			}
			set
			{
				global::Symbol.Keyboard.Marshal.SetKeyLiteMode(value);
			}
		}	// KeyLiteMode


		/// <summary>
		/// get/set keypad light timeout
		/// </summary>
		public int KeyLiteTimeout
		{
			get
			{
				return (int) global::Symbol.Keyboard.Marshal.GetKeyLiteTimer();
			}
			set
			{
				global::Symbol.Keyboard.Marshal.SetKeyLiteTimer((uint) value);
			}
		}	// KeyLiteTimeout


		/// <summary>
		/// get version
		/// </summary>
		public Version Version
		{
			get { return m_clsVersion; }
		}	// Version


		/// <summary>
		/// Sets the current virtual keyboard state based on the calling application, per input.h.
		/// </summary>
		/// <param name="state">Contains flags for the system to ignore.</param>
		/// <param name="activeModifier">Active Modifier to be used with the Keyboard state.</param>
		/// <param name="updateReg">true to update registry; false otherwise.</param>
		public void SetKeyState(int state, int activeModifier, bool updateReg)
		{
			global::Symbol.Keyboard.Marshal.SetKeyState((uint)state, (uint)activeModifier, updateReg);
		}	// SetKeyState


        /// <summary>
        /// The OnAlphaNotify must be set or reset to enable/disable noitfications
        /// </summary>
		public	event KeyboardEventHandler AlphaNotify
		{
			add
			{
				// Only the first handler registers the driver notification; later handlers just
				// join the delegate.
				if (value!=null && m_eAlphaNotify==null)
				{
					// register alpha notify
					global::Symbol.Keyboard.Marshal.RegisterKeyboardNotify(m_clsMessageWindow.Hwnd, (uint) KeyboardMessageWindow.UM_ALPHANOTIFY);
				}
				AddToEventHandler (ref m_eAlphaNotify, value) ;
			}
			remove
			{
				RemoveFromEventHandler (ref m_eAlphaNotify, value) ;
				// Unregisters once the last handler is gone; the window check covers removals
				// after Dispose has cleared it.
				if (m_eAlphaNotify==null && m_clsMessageWindow != null)
				{
					global::Symbol.Keyboard.Marshal.UnregisterKeyboardNotify(m_clsMessageWindow.Hwnd);
				}
			}
		}	// AlphaNotification

        /// <summary>
        /// The OnKeyStateNotify must be set or reset to enable/disable noitfications
        /// </summary>
		public	event KeyboardEventHandler KeyStateNotify
		{
			// Key state notification stays registered from the constructor onwards, so adding or
			// removing handlers here never calls the driver.
			add		{	AddToEventHandler(ref m_eKeyStateNotify, value);}
			remove	{	RemoveFromEventHandler(ref m_eKeyStateNotify, value);	}
		}	// KeyStateNotification


		public void Dispose()
		{
			// Calls after the first do nothing.
			if(!m_bDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this); 
			}
		}


		/// <summary>
		/// disposing is false from the finalizer; the message window is then left alone and only
		/// the driver registrations are undone. Errors are swallowed so m_bDisposed is always set.
		/// </summary>
		private void Dispose(bool disposing)
		{
			try
			{
				if(null != m_eAlphaNotify)
				{
					global::Symbol.Keyboard.Marshal.UnregisterKeyboardNotify(m_clsMessageWindow.Hwnd);
					m_eAlphaNotify = null;
				}	// if
				// Normally still set by the constructor's own handler, so key state notification
				// is unregistered even if the application never subscribed.
				if(null != m_eKeyStateNotify)
				{
					global::Symbol.Keyboard.Marshal.UnregisterKeyStateNotify(m_clsMessageWindow.Hwnd);
					m_eKeyStateNotify = null;
				}	// if
				if(null != m_clsMessageWindow)
				{
					if (disposing)
					{
						m_clsMessageWindow.Dispose();
						m_clsMessageWindow = null;
					}
				}	// if
			}
			catch
			{
			}

			m_bDisposed = true;
		}	// Dispose


		#region Private

		public	delegate void	KeyboardEventHandler(object sender, KeyboardEventArgs e);


		/// <summary>
		/// wParam is forwarded as the key state bits and lParam as the active modifier; other
		/// message ids are ignored.
		/// </summary>
		private void DoKeyboardNotify(int nMsg, uint uWParam, uint uLParam)
		{
			switch(nMsg)
			{
				
				case (int) KeyboardMessageWindow.UM_ALPHANOTIFY:
				{
					if (m_eAlphaNotify!=null)
						m_eAlphaNotify.Invoke(this, new KeyboardEventArgs((int)uWParam, (int)uLParam));
					break;
				}

				case (int) KeyboardMessageWindow.UM_KEYSTATENOTIFY:
				{
					// This chain includes OnKeyStateChange from the constructor, so the cached
					// flags refresh even without application handlers.
					if (m_eKeyStateNotify!=null)
						m_eKeyStateNotify.Invoke(this, new KeyboardEventArgs((int)uWParam, (int)uLParam));
					break;
				}
				default:
					break;
			}
		}	// DoKeyboardNotify


		/// <summary>
		/// Rebuilds the KeyStates bit layout from individual virtual keys. UNSHIFT is set whenever
		/// Shift is up, so the result is never 0; e.g. NumLock plus Shift gives 0x0020 | 0x0002 =
		/// 0x0022. FUNC is not queried, so m_bFunc stays false until the first notification.
		/// </summary>
		private void CheckKeyState()
		{
			m_bNumLock = global::Symbol.Keyboard.Marshal.IsKeyOn(VK_NUMLOCK);
			m_bCapital = global::Symbol.Keyboard.Marshal.IsKeyOn(VK_CAPITAL);
			m_bControl = global::Symbol.Keyboard.Marshal.IsKeyOn(VK_CONTROL);
			m_bShift = global::Symbol.Keyboard.Marshal.IsKeyOn(VK_SHIFT);
			m_bAlt = global::Symbol.Keyboard.Marshal.IsKeyOn(VK_MENU);

			m_nKeyState = 0;

			if (m_bNumLock)
				m_nKeyState |= KeyStates.KEYSTATE_NUMLOCK;
			if (m_bCapital)
				m_nKeyState |= KeyStates.KEYSTATE_CAPSLOCK;
			if (m_bControl)
				m_nKeyState |= KeyStates.KEYSTATE_CTRL;
			if (m_bShift)
				m_nKeyState |= KeyStates.KEYSTATE_SHIFT;
			else
				m_nKeyState |= KeyStates.KEYSTATE_UNSHIFT;
			if (m_bAlt)
				m_nKeyState |= KeyStates.KEYSTATE_ALT;
		}	// CheckKeyState()


		/// <summary>
		/// Replaces every cached flag from the notified bits; a zero state has already become
		/// UNSHIFT in KeyboardEventArgs.
		/// </summary>
		private void OnKeyStateChange(object sender, KeyboardEventArgs e)
		{
			m_bNumLock = ((e.KeyState & KeyStates.KEYSTATE_NUMLOCK) != 0);
			m_bCapital = ((e.KeyState & KeyStates.KEYSTATE_CAPSLOCK) != 0);
			m_bControl = ((e.KeyState & KeyStates.KEYSTATE_CTRL) != 0);
			m_bShift = ((e.KeyState & KeyStates.KEYSTATE_SHIFT) != 0);
			m_bAlt = ((e.KeyState & KeyStates.KEYSTATE_ALT) != 0);
			m_bFunc = ((e.KeyState & KeyStates.KEYSTATE_FUNC) != 0);

			m_nKeyState = e.KeyState;

		}	// OnKeyStateChange
		#endregion Private

		/// <summary>
        /// The Alpha mode notification event.
		/// </summary>
		private	KeyboardEventHandler m_eAlphaNotify = null;

		/// <summary>
        /// Keystate notification event.
		/// </summary>
		private	KeyboardEventHandler m_eKeyStateNotify = null;

		private int m_nKeyState;
		private bool m_bShift;
		private bool m_bCapital;
		private bool m_bAlt;
		private bool m_bControl;
		private bool m_bFunc;
		private bool m_bDisposed = false;

		/// <summary>
		/// Keyboard mesasge window
		/// </summary>
		private KeyboardMessageWindow m_clsMessageWindow;
	}
}
