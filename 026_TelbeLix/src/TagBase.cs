/*
 * Holds the state shared by all tags: the ID and optional data bytes are copied in, and subclasses
 * set the capability fields. The getters hand out the stored arrays themselves. Setter methods
 * internal to the assembly fill in reader name, antenna name, type and last-seen time after
 * construction.
 */
using System;

namespace TelbeLix
{
	internal abstract class TagBase: IRFIDTag
	{
		protected DateTime lastSeen;
		protected byte[] tagDataArray;
		protected byte[] tagSNArray;
		protected TagType tagType;
		protected bool isTagIdInitialized;
		protected bool lockable;
		protected int maxDataLength;
		protected int minDataLength;
		protected bool canRead;
		protected bool canWrite;
		protected bool isProprietary;
		protected bool isISO15693_2Compliant;
		protected bool isISO15693_3Compliant;
		protected bool isISO14443_TypeACompliant;
		protected bool supportsAnticollision;
		protected int tagReadCount;
		protected string tagPureURI = string.Empty;
		/// <summary>
		/// Default ID length in bytes, replaced by the actual length whenever an ID is passed in.
		/// </summary>
		protected int snLengthInBytes = 12;
		protected byte readPageSize = 2;
		protected byte writePageSize = 2;
		protected string vendorName = string.Empty;
		protected string description = string.Empty;
		protected bool isEPCComplaint = true;
		protected string antennaName = string.Empty;
		protected string readerName = string.Empty;

		public TagBase(byte[] tagSN)
		{
			if(tagSN != null)
			{
				// A null ID leaves tagSNArray null, and IsEPC96TagID, IsEPC64TagID and TagIDLength
				// then throw NullReferenceException.
				snLengthInBytes = tagSN.Length;
				tagSNArray = new byte[tagSN.Length];
				Array.Copy(tagSN, tagSNArray, tagSN.Length);
			}
		}
		public byte[] TagData
		{
			get{return tagDataArray;}
		}
		public byte[] TagID
		{
			get{return tagSNArray;}
		}
		public byte ReadPageSize
		{
			get{return readPageSize;}
		}
		public byte WritePageSize
		{
			get{return writePageSize;}
		}
		public bool IsEPC96TagID
		{
			get{return tagSNArray.Length == 12;}
		}
		public bool IsEPC64TagID
		{
			get{return tagSNArray.Length == 8;}
		}
		public int TagIDLength
		{
			// Gives the length in bits, so a 12-byte ID gives 96.
			get{return tagSNArray.Length * 8;}
		}
		public bool IsIDInit
		{
			get{return isTagIdInitialized;}
		}
		public DateTime LastSeen
		{
			get{return lastSeen;}
			set{lastSeen = value;}
		}
		public string ReaderName
		{
			get{return readerName;}
		}
		public string AntennaName
		{
			get{return antennaName;}
		}
		public byte[] RawTagID
		{
			get{return tagSNArray;}
		}
		public TagType TagType
		{
			get{return tagType;}
			set{tagType = value;}
		}
		public virtual string EpcURI
		{
			get
			{
				// Subclasses that carry an EPC URI override this; for every other tag the base
				// throws.
				throw new NotSupportedException("Not supported for this model.");
			}
		}
		internal void SetTagData(byte[] tagData)
		{
			// Null or empty data is rejected. Otherwise the bytes are copied, so later changes to
			// the caller's array don't alter the tag.
			if(tagData == null || tagData.Length == 0)
				throw new InternalErrorException("Invalid TagData");
			tagDataArray = new byte[tagData.Length];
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
	}
}
