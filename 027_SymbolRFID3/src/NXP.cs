using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Implements NXP tag features. The NXP tags support following
	/// functionality.
	///		1) Password protected EAS alarm enable/disable.
	///		2) Password protected Lock.
	/// </summary>
	public class NXP
	{
		/// <summary>
		/// The reader handle is never set in this class, so it stays zero until the owning code
		/// assigns it before any operation runs.
		/// </summary>
		internal System.IntPtr m_hReaderHandle;
		internal TagAccess m_TagAccess;
		internal bool m_IsUTCClockSupported;
		/// <summary>
		/// This buffer is handed to the unmanaged call only by ChangeConfigWait, the one method
		/// here that fills a TagData. It starts as zero.
		/// </summary>
		internal System.IntPtr m_pTagDataStruct;

		/// <summary>
		/// Creates an instance of NXP bound to the given tag access object
		/// </summary>
		/// <param name="tagAccess">The owning tag access object</param>
		public NXP(TagAccess tagAccess)
		{
			m_TagAccess = tagAccess;
			m_pTagDataStruct = System.IntPtr.Zero;
		}

		/// <summary>
		/// The SetEASWait operation returns only after the operation
		/// completes with success or error.
		/// </summary>
		/// <param name="tagID">TagID hex-string of the tag to EAS enable or disable</param>
		/// <param name="setEASParams">SetEAS Parameter</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void SetEASWait(string tagID, SetEASParams setEASParams,
			AntennaInfo antennaInfo)
		{
			// This stays null because the unmanaged call returns no tag data for this operation.
			// It is passed by ref only to satisfy the call's signature.
			TagData tagData = null;
			if (tagID == null)
			{
				throw new InvalidUsageException("SetEASWait - tagID",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("SetEASWait - tagID is empty",
					Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			// A hex-string needs two characters per byte. An odd length such as "ABC" (3 chars)
			// cannot map to whole bytes, so it is rejected before the unmanaged call.
			if (tagID.Length % 2 != 0)
			{
				throw new InvalidUsageException("SetEASWait - tagID is Invalid",
					Resources.GetString(
					"ERROR_PARAMETER_LENGTH_INVALID"));
			}
			if (setEASParams == null)
			{
				throw new InvalidUsageException("SetEASWait - SetEASParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
				
			// The operation code chooses which params field the unmanaged side reads. Code and
			// field must match, here NXP_SET_EAS with m_SetEASParams.
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
			accessParams.m_SetEASParams = setEASParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				tagID, ref accessParams, null, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			// RFID_API_SUCCESS is the only status that counts as success. Any other value is
			// turned into an exception, so callers never see a failed status.
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "SetEASWait", Status, true);
			}
		}
		
		/// <summary>
		/// The SetEASEvent operation returns immediately and the status 
		/// is returned through tag AccessOperationCompleteEvent event.
		/// </summary>
		/// <param name="setEASParams">SetEAS Parameter</param>
		/// <param name="accessFilter">Password of the tag to EAS enable or disable</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void SetEASEvent(SetEASParams setEASParams, AccessFilter accessFilter,
			AntennaInfo antennaInfo)
		{
			TagData tagData = null;
			if (setEASParams == null)
			{
				throw new InvalidUsageException("SetEASEvent - SetEASParameters",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
			accessParams.m_SetEASParams = setEASParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				string.Empty, ref accessParams, accessFilter, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "SetEASEvent",
					Status, true);
			}
		}

		/// <summary>
		/// The ReadProtectWait operation returns only after the operation
		/// completes with success or error.
		/// </summary>
		/// <param name="tagID">TagID hex-string of the tag to lock</param>
		/// <param name="readProtectParams">Read Protect parameter</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void ReadProtectWait(string tagID, ReadProtectParams readProtectParams,
			AntennaInfo antennaInfo)
		{
			TagData tagData = null;
			if (tagID == null)
			{
				throw new InvalidUsageException("ReadProtectWait - tagID is null",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("ReadProtectWait - tagID is empty",
					Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			// The same even-length rule as SetEASWait applies: two hex characters per byte.
			if (tagID.Length % 2 != 0)
			{
				throw new InvalidUsageException("ReadProtectWait - tagID is Invalid",
					Resources.GetString(
					"ERROR_PARAMETER_LENGTH_INVALID"));
			}
			// The params are checked only after the tagID checks, so a null tagID is reported
			// first when both are bad.
			if (readProtectParams == null)
			{
				throw new InvalidUsageException("ReadProtectWait - readProtectParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
				
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
			accessParams.m_ReadProtectParams = readProtectParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				tagID, ref accessParams, null, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle,
					"ReadProtectWait", Status, true);
			}
		}
		
		/// <summary>
		/// The ReadProtectEvent operation returns immediately and the status 
		/// is returned through tag AccessOperationCompleteEvent event.
		/// </summary>
		/// <param name="readProtectParams">Read Protect parameter</param>
		/// <param name="accessFilter">AccessFilter containing the AccessPassword needed to lock</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void ReadProtectEvent(ReadProtectParams readProtectParams, 
			AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			TagData tagData = null;
			if (readProtectParams == null)
			{
				throw new InvalidUsageException("ReadProtectEvent - readProtectParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
			accessParams.m_ReadProtectParams = readProtectParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				string.Empty, ref accessParams, accessFilter, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ReadProtectEvent",
					Status, true);
			}
		}

		/// <summary>
		/// This operation resets the Read Protecion of a tag.
		/// </summary>
		/// <param name="resetReadProtectParams">Parameter for the tag reset from Read Protect state</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void ResetReadProtectEvent(ResetReadProtectParams resetReadProtectParams,
			AntennaInfo antennaInfo)
		{
			TagData tagData = null;
			if (resetReadProtectParams == null)
			{
				throw new InvalidUsageException("ResetReadProtectEvent - resetReadProtectParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
			accessParams.m_ResetReadProtectParams = resetReadProtectParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				string.Empty, ref accessParams, null, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ResetReadProtectEvent",
					Status, true);
			}
		}
		
		/// <summary>
		/// Peforms the NXP EAS scan with antenna and trigger information specified.
		/// When the AccessOperation is issued in quick succession, the reader might encounter the tag exclusion scenario.
		/// To account for the tag exclusion scenario one could use a high inventory search flags. 
		/// High inventory search flags will cause the single tag arbitration to take longer time to resolve tag exclusion between AccessOperations.
		/// </summary>
		public void PerformEASScan()
		{
			// Null antenna and trigger info are passed, so the unmanaged side uses its own
			// settings for both.
			RFIDResults Status = CAPIAccess.PerformNXPEASScan(m_hReaderHandle, null, null, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformNXPEASScan",
					Status, true);
			}
		}

		/// <summary>
		/// The Stop operation is used to stop a NXP EAS inventory.
		/// </summary>
		public void StopEASScan()
		{
			RFIDResults Status = CAPIAccess.StopNXPEASScan(m_hReaderHandle);
			// A stop with no inventory running is treated as success, so calling StopEASScan
			// twice, or before any scan, does not throw.
			if ((Status != RFIDResults.RFID_API_SUCCESS)
				&& (RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS != Status))
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "StopNXPEASScan",
					Status, true);
			}
		}

		/// <summary>
		/// Peforms the NXP EAS scan with antenna ,trigger information specified and filter criteria based on the event type.
		/// This method returns immediatly and the tag read events are notified to the application through 
		/// the Tag event TagInventoryStateAware Event handler callback function. 
		/// When the AccessOperation is issued in quick succession, the reader might encounter the tag exclusion scenario.
		/// To account for the tag exclusion scenario one could use a high inventory search flags. 
		/// High inventory search flags will cause the single tag arbitration to take longer time to resolve tag exclusion between AccessOperations.
		/// </summary>
		/// <param name="triggerInfo">The trigger info</param>
		/// <param name="antennaInfo">The antenna Info</param>
		public void PerformEASScan(TriggerInfo triggerInfo, AntennaInfo antennaInfo )
		{
			// The trigger and antenna objects are passed through unchecked. Null is allowed and
			// gives the same call as the parameterless overload.
			RFIDResults Status = CAPIAccess.PerformNXPEASScan(m_hReaderHandle, antennaInfo, triggerInfo, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformNXPEASScan",
					Status, true);
			}
		}

		/// <summary>
		/// The ChangeConfigWait operation returns only after the operation
		/// completes with success or error.
		/// </summary>
		/// <param name="tagID">TagID hex-string of the tag</param>
		/// <param name="changeConfigParams">Set Password protected features</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <returns>TagData containing result of the operation</returns>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public TagData ChangeConfigWait(string tagID, ChangeConfigParams changeConfigParams,
			AntennaInfo antennaInfo)
		{
			TagData tagData = null;

			if (tagID == null)
			{
				throw new InvalidUsageException("ChangeConfigWait - tagID",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("ChangeConfigWait - tagID is empty",
					Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			if (tagID.Length % 2 != 0)
			{
				throw new InvalidUsageException("ChangeConfigWait - tagID is Invalid",
					Resources.GetString(
					"ERROR_PARAMETER_LENGTH_INVALID"));
			}
			if (changeConfigParams == null)
			{
				throw new InvalidUsageException("ChangeConfigWait - changeConfigParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// A fresh TagData is allocated only in this method, because the call fills it with the
			// operation result through m_pTagDataStruct.
			tagData = new TagData();

			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
			accessParams.m_NXPChangeConfigParams = changeConfigParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				tagID, ref accessParams, null, antennaInfo, null, ref tagData,
				m_pTagDataStruct, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeConfigWait", Status, true);

				// If ThrowException throws, this line is never reached. It only matters if that
				// call returns, and it ensures a failed call never returns partly filled data.
				tagData = null;
			}
			return tagData;
		}

		/// <summary>
		/// This operation changes the Config of a tag. This service supports 
		/// Password protected version of some tag operations that is not supported 
		/// by Standard C1G2 specification.
		/// </summary>
		/// <param name="ChangeConfigParams">Parameter for the password needed for tag operation
		/// and operation specific parameters.</param>
		/// <param name="accessFilter">The filter specified determines the population of tags that will participate in the operation</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <remarks>Throws error reported by CAPI.</remarks>
		public void ChangeConfigEvent(ChangeConfigParams ChangeConfigParams,
			AccessFilter accessFilter,
			AntennaInfo antennaInfo)
		{
			TagData tagData = null;
			if (ChangeConfigParams == null)
			{
				throw new InvalidUsageException("ChangeConfigEvent - ChangeConfigParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
			accessParams.m_NXPChangeConfigParams = ChangeConfigParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				string.Empty, ref accessParams, accessFilter, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "ChangeConfigEvent",
					Status, true);
			}
		}
		// Parameter specific class
		#region Parameter specific classes

		/// <summary>
		/// Parameters to use with the Set EAS operation
		/// </summary>
		public class SetEASParams
		{
			/// <summary>
			/// An access password of zero is the default when the caller sets none.
			/// </summary>
			private uint m_nAccessPassword;
			private bool m_bSetEAS;
            
			/// <summary>
			///  Creates an instance of SetEASParams
			/// </summary>
			public SetEASParams()
			{
				m_nAccessPassword = 0;
				m_bSetEAS = false;
			}
			/// <summary>
			/// Gets or sets Access Password
			/// </summary>
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}

			/// <summary>
			/// Gets or sets EAS Status
			/// </summary>
			public bool SetEAS
			{
				get
				{
					return m_bSetEAS;
				}
				set
				{
					m_bSetEAS = value;
				}
			}
		}

		/// <summary>
		/// Parameters to use with the ReadProtect operation
		/// </summary>
		public class ReadProtectParams
		{
			private uint m_nAccessPassword;
			/// <summary>
			///  Creates an instance of ReadProtectParams
			/// </summary>
			public ReadProtectParams()
			{
				m_nAccessPassword = 0;
			}
			/// <summary>
			/// Gets or sets Access Password
			/// </summary>
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}
		}

		/// <summary>
		/// Parameters to use with the ResetReadProtect operation
		/// </summary>
		public class ResetReadProtectParams
		{
			private uint m_nAccessPassword;
			/// <summary>
			///  Creates an instance of ResetReadProtectParams
			/// </summary>
			public ResetReadProtectParams()
			{
				m_nAccessPassword = 0;
			}
			/// <summary>
			/// Gets or sets Access Password
			/// </summary>
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}
		}


		/// <summary>
		/// Parameters to use with the NXPChangeConfigWord operation.
		/// </summary>
		public class ChangeConfigParams
		{
			/// <summary>
			/// These fields are internal, not private, unlike the other params classes here, so
			/// library code can read them directly.
			/// </summary>
			internal uint m_nAccessword;
			internal ushort m_NXPChangeConfigWord;
			/// <summary>
			/// Gets or sets the access password.
			/// </summary>
			public uint AccessPassword
			{
				get
				{
					return m_nAccessword;
				}
				set
				{
					m_nAccessword = value;
				}
			}

			/// <summary>
			/// Gets or sets the NXP Config word.
			/// </summary>
			public ushort NXPChangeConfigWord
			{
				get
				{
					return m_NXPChangeConfigWord;
				}
				set
				{
					m_NXPChangeConfigWord = value;
				}
			}
			/// <summary>
			/// Constructor
			/// </summary>
			public ChangeConfigParams()
			{
			}
		}
		
		/// <summary>
		/// Represents the change config result
		/// </summary>
		public class ChangeConfigResult
		{
			/// <summary>
			/// This is set only by library code. The constructor is internal, and the public
			/// property has a getter only.
			/// </summary>
			internal ushort m_ConfigWord;
			internal ChangeConfigResult()
			{
				m_ConfigWord = 0;
			}

			/// <summary>
			/// Gets the config word, which is a concatenation of the Access Control Word (ACW)
			/// and the backscatter strength word (BSW) (high word).
			/// </summary>
			public ushort ConfigWord
			{
				get
				{
					return m_ConfigWord;
				}
			}
		}

		#endregion
	}
}
