using System;

namespace Symbol.PowerTools
{
    /// <summary>
    /// Defines the various parameters to use for scanning.
    /// </summary>
    public class ScanInfo
    {
        /// <summary>
        /// Zero, the default, is passed through as dwScanTimeout and may wait forever for a scan.
        /// </summary>
        internal UInt32 m_nScanTimeout;
        /// <summary>
        /// Stays empty until a scan result is copied in. The public property has no setter.
        /// </summary>
        internal string m_sScannedData = string.Empty;
        internal SCANNERTYPES m_ScannerType;
        internal TRIGGERTYPES m_TriggerType;
        /// <summary>
        /// The default is UNSPECIFIED, the first enum member, which lets the native side choose the
        /// data.
        /// </summary>
        internal SCANNEDDATATYPES m_ScannedDataType;

        internal ScanInfo() {}


        /// <summary>
        /// Time (in milliseconds) to wait for a successful barcode scan. The default value is 0, which can block indefinitely.
        /// </summary>
        public UInt32 ScanTimeout
        {
            get { return m_nScanTimeout; }
            set { m_nScanTimeout = value; }
        }

        /// <summary>
        /// Data that was successfully scanned.
        /// </summary>
        public string ScannedData
        {
            get { return m_sScannedData; }
        }

        /// <summary>
        /// Scanner to use for scanning.
        /// </summary>
        public SCANNERTYPES ScannerType
        {
            get { return m_ScannerType; }
            set { m_ScannerType = value; }
        }

        /// <summary>
        /// Scanner trigger mode to use for scanning.
        /// </summary>
        public TRIGGERTYPES TriggerType
        {
            get { return m_TriggerType; }
            set { m_TriggerType = value; }
        }

        /// <summary>
        /// Scanned data type to filter for scanning. Scanner exits only when 
        /// the data of the specified data type is scanned,
        /// or timeout value is reached.
        /// </summary>
        /// <remarks>
        /// Scanned data can be used to pair to or discover a Bluetooth device. Additionally,
        /// any other types of barcode (not just those with BTName or 
        /// BTAddress) can be successfully read.
        /// </remarks>
        public SCANNEDDATATYPES ScannedDataType
        {
            get { return m_ScannedDataType; }
            set { m_ScannedDataType = value; }
        }
    }
}
