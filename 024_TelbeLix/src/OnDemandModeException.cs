using System;

namespace TelbeLix
{
    /// <summary>
    /// Wraps a lower-level exception as an ApiException, optionally carrying an integer error code
    /// that ErrorCode exposes to callers.
    /// </summary>
    class OnDemandModeException : ApiException
    {
        private int errcode;

        /// <summary>
        /// Without a code, errcode stays 0, so ErrorCode reports 0.
        /// </summary>
        public OnDemandModeException(string message, Exception e)
            : base(message, e)
        {
        }


        public OnDemandModeException(String message, Exception e, int errcode)
            : base(message, e)
        {
            this.errcode = errcode;
        }

        public override int ErrorCode
        {
            get { return errcode; }
        }
    }
}
