using System;
using System.Text;
using System.Runtime.InteropServices;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	/// <summary>
	/// Provides access to the scanner interface parameters.
	/// Retrieves and modifies the parameters of the interface
	/// configured on the device.
	/// </summary>
	public class InterfaceParams
	{
		/// <summary>
		/// Header read back from the device: Allocated and Used byte counts; Used bounds how many
		/// trailing fields are parsed.
		/// </summary>
		STRUCT_INFO m_StructInfo;
		INTERFACE_TYPE m_InterfaceType;
		InterfaceSpecific m_InterfaceSpecific;

		/// <summary>
		/// Native reader handle copied from the Reader at construction; every SCAN_ call in this
		/// class passes it unchanged.
		/// </summary>
		internal System.IntPtr hdlReader = System.IntPtr.Zero;
		/// <summary>
		/// When true, Get and Set return before touching native memory, so the values stay at their
		/// constructor defaults.
		/// </summary>
		internal bool m_bIsSimulating = false; // simulation flag
		/// <summary>
		/// Cached result of the last IsModified evaluation; it is overwritten on each read of that
		/// property and is not the source of truth.
		/// </summary>
		internal bool m_bIsModified = false; // whether the settings were modified

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetInterfaceParams")]
		private static extern Symbol.Results SCAN_GetInterfaceParams(System.IntPtr hReader, System.IntPtr pInterfaceParams);
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetInterfaceParams")]
		private static extern Symbol.Results SCAN_SetInterfaceParams(System.IntPtr hReader, System.IntPtr pInterfaceParams);

		/// <summary>
		/// ctor
		/// </summary>
		internal InterfaceParams(Reader reader)
		{
			// The handle and simulation flag are taken once here; later changes on the Reader are
			// not seen by this object.
			hdlReader = reader.m_hReader;
			m_bIsSimulating = reader.m_bSimulating;
			m_bIsModified = false;
			m_StructInfo = new STRUCT_INFO();
			m_InterfaceSpecific = new InterfaceSpecific();

			// The constructor reads the device immediately, so creating this object can throw
			// OperationFailureException on a non-simulated reader.
			GetInterfaceParams();
		}

// *******Properties***********************

		/// <summary>
		/// The currently configured interface type. This is a read-only parameter.
		/// </summary>
		public INTERFACE_TYPE InterfaceType
		{
			get
			{
				return m_InterfaceType;
			}
		}

		/// <summary>
		/// Interface specific properties.
		/// </summary>
		public InterfaceSpecific InterfaceSpecific
		{
			get
			{
				return m_InterfaceSpecific;
			}
		}

		/// <summary>
		/// Only the group matching the configured interface type is consulted; edits to any other
		/// group never count as modified and are never written.
		/// </summary>
		internal bool IsModified
		{
			get
			{
				switch (InterfaceType)
				{
				case INTERFACE_TYPE.INTERFACE_TYPE_CAMSCAN:
					m_bIsModified = m_InterfaceSpecific.CamScanSpecific.m_bIsModified;
					break;
				case INTERFACE_TYPE.INTERFACE_TYPE_LIGHTHOUSE:
					m_bIsModified = m_InterfaceSpecific.LighthouseSpecific.m_bIsModified;
					break;
				case INTERFACE_TYPE.INTERFACE_TYPE_LS48XX:
					m_bIsModified = m_InterfaceSpecific.LS48XXSpecific.m_bIsModified;
					break;
				case INTERFACE_TYPE.INTERFACE_TYPE_QSNAC:
					m_bIsModified = m_InterfaceSpecific.QSNACSpecific.m_bIsModified;
					break;
				case INTERFACE_TYPE.INTERFACE_TYPE_SSI:
					m_bIsModified = m_InterfaceSpecific.SSISpecific.m_bIsModified;
					break;
				default:
					// An unrecognised interface type reports unmodified, so SetInterfaceParams
					// returns without calling the device.
					m_bIsModified = false;
					break;
				}

				return m_bIsModified;
			}
		}


		/// --------------------------------------------------------------------------------
		/// <summary>
		/// Reads the reader interface parameter structure (for the interface type
		/// configured on the hardware) from the device.
		/// </summary>
		/// --------------------------------------------------------------------------------
		internal void GetInterfaceParams()
		{
			// In simulation the device is skipped
			if (m_bIsSimulating)
			{
				m_bIsModified = false;
				return;
			}

			int offset = 0;

			// Fixed 100-byte buffer: an 8-byte header plus up to 23 DWORD fields, more than the
			// largest layout here (SSI, 7 DWORDs = 36 bytes).
			System.IntPtr pWork = SymbolMarshal.AllocHGlobal(100);
			if (pWork == System.IntPtr.Zero)
			{
				throw new WrongMarshalSizeException("SCAN_GetInterfaceParams");
			}

			// The header declares 100 bytes allocated and 8 used before the call; the native side
			// fills in the real Used on return.
			Marshal.WriteInt32(pWork, 0, 100);
			Marshal.WriteInt32(pWork, 4, 8);

			Symbol.Results res = SCAN_GetInterfaceParams(hdlReader, pWork);
			if (res != Symbol.Results.SUCCESS)
			{
				// The buffer is freed before throwing because no finally block covers it.
				SymbolMarshal.FreeHGlobal(pWork);
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetInterfaceParams", res);
			}

			m_StructInfo.Allocated = Marshal.ReadInt32(pWork, 0);
			offset += 4;
			m_StructInfo.Used = Marshal.ReadInt32(pWork, offset);
			offset += 4;
			// Each field is read only if Used leaves at least 4 more bytes, so a shorter structure
			// leaves later fields at their previous values. Example: Used = 16 gives the type at
			// offset 8 and one field at offset 12.
			if (m_StructInfo.Used - offset >= sizeof(UInt32))
			{
				// When Used holds no type field, m_InterfaceType keeps its prior value (the enum
				// default on first read) and no group is updated.
				m_InterfaceType = (INTERFACE_TYPE)Marshal.ReadInt32(pWork, offset);
				offset += 4;

				if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_CAMSCAN)
				{
					if (m_StructInfo.Used - offset >= sizeof(UInt32))
					{
						m_InterfaceSpecific.CamScanSpecific.m_nEnableSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
						offset += 4;

						if(m_StructInfo.Used - offset >= sizeof(UInt32))
						{
							m_InterfaceSpecific.CamScanSpecific.m_nPowerSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
							offset += 4;

							if(m_StructInfo.Used - offset >= sizeof(UInt32))
							{
								m_InterfaceSpecific.CamScanSpecific.m_nLowPowerTime = (uint)Marshal.ReadInt32(pWork, offset);
								offset += 4;
							}
						}
					}
					// Set even when no field was read, so a refresh always discards pending edits
					// for this group.
					m_InterfaceSpecific.CamScanSpecific.m_bIsModified = false;
				}
				else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_LIGHTHOUSE)
				{
					// The Lighthouse layout has power settling before enable settling, the reverse
					// of Camscan; SetInterfaceParams must keep the same order.
					if (m_StructInfo.Used - offset >= sizeof(UInt32))
					{
						m_InterfaceSpecific.LighthouseSpecific.m_nPowerSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
						offset += 4;

						if(m_StructInfo.Used - offset >= sizeof(UInt32))
						{
							m_InterfaceSpecific.LighthouseSpecific.m_nEnableSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
							offset += 4;

							if(m_StructInfo.Used - offset >= sizeof(UInt32))
							{
								m_InterfaceSpecific.LighthouseSpecific.m_nLowPowerTime = (uint)Marshal.ReadInt32(pWork, offset);
								offset += 4;
							}
						}
					}
					m_InterfaceSpecific.LighthouseSpecific.m_bIsModified = false;
				}
				else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_LS48XX)
				{
					if (m_StructInfo.Used - offset >= sizeof(UInt32))
					{
						m_InterfaceSpecific.LS48XXSpecific.m_nPowerSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
						offset += 4;
					}
					m_InterfaceSpecific.LS48XXSpecific.m_bIsModified = false;
				}
				else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_QSNAC)
				{
					if (m_StructInfo.Used - offset >= sizeof(UInt32))
					{
						m_InterfaceSpecific.QSNACSpecific.m_nEnableSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
						offset += 4;

						if(m_StructInfo.Used - offset >= sizeof(UInt32))
						{
							// Booleans occupy a full 4-byte slot, read as any non-zero value
							// meaning true.
							m_InterfaceSpecific.QSNACSpecific.m_bInverseLabelData = ReadBool(pWork, offset);
							offset += 4;

							if(m_StructInfo.Used - offset >= sizeof(UInt32))
							{
								m_InterfaceSpecific.QSNACSpecific.m_bWhiteDataLogicLevel = ReadBool(pWork, offset);
								offset += 4;

								if(m_StructInfo.Used - offset >= sizeof(UInt32))
								{
									m_InterfaceSpecific.QSNACSpecific.m_nTransitionResolution = (uint)Marshal.ReadInt32(pWork, offset);
									offset += 4;

									if(m_StructInfo.Used - offset >= sizeof(UInt32))
									{
										m_InterfaceSpecific.QSNACSpecific.m_nPowerSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
										offset += 4;
									}
								}
							}
						}
					}
					m_InterfaceSpecific.QSNACSpecific.m_bIsModified = false;
				}
				else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_SSI)
				{
					if (m_StructInfo.Used - offset >= sizeof(UInt32))
					{
						m_InterfaceSpecific.SSISpecific.m_nPowerSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
						offset += 4;

						if(m_StructInfo.Used - offset >= sizeof(UInt32))
						{
							m_InterfaceSpecific.SSISpecific.m_nPowerOffSettlingTime = (uint)Marshal.ReadInt32(pWork, offset);
							offset += 4;

							if(m_StructInfo.Used - offset >= sizeof(UInt32))
							{
								m_InterfaceSpecific.SSISpecific.m_nEstablishConnectionTime = (uint)Marshal.ReadInt32(pWork, offset);
								offset += 4;

								if(m_StructInfo.Used - offset >= sizeof(UInt32))
								{
									m_InterfaceSpecific.SSISpecific.m_nConnectionIdleTimeout = (uint)Marshal.ReadInt32(pWork, offset);
									offset += 4;

									if(m_StructInfo.Used - offset >= sizeof(UInt32))
									{
										m_InterfaceSpecific.SSISpecific.m_bBTDisconnectOnExit = ReadBool(pWork, offset);
										offset += 4;

										if(m_StructInfo.Used - offset >= sizeof(UInt32))
										{
											m_InterfaceSpecific.SSISpecific.m_bDisplayBTAddressBarcode = ReadBool(pWork, offset);
											offset += 4;
										}
									}
								}
							}
						}
					}
					m_InterfaceSpecific.SSISpecific.m_bIsModified = false;
				}
			}

			SymbolMarshal.FreeHGlobal(pWork);
		}

		/// --------------------------------------------------------------------------------
		/// <summary>
		/// Writes the interface parameters to the device.
		/// </summary>
		/// --------------------------------------------------------------------------------
		internal void SetInterfaceParams()
		{
			// In simulation the device is skipped
			if (m_bIsSimulating)
			{
				m_bIsModified = false;
				return;
			}

			// Only set the settings in the device when they were modified.
			if (!IsModified)
				return;

			int offset = 0;

			System.IntPtr pWork = SymbolMarshal.AllocHGlobal(100);
			if (pWork == System.IntPtr.Zero)
			{
				throw new WrongMarshalSizeException("SCAN_GetInterfaceParams");
			}

			// Cleared before the native call, so a failed write still leaves this cached flag
			// false while the group flags stay set.
			m_bIsModified = false;

			Marshal.WriteInt32(pWork, 0, 100);
			// Offset 0 holds Allocated; offset 4 holds Used, which is written last once the length
			// is known.
			offset += 4;
			// The pre-increment makes the type land at offset 8; each following field advances 4
			// bytes first, so offset always holds the start of the last field written.
			Marshal.WriteInt32(pWork, offset+=4, (int)InterfaceType);
			if (InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_CAMSCAN)
			{
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.CamScanSpecific.m_nEnableSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.CamScanSpecific.m_nPowerSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.CamScanSpecific.m_nLowPowerTime);

			}
			else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_LIGHTHOUSE)
			{
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.LighthouseSpecific.m_nPowerSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.LighthouseSpecific.m_nEnableSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.LighthouseSpecific.m_nLowPowerTime);
			}
			else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_LS48XX)
			{
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.LS48XXSpecific.m_nPowerSettlingTime);
			}
			else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_QSNAC)
			{
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.QSNACSpecific.m_nEnableSettlingTime);
				WriteBool(pWork, offset+=4, m_InterfaceSpecific.QSNACSpecific.m_bInverseLabelData);
				WriteBool(pWork, offset+=4, m_InterfaceSpecific.QSNACSpecific.m_bWhiteDataLogicLevel);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.QSNACSpecific.m_nTransitionResolution);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.QSNACSpecific.m_nPowerSettlingTime);
			}
			else if (m_InterfaceType == INTERFACE_TYPE.INTERFACE_TYPE_SSI)
			{
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.SSISpecific.m_nPowerSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.SSISpecific.m_nPowerOffSettlingTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.SSISpecific.m_nEstablishConnectionTime);
				Marshal.WriteInt32(pWork, offset+=4, (int)m_InterfaceSpecific.SSISpecific.m_nConnectionIdleTimeout);
				WriteBool(pWork, offset+=4, m_InterfaceSpecific.SSISpecific.m_bBTDisconnectOnExit);
				WriteBool(pWork, offset+=4, m_InterfaceSpecific.SSISpecific.m_bDisplayBTAddressBarcode);
			}
			// Converts the last field's start into the total length. Example: SSI's last bool
			// starts at 32, so Used = 36; LS48XX gives 16.
			offset += 4;
			// Used must be exact because the reader parses trailing fields only while Used leaves
			// room for them.
			Marshal.WriteInt32(pWork, 4, offset);

			Symbol.Results res = SCAN_SetInterfaceParams(hdlReader, pWork);
			if (res != Symbol.Results.SUCCESS)
			{
				SymbolMarshal.FreeHGlobal(pWork);
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetInterfaceParams", res);
			}
			// Once all parameters are written to the device, the modified flags can be reset.

			switch(InterfaceType)
			{
			case INTERFACE_TYPE.INTERFACE_TYPE_CAMSCAN:
				m_InterfaceSpecific.CamScanSpecific.m_bIsModified = false;
				break;
			case INTERFACE_TYPE.INTERFACE_TYPE_LIGHTHOUSE:
				m_InterfaceSpecific.LighthouseSpecific.m_bIsModified = false;
				break;
			case INTERFACE_TYPE.INTERFACE_TYPE_LS48XX:
				m_InterfaceSpecific.LS48XXSpecific.m_bIsModified = false;
				break;
			case INTERFACE_TYPE.INTERFACE_TYPE_QSNAC:
				m_InterfaceSpecific.QSNACSpecific.m_bIsModified = false;
				break;
			case INTERFACE_TYPE.INTERFACE_TYPE_SSI:
				m_InterfaceSpecific.SSISpecific.m_bIsModified = false;
				break;
			}

			SymbolMarshal.FreeHGlobal(pWork);
		}

		/// <summary>
		/// Helper function. Writes a bool into the buffer.
		/// </summary>
		/// <param name="ptr">The buffer pointer.</param>
		/// <param name="offset">The offset into the buffer.</param>
		/// <param name="val">The value of the bool to be inserted.</param>
		internal static void WriteBool(IntPtr ptr, int offset, bool val)
		{
			// BitConverter yields a single byte, so only the low byte of the 4-byte slot is
			// written; the rest keeps what the zero-initialised buffer held.
			byte[] writeData = BitConverter.GetBytes(val);
			Marshal.Copy(writeData, 0, (IntPtr)(ptr.ToInt64() + offset), writeData.Length);
		}

		/// <summary>
		/// Helper function. Reads a bool from the buffer.
		/// </summary>
		/// <param name="ptr">The buffer pointer.</param>
		/// <param name="offset">The offset into the buffer.</param>
		/// <returns>The value read.</returns>
		internal static bool ReadBool(System.IntPtr ptr, int offset)
		{
			// Reads the whole 4-byte slot, so any non-zero byte counts as true.
			int val = Marshal.ReadInt32(ptr, offset);
			if (val == 0)
				return false;
			else
				return true;
		}
	}

	/// <summary>
	/// InterfaceSpecific holds the interface specific settings of a device.
	/// </summary>
	public class InterfaceSpecific
	{
		/// <summary>
		/// All five groups always exist regardless of the configured type, so callers can set any
		/// of them without a null check.
		/// </summary>
		QSNACSpecific m_QSNACSpecific;
		SSISpecific m_SSISpecific;
		LS48XXSpecific m_LS48XXSpecific;
		LighthouseSpecific m_LighthouseSpecific;
		CamscanSpecific m_CamScanSpecific;

		internal InterfaceSpecific()
		{
			m_QSNACSpecific = new QSNACSpecific();
			m_SSISpecific = new SSISpecific();
			m_LS48XXSpecific = new LS48XXSpecific();
			m_LighthouseSpecific = new LighthouseSpecific();
			m_CamScanSpecific = new CamscanSpecific();
		}

		/// <summary>
		/// QSNAC interface specific properties.
		/// </summary>
		public QSNACSpecific QSNACSpecific
		{
			get
			{
				return m_QSNACSpecific;
			}
		}

		/// <summary>
		/// SSI interface specific properties.
		/// </summary>
		public SSISpecific SSISpecific
		{
			get
			{
				return m_SSISpecific;
			}
		}

		/// <summary>
		/// LS48XX interface specific properties.
		/// </summary>
		public LS48XXSpecific LS48XXSpecific
		{
			get
			{
				return m_LS48XXSpecific;
			}
		}

		/// <summary>
		/// Lighthouse interface specific properties.
		/// </summary>
		public LighthouseSpecific LighthouseSpecific
		{
			get
			{
				return m_LighthouseSpecific;
			}
		}

		/// <summary>
		/// Camscan interface specific properties.
		/// </summary>
		public CamscanSpecific CamScanSpecific
		{
			get
			{
				return m_CamScanSpecific;
			}
		}
	}

	/// <summary>
	/// Interface specific settings of the QSNAC interface.
	/// </summary>
	public class QSNACSpecific
	{
		// enable settling time
		internal uint m_nEnableSettlingTime;
		// inverse label data
		internal bool m_bInverseLabelData;
		// logic level of white data
		internal bool m_bWhiteDataLogicLevel;
		/// <summary>
		/// Transition resolution, unit not stated; like the others it is sent as a raw DWORD.
		/// </summary>
		internal uint m_nTransitionResolution;
		// power settling time
		internal uint m_nPowerSettlingTime;
		// whether the settings were modified
		internal bool m_bIsModified;

		internal QSNACSpecific()
		{
			m_nEnableSettlingTime = 0;
			m_nTransitionResolution = 0;
			m_nPowerSettlingTime = 0;
			
			m_bInverseLabelData = false;
			m_bWhiteDataLogicLevel = false;
			m_bIsModified = false;

		}

		/// <summary>
		/// Enable settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint EnableSettlingTime
		{
			get
			{
				return m_nEnableSettlingTime;
			}
			set
			{
				// Assigning an equal value does not mark the group modified, so a no-op set causes
				// no device write.
				if (value != m_nEnableSettlingTime)
				{
					m_nEnableSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Whether the label data is inverse.
		/// </summary>
		public bool InverseLabelData
		{
			get
			{
				return m_bInverseLabelData;
			}
			set
			{
				if (value != m_bInverseLabelData)
				{
					m_bInverseLabelData = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Logic level of white data.
		/// </summary>
		public bool WhiteDataLogicLevel
		{
			get
			{
				return m_bWhiteDataLogicLevel;
			}
			set
			{
				if (value != m_bWhiteDataLogicLevel)
				{
					m_bWhiteDataLogicLevel = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Transition resolution of the QSNAC interface.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint TransitionResolution
		{
			get
			{
				return m_nTransitionResolution;
			}
			set
			{
				if (value != m_nTransitionResolution)
				{
					m_nTransitionResolution = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Power settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerSettlingTime
		{
			get
			{
				return m_nPowerSettlingTime;
			}
			set
			{
				if (value != m_nPowerSettlingTime)
				{
					m_nPowerSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}
	}

	/// <summary>
	/// Interface specific settings of the SSI interface.
	/// </summary>
	public class SSISpecific
	{
		// power settling time
		internal uint m_nPowerSettlingTime;
		// power off settling time
		internal uint m_nPowerOffSettlingTime;
		// time to establish the connection
		internal uint m_nEstablishConnectionTime;
		// connection idle timeout
		internal uint m_nConnectionIdleTimeout;
		// disconnect Bluetooth on exit
		internal bool m_bBTDisconnectOnExit;
		// display the Bluetooth address barcode
		internal bool m_bDisplayBTAddressBarcode;
		// whether the settings were modified
		internal bool m_bIsModified;

		internal SSISpecific()
		{
			m_nPowerSettlingTime = 0;
			m_nPowerOffSettlingTime = 0;
			m_nEstablishConnectionTime = 0;
			m_nConnectionIdleTimeout = 0;

			m_bBTDisconnectOnExit = false;
			m_bDisplayBTAddressBarcode = false;
			m_bIsModified = false;
		}

		/// <summary>
		/// Power settling time.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerSettlingTime
		{
			get
			{
				return m_nPowerSettlingTime;
			}
			set
			{
				if (value != m_nPowerSettlingTime)
				{
					m_nPowerSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Power off settling time.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerOffSettlingTime
		{
			get
			{
				return m_nPowerOffSettlingTime;
			}
			set
			{
				if (value != m_nPowerOffSettlingTime)
				{
					m_nPowerOffSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Time allowed to establish the connection.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint EstablishConnectionTime
		{
			get
			{
				return m_nEstablishConnectionTime;
			}
			set
			{
				if (value != m_nEstablishConnectionTime)
				{
					m_nEstablishConnectionTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Idle timeout of the connection.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint ConnectionIdleTimeout
		{
			get
			{
				return m_nConnectionIdleTimeout;
			}
			set
			{
				if (value != m_nConnectionIdleTimeout)
				{
					m_nConnectionIdleTimeout = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Whether the Bluetooth connection is dropped on exit.
		/// </summary>
		public bool BTDisconnectOnExit
		{
			get
			{
				return m_bBTDisconnectOnExit;
			}
			set
			{
				if (value != m_bBTDisconnectOnExit)
				{
					m_bBTDisconnectOnExit = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Whether the Bluetooth address barcode is displayed.
		/// </summary>
		public bool DisplayBTAddressBarcode
		{
			get
			{
				return m_bDisplayBTAddressBarcode;
			}
			set
			{
				if (value != m_bDisplayBTAddressBarcode)
				{
					m_bDisplayBTAddressBarcode = value;
					m_bIsModified = true;
				}
			}
		}
	}

	/// <summary>
	/// Interface specific settings of the LS48XX interface.
	/// </summary>
	public class LS48XXSpecific
	{
		// power settling time
		internal uint m_nPowerSettlingTime;
		// whether the settings were modified
		internal bool m_bIsModified;

		internal LS48XXSpecific()
		{
			m_nPowerSettlingTime = 0;
			m_bIsModified = false;
		}

		/// <summary>
		/// Power settling time.
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerSettlingTime
		{
			get
			{
				return m_nPowerSettlingTime;
			}
			set
			{
				if (value != m_nPowerSettlingTime)
				{
					m_nPowerSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}
	}

	/// <summary>
	/// Interface specific settings of the Lighthouse interface.
	/// </summary>
	public class LighthouseSpecific
	{
		// power settling time
		internal uint m_nPowerSettlingTime;
		// enable settling time
		internal uint m_nEnableSettlingTime;
		// low power time
		internal uint m_nLowPowerTime;
		// whether the settings were modified
		internal bool m_bIsModified;

		internal LighthouseSpecific()
		{
			m_nPowerSettlingTime = 0;
			m_nEnableSettlingTime = 0;
			m_nLowPowerTime = 0;

			m_bIsModified = false;
		}
		/// <summary>
		/// Power settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerSettlingTime
		{
			get
			{
				return m_nPowerSettlingTime;
			}
			set
			{
				if (value != m_nPowerSettlingTime)
				{
					m_nPowerSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Enable settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint EnableSettlingTime
		{
			get
			{
				return m_nEnableSettlingTime;
			}
			set
			{
				if (value != m_nEnableSettlingTime)
				{
					m_nEnableSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Low power time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint LowPowerTime
		{
			get
			{
				return m_nLowPowerTime;
			}
			set
			{
				if (value != m_nLowPowerTime)
				{
					m_nLowPowerTime = value;
					m_bIsModified = true;
				}
			}
		}
	}

	/// <summary>
	/// Interface specific settings of the Camscan interface.
	/// </summary>
	public class CamscanSpecific
	{
		// enable settling time
		internal uint m_nEnableSettlingTime;
		// power settling time
		internal uint m_nPowerSettlingTime;
		// low power time
		internal uint m_nLowPowerTime;
		// whether the settings were modified
		internal bool m_bIsModified;

		internal CamscanSpecific()
		{
			m_nEnableSettlingTime = 0;
			m_nPowerSettlingTime = 0;
			m_nLowPowerTime = 0;

			m_bIsModified = false;
		}

		/// <summary>
		/// Enable settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint EnableSettlingTime
		{
			get
			{
				return m_nEnableSettlingTime;
			}
			set
			{
				if (value != m_nEnableSettlingTime)
				{
					m_nEnableSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Power settling time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint PowerSettlingTime
		{
			get
			{
				return m_nPowerSettlingTime;
			}
			set
			{
				if (value != m_nPowerSettlingTime)
				{
					m_nPowerSettlingTime = value;
					m_bIsModified = true;
				}
			}
		}

		/// <summary>
		/// Low power time (in ms).
		/// </summary>
		[CLSCompliantAttribute(false)]
		public uint LowPowerTime
		{
			get
			{
				return m_nLowPowerTime;
			}
			set
			{
				if (value != m_nLowPowerTime)
				{
					m_nLowPowerTime = value;
					m_bIsModified = true;
				}
			}
		}
	}
}
