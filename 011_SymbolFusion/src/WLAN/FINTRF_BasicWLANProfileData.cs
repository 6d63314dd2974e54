/*
 * Copies a ProfileData object's name, SSID, country code, power mode, transmit power, addressing
 * mode and encryption type into a struct with fixed-size inline string buffers for native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_BasicWLANProfileData equivalent struct.
	/// </summary>
	internal struct FINTRF_BasicWLANProfileData
	{

		/// <summary>
		/// SizeConst counts characters including the terminator, so at most 63 name characters and
		/// 32 SSID characters survive marshaling.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		internal string szProfileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		internal string szSSID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
		internal string szCountryCode;
		/// <summary>
		/// SetValues leaves both reserved bytes untouched, and a default struct keeps them at zero.
		/// </summary>
		internal byte uReserved1;
		internal byte uReserved2;
		internal UInt32 dwPowerIndex;
		internal UInt32 dwTxPower;
		internal UInt32 dwIPAddressingMode;
		internal UInt32 dwEncryptionType;

		/// <summary>
		/// Copies profile members to the struct.
		/// </summary>
		/// <param name="profileData"></param>
		internal void SetValues(ProfileData profileData)
		{
			this.szProfileName = profileData.ProfileName;
			this.szSSID = profileData.SSID;
			this.szCountryCode = profileData.CountryCode;
			this.dwPowerIndex = (UInt32)profileData.PowerMode;
			this.dwTxPower = (UInt32)profileData.TransmissionPowerInt;
			this.dwIPAddressingMode = (UInt32)profileData.IPSettings.AddressingMode;
			this.dwEncryptionType = (UInt32)profileData.Encryption.EncryptionType;
		}
	}
}
