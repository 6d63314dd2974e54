using System;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Holds arguments for the StatusChange event.
	/// </summary>
	public class StatusChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Contains AccessPoint changed data.
		/// </summary>
		public class APChangedEventData
		{
			internal Adapter m_clsAdapter;

			/// <summary>
			/// Defaults to an empty string. The constructor always overwrites it, so a null
			/// argument leaves it null.
			/// </summary>
			internal String m_BSSID = "";

			// Constructor
			internal APChangedEventData(String BSSID, Adapter adapter)
			{
				m_BSSID = BSSID;
				m_clsAdapter = adapter;
			}

			/// <summary>
			/// Gets the value for the BSSID.
			/// </summary>
			public String BSSID
			{
				get
				{
					return m_BSSID;
				}
			}

			/// <summary>
			/// Gets the Adapter in use.
			/// </summary>
			public Adapter Adapter
			{
				get
				{
					return m_clsAdapter;
				}
			}
		}

		/// <summary>
		/// Contains the possible status changes.
		/// </summary>
		public enum StatusChanges
		{
			/// <summary>
			/// Indicates the Power is turned ON for the adapter.
			/// </summary>
			AdapterPowerON,

			/// <summary>
			/// Indicates the Power is turned OFF for the adapter.
			/// </summary>
			AdapterPowerOFF,

			/// <summary>
			/// Indicates a change of AccessPoint.
			/// </summary>
			AccesspointChanged
		}

		// Member Variables
		private StatusChanges m_StatusChange;
		/// <summary>
		/// The type depends on StatusChange. For AccesspointChanged it holds an APChangedEventData,
		/// so callers must cast.
		/// </summary>
		private Object m_clsStatusChangeData;

		// Property Implementations
		/// <summary>
		/// Gets the current status change that has occurred.
		/// </summary>
		public StatusChanges StatusChange
		{
			get
			{
				return m_StatusChange;
			}	
		}

		/// <summary>
		/// Gets the StatusChange data for the event that has occurred.
		/// For AccesspointChanged this is an APChangedEventData.
		/// </summary>
		public Object StatusChangeData
		{
			get
			{
				return m_clsStatusChangeData;
			}
		}


		// Constructor
		internal StatusChangeEventArgs(StatusChanges statusChange, Object changeData)
		{
			// The data is stored without checking that it matches the kind of change.
			m_StatusChange = statusChange;
			m_clsStatusChangeData = changeData;
		}
	}
}
