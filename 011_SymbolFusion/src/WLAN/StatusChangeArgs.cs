using System;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Event arguments passed along with a FusionStateChange event.
	/// </summary>
	public class StatusChangeArgs : EventArgs
	{
		/// <summary>
		/// Describes the nature of the change that occured.
		/// </summary>
		public enum ChangeType
		{
			/// <summary>
			/// Means the signal strength has changed.
			/// </summary>
			SIGNAL
		}

		/// <summary>
		/// Each field is set once in the constructor and only exposed through read-only properties.
		/// </summary>
		private ChangeType m_Change;
		private Adapter.SignalQualityRange m_SignalQuality;
		private int m_nSignalStrength;
		/// <summary>
		/// This is the adapter that reported the change. It is stored as passed in, including null.
		/// </summary>
		Adapter m_clsAdapter;

		/// <summary>
		/// Gets the type of change that occured.
		/// </summary>
		public ChangeType Change
		{
			get
			{
				return m_Change;
			}
		}

		/// <summary>
		/// Gets the adapter for which the change occured.
		/// </summary>
		public Adapter Adapter
		{
			get
			{
				return m_clsAdapter;
			}
		}

		/// <summary>
		/// If the state change was for signal, gets the new signal quality.
		/// </summary>
		public Adapter.SignalQualityRange SignalQuality
		{
			get
			{
				return m_SignalQuality;
			}
		}

		/// <summary>
		/// If the state change was for signal, gets the new signal strength in percentile.
		/// </summary>
		public int SignalStrength
		{
			get
			{
				return m_nSignalStrength;
			}
		}
			
		/// <summary>
		/// Creates the arguments for a signal change.
		/// </summary>
		/// <param name="adapter"></param>
		/// <param name="signalQuality"></param>
		/// <param name="signalStrength"></param>
		internal StatusChangeArgs(Adapter adapter, Adapter.SignalQualityRange signalQuality, int signalStrength)
		{
			// This constructor is the only one, so Change is always SIGNAL.
			m_Change = ChangeType.SIGNAL;
			m_clsAdapter = adapter;
			m_SignalQuality = signalQuality;
			// The strength is stored as given and is not checked against any range.
			m_nSignalStrength = signalStrength;
		}
	}
}
