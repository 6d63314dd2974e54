namespace Symbol.RFID3 
{
	/// <summary>
	/// DISABLE is 0 and ENABLE is 1.
	/// </summary>
	public enum READPOINT_STATUS	
	{
		DISABLE,											    // Read point is disabled
		ENABLE											    // Read points is enabled
	}
}
