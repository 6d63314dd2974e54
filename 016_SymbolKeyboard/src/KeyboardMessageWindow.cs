using Microsoft.WindowsCE.Forms;
using Symbol.Marshaller;

namespace Symbol.Keyboard
{
	/// <summary>
	/// Message window that forwards keyboard notifications.
	/// </summary>
	internal class KeyboardMessageWindow:MessageWindow1
	{
		/// <summary>
		/// Message id plus wParam and lParam, passed on as unsigned values.
		/// </summary>
		public delegate void MessageWindowNotify(int nMsg, uint uWParam, uint uLParam);

        #region Const
		// Keyboard notification message
		public	const int UM_ALPHANOTIFY = 0x0501;
		/// <summary>
		/// These ids are handed to the driver at registration, so incoming messages must match them
		/// exactly.
		/// </summary>
		public	const int UM_KEYSTATENOTIFY = 0x0502;
		#endregion Const

		public KeyboardMessageWindow(MessageWindowNotify mwn)
		{
			m_delMWN = mwn;
		}	// Constructor


		/// <summary>
		/// Message window procedure
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// Only the two notification ids are forwarded; every message still reaches
			// base.WndProc afterwards.
			switch((int)m.Msg)
			{
				case UM_ALPHANOTIFY:
				{
					if (m_delMWN!=null)
						m_delMWN(UM_ALPHANOTIFY, (uint)m.WParam, (uint)m.LParam);

					break;
				}
				
				case UM_KEYSTATENOTIFY:
				{
					if (m_delMWN!=null)
						m_delMWN(UM_KEYSTATENOTIFY, (uint)m.WParam, (uint)m.LParam);

					break;
				}
				default:
					break;
			}
			base.WndProc(ref m);
		}	// WndProc


		/// <summary>
		/// The message notification delegate
		/// </summary>
		private MessageWindowNotify m_delMWN = null;
	}
}
