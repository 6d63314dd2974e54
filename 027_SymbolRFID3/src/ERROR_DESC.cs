using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// Text of a result code, as rfid_GetErrorDescription returns it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct ERROR_DESC
    {
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string statusDesc;
    }
}
