/*
 * Measures wall-clock time from start to each later stop call.
 */
using System;

namespace Symbol
{
	public class Stopwatch
	{
		DateTime dt;
		public void start()
		{
			dt = DateTime.Now;
		}
		public TimeSpan stop()
		{
			DateTime dt2 = DateTime.Now;
			TimeSpan ts = dt2-dt;			
			return ts;
		}
	}
}
