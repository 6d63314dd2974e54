/*
 * Carries one status string, fixed at construction, as event data that callers read through the
 * Message property.
 */
using System;

namespace TelbeLix
{
    internal class StringEventArgs : EventArgs
    {
        private string message;

        public StringEventArgs(string status)
        {
            this.message = status;
        }
        
       public string Message
	   {
		 get { return message; }
	   }
    }
}
