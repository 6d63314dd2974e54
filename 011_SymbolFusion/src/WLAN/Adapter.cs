using System;
using System.Collections;

using Microsoft.WindowsCE.Forms;

using Symbol;
using Symbol.Fusion;
using Symbol.Fusion.WLAN;
using Symbol.Marshaller;
using Symbol.Device;
using Symbol.Wireless;
using Symbol.Exceptions;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Adapter encapsulates an adapter on the device
	/// </summary>
	public class Adapter
	{
		/// <summary>
		/// Used to note the Power State of an Adapter (DEV_ON/DEV_OFF)
		/// </summary>
		public enum PowerStates : int
		{
			/// <summary>
			/// Adapter is DEV_OFF
			/// </summary>
			OFF			= 0,
			/// <summary>
			/// Adapter is DEV_ON
			/// </summary>
			ON			= 1
		}

		/// <summary>
		/// Used to note the Signal Quality of an Adapter
		/// </summary>
		public enum SignalQualityRange : int
		{
			/// <summary>
			/// Radio is assoc'ed with an Access Point, but ESS ID is unavailable
			/// </summary>
			NONE		= 0,
			/// <summary>
			/// Signal Quality is Poor
			/// </summary>
			POOR		= 1,
			/// <summary>
			/// Signal Quality is Fair
			/// </summary>
			FAIR		= 2,
			/// <summary>
			/// Signal Quality is Good
			/// </summary>
			GOOD		= 3,
			/// <summary>
			/// Signal Quality is Very Good
			/// </summary>
			VERYGOOD	= 4,
			/// <summary>
			/// Signal Quality is Excellent
			/// </summary>
			EXCELLENT	= 5
		}

		/// <summary>
		/// Whether the Adapter is an Access Point or a Peer
		/// </summary>
		public enum WLANNetworkType : int
		{
			/// <summary>
			/// Adapter is a Peer
			/// </summary>
			NDIS802_11IBSS				= 0,
			/// <summary>
			/// Adapter is an Access Point
			/// </summary>
			NDIS802_11INFRASTRUCTURE	= 1,
			/// <summary>
			/// Adapter is unknown
			/// </summary>
			NDIS802_11AUTOUNKNOWN		= 2
		}

		/// <summary>
		/// Which version of the 802.11 standard the Adapter uses for Radio Communications
		/// </summary>
		public enum WLANPhysicalLayer : int
		{
			/// <summary>
			/// Reserved
			/// </summary>
			IEEE802_11_RESERVED			= 0,
			/// <summary>
			/// The Adapter uses the 802.11b Physical Layer
			/// </summary>
			IEEE802_11b					= 1,
			/// <summary>
			/// The Adapter uses the 802.11a Physical Layer
			/// </summary>
			IEEE802_11a					= 2,
			/// <summary>
			/// The Adapter uses the 802.11g Physical Layer
			/// </summary>
			IEEE802_11g					= 4,
			/// <summary>
			/// The Adapter uses the 802.11n Physical Layer
			/// </summary>
			IEEE802_11n					= 8,
			/// <summary>
			/// The Physical Layer that the Adapter uses is unknown
			/// </summary>
			IEEE802_11_UNKNOWN			= 0xff
		}


		/// <summary>
		/// Enumeration that defines Band Options
		/// </summary>
		public enum RFBandwidth : int
		{
			/// <summary>
			/// 2.4 Ghz Band
			/// </summary>
			RF_2_4GHZ = 0x00000001,
			RF_5GHZ = 0x00000002
		}


		internal uint m_AdapterHandle;
		/// <summary>
		/// Reference to the instance of the WLAN Class that created this Adapter
		/// </summary>
		internal WLAN m_clsWlan;

		private string m_sMacAddress;
		private byte[] m_baMacAddressRaw;

		private byte m_bPartNumber;
		private byte m_bModelNumber;
		private string m_sManufactureDate;
		private string m_sHardwareRevision;
		private string m_sCardInfoVersion;
		private byte[] m_baCardInfoVersionRaw;

		private NDISInfo m_clsNDIS;

		private PACManager m_clsPAC;

		private IPv6Manager m_clsIPv6;


		/// <summary>
		/// Indicates whether the object has been disposed
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// Message Window used for signal quality
		/// Other types of notification can be added
		/// </summary>
		protected internal SymbolMessageWindow m_clsSignalQualityMW;

		/// <summary>
		/// Delegate for Signal Quality event
		/// </summary>
		public delegate void SignalQualityHandler(
			object sender, StatusChangeArgs e);
		
		/// <summary>
		/// Signal Quality event handler
		/// </summary>
		/// <remarks>
		/// Since we support multiple adapters, we need multiple events
		///		We'll place them on our child adapter classes
		/// </remarks>
		private SignalQualityHandler m_eSignalQualityEventHandlers;

		/// <summary>
		/// Since we dont process events until our management class allows 
		/// us to, we store the event data on a new SignalQuality status object
		/// </summary>
		private StatusChangeArgs m_clsNewStatus;

		/// <summary>
		/// Used to determine whether we have fired off a SignalQuality
		/// event at least once - we'll fire off at least one now-event
		/// so the developer has a state of the device when event monitoring
		/// is turned on for the first time.
		/// </summary>
		private bool m_bFiredSQOnce;

		/// <summary>
		/// Used to note the previous signal quality of the adapter
		/// </summary>
		private SignalQualityRange m_nOldSignalQuality;

		private PowerStates m_OldPowerState;
		private bool m_bFiredStatAdaperPowerOnce;
		private bool m_bFiredStatAPOnce;
		private bool m_bUninitialized;

		internal Adapter(WLAN wLan, uint adapterID)
		{
			// Since the WLAN object maintains Adapter objects
			//	we need this refernce for parameters sent to
			//	the Fusion DLL.  We never dispose of the WLAN object,
			//	therefore we dont have to worry about circular references
			m_bDisposed = false;

			m_clsWlan = wLan;

			m_clsPAC = new PACManager(this);

			m_clsIPv6 = new IPv6Manager(this);

			m_clsRFBandsAndChannels = new RFBandsAndChannelsSettings(this);

			// Set the AdapterHandle
			m_AdapterHandle = adapterID;

			// Must be set before PowerState is read below, so that getters called later know
			// whether Initialize still has to run.
			m_bUninitialized = true;

			// Set the Power State
			if (PowerState == PowerStates.ON)
			{
				// If the Adapter is ON, then initialize what we
				//	need to the adapter
				Initialize();
			}
			else
			{
				// After were initialized, can access these members directly
				m_bPartNumber = 0x00;
				m_bModelNumber = 0x00;
				m_sManufactureDate = "";
				m_sHardwareRevision = "";
				m_baMacAddressRaw = new byte[6];
				m_baCardInfoVersionRaw = new byte[128];
				// -1 lies outside SignalQualityRange, so the first real reading always differs
				// from it and raises an event.
				m_nOldSignalQuality = (SignalQualityRange)(-1);
				m_sMacAddress = "00:00:00:00:00:00";
				m_sCardInfoVersion = "";
			}

			// Initiate the Status Monitoring
			InitializeStatusMonitoring();

			// Initiate the Signal Quality Monitoring
            m_clsSignalQualityMW = new SymbolMessageWindow(OnSignalQualityChange);

		}

		/// <summary>
		/// Gets the MacAddress of the Adapter as a raw byte array
		/// </summary>
		/// <returns>An Array of size 6 of system char</returns>
		public byte[] MacAddressRaw
		{
			// The identity fields are read lazily: while the adapter is OFF they keep the
			// placeholder values set in the constructor, such as a zeroed 6-byte array.
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the MAC address WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_baMacAddressRaw;
			}
		}

		/// <summary>
		/// Gets the MacAddress of the Adapter as a string of these bytes in HEX value
		/// </summary>
		/// <returns>A string of the bytes: BB:BB:BB:BB:BB:BB (each one a HEX value)</returns>
		public string MacAddress
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the MAC address WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_sMacAddress;
			}
		}

		/// <summary>
		/// Gets the ESS ID string (Access Point Name) that the adapter is connected to
		/// </summary>
		/// <returns>A string of the ESS ID</returns>
		public string ESSID
		{
			// Returns an empty string rather than querying the driver when the adapter is OFF.
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
                                if (PowerState == PowerStates.ON)
                                {
                                        if (m_bUninitialized)
                                        {
                                                // If the Adapter is ON, then initialize what we need to the adapter
                                                Initialize();
                                        }
                                        return m_clsWlan.m_clsWLANMarshal.GetWLANSSID(
						ref m_clsWlan.m_FusionHandle, m_AdapterHandle);
                                }
                                else
                                {
                                        return "";
                                }
			}
		}

		/// <summary>
		/// Gets or sets the Power State for the current adapter
		/// </summary>
		/// <returns>
		/// The Power State of the Adapter (Adapter.PowerStates.OFF/Adapter.PowerStates.ON)
		/// </returns>
		public PowerStates PowerState
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return m_clsWlan.m_clsWLANMarshal.GetWLANAdapterPowerState(
					ref m_clsWlan.m_FusionHandle, m_AdapterHandle);
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Changing power is refused when the WLAN was opened in statistics mode; reading
				// is still allowed.
				if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
				{
					throw new Exception(Resources.GetString("NotInStatMode"));
				}

				m_clsWlan.m_clsWLANMarshal.SetWLANAdapterPowerState(
					ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Gets the signal quality of the adapter to the access point, or neighboring peers
		/// </summary>
		/// <returns>The Signal Quality of the Adapter</returns>
		public SignalQualityRange SignalQuality
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
                                if (PowerState == PowerStates.ON)
                                {
                                        if (m_bUninitialized)
                                        {
                                                // If the Adapter is ON, then initialize what we need to the adapter
                                                Initialize();
                                        }
                                        return m_clsWlan.m_clsWLANMarshal.GetWLANSignalQuality(
						ref m_clsWlan.m_FusionHandle, m_AdapterHandle);
                                }
                                else
                                {
                                        // NONE is also the value used while the adapter is OFF, so
                                        // it does not by itself mean the adapter is associated.
                                        return Adapter.SignalQualityRange.NONE;
                                }
			}
		}

		/// <summary>
		/// Gets the signal strength of the adapter to the access point, or neighboring peers in dBm
		/// </summary>
		/// <returns>The Signal Strength of the Adapter in dBm</returns>
		public int SignalStrength
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
                                if (PowerState == PowerStates.ON)
                                {
                                        if (m_bUninitialized)
                                        {
                                                // If the Adapter is ON, then initialize what we need to the adapter
                                                Initialize();
                                        }
                                        return m_clsWlan.m_clsWLANMarshal.GetWLANSignalStrength(
						ref m_clsWlan.m_FusionHandle, m_AdapterHandle);
                                }
                                else
                                {
                                        // 0 here means the adapter is off, not a measured dBm
                                        // value.
                                        return 0;
                                }
			}
		}

		/// <summary>
		/// Part Number
		/// </summary>
		/// <returns>The part number of the adapter</returns>
		public byte PartNumber
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_bPartNumber;
			}
		}

		/// <summary>
		/// Model Number
		/// </summary>
		/// <returns>The model number of the adapter</returns>
		public byte ModelNumber
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_bModelNumber;
			}
		}

		/// <summary>
		/// Manufacture Date
		/// </summary>
		/// <returns>The manufacture date of the adapter</returns>
		public string ManufactureDate
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_sManufactureDate;
			}
		}

		/// <summary>
		/// Hardware Revision
		/// </summary>
		/// <returns>The hardware revision number of the adapter</returns>
		public string HardwareRevision
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_sHardwareRevision;
			}
		}

		/// <summary>
		/// Card Info Version Number as a raw byte array
		/// </summary>
		/// <returns>A byte array of the card's firmware version</returns>
		public byte[] CardInfoVersionRaw
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_baCardInfoVersionRaw;
			}
		}

		/// <summary>
		/// Card Info Version Number as a string
		/// </summary>
		/// <returns>A string of the adapter's firmware version</returns>
		public string CardInfoVersion
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the this WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_sCardInfoVersion;
			}
		}

		/// <summary>
		/// Gets the active security profile in the adapter (including EAP profiles)
		/// </summary>
		/// <returns>Profile that currently in use with the adapter</returns>
		public Profile ActiveProfile
		{
			get
			{
				Profile clsProfile = null;

				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}

				if (PowerState == PowerStates.ON)
				{
					if (m_bUninitialized)
					{
						// If the Adapter is ON, then initialize what we need to the adapter
						Initialize();
					}
				
					Marshaller.DCS.FINTRF_WLANProfileIdentity stReqWLANProfile = new Symbol.Marshaller.DCS.FINTRF_WLANProfileIdentity();
					m_clsWlan.m_clsWLANMarshal.GetActiveWLANProfile(
							ref m_clsWlan.m_FusionHandle, ref stReqWLANProfile, m_AdapterHandle);

					// The profile is looked up by the ID the driver reports. If it is missing, the
					// list is refreshed and the query asked once more; the result is null if the
					// profile is still not found or the adapter is OFF.
					clsProfile = m_clsWlan.Profiles[stReqWLANProfile.szProfileID];
					// If it's not on our master list, refresh the list
					//	and try again
					if (clsProfile == null)
					{
						m_clsWlan.Profiles.Refresh();

						// Try again
						m_clsWlan.m_clsWLANMarshal.GetActiveWLANProfile(
							ref m_clsWlan.m_FusionHandle, ref stReqWLANProfile, m_AdapterHandle);
						clsProfile = m_clsWlan.Profiles[stReqWLANProfile.szProfileID];
					}
				}

				return clsProfile;
			}
		}

		/// <summary>
		/// Gets the connection status of this adapter.
		/// <overloads>
		/// Manual polling to this property can be done to manage wireless connection events.
		/// </overloads>
		/// </summary>
		public FusionResults ConnectionStatus
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
                                // The flag is raised only around the native call. An exception
                                // from that call skips the reset, and the flag stays true.
                                m_clsWlan.m_bConnectionStatusGetIssued = true;
				FusionResults nConnectionStatus = m_clsWlan.m_clsWLANMarshal.GetWLANConnectionStatus(
					ref m_clsWlan.m_FusionHandle, m_AdapterHandle);
                                m_clsWlan.m_bConnectionStatusGetIssued = false;
                                return nConnectionStatus;
			}
		}


		/// <summary>
		/// Gets reference to the NDISInfo class (provides information about the CE NDIS interface associated with this adapter).
		/// </summary>
		public NDISInfo NDIS
		{
			// Stays null until Initialize has succeeded once, so callers must handle null while
			// the adapter has never been powered on.
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// Until we can gaurantee that a device is turned ON,
				//	we have no way of getting the NDIS WITHOUT
				//	turning the device on and then turning it off ourselves
				if ((m_bUninitialized) && (PowerState == PowerStates.ON))
				{
					// If the Adapter is ON, then initialize what we
					//	need to the adapter
					Initialize();
				}
				return m_clsNDIS;
			}
		}

		/// <summary>
		/// Gets reference to the PACManager class (encapsulates the storage and management of PACs).
		/// </summary>
		public PACManager PAC
		{
            get
            {
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
					return m_clsPAC;
            }
		}


		public IPv6Manager IPv6
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return m_clsIPv6;
			}
		}




		/// <summary>
		/// Releases DHCP IP address for this adapter then renews this same IP address. 
		/// </summary>
		/// <returns>
		///		FusionResults.SUCCESS	DHCP renewal was successfull. 
		///		FusionResults.FAILURE	DHCP renewal was NOT successfull
		/// </returns>
		public FusionResults RenewDHCP()
		{
			if(m_bDisposed)
			{
				throw new Exception(Resources.GetString("DisposedObjectAccess"));
			}

			return m_clsWlan.m_clsWLANMarshal.RenewDHCP(ref m_clsWlan.m_FusionHandle, this);
		}

		/// <summary>
		/// Handlers are dropped before the message window is disposed, so a notification still in
		/// the window finds no subscribers. The WLAN counter is not decremented here.
		/// </summary>
		internal void Dispose()
		{
			m_eSignalQualityEventHandlers = null;
			if (m_clsSignalQualityMW != null)
			{
				m_clsSignalQualityMW.Dispose();
				m_clsSignalQualityMW = null;
			}
			m_bDisposed = true;
		}

		/// <summary>
		/// Called on the signal-monitoring thread, so it uses m_SignalThreadFusionHandle rather
		/// than the shared m_FusionHandle. Does nothing when no handlers are attached.
		/// </summary>
		internal void ProcessSignalQualityEvents()
		{
			if (m_eSignalQualityEventHandlers != null)
			{
				Int32 nSignalStrength = 0;
				SignalQualityRange nSignalQuality = SignalQualityRange.NONE;
				try
				{
					// Get signal level/quality of the radio
					nSignalStrength = m_clsWlan.m_clsWLANMarshal.GetWLANSignalStrength(
						ref m_clsWlan.m_SignalThreadFusionHandle, m_AdapterHandle);
				}
				catch (OperationFailureException)
				{
					// Swallow the exception when 
					// the driver is not in DATA_COMM mode; the event is still
					// raised, with a Signal Strength of 0
				}
				try
				{
					// Get signal level/quality of the radio
					nSignalQuality = m_clsWlan.m_clsWLANMarshal.GetWLANSignalQuality(
						ref m_clsWlan.m_SignalThreadFusionHandle, m_AdapterHandle);
				}
				catch (OperationFailureException)
				{
					// Swallow the exception when 
					// the driver is not in DATA_COMM mode
				}
				// Fire a now event off to our users on the first execution of signal quality checking
				//	thereafter, fire the event off only when the signal quality changes
				if ((m_nOldSignalQuality != nSignalQuality) || (!m_bFiredSQOnce))
				{
					m_nOldSignalQuality = nSignalQuality;
					// The new status is stored in a field and handed over through the message
					// window; OnSignalQualityChange reads it later, so a faster second change can
					// replace it before the first is delivered.
					m_clsNewStatus = new StatusChangeArgs(this, nSignalQuality, nSignalStrength);
					m_clsSignalQualityMW.DoNotify(this);
					m_bFiredSQOnce = true;
				}
			}
		}

		/// <summary>
		/// Sets the old quality to an out-of-range value so the next check always reports, giving a
		/// fresh starting state to the next subscriber.
		/// </summary>
		internal void ResetSignalQualityEventMonitors()
		{
			m_nOldSignalQuality = (SignalQualityRange)(-1);
		}

		/// <summary>
		/// Event handler for Signal Quality. To specify to handle 
		/// signal quality event with SignalQualityChanges event of WLAN class.
		/// </summary>
		public event SignalQualityHandler SignalQualityChanged
		{
			add
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				try
				{
					// The per-WLAN counter is shared by all adapters, so it is updated under the
					// WLAN's lock; the value 1 marks the first subscriber across all adapters,
					// which starts the polling.
					lock(m_clsWlan.m_AdapterAccessDoor)
					{
						m_eSignalQualityEventHandlers += value;
						// Check for initialization
						m_clsWlan.SignalQualityEventHandlersAdded += 1;
                        if (m_clsWlan.SignalQualityEventHandlersAdded == 1)
						{
							// First hook-up, we have to start signal quality on our own now
							m_clsWlan.StartSignalQualityEvents();
						}
					}
				}
				catch (Exception ex)
				{
					throw new Exception(Resources.GetString("AddSignalQualityHandler") + " " + 
						Resources.GetString("failed") + " : " + ex.Message, ex);
				}
			}
			remove
			{
				try
				{
					if (m_bDisposed)
					{
						throw new Exception(Resources.GetString("DisposedObjectAccess"));
					}
					lock(m_clsWlan.m_AdapterAccessDoor)
					{
						m_eSignalQualityEventHandlers -= value;
						// Once the last handler of this adapter is gone, the monitor is reset so
						// that a later subscriber gets an initial event again.
						if (m_eSignalQualityEventHandlers == null)
						{
							ResetSignalQualityEventMonitors();
						}
						// The counter never goes below zero, even when a remove is not matched by
						// an add. Reaching zero does not stop the polling here.
						if (m_clsWlan.SignalQualityEventHandlersAdded > 0)
						{
							m_clsWlan.SignalQualityEventHandlersAdded -= 1;
						}
					}
				}
				catch (Exception ex)
				{
					throw new Exception(Resources.GetString("RemoveSignalQualityHandler") + " " + 
						Resources.GetString("failed") + " : " + ex.Message, ex);
				}
			}
		}

		/// <summary>
		/// Raises the event when an SignalQuality is changed.
		/// </summary>
		/// <param name="e">Event information</param>
		protected void OnSignalQualityChange(EventArgs e)
		{
			// Propagate the event if there are subscribers
			if (m_eSignalQualityEventHandlers != null)
			{
				// Passes the status object stored by ProcessSignalQualityEvents, not the EventArgs
				// given to this method.
				m_eSignalQualityEventHandlers(this, m_clsNewStatus);
			}
		}

		/// <summary>
		/// Runs on the status thread with m_StatusThreadFusionHandle. It returns early if either
		/// handle is zero, which also skips the access-point check.
		/// </summary>
		internal void ProcessStatusEvents()
		{
			string bssid = "";

            if (WLAN.Monitor.AdapterPower)
            {
                // Check for no handles
                if (
                    (m_clsWlan.m_StatusThreadFusionHandle.dwPublicAPIOpenHandle == 0) ||
                    (m_clsWlan.m_StatusThreadFusionHandle.dwPublicAPICommandFunctionHandle == 0)
                  )
                {
                    return;
                }

                PowerStates newState = m_clsWlan.m_clsWLANMarshal.GetWLANAdapterPowerState(ref m_clsWlan.m_StatusThreadFusionHandle, this.m_AdapterHandle);

                // Like the signal check, this fires once unconditionally and after that only when
                // the power state changes.
                if (
                        ((newState != m_OldPowerState) || (!m_bFiredStatAdaperPowerOnce)) 
                    )
                {
                    m_OldPowerState = newState;

                    StatusChangeEventArgs newev;

                    if (newState == PowerStates.OFF)
                    {
                        newev = new StatusChangeEventArgs(StatusChangeEventArgs.StatusChanges.AdapterPowerOFF, this);
                    }
                    else
                    {
                        newev = new StatusChangeEventArgs(StatusChangeEventArgs.StatusChanges.AdapterPowerON, this);
                        // A power-on is a chance to read the adapter identity, which cannot be
                        // read while the adapter is off, so Initialize is called before the event
                        // is raised.
                        Initialize();
                    }

                    m_clsWlan.FireStatusEvents(newev);  // The useful stuff

                    m_bFiredStatAdaperPowerOnce = true;
                }
            }

            if (WLAN.Monitor.AccessPoint)
            {
                // Check for no handles
                if (
                    (m_clsWlan.m_StatusThreadFusionHandle.dwPublicAPIOpenHandle == 0) ||
                    (m_clsWlan.m_StatusThreadFusionHandle.dwPublicAPICommandFunctionHandle == 0)
                  )
                {
                    return;
                }

                // CF get BSSID of this adapter; skip while its NDIS info is not available yet
                NDISInfo clsNDIS = NDIS;
                if (clsNDIS == null)
                {
                    return;
                }
                bssid = clsNDIS.BSSID.BSSID;

                if (
                        ((bssid != m_OldBSSID) || (!m_bFiredStatAPOnce))
                   )
                {
                    m_OldBSSID = bssid;

					StatusChangeEventArgs newev;

                    newev = new StatusChangeEventArgs(StatusChangeEventArgs.StatusChanges.AccesspointChanged, new StatusChangeEventArgs.APChangedEventData(bssid, this));

                    m_clsWlan.FireStatusEvents(newev);  // The useful stuff

                    m_bFiredStatAPOnce = true;
                }


            }
        }

		internal void InitializeStatusMonitoring()
		{
			InitializePowerMonitoring();
		}

		internal void InitializePowerMonitoring()
		{
			m_OldPowerState = PowerState;
		}

		private string m_OldBSSID = "";

		/// <summary>
		/// Goes through the NDIS getter, so it may call Initialize; if the adapter has never been
		/// on, NDIS is null and this throws.
		/// </summary>
		internal void InitializeAccesspointMonitoring( )
		{
			m_OldBSSID = NDIS.BSSID.BSSID;
		}

		/// <summary>
		/// Initialize what we need
		/// </summary>
		private void Initialize()
		{
			// Any failure while reading adapter info is swallowed, so m_bUninitialized stays true
			// and the next getter that finds the adapter ON retries Initialize; the identity
			// fields keep their previous values (placeholders if the adapter was OFF at
			// construction).
			try
			{
				// Get Access Point Info
				Marshaller.DCS.FINTRF_AdapterInfo stAdaptInfo = new Marshaller.DCS.FINTRF_AdapterInfo();
				m_clsWlan.m_clsWLANMarshal.GetWLANAdapterInfo(
					ref m_clsWlan.m_FusionHandle, ref stAdaptInfo, m_AdapterHandle);
				// Set Access Point Info as local helper objects
				m_bPartNumber = stAdaptInfo.PartNo;
				m_bModelNumber = stAdaptInfo.ModelNo;
				m_sManufactureDate = stAdaptInfo.szManufactureDate;
				m_sHardwareRevision = stAdaptInfo.szHardwareRevision;
				m_baMacAddressRaw = stAdaptInfo.macAddr;
				m_baCardInfoVersionRaw = stAdaptInfo.cardInfoVer;
				// Resetting to -1, a value outside SignalQualityRange, makes the next
				// ProcessSignalQualityEvents see a change and raise an event even if the quality
				// equals the last reported one.
				m_nOldSignalQuality = (SignalQualityRange)(-1);
				// Construct the MAC Address string
				m_sMacAddress = "";
				// Index 0 is read before the loop, so an empty macAddr array throws here and lands
				// in the catch, leaving the adapter uninitialized. For bytes 00 1A 2B 3C 4D 5E the
				// result is "00:1A:2B:3C:4D:5E".
				m_sMacAddress += m_baMacAddressRaw[0].ToString("X2");
				for (Int32 nByte = 1; nByte < m_baMacAddressRaw.Length; nByte++)
				{
					m_sMacAddress = m_sMacAddress + ":" + m_baMacAddressRaw[nByte].ToString("X2");
				}
				// Construct the card info version string
				m_sCardInfoVersion = "";
				// We only initialize these objects when we need them
				//	and when we know that their resources are available, ie. PowerState == ON
				m_clsNDIS = new NDISInfo(this);
				// Cleared only after every step above succeeded; this flag is what the lazy
				// getters test before calling Initialize again.
				m_bUninitialized = false; 
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Get SSIDs in range
		/// </summary>
		/// <returns>An array of info about the access points/peers in range</returns>
		public ArrayList GetSSIDs()
		{
			// All three scan methods build SSIDInfo the same way; a result entry with an empty
			// macAddr array throws on index 0.
			if (m_bDisposed)
			{
				throw new Exception(Resources.GetString("DisposedObjectAccess"));
			}

			AccessSSIDList clsSSIDList = new AccessSSIDList();
			m_clsWlan.m_clsWLANMarshal.GetSSIDs(ref m_clsWlan.m_FusionHandle, clsSSIDList, m_AdapterHandle);
			// How many items were found
			Int32 nSSIDs = (int)clsSSIDList.NumberOfItems;
			
			// Roll through the SSIDs adding info about them to our collection
			ArrayList clsSSIDInfos = new ArrayList();
			for (int nSSID = 0; nSSID < nSSIDs; nSSID++)
			{
				// Create a new info object to work with
				SSIDInfo clsNewSSIDInfo = new SSIDInfo();
				// Load it
				clsNewSSIDInfo.m_MacAddressRaw = clsSSIDList.SSID[nSSID].macAddr;
				clsNewSSIDInfo.m_sMacAddress = "";
				clsNewSSIDInfo.m_sMacAddress += clsNewSSIDInfo.m_MacAddressRaw[0].ToString("X2");
				for (int i = 1; i < clsNewSSIDInfo.m_MacAddressRaw.Length; i++)
				{
					clsNewSSIDInfo.m_sMacAddress = clsNewSSIDInfo.m_sMacAddress + ":" + clsNewSSIDInfo.m_MacAddressRaw[i].ToString("X2");
				}
				clsNewSSIDInfo.m_SSID = clsSSIDList.SSID[nSSID].szSSID;
				// Raw driver values are cast without checking, so the enums may hold values
				// outside their declared members.
				clsNewSSIDInfo.m_SignalQuality = (SignalQualityRange)clsSSIDList.SSID[nSSID].dwSignalQuality;
				clsNewSSIDInfo.m_nSignalStrength = (int)clsSSIDList.SSID[nSSID].nSignalStrength;

				clsNewSSIDInfo.m_nOpMode = (WLANNetworkType)clsSSIDList.SSID[nSSID].dwOpMode;

				clsNewSSIDInfo.m_nFrequency = (int)clsSSIDList.SSID[nSSID].dwFrequency;
				clsNewSSIDInfo.m_nChannel = (int)clsSSIDList.SSID[nSSID].dwChannel;
				clsNewSSIDInfo.m_n80211Type = (WLANPhysicalLayer)clsSSIDList.SSID[nSSID].dw80211Type;
				clsNewSSIDInfo.m_nSecurityEnabled = (uint)clsSSIDList.SSID[nSSID].bSecurityEnabled;
			
				// Add it to the collection
				clsSSIDInfos.Add(clsNewSSIDInfo);
			}
			
			return clsSSIDInfos;
		}

		/// <summary>
		/// Get Access Points
		/// </summary>
		/// <param name="SSID">SSID of the network</param>
		public ArrayList GetAccessPoints(System.String SSID)
		{
			if (m_bDisposed)
			{
				throw new Exception(Resources.GetString("DisposedObjectAccess"));
			}

			AccessSSIDList clsSSIDList = new AccessSSIDList();
			m_clsWlan.m_clsWLANMarshal.GetAccessPoints(ref m_clsWlan.m_FusionHandle, clsSSIDList, m_AdapterHandle, SSID);
			// How many items were found
			Int32 nSSIDs = (int)clsSSIDList.NumberOfItems;

			// Roll through the access points adding info about them to our collection
			ArrayList clsSSIDInfos = new ArrayList();
			for (int nSSID = 0; nSSID < nSSIDs; nSSID++)
			{
				// Create a new info object to work with
				SSIDInfo clsNewSSIDInfo = new SSIDInfo();
				// Load it
				clsNewSSIDInfo.m_MacAddressRaw = clsSSIDList.SSID[nSSID].macAddr;
				clsNewSSIDInfo.m_sMacAddress = "";
				clsNewSSIDInfo.m_sMacAddress += clsNewSSIDInfo.m_MacAddressRaw[0].ToString("X2");
				for (int i = 1; i < clsNewSSIDInfo.m_MacAddressRaw.Length; i++)
				{
					clsNewSSIDInfo.m_sMacAddress = clsNewSSIDInfo.m_sMacAddress + ":" + clsNewSSIDInfo.m_MacAddressRaw[i].ToString("X2");
				}
				clsNewSSIDInfo.m_SSID = clsSSIDList.SSID[nSSID].szSSID;
				clsNewSSIDInfo.m_SignalQuality = (SignalQualityRange)clsSSIDList.SSID[nSSID].dwSignalQuality;
				clsNewSSIDInfo.m_nSignalStrength = (int)clsSSIDList.SSID[nSSID].nSignalStrength;

				clsNewSSIDInfo.m_nOpMode = (WLANNetworkType)clsSSIDList.SSID[nSSID].dwOpMode;

				clsNewSSIDInfo.m_nFrequency = (int)clsSSIDList.SSID[nSSID].dwFrequency;
				clsNewSSIDInfo.m_nChannel = (int)clsSSIDList.SSID[nSSID].dwChannel;
				clsNewSSIDInfo.m_n80211Type = (WLANPhysicalLayer)clsSSIDList.SSID[nSSID].dw80211Type;
				clsNewSSIDInfo.m_nSecurityEnabled = (uint)clsSSIDList.SSID[nSSID].bSecurityEnabled;
			
				// Add it to the collection
				clsSSIDInfos.Add(clsNewSSIDInfo);
			}
			
			return clsSSIDInfos;
		}

		/// <summary>
		/// Get Peers
		/// </summary>
		/// <param name="SSID">SSID of the network</param>
		public ArrayList GetPeers(System.String SSID)
		{
			if (m_bDisposed)
			{
				throw new Exception(Resources.GetString("DisposedObjectAccess"));
			}

			AccessSSIDList clsSSIDList = new AccessSSIDList();
			m_clsWlan.m_clsWLANMarshal.GetPeers(ref m_clsWlan.m_FusionHandle, clsSSIDList, m_AdapterHandle, SSID);
			// How many items were found
			Int32 nSSIDs = (int)clsSSIDList.NumberOfItems;

			// Roll through the peers adding info about them to our collection
			ArrayList clsSSIDInfos = new ArrayList();
			for (int nSSID = 0; nSSID < nSSIDs; nSSID++)
			{
				// Create a new info object to work with
				SSIDInfo clsNewSSIDInfo = new SSIDInfo();
				// Load it
				clsNewSSIDInfo.m_MacAddressRaw = clsSSIDList.SSID[nSSID].macAddr;
				clsNewSSIDInfo.m_sMacAddress = "";
				clsNewSSIDInfo.m_sMacAddress += clsNewSSIDInfo.m_MacAddressRaw[0].ToString("X2");
				for (int i = 1; i < clsNewSSIDInfo.m_MacAddressRaw.Length; i++)
				{
					clsNewSSIDInfo.m_sMacAddress = clsNewSSIDInfo.m_sMacAddress + ":" + clsNewSSIDInfo.m_MacAddressRaw[i].ToString("X2");
				}
				clsNewSSIDInfo.m_SSID = clsSSIDList.SSID[nSSID].szSSID;
				clsNewSSIDInfo.m_SignalQuality = (SignalQualityRange)clsSSIDList.SSID[nSSID].dwSignalQuality;
				clsNewSSIDInfo.m_nSignalStrength = (int)clsSSIDList.SSID[nSSID].nSignalStrength;

				clsNewSSIDInfo.m_nOpMode = (WLANNetworkType)clsSSIDList.SSID[nSSID].dwOpMode;

				clsNewSSIDInfo.m_nFrequency = (int)clsSSIDList.SSID[nSSID].dwFrequency;
				clsNewSSIDInfo.m_nChannel = (int)clsSSIDList.SSID[nSSID].dwChannel;
				clsNewSSIDInfo.m_n80211Type = (WLANPhysicalLayer)clsSSIDList.SSID[nSSID].dw80211Type;
				clsNewSSIDInfo.m_nSecurityEnabled = (uint)clsSSIDList.SSID[nSSID].bSecurityEnabled;
			
				// Add it to the collection
				clsSSIDInfos.Add(clsNewSSIDInfo);
			}
			
			return clsSSIDInfos;
		}

		/// <summary>
		/// The SSIDInfo class provides a basic wrapper for returning information about a particular SSID
		/// </summary>
		public class SSIDInfo
		{
			internal byte[] m_MacAddressRaw;
			internal System.String m_sMacAddress;
			internal System.String m_SSID;
			internal SignalQualityRange m_SignalQuality;
			internal Int32 m_nSignalStrength;

			internal WLANNetworkType m_nOpMode;

			internal Int32 m_nFrequency;
			internal Int32 m_nChannel;
			internal WLANPhysicalLayer m_n80211Type;
			internal System.UInt32 m_nSecurityEnabled;

			/// <summary>
			/// These defaults remain only if the scan methods do not overwrite them; they always
			/// overwrite every field shown.
			/// </summary>
			internal SSIDInfo()
			{
				m_SSID = "";
				m_sMacAddress = "00:00:00:00:00:00";
				m_SignalQuality = SignalQualityRange.NONE;
				m_nSignalStrength = 0;
				m_nOpMode = WLANNetworkType.NDIS802_11AUTOUNKNOWN;
				m_nFrequency = 0;
				m_nChannel = 0;
				m_n80211Type = WLANPhysicalLayer.IEEE802_11_UNKNOWN;
				m_nSecurityEnabled = 0;
			}

			/// <summary>
			/// Gets the AccessPoint MAC Address an array of raw bytes
			/// </summary>
			public byte[] MacAddressRaw
			{
				get
				{
					return m_MacAddressRaw;
				}
			}

			/// <summary>
			/// Gets the AccessPoint MAC address as a string of HEX values of the bytes in this MacAddress : each HEX
			/// </summary>
			public System.String MacAddress
			{
				get
				{
					return m_sMacAddress;
				}
			}

			/// <summary>
			/// Gets the AccessPoint SSID String
			/// </summary>
			public System.String SSID
			{
				get
				{
					return m_SSID;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Signal Quality
			/// </summary>
			public SignalQualityRange SignalQuality
			{
				get
				{
					return m_SignalQuality;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Signal Strength
			/// </summary>
			public System.Int32 SignalStrength
			{
				get
				{
					return m_nSignalStrength;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Operation Mode
			/// </summary>
			public WLANNetworkType OpMode
			{
				get
				{
					return m_nOpMode;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Frequency
			/// </summary>
			public System.Int32 Frequency
			{
				get
				{
					return m_nFrequency;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Channel
			/// </summary>
			public System.Int32 Channel
			{
				get
				{
					return m_nChannel;
				}
			}

			/// <summary>
			/// Gets the AccessPoint 802.11 Type
			/// </summary>
			public WLANPhysicalLayer IEEE80211Type
			{
				get
				{
					return m_n80211Type;
				}
			}

			/// <summary>
			/// Gets the AccessPoint Security Status
			/// </summary>
			public System.Boolean SecurityEnabled
			{
				get
				{
					// Any non-zero driver value counts as enabled.
					if (0 < m_nSecurityEnabled)
					{
						return true;	// TRUE
					}
					else
					{
						return false;	// FALSE
					}
				}
			}
		}


	
		/// <summary>
		/// This class encapsulates the storage and management of PACs.
		/// </summary>
		public class PACManager
		{
			internal Adapter m_clsAdapter;

			internal PACManager(Adapter adapter)
			{
				m_clsAdapter = adapter;
			}

			/// <summary>
			/// Gets or sets a Boolean value that specifies whether or not the adapter will attempt to
			/// refresh existing PACs.<para></para>
			/// <b>Warning: </b> Users should be aware that if Auto-Refreshing is ENABLED, then
			/// Secure Access Points that request the refresh of the PAC will not be notified of a failure
			/// to update the PAC, and authentication errors may result.
			/// <p></p>
			/// <b>Note: </b> Current Fast Secure Roaming (EAP-FAST) implementations only support manual
			/// generation of PACs; and thus automatic Refreshing is marked for future use.
			/// </summary>
			public bool AutoRefreshing
			{
				get
				{
                        return m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetPACAutoRefreshingStatus(
                            ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle);
				}
				set
				{
                    m_clsAdapter.m_clsWlan.m_clsWLANMarshal.SetPACAutoRefreshingStatus(
                        ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle, value);
				}
			}

			/// <summary>
			/// Gets or sets a Boolean, value that specifies whether to automatically generate PACs when none 
			/// exist.<para></para>
			/// <b>Note: </b> Current Fast Secure Roaming (EAP-FAST) implementations only support manual
			/// generation of PACs; and thus automatic Generation is marked for future use.
			/// </summary>
			public bool AutoProvisioning
			{
				get
				{
                    return m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetPACAutoProvisioningStatus(
                        ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle);
				}
				set
				{
                    m_clsAdapter.m_clsWlan.m_clsWLANMarshal.SetPACAutoProvisioningStatus(
                        ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle, value);
				}
			}

		} // End of PACManager




		/// <summary>
		/// Provides access to IPv6 properties for this adapter.
		/// </summary>
		public class IPv6Manager
		{
			internal Adapter m_clsAdapter;

			internal IPv6Manager(Adapter adapter)
			{
				m_clsAdapter = adapter;
			}

			/// <summary>
			/// Gets or sets a Boolean value that specifies whether the adapter uses IPv6.
			/// </summary>
			public bool Enabled
			{
				get
				{
					return m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetIPv6(
						ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle);
				}
				set
				{
					// As with PowerState, writing is refused in statistics mode; reading is not.
					if (m_clsAdapter.m_clsWlan.m_accessType == FusionAccessType.STATISTICS_MODE)
					{
						throw new Exception(Resources.GetString("NotInStatMode"));
					}
					m_clsAdapter.m_clsWlan.m_clsWLANMarshal.SetIPv6(
						ref m_clsAdapter.m_clsWlan.m_FusionHandle, 
						m_clsAdapter.m_AdapterHandle, 
						value);

				}
			}


			public FusionResults Reset()
			{
				return m_clsAdapter.m_clsWlan.m_clsWLANMarshal.ResetIPv6(
					ref m_clsAdapter.m_clsWlan.m_FusionHandle, m_clsAdapter.m_AdapterHandle);

			}

		}

		
		public class RFBandsAndChannelsSettings
		{
			internal Adapter m_clsAdapter;

			internal RFBandsAndChannelsSettings(Adapter adapter)
			{
				m_clsAdapter = adapter;
			}

			/// <summary>
			/// Gets the current Adaoter RFBand, ChannelList_2_4, and ChannelList_5 settings
			/// </summary>
			/// <returns>RadioChannels object that contains the Adapter's RF Band and Channel Setings</returns>
			public RFBandsAndChannels Get()
			{

				DCS.FINTRF_RFBand_Channel_1 result = new DCS.FINTRF_RFBand_Channel_1();
				result.dwAdapterHandle = m_clsAdapter.m_AdapterHandle;
				result.dwRFBand = 0;
				result.dwChannelList_2_4 = 0;
				result.dwChannelList_5 = 0;

				m_clsAdapter.m_clsWlan.m_clsWLANMarshal.GetRFBandAndChannels(ref m_clsAdapter.m_clsWlan.m_FusionHandle, ref result);


				RFBandsAndChannelsSettings.RFBandsAndChannels temp = new RFBandsAndChannelsSettings.RFBandsAndChannels();
				temp.RFBand = result.dwRFBand;
				temp.ChannelList_2_4 = result.dwChannelList_2_4;
				temp.ChannelList_5 = result.dwChannelList_5;

				return temp;
			}

			/// <summary>
			/// Driver failures come back as a FusionResults code taken from the exception, not as a
			/// thrown exception; any other exception still propagates.
			/// </summary>
			public FusionResults Set(RFBandsAndChannelsSettings.RFBandsAndChannels RFBandsAndChannels)
			{
				DCS.FINTRF_RFBand_Channel_1 channelSettings = new DCS.FINTRF_RFBand_Channel_1();
				channelSettings.dwAdapterHandle = m_clsAdapter.m_AdapterHandle;
				channelSettings.dwRFBand = RFBandsAndChannels.m_dwRFBand;
				channelSettings.dwChannelList_2_4 = RFBandsAndChannels.m_dwChannelList_2_4;
				channelSettings.dwChannelList_5 = RFBandsAndChannels.m_dwChannelList_5;

				FusionResults nResultCode = FusionResults.SUCCESS;
				try
				{
					m_clsAdapter.m_clsWlan.m_clsWLANMarshal.SetRFBandAndChannels(ref m_clsAdapter.m_clsWlan.m_FusionHandle, channelSettings);
				}
				catch(OperationFailureException exception)
				{
					nResultCode = (FusionResults)exception.Result;
				}
				return nResultCode;
			}

			/// <summary>
			/// Holds the raw band and channel-list words as unsigned integers; the parameterless
			/// form is all zeros.
			/// </summary>
			public class RFBandsAndChannels
			{
				internal uint m_dwRFBand = 0;
				internal uint m_dwChannelList_2_4;
				internal uint m_dwChannelList_5;

				public RFBandsAndChannels(uint nRFBand, uint nChannelList_2_4, uint nChannelList_5)
				{
					m_dwRFBand = nRFBand;
					m_dwChannelList_2_4 = nChannelList_2_4;
					m_dwChannelList_5 = nChannelList_5;
				}

				public RFBandsAndChannels()
				{
					m_dwRFBand = 0;
					m_dwChannelList_2_4 = 0;
					m_dwChannelList_5 = 0;

				}
				public uint RFBand
				{
					get{ return m_dwRFBand; }
					set{ m_dwRFBand = value;}
				}
				public uint ChannelList_2_4
				{
					get{ return m_dwChannelList_2_4;}
					set{ m_dwChannelList_2_4 = value;}
				}
				public uint ChannelList_5
				{
					get{ return m_dwChannelList_5;}
					set{ m_dwChannelList_5 = value;}
				}
			}
		}

		private RFBandsAndChannelsSettings m_clsRFBandsAndChannels;
		
		/// <summary>
		/// Get or Set the Radio Frequency Band
		/// </summary>
		public RFBandwidth RFBand
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				// The driver value is cast straight to RFBandwidth, so a value with both band bits
				// set (3) is not a named member.
				return (RFBandwidth)(m_clsWlan.m_clsWLANMarshal.GetRFBand(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetRFBand(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, (uint)value);
			}
		}


		/// <summary>
		/// Get or Set the 802.11d status of the adapter
		/// </summary>
		public bool IEEE80211dEnabled
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.Get80211dStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.Set80211dStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Get or Set the IP Management status of the adapter
		/// </summary>
		public bool IPManagementEnabled
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetIPManagementStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetIPManagementStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Get or setstatus to specify whether or not to automatically reconfigure
		/// the device time based on time updates received on the access point.
		/// </summary>
		public bool AutoTimeConfigEnabled
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetAutoTimeConfigStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetAutoTimeConfigStatus(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Get or set th Two letter ISO 3166 Country Code for the adpater
		/// </summary>
		public string CountryCode
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetAdapterCountryCode(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetAdapterCountryCode(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Get or set the WLAN Management State of the Adapter (Authentication and Associations)
		/// </summary>
		public Symbol.Wireless.WLAN_MANAGEMENT_STATE WLANManagement
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetWLANManagement(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetWLANManagement(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Gets pre-authentication capablity of adapter driver
		/// </summary>
		public bool PreAuthentication
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetPreAuthentication(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetPreAuthentication(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Gets the radio optimization parameters of the adapter [High Speed vs. Range]
		/// </summary>
		public Symbol.Wireless.WLAN_OPTIMIZE_RADIO OptimizeRadio
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetOptimizeRadio(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetOptimizeRadio(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Gets FIPS Identification Mode of adapter driver
		/// </summary>
		public Symbol.Wireless.WLAN_FIPS_MODE FIPSMode
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return (m_clsWlan.m_clsWLANMarshal.GetFIPSMode(ref m_clsWlan.m_FusionHandle, m_AdapterHandle));
			}
			set
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				m_clsWlan.m_clsWLANMarshal.SetFIPSMode(ref m_clsWlan.m_FusionHandle, m_AdapterHandle, value);
			}
		}

		/// <summary>
		/// Gets the RFBandsAndChannelsSettings class (provide access 
		/// to which channels to scan on for communcations)
		/// </summary>
		public Adapter.RFBandsAndChannelsSettings RFBandsAndChannels
		{
			get
			{
				if (m_bDisposed)
				{
					throw new Exception(Resources.GetString("DisposedObjectAccess"));
				}
				return m_clsRFBandsAndChannels;	
			}
		}
	} // End of Adapter class
}
