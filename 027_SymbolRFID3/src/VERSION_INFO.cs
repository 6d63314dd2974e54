using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// Version of the reader library, as RFID_GetDllVersionInfo returns it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct VERSION_INFO
    {
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string dllVersion;
    }
}
