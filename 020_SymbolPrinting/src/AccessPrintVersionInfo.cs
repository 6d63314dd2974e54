/*
 * Holds four unsigned version numbers in slots named by the static accessors. Unlike the other
 * blocks here, it reports HasStructInfo as true, and its MarshalSize adds
 * SymbolMarshal.StructInfoSize to the 16 bytes of the four values. The constructor assigns no
 * values itself.
 */
namespace Symbol.Printing
{
    internal class AccessPrintVersionInfo : Symbol.Marshaller.Accessable
    {
        #region public definition

        public static Symbol.Marshaller.UintAccessor CAPIVersion  = new Symbol.Marshaller.UintAccessor(0);
        public static Symbol.Marshaller.UintAccessor PddVersion = new Symbol.Marshaller.UintAccessor(1);
        public static Symbol.Marshaller.UintAccessor MddVersion = new Symbol.Marshaller.UintAccessor(2);
        public static Symbol.Marshaller.UintAccessor TldVersion = new Symbol.Marshaller.UintAccessor(3);

        #endregion public definition

        static private int UintCount
        {
            get
            {
                return 4;
            }
        }

        static private int ObjectCount
        {
            get
            {
                return 0;
            }
        }

        public override int Count
        {
            get
            {
                return 4;
            }
        }

        public override int MarshalSize
        {
            get
            {
                return UintCount * 4 + Symbol.Marshaller.SymbolMarshal.StructInfoSize;
            }
        }

        public override bool HasStructInfo
        {
            get
            {
                return true;
            }
        }

        public AccessPrintVersionInfo()
            : base(UintCount)
        {
        }
    }
}
