using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Supports Impinj features including Monza QT and EPC-QT protocol capability.
	/// </summary>
	public class Impinj
	{
		/// <summary>
		/// This stays zero from the constructor until library code assigns a live reader handle.
		/// Operations called before that pass a zero handle to the unmanaged API.
		/// </summary>
		internal System.IntPtr m_hReaderHandle;
		/// <summary>
		/// This buffer is used only by QTReadWait, the one method here that returns TagData.
		/// </summary>
		internal System.IntPtr m_pTagDataStruct;
		internal bool m_IsUTCClockSupported;

		#region Initialization

		/// <summary>
		/// Constructor to initialize values
		/// </summary>
		public Impinj()
		{
			// Initialize the handler to NULL
			m_hReaderHandle = System.IntPtr.Zero;
			
			// Initialize the TagData structure to NULL
			m_pTagDataStruct = System.IntPtr.Zero;

		    // Initialize IsUTCClockSupported to false
			m_IsUTCClockSupported = false;
		}
		#endregion

		#region Monza QT & EPC-QT operations

		/// <summary>
		/// Provides a way to read Monza QT data bits on Monza 2 and Monza 3 tags.
		/// The operation returns after it is complete 
		/// </summary>
		/// <remarks>Throws error reported by CAPI.</remarks>
		/// <param name="tagID">TagID hex-string of the required tag</param>
		/// <param name="qtReadAccessParams">AccessParameters for doing the QTRead Operation</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		/// <returns>TagData returns all the tag attributes of the tag on which the read operation was performed</returns>
		public TagData QTReadWait(string tagID, QTReadAccessParams qtReadAccessParams, 
						AntennaInfo antennaInfo)
		{
			// The null and length checks run before any allocation, so bad input never reaches the
			// unmanaged call.
			TagData tagData = null;

			if (tagID == null)
			{
				throw new InvalidUsageException("QTReadWait - tagID",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("QTReadWait - tagID is empty",
					Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			// A hex-string tag ID must have an even length, two characters per byte. For example,
			// "3000A1" gives 3 bytes.
			if (tagID.Length % 2 != 0)
			{
				throw new InvalidUsageException("QTReadWait - tagID is Invalid",
					Resources.GetString(
					"ERROR_PARAMETER_LENGTH_INVALID"));
			}
			if (qtReadAccessParams == null)
			{
				throw new InvalidUsageException("QTReadWait - qtReadAccessParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// This is allocated only after validation passes. The unmanaged call fills it with the
			// QT read result.
			tagData = new TagData();

			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
			// The operation code must pair with the matching params field, here IMPINJ_QT_READ
			// with m_ImpinjQTReadParams.
			accessParams.m_ImpinjQTReadParams = qtReadAccessParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				tagID, ref accessParams, null, antennaInfo, null, ref tagData,
				m_pTagDataStruct, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "QTReadWait", Status, true);

				// NULLIFY the tag data
				tagData = null;
			}
			return tagData;
		}

		/// <summary>
		/// Provides a way to write Monza QT data bits on Monza 2 and Monza 3 tags. 
		/// The operation returns after it is complete 
		/// </summary>
		/// <remarks>Throws error reported by CAPI.</remarks>
		/// <param name="tagID">TagID hex-string of the required tag</param>
		/// <param name="qtWriteAccessParams">to be used by the tag while transitioning to the new QT state</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		public void QTWriteWait(string tagID, QTWriteAccessParams qtWriteAccessParams,
					AntennaInfo antennaInfo)
		{
			// This stays null because a QT write returns no tag data to the caller.
			TagData tagData = null;
			if (tagID == null)
			{
				throw new InvalidUsageException("QTWriteWait - tagID is null",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("QTWriteWait - tagID is empty",
					Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			if (tagID.Length % 2 != 0)
			{
				throw new InvalidUsageException("QTWriteWait - tagID is Invalid",
					Resources.GetString(
					"ERROR_PARAMETER_LENGTH_INVALID"));
			}
			if (qtWriteAccessParams == null)
			{
				throw new InvalidUsageException("QTWriteWait - qtWriteAccessParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}
				
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
			accessParams.m_ImpinjQTWriteParams = qtWriteAccessParams;
			
			// Call the unmanaged C API function
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
				tagID, ref accessParams, null, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "QTWriteWait",
					Status, true);
			}
		}
		
		/// <summary>
		/// Provides a way to read Monza QT data bits on Monza 2 and Monza 3 tags.
		/// The operation returns immediately and the status is returned through tag access 
		/// complete notification.
		/// </summary>
		/// <remarks>Throws error reported by CAPI.</remarks>
		/// <param name="qtReadAccessParams">The required tag operation parameters. The required tag is determined based on the accessfilter.</param>
		/// <param name="accessFilter">The filter specified determines the population of tags that will participate in the operation</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		public void QTReadEvent(QTReadAccessParams qtReadAccessParams, AccessFilter accessFilter, 
								AntennaInfo antennaInfo)
		{
			// Unlike the Wait methods, this checks the params before declaring tagData, but the
			// outcome is the same. Only null params are rejected.
			if (qtReadAccessParams == null)
			{
				throw new InvalidUsageException("QTReadEvent - QTReadAccessParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			TagData tagData = null;

			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
			accessParams.m_ImpinjQTReadParams = qtReadAccessParams;
			
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle, 
				string.Empty, ref accessParams, accessFilter, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "QTReadEvent",
					Status, true);
			}
		}
		
		/// <summary>
		/// Provides a way to change the Monza2/Monza3 tag QT state. It returns immediately 
		/// and the status is returned through tag access complete notification.
		/// </summary>
		/// <remarks>Throws error reported by CAPI.</remarks>
		/// <param name="qtWriteAccessParams">to be used by the tag while transitioning to the new QT state</param>
		/// <param name="accessFilter">The filter specified determines the population of tags that will participate in the operation</param>
		/// <param name="antennaInfo">The senna to be use. Can be null in which case all configured antenna will be used</param>
		public void QTWriteEvent(QTWriteAccessParams qtWriteAccessParams, 
			AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			if (qtWriteAccessParams == null)
			{
				throw new InvalidUsageException("QTWriteEvent - qtWriteAccessParams",
					Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			TagData tagData = null;
			CAPIAccess.AccessOperationParams accessParams = new CAPIAccess.AccessOperationParams();
			accessParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
			accessParams.m_ImpinjQTWriteParams = qtWriteAccessParams;
			
			// The result arrives through the access-complete notification, not through tagData,
			// which is why tagData stays null.
			RFIDResults Status = CAPIAccess.C1G2AccessOperation(m_hReaderHandle, 
				string.Empty, ref accessParams, accessFilter, antennaInfo, null, ref tagData,
				System.IntPtr.Zero, m_IsUTCClockSupported, System.IntPtr.Zero);
			if (RFIDResults.RFID_API_SUCCESS != Status)
			{
				// The operation failed. Throw an exception.
				ProcessErrorCode.ThrowException(m_hReaderHandle, "QTWriteEvent",
					Status, true);
			}
		}
		#endregion

		#region Parameter specific classes
		
		/// <summary>
		///  Used for holding the Monza QT Data bits
		/// </summary>
		public class QTData
		{
			/// <summary>
			/// This is set only by library code. The internal constructor means callers receive
			/// instances and never create them.
			/// </summary>
			internal ushort m_QTControlData;
			internal QTData()
			{
				m_QTControlData = 0;
			}

			/// <summary>
			/// Gets the QT control data of the tag
			/// </summary>
			public ushort ControlData
			{
				get
				{
					return m_QTControlData;
				}
			}
		}

		/// <summary>
		/// Access params used for performing QTWrite requests on Monza 2 and Monza 3 tags
		/// </summary>
		public class QTWriteAccessParams
		{
			internal uint m_nAccessPassword;
			/// <summary>
			/// This defaults to false, so a write leaves QTPersist off unless the caller sets it.
			/// </summary>
			internal bool m_bQTPersist;
			internal ushort m_QTControlData;

			/// <summary>
			/// Creates an instance of the class
			/// </summary>
			public QTWriteAccessParams()
			{
				m_nAccessPassword = 0;
				m_bQTPersist = false;
				m_QTControlData = 0;
			}

			/// <summary>
			/// Gets or sets access password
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
			/// Gets or sets QT Persist value of the tag
			/// </summary>
			public bool QTPersist
			{
				get
				{
					return m_bQTPersist;
				}
				set
				{
					m_bQTPersist = value;
				}
			}

			/// <summary>
			/// Gets or sets the QTControlData
			/// </summary>
			public ushort QTControlData
			{
				get
				{
					return m_QTControlData;
				}
				set
				{
					m_QTControlData = value;
				}
			}
		}

		/// <summary>
		/// Access params used for performing QTRead requests on Monza 2 and Monza 3 tags
		/// </summary>
		public class QTReadAccessParams
		{
			private uint m_nAccessPassword;
			/// <summary>
			/// Creates an instance of QTReadAccessParams
			/// </summary>
			public QTReadAccessParams()
			{
				m_nAccessPassword = 0;
			}
			/// <summary>
			/// Gets or sets access password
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
		
		#endregion
	}
}
