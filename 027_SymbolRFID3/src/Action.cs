using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Translates FRIDLib.RFID_ACTIONS.
	/// </summary>
	public class Actions
	{
		public Inventory Inventory;

		public TagAccess TagAccess;
		public PreFilters PreFilters;
		public TagLocationing TagLocationing;
		public PortalDirectionality PortalDirectionality;

		internal IntPtr	m_hReaderHandle;
		/// <summary>
		/// Unmanaged tag buffer owned by this instance; IntPtr.Zero means none is held.
		/// </summary>
		internal IntPtr m_pTagDataStruct;
		internal bool m_IsUTCClockSupported;

		internal Actions()
		{
			Inventory		= new Inventory();
			TagAccess		= new TagAccess();
			TagLocationing	= new TagLocationing();
			PreFilters		= new PreFilters();
			PortalDirectionality = new PortalDirectionality();
			m_pTagDataStruct = new IntPtr();
			m_pTagDataStruct = IntPtr.Zero;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~Actions()
		{
			Dispose();
		}

	

		/// <summary>
		/// INTERNAL Method only
		/// Used to deallocate the unmanaged space used for grabbing tags from the reader.
		/// User need to call this function every time a read tag is done.
		/// </summary>
		internal void Dispose()
		{
			// Zeroing the pointer after freeing it keeps a second Dispose, for example from the
			// finalizer, from freeing it again.
			if(IntPtr.Zero != m_pTagDataStruct)
			{
				CAPIAccess.DeallocateTag(m_hReaderHandle, m_pTagDataStruct);
				m_pTagDataStruct = IntPtr.Zero;
			}
			if( null != TagAccess )
			{
				TagAccess.Dispose();
			}
			// TagLocationing and PortalDirectionality are not cleared here.
			Inventory		= null;
			TagAccess		= null;
			PreFilters		= null;
		}

		internal void Init()
		{

		}

		internal void InitTagStorage(ref IntPtr pTagDataStruct)
		{

			// Takes ownership: the buffer is freed later by Dispose. A buffer already held is
			// overwritten without being freed.
			m_pTagDataStruct = pTagDataStruct;
		}


		/// <summary>
		/// Gets the tags read by the reader.
		/// </summary>
		/// <param name="numberOfTags">Number of tags to be fetched</param>
		public TagData[] GetReadTags(int numberOfTags)
		{
			TagData[] tags = null;

			// The call to the Vendor SDK to make it grab the tags
			tags = CAPIAccess.GetReadTags(m_hReaderHandle , numberOfTags, m_IsUTCClockSupported);

			return tags;     
		}

		/// <summary>
		/// Returns false on failure instead of throwing; IntPtr.Zero is passed as the purge
		/// argument.
		/// </summary>
		public bool PurgeTags()
		{
			RFIDResults results = RFIDResults.RFID_API_UNKNOWN_ERROR;

			bool success = false;
			results = CAPIAccess.PurgeTags(m_hReaderHandle, IntPtr.Zero);

			if(RFIDResults.RFID_API_SUCCESS == results)
			{
				success = true;
			}
			else
			{
				success = false;
			}
			return success ;
		}

	}


	/// <summary>
	/// Null arrays carry meaning: a null AntennaID selects all antennas and a null qualifier keeps
	/// default parameters.
	/// </summary>
	public class AntennaInfo
	{
		private UInt16[] m_nAntennaID;
		private OPERATION_QUALIFER[] m_nAntennaOperationQualifier;

		/// <summary>
		/// Default constructor. Antenna ID array is null, so performs the operation with all antennas 
		/// on the reader.
		/// </summary>
		public AntennaInfo()
		{
			// Perform the antenna operation with all antennas on the reader
			m_nAntennaID = null;
			// Preserve default antenna parameters 
			m_nAntennaOperationQualifier = null;
		}

		/// <summary>
		/// Constructor for AntennaInfo class specifying the AntennaID array
		/// </summary>
		/// <param name="antennaID">Antenna ID array  to perform the antenna operation with.</param>
		public AntennaInfo(UInt16[] antennaID ) 
		{
			// Performs the antenna operation with the indicated antenna
			m_nAntennaID = antennaID;
			// Preserve default antenna parameters 
			m_nAntennaOperationQualifier = null;
		}

		/// <summary>
		/// Constructor for AntennaInfo class specifying the AntennaID and Antenna Operation Qualifier
		/// </summary>
		/// <param name="antennaID">Antenna ID array to perform the antenna operation with.</param>
		/// <param name="antennaOper">Antenna Operation Qualifier for particular antenna.</param>
		public AntennaInfo(UInt16[] antennaID, OPERATION_QUALIFER[] antennaOper) 
		{
			// Performs the antenna operation with the indicated antenna
			m_nAntennaID = antennaID;
			// Nothing checks that the two arrays have the same length.
			m_nAntennaOperationQualifier = antennaOper;
		}

		/// <summary>
		/// Gets/Sets the AntennaID to be used
		/// </summary>
		public UInt16[] AntennaID
		{
			get
			{
				return m_nAntennaID;
			}
			set
			{
				m_nAntennaID = value;
			}

		}

		/// <summary>
		/// Gets/Sets the Antenna Operation Qualifier 
		/// </summary>
		public OPERATION_QUALIFER[] OperationQualifier
		{
			get
			{
				return m_nAntennaOperationQualifier;
			}
			set
			{
				m_nAntennaOperationQualifier = value;
			}

		}
	}


}
