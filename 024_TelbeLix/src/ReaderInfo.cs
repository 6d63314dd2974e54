namespace TelbeLix
{
    /// <summary>
    /// Contains information about the RFD40.
    /// </summary>
    public struct ReaderInfo
    {
        // Private member variables.
        private string firmwareVersion;
        /// <summary>
        /// As a struct, default(ReaderInfo) leaves every one of these strings null.
        /// </summary>
        private string deviceSerialNumber;
        private string deviceModelNumber;
        private string manufacturerName;
        private string manufactureDate;
        private string hardwareVersion;
        private string bootLoaderVersion;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="firmwareVer">Firmware version</param>
        /// <param name="deviceSerialNum">Serial Number</param>
        /// <param name="deviceModelNum">Model Name</param>
        /// <param name="manufacturerNm">Manufacturer Name</param>
        /// <param name="manufactureDt">Manufacturing Date</param>
        /// <param name="hardwareVer">Hardware version</param>
        /// <param name="bootLoaderVer">Boot loader version</param>
        internal ReaderInfo(string firmwareVer, string deviceSerialNum, string deviceModelNum, string manufacturerNm, string manufactureDt, string hardwareVer, string bootLoaderVer)
        {
            this.firmwareVersion = firmwareVer;
            this.deviceSerialNumber = deviceSerialNum;
            // ToString is called on the model number, so a null model number throws
            // NullReferenceException here. The other fields accept null as given.
            this.deviceModelNumber = deviceModelNum.ToString();
            this.manufacturerName = manufacturerNm;
            this.manufactureDate = manufactureDt;
            this.hardwareVersion = hardwareVer;
            this.bootLoaderVersion = bootLoaderVer;
        }

        /// <summary>
        /// Get the firmware version.
        /// </summary>
        public string FirmwareVersion
        {
            // All properties are get-only, so a ReaderInfo cannot change after construction.
            get
            {
                return this.firmwareVersion;
            }
        }

        /// <summary>
        /// Get the serial number
        /// </summary>
        public string DeviceSerialNumber
        {
            get
            {
                return this.deviceSerialNumber;
            }
        }

        /// <summary>
        /// Get the model name
        /// </summary>
        public string DeviceModelNumber
        {
            get
            {
                return this.deviceModelNumber;
            }
        }

        /// <summary>
        /// Get the manufacture name
        /// </summary>
        public string ManufacturerName
        {
            get
            {
                return this.manufacturerName;
            }
        }

        /// <summary>
        /// Get the manufacture date
        /// </summary>
        public string ManufactureDate
        {
            get
            {
                return this.manufactureDate;
            }
        }

        /// <summary>
        /// Get the hardware version
        /// </summary>
        public string HardwareVersion
        {
            get
            {
                return this.hardwareVersion;
            }
        }

        /// <summary>
        /// Get the boot loader version
        /// </summary>
        public string BootLoaderVersion
        {
            get
            {
                return this.bootLoaderVersion;
            }
        }
    }

}
