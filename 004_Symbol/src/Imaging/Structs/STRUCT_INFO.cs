	using Symbol;

namespace Symbol.Imaging.Structs
{
	/// <summary>
	/// This header comes first in every record passed to the imaging calls, so the callee can check
	/// the record size.
	/// </summary>
	internal struct STRUCT_INFO {
    /// <summary>
    /// The caller fills this in; the E_IMG_STRUCTSIZE and E_SCN_STRUCTSIZE codes are there to
    /// report size mismatches.
    /// </summary>
    internal uint dwAllocated; // Number of bytes allocated for the structure,
		internal uint dwUsed; // the number of bytes in the structure that are actually used.
	};
}
