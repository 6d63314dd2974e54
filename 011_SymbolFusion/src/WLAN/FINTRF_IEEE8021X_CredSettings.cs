using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_IEEE8021X_CredSettings equivalent struct.
	/// </summary>
	internal struct FINTRF_IEEE8021X_CredSettings
	{
		/// <summary>
		/// These are fixed 160-character buffers for the 802.1X identity and domain.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string sz802_1xUserIdentity;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string sz802_1xDomain;

		/// <summary>
		/// Copies the IEEE 8021x credential members.
		/// </summary>
		/// <param name="ieeeCred"></param>
		public void SetValues(Authentication.IEEE8021xCred ieeeCred)
		{
			// Only the identity and domain are copied into this struct.
			this.sz802_1xUserIdentity = ieeeCred.UserID;
			this.sz802_1xDomain = ieeeCred.Domain;

		}
	}
}
