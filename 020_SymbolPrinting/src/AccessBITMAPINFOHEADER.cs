/*
 * Describes a bitmap header as eleven unsigned slots and writes them to, or reads them from,
 * unmanaged memory in a fixed 40-byte layout: three 4-byte fields, two 2-byte fields, then six
 * 4-byte fields. The static accessors name the slots by index. Both constructors fill the size,
 * plane and bit-count slots, so a header built here is 1 bit per pixel with one plane. MarshalTo
 * and UnmarshalFrom walk the slots in the same order and return the offset just past the header,
 * so a caller can go on with the next item.
 */
using System;

namespace Symbol.Printing
{
    internal class AccessBITMAPINFOHEADER : Symbol.Marshaller.Accessable
    {
        #region public definition

        public static Symbol.Marshaller.UintAccessor biSize = new Symbol.Marshaller.UintAccessor(0);
        public static Symbol.Marshaller.UintAccessor biWidth = new Symbol.Marshaller.UintAccessor(1);
        public static Symbol.Marshaller.UintAccessor biHeight = new Symbol.Marshaller.UintAccessor(2);
        public static Symbol.Marshaller.UintAccessor biPlanes = new Symbol.Marshaller.UintAccessor(3);
        public static Symbol.Marshaller.UintAccessor biBitCount = new Symbol.Marshaller.UintAccessor(4);
        public static Symbol.Marshaller.UintAccessor biCompression = new Symbol.Marshaller.UintAccessor(5);
        public static Symbol.Marshaller.UintAccessor biSizeImage = new Symbol.Marshaller.UintAccessor(6);
        public static Symbol.Marshaller.UintAccessor biXPelsPerMeter = new Symbol.Marshaller.UintAccessor(7);
        public static Symbol.Marshaller.UintAccessor biYPelsPerMeter = new Symbol.Marshaller.UintAccessor(8);
        public static Symbol.Marshaller.UintAccessor biClrUsed = new Symbol.Marshaller.UintAccessor(9);
        public static Symbol.Marshaller.UintAccessor biClrImportant = new Symbol.Marshaller.UintAccessor(10);

        #endregion public definition

        private static int UintCount
        {
            get
            {
                // 3 + 2 + 6 mirrors the three field groups that MarshalTo and UnmarshalFrom loop
                // over.
                return 3 + 2 + 6;
            }
        }

        public override int Count
        {
            get
            {
                return UintCount;
            }
        }

        public override int MarshalSize
        {
            get
            {
                // Sums to 40: nine 4-byte fields and two 2-byte fields. Both constructors also
                // store this value in the first slot.
                return 4 + 4 + 4 + 2 + 2 + 4 + 4 + 4 + 4 + 4 + 4;
            }
        }

        public override bool HasStructInfo
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sets only size, planes and bit count; width, height and image size are not assigned
        /// here.
        /// </summary>
        public AccessBITMAPINFOHEADER()
            : base(UintCount)
        {
            m_uParams[0] = (uint)MarshalSize;
            m_uParams[3] = 1;
            m_uParams[4] = 1;
        }

        public AccessBITMAPINFOHEADER(int nWidth, int nHight)
            : base(UintCount)
        {
            m_uParams[0] = (uint)MarshalSize;
            m_uParams[1] = (uint)nWidth;
            m_uParams[2] = (uint)nHight;
            m_uParams[3] = 1;
            m_uParams[4] = 1;
            // + binds tighter than &, so each row is rounded up to a multiple of 32 bits and then
            // divided by 8 to get bytes. Width 100 gives 131 & ~31 = 128, which is 16 bytes per
            // row, and height 50 then gives 800.
            m_uParams[6] = (uint)(nWidth + 31 & ~31) / 8 * (uint)nHight;
        }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            for (int nIdx = 0; nIdx < 3; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalDwordTo(pPtr, nOffset, m_uParams[nIdx]);
            }
            // Slots 3 and 4 are held as uint but written as 16-bit words, so only their low 16
            // bits are kept.
            for (int nIdx = 3; nIdx < 5; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalWordTo(pPtr, nOffset, (UInt16)m_uParams[nIdx]);
            }
            for (int nIdx = 5; nIdx < 11; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalDwordTo(pPtr, nOffset, m_uParams[nIdx]);
            }

            return nOffset;
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            UInt16 uTemp = 0;

            for (int nIdx = 0; nIdx < 3; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[nIdx]);
            }
            for (int nIdx = 3; nIdx < 5; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalWordFrom(pPtr, nOffset, ref uTemp);
                m_uParams[nIdx] = uTemp;
            }
            for (int nIdx = 5; nIdx < 11; ++nIdx)
            {
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[nIdx]);
            }

            return nOffset;
        }
    }
}
