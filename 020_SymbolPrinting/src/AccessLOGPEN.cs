/*
 * Builds a LOGPEN-style block of four unsigned slots: a style, a point pair whose x holds the line
 * thickness and whose y is fixed at 1, and a color. Both constructors set the style to 0. The
 * first leaves the color at 0, and the second packs the pen's color. MarshalSize reports 16 bytes,
 * four 4-byte values.
 */
using System.Drawing.Drawing2D;

namespace Symbol.Printing
{
    internal class AccessLOGPEN : Symbol.Marshaller.Accessable
    {
        #region public definition

        public static Symbol.Marshaller.UintAccessor style = new Symbol.Marshaller.UintAccessor(0);
        public static Symbol.Marshaller.UintAccessor point_x = new Symbol.Marshaller.UintAccessor(1);
        public static Symbol.Marshaller.UintAccessor point_y = new Symbol.Marshaller.UintAccessor(2);
        public static Symbol.Marshaller.UintAccessor color = new Symbol.Marshaller.UintAccessor(3);

        #endregion public definition

        static private int UintCount
        {
            get
            {
                return 1 + 2 + 1;
            }
        }

        static private int ObjectCount
        {
            get
            {
                return 0;
            }
        }

        public AccessLOGPEN(uint uThickness)
            : base(UintCount)
        {
            this[style] = 0;
            this[point_x] = uThickness;
            this[point_y] = 1;
            this[color] = 0;
        }

        public AccessLOGPEN(System.Drawing.Pen clsPen, uint uThickness)
            : base(UintCount)
        {
            this[style] = 0;
            this[point_x] = uThickness;
            this[point_y] = 1;
            uint uTemp;
            // Packs the color as 0x00BBGGRR with red in the lowest byte. Pure red (255, 0, 0)
            // gives 0x000000FF, pure blue gives 0x00FF0000, and alpha is dropped.
            uTemp = (uint)(clsPen.Color.B); uTemp = (uTemp << 8) + (uint)(clsPen.Color.G); uTemp = (uTemp << 8) + (uint)(clsPen.Color.R);
            this[color] = uTemp;
        }

        public override int Count
        {
            get
            {
                return 1 + 2 + 1;
            }
        }

        public override int MarshalSize
        {
            get
            {
                return 4 + 4 + 4 + 4;
            }
        }

        public override bool HasStructInfo
        {
            get
            {
                return false;
            }
        }
    }
}
