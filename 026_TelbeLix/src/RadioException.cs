using System;


namespace TelbeLix
{
    /// Class inherits the ApiException and represents the 
    /// exceptions related to the radio
    ///
    internal class RadioException : ApiException
    {
        /// Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        public RadioException(string message, System.Exception e): base(message, e)
        {
        }
    }
}
