using System;
using Symbol.Imaging;

namespace Symbol.Exceptions
{
    /// <summary>
    /// <para>Exception thrown when accessing unimplemented interface</para>
    /// </summary>
    public class UnimplementedFunctionException : Exception
    {
        /// <summary>
        /// Exception for unimplemented function
        /// </summary>
        /// <param name="sMessage">The exception message.</param>
        public UnimplementedFunctionException(string sMessage)
            : base(sMessage)
        {
        }
    }

    /// <summary>
    /// <para>Exception thrown when data layout is not as expected</para>
    /// </summary>
    public class WrongMarshalSizeException : Exception
    {
        /// <summary>
        /// Exception for wrong size
        /// </summary>
        /// <param name="sMessage">The exception message.</param>
        public WrongMarshalSizeException(string sMessage)
            : base(sMessage)
        {
        }
    }

    /// <summary>
    /// <para>Exception thrown when data operation failed</para>
    /// </summary>
    public class OperationFailureException : Exception
    {
        /// <summary>
        /// Result code stored as a plain int so both constructors, enum or raw code, keep the same
        /// value.
        /// </summary>
        private int m_nResults;

        /// <summary>
        /// Constructor for <see cref="OperationFailureException"/>
        /// </summary>
        /// <param name="sMessage">The message to pass.</param>
        /// <param name="resResults">The reason of the exception.</param>
        public OperationFailureException(string sMessage, Results resResults)
            : base(sMessage)
        {
            // The enum is cast to its numeric value, so Result returns the code regardless of
            // which constructor was used.
            m_nResults = (int)resResults;
        }

        /// <summary>
        /// Another constructor for <see cref="OperationFailureException"/>
        /// </summary>
        /// <param name="sMessage">The message to pass.</param>
        /// <param name="nResults">The reason of the exception.</param>
        public OperationFailureException(string sMessage, int nResults)
            : base(sMessage)
        {
            m_nResults = nResults;
        }   

        /// <summary>
        /// Gets the result code for the exception thrown
        /// </summary>
        public int Result
        {
            get { return m_nResults; }
        }
       
    }

    /// <summary>
    /// <para>Exception thrown when the API is used incorrectly</para>
    /// </summary>
    public class InvalidUsageException : Exception
    {
        /// <summary>
        /// <para>Constructor for InvalidUsageException</para>
        /// </summary>
        /// <param name="sMessage">The message to pass to caller</param>
        public InvalidUsageException(string sMessage)
            : base(sMessage)
        {
        }

        /// <summary>
        /// <para>Default constructor for InvalidUsageException</para>
        /// </summary>
        public InvalidUsageException()
        {
        }
    }

    /// <summary>
    /// <para>Exception thrown when data type is not as expected.</para>
    /// </summary>
    public class InvalidDataTypeException : InvalidUsageException
    {
        /// <summary>
        /// <para>Constructor for InvalidDataTypeException</para>
        /// </summary>
        /// <param name="sMessage">The message to pass to caller</param>
        public InvalidDataTypeException(string sMessage)
            : base(sMessage)
        {
        }

        /// <summary>
        /// <para>Default constructor for InvalidDataTypeException</para>
        /// </summary>
        public InvalidDataTypeException()
        {
        }
    }

    /// <summary>
    /// <para>Exception thrown when request is not as expected.</para>
    /// </summary>
    public class InvalidRequestException : InvalidUsageException
    {
        /// <summary>
        /// <para>Constructor for InvalidRequestException</para>
        /// </summary>
        /// <param name="sMessage">The message to pass to caller</param>
        public InvalidRequestException(string sMessage)
            : base(sMessage)
        {
        }

        /// <summary>
        /// <para>Default constructor for InvalidRequestException</para>
        /// </summary>
        public InvalidRequestException()
        {
        }
    }


    /// <summary>
    /// <para>Exception thrown when a wrong Indexer is being used. </para>
    /// </summary>
    public class InvalidIndexerException : InvalidUsageException
    {
        /// <summary>
        /// The constructor for the <see cref="InvalidIndexerException"/>.
        /// </summary>
        /// <param name="sMessage">The message that denotes the exception.</param>
        public InvalidIndexerException(string sMessage)
            :base(sMessage)
        {

        }

        /// <summary>
        /// <para>Default constructor for InvalidIndexerException</para>
        /// </summary>
        public InvalidIndexerException()
        {
        }
    }

    /// <summary>
    /// Exception that indicates that the recently commited settings, caused a status change.
    /// </summary>
    public class DebugModeException: Exception
    {
        /// <summary>
        /// Code passed by the thrower to describe the status change; it is returned unchanged by
        /// DebugResult.
        /// </summary>
        private int num;

        /// <summary>
        /// The constructor for the DebugModeException
        /// </summary>
        /// <param name="sMessage">The message that indicates there is a problem.</param>
        /// <param name="debugInfo">The code that indicates the kind of problem.</param>
        public DebugModeException(string sMessage,int debugInfo):base(sMessage)
        {
            this.num = debugInfo;
        }
        /// <summary>
        /// The property that indicates the code of the exception thrown.
        /// </summary>
        public int DebugResult
        {
            get { return num; }
        }
    }

    /// <summary>
    /// Exception that indicates that the recently commited settings, caused a
    /// status change as the enumerated value is not supported by the device.
    /// </summary>
    public class DebugModeUnsupportedEnumValue : DebugModeException
    {
        /// <summary>
        /// The constructor for the DebugModeUnsupportedEnumValue Exception
        /// </summary>
        /// <param name="sMessage">The message that indicates there is a problem.</param>
        /// <param name="debugInfo">The code that indicates the kind of problem.</param>
        public DebugModeUnsupportedEnumValue(string sMessage, int debugInfo)
            : base(sMessage, debugInfo)
        {
        }

    }
}
