/*
 * Declares structures laid out for passing to native sensor code: version, sensor description and
 * sample records, each starting with an 8-byte StructInfo header. SensorDataGeneric overlays a
 * vector or scalar payload at one offset.
 */
using System.Runtime.InteropServices;
using System;

namespace Symbol.Sensor
{
	#region Generic/Shared Structures

	#region Versioning

	// Sensor Version info
	internal struct SensorVersion
	{
		internal StructInfo StructInfo;
		internal uint Major;
		internal uint Minor;
		internal uint Build;
		/// <summary>
		/// Marshaled as a fixed inline buffer of 128 characters, so longer strings are truncated.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16*8)]
		internal string Version;
	}
	#endregion

	#region General Data



	// Header info used on all derived structures
	internal struct StructInfo
	{
		// Initialized by the API consumer
		internal uint Allocated;
		// Set by the API
		internal uint Used;
	}

	// Sensor Information
	internal struct SensorInfo
	{
		internal StructInfo StructInfo;
		internal uint UID;	
		internal SENSOR_TYPE Type;
		internal SENSOR_CONTEXT Context;
		internal CONNECTION_TYPE Connection;
		internal SAMPLING_TYPE SamplingType;
		internal DATA_UNIT Unit;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=8*16)]  
		internal string Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=8*16)] 
		internal string Vendor;
	}
	#endregion


	#endregion

	#region Generic/Shared Data


	// MarshalAs values for scalar and array data
	[StructLayout(LayoutKind.Explicit, Size = 28)]
	internal struct SensorDataGeneric
	{
		[FieldOffset(0)]
		internal StructInfo StructInfo;
		/// <summary>
		/// Offsets follow the 8-byte header: Type at 8, TimeStamp at 12, payload at 16.
		/// </summary>
		[FieldOffset(8)]
		internal DATA_TYPE Type;
		[FieldOffset(12)]
		internal uint TimeStamp;
		/// <summary>
		/// Both payloads share offset 16; 16 plus three 4-byte ints gives the 28-byte Size.
		/// </summary>
		[FieldOffset(16), MarshalAs(UnmanagedType.Struct)]
		internal VectorDataGeneric VectorData;
		[FieldOffset(16), MarshalAs(UnmanagedType.Struct)]
		internal ScalarDataGeneric ScalarData;
	}

	internal struct VectorDataGeneric
	{
		internal Int32 X;
		internal Int32 Y;
		internal Int32 Z;
	}

	#endregion

	#region Enumerated Values

	internal enum WAIT_RESULT : uint
	{
		WAIT_OBJECT_0 = 0,
		WAIT_OBJECT_1 = 1,
		WAIT_OBJECT_2 = 2,
		WAIT_OBJECT_3 = 3,
		WAIT_OBJECT_4 = 4,
		WAIT_OBJECT_5 = 5,
		WAIT_OBJECT_6 = 6,
		WAIT_TIMEOUT = 258, 
		/// <summary>
		/// 4294967295 is 0xFFFFFFFF, uint.MaxValue, the Win32 wait failure code.
		/// </summary>
		WAIT_FAILED = 4294967295,
		WAIT_ABANDONED = 0x00000080,
	}

	#endregion
}
