namespace Symbol.RFID3 {
    /// <summary>
    /// USB operation mode of the reader; allowLLRPConnectionOverride is nonzero for true.
    /// </summary>
    internal struct USB_OPERATION_INFO
    {
        public USB_OPERATION_MODE mode;
        public byte allowLLRPConnectionOverride;
    }
}
