using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// This class contains information required to specify the tag population subject to
	/// the operation. 
	/// </summary>
	public class AccessFilter	
	{
		// Constructor
		/// <summary>
		/// Constructor that initializes the class with default values
		/// </summary>
		public AccessFilter()
		{
			// Both patterns are always created, so MatchPattern can name A or B without a null
			// pattern on either side.
			TagPatternA = new TagPatternBase();
			TagPatternB = new TagPatternBase();
			// The default match uses pattern A only.
			m_eAccessFilterMatchPattern = MATCH_PATTERN.A;

			// By default, don't use the RSSI range.
			m_bUseRSSIRangeFilter = false;

			// Initialize the RSSI range values. These will get used only if
			// m_bUseRssiRangeFilter is set to TRUE.
			RssiRangeFilter = new RssiRangeFilter();
		}

		// Property
		/// <summary>
		/// Gets or sets settting indiciating the match pattern
		/// </summary>
		public MATCH_PATTERN MatchPattern
		{
			get
			{
				return m_eAccessFilterMatchPattern;
			}
			set
			{
				m_eAccessFilterMatchPattern = value;
			}
		}

		MATCH_PATTERN m_eAccessFilterMatchPattern;
        
		/// <summary>
		/// Gets or sets the TagPatternBase which forms the access filter
		/// </summary>
		public TagPatternBase TagPatternA;        
        
		/// <summary>
		/// Gets or sets the TagPatternBase which forms the access filter
		/// </summary>
		public TagPatternBase TagPatternB;        

        	    
		/// <summary>
		/// Gets or sets the use of RSSI range filter to true or false
		/// </summary>
		public bool UseRSSIRangeFilter
		{
			get
			{
				return m_bUseRSSIRangeFilter;
			}
			set
			{
				m_bUseRSSIRangeFilter = value;
			}
		}

		bool m_bUseRSSIRangeFilter;
		/// <summary>
		/// Gets or sets the RSSI Range for filter
		/// </summary>
		public RssiRangeFilter RssiRangeFilter;



	}
}
