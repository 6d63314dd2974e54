/*
 * Holds one palette entry as four byte-sized slots in blue, green, red, reserved order and copies
 * them byte by byte to or from unmanaged memory, four bytes in all. AccessBITMAPINFO creates one
 * for each palette color after the header.
 */
namespace Symbol.Printing
{
    using System;

    internal class AccessRGBQUAD : Symbol.Marshaller.Accessable
    {
        /// <summary>
        /// The bytes are stored blue, green, red, as in RGBQUAD: b is index 0, r is index 2.
        /// </summary>
        public static Symbol.Marshaller.UintAccessor r = new Symbol.Marshaller.UintAccessor(2);
        public static Symbol.Marshaller.UintAccessor g = new Symbol.Marshaller.UintAccessor(1);
        public static Symbol.Marshaller.UintAccessor b = new Symbol.Marshaller.UintAccessor(0);

        private static int UintCount
        {
            get
            {
                return 4;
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
                return UintCount * 1;
            }
        }

        public override bool HasStructInfo
        {
            get
            {
                return false;
            }
        }

        public AccessRGBQUAD()
            : base(UintCount)
        {
        }

        public AccessRGBQUAD(byte uR, byte uG, byte uB)
            : base(UintCount)
        {
            // Blue goes into slot 0 to match the accessors. Slot 3, the reserved byte, is not set
            // by either constructor.
            m_uParams[0] = uB;
            m_uParams[1] = uG;
            m_uParams[2] = uR;
        }

        public override int MarshalTo(IntPtr pPtr, int nOffset)
        {
            for (int nIdx = 0; nIdx < 4; ++nIdx)
            {
                // Only the low 8 bits of each slot are written, so a slot holding 300 comes out as
                // 44.
                nOffset = Symbol.Marshaller.SymbolMarshal.MarshalByteTo(pPtr, nOffset, (byte)m_uParams[nIdx]);
            }

            return nOffset;
        }

        public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
        {
            byte uTemp = 0;

            for (int nIdx = 0; nIdx < 4; ++nIdx)
            {
                // Reads four bytes and returns nOffset advanced by whatever each read reports.
                nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref uTemp);
                m_uParams[nIdx] = uTemp;
            }

            return nOffset;
        }
    }
}
