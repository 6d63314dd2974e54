namespace Symbol.Imaging2
{
	/// <summary>Returned if a function is not valid in this context</summary>
	public class InvalidRequestException : InvalidUsageException
	{
		/// <summary>Default constructor</summary>
		internal InvalidRequestException() : base()
		{
		}

		/// <summary>Constructor that takes a message from you</summary>
		internal InvalidRequestException(string sMessage) : base(sMessage)
		{
		}
	}
}
