/*
 * Keeps the state shared by the tag types a reader returns. The constructor takes a private copy
 * of the ID, SetTagData later stores a copy of access data, and the internal setters record the
 * reader and antenna names. Everything else is read through the IRFIDTag properties, of which only
 * LastSeen, TagType and AccessStatus can also be set.
 */
using System;

namespace TelbeLix
{
	/// <summary>
	/// Common part of the tags the reader returns: the ID, the data read, where and when the tag was seen,
	/// and the radio readings of the reply (channel, phase, RSSI, range).
	/// </summary>
	internal abstract class TagBase : IRFIDTag
	{
		/// <summary>
		/// Starts at 12 bytes; the constructor replaces it with the given ID's length, and a null
		/// ID leaves it at 12.
		/// </summary>
		protected int snLengthInBytes = 12;
		protected DateTime lastSeen;
		protected byte[] tagDataArray;
		protected byte[] tagSNArray;
		protected TagType tagType;
		protected bool isTagIdInitialized = false;
		protected bool lockable = false;
		protected int maxDataLength = 0;
		protected int minDataLength = 0;
		protected bool canRead = true;
		protected bool canWrite = true;
		protected bool isProprietary = false;
		protected bool isISO15693_2Compliant = false;
		protected bool isISO15693_3Compliant = false;
		protected bool isISO14443_TypeACompliant = false;
		protected bool supportsAnticollision = false;
		protected byte readPageSize = 2;
		protected byte writePageSize = 2;
		protected string vendorName = string.Empty;
		protected string description = string.Empty;
		protected bool isEPCComplaint = true;
		protected string readerName = string.Empty;
		protected string antennaName = string.Empty;
		protected ulong accessStatus = 0x0;
		protected ushort channel_;
		protected double phase_;
		protected Range range_;
		protected ushort rssi_;

		public TagBase(byte[] tagSN)
		{
			// With a null ID no array is made and tagSNArray stays null.
			if (tagSN != null)
			{
				snLengthInBytes = tagSN.Length;
				tagSNArray = new byte[tagSN.Length];
				// The bytes are copied, so later changes to the caller's array do not reach the
				// tag.
				Array.Copy(tagSN, tagSNArray, tagSN.Length);
			}
		}

		#region IRFIDTag Members
		public ushort Channel
		{
			get { return channel_; }
		}
		public double Phase
		{
			get { return phase_; }
		}
		public Range TagRange
		{
			get { return range_; }
		}
		public ushort RSSI
		{
			get { return rssi_; }
		}
		public byte[] TagData
		{
			get { return tagDataArray; }
		}
		public byte[] TagID
		{
			get { return tagSNArray; }
		}
		public byte ReadPageSize
		{
			get { return readPageSize; }
		}
		public byte WritePageSize
		{
			get { return writePageSize; }
		}
		public bool IsEPC96TagID
		{
			// The counts in these names are bits: 12 bytes is 96 bits and 8 bytes is 64 bits.
			get { return tagSNArray.Length == 12; }
		}
		public bool IsEPC64TagID
		{
			get { return tagSNArray.Length == 8; }
		}
		public int TagIDLength
		{
			// The length is in bits, for example a 12-byte ID gives 96.
			get { return tagSNArray.Length * 8; }
		}
		public bool IsIDInit
		{
			get { return isTagIdInitialized; }
		}
		public DateTime LastSeen
		{
			get { return lastSeen; }
			set { lastSeen = value; }
		}
		public string ReaderName
		{
			get { return readerName; }
		}
		public string AntennaName
		{
			get { return antennaName; }
		}
		public byte[] RawTagID
		{
			// Returns the same stored array as TagID.
			get { return tagSNArray; }
		}
		public TagType TagType
		{
			get { return tagType; }
			set { tagType = value; }
		}
		public ulong AccessStatus
		{
			get { return accessStatus; }
			set { accessStatus = value; }
		}
		public virtual string EpcURI
		{
			// Here the base class always throws; a derived class gets a value only by overriding
			// it.
			get { throw new NotSupportedException("Not supported for this model."); }
		}
		#endregion

		/// <summary>
		/// Keeps a copy of the data an access returned; a write, lock or kill returns none.
		/// </summary>
		internal void SetTagData(byte[] tagData)
		{
			if (tagData == null)
				throw new InternalErrorException("Invalid TagData");
			// A new array is made on each call, so an array handed out earlier by TagData keeps
			// its old contents, and an empty input gives an empty array.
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
	}
}
