/*
 * Serialises values into and out of unmanaged memory at byte offsets. Each MarshalObject writes or
 * reads itself starting at a given offset and returns the offset just past what it handled, so
 * callers chain calls to lay out a structure field by field. GapObject skips bytes; UintObject,
 * FloatObject and StringObject each handle one value. Accessable writes an array of 32-bit words
 * followed by nested MarshalObjects, and reads must use the same sequence of objects for the
 * offsets to line up. Accessable also exposes its contents through accessor-keyed indexers that
 * set a Modified flag when written.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;

namespace Symbol.Marshaller
{

    public abstract class MarshalObject
	{
        /// <summary>
        /// Returns nOffset advanced by the bytes handled, so a 2-byte UintObject written at offset
        /// 8 returns 10.
        /// </summary>
        public abstract int MarshalTo(IntPtr pPtr, int nOffset);
        public abstract int UnmarshalFrom(IntPtr pPtr, int nOffset);
        /// <summary>
        /// The default of 0 makes AllocMarshalPtr return IntPtr.Zero; of the classes here only
        /// FloatObject overrides it, with 4.
        /// </summary>
        public virtual int MarshalSize
        {
            get { return 0; }
        }
        public virtual bool HasStructInfo
        {
            get { return true; }
        }
        /// <summary>
        /// Allocates MarshalSize bytes. When HasStructInfo is true, it calls
        /// SymbolMarshal.MarshalStructInfoTo at offset 0 with the size and 8 before any field data
        /// is written. Release the block with FreeMarshalPtr.
        /// </summary>
        public virtual IntPtr AllocMarshalPtr()
        {
            IntPtr pPtr = IntPtr.Zero;
            if (MarshalSize > 0)
            {
                pPtr = SymbolMarshal.AllocHGlobal( MarshalSize);
                if (HasStructInfo &&  pPtr != IntPtr.Zero)
                    SymbolMarshal.MarshalStructInfoTo(pPtr, 0, MarshalSize, 8);
            }
            return pPtr;
        }
        public virtual  void FreeMarshalPtr(IntPtr pPtr)
        {
            // Ignoring IntPtr.Zero lets this pair with AllocMarshalPtr even when nothing was
            // allocated.
            if (pPtr != IntPtr.Zero) 
                SymbolMarshal.FreeHGlobal(pPtr);
        }
 	}

    public class GapObject : MarshalObject
    {
        private int m_len;
        public GapObject(int len) { m_len = len; }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            // Advances past m_len bytes without reading or writing them, so their contents stay as
            // they were.
            return nOffset + m_len;
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            return nOffset + m_len;
        }       
    }
    
    // Marshal simple "unsigned Int32" or "unsigned Int16" or "byte"
    [CLSCompliant(false)]
    public class  UintObject: MarshalObject
    {
        private UInt32 m_u;
        /// <summary>
        /// Valid widths are 1, 2 or 4 bytes.
        /// </summary>
        private int m_len;  // default is "DWORD" or 4 bytes

        public UintObject()
        {
            m_u = 0;
            m_len = 4;    // default is "DWORD" or 4 bytes
        }

        public UintObject(UInt32 u)
        {
            m_u = u;
            m_len = 4;    // default is "DWORD" or 4 bytes
        }

        public UintObject(UInt32 u, int len)
        {
            m_u = u;
            // The check runs before m_len is assigned, so a width such as 3 throws
            // WrongMarshalSizeException and no object is produced.
            switch (len)
            {
                case 1:
                case 2:
                case 4:
                    break;
                default:
                    throw new WrongMarshalSizeException("UintObject.m_len");
            }
            // No errors if got to here
            m_len = len;
        }
        
        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            Byte bt;
            UInt16 w;
            // Narrower widths keep only the low bits, so 0x1234 written with width 1 stores 0x34.
            switch (m_len)
            {
                case 1:
                    bt = (Byte)m_u;
                    nOffset = SymbolMarshal.MarshalByteTo(pPtr, nOffset, bt);
                    return nOffset;
                case 2:
                    w = (UInt16)m_u;
                    nOffset = SymbolMarshal.MarshalWordTo(pPtr, nOffset, w);
                    return nOffset;

                case 4:
                    nOffset = SymbolMarshal.MarshalDwordTo(pPtr, nOffset, m_u);
                    return nOffset;
                default:
                    throw new WrongMarshalSizeException("UintObject.MarshalTo");
            }
        }
        
        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            Byte bt;
            UInt16 w;
            // Reads zero-extend into m_u, so a 2-byte 0xFFFF becomes 65535.
            switch (m_len)
            {
                case 1:
                    bt = 0;
                    nOffset = SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref bt);
                    m_u = (UInt32) bt;
                    return nOffset;
                case 2:
                    w = 0;
                    nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr, nOffset, ref w);
                    m_u = (UInt32) w;
                    return nOffset;
                case 4:
                    nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_u);
                    return nOffset;
                default:
                    throw new WrongMarshalSizeException("UintObject.MarshalTo");
            }
        }
        public UInt32 u
        {
            get {return m_u; }
            set {m_u = value; }
        }
    }

    public class  FloatObject: MarshalObject
    {
        private float m_float;

        public FloatObject()
        {
            m_float=0.0F;
        }
        public FloatObject(float f)
        {
            m_float=f;
        }

        public override int MarshalSize
        {
            get { return 4; }
        }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            // The float goes into a temporary 4-byte unmanaged buffer and is then copied one byte
            // at a time. The destination offset therefore needs no alignment, and the bytes keep
            // the platform's native order. The temporary buffer is freed before returning.
            float [] f1 = new float[1];
            Byte bt=0;
            f1[0]=m_float;

            IntPtr hptrHeapBlockSrc = SymbolMarshal.AllocHGlobal(4);
            Marshal.Copy(f1,0,hptrHeapBlockSrc,1);

            for (int i=0; i<4; i++)
            {
                bt = Marshal.ReadByte(hptrHeapBlockSrc, i);
                Marshal.WriteByte(pPtr, nOffset, bt);
                nOffset++;
            }
            SymbolMarshal.FreeHGlobal(hptrHeapBlockSrc);
            return nOffset;
        }
        
        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            // Mirror of MarshalTo: four bytes are gathered into a temporary buffer, reinterpreted
            // as a float, and nOffset advances by 4.
            float [] f1 = new float[1];
            Byte bt=0;
            
            IntPtr hptrHeapBlockSrc = SymbolMarshal.AllocHGlobal(4);
            
            for (int i=0; i<4; i++)
            {
                bt = Marshal.ReadByte(pPtr, nOffset);
                Marshal.WriteByte(hptrHeapBlockSrc, i, bt);
                nOffset++;
            }
            Marshal.Copy(hptrHeapBlockSrc,f1,0,1);
            m_float=f1[0];
            SymbolMarshal.FreeHGlobal(hptrHeapBlockSrc);
            return nOffset;
        }
        public float f
        {
            get {return m_float; }
            set {m_float = value; }
        }
    }
    
    public class  StringObject: MarshalObject
    {
        private string m_s;
        private int m_len;
        private bool m_bAscii;

        public StringObject()
        {
            m_s = "";
            m_len = 260;  // Default
            m_bAscii = false;  // Use UCS2-LE
       }

        public StringObject(string s)
        {
            m_s = s;
            m_len = 260;  // Default
            m_bAscii = false;  // Use UCS2-LE
        }

        public StringObject(int len)
        {
            m_s = "";
            m_len = len;  
            m_bAscii = false;  // Use UCS2-LE
       }

        public StringObject(bool bAscii)
        {
            m_s = "";
            m_len = 260;  // Default
            m_bAscii = bAscii;  
       }

        public StringObject(string s, int len)
        {
            m_s = s;
            m_len = len;  
            m_bAscii = false;  // Use UCS2-LE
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
            // The configured m_len, not the length of m_s, is passed along with IsAscii, which
            // selects single-byte text instead of UCS2-LE.
            nOffset = SymbolMarshal.MarshalStringTo(pPtr, nOffset, m_s, m_len, IsAscii);
            return nOffset;
        }
        
        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            nOffset = SymbolMarshal.UnmarshalStringFrom(pPtr, nOffset, ref m_s, m_len, IsAscii);
            return nOffset;
        }

        public string s
        {
            get {return m_s; }
            set {m_s = value; }
        }

        public bool IsAscii
        {
            get {return m_bAscii; }
        }

        public int Length
        {
            get {return m_len; }
        }

    }

    /// <summary>
    /// Holds a structure as a UInt32 array plus an array of nested MarshalObjects; derived classes
    /// supply Count.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class Accessable : MarshalObject
    {
        // Marshaller data members
        protected internal bool m_bModified;
        /// <summary>
        /// Added to every int index, so index 0 with an offset of 2 reads m_uParams[2]. It does not
        /// affect marshalling, which always covers the whole array.
        /// </summary>
        protected internal int m_nOffset;
        protected internal UInt32 [] m_uParams;
        /// <summary>
        /// The marshalling loops cast each element to MarshalObject, so any other type throws
        /// InvalidCastException and a null element throws NullReferenceException.
        /// </summary>
        protected internal object [] m_Objects;
        
        //Constructors
        public Accessable()
        {
            m_uParams = null;
            m_nOffset = 0;
            m_Objects = null;
        }
        public Accessable(int nSize)
        {
            m_uParams = new UInt32[nSize];
            m_nOffset = 0;
            m_Objects = null;
        }
        public Accessable(int nSize, int nOffset)
        {
            m_uParams = new UInt32[nSize];
            m_nOffset = nOffset;
            m_Objects = null;
        }

        public Accessable(int nSize, object [] Objects)
        {
            m_uParams = new UInt32[nSize];
            m_nOffset = 0;
            m_Objects = Objects;
        }
        public Accessable(int nSize, int nOffset, object [] Objects)
        {
            m_uParams = new UInt32[nSize];
            m_nOffset = nOffset;
            m_Objects = Objects;
        }
        public Accessable(Accessable a)
        {
            // Array.Clone is shallow: the copy gets its own word array but shares the nested
            // MarshalObject instances with the source. Modified is not copied and starts false.
            m_uParams = (UInt32[])((UInt32[])a.m_uParams).Clone();
            m_nOffset = a.m_nOffset;
            if(a.m_Objects == null)
                m_Objects = null;
            else
                m_Objects = (Object[])((Object[])a.m_Objects).Clone();
        }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            // Words go first, four bytes each, then nested objects in array order. Three words and
            // a 2-byte UintObject starting at offset 0 end at 14.
            if ((m_uParams != null) && (m_uParams.Length > 0))
            {
                foreach(UInt32 i in m_uParams) 
                    nOffset = SymbolMarshal.MarshalDwordTo(pPtr, nOffset, i); 
            }

            if ((m_Objects != null) && (m_Objects.Length > 0))
            {
                foreach(MarshalObject o in m_Objects)
                    nOffset = o.MarshalTo(pPtr, nOffset);
            }
            return nOffset;
            
            
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            // Reads back in the same order, overwriting each element of m_uParams in place and
            // letting each nested object update itself.
            if ((m_uParams != null) && (m_uParams.Length > 0))
            {
                for(int i=0; i<m_uParams.Length; i++ ) 
                    nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[i]); 
            }
            
            if ((m_Objects != null) && (m_Objects.Length > 0))
            {
                foreach(MarshalObject o in m_Objects)
                    nOffset = o.UnmarshalFrom(pPtr, nOffset);
            }
            return nOffset;
        }

        // Property Accessors
        public virtual bool Modified
        {
            get {return m_bModified; }
            set {m_bModified = value; }
        }
        public abstract int Count{get;}
        public Object [] Objects
        {
            get {return m_Objects; }
            set {m_Objects = value; }
        }
        public UInt32 [] Uints
        {
            get {return m_uParams; }
            set 
            {
                m_uParams = value; 
            }
        }
        public virtual UInt32 this[int index]
        {
            // This plain int indexer does not set Modified; only the accessor-keyed indexers below
            // do.
            set { m_uParams[index + m_nOffset] = value; }
            get { return m_uParams[index + m_nOffset]; }
        }

        public virtual UInt32 this[UintAccessor a]
        {
            set 
            { 
                this[a.i] = value;
                Modified = true;
            }
            get { return this[a.i]; }
        }

        public virtual Boolean this[BoolAccessor a]
        {
            set 
            { 
                // Stores true as 1 and false as 0, but the getter treats any nonzero word as true.
                this[a.i] = (UInt32)((value)?(1):(0));
                Modified = true;
            }
            get 
            { 
                if (this[a.i] != 0) return true;
                return false;
            }
        }

        public virtual Object this[ObjectAccessor a]
        {
            // With no object array, writes are silently dropped and reads return null.
            set { if(m_Objects != null) {
                    m_Objects[a.i] = value;
                    Modified = true;
                }
                }
            get { if(m_Objects != null) return m_Objects[a.i];
                return null;}
        }

        public virtual UInt32 this[UintObjectAccessor a]
        {
            // Reaches the slot through the ObjectAccessor indexer and casts it. A slot of another
            // type throws InvalidCastException, and an empty slot or missing array throws
            // NullReferenceException. Setting changes the shared object, so copies made by the
            // copy constructor see the change too.
            get {return ((UintObject)this[(ObjectAccessor)a]).u;}
            set 
            { 
                ((UintObject)this[(ObjectAccessor)a]).u = value;
                Modified = true;
            }
        }

        public virtual String this[StringObjectAccessor a]
        {
            get {return ((StringObject)this[(ObjectAccessor)a]).s;}
            set 
            { 
                ((StringObject)this[(ObjectAccessor)a]).s = value;
                Modified = true;
            }
        }

        public virtual float this[FloatObjectAccessor a]
        {
            get {return ((FloatObject)this[(ObjectAccessor)a]).f;}
            set 
            { 
                ((FloatObject)this[(ObjectAccessor)a]).f = value;
                Modified = true;
            }
        }
    }
}
