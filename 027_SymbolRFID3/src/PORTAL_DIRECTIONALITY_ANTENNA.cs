/*
 * Pairs an antenna number with its in or out direction.
 */
namespace Symbol.RFID3 {
    internal struct PORTAL_DIRECTIONALITY_ANTENNA
    {
		public ushort antennaID;
	    public PORTAL_ANTENNA_DIRECTION antennaDirection;	
    }
}
