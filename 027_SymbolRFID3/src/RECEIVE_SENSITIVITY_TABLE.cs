using System;

namespace Symbol.RFID3 {
    /// <summary>
    /// numValues gives how many entries pReceiveSensitivityValueList holds.
    /// </summary>
    internal struct RECEIVE_SENSITIVITY_TABLE
    {
        // Value containing info about the number of receive sensitivity values present in the list
        public ushort numValues;
        // List of the valid receive sensitivity values for the reader 
        public IntPtr pReceiveSensitivityValueList;
    }
}
