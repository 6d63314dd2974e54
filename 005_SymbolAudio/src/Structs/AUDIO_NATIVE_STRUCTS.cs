using System;
using System.Runtime.InteropServices;

namespace Symbol.Audio.Structs
{
	/// <summary>
	/// Structure Information
	/// </summary>
	internal struct STRUCT_INFO
	{
		/// <summary>Indicates the total size of memory allocated for this structure.</summary>
		internal  uint dwAllocated;
		/// <summary>Provides space for input memory.</summary>
		internal  uint dwUsed;
	}

	/// <summary>
	/// Audio Structure
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct AUDIO_INFO
	{
		/// <summary>
		/// The field order and the fixed 260-character buffer set the native layout; reordering or
		/// resizing fields changes what the driver reads.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		internal string szSound;
		internal  uint dwDuration;
		internal  uint dwFrequency;
	}

	/// <summary>
	/// Version Information
	/// </summary>
	internal struct AUDIO_VERSION_INFO
	{
		/// <summary>
		/// Sequential default layout: the header must come first, followed by the notify then CAPI
		/// version words.
		/// </summary>
		internal  STRUCT_INFO StructInfo;
		internal  uint dwNotifyAPIVersion;
		internal  uint dwCAPIVersion;
	}	
}
