using System.Drawing;

namespace Symbol.Printing
{
/// <summary>
/// This class defines an object used to draw lines and curves, it is based on the <c>Pen</c> class.
/// This class cannot be inherited.
/// </summary>
	public sealed class SymbolPen
	{
		/// <summary>
		/// The wrapped Pen holds only the color; thickness is kept separately because Pen is not
		/// used for it.
		/// </summary>
		private Pen m_clsPen;
		private int m_nThickness;
		public SymbolPen(Color color, int thickness)
		{
			m_clsPen = new Pen(color);
			m_nThickness = thickness;
		}
		/// <summary>
		/// Gets or sets the pen thickness in 0.0001 of an inch
		/// </summary>
		public int Thickness
		{
			get { return m_nThickness; }
			set { m_nThickness = value;}
		}
		public Color Color
		{
			get { return m_clsPen.Color; }
			set { m_clsPen.Color = value; }
		}
	}
}
