namespace Symbol.RFID3 {
	/// <summary>
	/// Values sent to the native layer as numbers.
	/// </summary>
	public enum RADIO_POWER_STATE
	{
		OFF = 0,											// Radio Power OFF
		ON = 1												// Radio Power ON
	}
}
