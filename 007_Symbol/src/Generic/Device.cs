namespace Symbol.Generic
{
	/// <summary>
	/// Base class for all supported devices.
	/// </summary>
	public class Device
	{
		private string m_sDeviceName = "";
		private string m_sFriendlyName = "";

		/// <summary>
		/// Constructor.
		/// </summary>
		public Device()
		{
			InitDevice("", "");
		}
	
	
		/// <summary>
		/// Constructor.
		/// </summary>
		public Device(string DeviceName, string FriendlyName)
		{
			// Emptiness is tested before null, but both are rejected with an
			// InvalidUsageException.
			if (DeviceName == "")
			{
				throw new Symbol.Exceptions.InvalidUsageException("DeviceName is empty.");
			}
	
			if (DeviceName == null)
			{
				throw new Symbol.Exceptions.InvalidUsageException("DeviceName is null.");
			}
	
			InitDevice(DeviceName, FriendlyName);
		}
	
	
		/// <summary>
		/// Device name string.
		/// </summary>
		public string DeviceName
		{
			get
			{
				return m_sDeviceName;
			}
			set
			{
				m_sDeviceName = value;
			}
		}
	
	
		/// <summary>
		/// Descriptive name of the device.
		/// </summary>
		public string FriendlyName
		{
			get
			{
				return m_sFriendlyName;
			}
			set
			{
				m_sFriendlyName = value;
			}
		}
	
	
		/// <summary>
		/// Device name. Useful for displaying in UI.
		/// </summary>
		public override string ToString()
		{
			// Returns the device name, not the friendly name, so UI lists show names such as
			// "SCN1:".
			return DeviceName;
		}
	
	
		/// <summary>
		/// Device name. Useful for displaying in UI.
		/// </summary>
		public string Text
		{
			get
			{
				return ToString();
			}
		}
		
		
		/// <summary>
		/// Useful for constructing a Device object for simulation
		/// </summary>
		public static string SIMULATE
		{
			get
			{
				// Device name that selects the simulated reader instead of a hardware one.
				return "Simulate";
			}
		}
		
		
		private void InitDevice(string sDeviceName, string sFriendlyName)
		{
			m_sDeviceName = sDeviceName;
			m_sFriendlyName = sFriendlyName;
		}
	}
}
