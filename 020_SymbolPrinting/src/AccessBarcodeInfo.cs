/*
 * Packs barcode settings into a per-printer layout chosen by the start of the printer name. Oneil
 * and Comtec names get six plain unsigned values. Monarch9450 and Zebra names get marshal objects
 * in which the wide-to-narrow ratio is kept as a float, and Monarch9450 adds a seventh entry set
 * to zero. Any other name, including other Monarch models, leaves Count and MarshalSize at zero.
 */
namespace Symbol.Printing
{
    internal class AccessBarcodeInfo : Symbol.Marshaller.Accessable
    {
        

        private int m_nCount = 0;

        public override int Count 
        { 
            get 
            {
                return m_nCount;
            }
        }

        public override int MarshalSize 
        { 
            get 
            {
                // Counts four bytes per entry: 24 for six entries, 28 for the seven-entry
                // Monarch9450 layout.
                return 4 * m_nCount;
            }
        }

        public override bool HasStructInfo 
        { 
            get 
            {
                return false;
            }
        }

        public AccessBarcodeInfo(string sPrinterName, BarCodeInfo clsBarcodeInfo)
        {
            // A null printer name throws NullReferenceException at this call.
            if (sPrinterName.StartsWith("Oneil") || sPrinterName.StartsWith("Comtec"))
            {
                m_nCount = 6;
                m_uParams = new uint[m_nCount];
                m_uParams[0] = (uint)clsBarcodeInfo.NarrowBarWidth;
                // Only this branch converts the ratio to an unsigned integer; the other branches
                // keep it as a float object.
                m_uParams[1] = (uint)clsBarcodeInfo.RatioWideToNarrow;
                m_uParams[2] = (uint)clsBarcodeInfo.NarrowElementWidth;
                m_uParams[3] = (uint)clsBarcodeInfo.NarrowElementHeight;
                m_uParams[4] = (uint)clsBarcodeInfo.NumberOfColumns;
                m_uParams[5] = (uint)clsBarcodeInfo.SecurityLevel;
            }
            else if (sPrinterName.StartsWith("Monarch9450"))
            {
                // This branch must stay ahead of the plain Monarch test, which would otherwise
                // also match Monarch9450 names and leave them with an empty layout.
                m_nCount = 7;
                m_Objects = new Symbol.Marshaller.MarshalObject[7];
                m_Objects[0] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowBarWidth);
                m_Objects[1] = new Symbol.Marshaller.FloatObject(clsBarcodeInfo.RatioWideToNarrow);
                m_Objects[2] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowElementWidth);
                m_Objects[3] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowElementHeight);
                m_Objects[4] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NumberOfColumns);
                m_Objects[5] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.SecurityLevel);
                // The seventh entry is always written as zero.
                m_Objects[6] = new Symbol.Marshaller.UintObject(0);
            }
            else if (sPrinterName.StartsWith("Monarch"))
            {
            }
            else if (sPrinterName.StartsWith("Zebra"))
            {
                m_nCount = 6;
                m_Objects = new Symbol.Marshaller.MarshalObject[6];
                m_Objects[0] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowBarWidth);
                m_Objects[1] = new Symbol.Marshaller.FloatObject(clsBarcodeInfo.RatioWideToNarrow);
                m_Objects[2] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowElementWidth);
                m_Objects[3] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NarrowElementHeight);
                m_Objects[4] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.NumberOfColumns);
                m_Objects[5] = new Symbol.Marshaller.UintObject((uint)clsBarcodeInfo.SecurityLevel);
            }
        }
    }
}
