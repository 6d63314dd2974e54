using System;

namespace Symbol.RFID3 {
	// Portal directionality (list of structures for various directional events of the tag)
    internal struct PORTAL_DIRICTIONALITY_TAG_INFO_LIST
    {
		/// <summary>
		/// Count of entries at lpDirectionalityInfo; zero means the pointer should not be read.
		/// </summary>
		public ushort numDirectionalityInfo;
		public IntPtr lpDirectionalityInfo;
    }
}
