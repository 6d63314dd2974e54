	using Symbol;

namespace Symbol.Imaging
{
	/// <summary>
	/// These IDs share numbering with CapIDs but are not public. VFCAP_WINHANDLE fills the 50007
	/// gap there.
	/// </summary>
	enum InternalCapIDs
	{
		DEVCAP_SUPPORTEDCAPS = 10000, // returns list of all supported caps by device
		VERCAP_CAPIVERSION = 20000,
		VERCAP_MDDVERSION = 20001,
		VERCAP_PDDVERSION = 20002,
		VERCAP_HARDWAREVERSION = 20003,
		VERCAP_JPEGLIBVERSION = 20004,
		VFCAP_WINHANDLE = 50007
	};
}
