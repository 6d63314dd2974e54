using System;
using Symbol.Generic;
using Symbol.Marshaller;
using System.Threading;
using Symbol.Exceptions;


namespace Symbol.Notification
{
	/// <summary>
	/// Base class for the notification objects (LED, beeper and vibrator).
	/// </summary>
	public abstract class NotifyObject : IDisposable
	{
		internal Device		m_clsDevice;
		internal CYCLE_INFO	m_clsCycleInfo;
		internal Version	m_clsVersion;
		private EventHandler	m_eStateChange;
		private SymbolMessageWindow m_clsStatusMW;
		private bool		m_bThreadStarted = false;
		private bool		m_bCloseThread = true;
		/// <summary>
		/// Starts signalled, so a wait made before any polling thread has reset it returns at once
		/// instead of blocking.
		/// </summary>
		private ManualResetEvent m_hCloseEvent = new ManualResetEvent(true);
		private NotifyState	m_simulationState = NotifyState.OFF;
		internal bool		m_bDisposed = false;

		// Constructor.
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="device">A NotifyObject device.</param>
		public NotifyObject(Symbol.Generic.Device device)
		{
			if (device is Device)
			{
				m_clsDevice = (Device)device;
				m_clsCycleInfo = new CYCLE_INFO();
				m_clsCycleInfo.dwObjectType = (uint)m_clsDevice.ObjectType;
				// A simulated device has no driver index, so its cycle info keeps the zeroed
				// values set here, apart from the object type.
				if (m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo);
				}
				m_clsVersion = new Version( m_clsDevice.IsSimulatingDevice );
			}
			else
			{
				throw new OperationFailureException("Device is not a notification device", Results.E_NTFY_INVALIDPARAMS);
			}
		}

		~NotifyObject()
		{
			if (m_bThreadStarted)
			{
				StopEventPolling();
			}
		}

		// Properties

		/// <summary>
		/// Status of the LED/Beeper/Vibrator.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public virtual NotifyState State
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// A simulated state lives only in this object and changes only through this
				// setter.
				if (m_clsDevice.IsSimulatingDevice == true)
				{
					return m_simulationState;
				}
				return NotifyMarshal.GetState( m_clsDevice.ObjectIndex );
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (m_clsDevice.IsSimulatingDevice == true)
				{
					m_simulationState = value;
					return;
				}
				NotifyMarshal.SetState( m_clsDevice.ObjectIndex, value );
			}
		}

		// Type

		/// <summary>
		/// Device type LED/Beeper/Vibrator.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public virtual NotifyType Type
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				return this.m_clsDevice.ObjectType;
			}
		}

		// Device Version.

		/// <summary>
		/// Device version.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public virtual Version Version
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				return this.m_clsVersion;
			}
		}

		/// <summary>
		/// Device name.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public virtual string Name
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				return m_clsDevice.DeviceName;
			}
		}

		// Events

		/// <summary>
		/// The StateChange event handler subscriber.
		/// </summary>
		public virtual event System.EventHandler StateChange
		{
			add
			{
				// Polling starts on the first non-null handler. Removing every handler does not
				// stop the thread; it only stops reading the state.
				SymbolMessageWindow.AddToEventHandler(ref m_eStateChange, value);

				if ((value != null) && (m_bThreadStarted == false))
				{
					StartEventPolling();
				}
			}

			remove
			{
				SymbolMessageWindow.RemoveFromEventHandler(ref m_eStateChange, value);
			}
		}

		// State Change
		/// <summary>
		/// The OnStateChange event handler function.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnStateChange (EventArgs e)
		{
			if (m_eStateChange != null)
			{
				m_clsStatusMW.GetNextObject();
				m_eStateChange( this, e);
			}
		}

		// Clean it up.

		/// <summary>
		/// Close the NotifyObject.
		/// </summary>
		public void Dispose()
		{
			if (m_bDisposed == false)
			{
				if (m_bThreadStarted)
				{
					StopEventPolling();
				}
				// The finalizer would otherwise try to stop polling a second time.
				GC.SuppressFinalize(this);
				m_bDisposed = true;
			}
		}

		private void StartEventPolling()
		{
			if (m_clsDevice.IsSimulatingDevice == true)
			{
				return;
			}
			if (m_bThreadStarted)
			{
				return;
			}
			// The window is created before the thread is queued, so DoNotify always has a target.
			// OnStateChange is its callback.
			m_clsStatusMW = new SymbolMessageWindow(new SymbolMessageWindow.MessageWindowNotify(OnStateChange));
			// Cleared before queuing, or the polling loop would exit at once.
			m_bCloseThread = false;
			m_bThreadStarted = true;
			m_hCloseEvent.Reset();
			ThreadPool.QueueUserWorkItem(new WaitCallback(EventThread));
		}

		private void StopEventPolling()
		{
			try
			{
				// Handlers are dropped first, so the loop stops reading state while it winds down.
				m_eStateChange = null;
				m_bCloseThread = true;
				// Blocks until EventThread leaves its loop, which can take up to one 100 ms sleep.
				m_hCloseEvent.WaitOne();
				m_clsStatusMW.Dispose();
			}
			catch{}
		}

		internal virtual void EventThread(object param)
		{
			try
			{
				m_bThreadStarted = true;
	    
				// Reset here so that StopEventPolling waits until this thread has finished.
				m_hCloseEvent.Reset();

				// Baseline read, so the first notification comes only after a real change.
				NotifyState oldState = this.State;

				while (m_bCloseThread == false)
				{
					// The state is sampled every 100 ms. A change that is reverted within one
					// interval is never reported.
					Thread.Sleep(100);

					if (this.m_eStateChange != null)
					{
						NotifyState newState = this.State;

						if (newState != oldState)
						{
							oldState = newState;

							// The change is raised through the message window, so handlers run
							// from the window's callback rather than on this pool thread.
							m_clsStatusMW.DoNotify( newState );
						}
					}
				}
			}
			catch (System.ObjectDisposedException)
			{
			}

			// Reached on a normal exit and after an ObjectDisposedException alike. The event is
			// set last so the waiter sees the flag already cleared.
			m_bThreadStarted = false;

			m_hCloseEvent.Set();
		}
	}
}
