using System;

using Symbol.Exceptions;
using Symbol.Printing;

namespace Symbol.Printing
{
/// <overloads>
/// Defines a particular format for text, including font face, size, and style attributes.
/// </overloads>
	public class SymbolFont
	{
		#region private member data
			private const int				REG_NORMAL = 0;
			/// <summary>
			/// HKEY_LOCAL_MACHINE root handle value, written through unchecked because it does not
			/// fit a positive int.
			/// </summary>
			private const int				HKEY_LOCAL_MACHINE = unchecked((int)0x80000002);
			private int						m_nHeight;
			private int						m_nWidth;
			private	string					m_sFaceName;
			private string					m_sName;
			private int						m_nWeight;
			private	bool					m_bItalic;
			private bool					m_bUnderline;
			private bool					m_bStrikeOut;
			private SymbolFontFamilies		m_Family;
			internal int					m_nInternalHeight;
			internal int					m_nInternalWidth;
		#endregion private member data

		#region constructors
		/// <summary>
		/// Creates a Font with the specified attributes.
		/// </summary>
		/// <param name="height">The height of the font em square</param>
		/// <param name="width">The width of the font em square</param>
		/// <param name="faceName">The font face name</param>
		public SymbolFont(int height, int width, string faceName)
		{
			m_nInternalHeight = m_nHeight = height;
			m_nInternalWidth = m_nWidth = width;
			m_sFaceName = faceName;
			m_Family = SymbolFontFamilies.DONTCARE;
		}
		/// <summary>
		/// Creates a Font with the specified attributes.
		/// </summary>
		/// <param name="height">The height of the font em square</param>
		/// <param name="width">The width of the font em square</param>
		/// <param name="family">The font family name</param>
		public SymbolFont(int height, int width, SymbolFontFamilies family)
		{
			m_nInternalHeight = m_nHeight = height;
			m_nInternalWidth = m_nWidth = width;
			m_Family = family;
			m_sFaceName = "";
		}
		/// <summary>
		/// Creates a Font with the specified attributes.
		/// </summary>
		/// <param name="keypath">The font configuration path</param>
		public SymbolFont(string keypath)
		{
			// Any registry failure other than optional values makes the constructor throw, so a
			// half-read font is never returned.
			if(GetFontFromRegistry(keypath) != REG_NORMAL)
			{
				throw new OperationFailureException("Couldn't get font information from registry", Results.SYMBOLIC_INVALID_PARAMETER);
			}
		}
		#endregion constructors

		#region private methods
		private int GetFontFromRegistry(string keypath)
		{
			// Name is the last path segment. A path with no backslash gives index -1, so the whole
			// path is used.
			int iIndex = keypath.LastIndexOf("\\");
			this.m_sName = keypath.Substring(iIndex+1);
			IntPtr pKey;
			int nRetCode = 0;  //Define nRetCode in this method.

			nRetCode = Win32.W32RegOpenKey(new IntPtr(HKEY_LOCAL_MACHINE),keypath, 0, 0, out pKey);
			if(nRetCode != REG_NORMAL)
			{
				return nRetCode;
			}
			// Height and Width are required; missing either aborts with that error code.
			nRetCode = Win32.W32RegQueryDword(pKey,"Height",out m_nHeight);
			if(nRetCode != REG_NORMAL)
			{
				return nRetCode;
			}
			nRetCode = Win32.W32RegQueryDword(pKey,"Width", out m_nWidth);
			if(nRetCode != REG_NORMAL)
			{
				return nRetCode;
			}
			// FaceName is optional and falls back to an empty string.
			nRetCode = Win32.W32RegQueryString(pKey, "FaceName",ref m_sFaceName);
			if(nRetCode != REG_NORMAL)
			{
				m_sFaceName = "";
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "InternalHeight", out m_nInternalHeight);
			// A missing or zero internal size falls back to the visible size, so internal values
			// are never 0 unless Height/Width are 0.
			if(nRetCode != REG_NORMAL || m_nInternalHeight == 0)
			{
				m_nInternalHeight = m_nHeight;
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "InternalWidth", out m_nInternalWidth);
			if(nRetCode != REG_NORMAL || m_nInternalWidth == 0)
			{
				m_nInternalWidth = m_nWidth;
			}
			int nValue;
			nRetCode = Win32.W32RegQueryDword(pKey, "Family", out nValue);
			// An unknown or missing family value becomes USER instead of casting an undefined enum
			// value.
			if(nRetCode != REG_NORMAL || !Enum.IsDefined(m_Family.GetType(), nValue))
			{
				m_Family = SymbolFontFamilies.USER;
			}
			else
			{
				m_Family = (SymbolFontFamilies) nValue;
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "Weight", out nValue);
			if(nRetCode != REG_NORMAL)
			{
				m_nWeight = 0;
			}
			else
			{
				m_nWeight = nValue;
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "Italic", out nValue);
			if(nRetCode != REG_NORMAL)
			{
				m_bItalic = false;
			}
			else
			{
				// Any nonzero value counts as true.
				m_bItalic = (nValue == 0) ? false : true;
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "Underline", out nValue);
			if(nRetCode != REG_NORMAL)
			{
				m_bUnderline = false;
			}
			else
			{
				m_bUnderline = (nValue == 0) ? false : true;
			}
			nRetCode = Win32.W32RegQueryDword(pKey, "StrikeOut", out nValue);
			if(nRetCode != REG_NORMAL)
			{
				m_bStrikeOut = false;
			}
			else
			{
				m_bStrikeOut = (nValue == 0) ? false : true;
			}
			return REG_NORMAL;
		}
		#endregion private methods

		#region public properties
		/// <summary>
		/// Gets or sets the height of the font in <c>SymbolGraphics</c>
		/// </summary>
		public int Height
		{
			get { return m_nHeight; }
			set { m_nHeight = value;}
		}
		/// <summary>
		/// Gets or sets the width of the font in <c>SymbolGraphics</c>
		/// </summary>
		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = value; }
		}
		/// <summary>
		/// Gets or sets the font face name
		/// </summary>
		public string FaceName
		{
			get { return m_sFaceName; }
			set { m_sFaceName = value;}	
		}
		/// <summary>
		/// Gets or sets the font name
		/// </summary>
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}
		/// <summary>
		/// Gets or sets the weight of the font. The value has to between 1~1000.
		/// Set 0 drops the weight value.
		/// </summary>
		public int Weight
		{
			get { return m_nWeight; }
			set { m_nWeight = value; }
		}
		public bool Italic
		{
			get { return m_bItalic; }
			set { m_bItalic = value;}
		}
		public bool Underline
		{
			get { return m_bUnderline; }
			set { m_bUnderline = value; }
		}
		public bool StrikeOut
		{
			get { return m_bStrikeOut; }
			set { m_bStrikeOut = value; }
		}
		public SymbolFontFamilies Family
		{
			get { return m_Family; }
			set { m_Family = value; }
		}

		#endregion public properties
		#region public methods
			#region overrides
			public override bool Equals(object obj)
			{
				if(obj is SymbolFont)
				{
					SymbolFont ft = (SymbolFont) obj;
					// Name is not compared, so fonts loaded from different keys with the same
					// settings are equal.
					if( this.FaceName != ft.FaceName ||
						this.Family != ft.Family)
					{
						return false;
					}
					if(this.Height != ft.Height ||
						this.Width != ft.Width)
					{
						return false;
					}
					if(this.Italic != ft.Italic ||
						this.StrikeOut != ft.StrikeOut ||
						this.Underline != ft.Underline ||
						this.Weight != ft.Weight)
					{
						return false;
					}
					if(this.m_nInternalHeight != ft.m_nInternalHeight ||
						this.m_nInternalWidth != ft.m_nInternalWidth)
					{
						return false;
					}
					return true;
				}
				return false;
			}
			public override int GetHashCode()
			{
				// Only fields that Equals also compares are hashed, so equal fonts hash alike. A
				// null FaceName throws here.
				return (m_sFaceName.GetHashCode() ^
						m_nHeight.GetHashCode() ^
						m_nWidth.GetHashCode());
			}
			#endregion overrides
		#endregion public methods
	}
}
