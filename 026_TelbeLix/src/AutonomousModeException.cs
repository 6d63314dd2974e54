using System;

namespace TelbeLix
{
    /// Class inherits the ApiException and represents the exceptions
    /// specific to Autonomous Mode Settings 
    
    internal class AutonomousModeException : ApiException
    {
        /// <summary>
        /// The errcode is stored, and ErrorCode returns this code.
        /// </summary>
        private int errcode;

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        public AutonomousModeException(string message, Exception e)
            : base(message, e)
        { }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        /// <param Name="errcode">error code associated with the exception</param>
        public AutonomousModeException(string message, Exception e, int errcode)
             : base(message, e)
        {
            this.errcode = errcode;
        }

        public override int ErrorCode
        {
            get { return errcode; }
        }
    }

    /// Class inherits the ApiException and represents the exceptions
    /// specific to On Demand Mode Settings 
    
    internal class OnDemandModeException : ApiException
    {
        /// <summary>
        /// As with AutonomousModeException, ErrorCode returns this stored code.
        /// </summary>
        private int errcode;

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        public OnDemandModeException(string message, Exception e)
            : base(message, e)
        { }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        /// <param Name="errcode">error code associated with the exception</param>
        public OnDemandModeException(string message, Exception e, int errcode)
             : base(message, e)
        {
            this.errcode = errcode;
        }

        public override int ErrorCode
        {
            get { return errcode; }
        }
    }
}
