/*
 * Tagged union: modeControlParamType says which member of value to read, and AIM_CONTROL means
 * aimControlParam.
 */
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
    internal struct PORTAL_DIRECTIONALITY_MODE_CONTROL_PARM
    {
        internal PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE modeControlParamType;
        [MarshalAs(UnmanagedType.Struct)]
        internal PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_VALUE value;
    }
}
