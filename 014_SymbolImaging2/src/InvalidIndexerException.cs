namespace Symbol.Imaging2
{
	/// <summary>Returned when a bad name or index is used</summary>
	public class InvalidIndexerException : InvalidUsageException
	{
		/// <summary>Default constructor</summary>
		internal InvalidIndexerException() : base()
		{
		}

		/// <summary>Constructor that takes a message from you</summary>
		internal InvalidIndexerException(string sMessage) : base(sMessage)
		{
		}
	}
}
