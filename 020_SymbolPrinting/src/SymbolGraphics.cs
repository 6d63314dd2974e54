using System;
using System.Drawing;
using Symbol.Exceptions;
using Symbol.Printing;

namespace Symbol.Printing
{
/// <summary>
/// This class encapsulates the graphics device interface (GDI) drawing
/// functionality.  This provides a subset of GDI drawing used to draw
/// lines, polylines, polygons, bitmaps, ...
/// This class cannot be inherited.
/// </summary>
	public sealed class SymbolGraphics
	{
		/// <summary>
		/// Every draw call only appends to this buffer; nothing reaches the printer until Print
		/// sorts and issues it after the page handler returns.
		/// </summary>
		private PrintCmdBuffer  m_clsCmdBuf;
		private IntPtr 			m_hDC;
		private PrinterSettings m_clsPrinterSettings;
		/// <summary>
		/// Hold the printing origin
		/// </summary>
		internal Point   		m_clsOrigin;
		/// <summary>
		/// Hold the maximnu, size limit of the printing
		/// </summary>
		internal Size    		m_clsRange;
		/// <summary>
		/// Origin starts at (1,1), so any coordinate of 0 or less fails CheckRange. m_clsRange is
		/// set by Print from the paper size but CheckRange never reads it.
		/// </summary>
		internal SymbolGraphics(PrinterSettings clsPrinterSettings, IntPtr hDC, PrintCmdBuffer clsCmdBuf)
		{
			m_clsPrinterSettings = clsPrinterSettings;
			m_hDC = hDC;
			m_clsCmdBuf = clsCmdBuf;
			m_clsOrigin = new Point(1,1);
			m_clsRange  = Size.Empty;
		}
		/// <overloads>
		/// Draws a bar code
		/// </overloads>
		/// <summary>
		/// Draws a bar code
		/// </summary>
		/// <param name="barCodeType">The type of barcode to be added</param>
		/// <param name="barCodeData">The barcode contents</param>
		/// <param name="boundingRect">The bounding rectangle for the barcode</param>
		/// <param name="labelText">Optional label text (can be an empty string)</param>
		/// <param name="textRect">The bounding rectangle for the barcode label</param>
		/// <seealso cref="BarCodeTypes"/>
		public void DrawBarCode(BarCodeTypes barCodeType, string barCodeData, RectangleF boundingRect, string labelText, RectangleF textRect)
		{
			// The label rectangle is checked only when non-empty, so an empty textRect means "no
			// label" and is not rejected for sitting at 0,0.
			if(!CheckRange(Rectangle.Round(boundingRect)) ||
				(!textRect.IsEmpty && !CheckRange(Rectangle.Round(textRect))))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			// Zero is passed in the printer-name and barcode-info slots, so this overload sends no
			// BarCodeInfo options.
			m_clsCmdBuf.Add(new PrintBarcodeCmd(0, (uint) barCodeType, 0, barCodeData, boundingRect, labelText, textRect));
		}
		/// <summary>
		/// Sends the current barcode information to the printer
		/// </summary>
		public void DrawBarCode(BarCodeTypes barCodeType, BarCodeInfo clsBarcodeInfo, string barCodeData, RectangleF boundingRect, string labelText, RectangleF textRect)
		{
			// Null is rejected here, before any range check, because the command copies options
			// from this object.
			if(clsBarcodeInfo == null)
			{
				throw new InvalidUsageException("Invalid BarCodeInfo.");
			}
			if(!CheckRange(Rectangle.Round(boundingRect)) ||
				(!textRect.IsEmpty && !CheckRange(Rectangle.Round(textRect))))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintBarcodeCmd(m_clsPrinterSettings.PrinterName,
				(uint) barCodeType, clsBarcodeInfo, barCodeData, boundingRect, labelText, textRect));
		}
		/// <overloads>
		/// Draws a bitmap
		/// </overloads>
		/// <summary>
		/// Draws a bitmap
		/// </summary>
		/// <param name="image">The bitmap to draw</param>
		/// <param name="x">The x coordinate where the bitmap will be printed</param>
		/// <param name="y">The y coordinate where the bitmap will be printed</param>
		public void DrawImage(Image image, int x, int y)
		{
			// Images that are not Bitmap are dropped without error and without a range check.
			if(image is Bitmap)
			{
				if(!CheckRange(new Rectangle(x, y, image.Width, image.Height)))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
				// The two colors passed here differ from the other overloads, which pass the
				// caller's background and Color.Empty.
				m_clsCmdBuf.Add(new PrintBitmapCmd(x, y, (Bitmap) image, Color.White, Color.FromArgb(248,248,248), RasterOperations.SRCCOPY));
			}
		}
		/// <summary>
		/// Draws a bitmap
		/// </summary>
		/// <param name="image">The bitmap to draw</param>
		/// <param name="point">The point of start</param>
		public void DrawImage(Image image, Point point)
		{
			if(image is Bitmap)
			{
				if(!CheckRange(new Rectangle(point.X, point.Y, image.Width, image.Height)))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
				m_clsCmdBuf.Add(new PrintBitmapCmd(point.X, point.Y, (Bitmap) image, Color.White, Color.FromArgb(248,248,248), RasterOperations.SRCCOPY));
			}
		}
		/// <summary>
		/// Draws a bitmap using the specified coordinates and background color. 
		/// </summary>
		/// <param name="image">The bitmap to draw</param>
		/// <param name="x">The x coordinate where the bitmap will be printed</param>
		/// <param name="y">The y coordinate where the bitmap will be printed</param>
		/// <param name="backgroundColor">Specifies the source RasterOperations of the color of the background pixels in the bitmap</param>
		public void DrawImage(Image image, int x, int y, Color backgroundColor)
		{
			if(image is Bitmap)
			{
				if(!CheckRange(new Rectangle(x, y, image.Width, image.Height)))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
				m_clsCmdBuf.Add(new PrintBitmapCmd(x, y, (Bitmap) image, backgroundColor, Color.Empty, RasterOperations.SRCCOPY));
			}
		}
		/// <summary>
		/// Draws a bitmap with transparency using the specified coordinates and background color. 
		/// </summary>
		/// <remarks> Only 8bpp bitmaps are supported</remarks>
		/// <param name="image">The bitmap to draw</param>
		/// <param name="x">The x coordinate where the bitmap will be printed</param>
		/// <param name="y">The y coordinate where the bitmap will be printed</param>
		/// <param name="backgroundColor">The bitmap color that will be ignored</param>
		/// <param name="rop">The type or raster operation to perform with the bitmap</param>
		public void DrawImage(Image image, int x, int y, Color backgroundColor, RasterOperations rop)
		{
			if(image is Bitmap)
			{
				if(!CheckRange(new Rectangle(x, y, image.Width, image.Height)))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
				m_clsCmdBuf.Add(new PrintBitmapCmd(x, y, (Bitmap) image, backgroundColor, Color.Empty, rop));
			}
		}
		/// <summary>
		/// Draws a bitmap without retaining ownership. 
		/// When printing is completed the bitmap will be destroyed.
		/// </summary>
		/// <param name="bmpFileName">The fully qualified file pathname for the bitmap file</param>
		/// <param name="x">The x coordinate where the bitmap will be painted in the printer</param>
		/// <param name="y">The y coordinate where the bitmap will be painted in the printer</param>
		/// <param name="width">The desired width for the painted bitmap. If this parameter is zero, the width will
		/// be the actual width of the bitmap</param>
		/// <param name="height">The desired height for the painted bitmap. If this parameter is zero, the height will
		/// be the actual height of the bitmap</param>
		public void DrawBitmap(string bmpFileName, int x, int y, int width, int height)
		{
			// A zero width or height is range-checked as a zero-size rectangle, so only the
			// top-left corner is tested against the page, even though the printed size falls back
			// to the bitmap's own size.
			if(!CheckRange(new Rectangle(x, y, width, height)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintBitmapCmd(x, y, bmpFileName, width, height, RasterOperations.SRCCOPY));
		}
		/// <summary>
		/// Draws a bitmap without retaining ownership. 
		/// When printing is completed the bitmap will be destroyed.
		/// </summary>
		/// <param name="bmpFileName">The fully qualified file pathname for the bitmap file</param>
		/// <param name="x">The x coordinate where the bitmap will be painted in the printer</param>
		/// <param name="y">The y coordinate where the bitmap will be painted in the printer</param>
		/// <param name="width">The desired width for the painted bitmap. If this parameter is zero, the width will
		/// be the actual width of the bitmap</param>
		/// <param name="height">The desired height for the painted bitmap. If this parameter is zero, the height will
		/// be the actual height of the bitmap</param>
		public void DrawBitmap(string bmpFileName, int x, int y, int width, int height, RasterOperations rop)
		{
			if(!CheckRange(new Rectangle(x, y, width, height)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintBitmapCmd(x, y, bmpFileName, width, height, rop));
		}
		/// <overloads>
		/// Draws a line between two points
		/// </overloads>
		/// <summary>
		/// Draws a line between two points
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the line</param>
		/// <param name="pt1">The pints to draw from</param>
		/// <param name="pt2">The pints to draw ot</param>
		public void DrawLine(Pen pen, Point pt1, Point pt2)
		{
			// Only the two end points are checked. The pen is not used, so the line carries no
			// thickness, unlike the SymbolPen overload.
			if(!CheckRange(pt1) || !CheckRange(pt2))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			Point[] pts = new Point[2];
			pts[0] = pt1;
			pts[1] = pt2;
			m_clsCmdBuf.Add(new PrintPolylineCmd(pts));
		}
		/// <summary>
		/// Draws a line between two points specified by coordinate pairs
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the line</param>
		/// <param name="x1">The x-coordinate of the first point</param>
		/// <param name="y1">The y-coordinate of the first point</param>
		/// <param name="x2">The x-coordinate of the second point</param>
		/// <param name="y2">The y-coordinate of the second point</param>
		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			Point[] pts = new Point[2];
			pts[0].X = x1;
			pts[0].Y = y1;
			pts[1].X = x2;
			pts[1].Y = y2;
			// The point is filled in before the check because CheckRange takes a Point.
			if(!CheckRange(pts[0]) || (!CheckRange(pts[1])))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintPolylineCmd(pts));
		}
		/// <summary>
		/// Draws a line between two points
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the line</param>
		/// <param name="pt1">The pints to draw from</param>
		/// <param name="pt2">The pints to draw to</param>
		public void DrawLine(SymbolPen pen, Point pt1, Point pt2)
		{
			if(!CheckRange(pt1) || !CheckRange(pt2))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			Point[] pts = new Point[2];
			pts[0] = pt1;
			pts[1] = pt2;
			// Thickness is in 0.0001 inch, as SymbolPen documents.
			m_clsCmdBuf.Add(new PrintPolylineCmd(pts, pen.Thickness));
		}
		/// <summary>
		/// Draws a line between two points specified by coordinate pairs
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the line</param>
		/// <param name="x1">The x-coordinate of the first point</param>
		/// <param name="y1">The y-coordinate of the first point</param>
		/// <param name="x2">The x-coordinate of the second point</param>
		/// <param name="y2">The y-coordinate of the second point</param>
		public void DrawLine(SymbolPen pen, int x1, int y1, int x2, int y2)
		{
			Point[] pts = new Point[2];
			pts[0].X = x1;
			pts[0].Y = y1;
			pts[1].X = x2;
			pts[1].Y = y2;
			if(!CheckRange(pts[0]) || !CheckRange(pts[1]))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintPolylineCmd(pts, pen.Thickness));
		}
		/// <overloads>
		/// Draws a polygon defined by an array of Point structures
		/// </overloads>
		/// <summary>
		/// Draws a polygon defined by an array of Point structures
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the polygon</param>
		/// <param name="points">An array of Point structures that represent the vertices of the polygon</param>
		public void DrawPolygon(Pen pen, Point[] points)
		{
			// Two points are accepted and drawn as a single open segment, with no closing edge
			// added.
			if(points == null || points.Length < 2)
			{
				throw new OperationFailureException("No enough points to draw a polygon", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			foreach(Point pt in points)
			{
				if(!CheckRange(pt))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
			}
			// With three or more points, the first point is appended when the shape is not already
			// closed. For example, (1,1),(5,1),(5,5) becomes four points ending at (1,1). An
			// already-closed array is sent unchanged, so the closing edge is never doubled.
			if(points.Length > 2 && points[points.Length-1] != points[0])
			{
				Point[] tempArray = new Point[points.Length+1];
				points.CopyTo(tempArray, 0);
				tempArray[tempArray.Length-1] = points[0];
				m_clsCmdBuf.Add(new PrintPolylineCmd(tempArray));
			}
			else
			{
				m_clsCmdBuf.Add(new PrintPolylineCmd(points));
			}
		}
		/// <summary>
		/// Draws a polygon defined by an array of Point structures
		/// </summary>
		/// <param name="pen">A Pen that determines the color, width, and style of the polygon</param>
		/// <param name="points">An array of Point structures that represent the vertices of the polygon</param>
		public void DrawPolygon(SymbolPen pen, Point[] points)
		{
			if(points == null || points.Length < 2)
			{
				throw new OperationFailureException("No enough points to draw a polygon", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			foreach(Point pt in points)
			{
				if(!CheckRange(pt))
				{
					throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
				}
			}
			// Closing works the same as in the Pen overload; here the pen thickness is also sent.
			if(points.Length > 2 && points[points.Length-1] != points[0])
			{
				Point[] tempArray = new Point[points.Length+1];
				points.CopyTo(tempArray, 0);
				tempArray[tempArray.Length-1] = points[0];
				m_clsCmdBuf.Add(new PrintPolylineCmd(tempArray, pen.Thickness));
			}
			else
			{
				m_clsCmdBuf.Add(new PrintPolylineCmd(points, pen.Thickness));
			}
		}
		/// <overloads>
		/// Draws a string at the specified location
		/// </overloads>
		/// <summary>
		/// Draws a string at the specified location
		/// </summary>
		/// <param name="s">The string to be drawn</param>
		/// <param name="font">A Font that defines the text format of the string</param>
		/// <param name="brush">A Brush that determines the color and texture of the drawn text</param>
		/// <param name="layoutRectangle">A RectangleF structure that represents the location to print to</param>
		/// <seealso cref="DrawString(string, SymbolFont, Brush, RectangleF)"/>
		/// <seealso cref="DrawString(string, Font, Brush, RectangleF, FormatFlags)"/>
		/// <seealso cref="DrawString(string, SymbolFont, Brush, RectangleF, FormatFlags)"/>
		public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle)
		{
			// The rectangle is rounded to whole units before the check. For example, X = 0.6
			// rounds to 1 and passes, while 0.4 rounds to 0 and fails. Brush is not used.
			if(!CheckRange(Rectangle.Round(layoutRectangle)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			// Text without an explicit format is left-aligned.
			m_clsCmdBuf.Add(new PrintTextCmd(s, layoutRectangle, font, FormatFlags.LEFT));
		}
		/// <summary>
		/// Draws a string at the specified location
		/// </summary>
		/// <param name="s">The string to be drawn</param>
		/// <param name="font">A Font that defines the text format of the string</param>
		/// <param name="brush">A Brush that determines the color and texture of the drawn text</param>
		/// <param name="layoutRectangle">A RectangleF structure that represents the location to print to</param>
		/// <seealso cref="DrawString(string, Font, Brush, RectangleF)"/>
		/// <seealso cref="DrawString(string, Font, Brush, RectangleF, FormatFlags)"/>
		/// <seealso cref="DrawString(string, SymbolFont, Brush, RectangleF, FormatFlags)"/>
		public void DrawString(string s, SymbolFont font, Brush brush, RectangleF layoutRectangle)
		{
			if(!CheckRange(Rectangle.Round(layoutRectangle)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintTextCmd(s, layoutRectangle, font, FormatFlags.LEFT));
		}
		public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, FormatFlags format)
		{
			if(!CheckRange(Rectangle.Round(layoutRectangle)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintTextCmd(s, layoutRectangle, font, format));
		}
		/// <summary>
		/// Draws a string at the specified location
		/// </summary>
		/// <param name="s">The string to be drawn</param>
		/// <param name="font">A <c>SymbolFont</c> that defines the text format of the string</param>
		/// <param name="brush">A Brush that determines the color and texture of the drawn text</param>
		/// <param name="layoutRectangle">A RectangleF structure that represents the location to print to</param>
		/// <param name="format">A FormatFlag that determines the direction of the string</param>
		/// <seealso cref="DrawString(string, SymbolFont, Brush, RectangleF, FormatFlags)"/>
		public void DrawString(string s, SymbolFont font, Brush brush, RectangleF layoutRectangle, FormatFlags format)
		{
			if(!CheckRange(Rectangle.Round(layoutRectangle)))
			{
				throw new OperationFailureException("Out of page range", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			m_clsCmdBuf.Add(new PrintTextCmd(s, layoutRectangle, font, format));
		}

		/// <summary>
		/// A rectangle is in range when its top-left is at or beyond the origin and its
		/// Right/Bottom do not pass the first printer resolution entry. A resolution axis of 0
		/// means that axis has no upper limit.
		/// </summary>
		bool CheckRange(Rectangle rect)
		{
			if(rect.X < m_clsOrigin.X || rect.Y < m_clsOrigin.Y)
			{
				return false;
			}
			// The upper bound is compared with the absolute Right and is not shifted by the
			// origin. The point check adds the origin, so a point may sit one unit further out
			// than a rectangle edge.
			if(m_clsPrinterSettings.PrinterResolutions[0].X != 0 &&
				rect.Right > m_clsPrinterSettings.PrinterResolutions[0].X)
			{
				return false;
			}
			if(m_clsPrinterSettings.PrinterResolutions[0].Y != 0 &&
				rect.Bottom > m_clsPrinterSettings.PrinterResolutions[0].Y)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Points may reach origin plus resolution. For example, with origin 1 and resolution 832,
		/// X = 833 passes.
		/// </summary>
		bool CheckRange(Point point)
		{
			if(point.X < m_clsOrigin.X || point.Y < m_clsOrigin.Y)
			{
				return false;
			}
			if(m_clsPrinterSettings.PrinterResolutions[0].X != 0 &&
				point.X > (m_clsOrigin.X+m_clsPrinterSettings.PrinterResolutions[0].X))
			{
				return false;
			}
			if(m_clsPrinterSettings.PrinterResolutions[0].Y != 0 &&
				point.Y > (m_clsOrigin.Y+m_clsPrinterSettings.PrinterResolutions[0].Y))
			{
				return false;
			}
			return true;
		}
	}
}
