/*
 * Unicode struct that holds a device name, friendly name and registry base path inline for native
 * calls.
 */
using System.Runtime.InteropServices;


	using Symbol;

namespace Symbol.Imaging.Structs
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct IMAGE_FINDINFO {
		internal STRUCT_INFO StructInfo;
    /// <summary>
    /// Inline buffer of only six characters; longer names are cut off.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
    internal string tszDeviceName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    internal string tszFriendlyName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    internal string tszRegistryBasePath;
	}
}
