using System;
using System.Collections;

namespace Symbol.Marshaller
{
	/// <summary>
	/// Message window that queues notices and signals their arrival through a window message.
	/// </summary>
	public class SymbolMessageWindow : MessageWindow1
	{
		/// <summary>
		/// Used to notify handlers that messages are available and should be retrieved by the
		/// application.
		/// </summary>
		public const int UM_NOTIFY = 0x0501;

		/// <summary>
		/// Notify to indicate message available.
		/// </summary>
		/// <param name="e">Usually <see cref="EventArgs.Empty">EventArgs.Empty</see>.</param>
		public delegate void MessageWindowNotify (EventArgs e);

		/// <summary>
		/// Manages all messages received in the message loop.
		/// </summary>
		private Queue m_EventQ = null;
		/// <summary>
		/// Function delegate to invoke when new message arrives.
		/// </summary>
		private MessageWindowNotify m_delMWN = null;
		/// <summary>
		/// Constructs a new symbol message window.
		/// </summary>
		/// <param name="mwn">Delegate function to use for message receipt notification.</param>
		public SymbolMessageWindow (MessageWindowNotify mwn) : base ()
		{
			m_EventQ = new Queue ();
			m_delMWN = mwn;
		}
		
		/// <summary>
		/// Notifies the application that notced is available to be retrieved via GetNextObject.
		/// </summary>
		/// <param name="o">Object containing notice.  Stored in an internal Queue object and
		/// retrieved using GetNextObject.  The intended for this parameter is usually
		/// <see cref="EventArgs.Empty">EventArgs.Empty</see>.</param>
		public void DoNotify (Object o)
		{
			// The enqueue and the post happen under one lock, so WndProc cannot see the message
			// before its object is in the queue.
			lock (m_EventQ)
			{
				m_EventQ.Enqueue (o);
				Win32.PostMessage (Hwnd, UM_NOTIFY, SymbolMarshal.NULL, SymbolMarshal.NULL);
			}
		}

		/// <summary>
		/// Retrieves the next available notice presumably queued by DoNotify.
		/// </summary>
		/// <returns>Object version of notification.  Usually <see cref="EventArgs.Empty">EventArgs.Empty</see>.</returns>
		public object GetNextObject ()
		{
			object o;

			lock (m_EventQ)
			{
				o = m_EventQ.Dequeue ();
			}		
			
			return o;
		}

		/// <summary>
		/// Adds delegates to event handlers.
		/// </summary>
		/// <param name="ehBase">The base event handler or null to start a new one.</param>
		/// <param name="ehAdd">The event handler to add to the base.</param>
		static public void AddToEventHandler (ref EventHandler ehBase, EventHandler ehAdd)
		{
			if (ehBase == null && ehAdd == null)
			{}
			else if (ehBase == null && ehAdd != null)
			{
				ehBase = ehAdd;
			}
			else if (ehBase != null && ehAdd != null)
			{
				Delegate[] ehDelegates;
				ehDelegates = ehBase.GetInvocationList ();

				// A handler that is already present is not added twice.
				foreach (EventHandler ehTemp in ehDelegates)
				{
					if (ehAdd == ehTemp)
						return;
				}
				ehBase = (EventHandler) Delegate.Combine (ehBase, ehAdd);
			}
			else if (ehBase != null && ehAdd == null)
			{
				Delegate[] ehDelegates;
				ehDelegates = ehBase.GetInvocationList ();
				foreach (EventHandler ehTemp in ehDelegates)
				{
					ehBase = (EventHandler) Delegate.Remove (ehBase, ehTemp);
				}
			}
		}

		/// <summary>
		/// Removes delegates from event handlers.
		/// </summary>
		/// <param name="ehBase">The base event handler.</param>
		/// <param name="ehRemove">The event handler to remove from the base.</param>
		static public void RemoveFromEventHandler (ref EventHandler ehBase, EventHandler ehRemove)
		{
			if (ehBase == null && ehRemove == null)
			{}
			else if (ehBase == null && ehRemove != null)
			{
				return;
			}
			else if (ehBase != null && ehRemove != null)
			{
				Delegate[] ehDelegates;
				ehDelegates = ehBase.GetInvocationList ();
				foreach (EventHandler ehTemp in ehDelegates)
				{
					if (ehRemove == ehTemp)
					{
						ehBase = (EventHandler) Delegate.Remove (ehBase, ehTemp);
					}
				}
			}
			else if (ehBase != null && ehRemove == null)
			{
				Delegate[] ehDelegates;
				ehDelegates = ehBase.GetInvocationList ();
				foreach (EventHandler ehTemp in ehDelegates)
				{
					ehBase = (EventHandler) Delegate.Remove (ehBase, ehTemp);
				}
			}
		}

		/// <summary>
		/// Used to handle Window messages.
		/// </summary>
		/// <param name="msg">Message to handle next in queue.</param>
		protected override void WndProc (ref Microsoft.WindowsCE.Forms.Message msg)
		{
			object o;
			switch (msg.Msg)
			{
				case UM_NOTIFY:
					
					// The lock is reentrant on the UI thread, so the notify handler can call
					// GetNextObject while it is held. Other threads calling DoNotify wait until
					// the handler returns.
					lock (m_EventQ)
					{
						// Try to handle this event.  If something goes wrong, trash
						// the event.
						try
						{				
							// peek at the message that is about to be processed
							o = m_EventQ.Peek ();
							int nCount = m_EventQ.Count;

							if (m_delMWN != null)
							{
								m_delMWN (EventArgs.Empty);
							}
							// Since messages are processed asynchronously, it is
							// possible the queue's been emptied of old messages
							// which are no longer in the queue.  Do not dequeue
							// if that is case.
							if (m_EventQ.Count != 0)
								// Only remove the message if it has not been handled yet.
								if (m_EventQ.Count == nCount)
									m_EventQ.Dequeue ();
						}
						catch
						{}
					}
					break;
				default:
					break;
			}
			base.WndProc (ref msg);
		}
	}//class SymbolMessageWindow
}
