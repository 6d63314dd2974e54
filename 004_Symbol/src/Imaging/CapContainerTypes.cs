	/*
	 * Internal container kinds with fixed numbers; one and two are unassigned.
	 */
	using Symbol;

namespace Symbol.Imaging
{
	enum CapContainerTypes {
		UNKNOWN           =0x0000,
		ARRAY             =0x0003,
		ENUMERATION       =0x0004,
		ONEVALUE          =0x0005,
		RANGE             =0x0006,
	};
}
