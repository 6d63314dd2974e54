namespace Symbol.RFID3 {
		// structure for reporting the directionality information for a tag with a common directional event
    internal struct PORTAL_DIRECTIONALITY_TAG_INFO
    {
		/// <summary>
		/// The confidence level is one byte, so 0 to 255.
		/// </summary>
		public SYSTEMTIME eventTimeStamp;
		public ushort sourceID;
		public byte confidenceLevel;
    }

}
