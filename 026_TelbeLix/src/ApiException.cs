using System;

namespace TelbeLix
{
    /// API Exception Class is the base class for exceptions in api 
    

    internal class ApiException : ApplicationException
    {
        private int errcode;
        private int severity;

        /// <summary>
        /// Only this constructor does not log. Every constructor that takes a message writes it to
        /// the error log at construction time.
        /// </summary>
        public ApiException()
        {
        }
        
        ///This method returns the Exception with the specified message
        /// <param Name="message">Error description</param>
        public ApiException(string message) : base(message)
        {
            Logger.GetInstance().Error(message);
        }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="errcode">error code associated with the exception</param>
        public ApiException(string message, int errcode) : base(message)
        {
            this.errcode = errcode;
            Logger.GetInstance().Error(message);
        }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="e">instance of Exception</param>
        public ApiException(string message, Exception e) : base(message, e)
        {
            Logger.GetInstance().Error(message);
        }

        // Constructor
        /// <param Name="message">Error description</param>
        /// <param Name="severity">severity associated with the exception</param>
        /// <param Name="e">instance of Exception</param>
        public ApiException(string message, int severity, Exception e) : base(message, e)
        {
            // The severity is stored but nothing in this class reads it.
            this.severity = severity;
            Logger.GetInstance().Error(message);
        }

        ///This method returns the error code of the exception
        public virtual int ErrorCode
        {
            get
            {
                return errcode;
            }

        }
    }
}
