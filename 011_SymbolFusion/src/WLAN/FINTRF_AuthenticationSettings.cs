/*
 * Flattens an Authentication object into a native-layout struct. The two scalar fields are copied
 * directly, and each nested struct fills itself from the matching sub-object through its own
 * SetValues.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_AuthenticationSettings equivalent struct.
	/// </summary>
	internal struct FINTRF_AuthenticationSettings
	{
		internal UInt32 dwAuthenticationType;
		internal UInt32 dwCredentialFlags;

		/// <summary>
		/// Nested structs are embedded inline in declaration order, and that order fixes their
		/// position in the native layout.
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		internal FINTRF_UserCertificate UserCertificate;
		[MarshalAs(UnmanagedType.Struct)]
		internal FINTRF_ServerCertificate ServerCertificate;
		[MarshalAs(UnmanagedType.Struct)]
		internal FINTRF_UserCredentials UserCredentials;
		[MarshalAs(UnmanagedType.Struct)]
		internal FINTRF_CredentialPromptOption CredentialPromptOptions;
		[MarshalAs(UnmanagedType.Struct)]
		internal FINTRF_IEEE8021X_CredSettings IEEE8021X_CredSettings;

		/// <summary>
		/// Copies the authentication members to the struct.
		/// </summary>
		/// <param name="authentication"></param>
		internal void SetValues(Authentication authentication)
		{
			this.dwAuthenticationType = (UInt32)authentication.AuthenticationType;
			this.dwCredentialFlags = authentication.CredentialFlags.ToInt();
			// These calls run on struct fields, so each SetValues changes the embedded struct in
			// place. Through a property, it would change only a copy.
			this.UserCertificate.SetValues(authentication.UserCertificate);
			this.ServerCertificate.SetValues(authentication.ServerCertificate);
			this.UserCredentials.SetValues(authentication.UserCredentials);
			this.CredentialPromptOptions.SetValues(authentication.CredentialPrompt);
			this.IEEE8021X_CredSettings.SetValues(authentication.IEE8021xCredentials);
		}
	}
}
