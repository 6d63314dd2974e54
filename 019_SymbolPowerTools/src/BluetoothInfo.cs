/*
 * Holds a device's Bluetooth details in internal fields, which other code in the assembly can read
 * and write directly, while public callers go through properties whose setters check string
 * lengths before storing.
 */
using System;

namespace Symbol.PowerTools
{
    /// <summary>
    /// Bluetooth information of the device.
    /// </summary>
    public class BluetoothInfo
    {
        /// <summary>
        /// Direct writes to these fields skip the setter length checks.
        /// </summary>
        internal string m_sAddress = string.Empty;
        internal string m_sName = string.Empty;
        internal string m_sPIN = string.Empty;
        internal Int32 m_nLocalComPort;
        internal Int32 m_nRFCOMMPort;
        /// <summary>
        /// Starts true, while the other fields start empty or zero.
        /// </summary>
        internal bool m_bAlwaysScan = true;

        internal BluetoothInfo() {}


        /// <summary>
        /// Bluetooth address, maximum length = 12.
        /// </summary>
        public string Address
        {
            get
            {
                return m_sAddress;
            }
            set
            {
                // Requires exactly 12 characters: 11 or 13 throw, and so does an empty string.
                if( value.Length != 12 )
                    throw new Exception( "Address : " + Resources.GetString("ERROR_INCORRECTLENGTH") ) ;

                m_sAddress = value;
            }
        }

        /// <summary>
        /// Bluetooth friendly name, maximum length = 123.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set
            {
                // Up to 123 characters are accepted and 124 throw; a rejected value leaves the
                // previous name unchanged.
                if( value.Length > 123 )
                    throw new Exception( "Name : " + Resources.GetString("ERROR_MAXSTRINGLENGTH") ) ;

                m_sName = value;
            }
        }

        /// <summary>
        /// Local COM port number.
        /// </summary>
        public Int32 LocalComPort
        {
            get { return m_nLocalComPort; }
            set { m_nLocalComPort = value; }
        }

        /// <summary>
        /// RFCOMM port number.
        /// </summary>
        public Int32 RFCOMMPort
        {
            get { return m_nRFCOMMPort; }
            set { m_nRFCOMMPort = value; }
        }

    }
}
