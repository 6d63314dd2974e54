namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Touch type.
	/// </summary>
	public enum TouchTypes : int
	{
		/// <summary>
		/// Compare against ConfigData.TOUCH. A failed read gives -1, which is not listed.
		/// </summary>
		NONE							= 0x00,
		TYPE0							= 0x01,
		PRODUCTION						= 0x02
	}
}
