using System;

namespace Symbol.Exceptions
{
	/// <summary>
	/// Calls to a function that is unimplmented will result in this exception if
	/// it does not fail ( return value FAILURE ).
	/// </summary>
	public class UnimplementedFunctionException : Exception
	{
		///<summary>
		///The constructor for UnimplementedFunctionException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
	    public UnimplementedFunctionException(string sMessage) : base(sMessage)
	    {
	        // intentionally left blank
	    }
	}

	/// <summary>
	/// Mashalling errors will result in this exception if the communication
	/// has not failed, has not timed out, and has completed normally.
	/// </summary>
	public class WrongMarshalSizeException : Exception
	{
		///<summary>
		///The constructor for WrongMarshalSizeException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		public WrongMarshalSizeException(string sMessage) : base(sMessage)
		{
			// intentionally left blank
		}
	}

	/// <summary>
	/// Calls to a function that is not legal for the context of the function
	/// will result in an operation failure exception.  Calling any property that is not
	/// supported by the reader will throw this exception.
	/// </summary>
	public class OperationFailureException : Exception
	{

		///<summary>
		///The constructor for OperationFailureException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>
		///<param name="resResults">
		///Result code indicating why the operation failed.
		///</param>  
		public OperationFailureException(string sMessage,
			Results resResults) : base(sMessage)
		{
			// The Results value is stored as its underlying integer, so both constructors expose
			// the code through the same int Result.
			this.m_nResults = (int) resResults;
		}

		///<summary>
		///The constructor for OperationFailureException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>
		///<param name="nResults">
		///Result code indicating why the operation failed.
		///</param>  
		public OperationFailureException(string sMessage, 
			int nResults) : base(sMessage)
		{
			// Takes a raw integer code, for codes that come back as plain numbers rather than as
			// Results values.
			this.m_nResults = nResults;
		}

		/// <summary>
		/// Both constructors overwrite this field, so the initial zero is never seen through
		/// Result.
		/// </summary>
		private int m_nResults = 0;

		///<summary>
		///The Result property will return the error code passed into the constructor (if any).
		///</summary> 
		public int Result
		{
			get
			{
				// Returns the code exactly as it was passed in. Equal numbers from the two
				// constructors cannot be told apart.
				return this.m_nResults;
			}
		}

	}

	/// <summary>
	/// Misuse of the framework will result in this exception. This exception is meant to be extended.
	/// </summary>
	public class InvalidUsageException : Exception
	{
		///<summary>
		///The constructor for InvalidUsageException.
		///</summary>
		///<returns>
		///An exception.
		///</returns>  
		public InvalidUsageException()
		{
			// empty
		}
		///<summary>
		///The constructor for InvalidUsageException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		public InvalidUsageException(string sMessage) : base(sMessage)
		{
			// empty
		}
	}

	/// <summary>
	/// Errors resulting from data metric errors will result in this exception.
	/// </summary>
	public class InvalidDataTypeException : InvalidUsageException
	{
		///<summary>
		///The constructor for InvalidDataTypeException.
		///</summary>
		///<returns>
		///An exception.
		///</returns>  
		public InvalidDataTypeException()
		{
			// empty
		}
		///<summary>
		///The constructor for InvalidDataTypeException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		public InvalidDataTypeException(string sMessage) : base(sMessage)
		{
			// empty
		}
	}

	/// <summary>
	/// Attempts to call methods which the developer program does not have
	/// the permission(s) to call, will result in this exception.
	/// </summary>
	public class InvalidRequestException : InvalidUsageException
	{
		///<summary>
		///The constructor for InvalidRequestException.
		///</summary>
		///<returns>
		///An exception.
		///</returns>  
		public InvalidRequestException()
		{
			// empty
		}
		///<summary>
		///The constructor for InvalidRequestException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		public InvalidRequestException(string sMessage) : base(sMessage)
		{
			// empty
		}
	}

	/// <summary>
	/// Attempts to use values out side the specified range for an indexed variable
	/// will result in this exception.
	/// </summary>
	public class InvalidIndexerException : InvalidUsageException
	{
		///<summary>
		///The constructor for InvalidIndexerException.
		///</summary>
		///<returns>
		///An exception.
		///</returns>  
		public InvalidIndexerException()
		{
			// empty
		}
		///<summary>
		///The constructor for InvalidIndexerException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		public InvalidIndexerException(string sMessage) : base(sMessage)
		{
			// empty
		}
	}

	/// <summary>
	/// Errors that are encoun-tered during the debugging process,
	/// will result in this exception.
	/// </summary>
	public class DebugModeException : Exception
	{
		///<summary>
		///The constructor for DebugModeException.
		///</summary>
		///<returns>
		///An exception.
		///</returns> 
		///<param name="sMessage">
		///Text description on the exception.
		///</param>  
		///<param name="debugInfo">
		///Result code indicating why the operation failed.
		///</param>	
		public DebugModeException(string sMessage, int debugInfo) : base(sMessage)
		{
			// Keeps the caller's diagnostic code next to the message so that handlers can branch
			// on the number.
			num = debugInfo;
		}

		/// <summary>
		/// Set only by the constructor, so the value stays fixed for the life of the exception.
		/// </summary>
		private int num;
		///<summary>
		///The DebugResult property will return the error codes passed into the constructor (if any).
		///</summary>	
		public int DebugResult
		{
			get
			{
				// Returns the code given at construction, unchanged.
				return num;
			}
		}
		
	}
}
