using System;
using System.Collections;
using Microsoft.WindowsCE.Forms;

namespace Symbol.Marshaller
{
	public class MessageWindow1: MessageWindow
	{
		public MessageWindow1(){}
	}
	public class SymbolMessageWindow: MessageWindow1
	{
		public const int UM_NOTIFY = 0x0501;

		public delegate void MessageWindowNotify(EventArgs e);

		private Queue m_EventQ = null;
		private MessageWindowNotify m_delMWN = null;
		
		public SymbolMessageWindow(MessageWindowNotify mwn)
		{
			m_EventQ = new Queue();
			m_delMWN = mwn;
		}

		public void DoNotify(object o)
		{
			lock(m_EventQ)
			{
				m_EventQ.Enqueue(o);
				// The item is queued before the message is posted and both happen under the lock,
				// so the window thread always finds the item when UM_NOTIFY arrives.
				Win32.PostMessage(Hwnd, UM_NOTIFY, SymbolMarshal.NULL, SymbolMarshal.NULL);
			}
		}

		public object GetNextObject()
		{
			object o;
			lock(m_EventQ)
			{
				// Throws InvalidOperationException when the queue is empty;
				// Reader.GetNextReaderData turns that into null.
				o = m_EventQ.Dequeue();
			}
			return o;
		}

		/// <summary>
		/// Adds new event notification object to an existing eventhandler.
		/// The combination of ehBase and ehAdd.
		/// </summary>
		/// <param name="ehBase">The base object to be added to. If null, ehAdd is assigned to it without combining.</param>
		/// <param name="ehAdd">The secondary object to be added. If null, all handlers are removed from ehBase.</param>
		public static void AddToEventHandler(ref EventHandler ehBase, EventHandler ehAdd)
		{
			if(ehBase == null && ehAdd == null)
				return;
			else if(ehBase == null && ehAdd != null)
			{
				ehBase = ehAdd;
				return;
			}
			else if(ehBase != null && ehAdd != null)
			{
				Delegate[] oldlist = ehBase.GetInvocationList();
				foreach(Delegate de in oldlist)
				{
					EventHandler eh = (EventHandler)de;
					// A handler already on the list is not added twice.
					if(ehAdd == eh) return;
				}
				ehBase = (EventHandler)Delegate.Combine(ehBase, ehAdd);
				return;
			}
			else if(ehBase != null && ehAdd == null)
			{
				// A null ehAdd strips every handler from ehBase, leaving it null.
				Delegate[] oldlist = ehBase.GetInvocationList();
				foreach(Delegate de in oldlist)
				{
					EventHandler eh = (EventHandler)de;
					ehBase = (EventHandler)Delegate.Remove(ehBase, eh);
				}
				return ;
			}
		}
		/// <summary>
		/// Removes notification object from existing eventhandler. If it is not
		/// on the list, no work is done.
		/// </summary>
		public static void RemoveFromEventHandler(ref EventHandler ehBase, EventHandler ehRemove)
		{
			if(ehBase == null && ehRemove == null)
				return;
			else if(ehBase == null && ehRemove != null)
				return;
			else if (ehBase != null && ehRemove != null)
			{
				Delegate[] oldlist = ehBase.GetInvocationList();
				foreach(Delegate de in oldlist)
				{
					EventHandler eh = (EventHandler)de;
					if(ehRemove == eh)
						ehBase = (EventHandler)Delegate.Remove(ehBase, eh);
				}
				return;
			}
			else if(ehBase != null && ehRemove == null)
			{
				// A null ehRemove strips every handler from ehBase, leaving it null.
				Delegate[] oldlist = ehBase.GetInvocationList();
				foreach(Delegate de in oldlist)
				{
					EventHandler eh = (EventHandler)de;
					ehBase = (EventHandler)Delegate.Remove(ehBase, eh);
				}
				return;
			}
		}

		protected override void WndProc(ref Message msg)
		{	
			object o;
			switch(msg.Msg)
			{
				case UM_NOTIFY:
				{
					// The lock is held while the handler runs, so GetNextObject calls from the
					// handler on this thread re-enter it without blocking.
					lock(m_EventQ)
					{
                        try
                        {
                            // Peek throws on an empty queue; the empty catch swallows that and any
                            // handler exception.
                            o = m_EventQ.Peek();
                            int nCount = m_EventQ.Count;
                            if(m_delMWN != null)m_delMWN(EventArgs.Empty);
                            // The handler may already have drained the item through GetNextObject,
                            // so the head is dequeued only if the queue still holds as many items,
                            // preventing a second removal.
                            if(!(m_EventQ.Count == 0) && m_EventQ.Count == nCount)
                                m_EventQ.Dequeue();
                        }
                        catch
                        {}
					}
				}
				break;	
			}

			base.WndProc (ref msg);			
		}
	}
}
