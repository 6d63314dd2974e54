using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
		// Structure to specify post filter for Tag Identification
    internal struct POST_FILTER
    {
			/// <summary>
			/// A zero lpRSSIRangeFilter pointer means no RSSI range filtering is applied.
			/// </summary>
			public STRUCT_INFO structInfo;	// Filter to be applied after identifying the tag		
			public IntPtr lpTagPatternA;	// Post Filter Tag Pattern A
	    public IntPtr lpTagPatternB;	// Post Filter Tag Pattern B			
	    public FILTER_MATCH_PATTERN matchPattern;	// Match Pattern to be applied	
			public IntPtr lpRSSIRangeFilter; // RSSI Range on which the tags need to be filtered
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=15)]    
			public IntPtr[] reserved;
    }
}
