using System;

namespace Symbol.IO
{
    /// <summary>
    /// Occurs when an I/O operation fails.
    /// </summary>
    public class OperationFailureException : Exception
    {
        /// <summary>
        /// Holds the operation's result code, so callers can branch on the failure kind without
        /// parsing the localized message.
        /// </summary>
        private IOResults m_Results;
    	/// <summary>
        /// Occurs when an I/O operation fails.
        /// </summary>
        internal OperationFailureException(string sMessage, IOResults resResults)
            : base(sMessage)
        {
            // The code is fixed at construction and never changes afterwards.
            this.m_Results = resResults;
        }

        /// <summary>
        /// Get the results.
        /// </summary>
        public IOResults Result
        {
            get { return m_Results; }
        }
    }
}
