/*
 * Copies credential-prompt settings into a native-layout struct: three numeric cache options and
 * four login prompt time strings, each held in a six-character inline buffer.
 */
using System;
using System.Runtime.InteropServices;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_CredentialPromptOption equivalent struct.
	/// </summary>
	internal struct FINTRF_CredentialPromptOption
	{
		/// <summary>
		/// The declaration order of these fields fixes the native layout, so reordering them
		/// changes where native code reads each value.
		/// </summary>
		internal UInt32 dwCacheOpts;
		internal UInt32 dwTimeCacheOpts;
		internal UInt32 dwCacheRT;

		//fixedFirstIdentityPromptTimeout
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		internal string szFirstLoginPromptTime;
		//fixedSecondIdentityPromptTimeout
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		internal string szSecondLoginPromptTime;
		//fixedthirdIdentityPromptTimeout
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		internal string szThirdLoginPromptTime;
		//fixedFourthIdentityPromptTimeout
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		internal string szFourthLoginPromptTime;

		/// <summary>
		/// Copies the credential prompt members.
		/// </summary>
		/// <param name="prompt"></param>
		public void SetValues(Authentication.CredentialPrmpt prompt)
		{
			this.dwCacheOpts = (UInt32)prompt.CacheOptions.ToInt();   
			this.dwTimeCacheOpts = (UInt32)prompt.TimeCacheOptions;       
			this.dwCacheRT = (UInt32)prompt.TimeInterval;            
			// Each buffer holds six characters including the terminator, so a prompt time keeps at
			// most five characters, and longer text is cut when marshaled.
			this.szFirstLoginPromptTime = prompt.FirstLoginPromptTime;
			this.szSecondLoginPromptTime = prompt.SecondLoginPromptTime;
			this.szThirdLoginPromptTime = prompt.ThirdLoginPromptTime;
			this.szFourthLoginPromptTime = prompt.FourthLoginPromptTime;
		}
	}
}
