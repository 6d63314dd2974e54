using System;

namespace TelbeLix
{
    /// <summary>
    /// Enumeration for the different Byte stream Command Op Codes
    /// </summary>
    internal enum CommandOpCodes : byte
    {
        /// <summary>
        /// Operation Code for Read Command
        /// </summary>
        READ_FULL_FIELD = 34,
        /// <summary>
        /// Operation Code for Setting the Parameter Block
        /// </summary>
        SET_PARAM_BLOCK = 35,
       /// <summary>
       /// Operation Code for Getting the parameter Block
       /// </summary>
        GET_PARAM_BLOCK = 36,
        /// <summary>
        /// Operation Code for Setting the Node Address
        /// </summary>
        SET_NODE_ADDRESS = 18,
        /// <summary>
        /// Operation Code for Getting the Node Address
        /// </summary>
        GET_NODE_ADDRESS = 25,
        /// <summary>
        /// Operation Code for getting the Reader Status
        /// </summary>
        GET_READER_STATUS = 20,
        /// <summary>
        /// Operation Code for Setting the Suspend Mode
        /// </summary>
        SET_SUSPEND_MODE = 24,
        /// <summary>
        /// Operation code for setting the baud rate
        /// </summary>
        SET_BAUD_RATE = 29,
        /// <summary>
        /// Operation Code for Setting the System Parameter
        /// </summary>
        SET_SYSTEM_PARAMETER = 39,
        /// <summary>
        /// Operation Code for Writing the Tag
        /// </summary>
        WRITE_TAG = 51,
        /// <summary>
        /// Operation Code for Reading data with a payload
        /// </summary>
        READ_WITH_PAYLOAD = 49,
        /// <summary>
        /// Operation Code for getting the Pin levels 
        /// </summary>
        GET_PIN_LEVELS = 64,
        /// <summary>
        /// Operation Code for Setting the Output pins 
        /// </summary>
        SET_OUTPUT_PINS = 65,
        /// <summary>
        /// Operation Code for NotifyInputPinChange 
        /// </summary>
        NOTIFY_INPUT_PIN_CHANGE = 66,
        /// <summary>
        /// Operation Code for InputPinChangeNotification
        /// </summary>
        INPUT_PIN_CHANGE_NOTIFICATION = 67
    };
}
