using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates the capabilities of the reader that support the RFID operations.
	/// </summary>
	public class ReaderCapabilities
	{


		#region Fields
		
		/// <summary>
		/// Set after connect; GetReaderCaps must run only after this handle is valid.
		/// </summary>
		internal IntPtr						m_hReaderHandle							= (IntPtr)0;
		
		internal string						m_sFirwareVersion		 				= string.Empty;
		internal string						m_sModelName							= string.Empty;
		internal int						m_nNumAntennaSupported					= 0;
		internal int						m_nNumGPIPorts							= 0;
		internal int						m_nNumGPOPorts							= 0;
		internal bool						m_bIsUTCClockSupported					= false;
		internal int[]						m_ReceiveSensitivityValues;
		internal ushort[]					m_DutyCycleValues;
		internal ReaderModuleVersion[]		m_ReaderModuleVersions;
		internal bool						m_bIsBlockEraseSupported				= false;
		internal bool						m_bIsBlockWriteSupported				= false;
		internal bool						m_bIsTagInventoryStateAwareSingulationSupported	= false;
		internal bool						m_bIsRecommisionSupported				= false;
		internal bool						m_bIsBlockPermalockSupported			= false;
		internal bool						m_bIsWriteUMISupported					= false;
		internal bool						m_bIsRadioPowerControlSupported			= false;
		internal bool						m_bIsNXPCommandSupported				= false;
		internal bool						m_bIsFujitsuCommandSupported			= false;
		internal bool						m_bIsImpinjCommandSupported				= false;
		internal bool						m_bIsPortalDirectionalitySupported		= false;
		internal bool						m_bIsTagLocationingSupported			= false;
		internal bool						m_bIsSledBatteryStatusSupported			= false;
		internal int						m_nMaxNumOperationsInAccessSequence		= 0;
		internal int						m_nMaxNumPreFilters						= 0;
		internal int						m_nCountryCode							= 0;
		internal COMMUNICATION_STANDARD		m_eCommunicationStandard;
		internal int[]						m_TransmitPowerLevelValues				= null;
		internal bool						m_bIsHoppingEnabled						= false;
		internal int[]						m_FixedFreqValues						= null;
		/// <summary>
		/// Created at construction, so it is never null even before capabilities are read.
		/// </summary>
		internal PerAntennaReceiveSensitivityRange	PerAntennaReceiveSensitivityRange = new PerAntennaReceiveSensitivityRange();
		internal bool						m_bIsTagEventReportingSupported			= false;
		internal bool						m_bIsRSSIFilterSupported				= false;

		#endregion
		#region Public Fields

		/// <summary>
		/// Collection and properties associated to the RF modes that are supported by the reader. 
		/// </summary>
		public RFModes							RFModes									= new RFModes();

		/// <summary>
		/// Collection and properties associated to the Frequency hop tables that are supported by the reader. 
		/// </summary>
		public FrequencyHopInfo					FrequencyHopInfo						= new FrequencyHopInfo();

		#endregion
		#region Reader Identification class

		/// <summary>
		/// Encapsulates the Unique ID generally assigned to the RFID interface of the device
		/// </summary>
		public class ReaderIdentification 
		{
			#region Fields

			/// <summary>
			/// Starts as an empty string, so the ID is never null before capabilities are read.
			/// </summary>
			internal string			m_sID;
			internal READER_ID_TYPE	m_eType;

			#endregion
			#region Constructor

			internal ReaderIdentification()
			{
				m_sID = string.Empty;
			}

			#endregion
			#region Properties


			/// <summary>
			/// Reader identification string.
			/// </summary>
			public string ID
			{
				get
				{
					return(m_sID);
				}
			}
		
	
			/// <summary>
			/// Reader identification type
			/// </summary>
			public READER_ID_TYPE Type
			{
				get
				{
					return(m_eType);
				}
			}
			#endregion

		}
		#endregion

		/// <summary>
		/// Encapsulates the Unique ID generally assigned to the RFID interface of the device
		/// </summary>
		public ReaderCapabilities.ReaderIdentification ReaderID = new ReaderCapabilities.ReaderIdentification();


		#region Constructors

		internal ReaderCapabilities()
		{
		}
		#endregion
		#region Disposer

		/// <summary>
		/// Holds no native resources, so there is nothing to release.
		/// </summary>
		internal void Dispose()
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// This method gets the capabilities of the Reader.
		/// </summary>
		internal void GetReaderCaps()
		{						
			// Passes this object so the native layer can fill in its fields directly.
			RFIDResults results = CAPIAccess.GetReaderCaps(m_hReaderHandle, this);
			if (results != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ReaderCapabilites", results, true);
			}
		}
		#endregion

		#region Properties


		/// <summary>
		/// Returns firmware version of RFID device
		/// </summary>
		public string FirwareVersion
		{
			get
			{
				
				return(m_sFirwareVersion);
			}
		}


		/// <summary>
		/// Returns hardware name of the RFID Device
		/// </summary>
		public string ModelName											
		{
			get
			{
				
				return(m_sModelName);
			}
		}

		/// <summary>
		/// Returns number of antenna ports supported by the reader
		/// </summary>
		public int NumAntennaSupported
		{
			get
			{
				return(m_nNumAntennaSupported);
			}
		}

		/// <summary>
		/// Returns number of GPI metal contacts on the reader.
		/// </summary>
		public int NumGPIPorts
		{
			get
			{
				return(m_nNumGPIPorts);
			}
		}

		/// <summary>
		/// Returns number of GPO metal contacts on the reader.
		/// </summary>
		public int NumGPOPorts
		{
			get
			{
				return(m_nNumGPOPorts);
			}
		}

		/// <summary>
		/// Indicates whether UTC time stamp is supported by the reader.
		/// </summary>
		public bool IsUTCClockSupported
		{
			get
			{
				return(m_bIsUTCClockSupported);
			}
		}

		
		/// <summary>
		/// Collection of supported values of the Receive Sensitivity.
		/// </summary>
		public int[] ReceiveSensitivityValues
		{
			get
			{
				return(m_ReceiveSensitivityValues);
			}
		}

		/// <summary>
		/// Collection of ReaderModuleVersion objects, which provide name and version of hardware modules
		/// in the RFID device.
		/// </summary>
		public ReaderModuleVersion[] Versions
		{
			get
			{
				return(m_ReaderModuleVersions);
			}
		}

		/// <summary>
		/// Collection of supported values of the Dutycycle for an RFID device
		/// </summary>
		public ushort[] DutyCycleValues
		{
			get
			{
				return(m_DutyCycleValues);
			}
		}

		/// <summary>
		/// Indicates whether the block erase tag access operation is supported by the RFID device.
		/// </summary>
		public bool IsBlockEraseSupported								
		{
			get
			{
				return(m_bIsBlockEraseSupported);
			}
		}

		/// <summary>
		/// Indicates whether the block write tag access operation is supported by the RFID device.
		/// </summary>
		public bool IsBlockWriteSupported									
		{
			get
			{
				return(m_bIsBlockWriteSupported);
			}
		}

		/// <summary>
		/// Indicates whether recommission tag access operation is supported by the RFID device.
		/// </summary>
		public bool IsRecommissionSupported								
		{
			get
			{
				return(m_bIsRecommisionSupported);
			}
		}

		/// <summary>
		/// Indicates whether block permalock tag access operation is supported by the RFID device.
		/// </summary>
		public bool IsBlockPermalockSupported								
		{
			get
			{
				return(m_bIsBlockPermalockSupported);
			}
		}

		/// <summary>
		/// Indicates whether writing GSI, SGTIN and USDoD UMI is supported by writing C1G2_EPC_DESTINATION_UMI_VALUE
		/// in the C1G2WriteAccessParams::DestinationTagType field.
		/// </summary>
		public bool IsWriteUMISupported									
		{
			get
			{
				return(m_bIsWriteUMISupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports control of the RF power on the antenna port,
		/// through corresponding attribute in tag access operation parameters.
		/// </summary>
		public bool IsRadioPowerControlSupported							
		{
			get
			{
				return(m_bIsRadioPowerControlSupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports the tag locationing operation.
		/// </summary>
		public bool IsTagLocationingSupported								
		{
			get
			{
				return(m_bIsTagLocationingSupported);
			}
		}

		/// <summary>
		/// Indicates whether the C1G2 GetQuietConfig and C1G2SetSecureQuietMode implemented by the RFID device are supported.
		/// </summary>
		public bool IsNXPCommandSupported									
		{
			get
			{
				return(m_bIsNXPCommandSupported);
			}
		}

		/// <summary>
		/// Indicates whether the Fujitsu Tag commands are supported by the RFID device.
		/// </summary>
		public bool IsFujitsuCommandSupported								
		{
			get
			{
				return(m_bIsFujitsuCommandSupported);
			}
		}

		/// <summary>
		/// Indicates whether the Impinj Quality of Service commands are supported by the RFID device.
		/// </summary>
		public bool IsImpinjCommandSupported								
		{
			get
			{
				return(m_bIsImpinjCommandSupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports the tag filtering based on the tag's motion direction.
		/// </summary>
		public bool IsPortalDirectionalitySupported						
		{
			get
			{
				return(m_bIsPortalDirectionalitySupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports the inventory operation performed in the FILTER mode i.e. with StateAware singulation enabled.
		/// </summary>
		public bool IsTagInventoryStateAwareSingulationSupported			
		{
			get
			{
				return(m_bIsTagInventoryStateAwareSingulationSupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports the sled battery status.
		/// </summary>
		public bool IsSledBatteryStatusSupported							
		{
			get
			{
				return(m_bIsSledBatteryStatusSupported);
			}
		}

		/// <summary>
		/// Returns the maximum number of tag access operations supported in a tag access operation sequence.
		/// </summary>
		public int MaxNumOperationsInAccessSequence						
		{
			get
			{
				return(m_nMaxNumOperationsInAccessSequence);
			}
		}

		/// <summary>
		/// Returns the total number of PreFilters that can be specified. 
		/// This would be same as the number of tags that can be selected at the firmware level.
		/// </summary>
		public int MaxNumPreFilters										
		{
			get
			{
				return(m_nMaxNumPreFilters);
			}
		}

		/// <summary>
		/// Returns the country code being used. 
		/// This property affects the switching of channels and the maximum power capabilities of the radio module.
		/// </summary>
		public int CountryCode											
		{
			get
			{
				return(m_nCountryCode);
			}
		}

		/// <summary>
		/// Returns the RF Regulatory standard being used i.e. FCC 
		/// </summary>
		public COMMUNICATION_STANDARD CommunicationStandard							
		{
			get
			{
				return(m_eCommunicationStandard);
			}
		}

		/// <summary>
		/// Collection of supported values for the transmit power level
		/// </summary>
		public int[] TransmitPowerLevelValues
		{
			get
			{
				return(m_TransmitPowerLevelValues);
			}
		}

		/// <summary>
		/// Indicates whether the frequency hopping is enabled in the RFID device.
		/// </summary>
		public bool IsHoppingEnabled										
		{
			get
			{
				return(m_bIsHoppingEnabled);
			}
		}

		/// <summary>
		/// Collection of supported values for the Fixed frequency. 
		/// This is supported only in case hopping is disabled in the RFID device.
		/// </summary>
		public int[] FixedFreqValues
		{
			get
			{
				return(m_FixedFreqValues);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports tag event reporting.
		/// </summary>
		public bool IsTagEventReportingSupported							
		{
			get
			{
				return(m_bIsTagEventReportingSupported);
			}
		}

		/// <summary>
		/// Indicates whether the RFID device supports the filtering on the basis of RSSI of the tag.
		/// </summary>
		public bool IsRssiFilterSupported									
		{
			get
			{
				return(m_bIsRSSIFilterSupported);
			}
		}
		#endregion
	}
}
