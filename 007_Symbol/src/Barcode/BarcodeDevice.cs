using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	#region PublicClasses
	/// <summary>
	/// Derived class represents the barcode device.
	/// </summary>
	public class Device : Symbol.Generic.Device
	{
		/// <summary>
		/// Filled once on the first read of AvailableDevices and then returned as is, so scanners
		/// attached later are not seen until the process restarts.
		/// </summary>
		private static Device [] m_AvailableDevices = null;
		/// <summary>
		/// Null for devices built by the public constructors; the DeviceType property then supplies
		/// an all-unknown type.
		/// </summary>
		private DeviceType m_DeviceType = null;
		private uint m_nDeviceModel = 0;

		/// <summary>
		/// Empty constructor. Provided for convinience.
		/// </summary>
		public Device()
			:base("SCN1:", "Default Reader")
		{
		}


		/// <summary>
		/// Constructor. Provide specific reader name and default friendly name.
		/// </summary>
		/// <param name="sDeviceName">Reader name</param>
		public Device(string sDeviceName)
			:base(sDeviceName, "Explicit Reader")
		{
		}


		/// <summary>
		/// Constructor. Provide specific reader name and friendly name.
		/// </summary>
		/// <param name="sDeviceName">Reader name</param>
		/// <param name="sFriendlyName">Reader friendly name</param>
		public Device(string sDeviceName, string sFriendlyName)
			:base(sDeviceName, sFriendlyName)
		{
		}


		/// <summary>
		/// Hidden constructor. Used by AvailableDevices property. Provides all the available 
		/// information about the reader. 
		/// </summary>
		/// <param name="sDeviceName">Reader name</param>
		/// <param name="sFriendlyName">Reader friendly name</param>
		/// <param name="nDeviceType">Device type (DWORD compressed <see cref="SCANNER_TYPE" /> and <see cref="TRANSPORT_TYPE" /></param>
		/// <param name="nDeviceModel">Model specific value</param>
		internal Device(string sDeviceName, string sFriendlyName, uint nDeviceType, uint nDeviceModel)
			:base(sDeviceName, sFriendlyName)
		{
			// The packed value is kept in DeviceType so that AvailableDevices can rebuild the
			// device from its raw fields.
			m_DeviceType = new DeviceType(nDeviceType);
			m_nDeviceModel = nDeviceModel;
		}


		/// <summary>
		/// Read only property. Displayed title for barcode reader. 
		/// </summary>
		public static string Title
		{
			get
			{
				return "Barcode";
			}
		}


		/// <summary>
		/// Read only property. Array of Device classes.
		/// Currently available readers identified with the WinCE system.
		/// </summary>
		public static Device [] AvailableDevices
		{
			get
			{
				// Only a null field triggers enumeration. If discovery fails and simulation is not
				// Auto, the field stays null and every later read runs discovery again.
				if (m_AvailableDevices == null)
				{
					SCAN_FINDINFO findInfo = new SCAN_FINDINFO();
					// The native side reads the header to learn how large the buffer is and how
					// much of it was filled.
					findInfo.StructInfo.Allocated = Marshal.SizeOf(typeof(SCAN_FINDINFO));
					// Only the leading header bytes count as used on input; the native call fills
					// in the rest.
					findInfo.StructInfo.Used = 8; 

					IntPtr pFind = new IntPtr(0);
					Results res;
					ArrayList arDevices = new ArrayList();

					// The simulation flag is read from the registry key given here. An unreadable
					// flag is treated as Auto, so a device with no scanner still gets a simulated
					// one.
					Win32.SimulationFlagType nSimulationFlag = Win32.GetSimulationFlag("\\SOFTWARE\\Symbol\\Barcode\\Settings");
					if (nSimulationFlag == Win32.SimulationFlagType.error)
					{
						nSimulationFlag = Win32.SimulationFlagType.Auto;
					}
					
					try
					{
						// Any exception from the native call, such as a missing library on a
						// desktop host, is folded into a non-OK result so that it takes the same
						// fallback path as "no scanner found".
						res = PInvokes.FindFirst(ref findInfo, ref pFind);
					}
					catch(Exception)
					{
						res = Results.PENDING;
					}

					if (res != Results.SUCCESS)
					{
						// With no real scanner, only Auto yields the single simulated device.
						// Always and other flags leave the field null and the property returns
						// null.
						if (nSimulationFlag == Win32.SimulationFlagType.Auto)
						{
							m_AvailableDevices = new Device[1];
							m_AvailableDevices[0] = new Device(Generic.Device.SIMULATE);
						}
					}
					else
					{
						// The first match was already written into findInfo by FindFirst, so the
						// loop adds before it advances. It stops on the first result that is not
						// OK.
						do
						{
							arDevices.Add(new Device(findInfo.szDeviceName, findInfo.szFriendlyName, findInfo.dwDeviceType, findInfo.dwDeviceModel));

							res = PInvokes.FindNext(ref findInfo, pFind);

						} while (res == Results.SUCCESS);

						// The find handle is closed only on this path, because it is opened only
						// when FindFirst succeeds.
						PInvokes.FindClose(pFind);

						// Always adds the simulated device after the real ones. Its packed type
						// of 0 decodes to an unknown scanner and transport.
						if (nSimulationFlag == Win32.SimulationFlagType.Always)
						{
							arDevices.Add(new Device(Generic.Device.SIMULATE, "Barcode Simulation", 0, 0));
						}

						// Each entry is copied into a new Device through the internal constructor,
						// which decodes the stored type value again.
						m_AvailableDevices = new Device[arDevices.Count];
						for (int i = 0; i < arDevices.Count; i++)
						{
							m_AvailableDevices[i] = new Device(((Device)arDevices[i]).DeviceName,
																((Device)arDevices[i]).FriendlyName,
																((Device)arDevices[i]).m_DeviceType.m_nDeviceType,
																((Device)arDevices[i]).m_nDeviceModel);
						}
					}
				}

				return m_AvailableDevices;
			}
		}


		/// <summary>
		/// Read only property. Describes what kind of scanner and transport are 
		/// supported by the device.
		/// </summary>
		public DeviceType DeviceType
		{
			get
			{
				// Created on first read so callers never get null, even when no type information
				// was supplied.
				if (m_DeviceType == null)
				{
					m_DeviceType = new DeviceType();
				}

				return m_DeviceType;
			}
		}	
	}


	/// <summary>
	/// Class describes scanner type and the transport method to communicate with the scanner.
	/// </summary>
	 public class DeviceType
	{
		internal uint m_nDeviceType;
		internal SCANNER_TYPE m_ScannerType;
		internal TRANSPORT_TYPE m_TransportType;

		internal DeviceType()
		{
			m_nDeviceType = (uint)0;
			m_ScannerType = SCANNER_TYPE.UNKNOWN;
			m_TransportType = TRANSPORT_TYPE.UNKNOWN;
		}

		/// <summary>
		/// The low 16 bits hold the scanner kind and the high 16 bits the transport. For example, a
		/// value whose low word is LASER gives LASER, and any low word that is not listed gives
		/// UNKNOWN.
		/// </summary>
		internal DeviceType(uint DeviceType)
		{
			// The raw value is kept unchanged, unknown bits included, so the device can be rebuilt
			// from it.
			m_nDeviceType = DeviceType;

			switch ((SCANNER_TYPE )(DeviceType & 0x0000FFFF))
			{
				case SCANNER_TYPE.CAMERA:
					m_ScannerType = SCANNER_TYPE.CAMERA;
					break;
				case SCANNER_TYPE.IMAGER:
					m_ScannerType = SCANNER_TYPE.IMAGER;
					break;
				case SCANNER_TYPE.LASER:
					m_ScannerType = SCANNER_TYPE.LASER;
					break;
				default:
					m_ScannerType = SCANNER_TYPE.UNKNOWN;
					break;
			}

			// The mask keeps the transport bits in their original high position, so the
			// TRANSPORT_TYPE values are compared unshifted.
			switch ((TRANSPORT_TYPE )(DeviceType & 0xFFFF0000))
			{
				case TRANSPORT_TYPE.INTERNAL:
					m_TransportType = TRANSPORT_TYPE.INTERNAL;
					break;
				case TRANSPORT_TYPE.SERIAL_SSI:
					m_TransportType = TRANSPORT_TYPE.SERIAL_SSI;
					break;
				case TRANSPORT_TYPE.BLUETOOTH_SSI:
					m_TransportType = TRANSPORT_TYPE.BLUETOOTH_SSI;
					break;
				default:
					m_TransportType = TRANSPORT_TYPE.UNKNOWN;
					break;
			}
		}

		/// <summary>
		/// User friendly property.
		/// Returns one of the <see cref="SCANNER_TYPE" /> enum values.
		/// </summary>
		public SCANNER_TYPE ScannerType
		{
			get
			{
				return m_ScannerType;
			}
		}

		/// <summary>
		/// User friendly property.
		/// Returns one of the <see cref="TRANSPORT_TYPE" /> enum values.
		/// </summary>
		public TRANSPORT_TYPE TransportType
		{
			get
			{
				return m_TransportType;
			}
		}
	}


	/// <summary>
	/// Class represents barcode status event data.
	/// </summary>
	public class BarcodeStatus : EventArgs
	{
		private EventTypes m_EventType;
		private States m_State;
		private string m_sText;

		/// <summary>
		/// Constructor. Typically only required for internal use or when simulating barcode data arrival.
		/// </summary>
		/// <param name="et">Type of event. One of the <see cref="EventTypes" /> enum values.</param>
		/// <param name="es">Provides more detail about the type. One of the <see cref="States" /> enum values.</param>
		/// <param name="s">For some type of event this string can carry information about ERROR or LOG event.</param>
		public BarcodeStatus(EventTypes et, States es, string s)
		{
			m_EventType = et;
			m_State = es;
			m_sText = s;
		}


		/// <summary>
		/// Read only property. Gets event type. 
		/// </summary>
		public EventTypes Type
		{
			get
			{
				return m_EventType;
			}
		}


		/// <summary>
		/// Read only property. Provides more detail about the event. 
		/// </summary>
		public States State
		{
			get
			{
				return m_State;
			}
		}


		/// <summary>
		/// Read only property. Debug string. 
		/// </summary>
		public string Text
		{
			get
			{
				return m_sText;
			}
		}
	}


	/// <summary>
	/// Marshalled status block: a struct-info header followed by two DWORDs, the event type and
	/// then the state. Text is never marshalled.
	/// </summary>
	internal class AccessBarcodeStatus : Marshaller.Accessable
	{
		#region Private_variables_and_properties
		private EventTypes m_EventType;
		private States m_State;
		private string m_sText;


		public EventTypes Type
		{
			get
			{
				return m_EventType;
			}
		}

		public States State
		{
			get
			{
				return m_State;
			}
		}

		public string Text
		{
			get
			{
				return m_sText;
			}
		}

		private static int UintCount
		{
			get
			{
				// Each counted item is one 4-byte DWORD, and the order is fixed as event type,
				// then state.
				return 1 + 1; // 1 = event type, + state.
			}
		}
		#endregion


		#region Constructors
		public AccessBarcodeStatus()
			:base(UintCount)
		{
			m_EventType = EventTypes.ERROR;
			m_State = States.BT_CONNECTION_STATE_CONNECTED;
			m_sText = "";
		}

		public AccessBarcodeStatus(EventTypes et, States ss, string s)
			:base(UintCount)
		{
			m_EventType = et;
			m_State = ss;
			m_sText = s;
		}
		#endregion

		#region Methods
		public static int MarshalBlockSize
		{
			get
			{
				// Header plus 2 × 4 bytes, so 8 bytes follow the struct-info header.
				return Marshaller.SymbolMarshal.StructInfoSize + UintCount * 4;
			}
		}

		public override int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		public int MarshalLength
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		public override int Count
		{
			get
			{
				return UintCount;
			}
		}

		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			// The header carries the allocated and used sizes, and both equal the full block
			// because the block has a fixed size.
			nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, MarshalSize, MarshalLength);

			// Fields are copied into the shared DWORD buffer just before writing, so the buffer
			// order sets the wire order.
			m_uParams[0] = (uint)m_EventType;
			m_uParams[1] = (uint)m_State;

			foreach (uint i in m_uParams)
			{
				nOffset = SymbolMarshal.MarshalDwordTo(pPtr, nOffset, i);
			}

			return nOffset;
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			// The header is checked against the fixed block size before any DWORD is read.
			nOffset = Marshaller.SymbolMarshal.UnmarshalStructInfoFrom(pPtr, nOffset, MarshalBlockSize, -1);

			for (int i = 0; i < m_uParams.Length; i++)
			{
				nOffset = Marshaller.SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[i]);
			}

			// The raw DWORDs are cast back without a range check, so values the enums do not list
			// pass through as they are.
			m_EventType = (EventTypes)m_uParams[0];
			m_State = (States)m_uParams[1];

			return nOffset;
		}
		#endregion
	}

	#endregion
}
