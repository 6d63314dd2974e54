/*
 * Holds tag reads and groups them for event reporting. Tag is a mutable record of one read: its id
 * as text and bytes, type, count, source, timestamps and two deletion flags. TagList indexes Tag
 * objects by TagId in a Hashtable. EventList pairs an event type with one TagList and enumerates
 * that list's tags, so AddTagList must be called before enumerating.
 */
using System;
using System.Collections;

namespace TelbeLix
{
	internal class Tag
	{
		private string tagId;
		
		
		
		private string tagType;
		
		private int readCount;
		private DateTime? timestamp;
		private int tagSourcePort;
		
		private string tagSource;
		
		private int tagLength;
		private DateTime? lastReportTime;
		/// <summary>
		/// Set to the local time when the Tag is constructed, unless a caller overwrites it.
		/// </summary>
		private DateTime serverTime = DateTime.Now;
		private bool deletePending; 
		private bool deleted;
		
		public bool Deleted
		{
			get{return this.deleted;}
			set{this.deleted = value;}
		}

		public bool IsDeletePending
		{
			get{
				return this.deletePending;
			} 
			
			set{
				this.deletePending = value;
			}
		}

		public DateTime? LastReportTime{
			get { return lastReportTime;}
			set { this.lastReportTime = value;}
			
		}

		public DateTime ServerTime
		{
			get{ return serverTime;}
			set{ this.serverTime = value;}
			
		}
		
		
		public string TagId
		{
			get {
				return this.tagId;
			}
			
			set {
				this.tagId = value;
			}
		}

		

		public string TagType
		{
			get {
				return this.tagType;
			}
			
			set {
				this.tagType = value;
			}
		}

		
		public int ReadCount
		{
			get {
				return this.readCount;
			}
			
			set {
				this.readCount = value;
			}
		}

		public DateTime? Timestamp
		{
			get {
				return this.timestamp;
			}
			set {
				this.timestamp = value;
			}
		}

		public int TagSourcePort
		{
			get {
				return this.tagSourcePort;
			}
			set {
				this.tagSourcePort = value;
			}
		}

		
		public string TagSource
		{
			get {
				return this.tagSource;
			}
			
			set {
				this.tagSource = value;
			}
		}

		public int TagLength
		{
			get {
				return this.tagLength;
			}
			
			set {
				this.tagLength = value;
			}
		}

		byte[] tagIdBytes = null;
		public byte[] TagIdBytes
		{
			get
			{
				return tagIdBytes;
			}
			set {
				this.tagIdBytes = value;
			}
		}

	}

	internal class EventList: IEnumerable
	{
		
		private TagEventType eventType;
		
		private TagList tags;
		
		public EventList(TagEventType eventType){
			this.eventType = eventType;
			
		}
		
		/// <summary>
		/// Replaces any earlier list; the same TagList object is kept, so later changes to it show
		/// up here.
		/// </summary>
		public void AddTagList(TagList tags){
			
			this.tags = tags;
		}

		/// <summary>
		/// If AddTagList was never called, tags is null and this throws NullReferenceException.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator(){
			
			return tags.GetEnumerator();
		}
	}

	internal class TagList: IEnumerable
	{
		private Hashtable tags = new Hashtable();
		
		public int Count 
		{
			get
			{
				return tags.Count;
			}
		}
		
		public void Add(Tag tag)
		{
			// Hashtable.Add throws ArgumentException for a TagId already present and
			// ArgumentNullException for a null TagId.
			tags.Add(tag.TagId, tag);
		}
		
		public object GetTag(string tagId)
		{
			// Returns null when no tag has this id; callers cast the result to Tag.
			return tags[tagId];
		}

		public bool Contains(string id)
		{
			return tags.Contains(id);
		}

		public void clear()
		{
			tags.Clear();
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Yields only the Tag values, in hash order rather than insertion order.
			return tags.Values.GetEnumerator();
		}
	}
}
