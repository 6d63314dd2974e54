/*
 * Models a LOGFONT block as thirteen unsigned slots plus one string object for the face name, and
 * fills it from either a System.Drawing Font or a SymbolFont. The static accessors map field names
 * to slot indices. The first five slots are written as 4-byte values, the next eight as single
 * bytes, and the face name follows as a 0x20-sized string object. MarshalTo and UnmarshalFrom
 * follow that order and return the offset past the block; AccessFontInfo relies on this when it
 * writes the block after the font name.
 */
using System;
using System.Drawing;

namespace Symbol.Printing
{
    internal class AccessLOGFONT : Symbol.Marshaller.Accessable
    {
        #region public definition

        public static Symbol.Marshaller.UintAccessor     height = new Symbol.Marshaller.UintAccessor(0);
        public static Symbol.Marshaller.UintAccessor     width = new Symbol.Marshaller.UintAccessor(1);
        public static Symbol.Marshaller.UintAccessor     escapement = new Symbol.Marshaller.UintAccessor(2);
        public static Symbol.Marshaller.UintAccessor     orientation = new Symbol.Marshaller.UintAccessor(3); 
        public static Symbol.Marshaller.UintAccessor     weight = new Symbol.Marshaller.UintAccessor(4); 
        /// <summary>
        /// Slots 5 to 11 use bool accessors and slot 12 an unsigned one, but all eight slots from 5
        /// on are marshalled as single bytes.
        /// </summary>
        public static Symbol.Marshaller.BoolAccessor     italic = new Symbol.Marshaller.BoolAccessor(5);
        public static Symbol.Marshaller.BoolAccessor     underline = new Symbol.Marshaller.BoolAccessor(6);
        public static Symbol.Marshaller.BoolAccessor     strikeOut = new Symbol.Marshaller.BoolAccessor(7);
        public static Symbol.Marshaller.BoolAccessor     charSet = new Symbol.Marshaller.BoolAccessor(8);
        public static Symbol.Marshaller.BoolAccessor     outPrecision = new Symbol.Marshaller.BoolAccessor(9);
        public static Symbol.Marshaller.BoolAccessor     clipPrecision = new Symbol.Marshaller.BoolAccessor(10);
        public static Symbol.Marshaller.BoolAccessor     quality = new Symbol.Marshaller.BoolAccessor(11);
        public static Symbol.Marshaller.UintAccessor     pitchAndFamily = new Symbol.Marshaller.UintAccessor(12);
        /// <summary>
        /// Index 0 here refers to the object array, not the unsigned slots, so it does not clash
        /// with height.
        /// </summary>
        public static Symbol.Marshaller.StringObjectAccessor faceName = new Symbol.Marshaller.StringObjectAccessor(0);

        #endregion public definition

        private static int UintCount
        {
            get
            {
                // Five 4-byte fields plus eight 1-byte fields.
                return 5 + 8;
            }
        }

        private static int ObjectCount
        {
            get
            {
                return 1;
            }
        }

        public AccessLOGFONT() :
            base(UintCount,
                 new Symbol.Marshaller.StringObject[1])
        {
            m_Objects[0] = new Symbol.Marshaller.StringObject(0x20);
        }

        public AccessLOGFONT(Font clsFont)
            : base(UintCount,
                new Symbol.Marshaller.StringObject[1])
        {
            // Must come before the faceName assignment below, because that assignment goes through
            // this object.
            m_Objects[0] = new Symbol.Marshaller.StringObject(0x20);

            // Font.Size is truncated, so a 9.75 size gives a height of 9; no unit conversion is
            // applied.
            this[height] = (uint)clsFont.Size;
            this[faceName] = clsFont.Name;
            // Bold maps to weight 700, and any other style leaves weight 0. Width and
            // pitch-and-family are not set by this constructor.
            this[weight] = (FontStyle.Bold & clsFont.Style) != 0 ? 700u : 0u;
            this[italic] = (FontStyle.Italic & clsFont.Style) != 0;
            this[underline] = (FontStyle.Underline & clsFont.Style) != 0;
            this[strikeOut] = (FontStyle.Strikeout & clsFont.Style) != 0;
        }

        public AccessLOGFONT(SymbolFont clsFont)
            : base(UintCount,
                new Symbol.Marshaller.StringObject[1])
        {
            m_Objects[0] = new Symbol.Marshaller.StringObject(0x20);

            // A nonzero internal height takes precedence over Height; width follows the same rule
            // below.
            if (clsFont.m_nInternalHeight != 0)
            {
                this[height] = (uint)clsFont.m_nInternalHeight;
            }
            else
            {
                this[height] = (uint)clsFont.Height;
            }

            if (clsFont.m_nInternalWidth != 0)
            {
                this[width] = (uint)clsFont.m_nInternalWidth;
            }
            else
            {
                this[width] = (uint)clsFont.Width;
            }

            this[weight] = (uint)clsFont.Weight;

            this[faceName] = clsFont.FaceName;
            this[italic] = clsFont.Italic;
            this[underline] = clsFont.Underline;
            this[strikeOut] = clsFont.StrikeOut;
            this[pitchAndFamily] = (uint)clsFont.Family;
        }

        public override int Count 
        { 
            get 
            {
                // The thirteen unsigned slots plus the face name object.
                return 5 + 8 + 1;
            }
        }

        public override int MarshalSize 
        { 
            get 
            {
                // 20 bytes of 4-byte fields, 8 single bytes, and 0x20 * 2 = 64 bytes for the face
                // name: 92 in all.
                return 4 * 5 + 8 + 0x20 * 2;
            }
        }

        public override bool HasStructInfo 
        { 
            get 
            {
                return false;
            }
        }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            for (int nIdx = 0; nIdx < 5; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalDwordTo(pPtr, nOffset, m_uParams[nIdx]);
            }
            for (int nIdx = 5; nIdx < 5 + 8; ++nIdx)
            {
                // The cast keeps only the low 8 bits, so a slot holding 0x1FF is written as 0xFF.
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalByteTo(pPtr, nOffset, (byte)m_uParams[nIdx]);
            }

            nOffset = ((Symbol.Marshaller.StringObject)m_Objects[0]).MarshalTo(pPtr, nOffset);

            return nOffset;
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            byte uTemp = 0;
            
            for (int nIdx = 0; nIdx < 5; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[nIdx]);
            }
            for (int nIdx = 5; nIdx < 5 + 8; ++nIdx)
            {
                // Each byte read is widened back into its slot through the shared temporary.
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref uTemp);
                m_uParams[nIdx] = uTemp;
            }

            nOffset = ((Symbol.Marshaller.StringObject)m_Objects[0]).UnmarshalFrom(pPtr, nOffset);

            return nOffset;
        }
    }
}
