using Symbol.Exceptions;

namespace Symbol.Notification
{
	/// <summary>
	/// Device object for an LED.
	/// </summary>
	public class LED : NotifyObject
	{
		private static int indexOnDuration = 1;
		private static int indexOffDuration = 2;
		private static int indexCount = 3;

		// Constructor.
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="device">A NotifyObject device of type LED.</param>
		public LED( Symbol.Generic.Device device)
			: base(device)
		{			
			// The base constructor has already accepted any notification device; this narrows it
			// to an LED.
			if (this.m_clsDevice.ObjectType != NotifyType.LED)
			{
				throw new OperationFailureException("NotifyObject is not a LED", Results.E_NTFY_INVALIDPARAMS);
			}
		}

		// On Time

		/// <summary>
		/// Time the LED will stay on during a cycle.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int OnDuration
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Re-read from the driver on every get. A simulated LED returns the last value set
				// here.
				if (m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Negative values are rejected because the field is a uint and would wrap to a
				// huge duration.
				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				// The cache is written before the driver call, so it keeps the new value even if
				// SetCycleInfo throws.
				m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration = (uint)value;
				if (m_clsDevice.IsSimulatingDevice == false)
				{
					// The full LED block is sent, so the off duration and count come from the
					// cached copy.
					NotifyMarshal.SetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
			}
		}

		// OffDuration

		/// <summary>
		/// Time the LED is off during a cycle.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int OffDuration
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration = (uint)value;
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.SetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
			}
		}

		// CycleCount

		/// <summary>
		/// Number of complete On/Off cycles to run.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int CycleCount
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwCount;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Negative counts are rejected because the field is a uint and would wrap.
				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				m_clsCycleInfo.ObjectTypeSpecific.LedSpecific.dwCount = (uint)value;
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.SetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
			}
		}
	}
}
