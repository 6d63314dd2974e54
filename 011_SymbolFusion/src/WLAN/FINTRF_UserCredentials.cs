using System.Runtime.InteropServices;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_UserCredentials equivalent struct.
	/// </summary>
	internal struct FINTRF_UserCredentials
	{
		/// <summary>
		/// Each credential field is a fixed 160-character buffer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string szIdentity;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string szPassword;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string szDomain;

		/// <summary>
		/// Copies the user credential members.
		/// </summary>
		/// <param name="userCred"></param>
		internal void SetValues(Authentication.UserCred userCred)
		{
			// The credential strings are copied as given into the fixed-size buffers.
			this.szIdentity = userCred.UserName;
			this.szPassword = userCred.PassWord;
			this.szDomain = userCred.Domain;
		}
	}
}
