using System;

using Symbol.Exceptions;
using Symbol.Printing;
using Symbol.Attributes;

namespace Symbol.Printing
{
/// <summary>
/// Encapsulates all the possible options for a printer's barcodes
/// </summary>
	public class BarCodeInfo
	{
		private int m_nAngle;
		private int m_nFlags;
		private int m_nWidth;
		private float m_fRadio;
		private int m_nXDval;
		private int m_nYDval;
		private int m_nColumns;
		private int m_nSecurity;
		private int m_nDensity;
		private int m_nTextType;
		private int m_nIncrement;
		public BarCodeInfo()
		{
		}
		/// <summary>
		/// Gets or sets the angle at which the bar code will be printed.
		/// </summary>
		[PropertyName("Angle"), PropertyType(typeof(Int32), "int")]
		public int Angle
		{
			get { return m_nAngle; }
			set { m_nAngle = value; }
		}
		/// <summary>
		/// Gets or sets the flags that determine the way the bar code is printed
		/// </summary>
		[PropertyName("Flags"), PropertyType(typeof(Int32), "int")]
		public int Flags
		{
			get { return m_nFlags; }
			set { m_nFlags = value; }
		}
		/// <summary>
		/// For narrow bar radio bar codes, gets or sets the narrow bar width in 0.0001 of an inch.
		/// </summary>
		[PropertyName("NarrowBarWidth"), PropertyType(typeof(Int32), "int")]
		public int NarrowBarWidth
		{
			get { return m_nWidth; }
			set { m_nWidth = value; }
		}
		/// <summary>
		/// The attribute declares Int32 while the property is a float, so consumers of the
		/// attribute see an int type.
		/// </summary>
		[PropertyName("RatioWideToNarrow"), PropertyType(typeof(Int32), "int")]
		public float RatioWideToNarrow
		{
			get { return m_fRadio; }
			set { m_fRadio = value; }
		}
		/// <summary>
		/// For 2D bar codes, gets or sets the horizontal size of a narrow element in 0.0001 of an inch.
		/// </summary>
		[PropertyName("NarrowElementWidth"), PropertyType(typeof(Int32), "int")]
		public int NarrowElementWidth
		{
			get { return m_nXDval; }
			set { m_nXDval = value; }
		}
		/// <summary>
		/// For 2D bar codes, gets or sets the vertical size of a narrow element in 0.0001 of an inch.
		/// </summary>
		[PropertyName("NarrowElementHeight"), PropertyType(typeof(Int32), "int")]
		public int NarrowElementHeight
		{
			get { return m_nYDval; }
			set { m_nYDval = value; }
		}
		/// <summary>
		/// For PDF-417 bar codes, gets or sets the total desired number of columns
		/// </summary>
		[PropertyName("NumberOfColumns"), PropertyType(typeof(Int32), "int")]
		public int NumberOfColumns
		{
			get { return m_nColumns; }
			set { m_nColumns = value; }
		}
		/// <summary>
		/// For PDF-417 bar codes, gets or sets the error correction level that can optionally be applied to a PDF-417 bar code. 
		/// The number selected results in greater error-checking redundancy.
		/// </summary>
		[PropertyName("SecurityLevel"), PropertyType(typeof(Int32), "int"), PropertyRange (1, 8, 1)]
		public int SecurityLevel
		{
			get { return m_nSecurity; }
			set { m_nSecurity = value; }
		}
		/// <summary>
		/// For Marco PDF-417 bar codes, gets or sets the density, which determines the distance
		/// between neighboring PDF-417 bar code symbols. The default value is 2.
		/// </summary>
		[PropertyName("Density"), PropertyType(typeof(Int32), "int")]
		public int Density
		{
			get { return m_nDensity; }
			set { m_nDensity = value; }
		}
		/// <summary>
		/// For Marco PDF-417 bar codes, gets or sets the the amount of text in the macro.
		/// The default is 0.  Valid values are 0, 1 and 2.
		/// </summary>
		[PropertyName("TextType"), PropertyType(typeof(Int32), "int")]
		public int TextType
		{
			get { return m_nTextType; }
			set { m_nTextType = value; }
		}
		/// <summary>
		/// For Marco PDF-417 bar codes, gets or sets whether the barcode symbol is increment (1) or decrement (-1)
		/// in the macro.
		/// </summary>
		[PropertyName("IncrementDecrement"), PropertyType(typeof(Int32), "int")]
		public int IncrementDecrement
		{
			get { return m_nIncrement; }
			set { m_nIncrement = value; }
		}
	}
}
