/*
 * Callback signature ComboList uses to report which row changed.
 */
using System;
namespace EltaVan
{
	public delegate void SymListNotify(Object sender, SymListEventArgs e);
}
