using System;

namespace TelbeLix
{
	///<summary> Exception class which represents errors thrown by the API </summary>	
	public class ReaderException : System.ApplicationException
	{
		///<summary> Constructs a new ReaderException class with the specified detail message </summary>
		/// <param name="message"> The detail message </param>
		public ReaderException(string message) :
			base(message)
		{
		}
        ///<summary> Constructs a new ReaderException class with the specified detail message and, inner exceptions) </summary>
        /// <param name="message"> The detail message </param>
        /// <param name="inner">Represents inner exceptions </param>
        public ReaderException(string message, Exception inner)
            :base(message, inner)
        {

        }
	}
	///<summary> Exception class which represents error due to bad parameters </summary>	
	public class InvalidParameterException : ReaderException 
	{
		///<summary> Constructs a new InvalidParameterException class with the specified detail message </summary>
		/// <param name="desc">Error description which caused this exception</param> 
        public InvalidParameterException(string desc)
            : base(desc)
        {
        }
        ///<summary> Constructs a new InvalidParameterException class with the specified detail message and inner exceptions </summary>
        /// <param name="message">The detail message</param> 
        /// <param name="inner">Represents inner exceptions</param> 
        public InvalidParameterException(string message, Exception inner)
            : base(message, inner)
        {

        }
	}
	///<summary> Exception class which represents error in communication </summary>	
	public class CommunicationException : ReaderException 
	{
		///<summary> Constructs a new CommunicationException class with the specified detail message </summary>
		/// <param name="desc">Error description which caused this exception</param> 
        public CommunicationException(string desc)
            : base(desc)
        {
        }
        ///<summary>Constructs a new CommunicationException class with the specified detail message and inner exception</summary>
        ///<param name="message">Error description which caused this exception</param>
        ///<param name="inner">Inner exceptions</param>
        public CommunicationException(string message, Exception inner)
            : base(message, inner)
        {

        }
	}
	///<summary> Exception class which represents an internal error </summary>	
	public class InternalErrorException : ReaderException 
	{
		///<summary> Constructs a new InternalErrorException class with the specified detail message </summary>
		/// <param name="desc">Error description which caused this exception</param>   
        public InternalErrorException(string desc)
            : base(desc)
        {
        }
        ///<summary>Constructs a new InternalErrorException class with the specified detail message and inner exceptions</summary>
        ///<param name="message">Error description which caused this exception</param> 
        ///<param name="inner">Inner exceptions</param> 
        public InternalErrorException(string message, Exception inner)
            : base(message, inner)
        {

        }
	}
}
