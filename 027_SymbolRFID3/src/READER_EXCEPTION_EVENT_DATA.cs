/*
 * Exception event from unmanaged code: a type, whose enum defines only UNKNOWN_EXCEPTION, and
 * inline text of up to 260 characters.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    internal struct READER_EXCEPTION_EVENT_DATA
    {
			public READER_EXCEPTION_EVENT_TYPE exceptionType;	
			[MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)] 
			public string exceptionInfo;	
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]      
			public IntPtr[] reserved;
    }
}
