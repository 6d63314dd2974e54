/*
 * Log severity levels as single-bit flag values, with Off as zero.
 */
namespace TelbeLix
{
    public enum Level: int
    {
        Off = 0,
        Fatal = 0x08,
        Error = 0x10,
        Warning = 0x20,
        Info = 0x40,
        Verbose = 0x80
    }
}
