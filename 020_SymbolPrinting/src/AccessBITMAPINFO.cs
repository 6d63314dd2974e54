/*
 * Builds a bitmap info block for a Bitmap: a header object in slot 0, followed by one RGB quad per
 * palette color. The total byte size is worked out once at construction as the sum of the parts.
 */
using System.Drawing;

namespace Symbol.Printing
{
    internal class AccessBITMAPINFO : Symbol.Marshaller.Accessable
    {
        #region public definition

        /// <summary>
        /// Index 0 matches the slot where both constructors put the header.
        /// </summary>
        public static Symbol.Marshaller.ObjectAccessor bmiHeader = new Symbol.Marshaller.ObjectAccessor(0);

        #endregion public definition

        private int m_nNumColors;
        private int m_nMarshalSize;

        public override int Count
        {
            get
            {
                return 1 + m_nNumColors;
            }
        }

        public override int MarshalSize
        {
            get
            {
                return m_nMarshalSize;
            }
        }

        public AccessBITMAPINFO(Bitmap bmp)
        {
            m_nNumColors = 0;
            m_Objects = new object[1];
            m_Objects[0] = new AccessBITMAPINFOHEADER(bmp.Width, bmp.Height);
            m_nMarshalSize = ((AccessBITMAPINFOHEADER)m_Objects[0]).MarshalSize;
        }

        public AccessBITMAPINFO(Bitmap bmp, Color[] colors)
        {
            // colors must not be null; an empty array yields just the header, like the other
            // constructor.
            m_nNumColors = colors.Length;
            m_Objects = new object[m_nNumColors + 1];
            m_Objects[0] = new AccessBITMAPINFOHEADER(bmp.Width, bmp.Height);
            for (int nIdx = 0; nIdx < colors.Length; ++nIdx)
            {
                m_Objects[nIdx+1] = new AccessRGBQUAD(colors[nIdx].R, colors[nIdx].G, colors[nIdx].B);
            }
            m_nMarshalSize = 0;
            // The size is summed once here. For example, two colors give 40 + 4 + 4 = 48 bytes,
            // while the palette-free constructor stops at the header's 40.
            foreach (Symbol.Marshaller.MarshalObject oObject in m_Objects)
            {
                m_nMarshalSize += oObject.MarshalSize;
            }
        }
    }
}
