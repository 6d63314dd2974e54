/*
 * Holds a credential record for native code: two flags stored as 32-bit integers, plus identity,
 * domain, password and certificate hash strings in fixed inline buffers. SetValues takes all six
 * values as plain parameters rather than as an object.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_UserCredential_3 equivalent struct.
	/// </summary>
	internal struct FINTRF_UserCredential_3
	{
		internal Int32 bPromptForCredentials;
		internal Int32 bProfileCredentialsPrecedence;
		/// <summary>
		/// Each 160-character buffer keeps up to 159 characters, and the 65-character hash buffer
		/// keeps up to 64; longer values are cut when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string pszIdentity;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string pszDomain;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 160)]
		internal string pszUserPwd;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		internal string pszUserCertHash;

		/// <summary>
		/// Copies credential members.
		/// </summary>
		/// <param name="promptForCredentials"></param>
		/// <param name="profileCredentialsPrecedence"></param>
		/// <param name="identity"></param>
		/// <param name="domain"></param>
		/// <param name="userPwd"></param>
		/// <param name="UserCertHash"></param>
		internal void SetValues(bool promptForCredentials, bool profileCredentialsPrecedence,
								string identity, string domain, string userPwd, string UserCertHash)
		{
			
			// Convert.ToInt32 maps true to 1 and false to 0.
			this.bProfileCredentialsPrecedence = Convert.ToInt32(profileCredentialsPrecedence);
			this.bPromptForCredentials = Convert.ToInt32(promptForCredentials);
			this.pszDomain = domain;
			this.pszIdentity = identity;
			this.pszUserPwd = userPwd;
			this.pszUserCertHash = UserCertHash;
		}
	}
}
