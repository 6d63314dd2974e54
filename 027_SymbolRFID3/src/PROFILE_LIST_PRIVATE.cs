using System;
using System.Runtime.InteropServices;
namespace Symbol.RFID3 {
    /// <summary>
    /// All names share one inline buffer of 5220 characters, so a longer combined list gets cut
    /// off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct PROFILE_LIST_PRIVATE
    {
        public ushort numProfiles;	// Number of profiles
				[MarshalAs (UnmanagedType.ByValTStr, SizeConst=5220)]
        public string ProfileNamesList;	// List containing names of all profiles
				/// <summary>
				/// Zero-based index into the names packed in ProfileNamesList.
				/// </summary>
				public ushort activeProfileIndex;	// Index of the currently active profile in the list
				[MarshalAs (UnmanagedType.ByValArray, SizeConst=4)]
				public IntPtr[] reserved;
    }
}
