/*
 * Holds a native structure's fields as a uint array followed by nested marshal objects, and copies
 * them to and from unmanaged memory in that order, with each step returning the offset where the
 * next field begins. Typed accessor keys pick the indexer for a slot, and the accessor-based
 * setters raise Modified.
 */
using System;

namespace Symbol.Marshaller
{
	[CLSCompliant(false)]
	public abstract class Accessable:MarshalObject
	{
		protected internal uint[] m_uParams;
		protected internal object[] m_Objects;
		protected internal bool m_bModified = false;
		protected internal int m_nOffset = 0;

		public Accessable()
		{ 
			m_uParams = null;
			m_nOffset = 0;
			m_Objects = null;
		}

		public Accessable(int nSize)
		{
			m_uParams = new uint[nSize];
			m_nOffset = 0;
			m_Objects = null;
		}

		public Accessable(int nSize, int nOffset)
		{
			m_uParams = new uint[nSize];
			m_nOffset = nOffset;
			m_Objects = null;
		}

		public Accessable(int nSize, object[] Objects)
		{
			m_uParams = new uint[nSize];
			m_nOffset = 0;
			m_Objects = Objects;
		}

		public Accessable(int nSize, int nOffset, object[] Objects)
		{
			m_uParams = new uint[nSize];
			m_nOffset = nOffset;
			m_Objects = Objects;
		}

		/// <summary>
		/// Array.Clone copies are shallow, so the nested objects stay shared with a. m_bModified
		/// starts false rather than being copied, and a.m_uParams must not be null.
		/// </summary>
		public Accessable(Accessable a)
		{
			m_uParams = (uint[])a.m_uParams.Clone();
			m_nOffset = a.m_nOffset;
			if (a.m_Objects == null)
			{
				m_Objects = null;
			} 
			else 
			{
				m_Objects = (object[])a.m_Objects.Clone();
			}
		}

		/// <summary>
		/// Dwords are written first in array order, then each object at the offset the previous
		/// write returned. The foreach cast requires every element of m_Objects to be a
		/// MarshalObject.
		/// </summary>
		public override int MarshalTo(System.IntPtr pPtr, int nOffset)
		{
		
			if ((m_uParams != null) && (m_uParams.Length > 0))
			{
				foreach(uint u in m_uParams)
				{
					nOffset = SymbolMarshal.MarshalDwordTo(pPtr, nOffset, u);
				}
			}
			if ((m_Objects != null) && (m_Objects.Length > 0))
			{
				foreach(MarshalObject mobj in m_Objects)
				{
					nOffset = mobj.MarshalTo(pPtr, nOffset);
				}
			}
			return nOffset;
		}

		public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
		{
		
			if ((m_uParams != null) && (m_uParams.Length > 0))
			{
				for (int i = 0; i < m_uParams.Length; i++)
				{
					nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[i]);
				}
			}
			if ((m_Objects != null) && (m_Objects.Length > 0))
			{
				foreach(MarshalObject mobj in m_Objects)
				{
					nOffset = mobj.UnmarshalFrom(pPtr, nOffset);
				}
			}
			return nOffset;
		}

		public abstract int Count { get; }

		public virtual bool Modified 
		{ 
			get { return m_bModified; } 
			set { m_bModified = value; } 
		}

		public object[] Objects
		{
			get { return m_Objects; }
			set { m_Objects = value; }
		}

		public uint[] Uints
		{
			get { return m_uParams; }
			set { m_uParams = value; }
		}

		/// <summary>
		/// Adds m_nOffset to the index, so with m_nOffset 2, this[1] is m_uParams[3]. Marshalling
		/// ignores this offset, and this setter leaves Modified unchanged.
		/// </summary>
		public virtual uint this[int index]
		{
			get { return m_uParams[index + m_nOffset]; }
			set { m_uParams[index + m_nOffset] = value;}
		}

		public virtual uint this[UintAccessor a] 
		{ 
			get 
			{ 
				return this[a.i]; 
			} 
			set 
			{
				this[a.i] = value; 
				Modified = true;
			} 
		}
		/// <summary>
		/// Any nonzero dword reads as true, and the setter stores exactly 1 or 0.
		/// </summary>
		public virtual bool this[BoolAccessor a] 
		{ 
			get 
			{ 
				return this[a.i] != 0; 
			} 
			set 
			{ 
				this[a.i] = (value)?(uint)1:0; 
				Modified = true;
			} 
		}
		public virtual object this[ObjectAccessor a] 
		{ 
			get 
			{ 
				// Object slots are indexed without m_nOffset. With no object list the getter
				// yields null, and the setter does nothing, not even setting Modified.
				if (m_Objects != null)
				{
					return m_Objects[a.i]; 
				}

				return null;
			} 
			set 
			{ 
				if (m_Objects != null)
				{
					m_Objects[a.i] = value; 
					Modified = true;
				}
			} 
		}
		/// <summary>
		/// The slot must already hold a UintObject, which is cast and changed in place rather than
		/// replaced.
		/// </summary>
		public virtual uint this[UintObjectAccessor a]
		{ 
			get { return ((UintObject)this[(ObjectAccessor)a]).u; } 
			set 
			{ 
				((UintObject)this[(ObjectAccessor)a]).u = value; 
				Modified = true;
			} 
		}
		public virtual string this[StringObjectAccessor a]
		{ 
			get { return ((StringObject)this[(ObjectAccessor)a]).s; } 
			set 
			{ 
				((StringObject)this[(ObjectAccessor)a]).s = value; 
				Modified = true;
			} 
		}

		public virtual float this[FloatObjectAccessor a]
		{ 
			get { return ((FloatObject)this[(ObjectAccessor)a]).f; } 
			set 
			{ 
				((FloatObject)this[(ObjectAccessor)a]).f = value; 
				Modified = true;
			} 
		}
	}
}
