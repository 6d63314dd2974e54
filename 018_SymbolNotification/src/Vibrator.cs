using Symbol.Exceptions;

namespace Symbol.Notification
{
	/// <summary>
	/// Device object for a vibrator.
	/// </summary>
	public class Vibrator : NotifyObject
	{
		private static int indexDuration = 1;

		// Constructor.
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="device">A NotifyObject device of type Vibrator.</param>
		public Vibrator( Symbol.Generic.Device device)
			: base(device)
		{			
			// The base constructor has already accepted any notification device; this narrows it
			// to a vibrator.
			if (this.m_clsDevice.ObjectType != NotifyType.VIBRATOR)
			{
				throw new OperationFailureException("NotifyObject is not a Vibrator", Results.E_NTFY_INVALIDPARAMS);
			}
		}

		// Time

		/// <summary>
		/// Duration to vibrate.
		/// </summary>
		/// <exception cref="Symbol.Exceptions.InvalidUsageException">Throws if trying to access an already disposed object.</exception>
		public int Duration
		{
			get
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Re-read from the driver on every get. A simulated vibrator returns the last
				// value set here.
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.GetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
				return (int)m_clsCycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration;
			}
			set
			{
				if (m_bDisposed)
					throw new InvalidUsageException("Cannot access the disposed object.");

				// Negative values are rejected because the field is a uint and would wrap.
				if (value < 0)
				{
					throw new InvalidUsageException("Negative values are not allowed...");
				}

				// The cache is written before the driver call, so it keeps the new value even if
				// SetCycleInfo throws.
				m_clsCycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration = (uint)value;
				if (this.m_clsDevice.IsSimulatingDevice == false)
				{
					NotifyMarshal.SetCycleInfo( m_clsDevice.ObjectIndex, ref m_clsCycleInfo );
				}
			}
		}
	}
}
