using System;

namespace TelbeLix
{
	/// <summary>
	/// TagBase is having all properties that are possibility common to all kind of tags(different protocols as well as proprietory tags)
	/// </summary>
	internal abstract class TagBase : IRFIDTag
    {
		/// <summary>
		/// tag id length in bytes
		/// </summary>
		protected int snLengthInBytes = 12;
		protected DateTime lastSeen;
		/// <summary>
		/// tag data array
		/// </summary>
		protected byte[] tagDataArray;
		/// <summary>
		/// copy of tag id
		/// </summary>
		protected byte[] tagSNArray;
		/// <summary>
		/// tag type enum
		/// </summary>
		protected TagType tagType;
		/// <summary>
		/// tag pure URI
		/// </summary>
		protected string tagPureURI = string.Empty;
		/// <summary>
		/// true if the id of this tag has already been initialized, false otherwise
		/// </summary>
		protected bool isTagIdInitialized = false;
		/// <summary>
		/// tag lockable flag
		/// </summary>
		protected bool lockable = false;
		/// <summary>
		/// tag data max length in memory
		/// </summary>
		protected int maxDataLength = 0;
		/// <summary>
		/// tag data min length in memory
		/// </summary>
		protected int minDataLength = 0;
		/// <summary>
		/// tag readable flag in memory
		/// </summary>
		protected bool canRead = true;
		/// <summary>
		/// tag writable flag in memory
		/// </summary>
		protected bool canWrite = true;
		/// <summary>
		/// flag if this tag is proprietary tag
		/// </summary>
		protected bool isProprietary = false;
		/// <summary>
		/// flag if this tag is ISO 15693 Part 2 compliant in memory
		/// </summary>
		protected bool isISO15693_2Compliant = false;
		/// <summary>
		/// flag if this tag is ISO 15693 Part 3 compliant in memory
		/// </summary>
		protected bool isISO15693_3Compliant = false;
		/// <summary>
		/// flag if this tag is ISO 14443A compliant in memory
		/// </summary>
		protected bool isISO14443_TypeACompliant = false;
		/// <summary>
		/// flag if this tag supports anticollision function
		/// </summary>
		protected bool supportsAnticollision = false;
		protected int tagReadCount = 0;
		protected byte readPageSize = 2;
		protected byte writePageSize = 2;
		protected string vendorName = string.Empty;
		protected string description = string.Empty;
		protected bool isEPCComplaint = true;
		/// <summary>
		///  the name of the reader that this tag is seen by
		/// </summary>
		protected string readerName = string.Empty;
		/// <summary>
		///  the name of the antenna that this tag is seen by
		/// </summary>
		protected string antennaName = string.Empty;
		protected ulong accessStatus = 0x0;
	
		/// <summary>
		/// Tag Constructor1
		/// </summary>
		/// <param name="tagSN">tag id</param>
		public TagBase(byte[] tagSN)
		{
			// A null ID leaves tagSNArray null and snLengthInBytes at 12, so TagID, IsEPC96TagID
			// and TagIDLength then return null or throw.
			if (tagSN != null)
			{
				// The stored length follows the given ID, so the default of 12 only holds when no
				// ID was passed.
				snLengthInBytes = tagSN.Length;
				tagSNArray = new byte[tagSN.Length];
				// The ID is copied so later changes to the caller's array do not alter this tag.
				Array.Copy(tagSN, tagSNArray, tagSN.Length);
			}
		}


		#region IRFIDTag Members
		public byte[] TagData
		{
			get {return tagDataArray; }
		}
		public byte[] TagID
		{
			get {return tagSNArray;}
		}
		/// <summary>
		/// Page Size in bytes for Read
		/// </summary>
		public byte ReadPageSize
		{
			get {return readPageSize;}
		}
		/// <summary>
		/// Page Size in bytes for Write
		/// </summary>
		public byte WritePageSize
		{
			get { return writePageSize; }
		}

		/// <summary>
		/// True only for a 12 byte ID, that is 96 bits; throws when the ID was null.
		/// </summary>
		public bool IsEPC96TagID
		{
			get
			{
				if (tagSNArray.Length == 12)
					return true;
				return false;
			}
		}
		public bool IsEPC64TagID
		{
			get
			{
				if (tagSNArray.Length == 8)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Length of the Tag ID in bits
		/// </summary>
		public int TagIDLength
		{
			// Bits from bytes, for example a 12 byte ID gives 96.
			get {return tagSNArray.Length * 8;}
		}
		/// <summary>
		/// true if the id of this tag has already been initialized, false otherwise
		/// </summary>
		public bool IsIDInit
		{
			get {return isTagIdInitialized;}
		}
		/// <summary>
		/// the last time when this tag is seen
		/// </summary>
		public DateTime LastSeen
		{
			get{return lastSeen;}
			set { lastSeen = value; }
		}
		public string ReaderName
		{
			get{return readerName;}
		}
		public string AntennaName
		{
			get{ return antennaName;}
		}
		/// <summary>
		/// raw TAG id
		/// </summary>
		public byte[] RawTagID
		{
			get{ return tagSNArray; }
		}
		public TagType TagType
		{
			get {return tagType;}
			set {tagType = value; }
		}

		public ulong AccessStatus
		{
			get{ return accessStatus; }
			set {accessStatus = value; }
		}
	
		/// <summary>
		/// Tags without an EPC URI throw here, so callers must know the tag type first.
		/// </summary>
		public virtual string EpcURI
		{
			get
			{
				throw new NotSupportedException("Not supported for this model.");  
			}
		}
		#endregion

		internal void SetTagData(byte[] tagData)
		{
			// Null or empty data is rejected, so tagDataArray is either null or holds at least one
			// byte.
			if (tagData == null || tagData.Length == 0)
				throw new InternalErrorException("Invalid TagData");
			tagDataArray = new byte[tagData.Length];
			// Stored as a copy, so the caller may reuse its buffer.
			Array.Copy(tagData, tagDataArray, tagData.Length);
		}
		internal void SetReaderName(string readerNm) 
		{
			readerName = readerNm;
		}
	    internal void SetAntennaName(string antennaNm)
		{
			antennaName = antennaNm;
		}
		internal void SetTagType(TagType tagTypeVal)
		{
			tagType = tagTypeVal;
		}

		internal void SetLastSeenTime(DateTime lastSeenTime) 
		{
			lastSeen = lastSeenTime; 
		}
		internal void SetAccessStatus(ulong accessStatusVal)
		{
			accessStatus = accessStatusVal;
		}

	}// end of class

	/// <summary>
	/// This class is for TagBase of Class-1 Gen 2(EPC) family
	/// </summary>
	internal class EPCTag : TagBase
	{
		/// <summary>
		/// PureIdentity URI. This is the actual EPC code in a form
		/// similar to URI (like urn:epc:id:sgtin:000034.1122.7788)...
		/// </summary>
		private string m_EpcUri = string.Empty;
		/// <summary>
		/// Constructor1
		/// </summary>
		/// <param name="tagSN">tag id</param>
		public EPCTag(byte[] tagSN) : base(tagSN)
		{
			// Init resets shared settings, so it runs after any field set in the constructor that
			// it does not touch.
			Init();
		}
		/// <summary>
		/// Constrcutor2
		/// </summary>
		/// <param name="tagSN">tag id array</param>
		/// <param name="epcTagURN">pureURI string</param>
		public EPCTag(byte[] tagSN, string epcTagURN) : base(tagSN)
		{
			m_EpcUri = epcTagURN;
			isTagIdInitialized = true;
			Init();
		}

		public EPCTag(byte[] tagSN, string epcTagURN, byte[] tagData) : base(tagSN)
		{
			m_EpcUri = epcTagURN;
			isTagIdInitialized = true;
			// Data is set before Init; Init does not touch tagDataArray, so the order is free, but
			// a bad array throws before Init runs.
			SetTagData(tagData);
			Init();
		}
		/// <summary>
		/// common init method to set the tag settings
		/// </summary>
		private void Init()
		{
			isEPCComplaint = true;
			maxDataLength = 0;
			minDataLength = 0;
            // EPC tags report page sizes of zero, overriding the base default of 2.
            readPageSize = 0;
            writePageSize = 0;
			lockable = false;
			canRead = true;
			canWrite = true;
			isProprietary = false;
			isISO15693_2Compliant = false;
			isISO15693_3Compliant = false;
			isISO14443_TypeACompliant = false;
			supportsAnticollision = false;
			// Empty rather than null, so readers of vendorName need no null check.
			vendorName = "";//for all EPC tags, the 48 bit defines EPC so there is no vendor name
			description = "EPC Class Tag.";
			tagType = TagType.EPCClass1_GEN2;
		}

		#region IRFIDTag Members
		public override string EpcURI
		{
			get{ return m_EpcUri;}
		}

		#endregion
	}
}
