namespace TelbeLix
{
	/// <summary>
	/// This class provides the event args required to notify the tag event raised from ReaderMgmtAPI 
	/// </summary>
	public class TagEventArgs: ReaderEventArgs
	{
		
		/// <summary>
		/// Initializes a new TagEventArgs instance with the reader name and the tags.
		/// </summary>
		/// <param name="readerName">Reader name in which the event raised.</param>
		/// <param name="tags">Matched or newly discovered Tags</param>
		public TagEventArgs(string readerName, IRFIDTag[] tags): base(readerName)
		{
			// The array is kept by reference, so changes made by the sender or a handler are
			// visible to everyone holding it.
			m_Tags = tags;
		}
		private IRFIDTag[] m_Tags;
		/// <summary>
		/// Returns the Matched or newly discovered Tags
		/// </summary>
		public IRFIDTag[] Tags
		{
			get{return m_Tags;}
		}
	}
}
