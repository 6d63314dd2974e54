using System;

namespace Symbol.Imaging2
{
	/// <summary>Exception for all invalid usages of the SDK</summary>
	public class InvalidUsageException : Exception
	{
		/// <summary>Default constructor</summary>
		internal InvalidUsageException() : base()
		{
		}

		/// <summary>Constructor that takes a message from you</summary>
		internal InvalidUsageException(string sMessage) : base(sMessage)
		{
		}
	}
}
