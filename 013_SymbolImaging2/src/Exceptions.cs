using System;
namespace Symbol.Imaging2
{
	/// <summary>
	/// Will be thrown if an unimplemented function is accessed
	/// </summary>
	public class UnimplementedFunctionException : Exception
	{
		/// <summary>
		/// All constructors in this file are internal, so only this assembly creates these
		/// exceptions and applications can only catch them.
		/// </summary>
		internal  UnimplementedFunctionException (string sMessage): base(sMessage)
		{
		}
	}
	/// <summary>
	/// Will be thrown if the structure is does match with the one defined in the native drivers 
	/// </summary>
	public class WrongMarshalSizeException : Exception
	{
		internal WrongMarshalSizeException (string sMessage): base(sMessage)
		{
		}
	}
	/// <summary>
	/// Will be thrown if the operation fails
	/// </summary>
	public class OperationFailureException : Exception
	{
		private int m_nResults;

		internal OperationFailureException (string sMessage, IMGResults resResults): base(sMessage)
		{
			// The enum is stored as int, so compare Result with (int)IMGResults values.
			m_nResults = (int) resResults;
		}
		/// <summary>
		/// Takes a raw code for results that are not passed as IMGResults.
		/// </summary>
		internal OperationFailureException (string sMessage, int nResults): base(sMessage)
		{
			m_nResults = nResults;
		}
		/// <summary>
		/// Returns error code of the operation
		/// </summary>
		/// <see cref="Symbol.Imaging2.IMGResults"/>
		public int Result
		{
			get
			{
				return m_nResults;
			}
		}


	}

	/// <summary>
	/// Will be thrown if the invalid usage of the API is attempted
	/// </summary>
	public class InvalidUsageException : Exception
	{
		internal InvalidUsageException()  {}
		internal InvalidUsageException (string sMessage): base(sMessage)
		{
		}
	}

	/// <summary>
	/// Will be thrown if the user attempts to set the incorrect data type to a property
	/// </summary>
	public class InvalidDataTypeException : InvalidUsageException
	{
		/// <summary>
		/// Derives from InvalidUsageException, so a catch for that type also catches this class and
		/// the two below.
		/// </summary>
		internal InvalidDataTypeException()  {}
		internal InvalidDataTypeException (string sMessage): base(sMessage)
		{
		}
	}
	/// <summary>
	/// Will be thrown if the invalid setting is done to the property
	/// </summary>
	public class InvalidRequestException : InvalidUsageException
	{
		internal InvalidRequestException()  {}
		internal InvalidRequestException (string sMessage): base(sMessage)
		{
		}
	}
	/// <summary>
	/// Will be thrown if the invalid indexer is used to get / set the property
	/// </summary>
	public class InvalidIndexerException : InvalidUsageException
	{
		internal InvalidIndexerException()  {}
		internal InvalidIndexerException (string sMessage): base(sMessage)
		{
		}
	}

 
	/// <summary>
	/// Will be thrown if the error is generated in the Debug mode of the driver
	/// </summary>
	public class DebugModeException : Exception
	{
		int num;
		/// <summary>
		/// debugInfo is kept unchanged and exposed as DebugResult.
		/// </summary>
		internal DebugModeException (string sMessage, int debugInfo): base(sMessage)
		{
			num = debugInfo;
		}
		/// <summary>
		/// Returns the Debug result value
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
	/// Will be thrown if the invalid value is specified for the Debug levels while setting debug parameters
	/// </summary>
	public class DebugModeUnsupportedEnumValue : DebugModeException
	{
		/// <summary>
		/// A catch for DebugModeException also catches this type.
		/// </summary>
		internal DebugModeUnsupportedEnumValue(string sMessage, int debugInfo): base(sMessage,debugInfo)
		{
		}
	}
}
