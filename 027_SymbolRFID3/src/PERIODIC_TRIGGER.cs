/*
 * A period in milliseconds plus a pointer to a start time held elsewhere.
 */
using System;
namespace Symbol.RFID3 {
    internal struct PERIODIC_TRIGGER 
    {
        public uint periodMilliseconds;
        public IntPtr startTime;
    }
}
