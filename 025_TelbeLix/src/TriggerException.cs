using System;

namespace TelbeLix
{
    /// <summary>
    /// Defines an expcetion to report about trigger events and miss-operation.
    /// </summary>
    internal class TriggerException : Exception
    {
        /// <summary>
        /// The error code associated with this exception
        /// </summary>
        private int errorCode;

        /// <summary>
        /// Constructs a TriggerException.
        /// </summary>
        /// <param name="message">The specific message associated with this exception.</param>
        public TriggerException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Constructs a TriggerException.
        /// </summary>
        /// <param name="message">The specific message associated with this exception.</param>
        /// <param name="innerException">An additional inner exception that helps explain the real problem.</param>
        public TriggerException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructs a TriggerException.
        /// </summary>
        /// <param name="message">The specific message associated with this exception.</param>
        /// <param name="errorCode">An error code assocaited with this exception.</param>
        public TriggerException(string message, int errorCode)
            : base(message)
        {
            // Constructors without a code leave this field at zero, so zero cannot distinguish an
            // explicit code of zero from no code.
            this.errorCode = errorCode;
        }

        /// <summary>
        /// Constructs a TriggerException.
        /// </summary>
        /// <param name="message">The specific message associated with this exception.</param>
        /// <param name="errorCode">An error code assocaited with this exception.</param>
        /// <param name="innerException">An additional inner exception that helps explain the real problem.</param>
        public TriggerException(string message, int errorCode, Exception innerException) 
            : base(message, innerException)
        {
            // The inner exception goes to the base class while the code is kept here, so both
            // travel together.
            this.errorCode = errorCode;
        }
    }
}
