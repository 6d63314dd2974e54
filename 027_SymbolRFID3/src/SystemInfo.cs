#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
	/// <summary>
	/// This class represents the General Information of the reader.
	/// </summary>
	public class SystemInfo
	{
		#region Private Data
		internal String m_sRadioFirmwareVersion;
		internal String m_sFPGAVersion;
		internal String m_sUpTime;
		internal String m_sReaderName;
		internal String m_sReaderLocation;
		internal String m_sSerialNumber;
		/// <summary>
		/// The numeric fields are not set by the constructor, so they stay zero until filled in.
		/// </summary>
		internal UInt32 m_nRAMAvailable;
		internal UInt32 m_nFlashAvailable;
		internal UInt32 m_nRAMUsed;
		internal UInt32 m_nRAMTotal;
		internal UInt32 m_nCPUUsageForUserProcesses;
		internal UInt32 m_nCPUUsageForSystemProcesses;
        #endregion // Private Data

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        internal SystemInfo()
		{
			// Strings start empty rather than null so the getters never return null before the
			// fields are filled in.
			this.m_sRadioFirmwareVersion = String.Empty;
			this.m_sFPGAVersion = String.Empty;
			this.m_sUpTime = String.Empty;
			this.m_sReaderName = String.Empty;
			this.m_sReaderLocation = String.Empty;
			this.m_sSerialNumber = String.Empty;
		}
		#endregion // Constructors

		#region Public Methods
		/// <summary>
		/// Radio Firmware Version property.
		/// </summary>
		public String RadioFirmwareVersion
		{
			get { return this.m_sRadioFirmwareVersion; }
        }
        /// <summary>
        /// FPGA firmware version property.
        /// </summary>
        public String FPGAVersion
        {
            get {return this.m_sFPGAVersion; }
        }
        /// <summary>
        /// Up Time property.
        /// </summary>
        public String UpTime
        {
            // Uptime is kept as a string, not a numeric duration.
            get {return this.m_sUpTime; }
        }
        /// <summary>
        /// Name property.
        /// </summary>
        public String ReaderName
        {
            get { return this.m_sReaderName; }
        }
        /// <summary>
        /// Location property.
        /// </summary>
        public String ReaderLocation
        {
            get {return this.m_sReaderLocation; }
        }
        /// <summary>
        /// Serial Number property.
        /// </summary>
        public String SerialNumber
        {
            get {return this.m_sSerialNumber; }
        }
        /// <summary>
        /// Available RAM property.
        /// </summary>
        public UInt32 RAMAvailable
        {
	        get { return this.m_nRAMAvailable; }
        }
        /// <summary>
        /// Available Flash property.
        /// </summary>
        public UInt32 FlashAvailable
        {
            get { return this.m_nFlashAvailable; }
        }
        /// <summary>
        /// Used RAM property.
        /// </summary>
        public UInt32 RAMUsed
        {
	        get { return this.m_nRAMUsed; }
        }
        /// <summary>
        /// Total RAM property.
        /// </summary>
        public UInt32 RAMTotal
        {
            get { return this.m_nRAMTotal; }
        }
        /// <summary>
        /// CPU Usage of user process property.
        /// </summary>
        public UInt32 CPUUsageForUserProcesses
        {
            get { return this.m_nCPUUsageForUserProcesses; }
        }
        /// <summary>
        /// CPU Usage of system process property.
        /// </summary>
        public UInt32 CPUUsageForSystemProcesses
        {
            get { return this.m_nCPUUsageForSystemProcesses; }
        }
        #endregion // Public Methods
    }
}
