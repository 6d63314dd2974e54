namespace Symbol.Audio
{
	/// <summary>
	/// Return codes of the AudioAPI32 driver calls; success is 0, the errors follow the 0xA00000nn
	/// codes of the sibling device APIs.
	/// </summary>
	internal enum ErrorConstants : uint
	{
		E_AUD_SUCCESS		= 0x00000000,
		E_AUD_NULLPOINTER	= 0xA0000001,
		E_AUD_CREATEMUTEX	= 0xA0000002,
		E_AUD_BUSYMUTEX		= 0xA0000003,
		E_AUD_OUTOFRANGE	= 0xA0000004,
		E_AUD_IOCTRLFAILED	= 0xA0000005,
		E_AUD_NTFYFAILED	= 0xA0000006,
		E_AUD_NOTSUPPORTED	= 0xA0000007,
		E_AUD_STRUCTINFO	= 0xA0000008,
		E_AUD_MISSINGFIELD	= 0xA0000009
	}
}
