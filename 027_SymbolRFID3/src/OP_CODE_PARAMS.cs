using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
		// Tag Access Operation
    internal struct OP_CODE_PARAMS
    {
			/// Access Operation code for the operation
			public ACCESS_OPERATION_CODE opCode;
			/// <summary>
			/// Points to the parameter structure matching opCode; the pointed-to memory must stay
			/// valid while the native call uses it.
			/// </summary>
			public IntPtr opParams;
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]     
			public IntPtr[] reserved;
    }
}
