namespace TelbeLix
{
    /// <summary>
    /// status of a configurable IO pin
    /// </summary>
    public struct IOPinStatus
    {
        /// <summary>
        /// Name of the Configurable pin
        /// </summary>
        public IOPins pin;
        /// <summary>
        /// true indicates logic High(1), false is low(0) for the Configurable pin
        /// </summary>
        public bool pinStatus;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pin">Configurable Pin</param>
        /// <param name="pinStatus">Logic High indicates true,false indicates Logic Low</param>
        public IOPinStatus(IOPins pin, bool pinStatus)
        {
            // Plain value pair; true stands for logic high on the pin.
            this.pin = pin;
            this.pinStatus = pinStatus;
        }

    }// end of struct IOPinStatus
    
}// end of namespace TelbeLix
