/*
 * Native capability record for marshalling; field order and sizes must match the native side
 * exactly.
 */
using System.Runtime.InteropServices;


	using Symbol;

namespace Symbol.Imaging.Structs
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct CAPINFO 
	{
	  internal STRUCT_INFO StructInfo;
	  internal uint dwCapId;
    /// <summary>
    /// Marshalled as a four-byte Win32 BOOL by default.
    /// </summary>
    internal bool bSupported;
    internal uint dwDataTypeId;
    internal uint dwDataSize;
    internal uint dwContainerId;
    internal uint dwContainerSize;
    internal uint dwNumItems;
    /// <summary>
    /// Inline 64-character buffer; longer names are cut off.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] internal string tszName;
	};
}
