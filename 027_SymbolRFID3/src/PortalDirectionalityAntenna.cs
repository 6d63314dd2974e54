/*
 * Pairs an antenna ID with a portal direction in a plain, settable data holder.
 */
using System;



namespace Symbol.RFID3
{
	#region Portal Specific types

	/// <summary>
	/// Translates to RFID_PORTAL_ANTENNA
	/// </summary>
	public class PortalDirectionalityAntenna
	{
		private UInt16	m_antennaID;
		private	PORTAL_ANTENNA_DIRECTION m_antennaDirection;

		/// <summary>
		/// Defaults to antenna ID 0 and direction ANTENNA_IN until both are set.
		/// </summary>
		public PortalDirectionalityAntenna()
		{
			m_antennaID = 0;
			m_antennaDirection = PORTAL_ANTENNA_DIRECTION.ANTENNA_IN;
		}
	
		public PortalDirectionalityAntenna(UInt16 antennaID, PORTAL_ANTENNA_DIRECTION direction)
		{
			m_antennaID  = antennaID;
			m_antennaDirection = direction;
		}

		public UInt16 AntennaID
		{
			get { return m_antennaID; }
			set { m_antennaID = value; }
		}	

		public PORTAL_ANTENNA_DIRECTION AntennaDirection
		{
			set { m_antennaDirection = value; }
			get { return m_antennaDirection; }
		}

	}

	#endregion
}
