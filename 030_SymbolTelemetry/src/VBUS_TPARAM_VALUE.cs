using System;
using System.Runtime.InteropServices;

namespace Symbol.Telemetry
{
  /// <summary>
  /// This structure is used to store/query the T-Parameter values that are supplied/obtained by the layered application.
  /// The T-Parameter can be an Integer or a Rational or a Buffer. 
  /// </summary>
  internal struct VBUS_TPARAM_VALUE
  {
    /// <summary>
    /// A structure containing information on updatability associated with a T-parameter value.
    /// </summary>
    [MarshalAs(UnmanagedType.Struct)]
    internal VBUS_UPDATE_INFO updateInfo;
		
    /// <summary>
    /// Type of the T-Parameter value; Integer or Rational or a Buffer.
    /// </summary>      
    internal VBUS_TPARAM_TYPE enType;

    /// <summary>
    /// Holds the number of bytes allocated for array int64Arr.
    /// </summary>
    internal	short nBytesAllocated;
		 
    /// <summary> 
    /// Holds the number of bytes actually used in the array int64Arr.
    /// </summary>
    internal short nBytesUsed;  // no. of bytes actually used in the buffer int64Arr

    /// <summary>
    /// T-Parameter value can be 8 bytes integer or 8 bytes rational data or any number of bytes of data. 
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    internal Int64[] int64Arr;  // used for the 8byte Integer value or the 8byte Rational value or any number of bytes.

    /// <summary>
    /// Constructor to create the structure with a specified array length.
    /// </summary>
    /// <param name="nLength">Length of the array to be created or number of Int64 elements in that array</param>
    internal VBUS_TPARAM_VALUE(short nLength)
    {
      // enType starts as TPARAM_NOT_SUPPORTED, so an unfilled value never reads as a valid type.
      updateInfo = new VBUS_UPDATE_INFO();
      enType = VBUS_TPARAM_TYPE.TPARAM_NOT_SUPPORTED;
      int64Arr = new Int64[nLength];
      // The count covers the Int64 array only. For example, nLength 256
      // gives 2048 bytes. The short cast wraps once the total
      // exceeds 32767.
      nBytesAllocated =  (short)(nLength * Marshal.SizeOf(typeof(Int64)));
      // nBytesUsed stays 0 until a native query reports how many bytes were actually written.
      nBytesUsed = 0;
    }
  }
}
