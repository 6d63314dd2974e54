/*
 * Draws one string into a rectangle on a printer device context, using either a System.Drawing
 * Font or a SymbolFont turned into a GDI LOGFONT. IssueCmd first has MarshalParams copy the
 * rectangle and font description into unmanaged buffers. It then creates the font, selects it for
 * the draw call, restores the old font and deletes the new one, and Dispose frees the buffers.
 * OutputToXml describes the same command without touching unmanaged memory.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;
using Symbol.Printing.Structs;

namespace Symbol.Printing
{
	internal class PrintTextCmd : PrintCmd
	{
        [DllImport("PrintAPI32.dll", CharSet = CharSet.Unicode)]
        private static extern int Print_DrawText(IntPtr hDC, String lpString, int nCount, IntPtr lpRect, uint uFormat);

        [DllImport("CoreDLL.Dll")]
        private static extern IntPtr CreateFontIndirect(IntPtr lpLogFont);

        /// <summary>
        /// Unmanaged RECT and LOGFONT buffers: zero outside an IssueCmd call, allocated by
        /// MarshalParams and freed by Dispose.
        /// </summary>
        private IntPtr m_lpRect;
		private IntPtr m_lpLogFont;
		private String m_sText;
		private RectangleF m_clsRect;
		private Font m_clsFont;
        /// <summary>
        /// Each constructor sets exactly one of m_clsFont and m_clsSymbolFont; a non-null m_clsFont
        /// decides which font path MarshalParams and OutputToXml take.
        /// </summary>
        private SymbolFont m_clsSymbolFont;
        private FormatFlags m_format;

		public PrintTextCmd(string sText, RectangleF clsRect, Font clsFont, FormatFlags format) 
            : base(clsRect)
		{
			m_clsRect = clsRect;
			m_clsFont = clsFont;
            m_clsSymbolFont = null;
			m_sText = sText;
            m_format = format;
		}

        public PrintTextCmd(string sText, RectangleF clsRect, SymbolFont clsFont, FormatFlags format)
            : base(clsRect)
        {
            m_clsRect = clsRect;
            m_clsFont = null;
            m_clsSymbolFont = clsFont;
            m_sText = sText;
            m_format = format;
        }


		private void MarshalParams()
		{
			// RECT structure -- The destination rectangle
			m_lpRect = Marshal.AllocHGlobal(16);
			// The 16 bytes hold the four 32-bit fields of a RECT, and the buffer is zeroed before
			// RectangleFToRECT fills it.
			for (int i = 0; i < 16; i++)
			{
				Marshal.WriteByte(m_lpRect, i, 0);
			}
			PrintFunctions.RectangleFToRECT(m_clsRect, m_lpRect);

			// LOGFONT structure -- attributes of the desired font
            LOGFONT clsLogFont = new LOGFONT();
            if (m_clsFont != null )
            {
                clsLogFont = setLOGFONT(m_clsFont);
            }
            else
            {
                clsLogFont = setSymbolLOGFONT(m_clsSymbolFont);
            }
			m_lpLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LOGFONT)));
            for (int i = 0; i < Marshal.SizeOf(typeof(LOGFONT)); i++)
			{
				Marshal.WriteByte(m_lpLogFont, i, 0);
			}
			// fDeleteOld is false because the freshly zeroed buffer holds no earlier structure
			// whose contents would need releasing.
			Marshal.StructureToPtr(clsLogFont, m_lpLogFont, false);
		}

        public LOGFONT setLOGFONT(Font clsFont) 
        {
            LOGFONT clsLogFont = new LOGFONT();

            // The size is passed unconverted and truncated, so a 10.5 font gives lfHeight 10; a
            // font that is not bold gets weight 0, which GDI treats as the default weight.
            clsLogFont.lfHeight = (int)clsFont.Size;
            clsLogFont.lfFaceName = clsFont.Name;
            clsLogFont.lfWeight = ((clsFont.Style & FontStyle.Bold) != 0) ? 700 : 0;
            
            clsLogFont.lfItalic = Convert.ToByte((clsFont.Style & FontStyle.Italic) != 0);
            clsLogFont.lfUnderline = Convert.ToByte((clsFont.Style & FontStyle.Underline) != 0);
            clsLogFont.lfStrikeOut = Convert.ToByte((clsFont.Style & FontStyle.Strikeout) != 0);

            return clsLogFont;
        }

        public LOGFONT setSymbolLOGFONT(SymbolFont clsFont)
        {
            LOGFONT clsLogFont = new LOGFONT();

            // A nonzero internal height or width overrides the public Height or Width: an internal
            // height of 24 with Height 20 gives lfHeight 24, while an internal height of 0 gives
            // 20.
            if (clsFont.m_nInternalHeight != 0)
                clsLogFont.lfHeight = clsFont.m_nInternalHeight;
            else
                clsLogFont.lfHeight = clsFont.Height;

            if (clsFont.m_nInternalWidth != 0)
                clsLogFont.lfWidth = clsFont.m_nInternalWidth;
            else
                clsLogFont.lfWidth = clsFont.Width;

            clsLogFont.lfWeight = clsFont.Weight;
            clsLogFont.lfFaceName = clsFont.FaceName;
            clsLogFont.lfItalic = Convert.ToByte(clsFont.Italic);
            clsLogFont.lfUnderline = Convert.ToByte(clsFont.Underline);
            clsLogFont.lfStrikeOut = Convert.ToByte(clsFont.StrikeOut);
            clsLogFont.lfPitchAndFamily = Convert.ToByte(clsFont.Family);

            return clsLogFont;
        }

		/// <summary>
		/// Issue this commend to the specified printer. 
		/// </summary>
		/// <param name="hDC">A device-context handle.</param>
		public override void IssueCmd(IntPtr hDC)
		{
			// The buffers are allocated on every call and released by Dispose in the finally
			// block, so an issued command can be issued again.
			MarshalParams();
			int nResult;
			
			// Create the desired font.
			IntPtr hFont = CreateFontIndirect(m_lpLogFont);

			// Select it into our DC.
			IntPtr hOldFont = SelectObject(hDC, hFont);
			// m_sText.Length is evaluated inside the try, so a null text fails there and is
			// rethrown as OperationFailureException with code -1; the count is in UTF-16
			// characters, matching the Unicode marshalling.
			try
			{
				// Issue the command down into Win32 code.
				nResult = Print_DrawText(hDC, m_sText, m_sText.Length, m_lpRect, (uint)m_format);
			}
			catch (Exception except)
			{
				throw new Exceptions.OperationFailureException("Print_DrawText failed: " + except.Message, -1);
			}
			finally
			{
				// Put the old font back, and delete the one we just used.
				SelectObject(hDC, hOldFont);
				// The previous font is selected back first, so hFont is no longer in use by the DC
				// when it is deleted.
				DeleteObject(hFont);

				Dispose();
			}

			// Just because the P/Invoke call ran fine doesn't mean Win32 ran fine.
			if(nResult <= 0)
			{
				// Any return of zero or below counts as failure, and the error code comes from
				// PrintFunctions.GetLastError.
				ErrorCodes e = PrintFunctions.GetLastError();
				throw new Exceptions.OperationFailureException("Print_DrawText failed: " + e.ToString(),
					(int)e);
			}
		}

		public override string ToString()
		{
			return "TEXT \"" + m_sText + "\"";
		}

		public override void OutputToXml(System.Xml.XmlTextWriter output)
		{
			output.WriteStartElement("TEXT");
			output.WriteAttributeString("Data", m_sText);
			String sRect = "{" + m_clsRect.X + ", " + m_clsRect.Y + ", " + 
				m_clsRect.Width + ", " + m_clsRect.Height + "}";
			output.WriteAttributeString("Rect", sRect);
            if (m_clsFont != null)
            {
                output.WriteStartElement("Font");
                output.WriteAttributeString("Name", m_clsFont.Name);
                output.WriteAttributeString("Size", m_clsFont.Size.ToString());
                output.WriteAttributeString("Style", m_clsFont.Style.ToString());
                output.WriteEndElement();
            }
            else
            {
                // This element records the public Height and Width, not the internal overrides
                // that setSymbolLOGFONT prefers when printing.
                output.WriteStartElement("SymbolFont");
                output.WriteAttributeString("FaceName",m_clsSymbolFont.FaceName);
                output.WriteAttributeString("Family",m_clsSymbolFont.Family.ToString());
                output.WriteAttributeString("Height",m_clsSymbolFont.Height.ToString());
                output.WriteAttributeString("Width",m_clsSymbolFont.Width.ToString());
                output.WriteAttributeString("Weight",m_clsSymbolFont.Weight.ToString());
                output.WriteAttributeString("Italic",m_clsSymbolFont.Italic.ToString());
                output.WriteAttributeString("StrikeOut",m_clsSymbolFont.StrikeOut.ToString());
                output.WriteAttributeString("Underline", m_clsSymbolFont.Underline.ToString());
                output.WriteEndElement();
            }

			output.WriteEndElement();
		}

		public override void Dispose()
		{
			// Clean up any managed memory.
			if (m_lpRect != IntPtr.Zero)
				Marshal.FreeHGlobal(m_lpRect);
			if (m_lpLogFont != IntPtr.Zero)
				Marshal.FreeHGlobal(m_lpLogFont);

			// Zeroing both pointers after freeing them keeps a second Dispose, such as the one
			// from PrintCmdBuffer.Dispose after IssueCmd, from freeing them again.
			m_lpRect = IntPtr.Zero;
			m_lpLogFont = IntPtr.Zero;
		}
	}
}
