/*
 * Overlays every stop trigger variant at offset zero, as a C union does, so writing one member
 * overwrites the bytes the others read.
 */
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// The stop trigger's parameters; STOP_TRIGGER.type names the member in use.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct STOP_TRIGGER_VALUE
    {
        [FieldOffset(0)]
        public uint duration;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public GPI_TRIGGER gpi;
        /// <summary>
        /// tagObservation and numAttempts share one type and one offset, so only the trigger type
        /// tells them apart.
        /// </summary>
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public TRIGGER_WITH_TIMEOUT tagObservation;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public TRIGGER_WITH_TIMEOUT numAttempts;
        [FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public HANDHELD_TRIGGER handheld;
    }
}
