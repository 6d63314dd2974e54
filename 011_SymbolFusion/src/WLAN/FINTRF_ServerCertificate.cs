/*
 * Copies a server certificate's type, file name and path into a struct with 65- and 128-character
 * inline buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_ServerCertificate equivalent struct.
	/// </summary>
	internal struct FINTRF_ServerCertificate
	{
		internal UInt32 dwServerCertificateType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		internal string szServerCertFName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		internal string szServerCertPath;
		/// <summary>
		/// SetValues never assigns these reserved bytes, so they keep whatever the struct held,
		/// which is zero by default.
		/// </summary>
		internal byte uReserved1;
		internal byte uReserved2;

		/// <summary>
		/// Copies the server certificate members.
		/// </summary>
		/// <param name="cert"></param>
		public void SetValues(Authentication.ServerCert cert)
		{
			this.dwServerCertificateType = (UInt32)cert.CertificateType;
			this.szServerCertFName = cert.Name;
			this.szServerCertPath = cert.FilePath;
		}
	}
}
