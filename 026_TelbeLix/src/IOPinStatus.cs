namespace TelbeLix
{
	///<summary>
	/// This is type for IOPortScheme.
	/// </summary>
	public struct IOPinStatus
	{
		///<summary>IO number on reader</summary>
		public IOPins pin;
		///<summary>Value of the pin</summary>
		public bool pinStatus;

		///<summary>Creates a new structure with the given values</summary>
		public IOPinStatus(IOPins pin, bool pinStatus)
		{
			// Pairs one pin with its state. No range is checked on pin.
			this.pin = pin;
			this.pinStatus = pinStatus;
		}		
	}	
}
