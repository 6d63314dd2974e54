/*
 * Pairs a font name with a LOGFONT block and marshals them in that order: first the name, then the
 * LOGFONT at the offset the name write returns. UnmarshalFrom reads them back in the same order.
 * FontName and LogFont let callers set or read either part.
 */
using System;

namespace Symbol.Printing
{
    internal class AccessFontInfo : Symbol.Marshaller.Accessable
    {
        private string m_sFontName = null;
        private AccessLOGFONT m_clsLogFont;

        private static int UintCount
        {
            get
            {
                return 0;
            }
        }
        private static int ObjectCount
        {
            get
            {
                return 2;
            }
        }

        public AccessFontInfo() : base()
        {
            // The LOGFONT starts empty, and FontName stays null until it is set.
            m_clsLogFont = new AccessLOGFONT();
        }

        
        public override int Count
        {
            get
            {
                return 2;
            }
        }

        public override int MarshalSize
        {
            get
            {
                // 0x40 bytes are counted for the name, so adding the LOGFONT's 92 bytes gives a
                // total of 156.
                return 0x40 + ((Symbol.Marshaller.MarshalObject)m_clsLogFont).MarshalSize;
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
            // The 32 passed here and the 0x40 in MarshalSize both describe the name field, so
            // change them together.
            nOffset = Symbol.Marshaller.SymbolMarshal.MarshalStringTo(pPtr, 0, m_sFontName, 32);
            nOffset = ((Symbol.Marshaller.MarshalObject)m_clsLogFont).MarshalTo(pPtr, nOffset);

            return nOffset;
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalStringFrom(pPtr, 0, ref m_sFontName, 32);
            nOffset = ((Symbol.Marshaller.MarshalObject)m_clsLogFont).UnmarshalFrom(pPtr, nOffset);

            return nOffset;
        }

        public String FontName
        {
            get
            {
                return m_sFontName;
            }
            set
            {
                m_sFontName = value;
            }
        }

        public AccessLOGFONT LogFont
        {
            get
            {
                return m_clsLogFont;
            }
            set
            {
                m_clsLogFont = value;
            }
        }
    }
}
