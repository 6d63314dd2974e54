namespace Symbol.RFID3 {
    /// <summary>
    /// User LED setting: color, how long in seconds, and whether it blinks (nonzero).
    /// </summary>
    internal struct LED_INFO
    {
        public LED_COLOR ledColor;
        public uint duration;
        public byte blink;
    }
}
