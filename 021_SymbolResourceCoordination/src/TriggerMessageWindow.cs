/*
 * A window that receives the two trigger messages Trigger registers against its Hwnd and forwards
 * them to the callback given at construction. Trigger passes DoStageNotify, which splits on
 * UM_NOTIFY1 or UM_NOTIFY2 to raise Stage1Notify or Stage2Notify.
 */
using System;
using Symbol.Marshaller;
using Microsoft.WindowsCE.Forms;



namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// A custom window that we use to pick up Trigger messages and call a handler.
	/// </summary>
	internal class TriggerMessageWindow: MessageWindow1
	{
		public const int UM_NOTIFY1 = 0x501;
		public const int UM_NOTIFY2 = 0x502;

		public delegate void MessageWindowNotify(Int32 nMsg,
												 UInt32 uWParam,
												 UInt32 uLParam);
		private MessageWindowNotify m_delMWN = null;


		public TriggerMessageWindow(MessageWindowNotify mwn)
		{
			m_delMWN = mwn;
		}

		protected override void WndProc(ref Message m)
		{	
			switch( m.Msg )
			{
				case UM_NOTIFY1:
					// The callback receives WParam second and LParam third, which DoStageNotify
					// takes as curStatus and prevStatus. The Int32-then-UInt32 cast keeps the bit
					// pattern, so a negative value arrives as a large unsigned one.
					if( m_delMWN != null )
						m_delMWN(UM_NOTIFY1, (UInt32)(Int32)m.WParam, (UInt32)(Int32)m.LParam);
					break;
				case UM_NOTIFY2:
					if( m_delMWN != null )
						m_delMWN(UM_NOTIFY2, (UInt32)(Int32)m.WParam, (UInt32)(Int32)m.LParam);
					break;
				default:
					break;
			}

			// Every message, whether forwarded or not, still goes to base.WndProc.
			base.WndProc(ref m);
		}
	}
}
