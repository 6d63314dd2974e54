namespace Symbol.RFID
{
    /// <summary>
    /// Error codes returned from RFID functions.
    /// </summary>
    public enum RFIDResults
    {
        /// <summary>
        /// Successful operation.
        /// </summary>
        SUCCESS	                    = 0,

        /// <summary>
        /// Unknown error occurred.
        /// </summary>
        UNKNOWN_ERROR               = -1,

        /// <summary>
        /// Small positive codes are library or port level failures; SUCCESS is zero and
        /// UNKNOWN_ERROR is the only negative value.
        /// </summary>
        RFID_PORT_OPEN_ERROR 	    = 1,

        RFID_PARAM_ERROR	        = 2,

        RFID_CRC_ERROR              = 3,
        /// <summary>
        /// Unable to allocate a required memory buffer.
        /// </summary>
        RFID_CANNOT_ALLOC_MEM       = 4,

        RFID_PORT_WRITE_ERROR	    = 5,

        RFID_PORT_READ_ERROR	    = 6,

        RFID_UNKNOWN_ERROR   	    = 7,

        /// <summary>
        /// Maximum number of tags found - may or may not indicate an error.
        /// </summary>
        RFID_MAX_TAGS_EXCEEDED	    = 8,

        /// <summary>
        /// The operation timed out.
        /// </summary>
        RFID_COMMAND_TIMEOUT	    = 9,

        RFID_UPLOADOK	            = 10,

        RFID_UPLOADEND	            = 11,

        RFID_ENGINE_BUSY           = 12,

        RFID_PORT_NOT_OPEN         = 13,

        RFID_UNKNOWN_COMM_TYPE     = 14,

        RFID_BUFFER_TO_SMALL       = 15,

        /// <summary>
        /// FIND_COMPLETE, TAG_DETECTED, UPLOADOK and UPLOADEND are nonzero, so testing for SUCCESS
        /// alone would treat them as failures.
        /// </summary>
        RFID_FIND_COMPLETE		= 16,

        RFID_INVALID_HANDLE		= 17,

        RFID_NO_DEVICE_POWER	= 18,

        RFID_INVALID_FLASHFILE = 19,

        RFID_CAPNOTSUPPORTED   = 20,

        RFID_CAPREADONLY       = 21,

        RFID_TAG_DETECTED      = 22,

        RFID_TAGTYPE_DISABLED  = 23,

        RFID_TAGTYPE_NOSUPPORT = 24,

        /// <summary>
        /// Codes from 0x81 to 0x91 form a separate block apart from the library codes 1 to 24, so a
        /// range check can tell the two groups apart.
        /// </summary>
        RFID_CMD_UNKLEN 		= 0x81,

        RFID_CMD_UNKVAL 		= 0x82,

        RFID_CMD_UNKCMD 		= 0x83,

        RFID_CMD_UNKTAGCMD 	    = 0x84,

        RFID_CMD_OVERERR 		= 0x85,

        RFID_CMD_NOTAG 		    = 0x86,

        RFID_CMD_ERASEFAIL 	    = 0x87,

        RFID_CMD_PROGFAIL 	    = 0x88,

        RFID_CMD_TAGLOCK 		= 0x89,

        RFID_CMD_KILLFAIL 	    = 0x8A,

        RFID_CMD_LOCKFAIL 	    = 0x8B,

        RFID_CMD_DATASIZE 	    = 0x8C,

        RFID_CMD_HWERR 		    = 0x8D,

        RFID_CMD_LISTFULL 	    = 0x8E,

        RFID_CMD_UPLOADERR 	    = 0x8F,

        RFID_CMD_UPLOADINVALID 	    = 0x90,

        RFID_CMD_UPLOADCRC 	    = 0x91,

    }
}
