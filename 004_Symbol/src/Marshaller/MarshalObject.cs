/*
 * Defines values that are copied to and from unmanaged memory. Each MarshalTo or UnmarshalFrom
 * call starts at a byte offset into a block and returns the offset just past what it handled, so
 * callers can chain objects end to end. The concrete kinds cover skipped padding, unsigned
 * integers of 1, 2 or 4 bytes, single-precision floats and strings. The base class can also
 * allocate and free a standalone block sized by MarshalSize.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Marshaller
{
	public abstract class MarshalObject 
	{
		/// <summary>
		/// Stores the property values into the structure at the given offset.
		/// </summary>
		public abstract int MarshalTo(IntPtr pPtr, int nOffset);

		/// <summary>
		/// Reads the property values from the structure.
		/// </summary>
		public abstract int UnmarshalFrom(IntPtr pPtr, int nOffset);

		public virtual int MarshalSize { get { return 0; } }

		public virtual bool HasStructInfo { get { return true; } }

		/// <summary>
		/// Allocates the pointer.  Use of this function is only for native calls where one needs to assign
		/// a pointer to the structure.  All other structure pointers are parameters within native structures.
		/// </summary>
		public virtual IntPtr AllocMarshalPtr()
		{
			IntPtr hGlobal = IntPtr.Zero;
			// Only types that override MarshalSize get a block. With the default size 0 nothing is
			// allocated and IntPtr.Zero comes back, which FreeMarshalPtr then ignores.
			if(MarshalSize > 0)
			{
				hGlobal = SymbolMarshal.AllocHGlobal(MarshalSize);
				if(HasStructInfo && (hGlobal != IntPtr.Zero))
				{
					SymbolMarshal.MarshalStructInfoTo(hGlobal, 0, MarshalSize, 8);
				}
			}
			return hGlobal;
		}

		/// <summary>
		/// Frees the union pointer.  Use of this function is only for native calls where one needs to assign
		/// a pointer to the structure.  All other structure pointers are parameters within native structures.
		/// </summary>
		public virtual void FreeMarshalPtr(IntPtr pPtr)
		{
			if (pPtr != IntPtr.Zero)
			{
				SymbolMarshal.FreeHGlobal(pPtr);
			}
		}
	}

	/// <summary>
	/// Advances the offset without touching memory, so a gap of 4 at offset 8 makes the next field
	/// start at 12.
	/// </summary>
	public class GapObject: MarshalObject 
	{
		private int m_len;
		public GapObject(int len)
		{
			m_len = len;
		}

		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			return nOffset + m_len;
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			return nOffset + m_len;
		}
	}

	[CLSCompliant(false)]
	public class UintObject : MarshalObject
	{
		private uint m_u;
		private int m_len;
		public UintObject()
		{
			m_u = 0;
			m_len = 4;
		}

		public UintObject(uint u)
		{
			m_u = u;
			m_len = 4;
		}

		/// <summary>
		/// Only widths of 1, 2 or 4 bytes are accepted here; the other constructors fix the width
		/// at 4.
		/// </summary>
		public UintObject(uint u, int len)
		{
			m_u = u;
			switch(len)
			{
				case 4:
				case 2:
				case 1:
					break;
				default:
					throw new Symbol.Exceptions.WrongMarshalSizeException("UintObject.m_len");
			}

			m_len = len;
		}

		/// <summary>
		/// Narrows by cast before writing, so m_u 0x1234 with width 1 writes only 0x34.
		/// </summary>
		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			switch(m_len)
			{
				case 1:
					return SymbolMarshal.MarshalByteTo(pPtr, nOffset, (byte)m_u);
					
				case 2:
					return SymbolMarshal.MarshalWordTo(pPtr, nOffset, (ushort)m_u);
				
				case 4:
					return SymbolMarshal.MarshalDwordTo(pPtr, nOffset, m_u);
					
				default:
					throw new Symbol.Exceptions.WrongMarshalSizeException("UintObject.MarshalTo");
			}
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			switch(m_len)
			{
				case 1:
					byte b = 0;
					nOffset = SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref b);
					// Narrower reads are zero-extended into m_u, so a byte 0xFF becomes 255.
					m_u = (uint)b;
					return nOffset;
				
				case 2:
					ushort w = 0;
					nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr, nOffset, ref w);
					m_u = (uint)w;
					return nOffset;
				
				case 4:
					return SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_u);
				
				default:
					throw new Symbol.Exceptions.WrongMarshalSizeException("UintObject.MarshalTo");
			}
		}

		public uint u 
		{
			get { return m_u; }
			set { m_u = value; }
		}
	}

	public class FloatObject:MarshalObject
	{
		private float m_float;

		public FloatObject()
		{
			m_float = 0;
		}

		public FloatObject(float f)
		{
			m_float = f;
		}

		public override int MarshalSize { get { return 4; } }

		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			// Marshal.Copy writes only at the start of a block, so the float goes into a 4-byte
			// scratch block whose bytes are then copied one by one to pPtr at nOffset. Starting at
			// offset 10, the method returns 14.
			float[] nbuf = new float[1]; 
			nbuf[0] = m_float;
			byte _byte = 0;
			IntPtr hGlobal = SymbolMarshal.AllocHGlobal(4);
			Marshal.Copy(nbuf, 0, hGlobal, 1);

			for(int i = 0;i < 4;i++)
			{
				_byte = Marshal.ReadByte(hGlobal, i);
				Marshal.WriteByte(pPtr,nOffset, _byte);
				nOffset++;
			}
			SymbolMarshal.FreeHGlobal(hGlobal);
			return nOffset;
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			float[] nbuf = new float[1]; 
			IntPtr hGlobal = SymbolMarshal.AllocHGlobal(4);
			byte _byte;
			// Mirrors MarshalTo by gathering four bytes from nOffset into scratch memory before
			// Marshal.Copy turns them into a float.
			for(int i = 0;i < 4;i++)
			{
				_byte = Marshal.ReadByte(pPtr,nOffset);
				Marshal.WriteByte(hGlobal,i,_byte);
				nOffset++;
			}
			Marshal.Copy(hGlobal, nbuf, 0, 1);
			m_float = nbuf[0];
			SymbolMarshal.FreeHGlobal(hGlobal);
			return nOffset;
		}

		public float f 
		{
			get { return m_float; }
			set { m_float = value; }
		}
	}

	public class StringObject : MarshalObject 
	{
		private string m_s;
		private int m_len;
		private bool m_bAscii;
		/// <summary>
		/// Unless given otherwise, the length is 260 and IsAscii is false. Both are passed
		/// unchanged to SymbolMarshal on every read and write.
		/// </summary>
		public StringObject()
		{
			m_s = "";
			m_len = 260;
			m_bAscii = false;
		}

		public StringObject(string s)
		{
			m_s = s;
			m_len = 260;
			m_bAscii = false;
		}

		public StringObject(int len)
		{
			m_s = "";
			m_len = len;
			m_bAscii = false;
		}
		
		public StringObject(bool bAscii)
		{
			m_s = "";
			m_len = 260;
			m_bAscii = bAscii;
		}

		public StringObject(string s, int len)
		{
			m_s = s;
			m_len = len;
			m_bAscii = false;
		}

		public StringObject(int len, bool bAscii)
		{
			m_s = "";
			m_len = len;
			m_bAscii = bAscii;
		}

		public StringObject(string s, int len, bool bAscii)
		{
			m_s = s;
			m_len = len;
			m_bAscii = bAscii;
		}

		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			return SymbolMarshal.MarshalStringTo(pPtr, nOffset, m_s, m_len, IsAscii);
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			// Replaces m_s by ref with the text read from native memory.
			return SymbolMarshal.UnmarshalStringFrom(pPtr, nOffset, ref m_s, m_len, IsAscii);
		}

		public string s 
		{
			get { return m_s; }
			set { m_s = value; }
		}

		public bool IsAscii { get { return m_bAscii; } }

		public int Length { get { return m_len; } }
	}
}
