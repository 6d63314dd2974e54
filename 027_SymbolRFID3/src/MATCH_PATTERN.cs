namespace Symbol.RFID3 {
	/// <summary>
	/// Tells how the results of filter patterns A and B are combined; with A only, pattern B is
	/// ignored.
	/// </summary>
	public enum MATCH_PATTERN   
	{
		A_AND_B = 0,								            // Matches tags that match filter pattern A and B (inclusion)
		NOTA_AND_B = 1,								            // Matches tags that do not match filter pattern A but match filter pattern B (inclusion)
		NOTA_AND_NOTB = 2,							            // Matches tags that do not match filter pattern A and B (exclusion)
		A_AND_NOTB = 3,								            // Matches tags that match filter pattern A but do not match filter pattern B (exclusion)
		A = 4										            // A - Matches tags that only matches filter pattern A (inclusion or exclusion depending on the filter action)
	}
}
