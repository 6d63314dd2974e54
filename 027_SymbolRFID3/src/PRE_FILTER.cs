using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    /// <summary>
    /// Pattern length and offset are both in bits: an 8-bit pattern at offset 32 compares bits 32
    /// to 39 of the bank.
    /// </summary>
    internal struct PRE_FILTER
    {
        public MEMORY_BANK memoryBank;          // Memory bank to filter
        public IntPtr pTagPattern;				// Pointer to pattern to filter
        public ushort tagPatternBitCount;	    // Length of pattern to filter in bits
        public ushort bitOffset;				// Offset within memory bank to begin filtering in bits
        public FILTER_ACTION filterAction;	    // Filter action to be applied to tag population
		[MarshalAs (UnmanagedType.Struct)] 
        public FITER_ACTION_PARAMS filterActionParams;  // Filter Action params 
        public TRUNCATE_ACTION truncateAction; // Whether to use truncation
		/// <summary>
		/// Three reserved slots rather than four, so the truncate field plus padding keep the
		/// native size.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst=3)]     
		public IntPtr[] reserved;
    }
}
