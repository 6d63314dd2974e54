using System;

namespace Symbol.Exceptions
{
	/// <summary>
	/// Exception for currently unsupported functions.
	/// </summary>
	/// <remarks>
	/// It is possible that currently unsupported functions will be supported in the future.
	/// </remarks>
	public class UnimplementedFunctionException : Exception
	{
		/// <summary>
		/// Contructor, accepts message string.
		/// </summary>
		public UnimplementedFunctionException(string sMessage) : base(sMessage)
		{
		}
	}


	/// <summary>
	/// Exception thrown when wrong <see cref="GetMarshalSize()" /> has been called.
	/// </summary>
	public class WrongMarshalSizeException : Exception
	{
		/// <summary>
		/// Contructor, accepts message string.
		/// </summary>
		public WrongMarshalSizeException(string sMessage) : base(sMessage)
		{
		}
	}


	/// <summary>
	/// Exception thrown when barcode library function fails.
	/// </summary>
	public class OperationFailureException : Exception
	{
		private int m_nResults;

		/// <summary>
		/// Contructor, accepts message string and <see cref="Results" /> enum value.
		/// </summary>
		public OperationFailureException(string sMessage, Results resResults) : base(sMessage)
		{
			// Stored as an int, so that native codes with no Results member can still be reported
			// through the other constructor.
			m_nResults = (int)resResults;
		}


		/// <summary>
		/// Contructor, accepts message string and a plainn integer error value.
		/// </summary>
		public OperationFailureException(string sMessage, int nResults) : base(sMessage)
		{
			// Used when the native error code may not map onto a Results value.
			m_nResults = nResults;
		}


		/// <summary>
		/// Gets Results enum integer value for detecting error type.
		/// </summary>
		public int Result 
		{
			get 
			{
				return m_nResults;
			} //get
		}
	}


	/// <summary>
	/// Base class for all invalid usage exceptions. Thrown when a fatal flaw in application programing has been detected.
	/// This is an internal mechanism used to track application defects during debugging. No exceptions or error 
	/// handling has to be provided by the customer applications.
	/// </summary>
	public class InvalidUsageException : Exception
	{
		/// <summary>
		/// Constructor, empty version.
		/// </summary>
		public InvalidUsageException()
		{
		}


		/// <summary>
		/// Constructor, accepts message string.
		/// </summary>
		public InvalidUsageException(string sMessage)
			:base(sMessage)
		{
		}
	}


	/// <summary>
	/// Class identifies errors related to wrong data type. 
	/// </summary>
	public class InvalidDataTypeException : InvalidUsageException
	{
		/// <summary>
		/// Constructor, empty version.
		/// </summary>
		public InvalidDataTypeException()
		{
		}


		/// <summary>
		/// Constructor, accepts message string.
		/// </summary>
		public InvalidDataTypeException(string sMessage)
			:base(sMessage)
		{
		}
	}


	/// <summary>
	/// Thrown when user supplied invalid request to the barcode library.
	/// </summary>
	public class InvalidRequestException : InvalidUsageException
	{
		/// <summary>
		/// Constructor, empty version.
		/// </summary>
		public InvalidRequestException()
		{
		}


		/// <summary>
		/// Constructor, accepts message string.
		/// </summary>
		public InvalidRequestException(string sMessage)
			:base(sMessage)
		{
		}
	}


	/// <summary>
	/// Thrown when user  makes inappropriate access to an indexer.
	/// </summary>
	public class InvalidIndexerException : InvalidUsageException
	{
		/// <summary>
		/// Constructor, empty version.
		/// </summary>
		public InvalidIndexerException()
		{ 
		}


		/// <summary>
		/// Constructor, accepts message string.
		/// </summary>
		public InvalidIndexerException(string sMessage)
			:base(sMessage)
		{ 
		}
	}


	/// <summary>
	/// Exception thrown when functionality has been requested in debug mode.
	/// </summary>
	public class DebugModeException : Exception
	{
		private int num;
		
		/// <summary>
		/// Constructor. Takes in debug message and debug data 
		/// </summary>
		public DebugModeException(string sMessage, int debugInfo)
			:base(sMessage)
		{
			// The number is stored without interpretation; its meaning depends on the code that
			// raises the exception.
			num = debugInfo;
		}


		/// <summary>
		/// Read only property returning debugInfo object
		/// </summary>
		public int DebugResult
		{
			get
			{
				return num;
			}
		}
	}


	/// <summary>
	/// Exception to identify that unsupported enum has passed to the function
	/// during debug cycle.
	/// </summary>
	public class DebugModeUnsupportedEnumValue : DebugModeException
	{
		/// <summary>
		/// Constructor. Takes in debug message and debug data. 
		/// </summary>
		public DebugModeUnsupportedEnumValue(string sMessage, int debugInfo)
			:base(sMessage, debugInfo)
		{
		}
	}
}
