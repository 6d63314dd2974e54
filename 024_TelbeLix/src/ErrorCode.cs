namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the Different Error Codes returned by the reader / Host
    /// </summary>
    enum ErrorCode : int
    {
        /// <summary>
        /// No Error Code
        /// </summary>
        No_Error = 0,
        /// <summary>
        /// RFID Disabled Error
        /// </summary>
        RFID_DisabledError = 1,
        /// <summary>
        /// RFID Write Error
        /// </summary>
        RFID_WriteError = 2,
        /// <summary>
        /// RFID Write Tag Not Found
        /// </summary>
        RFID_TagNotFound = 3,
        /// <summary>
        /// Antenna Disabled Error
        /// </summary>
        Antenna_DisabledError = 4,
        /// <summary>
        /// Write performed without read with verify
        /// </summary>
        RFID_WriteWithoutVerification= 5,

        /// <summary>
        /// Message Parameter Error
        /// </summary>
        M_ParameterError = 100,
        /// <summary>
        /// Message Argument Error
        /// </summary>
        M_ArgumentError = 101,
        /// <summary>
        /// Unexpected Parameter in Message
        /// </summary>
        M_UnexpectedParameter = 102,
        /// <summary>
        /// Missing Parameter in Message
        /// </summary>
        M_MissingParameter = 103,
        /// <summary>
        /// Duplicate Parameters in Message
        /// </summary>
        M_DuplicateParameter = 104,
        /// <summary>
        /// Parameter Overflow
        /// </summary>
        M_OverflowParameter = 105,
        /// <summary>
        /// Argument Overflow
        /// </summary>
        M_OverflowArgument = 106,
        /// <summary>
        /// Unknown Parameter in Message
        /// </summary>
        M_UnknownParameter = 107,
        /// <summary>
        /// Unknown Argument in Message
        /// </summary>
        M_UnknownArgument = 108,
        /// <summary>
        /// Unsupported Message 
        /// </summary>
        M_UnsupportedMessage = 109,

        /// <summary>
        /// Parameter Error
        /// </summary>
        P_ParameterError = 200,
        /// <summary>
        /// Argument Error in Parameter
        /// </summary>
        P_ArgumentError = 201,
        /// <summary>
        /// Unexpected Parameter
        /// </summary>
        P_UnexpectedParameter = 202,
        /// <summary>
        /// Missing Parameter
        /// </summary>
        P_MissingParameter = 203,
        /// <summary>
        /// Duplicate Parameter
        /// </summary>
        P_DuplicateParameter = 204,
        /// <summary>
        /// Overflow Parameter
        /// </summary>
        P_OverflowParameter = 205,
        /// <summary>
        /// Overflow Argument
        /// </summary>
        P_OverflowArgument = 206,
        /// <summary>
        /// Unknown Parameter 
        /// </summary>
        P_UnknownParameter = 207,
        /// <summary>
        /// Unknown Argument
        /// </summary>
        P_UnknownArgument = 208,
        /// <summary>
        /// Unsupported Parameter
        /// </summary>
        P_UnsupportedParameter = 209,

        /// <summary>
        /// Bad Value in a Parameter
        /// </summary>
        A_Invalid = 300,
        /// <summary>
        /// Value of parameter out of range
        /// </summary>
        A_OutOfRange = 301

    };
}
