using System;

namespace TelbeLix
{
    /// <summary>
    /// Exceptions related to MPR errors
    /// </summary>
    public class MPRException : Exception
    {
        /// <summary>
        /// Raw code from the device, kept alongside the message so callers can branch on it.
        /// </summary>
        private byte errorCode_;
        /// <summary>
        /// Values returned from the MPR.
        /// </summary>
        public byte ErrorCode
        {
            get { return errorCode_; }
        }
        //*********************************************************
        //*********************************************************
        // MPRException constructor
        //*********************************************************
        //*********************************************************
        public MPRException(String message, byte errorCode)
            : base(message)
        {
            errorCode_ = errorCode;
        }
    }
}
