using System;

namespace Symbol.Keyboard
{
	public class KeyboardEventArgs:EventArgs
	{
		/// <summary>
		/// wParam carries KeyStates bits and lParam the active modifier.
		/// </summary>
		public KeyboardEventArgs(int wParam, int lParam)
		{
			// A zero key state is replaced by KEYSTATE_UNSHIFT, so KeyState is never 0.
			m_nKeyState = wParam;

			// if wparam is uninitialized use default.
			if(m_nKeyState == 0)
				m_nKeyState = KeyStates.KEYSTATE_UNSHIFT;

			m_nActiveModifier = lParam;
		}	// Constructor


		/// <summary>
		/// get the key state
		/// </summary>
		public int KeyState
		{
			get{return m_nKeyState;}
		}	// KeyState


		/// <summary>
		/// get the Active modifier
		/// </summary>
		public int ActiveModifier
		{
			get{return m_nActiveModifier;}
		}	// ActiveModifier


		private int m_nKeyState;

		private int m_nActiveModifier;
	}
}
