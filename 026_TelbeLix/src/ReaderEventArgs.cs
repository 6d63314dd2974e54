using System;
namespace TelbeLix
{
	/// <summary>
	/// This class provides the event args required to notify the reader event raised from ReaderMgmtAPI
	/// </summary>
	public class ReaderEventArgs:EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the ReaderEventArgs class with the specified parameters.
		/// </summary>
		/// <param name="readerName">Name of the reader for which the event is occured.</param>
		public ReaderEventArgs(string readerName)
		{
			// A null reader name is stored as null and replaces the empty-string default.
			m_ReaderName = readerName;
		}

		string m_ReaderName = string.Empty;
		/// <summary>
		/// Gets the invoking reader name.
		/// </summary>
		public string ReaderName
		{
			get{return m_ReaderName;}
		}			
	}
}
