namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// bluetooth type.
	/// </summary>
	public enum BluetoothTypes : int
	{
		/// <summary>
		/// Compare against ConfigData.BLUETOOTH. A failed read gives -1, which is not listed.
		/// </summary>
		NONE							= 0x00,
		SNAPPER							= 0x01,
		BCM							    = 0x02
    }
}
