using System.Runtime.InteropServices;

// Disable warnings of native method calls, in lieu of including via 
// property, which is quite a lot of code.
#pragma warning disable 1591

namespace TelbeLix
{
    internal class SafeNativeMethods
    {
        //-- VROOM (Coreldll / PocketPC) platform methods
        [DllImport("coredll.dll", EntryPoint = "QueryPerformanceCounter")]
        public static extern bool CEQueryPerformanceCounter(out ulong count);

        [DllImport("coredll.dll", EntryPoint = "QueryPerformanceFrequency")]
        public static extern bool CEQueryPerformanceFrequency(out ulong frequency);

    }
}
