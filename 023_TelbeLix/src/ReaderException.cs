namespace TelbeLix
{
    using System;

    ///<summary>
    /// Base Exception class for all reader related exceptions
    ///</summary>
    public class ReaderException : System.ApplicationException
    {
        ///<summary>
        /// Initializes a new instance of the ReaderException class with a specified
        /// error message.
        /// </summary>
        ///<param name="message">The message that describes the error </param>
        public ReaderException(string message)
            : base(message)
        {
        }

        ///<summary>
        /// Initializes a new instance of the ReaderException class with a specified
        /// error message and a reference to the inner exception that is the cause of 
        /// this exception.
        /// </summary>
        ///<param name="message">The exception message.</param> 
        ///<param name="inner">The inner exception reference .</param>
        public ReaderException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    ///<summary>
    /// The exception that is thrown when if an invalid parameter is supplied to
    /// the method. 
    ///</summary>
    public class InvalidParameterException : ReaderException
    {
        ///<summary>
        /// Initializes a new instance of the InvalidParameterException class with a 
        /// specified error message.
        /// </summary>
        ///<param name="desc">The exception message.</param>
        public InvalidParameterException(string desc)
            : base(desc)
        {
        }

        ///<summary>
        /// Initializes a new instance of the InvalidParameterException class with a 
        /// error message and a specified reference to the inner exception that is the cause of 
        /// this exception.
        /// </summary>
        ///<param name="message">The exception message.</param>
        ///<param name="inner">The inner exception reference .</param>
        public InvalidParameterException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    ///<summary>
    /// The exception that is thrown when communication failure with the reader
    /// occurs
    ///</summary>
    public class CommunicationException : ReaderException
    {
        ///<summary>
        /// Initializes a new instance of the CommunicationException class with a specified
        /// error message.
        /// </summary>
        ///<param name="desc">The exception message.</param>
        public CommunicationException(string desc)
            : base(desc)
        {
        }

        ///<summary>
        /// Initializes a new instance of the CommunicationException class with a 
        /// specified error message and a specified reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        ///<param name="message">The exception message .</param>
        ///<param name="inner">The inner exception reference .</param>
        public CommunicationException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    ///<summary>
    /// The exception that is thrown when an Internal Error has occured
    ///</summary>
    public class InternalErrorException : ReaderException
    {
        ///<summary>
        /// Initializes a new instance of the InternalErrorException class with a specified
        /// error message.
        /// </summary>
        ///<param name="desc">The exception message.</param>
        public InternalErrorException(string desc)
            : base(desc)
        {
        }
        ///<summary>
        /// Initializes a new instance of the InternalErrorException class with a 
        /// specified error message and a specified reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        ///<param name="message">The exception message .</param>
        ///<param name="inner">The inner exception reference .</param>
        public InternalErrorException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    ///<summary>
    /// The exception that is thrown if the mentioned option/s are not implemented or supported.
    ///</summary>
    public class NotSupportedException : ReaderException
    {
        ///<summary>
        /// Initializes a new instance of the NotSupportedException class with a specified
        /// error message.
        /// </summary>
        ///<param name="desc">The exception message.</param>
        public NotSupportedException(string desc)
            : base(desc)
        {
        }

        ///<summary>
        /// Initializes a new instance of the NotSupportedException class with a 
        /// specified error message and a specified reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        ///<param name="message">The exception message .</param>
        ///<param name="inner">The inner exception reference .</param>
        public NotSupportedException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

}
