/*
 * Copies a user certificate's type, file name, remote user name, password and server name into a
 * struct with fixed inline string buffers for native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_UserCertificate equivalent struct.
	/// </summary>
	internal struct FINTRF_UserCertificate
	{
		internal UInt32 dwCertificateType;
		/// <summary>
		/// The 65-character name buffer keeps up to 64 characters, and the three 64-character
		/// buffers keep up to 63 each.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		internal string szUserCertFName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		internal string szRemoteUserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		internal string szRemotePassword;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		internal string szServerName;
		/// <summary>
		/// SetValues leaves these reserved bytes as they were.
		/// </summary>
		internal byte uReserved1;
		internal byte uReserved2;

		/// <summary>
		/// Copies the user certificate members.
		/// </summary>
		/// <param name="userCert"></param>
		internal void SetValues(Authentication.UserCert userCert)
		{
			this.dwCertificateType = (UInt32)userCert.CertificateType;
			this.szUserCertFName = userCert.Name;
			this.szRemoteUserName = userCert.RemoteUserName;
			this.szRemotePassword = userCert.RemotePassWord;
			this.szServerName = userCert.ServerName;
			
		}
	}
}
