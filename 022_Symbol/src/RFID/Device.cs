using System;
using System.Collections;

using Symbol.Exceptions;


namespace Symbol.RFID
{
	/// <summary>
	/// An RFID device entry: its name, friendly name and the port that Enable passes to OpenReader.
	/// </summary>
	public class Device : Generic.Device
	{
		// private variables
		private int m_nPortNumber = -1;
		private bool m_bIsOpen = false;

		// public properties and methods

		public Device() :
			base("COM0:", "Default RFID")
		{
		}

		public Device(string sDeviceName) :
			base(sDeviceName, "Explicit RFID")
		{
		}

		public Device(string sDeviceName, string sFriendlyName) :
			base(sDeviceName, sFriendlyName)
		{
		}

		public Device(string sDeviceName, string sFriendlyName, int nPortNumber) :
			base(sDeviceName, sFriendlyName)
		{
			PortNumber = nPortNumber;
		}

		/// <summary>
		/// Built from a find record; FriendlyName is also filled from the device name field.
		/// </summary>
		internal Device(AccessFindInfo clsFindInfo)
		{
			DeviceName = clsFindInfo[AccessFindInfo.m_sDeviceName];
			FriendlyName = clsFindInfo[AccessFindInfo.m_sDeviceName];
			PortNumber = (int)clsFindInfo[AccessFindInfo.m_nPortNumber];
		}

		public static string Title
		{
			get
			{
				return "RFID";
			}
		}

		/// <summary>
		/// Enumerated lazily once and cached; later calls return the same array until
		/// EnumerateDevices runs again.
		/// </summary>
		public static Device[] AvailableDevices
		{
			get
			{
				if (!m_bIsEnumerated)
				{
					EnumerateDevices();
				}
				return m_aAvailableDevices;
			}
		}

		public int PortNumber
		{
			set
			{
				m_nPortNumber = value;
			}
			get
			{
				return m_nPortNumber;
			}
		}

		public bool IsOpen
		{
			set
			{
				m_bIsOpen = value;
			}
			get
			{
				return m_bIsOpen;
			}
		}

		// private functions and variables

		private static Device[] m_aAvailableDevices = null;
		private static bool m_bIsEnumerated = false;

		/// <summary>
		/// Fills the static device cache. The library handle is always closed, and any close error
		/// is ignored. Lookup failures are rethrown as a plain Exception carrying the message, so
		/// the original exception type is lost.
		/// </summary>
		internal static void EnumerateDevices()
		{
			IntPtr hLib = new IntPtr(0);
			AccessFindInfo clsFindInfo = new AccessFindInfo();
			IntPtr hFind = new IntPtr(0);
			bool bMore = true;
			ArrayList clsDevices = new ArrayList();

			// Open the library and get back a library pointer

			try
			{
				hLib = RFIDMarshal.Open();
			}
			catch (OperationFailureException clsException)
			{
				throw new Exception("RFID Open failed: " + clsException.Message);
			}

			try
			{
				// Start the search for RFID devices.
				// Call the Marshal function that will do the find first - this will return
				// us a find handle and the first device record
				try
				{
					hFind = RFIDMarshal.FindFirst(hLib, clsFindInfo);
					do
					{
						// Ok, we got one. Create a new Device object and add it to the list
						Device clsDevice = new Device(clsFindInfo);
						clsDevices.Add(clsDevice);
						bMore = RFIDMarshal.FindNext(hLib, clsFindInfo, hFind);

					} while (bMore);
					// All done with the find, close out the handle
					RFIDMarshal.FindClose(hLib, hFind);
				}
				catch (OperationFailureException clsException)
				{
						throw new Exception("EnumerateDevices failed: " + clsException.Message);
				}
			}
			finally
			{
				try
				{
					// And close the library
					RFIDMarshal.Close(hLib);
				}
				catch
				{
				}
			}

			// Convert the ArrayList into an actual array of RFID devices
			// and we're done

			m_aAvailableDevices = new Device[clsDevices.Count];
			clsDevices.CopyTo(m_aAvailableDevices, 0);
			// The flag is set only after the array is complete; if the lookup throws, the next
			// access retries.
			m_bIsEnumerated = true;
		}//EnumerateDevices
	}
}
