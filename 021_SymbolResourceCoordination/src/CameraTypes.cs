namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// camera type.
	/// </summary>
	public enum CameraTypes : int
	{	
		/// <summary>
		/// ConfigData.CAMERA returns the value read for index 12.
		/// </summary>
		NONE			= 0x00,
        TYPE0			= 0x01,
        A2MP_AF         = 0x02
    }
}
