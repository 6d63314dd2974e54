using System;
using Symbol.Printing;

namespace Symbol.Printing
{
/// <overloads>
/// Provides data for the <c>PrintPage</c> event.
/// </overloads>
/// <summary>
/// A <c>PrintPageEventArgs</c> object is created, setting its <c>SymbolGraphics</c> property
/// to the <c>SymbolGraphics</c> instance to use to render the printed content.
/// </summary>
	public class PrintPageEventArgs : EventArgs
	{
		private readonly SymbolGraphics m_clsSymbolGraphics;
		private bool m_bCancel;
		private bool m_bHasMorePages;
		/// <summary>
		/// Cancel and HasMorePages start false. Print resets them before each page anyway.
		/// </summary>
		public PrintPageEventArgs(SymbolGraphics symbolGraphics)
		{
			m_clsSymbolGraphics = symbolGraphics;
		}
		/// <summary>
		/// Gets an instance of the <c>SymbolGraphics</c> belongs to the object
		/// </summary>
		public SymbolGraphics SymbolGraphics
		{
			get{ return m_clsSymbolGraphics;}
		}
		/// <summary>
		/// Gets or sets whether the print job should be canceled
		/// </summary>
		public bool Cancel 
		{
			get { return m_bCancel; }
			set { m_bCancel = value;}
		}
		/// <summary>
		/// Gets or sets whether an additional page should be printed.
		/// </summary>
		public bool HasMorePages
		{
			get { return m_bHasMorePages; }
			set { m_bHasMorePages = value; }
		}
	}
}
