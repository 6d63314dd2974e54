/*
 * Declares three native Symbol.dll functions, each taking a single on/off flag for the reset line,
 * bootload line or power state.
 */
using System.Runtime.InteropServices;

namespace TelbeLix
{
    internal class SerialIO
    {
       [DllImport("Symbol.dll")]
	    public static extern void SetResetLine(bool bOn);
	    [DllImport("Symbol.dll")]
	    public static extern void SetBootloadLine(bool bOn);
	    [DllImport("Symbol.dll")]
	    public static extern void SetPowerState(bool bOn);
    }
}
