namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// CCD type.
	/// </summary>
	public enum CCDTypes : int
	{	
		/// <summary>
		/// ConfigData.CCD and CAMERA both return the value read for index 12 (CAMERA).
		/// </summary>
		NONE			= 0x00,
        CAMERA			= 0x01,
	}
}
