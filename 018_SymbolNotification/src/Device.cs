using System;
using System.Runtime.InteropServices;
using Symbol.Generic;
using System.Collections;

namespace Symbol.Notification
{	
	/// <summary>
	/// A notification device (LED, beeper or vibrator), real or simulated.
	/// </summary>
	public class Device : Symbol.Generic.Device
	{
		private static Device[] m_aAvailableDevices;

		private NotifyType	m_eNotifyType;
		private int			m_nObjectIndex;
		private bool		m_bIsSimulating;
		/// <summary>
		/// The devices available on the device.
		/// </summary>
		public static Device[] AvailableDevices
		{
			get
			{
				// Enumerated once, on first access. Devices that appear or vanish later are not
				// seen.
				if (m_aAvailableDevices == null)
				{
					EnumerateDevices();
				}
				return m_aAvailableDevices;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">A readable name for the device, in this case the same as the driver name.</param>
		/// <param name="type">Notification LED/Beeper/Vibrator.</param>
		/// <param name="index">Index of the device returned by the API for this device. Used in calls to the device driver.</param>
		public Device(string name, NotifyType type, int index)
			: base(name, name)
		{
			this.m_eNotifyType = type;
			this.m_nObjectIndex = (int)index;
			this.m_bIsSimulating = false;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">A readable name for the device, in this case the same as the driver name.</param>
		/// <param name="type">Notification LED/Beeper/Vibrator.</param>
		/// <param name="index">Index of the device returned by the API for this device. Used in calls to the device driver.</param>
		/// <param name="simulating">Whether or not the device has been simulated.</param>
		public Device(string name, NotifyType type, int index, bool simulating)
			: base(name, name)
		{
			this.m_eNotifyType = type;
			this.m_nObjectIndex = (int)index;
			this.m_bIsSimulating = simulating;
		}

		/// <summary>
		/// LED/Beeper/Vibrator
		/// </summary>
		public NotifyType ObjectType
		{
			get
			{
				return m_eNotifyType;
			}
		}

		/// <summary>
		/// Index of the device returned by the API for this device. Used in calls to the device driver.
		/// </summary>
		public int ObjectIndex
		{
			get
			{
				return this.m_nObjectIndex;
			}
		}

		/// <summary>
		/// Whether or not the device is simulated on this device.
		/// </summary>
		public bool IsSimulatingDevice
		{
			get
			{
				return m_bIsSimulating;
			}
		}

		private static void EnumerateDevices()
		{
			NOTIFY_FINDINFO findInfo = new NOTIFY_FINDINFO();
			IntPtr findHandle = new IntPtr(0);
			bool moreHandles = true;
			int ndx = 0;
			ArrayList DeviceNameList = new ArrayList();
			ArrayList DeviceTypeList = new ArrayList();
			ArrayList DeviceIndexList = new ArrayList();

			try
			{
				// dwUsed covers only the 8-byte header (two uints) going in; the driver fills in
				// the rest.
				findInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(NOTIFY_FINDINFO));
				findInfo.StructInfo.dwUsed      = (uint)Marshal.SizeOf(typeof(UInt32))*2;
				NotifyMarshal.FindFirst(ref findInfo, ref findHandle);
				// A do-while, because a successful FindFirst has already produced one entry.
				do
				{
					string deviceName = findInfo.szObjectName;
					DeviceNameList.Add( deviceName );
					DeviceTypeList.Add( (int)findInfo.dwObjectType );
					// The stored index is the position in enumeration order, not the dwObjectIndex
					// the driver reports.
					DeviceIndexList.Add( ndx++ );

					// A fresh struct for each call, so nothing from the previous entry carries
					// over into FindNext.
					findInfo = new NOTIFY_FINDINFO();
					findInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(NOTIFY_FINDINFO));
					findInfo.StructInfo.dwUsed      = (uint)Marshal.SizeOf(typeof(UInt32))*2;
					moreHandles = NotifyMarshal.FindNext(ref findInfo, findHandle);
				}while (moreHandles);
				// Any failure, including a missing driver DLL, is swallowed. The devices found so
				// far are kept and simulation decides the rest.
				NotifyMarshal.FindClose(findHandle);
			}
			catch
			{}

            Win32.SimulationFlagType simulationType = Win32.GetSimulationFlag("\\SOFTWARE\\Symbol\\Notification\\Settings");
            bool simulateType = false;
            // Any other flag value leaves simulation off.
            switch (simulationType)
			{
				case Win32.SimulationFlagType.Always:
					simulateType = true;
					break;
				case Win32.SimulationFlagType.Never:
					simulateType = false;
					break;
				case Win32.SimulationFlagType.Auto:
					if (DeviceNameList.Count == 0)
					{
						simulateType = true;
					}
					else
					{
						simulateType = false;
					}
					break;
			}

			if (simulateType == true)
			{
				// Three extra slots hold the simulated LED, beeper and vibrator after the real
				// devices.
				m_aAvailableDevices = new Device[DeviceNameList.Count + 3];
			}
			else
			{
				m_aAvailableDevices = new Device[DeviceNameList.Count];
			}

			int nDev;
			for (nDev = 0; nDev < DeviceNameList.Count; nDev++)
			{
				m_aAvailableDevices[nDev] = new Device( (string)DeviceNameList[nDev], (NotifyType)DeviceTypeList[nDev], (int)DeviceIndexList[nDev]);
			}

			if (simulateType == true)
			{
				int nAdd = DeviceNameList.Count;
				// The 0xFFFF index never reaches the driver, because every simulated path skips
				// the marshal calls.
				m_aAvailableDevices[nAdd++] = new Device("SimLED", NotifyType.LED, 0xFFFF, true /*Simulating*/ );
				m_aAvailableDevices[nAdd++] = new Device("SimBeeper", NotifyType.BEEPER, 0xFFFF, true /*Simulating*/ );
				m_aAvailableDevices[nAdd++] = new Device("SimVibrator", NotifyType.VIBRATOR, 0xFFFF, true /*Simulating*/ );
			}
		}
	}
}
