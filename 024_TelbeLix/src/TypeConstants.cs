/*
 * Names field widths as compile-time constants: ten bit counts from 1 to 96 and four byte counts
 * from 1 to 4. Because they are const, uses are replaced by their values when compiled.
 */
namespace TelbeLix
{
    /// <summary>
    /// Field widths of the LLRP messages, in bits and in bytes.
    /// </summary>
    internal static class TypeConstants
    {
        internal const int bitCount1bit = 1;
        internal const int bitCount2bit = 2;
        internal const int bitCount8bit = 8;
        internal const int bitCount16bit = 16;
        internal const int bitCount32bit = 32;
        internal const int bitCount48bit = 48;
        internal const int bitCount64bit = 64;
        internal const int bitCount80bit = 80;
        internal const int bitCount88bit = 88;
        /// <summary>
        /// 96 bits is 12 bytes.
        /// </summary>
        internal const int bitCount96bit = 96;
        internal const int byteCount1byte = 1;
        internal const int byteCount2byte = 2;
        internal const int byteCount3byte = 3;
        internal const int byteCount4byte = 4;
    }
}
