/*
 * Reports transport failures as an ApiException, with or without an inner exception, and with an
 * optional integer code returned by ErrorCode.
 */
using System;

namespace TelbeLix
{
    class XRTransportException : ApiException
    {
        private int errcode;

        /// <summary>
        /// Constructors without errCode leave errcode at 0, so ErrorCode returns 0.
        /// </summary>
        public XRTransportException(String message)
            : base(message)
        {
        }

        public XRTransportException(String message, Exception e)
            : base(message, e)
        {
        }

        public XRTransportException(String message, int errCode)
            : base(message)
        {
            this.errcode = errCode;
        }

        /// <summary>
        /// The code comes before the exception here, unlike the mode exceptions' order.
        /// </summary>
        public XRTransportException(String message, int errCode, Exception e)
            : base(message, e)
        {
            this.errcode = errCode;
        }
       
        public override int ErrorCode
        {
            get { return errcode; }
        }
    }
}
