using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Translates to RFID_CONFIG
	/// </summary>
	public class Config
	{
		/// <summary>
		/// m_ReaderCaps must be assigned before Antennas, GPI or GPO is first read, since their
		/// port counts come from it.
		/// </summary>
		internal ReaderCapabilities m_ReaderCaps;
		private Antennas m_Antennas;
		private GPIs m_GPI;
		private GPOs m_GPO;
		internal IntPtr m_hReaderHandle;
		/// <summary>
		/// GetReadTags falls back to this count when the caller gives none, until
		/// DefaultReadTagsCount changes it.
		/// </summary>
		private const int DEFAULT_READTAGS_COUNT = 10;
		private int m_nDefaultReadTagsCount;
		private TRACE_LEVEL m_eTraceLevel;
		internal TagStorageSettingsChangeHandler m_TagStorageSettingsChangeHandler;
		internal ushort m_DutyCycleIndex;
		private RADIO_POWER_STATE m_eRadioPowerState;
		internal SLED_BATTERY_STATUS m_SledBatteryStatus;

		/// <summary>
		/// Called after tag storage settings are set or read successfully, so the owner can refresh
		/// whatever depends on them.
		/// </summary>
		internal delegate void TagStorageSettingsChangeHandler();
		/// <summary>
		/// Init must run before SetTagStorageSettings or GetTagStorageSettings succeeds, or calling
		/// the null handler throws NullReferenceException.
		/// </summary>
		internal void Init(TagStorageSettingsChangeHandler tagStorageSettingsChangeHandler)
		{
			m_TagStorageSettingsChangeHandler = tagStorageSettingsChangeHandler;
		}

		internal Config()
		{
			m_nDefaultReadTagsCount = DEFAULT_READTAGS_COUNT;
			m_eTraceLevel = TRACE_LEVEL.TRACE_LEVEL_OFF;
			m_DutyCycleIndex = 0;
			m_Antennas = null;
			m_GPI = null;
			m_GPO = null;
		}

		public ushort DutyCycleIndex
		{
			get
			{
				// Every read queries the device and refreshes the cached index; the cache is never
				// returned without a device call.
				RFIDResults result = CAPIAccess.GetDutyCycle(m_hReaderHandle, ref m_DutyCycleIndex);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "GetDutyCycle", result, true);
				}
				return m_DutyCycleIndex;
			}
			set
			{
				RFIDResults result = CAPIAccess.SetDutyCycle(m_hReaderHandle, value);
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle, "SetDutyCycle", result, true);
				}
				// The cache is updated only after the device accepted the value, because a failed
				// set throws first.
				m_DutyCycleIndex = value;
			}			
		}

		public RADIO_POWER_STATE RadioPowerState 
		{ 
				get
				{
					 RFIDResults result =	CAPIAccess.GetRadioPowerState(m_hReaderHandle, ref m_eRadioPowerState);
					if ( result != RFIDResults.RFID_API_SUCCESS )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle, "GetRadioPowerState", result, true);
					}
					return m_eRadioPowerState;
				}
				set
				{
					 RFIDResults result =	 CAPIAccess.SetRadioPowerState(m_hReaderHandle, value);
					if ( result != RFIDResults.RFID_API_SUCCESS )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle, "SetRadioPowerState", result, true);
					}
					m_eRadioPowerState = value;
				}
		}

		public UInt32 SledBatteryLevel
		{
			
			get
			{
				// Each battery property makes its own device query, so level and state read one
				// after the other may come from different samples.
				RFIDResults result = CAPIAccess.GetSledBatteryStatus( m_hReaderHandle, ref m_SledBatteryStatus );
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
					ProcessErrorCode.ThrowException( m_hReaderHandle, "GetSledBatteryStatus", result, true );
				}
				return m_SledBatteryStatus.batteryLevel;
			}
		}

		public BATTERY_STATE SledBatteryState
		{
			get
			{
				RFIDResults result = CAPIAccess.GetSledBatteryStatus( m_hReaderHandle, ref m_SledBatteryStatus ); 					
				if ( result != RFIDResults.RFID_API_SUCCESS )
				{
				ProcessErrorCode.ThrowException( m_hReaderHandle, "GetSledBatteryStatus", result, true );
				}
				return m_SledBatteryStatus.state;
			}

		}

		public Antennas Antennas
		{
			get
			{
				// Built once on first access and reused; Dispose clears it so the next access
				// builds it again.
				if (m_Antennas == null)
				{
					m_Antennas = new Antennas(m_hReaderHandle, m_ReaderCaps.m_nNumAntennaSupported);
				}
				return m_Antennas ;
			}
		}

		public GPIs GPI
		{
			get
			{
				if (m_GPI == null)
				{
					m_GPI = new GPIs(m_hReaderHandle, (uint)m_ReaderCaps.m_nNumGPIPorts);
				}
				return m_GPI;
			}
		}

		public GPOs GPO
		{
			get
			{
				if (m_GPO == null)
				{
					m_GPO = new GPOs(m_hReaderHandle, (uint)m_ReaderCaps.m_nNumGPOPorts);
				}
				return m_GPO;
			}
		}

		/// <summary>
		/// Gets/Sets the Default Number of Tags to be read from the storage. This is used when the 
		/// user calls Actions.GetReadTags() without specifying the number of tags as an argument.
		/// </summary>
		public int DefaultReadTagsCount 
		{
			get { return m_nDefaultReadTagsCount; }
			set { m_nDefaultReadTagsCount = value; }
		}

		/// <summary>
		/// Gets/Sets the value of different Trace levels to be appear in the logs and are received 
		/// as events.
		/// Unless the user specifically turns them on with this method, trace levels other than
		/// Info and Error will not appear within the logs and events.
		/// </summary>
		public TRACE_LEVEL TraceLevel
		{
			get
			{
				return m_eTraceLevel;
			}
			set
			{
				// A failed set is ignored: no exception, and the getter keeps returning the
				// previous level.
				if(RFIDResults.RFID_API_SUCCESS == CAPIAccess.SetTraceLevel(m_hReaderHandle, (uint)value))
				{
					m_eTraceLevel = value;
				}
			}
		}

		#region Tag Storage Settings Methods
		/// <summary>
		///	Specify the tag storage settings.
		/// </summary>
		/// <param name="tagStorageSettings">Specify the tag storage settings.</param>
		public void SetTagStorageSettings(TagStorageSettings tagStorageSettings) 
		{ 
			if(null == tagStorageSettings)
			{
				// Rejected before any device call, so the storage change handler does not run.
				throw new InvalidUsageException("SetTagStorageSettings - tagStorageSettings", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			RFIDResults result = CAPIAccess.SetTagStorageSettings(m_hReaderHandle, tagStorageSettings);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,
					"TagStorageSettings", result ,
					true);
			}
			else
			{
				// The handler runs only after the device accepted the settings.
				m_TagStorageSettingsChangeHandler();
			}
		}

		/// <summary>
		///	Gets the tag storage settings.
		/// </summary>
		/// <returns> 
		/// tag storage settings
		/// </returns>
		public TagStorageSettings GetTagStorageSettings() 
		{ 
			TagStorageSettings tagStorageSettings = new TagStorageSettings();
			RFIDResults result = CAPIAccess.GetTagStorageSettings(m_hReaderHandle, ref tagStorageSettings);

			if(RFIDResults.RFID_API_SUCCESS != result)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,
					"TagStorageSettings", result ,
					true);
			}
			else
			{
				// Reading the settings also fires the change handler, not only setting them.
				m_TagStorageSettingsChangeHandler();
			}
			return tagStorageSettings;
		}
		#endregion

		public void ResetFactoryDefaults()
		{
			RFIDResults result = CAPIAccess.ResetConfigToFactoryDefaults(m_hReaderHandle);
			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ResetConfigToFactoryDefaults", result, true);
			}
		}


		/// <summary>
		/// Internal Method to Dispose the references of the rfidconfig instance that we pass in the form of Config
		/// </summary>
		internal void Dispose()
		{
			// Only the cached wrappers are dropped; the reader handle is neither closed nor
			// cleared here.
			m_Antennas = null;
			m_GPI = null;
			m_GPO = null;
		}

	}

}
