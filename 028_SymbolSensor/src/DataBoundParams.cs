/*
 * Holds the minimum and maximum values a sensor reports. It is read-only to callers and is built
 * only inside the library.
 */
using System;

namespace Symbol.Sensor
{
    public class DataBoundParams
    {
        private Int32 min;
        private Int32 max;

		internal DataBoundParams(Int32 minValue, Int32 maxValue)
        {
            min = minValue;
            max = maxValue;
        }

        public Int32 Min
        {
            get { return min; }
        }

        public Int32 Max
        {
            get { return max; }
        }
    }
}
