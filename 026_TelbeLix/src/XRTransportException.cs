using System;

namespace TelbeLix
{
    /// Class inherits the ApiException and represents the exceptions
    /// specific to transport modules in the assembly.
    
    internal class XRTransportException : ApiException
    {
        /// <summary>
        /// This field hides the private errcode in ApiException. The ErrorCode override below
        /// returns this field, so the code passed here is what callers see.
        /// </summary>
        private int errcode;
        
        // Constructor
        /// <param Name="message">Error description</param>
        public XRTransportException(string message) : base(message)
        {
        }


        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        public XRTransportException(string message, Exception e) : base(message, e)
        {
        }


        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="errCode">error code associated with the exception</param>
        public XRTransportException(string message, int errCode)
            : base(message)
        {
            // The code is not passed to the base class, so only this class's field holds it.
            errcode = errCode;
        }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="errCode">error code associated with the exception</param>
        /// <param Name="e">instance of Exception</param>
        public XRTransportException(string message, int errCode, Exception e)
            : base(message, e)
        {
            errcode = errCode;
        }


        ///This method returns the error code of the exception occured in reader
        
        public override int ErrorCode
        {
            get
            {
                return errcode;
            }
        }
    }
}
