/*
 * An internal ApplicationException subclass whose constructors pass a message, and optionally an
 * inner exception, straight to the base.
 */
using System;

namespace TelbeLix
{
	class TransportException: ApplicationException
	{
		public TransportException(string desc) : base (desc) {}
		public TransportException(string message, Exception inner) : base(message, inner) { }
	}
}
