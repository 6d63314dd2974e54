/*
 * Defines the exception for unsupported reader requests, holding a message and optionally the
 * inner exception that caused it.
 */
namespace TelbeLix
{
	public class NotSupportedException : ReaderException
	{
		public NotSupportedException(string desc) : base(desc) {}	
		public NotSupportedException(string message, System.Exception inner) : base(message, inner) {}
	}
}
