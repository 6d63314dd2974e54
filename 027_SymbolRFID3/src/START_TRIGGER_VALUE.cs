using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// The start trigger's parameters; START_TRIGGER.type names the member in use.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct START_TRIGGER_VALUE
    {
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public PERIODIC_TRIGGER periodic;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public GPI_TRIGGER gpi;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public HANDHELD_TRIGGER handheld;
    }
}
