/*
 * Holds a buffer size and a notify threshold as plain values, each defaulting to 1. It is used
 * both as Buffering's cache and as the copy exchanged with callers.
 */
using System;

namespace Symbol.Sensor
{
    public class BufferingParams
    {
        private UInt32 bufferSize = 1;
        private UInt32 notifyThreshold = 1;

        /// <summary>
        /// No checks here; Buffering.Set enforces that both values are at least 1 and that the
        /// threshold does not exceed the buffer.
        /// </summary>
        public BufferingParams(UInt32 bufferSize, UInt32 notifyThreshold)
        {
            BufferSize = bufferSize;
            NotifyThreshold = notifyThreshold;
        }

		internal BufferingParams() {}

        public UInt32 BufferSize
        {
            get { return bufferSize; }
            set { bufferSize = value; }
        }

        public UInt32 NotifyThreshold
        {
            get { return notifyThreshold; }
            set { notifyThreshold = value; }
        }
    }
}
