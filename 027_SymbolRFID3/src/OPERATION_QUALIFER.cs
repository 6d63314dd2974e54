namespace Symbol.RFID3 {
	/// <summary>
	/// Implicit values starting at zero; adding a member anywhere but the end renumbers the rest.
	/// </summary>
	public enum OPERATION_QUALIFER 
	{
		C1G2_OPERATION = 0,							     // Standard C1G2 Tag Access Operation
		NXP_EAS_SCAN,									 // NXP EAS Alarm Scanning Operation
		LOCATE_TAG,											 // Tag Locating Operation
	}
}
