namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// UART type.
	/// </summary>
	public enum UARTTypes : int
	{
		/// <summary>
		/// Compare against ConfigData.UART. A failed read gives -1, which is not listed.
		/// </summary>
		NONE			= 0x00,
		EXT_DUART		= 0x01	
	}
}
