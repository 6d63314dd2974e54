/*
 * Wraps a reader's antennas as a 1-based collection of per-antenna objects. Each object carries
 * the shared reader handle and its own antenna ID into native get and set calls. The constructor
 * builds every AntennaProperties up front, and the indexer and AvailableAntennas both number
 * antennas from 1. Each getter on an antenna allocates a default settings object, lets CAPIAccess
 * fill it by reference, and hands any non-success result to ProcessErrorCode; each setter rejects
 * null before calling the native layer. Config, SingulationControl, RFMode and PhysicalProperties
 * are plain data holders passed through those calls.
 */
using System;
using System.Collections;
using System.Text;


namespace Symbol.RFID3
{
	public class Antennas
	{
		/// <summary>
		/// Holds the AntennaProperties objects in ID order, so the object for antenna N sits at
		/// list position N-1.
		/// </summary>
		private ArrayList				m_Antennas;
		internal IntPtr 				m_hReaderHandle;
		private ushort[]				m_AvailableAntennas;

		/// <summary>
		/// Number of antenna objects the constructor created; nothing else in this class adds to or
		/// removes from the list afterwards.
		/// </summary>
		public int Length 
		{
			get { return m_Antennas.Count; }
		}

		/// <summary>
		/// Indexing is 1-based to match antenna IDs: with 4 antennas, indices 1 to 4 are valid and
		/// this[4] returns list element 3, while 0, a negative value or 5 throws
		/// InvalidUsageException.
		/// </summary>
		public AntennaProperties this[int index] {
			get {		
				if ((0 < index) && (index <= m_Antennas.Count))
					return (AntennaProperties)m_Antennas[index - 1];
				throw new InvalidUsageException("AntennaProperties[] : ", Resources.GetString("ERROR_INDEXOUTOFRANGE"));
			}
		}

		/// <summary>
		/// Returns the internal array itself rather than a copy, so a caller that writes into it
		/// changes what later callers read.
		/// </summary>
		public ushort[] AvailableAntennas
		{ 
			get
			{
				return m_AvailableAntennas;
			}
		}

		/// <summary>
		/// Creates one antenna object per counted antenna and records its ID; with a count of 3,
		/// AvailableAntennas becomes {1, 2, 3}. The same handle is given to every antenna, so all
		/// of them address one reader.
		/// </summary>
		internal Antennas(IntPtr hReaderHandle, Int32 nNumRxTxAntenna)
		{
			m_hReaderHandle = hReaderHandle;

			m_Antennas = new ArrayList();
			m_AvailableAntennas = new ushort[ nNumRxTxAntenna ];

			for (UInt16 nIdx = 0; nIdx < nNumRxTxAntenna; nIdx++)
			{
				// The ID is the loop position plus 1, which keeps it aligned with the 1-based
				// indexer and with AvailableAntennas.
				AntennaProperties antenna = new AntennaProperties(m_hReaderHandle, (UInt16) (nIdx+1));
				m_Antennas.Add(antenna);
				m_AvailableAntennas[nIdx] = (ushort)(nIdx+1);
			}
		}


		/// <summary>
		/// Per-antenna access object. m_nIndex is the 1-based antenna ID passed as the antenna
		/// argument of every CAPIAccess call it makes, and nothing can change it after
		/// construction.
		/// </summary>
		public class AntennaProperties
		{
			private UInt16 m_nIndex;
			internal IntPtr m_hReaderHandle;
			
			internal AntennaProperties(IntPtr hReaderHandle, UInt16 nIndex)
			{
				m_nIndex = nIndex;
				m_hReaderHandle = hReaderHandle;
			}

			public UInt16 Index 
			{
				get { return m_nIndex; }
			}

			/// <summary>
			/// Get the Physical Antenna Properties
			/// </summary>
			/// <returns> Physical Properties</returns>
			public PhysicalProperties GetPhysicalProperties()
			{
				PhysicalProperties physicalAntennaProperties = new PhysicalProperties();
				// The ref arguments write straight into the result's fields, so on failure they
				// hold whatever the call left there.
				RFIDResults result = CAPIAccess.GetPhysicalAntennaProperties(m_hReaderHandle,  m_nIndex,ref physicalAntennaProperties.m_Connected,
											ref physicalAntennaProperties.m_AntennaGain);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "GetPhysicalProperties", result, true);
				}
				return physicalAntennaProperties;
			}

			/// <summary>
			/// Gets the sensitivity Index supported by the reader.
			/// </summary>
			/// <returns> Config</returns>
			public Config GetConfig()
			{
				// A zeroed Config is the starting value of the ref argument that the native call
				// fills with this antenna's indices.
				Config config = new Config();
				RFIDResults result = CAPIAccess.GetAntennaConfig(m_hReaderHandle, m_nIndex, ref config);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "GetConfig", result, true);
				}
				return config;
			}

			/// <summary>
			/// Sets the sensitivity index supported by the reader to the required index.
			/// </summary>
			/// <returns> void </returns>
			public void SetConfig(Config antennaConfig)
			{
				// Null is refused before any native call and reported as RFID_API_PARAM_ERROR with
				// the final flag false, unlike the true passed for errors that the native layer
				// returns.
				if(null == antennaConfig)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetConfig - antennaConfig is null", RFIDResults.RFID_API_PARAM_ERROR, false);
					return;
				}

				RFIDResults result = CAPIAccess.SetAntennaConfig(m_hReaderHandle, m_nIndex, antennaConfig);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetConfig", result, true);
				}
			}

			/// <summary>
			/// Gets Singulation Control
			/// </summary>
			/// <returns> Singulation control </returns>
			public SingulationControl GetSingulationControl()
			{
				// The constructor also creates the nested SingulationAction, so the object handed
				// to the native call by reference starts with no null member.
				SingulationControl singulationControl = new SingulationControl();
				RFIDResults result = CAPIAccess.GetSingulationControl(m_hReaderHandle, m_nIndex, ref singulationControl);

				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "GetSingulationControl", result, true);
				}
				return singulationControl;
			}

			/// <summary>
			/// Sets Singulation Control
			/// </summary>
			public void SetSingulationControl(SingulationControl antennaSingulationControl)
			{
				// Same null guard as SetConfig: the native call is skipped and
				// RFID_API_PARAM_ERROR is reported instead.
				if(null == antennaSingulationControl)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetSingulationControl - antennaSingulationControl is null", RFIDResults.RFID_API_PARAM_ERROR, false);
					return ;
				}

				RFIDResults result = CAPIAccess.SetSingulationControl(m_hReaderHandle, m_nIndex, antennaSingulationControl);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetSingulationControl", result, true);
				}
			}


			/// <summary>
			/// Gets the antenna RF mode
			/// </summary>
			public RFMode GetRFMode()
			{
				// Starts from table index 0 and Tari 0 before the native call fills both fields.
				RFMode AntennaRFMode = new RFMode();
				RFIDResults result = CAPIAccess.GetRFMode(m_hReaderHandle, m_nIndex, ref AntennaRFMode);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "GetRFMode", result, true);
				}
				return AntennaRFMode;
			}

			/// <summary>
			/// Sets the antenna RF mode
			/// </summary>
			public void SetRFMode(RFMode antennaRFMode)
			{
				// Same null guard as the other setters on this antenna.
				if(null == antennaRFMode)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetRFMode - antennaRFMode is null", RFIDResults.RFID_API_PARAM_ERROR, false);
					return;
				}

				RFIDResults result = CAPIAccess.SetRFMode(m_hReaderHandle, m_nIndex, antennaRFMode);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetRFMode", result, true);
				}
			}



		} // end of AntennaProperties class



		/// <summary>
		/// Result holder for GetPhysicalProperties. Its fields are internal so that call can fill
		/// them by reference, while callers outside the library only get read access.
		/// </summary>
		public class PhysicalProperties
		{
			public PhysicalProperties()
			{
			}

			internal bool m_Connected;
			public bool IsConnected
			{
				get{ return m_Connected;}
			}

			
			internal UInt32 m_AntennaGain;
			public  uint AntennaGain
			{
				get{ return m_AntennaGain;}
			}
		} // end of Physical Properties class


		
		/// <summary>
		/// Translates to  RFID_ANTENNA_CONFIG
		/// </summary>
		public class Config
		{
			private UInt16		m_nReceiveSensitivityIndex;
			private UInt16		m_nTransmitPowerIndex;
			private UInt16		m_nTransmitFrequencyIndex;
			
			/// <summary>
			/// Every index defaults to 0 until it is set by a caller or filled by GetConfig.
			/// </summary>
			public Config()
			{
				m_nReceiveSensitivityIndex = 0;
				m_nTransmitPowerIndex = 0;
				m_nTransmitFrequencyIndex = 0;
			}

			public Config(ushort receiveSensitivityIndex, ushort transmitPowerIndex, ushort transmitFrequencyIndex)
			{
				m_nReceiveSensitivityIndex = receiveSensitivityIndex;
				m_nTransmitPowerIndex = transmitPowerIndex;
				m_nTransmitFrequencyIndex = transmitFrequencyIndex;
			}

			public UInt16 ReceiveSensitivityIndex
			{
				get{ return m_nReceiveSensitivityIndex;}
				set{ m_nReceiveSensitivityIndex = value;}
			}
			
			public UInt16 TransmitPowerIndex
			{
				get{ return m_nTransmitPowerIndex;}
				set{ m_nTransmitPowerIndex = value;}
			}
			
			public UInt16 TransmitFrequencyIndex
			{
				get{ return m_nTransmitFrequencyIndex;}
				set{ m_nTransmitFrequencyIndex = value;}
			}
			
		} // End of AntennaConfig

		
		/// <summary>
		/// Settings bag for per-antenna singulation. Action is a public field created by the
		/// constructor; Session, TagPopulation and TagTransitTime start at their types' zero
		/// values.
		/// </summary>
		public class SingulationControl
		{
			private SESSION m_Session;
			private UInt16 m_TagPopulation;
			private UInt16 m_TagTransitTime;
			public SingulationAction Action;

			public SingulationControl()
			{
				Action = new SingulationAction();
			}

			public SESSION Session
			{
				get{ return m_Session;}
				set{ m_Session = value;}
			}
			
			public UInt16 TagPopulation
			{
				get{ return m_TagPopulation;}
				set{ m_TagPopulation = value;}
			}
			
			public UInt16 TagTransitTime
			{
				get{ return m_TagTransitTime;}
				set{ m_TagTransitTime = value;}
			}

			// --------------------------------------------------------
			public class SingulationAction
			{
				private bool m_PerformStateAwareSingulationAction;
				private INVENTORY_STATE m_InventoryState;
				private SL_FLAG m_SLFlag;

				public SingulationAction()
				{
				}

				public bool PerformStateAwareSingulationAction
				{
					get{ return m_PerformStateAwareSingulationAction;}
					set{ m_PerformStateAwareSingulationAction = value;}
				}
			
				public INVENTORY_STATE InventoryState
				{
					get{ return m_InventoryState;}
					set{ m_InventoryState = value;}
				}

				public SL_FLAG SLFlag
				{
					get{ return m_SLFlag;}
					set{ m_SLFlag = value;}
				}

			}
		}

		// --------------------------------------------------------
		public class RFMode
		{
			/// <summary>
			/// Both values default to 0 until set or filled by GetRFMode.
			/// </summary>
			public RFMode()
			{
				m_TableIndex = 0;
				m_Tari   = 0;
			}

			public RFMode(uint tableIndex, uint tari)
			{
				m_TableIndex = tableIndex;
				m_Tari = tari;
			}

			private uint m_TableIndex; 
			public uint TableIndex
			{
				get{ return m_TableIndex;}
				set{ m_TableIndex = value;}
			}

			private uint m_Tari;
			public uint Tari
			{
				get{ return m_Tari;}
				set{ m_Tari = value;}
			}

		}



	}
}
