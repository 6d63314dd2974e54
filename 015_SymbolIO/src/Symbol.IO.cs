namespace Symbol.IO
{
	using System;
	using System.Runtime.InteropServices.ComTypes;
	using System.Runtime.InteropServices;

	internal class Marshal
	{
		[DllImport("IOApi32.dll", EntryPoint="IO_DiGetPortConfig")]
		internal static extern uint IO_DiGetPortConfig(uint nDIPortNum, ref DI_PORT_CONFIG pDiPortConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_DiSetPortConfig")]
		internal static extern uint IO_DiSetPortConfig(uint nDIPortNum, ref DI_PORT_CONFIG pDiPortConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_DiGetPortState")]
		internal static extern uint IO_DiGetPortState(uint dwDiPortsMask, ref uint lpdwDiPortsState);
		[DllImport("IOApi32.dll", EntryPoint="IO_DoGetPortConfig")]
		internal static extern uint IO_DoGetPortConfig(uint nDOPortNum, ref DO_PORT_CONFIG pDoPortConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_DoSetPortConfig")]
		internal static extern uint IO_DoSetPortConfig(uint nDOPortNum, ref DO_PORT_CONFIG pDoPortConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_DoGetPortState")]
		internal static extern uint IO_DoGetPortState(uint dwDoPortsMask, ref uint lpdwDoPortsState);
		[DllImport("IOApi32.dll", EntryPoint="IO_DoSetPortState")]
		internal static extern uint IO_DoSetPortState(uint dwDoPortsMask, uint lpdwDoPortsState);
		[DllImport("IOApi32.dll", EntryPoint="IO_DoResetPorts")]
		internal static extern uint IO_DoResetPorts();
		[DllImport("IOApi32.dll", EntryPoint="IO_SiGetPortState")]
		internal static extern uint IO_SiGetPortState(uint dwSiPortsMask, ref uint lpdwSiPortsState);
		[DllImport("IOApi32.dll", EntryPoint="IO_SiGetPowerSourceType")]
		internal static extern uint IO_SiGetPowerSourceType(ref SI_POWER_SOURCE_TYPE lpPowerSourceType);
		[DllImport("IOApi32.dll", EntryPoint="IO_SiGetIgnitionState")]
		internal static extern uint IO_SiGetIgnitionState(ref bool pbIgnitionOn);
		[DllImport("IOApi32.dll", EntryPoint="IO_AnGetPortConfig")]
		internal static extern uint IO_AnGetPortConfig(AN.AN_PORT_NUM eAnPortNum, ref AN_PORT_CONFIG pAnConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_AnSetPortConfig")]
		internal static extern uint IO_AnSetPortConfig(AN.AN_PORT_NUM eAnPortNum, ref AN_PORT_CONFIG pAnConfig);
		[DllImport("IOApi32.dll", EntryPoint="IO_AnReadPort")]
		internal static extern uint IO_AnReadPort(AN.AN_PORT_NUM eAnPortNum, ref uint pAnPortValue);
		[DllImport("IOApi32.dll", EntryPoint="IO_RegisterNotification")]
		internal static extern uint IO_RegisterNotification(PORT_TYPE ePortType, uint dwPortNum, ref IO_REGISTER_INFO pIoPortRegisterInfo, ref IntPtr phRegisterHandle);
		[DllImport("IOApi32.dll", EntryPoint="IO_UnRegisterNotification")]
		internal static extern uint IO_UnRegisterNotification(IntPtr hRegisterHandle);

		[DllImport("Coredll.dll", SetLastError=true)]
		internal static extern uint WaitForMultipleObjects(
			uint nCount, 
			IntPtr[] lpHandles, 
			bool fWaitAll, 
			uint dwMilliseconds 
			);
		[DllImport("Coredll.dll", SetLastError=true)]
		internal static extern uint WaitForSingleObject(
			IntPtr lpHandle,
			uint dwMilliseconds 
			);
		[DllImport("Coredll.dll", SetLastError=true)]
		internal static extern IntPtr CreateEvent(
			IntPtr passZero,
			int manualReset,
			int initState,
			string name
			);
		[DllImport("Coredll.dll", SetLastError=true)]
		internal static extern bool CloseHandle(
			IntPtr handle
			);
		[DllImport("Coredll.dll", SetLastError=true)]
		internal static extern int EventModify(
			IntPtr hEvent, 
			EventAction action
			);

		/// <summary>
		/// Element n holds 1 &lt;&lt; n, so port 3 maps to 8 and port 7 to 128. The native calls
		/// use these bits both as port selectors and as masks over the returned state word.
		/// </summary>
		internal uint[] DI_PORT_MASK	= 
			new uint[8] {1, 2, 4, 8, 16, 32, 64, 128};
		/// <summary>
		/// Same layout as the digital input masks: index n is bit n. DoSetPortState depends on this
		/// to turn a closed state into the port's bit.
		/// </summary>
		internal uint[] DO_PORT_MASK	= 
			new uint[8] {1, 2, 4, 8, 16, 32, 64, 128};
		/// <summary>
		/// Same layout again. System input states come back as one word with one bit per port.
		/// </summary>
		internal uint[] SI_PORT_MASK	= 
			new uint[8] {1, 2, 4, 8, 16, 32, 64, 128};

		internal Marshal()
		{
		}

		/// <summary>
		/// Asks for notification through the port's event handle only, with no window and no
		/// message. On success the native call writes the registration handle into
		/// RegPort.m_hRegistrationHandle. A failed call throws, so the caller's flag is left
		/// unchanged.
		/// </summary>
		internal void RegisterNotification(IO.RegisteredPort RegPort)
		{
			IO_REGISTER_INFO sIoPortRegisterInfo = new IO_REGISTER_INFO();
			// A zero window and zero message leave the event as the only signalling path.
			sIoPortRegisterInfo.hWnd = IntPtr.Zero;
			sIoPortRegisterInfo.iMsg = 0;
			sIoPortRegisterInfo.hEvent = RegPort.m_hPortNotifyEventHandle;
			// The registration handle is passed by ref so the native side can fill it in.
			// UnRegisterNotification later passes that same handle back.
			IOResults IOError = (IOResults)IO_RegisterNotification(RegPort.m_portType, (uint)RegPort.m_portNum, ref sIoPortRegisterInfo, ref RegPort.m_hRegistrationHandle);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("RegisterNotification : " + Resources.GetString("ERROR_REGISTERNOTIFICATION"), IOError);
		}
		internal void UnRegisterNotification(IO.RegisteredPort RegPort)
		{
			// Uses the handle saved by RegisterNotification. The native side reports any handle it
			// rejects as an error code, which is thrown here.
			IOResults IOError = (IOResults)IO_UnRegisterNotification(RegPort.m_hRegistrationHandle);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("UnRegisterNotification : " + Resources.GetString("ERROR_UNREGISTERNOTIFICATION"), IOError);
		}
		/// <summary>
		/// Digital input config calls select the port by its bit mask rather than its index, so
		/// port 2 is sent as 4.
		/// </summary>
		internal void DiGetPortConfig(DI.DI_PORT_NUM eDIPortNum, ref DI_PORT_CONFIG portConfig)
		{

			// An enum value outside 0..7 throws IndexOutOfRangeException here, before any native
			// call.
			IOResults IOError = (IOResults)IO_DiGetPortConfig(DI_PORT_MASK[(int)eDIPortNum], ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DiGetPortConfig : " + Resources.GetString("ERROR_DI_GETPORTCONFIG"), IOError);
		}
		internal void DiSetPortConfig(DI.DI_PORT_NUM eDIPortNum, ref DI_PORT_CONFIG portConfig)
		{
			IOResults IOError = (IOResults)IO_DiSetPortConfig(DI_PORT_MASK[(int)eDIPortNum], ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DiSetPortConfig : " + Resources.GetString("ERROR_DI_SETPORTCONFIG"), IOError);
		}
		/// <summary>
		/// On entry eDiPortsState only serves as the native output buffer. On return it holds a
		/// single state value, not the raw bit word.
		/// </summary>
		internal void DiGetPortState(DI.DI_PORT_NUM eDIPortNum, ref uint eDiPortsState)
		{
			uint portStateMask = 0;

			// The native side fills eDiPortsState with a word that can carry bits for other ports
			// too. The masking below keeps only this port's bit.
			IOResults IOError = (IOResults)IO_DiGetPortState(DI_PORT_MASK[(int)eDIPortNum], ref eDiPortsState);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DiGetPortState : " + Resources.GetString("ERROR_DI_GETPORTSTATE"), IOError);

			// Example for port 3 (mask 8): a native word of 0x0C gives 8, which is non-zero, so
			// the result is PORT_CLOSE (1). A word of 0x04 gives 0, so the result is PORT_OPEN
			// (0).
			portStateMask = eDiPortsState & DI_PORT_MASK[(int)eDIPortNum];
			if (portStateMask == 0)
				eDiPortsState = (uint)DI.DI_PORT_STATE.PORT_OPEN;
			else
				eDiPortsState = (uint)DI.DI_PORT_STATE.PORT_CLOSE;
		}
		/// <summary>
		/// Output config calls also select the port by bit mask, so port 5 is sent as 32.
		/// </summary>
		internal void DoGetPortConfig(DO.DO_PORT_NUM eDOPortNum, ref DO_PORT_CONFIG portConfig)
		{

			IOResults IOError = (IOResults)IO_DoGetPortConfig(DO_PORT_MASK[(int)eDOPortNum], ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DoGetPortConfig : " + Resources.GetString("ERROR_DO_GETPORTCONFIG"), IOError);
		}
		internal void DoSetPortConfig(DO.DO_PORT_NUM eDOPortNum, ref DO_PORT_CONFIG portConfig)
		{
			IOResults IOError = (IOResults)IO_DoSetPortConfig(DO_PORT_MASK[(int)eDOPortNum], ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DoSetPortConfig : " + Resources.GetString("ERROR_DO_SETPORTCONFIG"), IOError);
		}
		/// <summary>
		/// Works like DiGetPortState: the raw word is reduced to this port's bit, then mapped to
		/// PORT_OPEN (0) or PORT_CLOSE (1).
		/// </summary>
		internal void DoGetPortState(DO.DO_PORT_NUM eDOPortNum, ref uint eDoPortsState)
		{
			uint portStateMask = 0;

			IOResults IOError = (IOResults)IO_DoGetPortState(DO_PORT_MASK[(int)eDOPortNum], ref eDoPortsState);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DoGetPortState : " + Resources.GetString("ERROR_DO_GETPORTSTATE"), IOError);

			// Example for port 1 (mask 2): a word of 0x03 gives 2, so the result is PORT_CLOSE. A
			// word of 0x01 gives 0, so the result is PORT_OPEN.
			portStateMask = eDoPortsState & DO_PORT_MASK[(int)eDOPortNum];
			if (portStateMask == 0)
				eDoPortsState = (uint) DO.DO_PORT_STATE.PORT_OPEN;
			else
				eDoPortsState = (uint) DO.DO_PORT_STATE.PORT_CLOSE;
		} 
		/// <summary>
		/// The native setter takes a mask together with a state word in the same bit positions.
		/// Only the bit selected by the mask is meant to change.
		/// </summary>
		internal void DoSetPortState(DO.DO_PORT_NUM eDOPortNum, uint eDoPortsState)
		{
			// PORT_CLOSE (1) is widened to this port's bit. For port 2 the state becomes 4, so it
			// lines up with mask 4. PORT_OPEN (0) is already all-zero and is sent as is. Any other
			// value is passed through unchanged.
			if (eDoPortsState == (uint) DO.DO_PORT_STATE.PORT_CLOSE)
				eDoPortsState = DO_PORT_MASK[(int)eDOPortNum];

			IOResults IOError = (IOResults)IO_DoSetPortState(DO_PORT_MASK[(int)eDOPortNum], eDoPortsState);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DoSetPortState : " + Resources.GetString("ERROR_DO_SETPORTSTATE"), IOError);

		}
		/// <summary>
		/// Acts on every output port at once; there is no per-port variant.
		/// </summary>
		internal void DoResetPorts()
		{
			IOResults IOError = (IOResults)IO_DoResetPorts();
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("DoResetPorts : " + Resources.GetString("ERROR_DO_RESETPORTS"), IOError);

		}
		/// <summary>
		/// Same reduction as the digital reads, except that a clear bit maps to PORT_OFF and a set
		/// bit maps to PORT_ON.
		/// </summary>
		internal void SiGetPortState(SI.SI_PORT_NUM eSIPortNum, ref uint eSiPortsState)
		{
			uint portStateMask = 0;

			IOResults IOError = (IOResults)IO_SiGetPortState(SI_PORT_MASK[(int)eSIPortNum], ref eSiPortsState);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("SiGetPortState : " + Resources.GetString("ERROR_SI_GETPORTSTATE"), IOError);

			// Example for IO_SI_POWER_SRC_1 (mask 64): a word of 0xC0 gives 64, so the result is
			// PORT_ON.
			portStateMask = eSiPortsState & SI_PORT_MASK[(int)eSIPortNum];
			if (portStateMask == 0)
				eSiPortsState = (uint) SI.SI_PORT_STATE.PORT_OFF;
			else
				eSiPortsState = (uint) SI.SI_PORT_STATE.PORT_ON;
		}
		internal void SiGetPowerSourceType(ref SI_POWER_SOURCE_TYPE ePowerSourceType)
		{
			IOResults IOError = (IOResults)IO_SiGetPowerSourceType(ref ePowerSourceType);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("SiGetPowerSourceType : " + Resources.GetString("ERROR_SI_GETPOWERSOURCETYPE"), IOError);

		}
		/// <summary>
		/// The bool is marshalled as a 4-byte Win32 BOOL by default, so any non-zero native value
		/// reads as true.
		/// </summary>
		internal void SiGetIgnitionState(ref bool bIgnitionOn)
		{

			IOResults IOError = (IOResults)IO_SiGetIgnitionState(ref bIgnitionOn);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("SiGetIgnitionState : " + Resources.GetString("ERROR_SI_GETIGNITIIONSTATE"), IOError);

		}
		/// <summary>
		/// Analog calls pass the enum value itself, with no mask conversion, so IO_RAW_DC is sent
		/// as 5.
		/// </summary>
		internal void AnGetPortConfig(AN.AN_PORT_NUM eANPortNum, ref AN_PORT_CONFIG portConfig)
		{
			IOResults IOError = (IOResults)IO_AnGetPortConfig(eANPortNum, ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("AnGetPortConfig : " + Resources.GetString("ERROR_AN_GETPORTCONFIG"), IOError);

		}
		internal void AnSetPortConfig(AN.AN_PORT_NUM eANPortNum, ref AN_PORT_CONFIG portConfig)
		{
			IOResults IOError = (IOResults)IO_AnSetPortConfig(eANPortNum, ref portConfig);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("AnSetPortConfig : " + Resources.GetString("ERROR_AN_SETPORTCONFIG"), IOError);

		}
		internal void AnReadPort(AN.AN_PORT_NUM eANPortNum, ref uint pAnPortValue)
		{
			IOResults IOError = (IOResults)IO_AnReadPort(eANPortNum, ref pAnPortValue);
			if (IOError != IOResults.E_IO_SUCCESS)
				throw new OperationFailureException("AnReadPort : " + Resources.GetString("ERROR_AN_READPORT"), IOError);
		}
		/// <summary>
		/// EventModify returns zero on failure. That failure is raised as a plain Exception, not an
		/// OperationFailureException, because there is no IOResults code to carry.
		/// </summary>
		internal void SetEvent(IntPtr hEvent)
		{
			if (EventModify(hEvent, EventAction.EVENT_SET) == 0)
				throw new Exception("SetEvent : " + Resources.GetString("ERROR_SETEVENT"));
		}
		internal void ResetEvent(IntPtr hEvent)
		{
			if (EventModify(hEvent, EventAction.EVENT_RESET) == 0)
				throw new Exception("ResetEvent : " + Resources.GetString("ERROR_RESETEVENT"));
		}
	}

	/// <summary>
	/// This class provides analog-control capabilities for analog ports.
	/// </summary>
	public class AN
	{
		/// <summary>
		/// The different analog ports can be represented by the following abbreviations.
		/// </summary>
		public enum AN_PORT_NUM
		{
			IO_GP_AN1  = 0,     //General-Purpose Port 1, Analog.
			IO_GP_AN2  = 1,     //General-Purpose Port 2, Analog.
			IO_VCAR    = 2,     //5V Regulator Output Voltage.
			IO_ICAR    = 3,     //5V Regulator Output Current.
			IO_SW_IN   = 4,     //External switch input voltage.
			IO_RAW_DC  = 5,     //Raw DC voltage from external power source.
			IO_AMB_TEMP= 6,     //Ambient temperature.
			IO_HTR_TEMP= 7      //Heater temperature.
		}
		/// <summary>
		/// Built once in the constructor and never replaced.
		/// </summary>
		private Ports m_Ports;

		/// <summary>
		/// A collection of all analog ports.
		/// </summary>
		public Ports ANPorts {get{return m_Ports;}}

		/// <summary>
		/// This type is created by Symbol.IO.IO
		/// </summary>
		internal AN(IO io)
		{
			m_Ports = new Ports(io);
		}

		/// <summary>
		/// This class represents a collection of all installed analog ports.
		/// </summary>
		public class Ports
		{
			private const int PORT_COUNT = 8;
			private Port[] m_Ports = null;

			/// <summary>
			/// This type is created by Symbol.IO.IO
			/// </summary>
			internal Ports(IO io)
			{
				// PORT_COUNT must match the eight AN_PORT_NUM values (0..7), because the indexer
				// casts the enum straight to an array index.
				m_Ports = new Port[PORT_COUNT];
				for(int i=0; i<PORT_COUNT; ++i)
				{
					// Each slot's index equals its enum value, which keeps the indexer lookup
					// direct.
					m_Ports[i] = new Port(io, (AN.AN_PORT_NUM)i);
				}
			}

			/// <summary>
			/// Accesses an analog port by port number.
			/// </summary>
			/// <returns>Returns the specified port to obtain port settings and connected port number.</returns>
			public Port this [AN.AN_PORT_NUM portNum]
			{
				get{return m_Ports[(int)portNum];}
			}

			/// <summary>
			/// The number of analog ports in this collection
			/// </summary>
			public int Count
			{
			get{return PORT_COUNT;}
			}
		}

		/// <summary>
		/// This class represents an analog port on terminal. 
		/// </summary>
		public class Port
		{
			private bool m_bNotifyReceipt;
			private AN.AN_PORT_NUM m_PortNumber;
			private PortConfig m_PortConfig;
			private uint m_PortValue;
			private IO m_Io;

			/// <summary>
			/// This type is created by Symbol.IO.AN.Ports
			/// </summary>
			internal Port(IO io, AN.AN_PORT_NUM portNumber)
			{
				m_Io = io;
				m_PortNumber = portNumber;
				m_PortConfig = new PortConfig();
			}
			/// <summary>
			/// Specifies whether an event should occur when this input port is changed.
			/// </summary>
			public bool NotifyReceipt
			{
				get{ return m_bNotifyReceipt;}
				// The flag is updated only after the register or unregister call returns. If that
				// call throws, the previous value stays. Setting the same value twice repeats the
				// native call.
				set{
						if(value)
							m_Io.RegisterForNotification(PORT_TYPE.IO_ANALOG_INPUT, (int)m_PortNumber); 
						else 
							m_Io.UnRegisterForNotification(PORT_TYPE.IO_ANALOG_INPUT, (int)m_PortNumber);
						m_bNotifyReceipt = value;
					}
			}
			/// <summary>
			/// Port number of this analog port.
			/// </summary>
			public AN.AN_PORT_NUM PortNumber
			{
				get{ return m_PortNumber;}
			}

			/// <summary>
			/// Value connectd to this analog port.
			/// </summary>
			public uint PortValue
			{
				get{ 
					// Every read goes to the hardware. The cached field is only the ref buffer,
					// and a failed read throws instead of returning a stale value.
					m_Io.m_Marshal.AnReadPort(m_PortNumber, ref m_PortValue);
					return m_PortValue;
				}
			}

			/// <summary>
			/// Fetches the current configuration for this analog port.
			/// </summary>
			/// <returns>Returns a PortConfig class instance that encapsulates the configuration.</returns>
			public PortConfig GetPortConfig()
			{
				AN_PORT_CONFIG portconfig = new AN_PORT_CONFIG();
				// This call fills the cached PortConfig instance in place and returns it. Every
				// caller therefore shares one object, and a later call overwrites values that an
				// earlier caller still holds.
				m_Io.m_Marshal.AnGetPortConfig(m_PortNumber, ref portconfig);
				// Convert.ToBoolean maps any non-zero native value to true.
				m_PortConfig.m_nWakeup				= Convert.ToBoolean(portconfig.wakeup);
				m_PortConfig.m_nMinThresholdVal		= portconfig.dwMinThresholdVal;
				m_PortConfig.m_nMaxThresholdVal		= portconfig.dwMaxThresholdVal;
				m_PortConfig.m_nDebounce			= portconfig.dwDebounce;
				return m_PortConfig;
			}

			/// <summary>
			/// Sets the configuration that your application requires for this analog port.
			/// </summary>
			/// <param name="portConfig">Sets the PortConfig characterstics for this port</param>
			public void SetPortConfig(PortConfig portConfig)
			{
				AN_PORT_CONFIG portconfig = new AN_PORT_CONFIG();

				// true is sent as 1 and false as 0.
				portconfig.wakeup				= Convert.ToInt32(portConfig.m_nWakeup);
				portconfig.dwMinThresholdVal	= portConfig.m_nMinThresholdVal;
				portconfig.dwMaxThresholdVal	= portConfig.m_nMaxThresholdVal;
				portconfig.dwDebounce			= portConfig.m_nDebounce;
				m_Io.m_Marshal.AnSetPortConfig(m_PortNumber, ref portconfig);
				// The cache is replaced only after the native call succeeds. From then on it is
				// the caller's own instance, so a later GetPortConfig writes into the object the
				// caller passed in.
				m_PortConfig = portConfig;
			}
		}

		/// <summary>
		/// This class is used to set and get analog port configuration. Use the Port.SetPortConfig and Port.GetPortConfig methods respectively.
		/// </summary>
		public class PortConfig
		{
			/// <summary>
			/// These fields are internal so that Port can fill them in place from native results
			/// without public setters.
			/// </summary>
			internal bool m_nWakeup;
			internal uint m_nMinThresholdVal;
			internal uint m_nMaxThresholdVal;
			internal uint m_nDebounce;

			internal PortConfig ()
			{
			}

			/// <summary>
			/// Opens a port and connects it to a AnPortConfig.
			/// </summary>
			/// <param name="Wakeup">Indicate whether analog port can wake up the device.</param>
			/// <param name="MinThresholdVal">Minimum potential (in milliVolt) on the analog port, below which event is raised.</param>
			/// <param name="MaxThresholdVal">Maximum potential (in milliVolt) on the analog port, above which event is raised.</param>
			/// <param name="Debounce">Time to wait (in milliseconds) after the () max/min changes before notifying as an event.</param>
			public PortConfig (bool Wakeup, uint MinThresholdVal, uint MaxThresholdVal, uint Debounce)
			{
				// The stored values are not range-checked here; min and max are passed to the
				// native side exactly as given.
				m_nWakeup				= Wakeup;
				m_nMinThresholdVal		= MinThresholdVal;
				m_nMaxThresholdVal		= MaxThresholdVal;
				m_nDebounce				= Debounce;
			}

			/// <summary>
			/// Indicates current wakeup characteristics of this analog port.
			/// </summary>
			public bool Wakeup
			{
				get{return m_nWakeup;}
			}

			/// <summary>
			/// Indicates current minimum voltage characteristics of this analog port.
			/// </summary>
			public uint MinThresholdVal
			{
				get{return m_nMinThresholdVal;}
			}

			/// <summary>
			/// Indicates current maximum voltage characteristics of this analog port.
			/// </summary>
			public uint MaxThresholdVal
			{
				get{return m_nMaxThresholdVal;}
			}

			/// <summary>
			/// Indicates current debounce characteristics of this analog port.
			/// </summary>
			public uint Debounce
			{
				get{return m_nDebounce;}
			}
		}
	}

	/// <summary>
	/// This class supports output-control of general-purpose digital output ports..
	/// </summary>
	public class DO
	{
		/// <summary>
		/// The digital output port numbers
		/// </summary>
		public enum DO_PORT_NUM
		{
			DO_PORT_0			= 0,
			DO_PORT_1			= 1,
			DO_PORT_2			= 2,
			DO_PORT_3			= 3,
			DO_PORT_4			= 4,
			DO_PORT_5			= 5,
			DO_PORT_6			= 6,
			DO_PORT_7			= 7
		}


		/// <summary>
		/// Indicates current output state of this port
		/// </summary>
		public enum DO_PORT_STATE : uint
		{
			/// <summary>
			/// Specifies that this output port is disabled
			/// </summary>
			PORT_CLOSE		= 1,

			/// <summary>
			/// Specifies that this output port is enabled
			/// </summary>
			PORT_OPEN		= 0		
		}

		private Ports m_Ports = null;

		/// <summary>
		/// A collection of all digital output ports
		/// </summary>
		public Ports DOPorts {get{return m_Ports;}}

		/// <summary>
		/// This type is created by Symbol.IO.IO
		/// </summary>
		internal DO(IO io)	
		{
			// The same IO instance is shared by every port. All native calls go through its
			// m_Marshal.
			m_Ports = new Ports(io);
		}

		public class Ports
		{
			private const int PORT_COUNT = 8;
			private Port[] m_Ports = null;
			private IO m_Io;

			///<summary>
			/// This type is created by Symbol.IO.IO
			///</summary>
			internal Ports(IO io)
			{
				m_Io = io;
				// PORT_COUNT must match the eight DO_PORT_NUM values, because the indexer casts
				// the enum straight to an array index.
				m_Ports = new Port[PORT_COUNT];
				for(int i=0; i<PORT_COUNT; ++i)
				{
					m_Ports[i] = new Port(io, (DO_PORT_NUM)i);
				}
			}

			/// <summary>
			/// Accesses a digital output port by port number
			/// </summary>
			/// <returns>Returns the specified port to obtain port settings and current output state</returns>
			public Port this [DO_PORT_NUM portNum]
			{
				get{return m_Ports[(int)portNum];}
			}

			/// <summary>
			/// The number of digital output ports in this collection
			/// </summary>
			public int Count
			{
				get{return PORT_COUNT;}
			}

			/// <summary>
			/// Resets all digital ports to their correct state
			/// </summary>
			public void ResetAll()
			{
				m_Io.m_Marshal.DoResetPorts();
			}
		}

		/// <summary>
		/// This class represents an digital output port on terminal. 
		/// </summary>
		public class Port
		{
			private DO_PORT_NUM m_PortNumber;
			private DO_PORT_STATE    m_PortState;
			private PortConfig m_PortConfig;
			private IO m_Io;

			///<summary>
			/// This type is created by Symbol.IO.DO.Ports
			///</summary>
			internal Port(IO io, DO_PORT_NUM portNumber)
			{
				m_Io = io;
				m_PortNumber = portNumber;
				m_PortConfig = new PortConfig();
			}

			/// <summary>
			/// Port number of this digital output port
			/// </summary>
			public DO_PORT_NUM PortNumber
			{
				get{ return m_PortNumber;}
			}

			/// <summary>
			/// Indicates current output state of this port
			/// </summary>
			public DO_PORT_STATE PortState
			{
				get{ 
					// The cached state is only a seed for the ref buffer; DoGetPortState always
					// overwrites it or throws.
					uint portState = (uint)m_PortState;
					m_Io.m_Marshal.DoGetPortState(m_PortNumber, ref portState);
					m_PortState = (DO_PORT_STATE)portState;
					return m_PortState;
				}
				set{
					// PORT_CLOSE is 1 and PORT_OPEN is 0. DoSetPortState turns 1 into the port's
					// bit before the native call.
					uint portState = (uint)value;
					m_Io.m_Marshal.DoSetPortState(m_PortNumber, portState);
					// The cache is updated only after the native call succeeds.
					m_PortState = value;
				}
			}

			/// <summary>
			/// Fetches the current configuration for this digital output port
			/// </summary>
			/// <returns>Returns a PortConfig class instance that encapsulates the configuration.</returns>
			public PortConfig GetPortConfig()
			{
				DO_PORT_CONFIG config = new DO_PORT_CONFIG();
				// Fills and returns the shared cached instance, the same way the analog and
				// digital input ports do.
				m_Io.m_Marshal.DoGetPortConfig(m_PortNumber, ref config);
				m_PortConfig.m_eAfterWarmBootState = config.PortStateAfterWarmBoot.ePortStateAfterBoot;
				m_PortConfig.m_eAfterColdBootState = config.PortStateAfterColdBoot.ePortStateAfterBoot;
				return m_PortConfig;
			}

			/// <summary>
			/// Sets the configuration that your application requires for this digital output port
			/// </summary>
			/// <param name="portConfig">Sets the PortConfig characterstics for this port</param>
			public void SetPortConfig(PortConfig portConfig)
			{
				DO_PORT_CONFIG config = new DO_PORT_CONFIG();

				// Each boot state is wrapped in its own DO_BOOT_CONFIG, to match the nested native
				// layout.
				config.PortStateAfterWarmBoot.ePortStateAfterBoot = portConfig.m_eAfterWarmBootState;
				config.PortStateAfterColdBoot.ePortStateAfterBoot = portConfig.m_eAfterColdBootState;
				m_Io.m_Marshal.DoSetPortConfig(m_PortNumber, ref config);
				// Keeps the caller's instance, so a later GetPortConfig writes into it.
				m_PortConfig = portConfig;
			}
		}

		/// <summary>
		/// This class is used to set and get digital output port configuration. Use the Port.SetPortConfig and Port.GetPortConfig methods respectively.
		/// </summary>
		public class PortConfig
		{
			internal DO_BOOT_STATE m_eAfterWarmBootState;
			internal DO_BOOT_STATE m_eAfterColdBootState;

			internal PortConfig ()
			{
			}

			/// <summary>
			/// Configures digital port characteristics after power is restored when a terminal dies and the content progressively decays
			/// </summary>
			/// <param name="AfterWarmBootState">State of the output port after the terminal is rebooted.</param>
			/// <param name="AfterColdBootState">State of the output port after the terminal has power connected and disconneted</param>
			public PortConfig (DO_BOOT_STATE AfterWarmBootState, DO_BOOT_STATE AfterColdBootState)
			{
				m_eAfterColdBootState = AfterColdBootState;
				m_eAfterWarmBootState = AfterWarmBootState;
			}

			/// <summary>
			/// Indicates the type of configuration that will take affect when a warm boot occurs
			/// </summary>
			public DO_BOOT_STATE AfterWarmBootState
			{
				get{return m_eAfterWarmBootState;}
			}

			/// <summary>
			/// Indicates the type of configuration that will take affect when power is restored after a total power shutdown.
			/// </summary>
			public DO_BOOT_STATE AfterColdBootState
			{
				get{return m_eAfterColdBootState;}
			}
		}
	}

	/// <summary>
	/// Describes the different (SI) system input boolean ports on the terminal.
	/// </summary>
	public class SI
	{
		/// <summary>
		/// The different ports can be represented by the following abbreviations.
		/// </summary>
		public enum SI_PORT_NUM :uint
		{
			IO_SI_IGNITION		= 0,  //Ignition State
			IO_SI_BAT_DOOR		= 1,  //Battery Door State  (Open/Closed)
			IO_SI_SIM_DOOR		= 2,  //SIM card door (Open/Closed)
			IO_SI_SIM_HEATER	= 3,  //Heater Boolean Input
			IO_SI_SIM_RESERVED1	= 4,  //Internal Reserved
			IO_SI_SIM_RESERVED2	= 5,  //Internal Reserved
			IO_SI_POWER_SRC_1	= 6,  //Power Supply 1 low or high
			IO_SI_POWER_SRC_2	= 7   //Power Supply 2 low or high
		}

		/// <summary>
		/// State of the input port
		/// </summary>
		public enum SI_PORT_STATE : uint
		{
			/// <summary>
			/// On - Port is high
			/// </summary>
			PORT_ON		= 1,

			/// <summary>
			/// Off - Port is low
			/// </summary>
			PORT_OFF	= 0
		}

		private Ports m_Ports		= null;
		/// <summary>
		/// Serves only as the ref buffer for the ignition read; it is refreshed on every get.
		/// </summary>
		private bool m_IgnitionState = false;
		private SI_POWER_SOURCE_TYPE m_PowerSourceType;
		private IO m_Io;

		/// <summary>
		/// This type is created by Symbol.IO.IO
		/// </summary>
		internal SI(IO io)	
		{
			m_Io = io;
			m_Ports = new Ports(io);
		}

		/// <summary>
		/// A collection of all system input ports
		/// </summary>
		public Ports SIPorts {get{return m_Ports;}}

		/// <summary>
		/// Indicates the current Boolean state of the ignition port
		/// </summary>
		public bool IgnitionState
		{
			get
			{
				// Reads the dedicated ignition call, not the IO_SI_IGNITION bit in SIPorts,
				// although both describe ignition.
				m_Io.m_Marshal.SiGetIgnitionState(ref m_IgnitionState);
				return m_IgnitionState;
			}
		}

		/// <summary>
		/// Indicates the type of power supply
		/// </summary>
		public SI_POWER_SOURCE_TYPE PowerSourceType
		{
			get
			{
				// Read from the hardware on every access; a failure throws.
				m_Io.m_Marshal.SiGetPowerSourceType(ref m_PowerSourceType);
				return m_PowerSourceType;
			}
		}

		/// <summary>
		/// This class represents a collection of system input ports.
		/// </summary>
		public class Ports
		{
			private const int PORT_COUNT = 8;
			private Port[] m_Ports = null;

			/// <summary>
			/// This type is created by Symbol.IO.IO
			/// </summary>
			internal Ports(IO io)
			{
				// PORT_COUNT must match the eight SI_PORT_NUM values (0..7), because the indexer
				// casts the enum straight to an array index.
				m_Ports = new Port[PORT_COUNT];
				for(int i=0; i<PORT_COUNT; ++i)
				{
					m_Ports[i] = new Port(io, (SI_PORT_NUM)i);
				}
			}

			/// <summary>
			/// Accesses a system input port by port number.
			/// </summary>
			/// <returns>Returns the specified port to obtain port settings and current state.</returns>
			public Port this [SI_PORT_NUM portNum]
			{
				get{return m_Ports[(int)portNum];}
			}

			/// <summary>
			/// The number of system input ports in this collection.
			/// </summary>
			public int Count{get{return PORT_COUNT;}}
		}

		/// <summary>
		/// This class represents a system input boolean-state port on terminal.
		/// </summary>
		public class Port
		{
			private bool m_bNotifyReceipt;
			private SI_PORT_NUM m_PortNumber;
			private SI_PORT_STATE m_PortState;
			private IO m_Io;

			/// <summary>
			/// This type is created by Symbol.IO.SI.Ports
			/// </summary>
			internal Port(IO io, SI_PORT_NUM portNumber)
			{
				m_Io = io;
			    m_PortNumber = portNumber;
	        }

			/// <summary>
			/// The flag is set only after the native call succeeds. System input ports register
			/// with their plain index, as analog ports do.
			/// </summary>
			public bool NotifyReceipt
			{
				get{ return m_bNotifyReceipt;}
				set{
						if(value)
							m_Io.RegisterForNotification(PORT_TYPE.IO_SYSTEM_INPUT, (int)m_PortNumber);
						else 
							m_Io.UnRegisterForNotification(PORT_TYPE.IO_SYSTEM_INPUT, (int)m_PortNumber);
						m_bNotifyReceipt = value;
					}
			}
			/// <summary>
            /// Port number of this system input port.
			/// </summary>
			public SI_PORT_NUM PortNumber
			{
				get { return m_PortNumber; }
			}
			/// <summary>
			/// Indicates the current state of this system input port.
			/// </summary>
			public SI_PORT_STATE PortState
			{
				get{ 
					// The cached value is only the ref buffer; the result always comes from
					// hardware or an exception is thrown.
					uint portState = (uint)m_PortState;
					m_Io.m_Marshal.SiGetPortState(m_PortNumber, ref portState);
					m_PortState = (SI_PORT_STATE)portState;
					return m_PortState;
				}
			}
		}
	}

	/// <summary>
	/// This class supports input-control of digital input ports.
	/// </summary>
	public class DI
	{
		/// <summary>
		/// Port numbers of available digital input ports.
		/// </summary>
		public enum DI_PORT_NUM
		{
			DI_PORT_0  = 0,
			DI_PORT_1  = 1,
			DI_PORT_2  = 2,
			DI_PORT_3  = 3,
			DI_PORT_4  = 4,
			DI_PORT_5  = 5,
			DI_PORT_6  = 6,
			DI_PORT_7  = 7
		};

		/// <summary>
		/// State of the input port.
		/// </summary>
		public enum DI_PORT_STATE : uint
		{
			/// <summary>
			/// Off - Port is low
			/// </summary>
			PORT_CLOSE		= 1,

			/// <summary>
			/// 	On - Port is high
			/// </summary>
			PORT_OPEN		= 0		
		}

		private Ports m_Ports = null;

		/// <summary>
		/// A collection of all installed digital input ports.
		/// </summary>
		public Ports DIPorts {get{return m_Ports;}}

		/// <summary>
		/// This type is created by Symbol.IO.IO
		/// </summary>
		internal DI(IO io)	
		{
			m_Ports = new Ports(io);
		}

		/// <summary>
		/// This class represents a collection of installed digital input ports.
		/// </summary>
		public class Ports
		{
			private const int PORT_COUNT = 8;
			private Port[] m_Ports = null;

			/// <summary>
			/// This type is created by Symbol.IO.IO
			/// </summary>
			internal Ports(IO io)
			{
				// PORT_COUNT must match the eight DI_PORT_NUM values, because the indexer casts
				// the enum straight to an array index.
				m_Ports = new Port[PORT_COUNT];
				for(int i=0; i<PORT_COUNT; ++i)
				{
					m_Ports[i] = new Port(io, (DI_PORT_NUM)i);
				}
			}

			/// <summary>
			/// Accesses a digital input port by port number.
			/// </summary>
			/// <returns>Returns the specified digital input port whose port settings and current state you want to read.</returns>
			public Port this [DI_PORT_NUM portNum]
			{
				get{return m_Ports[(int)portNum];}
			}

			/// <summary>
			/// The number of digital input ports in this collection.
			/// </summary>
			public int Count
			{
				get{return PORT_COUNT;}
			}
		}

		/// <summary>
		/// This class represents a digital input port on terminal. 
		/// </summary>
		public class Port
		{
			private bool m_bNotifyReceipt;
			private DI_PORT_NUM m_PortNumber;
			private DI_PORT_STATE m_PortState;
			private PortConfig m_PortConfig;
			private IO m_Io;

			/// <summary>
			/// This type is created by Symbol.IO.DI.Ports
			/// </summary>
			internal Port(IO io, DI_PORT_NUM portNumber)
			{
				m_Io = io;
				m_PortNumber = portNumber;
				m_PortConfig = new PortConfig();
			}

			/// <summary>
			/// Specifies whether an event should occur when this input port is changed.
			/// </summary>
			public bool NotifyReceipt
			{
				get{ return m_bNotifyReceipt;}
				// The flag is set only after the native call succeeds.
				set{
						if(value)
							m_Io.RegisterForNotification(PORT_TYPE.IO_DIGITAL_INPUT, (int)m_Io.m_Marshal.DI_PORT_MASK[(int)m_PortNumber]); 
						else 
							m_Io.UnRegisterForNotification(PORT_TYPE.IO_DIGITAL_INPUT, (int)m_Io.m_Marshal.DI_PORT_MASK[(int)m_PortNumber]);
						m_bNotifyReceipt = value;
					}
			}

			/// <summary>
			/// Port number of this digital input port.
			/// </summary>
			public DI_PORT_NUM PortNumber
			{
				get{ return m_PortNumber;}
			}

			/// <summary>
			/// Indicates current input state of this port
			/// </summary>
			public DI_PORT_STATE PortState
			{
				get{ 
					// The cached value is only the ref buffer; DiGetPortState replaces it with
					// PORT_OPEN (0) or PORT_CLOSE (1).
					uint portState = (uint)m_PortState;
					m_Io.m_Marshal.DiGetPortState(m_PortNumber, ref portState);
					m_PortState = (DI_PORT_STATE)portState;
					return m_PortState;
				}
			}

			/// <summary>
			/// Fetches the current configuration for this digital input port.
			/// </summary>
			/// <returns>Returns a PortConfig class instance that encapsulates the configuration.</returns>
			public PortConfig GetPortConfig()
			{
				DI_PORT_CONFIG portconfig = new DI_PORT_CONFIG();
				m_Io.m_Marshal.DiGetPortConfig(m_PortNumber, ref portconfig);
				// The native values are copied into the shared cached instance without conversion.
				m_PortConfig.m_nWakeupState = portconfig.wakeUp;
				m_PortConfig.m_nSwitchBatteryGround = portconfig.switchBatteryGround;
				return m_PortConfig;
			}

			/// <summary>
			/// Sets the configuration that your application requires for this digital input port.
			/// </summary>
			/// <param name="portConfig">Sets the PortConfig characterstics for this port</param>
			public void SetPortConfig(PortConfig portConfig)
			{
				DI_PORT_CONFIG portconfig = new DI_PORT_CONFIG();
				portconfig.wakeUp = portConfig.m_nWakeupState;
				portconfig.switchBatteryGround = portConfig.m_nSwitchBatteryGround;
				m_Io.m_Marshal.DiSetPortConfig(m_PortNumber, ref portconfig);
				// Keeps the caller's instance, so a later GetPortConfig writes into it.
				m_PortConfig = portConfig;
			}
		}

		/// <summary>
		/// This class is used to set and get digital input port configuration. Use the Port.SetPortConfig and Port.GetPortConfig methods respectively.
		/// </summary>
		public class PortConfig
		{
			internal uint m_nWakeupState;
			internal uint m_nSwitchBatteryGround;

			internal PortConfig ()
			{
			}

			/// <summary>
			/// Creates a digital input port configuration.
			/// </summary>
			/// <param name="WakeupState">Sets whether a transition on the input to high (Wake on Rising Edge) or a transition on the input to low (Wake on Falling Edge) can wake up the device from Suspend mode.</param>
			/// <param name="SwitchBatteryGround">Specifies if this port is used for "Switch Battery Ground Detect" or not.</param>
			public PortConfig (uint WakeupState, uint SwitchBatteryGround)
			{
				// Both values are passed to the native side unchecked.
				m_nWakeupState = WakeupState;
				m_nSwitchBatteryGround = SwitchBatteryGround;
			}

			/// <summary>
			/// Indicates current wakeup characteristics of this digital input port.
			/// </summary>
			public uint WakeupState
			{
				get{return m_nWakeupState;}
			}

			/// <summary>
			/// Indicates whether this port is being used to detect a switched battery ground in the battery-pack of the terminal.
			/// </summary>
			public uint SwitchBatteryGround
			{
				get{return m_nSwitchBatteryGround;}
			}
		}
	}

	/// <summary>
	/// This structure is used as a parameter of configuration methods of Analog (AN) Ports.
	/// </summary>
	internal struct AN_PORT_CONFIG
	{
		/// <summary>
		/// Field order and sizes must match the native structure, because it is passed by ref under
		/// the default sequential layout. wakeup is a 4-byte integer here even though PortConfig
		/// exposes it as a bool.
		/// </summary>
		public int wakeup;
		public uint dwMinThresholdVal;
		public uint dwMaxThresholdVal;
		public uint dwDebounce;
	}

	/// <summary>
	/// This structure is used as a parameter of configuration methods of Digital Input (DI) Ports.
	/// </summary>
	internal struct DI_PORT_CONFIG
	{
		/// <summary>
		/// Two 4-byte fields, in the order the native config call expects.
		/// </summary>
		public uint wakeUp;
		public uint switchBatteryGround;
	}

	/// <summary>
	/// This enum is used to determine type of configuration that is called after a boot (warm or cold).
	/// </summary>
	public enum DO_BOOT_STATE
	{
		/// <summary>
		/// Closes the target port.
		/// </summary>
		PORT_BOOT_STATE_0		= 0,
		
		/// <summary>
		/// Opens the port.
		/// </summary>
		PORT_BOOT_STATE_1		= 1,
		
		/// <summary>
		/// Applies either 1 or 0 based on previously set values. For instance if a port was previously set to PORT_BOOT_STATE_1, after boot the port is set to PORT_BOOT_STATE_1, or if a port was set to PORT_BOOT_STATE_0, after boot the port is set to PORT_BOOT_STATE_0).
		/// </summary>
		PORT_BOOT_STATE_RESTORE	= 2
	}

	/// <summary>
	/// This structure is used as a parameter of configuration methods of Digital Output (DO) Ports.
	/// </summary>
	internal struct DO_BOOT_CONFIG
	{
		/// <summary>
		/// The enum is marshalled as a 4-byte integer.
		/// </summary>
		public DO_BOOT_STATE ePortStateAfterBoot;
	}

	/// <summary>
	/// This structure is used as a parameter of configuration methods of Digital Output (DO) Ports.
	/// </summary>
	internal struct DO_PORT_CONFIG
	{
		/// <summary>
		/// Warm comes before cold. Swapping these fields would swap the meaning of the two settings
		/// on the native side.
		/// </summary>
		public DO_BOOT_CONFIG PortStateAfterWarmBoot;
		public DO_BOOT_CONFIG PortStateAfterColdBoot;
	}

	/// <summary>
	/// This enum describes events that you can signal manually or programmatically using the CreateEvent function.
	/// </summary>
	internal enum EventAction : uint 
	{
		/// <summary>
		/// This event is set, wait for any pending resources to release, then reset.
		/// </summary>
		EVENT_PULSE = 1,

		/// <summary>
		/// This event is manually set to a non-signalled state.
		/// </summary>
		EVENT_RESET,

		/// <summary>
		/// This event is manually set to a signalled state.
		/// </summary>
		EVENT_SET
	};

	/// <summary>
	/// This structure is used as a parameter to RegisterNotification methods of IO.
	/// </summary>
	internal struct IO_REGISTER_INFO 
	{
		/// <summary>
		/// Layout must match the native structure. iMsg is 2 bytes, so the native layout decides
		/// any padding before hEvent.
		/// </summary>
		public IntPtr hWnd;
		public ushort   iMsg;
		public IntPtr hEvent;
	}

	/// <summary>
	/// Every wrapper treats any value other than E_IO_SUCCESS as failure. A native code not listed
	/// here still casts and keeps its number in the exception.
	/// </summary>
	public enum IOResults : uint
	{
		E_IO_SUCCESS = 0x00000000,
		E_IO_ALREADYINITIALIZED = 0xA0001001,
		E_IO_CREATEEVENTFAILED = 0xA0001002,
		E_IO_CREATETHREADFAILED = 0xA0001003,
		E_IO_NOTENOUGHMEMORY = 0xA0001004,
		E_IO_NOTINITIALIZED = 0xA0001005,
		E_IO_INVALIDDVCCONTEXT = 0xA0001006,
		E_IO_INVALIDOPNCONTEXT = 0xA0001007,
		E_IO_CANTREADREGVALUE = 0xA0001008,
		E_IO_CANTOPENREGKEY = 0xA0001009,
		E_IO_INVALIDIOCTRL = 0xA000100A,
		E_IO_NULLPTR = 0xA000100B,
		E_IO_BADSTRUCTINFO = 0xA000100C,
		E_IO_PARAMMISSING = 0xA000100D,
		E_IO_BUFFERTOOSMALL = 0xA000100E,
		E_IO_MISSINGFIELD = 0xA000100F,
		E_IO_INVALIDHANDLE = 0xA0001010,
		E_IO_INVALIDPARAM = 0xA0001011,
		E_IO_INVALIDDEVICENAME = 0xA0001012,
		E_IO_NOTSUPPORTED = 0xA0001013,
		E_IO_INVALIDCONFIGTYPE = 0xA0001014,
		E_IO_EXCEPTION = 0xA0001015,
		E_IO_WIN32ERROR = 0xA0001016,
		E_IO_OUTPUTTIMEOUT = 0xA0001017,
		E_IO_WRITECMDFAIL = 0xA0001018,
		E_IO_READCMDFAIL = 0xA0001019,
		E_IO_INVALIDTYPE = 0xA000101A,
		E_IO_CREATEOBJECTFAILED = 0xA000101B,
		E_IO_INITOBJECTFAILED = 0xA000101C,
		E_IO_SPIERROR = 0xA000101D,
		E_IO_REQUESTIRQERROR = 0xA000101E,
		E_IO_UNKNOWMPOWERSOURCE = 0xA000101F
	}
}
