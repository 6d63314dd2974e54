namespace TelbeLix
{
    /// <summary>
    /// Defines the MPR message. MPR = MAR + RFID
    /// </summary>
    class MPRMsg
    {
        /// <summary>
        /// Starts as an empty list, so DataBytes is non-null until a caller assigns null.
        /// </summary>
        private byteList databytes = new byteList(); // byte array for byte values of the message
        /// <summary>
        /// object representing the message bytes
        /// </summary>
        public byteList DataBytes
        {
            set
            {
                this.databytes = value;
            }
            get
            {
                return this.databytes;
            }
        }

    }
}
