using System;

namespace TelbeLix
{
    /// <summary>
    /// This struct is used to hold meta information about the reader, such as firmware version
    /// or device serial number, etc.
    /// </summary>
    #region ReaderInfo
    /// <summary>
    /// Struct to hold meta information about the reader
    /// </summary>
    #endregion ReaderInfo
    public struct ReaderInfo
    {
        /// <summary>
        /// Plain strings copied in at construction. A default ReaderInfo leaves them all null.
        /// </summary>
        private string firmwareVersion;
        private string deviceSerialNumber;
        private string deviceModelNumber;
        private string manufacturerName;
        private string manufactureDate;
        private string hardwareVersion;
        private string bootLoaderVersion;

        internal ReaderInfo(string firmwareVer, string deviceSerialNum, string deviceModelNum, string manufacturerNm, string manufactureDt, string hardwareVer, string bootLoaderVer)
        {
            firmwareVersion = firmwareVer;
            deviceSerialNumber = deviceSerialNum;
            // ToString on a string returns the same value, but it throws NullReferenceException on
            // null, so the model number must not be null.
            deviceModelNumber = deviceModelNum.ToString();
            manufacturerName = manufacturerNm;
            manufactureDate = manufactureDt;
            hardwareVersion = hardwareVer;
            bootLoaderVersion = bootLoaderVer;
        }

        #region FirmwareVersion
        /// <summary>
        /// Firmware version of the reader
        /// </summary>
        #endregion FirmwareVersion
        public string FirmwareVersion
        {
            get { return firmwareVersion; }
        }

        #region DeviceSerialNumber
        /// <summary>
        /// Device Serial Number
        /// </summary>
        #endregion DeviceSerialNumber
        public string DeviceSerialNumber
        {
            get { return deviceSerialNumber; }
        }

        #region DeviceModelNumber
        /// <summary>
        /// Device Model Number
        /// </summary>
        #endregion DeviceModelNumber
        public string DeviceModelNumber
        {
            get { return deviceModelNumber; }
        }

        #region ManufacturerName
        /// <summary>
        /// Name of the Manufacturer
        /// </summary>
        #endregion ManufacturerName
        public string ManufacturerName
        {
            get { return manufacturerName; }
        }

        #region ManufactureDate
        /// <summary>
        /// Date of Manufacture 
        /// </summary>
        #endregion ManufactureDate
        public string ManufactureDate
        {
            get { return manufactureDate; }
        }

        #region HardwareVersion
        /// <summary>
        /// Hardware Version 
        /// </summary>
        #endregion HardwareVersion
        public String HardwareVersion
        {
            get { return hardwareVersion; }
        }

        #region BootLoaderVersion
        /// <summary>
        /// Boot Loader  Version 
        /// </summary>
        #endregion BootLoaderVersion
        public string BootLoaderVersion
        {
            get { return bootLoaderVersion; }
        }
    }
}
