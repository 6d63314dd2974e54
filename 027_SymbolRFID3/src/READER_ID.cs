using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 {
    /// <summary>
    /// value holds the id as text in a 260-character inline buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    internal struct READER_ID
    {
        public READER_ID_TYPE type;/**< Whether the Reader ID is MAC or EPC */
        [MarshalAs (UnmanagedType.ByValTStr, SizeConst=260)]
	    public string value;		/**< Actual MAC Address or EPC */
    }

    /// <summary>
    /// Byte lengths for the two id kinds: 8 for a MAC and 12 for an EPC.
    /// </summary>
    internal enum READER_ID_LENGTH
    {
        MAC_LENGTH = 8,
        EPC_LENGTH = 12
    }
    /// <summary>
    /// Implicit values: MAC_ADDRESS is 0 and EPC_ID is 1.
    /// </summary>
    public enum READER_ID_TYPE  
    {
        MAC_ADDRESS,/**< MAC Address Type*/
        EPC_ID      /**< EPC Type*/
    }
}
