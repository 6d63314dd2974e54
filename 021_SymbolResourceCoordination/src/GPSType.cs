namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// GPS type.
	/// </summary>
	public enum GPSType
	{
		/// <summary>
		/// No underlying type is given, so this defaults to int like the others. Compare against
		/// ConfigData.GPS.
		/// </summary>
		NONE			= 0x00,
        GSC3F_LP        = 0x01,
	}
}
