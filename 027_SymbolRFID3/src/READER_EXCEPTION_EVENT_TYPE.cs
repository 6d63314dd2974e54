using System;

namespace Symbol.RFID3 {
    /// <summary>
    /// Holds only one value, so every exception is reported as unknown.
    /// </summary>
    public enum READER_EXCEPTION_EVENT_TYPE
    {
	    UNKNOWN_EXCEPTION = 0        /**< Unknown Exception has happened in the reader*/
    }
}
