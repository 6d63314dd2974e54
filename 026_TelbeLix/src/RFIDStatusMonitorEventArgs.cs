namespace TelbeLix
{
	/// <summary>
	/// This class provides Enable/Disable information for RFID stopped notification.
	/// </summary>
	public class RFIDStatusMonitorEventArgs:ReaderEventArgs
	{
		/// <summary>
		/// Initializes a new RFIDStatusMonitorEventArgs instance for the Enable Status report event.
		/// </summary>
        /// <param name="readerName">Reader name from which the event received.</param>
		/// <param name="enableRFID">Enable or Disable information for RFID</param>
		public RFIDStatusMonitorEventArgs(string readerName, bool enableRFID):base(readerName)
		{
			// false means RFID was reported stopped or disabled; true means it is enabled.
			this.enableRFID = enableRFID;
		}		
		private bool enableRFID;
		/// <summary>
		/// Returns true if RFID is enabled or false if RFID is disabled
		/// </summary>
		public bool EnableRFID
		{
			get{return enableRFID;}
		}
	}
}
