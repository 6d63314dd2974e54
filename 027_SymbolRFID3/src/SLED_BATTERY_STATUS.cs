namespace Symbol.RFID3 {
    /// <summary>
    /// Charge level (percent) and state of the sled battery.
    /// </summary>
    internal struct SLED_BATTERY_STATUS
    {
        public uint batteryLevel;
        public BATTERY_STATE state;
    }
}
