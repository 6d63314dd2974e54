using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// The pre-filters (select commands) the reader applies to the tag population of an antenna
	/// before singulation.
	/// </summary>
	public class PreFilters
	{
		internal IntPtr m_hReaderHandle;

		internal PreFilters()
		{

		}

		/// <summary>
		/// A pre-filter: a tag pattern in a memory bank and the action to take on the tags that
		/// match it.
		/// </summary>
		public class PreFilter
		{
			/// <summary>
			/// Constructor that initializes the class with default values
			/// </summary>
			public PreFilter()
			{
				StateAwareAction = new StateAwareActionParams();
				StateUnawareAction = new StateUnawareActionParams();
				m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
				m_eFilterAction = FILTER_ACTION.FILTER_ACTION_DEFAULT;
				m_eTruncateAction = TRUNCATE_ACTION.TRUNCATE_ACTION_UNSPECIFIED;
			}

			/// <summary>
			/// Action and target of a state-aware filter
			/// </summary>
			public class StateAwareActionParams
			{
				/// <summary>
				/// Gets or sets the flag the action changes
				/// </summary>
				public TARGET Target;
				/// <summary>
				/// Gets or sets the action on matching and non-matching tags
				/// </summary>
				public STATE_AWARE_ACTION Action;
			}

			/// <summary>
			/// Action of a state-unaware filter
			/// </summary>
			public class StateUnawareActionParams
			{
				/// <summary>
				/// Gets or sets the action on matching and non-matching tags
				/// </summary>
				public STATE_UNAWARE_ACTION Action;
			}

			/// <summary>
			/// Gets or sets the antenna the filter applies to
			/// </summary>
			public ushort AntennaID
			{
				get { return m_nAntennaID; }
				set { m_nAntennaID = value; }
			}

			/// <summary>
			/// Gets or sets the memory bank the pattern is compared with
			/// </summary>
			public MEMORY_BANK MemoryBank
			{
				get { return m_eMemoryBank; }
				set { m_eMemoryBank = value; }
			}

			/// <summary>
			/// Gets or sets the offset in bits within the memory bank
			/// </summary>
			public uint BitOffset
			{
				get { return m_nBitOffset; }
				set { m_nBitOffset = value; }
			}

			/// <summary>
			/// Gets or sets the pattern bytes
			/// </summary>
			public byte[] TagPattern
			{
				get { return m_TagPattern; }
				set { m_TagPattern = value; }
			}

			/// <summary>
			/// Gets or sets the length of the pattern in bits
			/// </summary>
			public uint TagPatternBitCount
			{
				get { return m_nTagPatternBitCount; }
				set { m_nTagPatternBitCount = value; }
			}

			/// <summary>
			/// Gets or sets whether the filter is state aware or state unaware
			/// </summary>
			public FILTER_ACTION FilterAction
			{
				get { return m_eFilterAction; }
				set { m_eFilterAction = value; }
			}

			/// <summary>
			/// Used when FilterAction is FILTER_ACTION_STATE_AWARE
			/// </summary>
			public StateAwareActionParams StateAwareAction;

			/// <summary>
			/// Used when FilterAction is FILTER_ACTION_STATE_UNAWARE
			/// </summary>
			public StateUnawareActionParams StateUnawareAction;

			/// <summary>
			/// Gets or sets whether the reply is truncated
			/// </summary>
			public TRUNCATE_ACTION TruncateAction
			{
				get { return m_eTruncateAction; }
				set { m_eTruncateAction = value; }
			}

			/// <summary>
			/// The index the reader gave the filter when it was added
			/// </summary>
			public uint FilterIndex
			{
				get { return m_nFilterIndex; }
			}

			internal uint m_nFilterIndex;
			ushort m_nAntennaID;
			MEMORY_BANK m_eMemoryBank;
			uint m_nBitOffset;
			byte[] m_TagPattern;
			uint m_nTagPatternBitCount;
			FILTER_ACTION m_eFilterAction;
			TRUNCATE_ACTION m_eTruncateAction;
		}

		/// <summary>
		/// Adds a pre-filter to the reader; the reader's index for it is kept in FilterIndex.
		/// </summary>
		/// <param name="preFilter">The filter to add</param>
		public void Add(PreFilter preFilter)
		{
			if(null == preFilter)
			{
				throw new InvalidUsageException("Add - preFilter is null",
						Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if(null == preFilter.TagPattern)
			{
				throw new InvalidUsageException("Add - preFilter.TagPattern is null",
						Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			RFIDResults result = CAPIAccess.AddPreFilter(m_hReaderHandle, ref preFilter);

			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "AddPreFilter", result, true);
			}
		}

		/// <summary>
		/// Deletes a pre-filter added before.
		/// </summary>
		/// <param name="preFilter">The filter to delete</param>
		public void Delete(PreFilter preFilter)
		{
			if(null == preFilter)
			{
				throw new InvalidUsageException("Delete - preFilter is null",
						Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			RFIDResults result = CAPIAccess.DeletePreFilter(m_hReaderHandle, preFilter);

			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "DeletePreFilter", result, true);
			}
		}

		/// <summary>
		/// Deletes every pre-filter of every antenna.
		/// </summary>
		public void DeleteAll()
		{
			RFIDResults result = CAPIAccess.DeletePreFilter(m_hReaderHandle, null);

			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "DeleteAllPreFilters", result, true);
			}
		}
	}
}
