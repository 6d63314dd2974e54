using System;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;
using Symbol.Printing.Structs;

namespace Symbol.Printing
{
	/// <summary>
    /// This class represents an instance of one monochromatic bitmap image.
	/// </summary>

	internal class PrintBitmapCmd : PrintCmd
	{
        /// <summary>
        /// Queues a monochrome bitmap. Its source DC holds either a DIB built from a Bitmap or an
        /// image loaded directly from a file.
        /// </summary>
        [DllImport("PrintAPI32.dll")]
        private static extern int Print_BitBlt(IntPtr hdcDest, int nXDest, int nYDest, 
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, UInt32 dwRop);

        [DllImport("CoreDLL.Dll")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("CoreDLL.Dll")]
        private static extern UInt32 DeleteDC(IntPtr hDC);

        [DllImport("CoreDLL.Dll")]
        private static extern IntPtr CreateDIBSection(IntPtr hDC, IntPtr hBmpInfo,
			UInt32 uUsage, ref IntPtr ppvBits, IntPtr hSection, UInt32 dwOffset);

        private IntPtr m_hBitmap;
		private IntPtr m_hSrcDC;
		private IntPtr m_lpBmpInfo;
		private IntPtr m_lpBits;
        private int m_nXDest;
        private int m_nYDest;
        private Int32 m_nWidth;
        private Int32 m_nHeight;
		private Bitmap m_clsBitmap;
		private int m_nNumBytes;
        private RasterOperations m_rop;

        /// <summary>
        /// Prints a copy of the specified System.Drawing.Bitmap.
        /// </summary>
        /// <param name="nXDest">The X-coordinate of the upper-left corner
        /// of the destination rectangle.</param>
        /// <param name="nYDest">The Y-coordinate of the upper-left corner
        /// of the destination rectangle.</param>
        /// <param name="clsBitmap">The image from which to get the bits.</param>
        /// <param name="colorBackground">The color that appears as blank
        /// static space in the image (generally Color.White).</param>
        /// <param name="colorFilter">The color that is filtered out of the
        /// image (generally Color.FromArgb(248, 248, 248).</param>
        /// <param name="rop">A raster operation to define how the bits
        /// are combined on the screen.</param>
		public PrintBitmapCmd(Int32 nXDest, Int32 nYDest, Bitmap clsBitmap, Color colorBackground,
			Color colorFilter, RasterOperations rop) 
            : base(new RectangleF(nXDest, nYDest, clsBitmap.Width, clsBitmap.Height))
		{
			m_nXDest = nXDest;
			m_nYDest = nYDest;
			m_nWidth = clsBitmap.Width;
			m_nHeight = clsBitmap.Height;
			m_clsBitmap = clsBitmap;
            m_rop = rop;
			PrepareBitmap(colorBackground, colorFilter);
		}
        

        /// <summary>
        /// Prints the contents of the specified bitmap file. 
        /// Note that this constructor will only work for bitmaps with a bit depth of 1.
        /// Note also, that you can only fall back to printing System.Drawing.Bitmaps if P/Invoke
        /// to the system function fails. For those cases, you should specify a transparent pixel
        /// with the filtering methods
        /// </summary>
        /// <param name="nXDest">The X-coordinate of the upper-left corner
        /// of the destination rectangle.</param>
        /// <param name="nYDest">The Y-coordinate of the upper-left corner
        /// of the destination rectangle.</param>
        /// <param name="sBmpFile">The file containing the bitmap.</param>
        /// <param name="nWidth">The width, in pixels, of the bitmap.</param>
        /// <param name="nHeight">The height, in pixels, of the bitmap.</param>
        /// <param name="rop">A raster operation to define how the bits
        /// are combined on the screen.</param>
        public PrintBitmapCmd(Int32 nXDest, Int32 nYDest, String sBmpFile, Int32 nWidth, Int32 nHeight,
            RasterOperations rop)
            : base(new RectangleF(nXDest, nYDest, nWidth, nHeight))
        {
            m_nXDest = nXDest;
            m_nYDest = nYDest;
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            // The bitmap data is only filled in when the fallback below builds it from a managed
            // Bitmap.
            m_clsBitmap = null; //this instance doesn't hold bitmap data for writing to XML

            m_rop = rop;

            m_hSrcDC = CreateCompatibleDC(IntPtr.Zero);
            if (m_hSrcDC == IntPtr.Zero)
            {
                int code = Win32.W32GetLastErrorCode();
                throw new Exceptions.OperationFailureException("CreateCompatibleDC failed: "
                    + code.ToString("X"), code);
            }

            try
            {
                m_hBitmap = PrintFunctions.LoadImage(sBmpFile, false);
                SelectObject(m_hSrcDC, m_hBitmap);
            }
            catch (System.MissingMethodException)
            {
                //if P/Invoke didn't work, create the bitmap from a file and fall back to the 
                //old style of filtering out the background color. You will need to specify
                //a transparent pixel when this case is invoked.

                m_clsBitmap = new Bitmap(sBmpFile);
                // The fallback filters a fixed background and a fixed filter colour, so an image
                // loaded this way needs those colours for its transparent pixels.
                PrepareBitmap(Color.White, Color.FromArgb(248,248,248));
            }
        }

		/// <summary>
		/// Builds a one-bit DIB from m_clsBitmap. Pixels that match neither the background nor the
		/// filter colour become set bits, and rows are padded to 32-bit boundaries.
		/// </summary>
		private void PrepareBitmap(Color colorBackground, Color colorFilter)
		{
			BITMAPINFO bmi = getBITMAPINFO(m_clsBitmap);

            // Write the entire BITMAPINFO structure into a buffer.
            Int32 nBitmapInfoSize = Marshal.SizeOf(typeof(BITMAPINFO));
			m_lpBmpInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BITMAPINFO)));
            for (int i = 0; i < Marshal.SizeOf(typeof(BITMAPINFO)); i++)
			{
				Marshal.WriteByte(m_lpBmpInfo, i, 0);
			}
			Marshal.StructureToPtr(bmi, m_lpBmpInfo, false);

			// Get a DC for the bitmap.
			m_hSrcDC = CreateCompatibleDC(IntPtr.Zero);
			if (m_hSrcDC == IntPtr.Zero)
			{
				throw new Exceptions.OperationFailureException("CreateCompatibleDC failed",
					unchecked((Results)0xA000001D));
			}

			// Create a device-independent bitmap (using the color information we've filled in)
			m_lpBits = IntPtr.Zero;
			// The DIB section returns a pointer to its pixel memory in m_lpBits, and the packed
			// scanlines are written straight into that memory.
			m_hBitmap = CreateDIBSection(m_hSrcDC, m_lpBmpInfo, (uint)0, ref m_lpBits, IntPtr.Zero, (uint)0);
			if ( (m_hBitmap == IntPtr.Zero) || (m_lpBits == IntPtr.Zero) )
			{
				throw new Exceptions.OperationFailureException("CreateDIBSection failed",
					unchecked((Results)0xA000001D));
			}

			// Convert the pixels into packed one-bit-per-pixel scanlines.
			int nScanlineWidth = (m_clsBitmap.Width + 31) & ~31;
			nScanlineWidth /= 8;
			byte oneByte;
			int nCurrentByteNum = 0;
			for (int row = 0; row < m_clsBitmap.Height; row++) 
			{
				// Start from zero for every scanline.
				oneByte = 0;

				for (int col = 0; col < m_clsBitmap.Width; col++) 
				{
					// Get the color of the next pixel.
					Color color = m_clsBitmap.GetPixel(col, row);

                    // Set the bit for every pixel that is neither the background nor the filter color.
					if ((color.ToArgb() != colorBackground.ToArgb()) && (color.ToArgb() != colorFilter.ToArgb()))
					{
						// New pixels enter at bit 0 and are shifted left, so the leftmost pixel
						// ends up in the high bit.
						oneByte |= (byte)1;
					}

					// If it's the last bit, stuff the byte in the buffer.
					if ( ((col & 7) == 7) || (col == (m_clsBitmap.Width - 1)) )
					{
						// Left-align a partial last byte.
						if ((col & 7) != 7)
						{
							// For a partial final byte, the pending bits are shifted so the first
							// pixel lands in bit 7. With a width of 3, the last col is 2, so the
							// shift is 5.
							oneByte <<= (7 - (col & 7));
						}
						Marshal.WriteByte(m_lpBits, nCurrentByteNum++, oneByte);
					}

					// Shift the bits to the left by one pixel.
					oneByte <<= 1;
				}

				// If the scanline isn't DWORD-aligned, pad with zero
				// until it is.
				int nExpandedRowByteCount = (m_clsBitmap.Width + 7) >> 3;
				// A width of 50 fills 7 data bytes per row, and this loop adds 1 zero byte to
				// reach 8.
				for (int i = nExpandedRowByteCount; i < nScanlineWidth; i++) 
				{
					Marshal.WriteByte(m_lpBits, nCurrentByteNum++, 0);
				}
			}
			// This total is the number of bytes OutputToXml copies out of the DIB.
			m_nNumBytes = nCurrentByteNum;

			// Select the bitmap into our hDC.
			SelectObject(m_hSrcDC, m_hBitmap);
		}

        public BITMAPINFO getBITMAPINFO(Bitmap bmp)
        {
            BITMAPINFO bmi = new BITMAPINFO();

            bmi.bmiHeader = getBITMAPINFOHEADER(bmp.Width, bmp.Height);

            return bmi;
        }

        public BITMAPINFO getBITMAPINFOColors(Bitmap bmp, Color[] colors)
        {
            BITMAPINFO bmi = new BITMAPINFO();

            bmi.bmiHeader = getBITMAPINFOHEADER(bmp.Width, bmp.Height);

            for (Int32 i = 0; i < colors.Length; i++)
            {
                bmi.bmiColors[i] = getRGBQUAD(colors[i].R, colors[i].G, colors[i].B);
            }

            return bmi;
        }

        public BITMAPINFOHEADER getBITMAPINFOHEADER(Int32 nWidth, Int32 nHight)
        {
            BITMAPINFOHEADER bmih = new BITMAPINFOHEADER();

            bmih.biWidth = nWidth;
            bmih.biHeight = nHight;
            bmih.biPlanes = 1;
            bmih.biBitCount = 1;

            // The image size equals the padded row bytes times the height. A 50×10 image gives
            // 8×10 = 80 bytes.
            bmih.biSizeImage = (UInt32)((((bmih.biWidth + 31) & ~31) / 8) * bmih.biHeight);

            return bmih;
        }

        public Symbol.Printing.Structs.RGBQUAD getRGBQUAD(Byte uR, Byte uG, Byte uB)
        {
            Symbol.Printing.Structs.RGBQUAD rq = new Symbol.Printing.Structs.RGBQUAD();

            rq.rgbRed = uR;
            rq.rgbGreen = uG;
            rq.rgbBlue = uB;

            return rq;
        }

		/// <summary>
		/// Issue this commend to the specified printer. 
		/// </summary>
		/// <param name="hDC">A device-context handle.</param>
		public override void IssueCmd(IntPtr hDC)
		{
			int nResult;
			try
			{
				nResult = Print_BitBlt(hDC, m_nXDest, m_nYDest, m_nWidth, m_nHeight,
					m_hSrcDC, 0, 0, (UInt32)m_rop);
			}
			catch (Exception except)
			{
				throw new Exceptions.OperationFailureException("Print_BitBlt failed: " + except.Message,
					unchecked((Results)0xA000001D));
			}
			finally
			{
				// Dispose runs whether or not the blit succeeds, so a command can only be issued
				// once.
				Dispose();
			}

			// Just because the P/Invoke call ran fine doesn't mean Win32 ran fine.
			if(nResult == 0)
			{
				ErrorCodes e = PrintFunctions.GetLastError();
				throw new Exceptions.OperationFailureException("Print_BitBlt failed: " + e.ToString(),
					(int)e);
			}
		}

        /// <summary>
		/// Returns a string representation of a class instance this class.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "BITMAP";
		}

		/// <summary>
		/// Returns an XML representation of a class instance of this class.
		/// </summary>
        /// <param name="output">XML stream to which this command describes itself.</param>
		public override void OutputToXml(System.Xml.XmlTextWriter output)
		{
			// This reads the DIB pixel memory, so it must be called before IssueCmd or Dispose
			// releases the bitmap.
			byte[] vBits = new byte[m_nNumBytes];
			if (m_nNumBytes > 0)
				Marshal.Copy(m_lpBits, vBits, 0, m_nNumBytes);

			output.WriteStartElement("BITMAP");
			output.WriteAttributeString("X", m_nXDest.ToString());
			output.WriteAttributeString("Y", m_nYDest.ToString());
			output.WriteAttributeString("Width", m_nWidth.ToString());
			output.WriteAttributeString("Height", m_nHeight.ToString());
			output.WriteStartElement("Data");
			output.WriteAttributeString("NumBytes", m_nNumBytes.ToString());
			output.WriteBase64(vBits, 0, m_nNumBytes);
			output.WriteEndElement();
			output.WriteEndElement();
		}


        /// <summary>
        /// Release bitmap memory
        /// </summary>
        public override void Dispose()
		{
			// Clean up any managed memory.
			if (m_lpBmpInfo != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_lpBmpInfo);
				m_lpBmpInfo = IntPtr.Zero;
			}
			if (m_hSrcDC != IntPtr.Zero)
			{
				DeleteDC(m_hSrcDC);
				m_hSrcDC = IntPtr.Zero;
			}
			if (m_hBitmap != IntPtr.Zero)
			{
				DeleteObject(m_hBitmap);
				m_hBitmap = IntPtr.Zero;
			}
		}
	}
}
