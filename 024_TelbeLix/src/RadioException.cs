/*
 * Wraps an inner exception as an ApiException without adding an error code.
 */
using System;

namespace TelbeLix
{
    class RadioException : ApiException
    {
        public RadioException(string message, Exception e)
            : base(message, e)
        {
        }

    }
}
