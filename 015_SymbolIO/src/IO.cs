namespace Symbol.IO
{
	using System;
	using System.Collections;
	using System.Threading;

	/// <summary>
	/// The I/O module of the terminal: its analog (AN), digital output (DO), digital input (DI) and
	/// system input (SI) ports, and the PortChange event for the input ports whose NotifyReceipt is set.
	/// </summary>
	public class IO : IDisposable
	{
		/// <summary>
		/// A port registered for notification, with the event the driver sets when its input changes
		/// and the registration handle the driver returns.
		/// </summary>
		internal class RegisteredPort
		{
			internal PORT_TYPE m_portType;
			internal int m_portNum;
			internal IntPtr m_hPortNotifyEventHandle;
			internal IntPtr m_hRegistrationHandle;
		}

		internal Marshal m_Marshal;

		private AN m_AN;
		private DO m_DO;
		private DI m_DI;
		private SI m_SI;

		private ArrayList m_RegisteredPorts = new ArrayList();
		/// <summary>
		/// Set to make the wait thread take the current list of registered ports, or end after Dispose.
		/// </summary>
		private IntPtr m_hRefreshEventHandle;
		private Thread m_WaitThread;
		private bool m_bDisposed = false;

		/// <summary>
		/// Occurs when the input of a port whose NotifyReceipt is set changes. It is raised on the I/O
		/// wait thread.
		/// </summary>
		public event PortChangeEventHandler PortChange;

		/// <summary>
		/// Creates the I/O object with its port collections.
		/// </summary>
		public IO()
		{
			m_Marshal = new Marshal();
			m_AN = new AN(this);
			m_DO = new DO(this);
			m_DI = new DI(this);
			m_SI = new SI(this);
		}

		~IO()
		{
			Dispose(false);
		}

		/// <summary>
		/// The analog ports.
		/// </summary>
		public AN AN { get { CheckDisposed(); return m_AN; } }

		/// <summary>
		/// The digital output ports.
		/// </summary>
		public DO DO { get { CheckDisposed(); return m_DO; } }

		/// <summary>
		/// The digital input ports.
		/// </summary>
		public DI DI { get { CheckDisposed(); return m_DI; } }

		/// <summary>
		/// The system input ports, ignition and power source.
		/// </summary>
		public SI SI { get { CheckDisposed(); return m_SI; } }

		/// <summary>
		/// Registers a port with the driver, with an event of its own that the wait thread watches.
		/// A port already registered is left as it is.
		/// </summary>
		internal void RegisterForNotification(PORT_TYPE portType, int portNum)
		{
			CheckDisposed();
			lock (m_RegisteredPorts)
			{
				if (FindPort(portType, portNum) != null)
					return;

				RegisteredPort regPort = new RegisteredPort();
				regPort.m_portType = portType;
				regPort.m_portNum = portNum;
				regPort.m_hPortNotifyEventHandle = Marshal.CreateEvent(IntPtr.Zero, 1, 0, null);
				try
				{
					m_Marshal.RegisterNotification(regPort);
				}
				catch
				{
					Marshal.CloseHandle(regPort.m_hPortNotifyEventHandle);
					throw;
				}
				m_RegisteredPorts.Add(regPort);

				if (m_WaitThread == null)
				{
					m_hRefreshEventHandle = Marshal.CreateEvent(IntPtr.Zero, 0, 0, null);
					m_WaitThread = new Thread(new ThreadStart(WaitThread));
					m_WaitThread.IsBackground = true;
					m_WaitThread.Start();
				}
				else
				{
					m_Marshal.SetEvent(m_hRefreshEventHandle);
				}
			}
		}

		/// <summary>
		/// Undoes RegisterForNotification; a port not registered is ignored.
		/// </summary>
		internal void UnRegisterForNotification(PORT_TYPE portType, int portNum)
		{
			CheckDisposed();
			lock (m_RegisteredPorts)
			{
				RegisteredPort regPort = FindPort(portType, portNum);
				if (regPort == null)
					return;
				Unregister(regPort);
			}
		}

		private RegisteredPort FindPort(PORT_TYPE portType, int portNum)
		{
			foreach (RegisteredPort regPort in m_RegisteredPorts)
			{
				if (regPort.m_portType == portType && regPort.m_portNum == portNum)
					return regPort;
			}
			return null;
		}

		private void Unregister(RegisteredPort regPort)
		{
			m_Marshal.UnRegisterNotification(regPort);
			m_RegisteredPorts.Remove(regPort);
			// The wait thread takes the new list before the event is closed under it.
			if (m_WaitThread != null)
				m_Marshal.SetEvent(m_hRefreshEventHandle);
			Marshal.CloseHandle(regPort.m_hPortNotifyEventHandle);
		}

		/// <summary>
		/// Waits on the refresh event and the events of the registered ports; a set port event is
		/// reset and raised as PortChange.
		/// </summary>
		private void WaitThread()
		{
			while (true)
			{
				RegisteredPort[] ports;
				IntPtr[] handles;
				lock (m_RegisteredPorts)
				{
					if (m_bDisposed)
						return;
					ports = (RegisteredPort[])m_RegisteredPorts.ToArray(typeof(RegisteredPort));
					handles = new IntPtr[ports.Length + 1];
					handles[0] = m_hRefreshEventHandle;
					for (int i = 0; i < ports.Length; i++)
						handles[i + 1] = ports[i].m_hPortNotifyEventHandle;
				}

				uint index = Marshal.WaitForMultipleObjects((uint)handles.Length, handles, false, 0xFFFFFFFF);
				if (index == 0 || index > ports.Length)
					continue;

				RegisteredPort port = ports[index - 1];
				lock (m_RegisteredPorts)
				{
					if (!m_RegisteredPorts.Contains(port))
						continue;
					m_Marshal.ResetEvent(port.m_hPortNotifyEventHandle);
				}

				PortChangeEventHandler handler = PortChange;
				if (handler != null)
					handler(this, new PortChangeEventArgs(port.m_portType, PortNumber(port)));
			}
		}

		/// <summary>
		/// Digital inputs register with their bit mask; the event reports the port number.
		/// </summary>
		private static int PortNumber(RegisteredPort port)
		{
			if (port.m_portType != PORT_TYPE.IO_DIGITAL_INPUT)
				return port.m_portNum;
			int n = 0;
			while ((port.m_portNum >> n) > 1)
				n++;
			return n;
		}

		private void CheckDisposed()
		{
			if (m_bDisposed)
				throw new ObjectDisposedException(GetType().FullName, Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
		}

		/// <summary>
		/// Unregisters every port and ends the wait thread.
		/// </summary>
		public void Dispose()
		{
			if (!m_bDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		private void Dispose(bool disposing)
		{
			lock (m_RegisteredPorts)
			{
				foreach (RegisteredPort regPort in m_RegisteredPorts.ToArray())
				{
					try
					{
						Unregister(regPort);
					}
					catch
					{
					}
				}
				m_bDisposed = true;
			}
			if (m_WaitThread != null)
			{
				m_Marshal.SetEvent(m_hRefreshEventHandle);
				if (disposing)
					m_WaitThread.Join();
				Marshal.CloseHandle(m_hRefreshEventHandle);
				m_WaitThread = null;
			}
		}
	}

	/// <summary>
	/// Handles the PortChange event of IO.
	/// </summary>
	public delegate void PortChangeEventHandler(object sender, PortChangeEventArgs e);

	/// <summary>
	/// The input port whose state changed.
	/// </summary>
	public class PortChangeEventArgs : EventArgs
	{
		private PORT_TYPE m_PortType;
		private int m_PortNumber;

		internal PortChangeEventArgs(PORT_TYPE portType, int portNumber)
		{
			m_PortType = portType;
			m_PortNumber = portNumber;
		}

		/// <summary>
		/// The kind of port: digital, analog or system input.
		/// </summary>
		public PORT_TYPE PortType { get { return m_PortType; } }

		/// <summary>
		/// The port number, the value of DI.DI_PORT_NUM, AN.AN_PORT_NUM or SI.SI_PORT_NUM.
		/// </summary>
		public int PortNumber { get { return m_PortNumber; } }
	}
}
