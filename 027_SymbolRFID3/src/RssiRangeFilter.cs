using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Peak RSSI range a tag must match to pass a filter.
	/// </summary>
	public class RssiRangeFilter
	{
		/// <summary>
		/// Constructor that initializes the class with default values
		/// </summary>
		public RssiRangeFilter()
		{
			m_eMatchRange = MATCH_RANGE.WITHIN_RANGE;
		}

		/// <summary>
		/// Gets or sets how the peak RSSI is matched against the limits
		/// </summary>
		public MATCH_RANGE MatchRange
		{
			get { return m_eMatchRange; }
			set { m_eMatchRange = value; }
		}

		/// <summary>
		/// Gets or sets the lower limit of the peak RSSI
		/// </summary>
		public sbyte PeakRSSILowerLimit
		{
			get { return m_nPeakRSSILowerLimit; }
			set { m_nPeakRSSILowerLimit = value; }
		}

		/// <summary>
		/// Gets or sets the upper limit of the peak RSSI
		/// </summary>
		public sbyte PeakRSSIUpperLimit
		{
			get { return m_nPeakRSSIUpperLimit; }
			set { m_nPeakRSSIUpperLimit = value; }
		}

		MATCH_RANGE m_eMatchRange;
		sbyte m_nPeakRSSILowerLimit;
		sbyte m_nPeakRSSIUpperLimit;
	}
}
