using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// The kill password comes before the operation code, matching the native layout.
    /// </summary>
    internal struct RECOMMISSION_ACCESS_PARAMS
    {
			public uint killPassword;													// Kill Password
			public RECOMMISSION_OPERATION_CODE opCode;					// Recommission operation code
	  	[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]    
			public IntPtr[] reserved;										// Reserved for future use		
    }
}
