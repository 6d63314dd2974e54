using Symbol.Exceptions;


namespace Symbol.Notification
{
	/// <summary>
	/// Device object for a beeper.
	/// </summary>
	public class Beeper : NotifyObject
	{
		private static int	indexFrequency = 1;
		private static int indexVolume = 2;
		private static int indexDuration = 3;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="device">Device for the beeper.</param>
		public Beeper( Symbol.Generic.Device device )
			: base(device)
		{
			// The base constructor has already accepted any notification device; this narrows it
			// to a beeper.
			if (this.m_clsDevice.ObjectType != NotifyType.BEEPER)
			{
				throw new OperationFailureException("NotifyObject is not a BEEPER", Results.E_NTFY_INVALIDPARAMS);
			}
		}

		// Frequency

		/// <summary>
		/// The frequency of the (start of the) beep.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int Frequency
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Re-read from the driver on every get, so the value reflects changes made
				// elsewhere. A simulated beeper returns the last value set here.
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Negative values are rejected because the field is a uint; a cast of -1 would
				// become 4294967295.
				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				// The cached field is updated before the driver call, so it keeps the new value
				// even if SetCycleInfo throws.
				m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency = (uint)value;

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					// The whole cycle info is sent, so the other two beeper fields come from the
					// cache refreshed by the last get.
					NotifyMarshal.SetCycleInfo(m_clsDevice.ObjectIndex, ref m_clsCycleInfo);
				}
			}
		}

		// Volume

		/// <summary>
		/// The volume of the beep.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int Volume
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume = (uint)value;

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.SetCycleInfo(m_clsDevice.ObjectIndex, ref m_clsCycleInfo);
				}
			}
		}

		// Time

		/// <summary>
		/// The Duration of the beep.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int Duration
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				m_clsCycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration = (uint)value;
				// Same rule as Frequency: the cache is written first, then the full block goes to
				// the driver.
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.SetCycleInfo(m_clsDevice.ObjectIndex, ref m_clsCycleInfo);
				}
			}
		}
	}
}
