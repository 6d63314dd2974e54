using System;

namespace Symbol.Keyboard
{
	/// <summary>
	/// The rest of KeyPad: adding and removing event handlers without duplicates, as the core's
	/// SymbolMessageWindow does for EventHandler.
	/// </summary>
	public partial class KeyPad
	{
		/// <summary>
		/// Adds ehAdd to ehBase unless it is already there; adding null removes every handler.
		/// </summary>
		private static void AddToEventHandler(ref KeyboardEventHandler ehBase, KeyboardEventHandler ehAdd)
		{
			if (ehBase == null && ehAdd == null)
			{}
			else if (ehBase == null && ehAdd != null)
			{
				ehBase = ehAdd;
			}
			else if (ehBase != null && ehAdd != null)
			{
				foreach (KeyboardEventHandler ehTemp in ehBase.GetInvocationList())
				{
					if (ehAdd == ehTemp)
						return;
				}
				ehBase = (KeyboardEventHandler) Delegate.Combine(ehBase, ehAdd);
			}
			else
			{
				foreach (KeyboardEventHandler ehTemp in ehBase.GetInvocationList())
				{
					ehBase = (KeyboardEventHandler) Delegate.Remove(ehBase, ehTemp);
				}
			}
		}

		/// <summary>
		/// Removes ehRemove from ehBase; removing null removes every handler.
		/// </summary>
		private static void RemoveFromEventHandler(ref KeyboardEventHandler ehBase, KeyboardEventHandler ehRemove)
		{
			if (ehBase == null)
			{
				return;
			}
			foreach (KeyboardEventHandler ehTemp in ehBase.GetInvocationList())
			{
				if (ehRemove == null || ehRemove == ehTemp)
				{
					ehBase = (KeyboardEventHandler) Delegate.Remove(ehBase, ehTemp);
				}
			}
		}
	}
}
