	using Symbol;

namespace Symbol.Imaging
{
	//data types to interpret the values stored in
	//the generic containers
	enum CapDataTypes
	{
		/// <summary>
		/// Gaps in the numbering are deliberate; only these three type codes are recognised.
		/// </summary>
		UNKNOWN = 0x0000,
		DWORD = 0x0005,
		BOOL = 0x0006,
	};
}
