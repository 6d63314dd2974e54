using System;
using System.Runtime.InteropServices;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_EncryptionAlgorithm equivalent struct.
	/// </summary>
	internal struct FINTRF_EncryptionAlgorithm
	{
		// Encryption Variables
		UInt32 dwWEPKeyIndex;
		/// <summary>
		/// Each key field holds 65 characters, including the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		private string szFirstKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		private string szSecondKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		private string szThirdKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		private string szFourthKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		private string szPassPhrase;

		/// <summary>
		/// Set the values of the members to the values as specified in the 
		/// Encryption data member class.
		/// </summary>
		/// <param name="encryption"></param>
		public void SetValues(Encryption encryption)
		{
			this.dwWEPKeyIndex = (UInt32)encryption.WepIndex;

			// Hex-key cipher types use only the first key slot. For these, the other three key
			// fields are left as they were.
			if (encryption.EncryptionType == Encryption.EncryptionTypes.TKIP_HEX ||
				encryption.EncryptionType == Encryption.EncryptionTypes.AES_HEX ||
				encryption.EncryptionType == Encryption.EncryptionTypes.SMS4_HEX)
			{
				this.szFirstKey = encryption.HexKey;
			}
			else
			{
				// All other types copy four WEP key strings, so WepKeys is indexed 0 to 3.
				this.szFirstKey = encryption.WepKeys[0];
				this.szSecondKey = encryption.WepKeys[1];
				this.szThirdKey = encryption.WepKeys[2];
				this.szFourthKey = encryption.WepKeys[3];
			}

			// The passphrase is copied for every encryption type.
			this.szPassPhrase = encryption.PassPhrase;
		}
	}
}
