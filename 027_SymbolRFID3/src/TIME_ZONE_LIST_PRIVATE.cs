using System;

namespace Symbol.RFID3 {
    /// <summary>
    /// The reader's time zones: TimeZoneList points at numTimeZones pointers to UTF-16 names.
    /// </summary>
    internal struct TIME_ZONE_LIST_PRIVATE
    {
        public int numTimeZones;
        public int activeTimeZoneIndex;
        public IntPtr TimeZoneList;
    }
}
