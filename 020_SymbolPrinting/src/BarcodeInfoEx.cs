/*
 * Groups barcode settings as plain public fields: a bar width, a float ratio, integer values and
 * one unsigned field.
 */
namespace Symbol.Printing
{
    internal struct BarcodeInfoEx
    {
        public int width;
        public float ratio;
        public int XDval;
        public int YDval;
        public int Dval;
        public int Cval;
        public int Sval;
        public int Density;
        public int TextType;
        public uint unIncrementDecrement;
    }
}
