namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Usb type.
	/// </summary>
	public enum USBTypes : int
	{
		/// <summary>
		/// Compare against ConfigData.USB. A failed read gives -1, which is not listed.
		/// </summary>
		NONE							= 0x00,
		TYPE0							= 0x01,
	}
}
