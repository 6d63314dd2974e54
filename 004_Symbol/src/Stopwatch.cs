/*
 * Measures elapsed wall-clock time between start and stop by subtracting two DateTime.Now
 * readings.
 */
using System;

namespace Symbol
{
	/// <summary>
	/// Summary description for Stopwatch.
	/// </summary>
	public class Stopwatch
	{
        DateTime dt;

        public void start()
        {
            dt = DateTime.Now;
        }

        /// <summary>
        /// Does not reset the start time, so repeated calls measure from the same start.
        /// </summary>
        public TimeSpan stop()
        {
            DateTime dtStop = DateTime.Now;
            TimeSpan sp = dtStop - dt; 
            return(sp);
        }
	}
}
