namespace Symbol.RFID3 {
	/// <summary>
	/// Implicit values from zero; their order fixes the numbers the native layer receives.
	/// </summary>
	public enum MODULATION
	{
		MV_FM0 = 0,									                // FM0
		MV_2,											            // Miller Phase 2
		MV_4,											            // Miller Phase 4
		MV_8,										            	// Miller Phase 8
	}
}
