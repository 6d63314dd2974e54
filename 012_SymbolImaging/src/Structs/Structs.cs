/*
 * Layouts passed by reference to the imaging driver, so field order and sizes must match the
 * native structures; each starts with STRUCT_INFO, whose two sizes callers fill before GetCapInfo.
 */
using System.Runtime.InteropServices;

namespace Symbol.Imaging.Structs
{
	internal struct STRUCT_INFO
	{
		internal uint dwAllocated;
		internal uint dwUsed;
	}

	internal struct CAPINFO
	{
		internal STRUCT_INFO StructInfo;
		internal uint dwCapId;
		internal bool bSupported;
		internal uint dwDataTypeId;
		internal uint dwDataSize;
		internal uint dwContainerId;
		internal uint dwContainerSize;
		internal uint dwNumItems;
		/// <summary>
		/// Inline fixed 64-character buffer, counted in Marshal.SizeOf(CAPINFO).
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
		internal string tszName;
	}

	internal struct IMAGE_FINDINFO
	{
		internal STRUCT_INFO StructInfo;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=6)]
		internal string tszDeviceName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		internal string tszFriendlyName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		internal string tszRegistryBasePath;
	}
}
