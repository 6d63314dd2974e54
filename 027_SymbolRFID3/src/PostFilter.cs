using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// This class specifies the tags an inventory reports, by tag pattern and RSSI range.
	/// </summary>
	public class PostFilter
	{
		/// <summary>
		/// Constructor that initializes the class with default values
		/// </summary>
		public PostFilter()
		{
			TagPatternA = new TagPatternBase();
			TagPatternB = new TagPatternBase();
			m_ePostFilterMatchPattern = MATCH_PATTERN.A;
			m_bUseRSSIRangeFilter = false;
			RssiRangeFilter = new RssiRangeFilter();
		}

		/// <summary>
		/// Gets or sets settting indiciating the match pattern
		/// </summary>
		public MATCH_PATTERN MatchPattern
		{
			get { return m_ePostFilterMatchPattern; }
			set { m_ePostFilterMatchPattern = value; }
		}

		MATCH_PATTERN m_ePostFilterMatchPattern;

		/// <summary>
		/// Gets or sets the TagPatternBase which forms the post filter
		/// </summary>
		public TagPatternBase TagPatternA;

		/// <summary>
		/// Gets or sets the TagPatternBase which forms the post filter
		/// </summary>
		public TagPatternBase TagPatternB;

		/// <summary>
		/// Gets or sets the use of RSSI range filter to true or false
		/// </summary>
		public bool UseRSSIRangeFilter
		{
			get { return m_bUseRSSIRangeFilter; }
			set { m_bUseRSSIRangeFilter = value; }
		}

		bool m_bUseRSSIRangeFilter;

		/// <summary>
		/// Gets or sets the RSSI Range for filter
		/// </summary>
		public RssiRangeFilter RssiRangeFilter;
	}
}
