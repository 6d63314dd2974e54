using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// Name and version of one reader module, an entry of READER_MODULE_VERSIONS.pVersionList.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct VERSION
    {
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string moduleName;
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
        public string moduleVersion;
    }
}
