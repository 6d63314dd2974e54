namespace TelbeLix
{	
	///<summary>Provides information about the reader</summary>
	public struct ReaderInfo
	{
		///<summary>This constructor shall be used internally by the API for populating the information of a reader.</summary>
        internal ReaderInfo(string firmwareVer, string deviceSerialNum, string deviceModelNum, string manufacturerNm, 
            string manufactureDt, string hardwareVer, string bootLoaderVer)
		{
			// Stores the strings as given; null values pass through unchanged.
			firmwareVersion = firmwareVer;
			deviceSerialNumber = deviceSerialNum;
			// ToString on a null model number throws NullReferenceException, so unlike the other
			// fields this one must not be null.
			deviceModelNumber = deviceModelNum.ToString();
			manufacturerName = manufacturerNm;
			manufactureDate = manufactureDt;
			hardwareVersion = hardwareVer;
			bootLoaderVersion = bootLoaderVer;
		}
		private string firmwareVersion;
		private string deviceSerialNumber;
		private string deviceModelNumber ;
		private string manufacturerName ;
		private string manufactureDate ;
		private string hardwareVersion;
		private string bootLoaderVersion;
		///Gets firmware version for the reader
		public string FirmwareVersion
		{
			get{return firmwareVersion;}
		}
		/// Gets device serial number for the reader
		public string DeviceSerialNumber
		{
			get{return deviceSerialNumber;}
		}
		/// Gets device model number for the reader
		public string DeviceModelNumber
		{
			get{return deviceModelNumber;}
		}
		/// Gets manufacturer name for the reader
		public string ManufacturerName
		{
			get{return manufacturerName;}
		}
		/// Gets manufacture date for the reader
		public string ManufactureDate
		{
			get{return manufactureDate;}
		}
		/// Gets hardware version of the reader
		public string HardwareVersion
		{
			get{return hardwareVersion;}
		}
		/// Gets bootloader version for the reader
		public string BootLoaderVersion
		{
			get{return bootLoaderVersion;}
		}
	}
}
