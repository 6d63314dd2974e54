/*
 * Holds a low and a high threshold value that callers can edit. Threshold.Get creates it, and
 * Threshold.Set reads it.
 */
using System;

namespace Symbol.Sensor
{
    public class ThresholdParams
    {
        private Int32 low;
        private Int32 high;

        /// <summary>
        /// No ordering check here; Threshold.Set decides the write order from the values given.
        /// </summary>
        public ThresholdParams(Int32 low, Int32 high)
        {
            Low = low;
            High = high;
        }

        public Int32 Low
        {
            get { return low; }
            set { low = value; }
        }

        public Int32 High
        {
            get { return high; }
            set { high = value; }
        }
    }
}
