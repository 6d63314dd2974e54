/*
 * Portal directionality setup for native code, holding a mode, a counted source list behind a
 * pointer, mode control settings and reserved slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
    internal struct PORTAL_DIRECTIONALITY_PARAMS
    {
 	    public PORTAL_DIRECTIONALITY_MODE Mode;
        internal uint numSources; 
        /// <summary>
        /// This must point to memory that stays valid while native code is using these parameters.
        /// </summary>
        internal IntPtr lpPortalDirectionalitySourceList;
        [ MarshalAs (UnmanagedType.Struct)]
        internal PORTAL_DIRECTIONALITY_MODE_CONTROL_PARM modeControlParam;
        [ MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]      
        internal IntPtr[] reserved;
    }
}
