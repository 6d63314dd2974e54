namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates the range of RSSI values that may be used by the reader
	/// for RSSI based filtering
	/// </summary>
	public class PerAntennaReceiveSensitivityRange
	{
		#region Constructors

		internal PerAntennaReceiveSensitivityRange()
		{
		}
		#endregion
	}
}
