namespace Symbol.Imaging2
{
	/// <summary>Returned when a bad variant is given to a variant representing getter or setter</summary>
	public class InvalidDataTypeException : InvalidUsageException
	{
		/// <summary>Default constructor</summary>
		internal InvalidDataTypeException() : base()
		{
		}

		/// <summary>Constructor that takes a message from you</summary>
		internal InvalidDataTypeException(string sMessage) : base(sMessage)
		{
		}
	}
}
