using System;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;

namespace Symbol.Printing 
{
	/// <summary>
	/// Queues a polyline; with two points it is treated as a line.
	/// </summary>
	internal class PrintPolylineCmd : PrintCmd 
	{
        [DllImport("PrintAPI32.dll")]
        private static extern int Print_PolyLine(IntPtr hDC, IntPtr lpPt, int nPoints);

        [DllImport("CoreDLL.Dll")]
        private static extern IntPtr CreatePen(int nPenStyle, int nWidth, UInt32 uColor);

        private IntPtr m_lpPoints;
		private IntPtr m_hPen;
		private int m_nNumPoints;
		private int m_nThickness;
		private Point[] m_clsPoints;

		public PrintPolylineCmd(Point[] Points, int nThickness) : base(GetBoundingRect(Points))
		{
			m_clsPoints = Points;
			m_nNumPoints = Points.Length;

			// A thickness of zero or less leaves the DC's current pen in use and records a
			// thickness of 0.
			if (nThickness > 0)
			{
				m_hPen = CreatePen(0, nThickness, (uint)0);
				m_nThickness = nThickness;
			}
			else
			{
				m_hPen = IntPtr.Zero;
				m_nThickness = 0;
			}
		}

		public PrintPolylineCmd(Point[] Points) : base(GetBoundingRect(Points))
		{
			m_clsPoints = Points;
			m_nNumPoints = Points.Length;

			m_hPen = IntPtr.Zero;
			m_nThickness = 0;
		}

		/// <summary>
		/// Each point takes 8 bytes, two 32-bit coordinates; an array of N points allocates 8*N
		/// bytes.
		/// </summary>
		private void MarshalParams()
		{
			// POINTS structures -- The array of points to draw.
			m_lpPoints = Marshal.AllocHGlobal(8 * m_clsPoints.Length);
			for (int i = 0; i < 8 * m_clsPoints.Length; i++)
			{
				Marshal.WriteByte(m_lpPoints, i, 0);
			}
			PrintFunctions.PointsToPOINTS(m_clsPoints, m_lpPoints);
		}

		/// <summary>
		/// Issue this commend to the specified printer. 
		/// </summary>
		/// <param name="hDC">A device-context handle.</param>
		public override void IssueCmd(IntPtr hDC)
		{
			int nResult;
			IntPtr hOldPen = IntPtr.Zero;

			// If we've got a Pen (i.e. for borders), select it into the DC.
			if (m_hPen != IntPtr.Zero)
			{
				// The pen is selected before marshalling so it is active when the native call
				// draws.
				hOldPen = SelectObject(hDC, m_hPen);
			}
			
			MarshalParams();
			try
			{
				// Issue the command down into Win32 code.
				nResult = Print_PolyLine(hDC, m_lpPoints, m_nNumPoints);
			}
			catch (Exception except)
			{
				throw new Exceptions.OperationFailureException("Print_PolyLine failed: " + except.Message, -1);
			}
			finally
			{
				// If we selected a new Pen, put the old one back.
				if (m_hPen != IntPtr.Zero)
				{
					SelectObject(hDC, hOldPen);
				}
				// Dispose deletes the pen as well as the point buffer, so a command with a pen
				// draws with it only once.
				Dispose();
			}

			// Just because the P/Invoke call ran fine doesn't mean Win32 ran fine.
			if(nResult == 0)
			{
				ErrorCodes e = PrintFunctions.GetLastError();
				throw new Exceptions.OperationFailureException("Print_PolyLine failed: " + e.ToString(),
					(int)e);
			}
		}

		public override string ToString()
		{
			if (m_nNumPoints == 2)
				return "LINE";

			return "POLYGONE";
		}

		public override void OutputToXml(System.Xml.XmlTextWriter output)
		{
			output.WriteStartElement("POLYLINE");
			output.WriteAttributeString("NumPoints", m_nNumPoints.ToString());
			
			if (m_nThickness > 0)
			{
				output.WriteAttributeString("Thickness", m_nThickness.ToString());
			}

			foreach (Point p in m_clsPoints)
			{
				String sPt = p.X.ToString() + "," + p.Y.ToString();
				output.WriteElementString("Point", sPt);
			}
			
			output.WriteEndElement();
		}

		public override void Dispose()
		{
			// Clean up any managed memory.
			if (m_hPen != IntPtr.Zero)
			{
				DeleteObject(m_hPen);
				m_hPen = IntPtr.Zero;
			}
			if (m_lpPoints != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_lpPoints);
				m_lpPoints = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Requires at least two points, since points[1] is read before the loop. For (0,5) and
		/// (10,2) the result is X 0, Y 2, width 10, height 3.
		/// </summary>
		private static RectangleF GetBoundingRect(Point[] points)
		{
			int left, top, right, bottom;
			bottom = top = points[1].Y;
			right = left = points[0].X;
			foreach (Point p in points)
			{
				if (p.X < left)
					left = p.X;
				if (p.X > right)
					right = p.X;
				if (p.Y < top)
					top = p.Y;
				if (p.Y > bottom)
					bottom = p.Y;
			}

			return new RectangleF(left, top, right - left, bottom - top);
		}
	}
}
