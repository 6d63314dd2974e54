namespace Symbol.Sensor
{
    using System;


    /// <summary>
    /// Failure returned by operations.
    /// </summary>
    public class OperationFailureException : ApplicationException
    {
        /// <summary>
        /// Holds the raw native code, or a Results value cast to uint, so callers can compare it
        /// against native codes directly.
        /// </summary>
        private uint pResult;

        /// <summary>
        /// Gets the internal results value returned.
        /// </summary>
        public uint Result
        {
            get
            {
                return pResult;
            }
        }

        /// <summary>
        /// The constructor to indicate failures for the API.
        /// </summary>
        internal OperationFailureException(string message, Results resultCode)
            : base(message)
        {
            // The enum value is stored as its unsigned number so both constructors expose one
            // representation through Result.
            pResult = (uint)resultCode;
        }

        /// <summary>
        ///  The constructor to indicate failures for the native API .
        /// </summary>
        internal OperationFailureException(string message, uint resultCode)
            : base(message)
        {
            pResult = resultCode;
        }
    }
}
