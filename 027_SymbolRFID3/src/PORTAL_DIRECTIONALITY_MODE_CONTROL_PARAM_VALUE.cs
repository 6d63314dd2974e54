/*
 * Union of aim control settings and reserved space. Both sit at offset zero and are equal in size,
 * so either view covers the whole block.
 */
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
  [ StructLayout(LayoutKind.Explicit)]
  internal struct PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_VALUE
  {
		[FieldOffset(0),MarshalAs(UnmanagedType.Struct)] 
		public PORTAL_DIRECTIONALITY_AIM_CONTROL_PARAMS aimControlParam;
		[FieldOffset(0), MarshalAs (UnmanagedType.Struct)]
        public RESERVED_ACCESS_OPERATION_RESULT reserved;
    }            
}
