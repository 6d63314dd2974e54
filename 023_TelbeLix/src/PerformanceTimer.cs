namespace TelbeLix
{
    /// <summary>
    /// Class to wrap the High Performance counter of a device
    /// </summary>
    internal class PerformanceTimer
    {
        /// <summary>
        /// Read once when the type is first used, and every instance divides by this value.
        /// </summary>
        private static ulong frequency_ = Frequency;
        private ulong startCount_ = 0;
        private ulong stopCount_ = 0;
        private ulong previouStopCount_ = 0;

        /// <summary>
        /// The frequency of the high performance counter.
        /// Used for converting from clock values to actual time periods.
        /// </summary>
        public static ulong Frequency
        {
            get
            {
                ulong v;
                if (!SafeNativeMethods.CEQueryPerformanceFrequency(out v))
                {
                    // The fallback treats counts as milliseconds, so times still come out in
                    // seconds if the query fails.
                    v = 1000;
                }
                return v;
            }
        }

        /// <summary>
        /// The clock value the last time the start() method was called.
        /// </summary>
        public ulong StartCount 
        {
            get { return startCount_; }
        }

        /// <summary>
        /// The current clock value.
        /// </summary>
        public ulong CurrentCount
        {
            get
            {
                ulong v;
                if (!SafeNativeMethods.CEQueryPerformanceCounter(out v))
                {
                    v = 0;
                }
                return v;
            }
        }

        /// <summary>
        /// The current time since the last start() call.
        /// </summary>
        public double TotalTime
        {
            get
            {
                // Result is in seconds. For example, 1,500,000 counts elapsed at 3,000,000 counts
                // per second gives 0.5.
                return ((double)(CurrentCount - startCount_)) / ((double)frequency_);
            }
        }

        /// <summary>
        /// The time between the last two stop() calls.
        /// </summary>
        public double LapTime
        {
            get
            {
                // Zero right after reset. The first stop() gives the time since reset, and each
                // later one gives the time since the previous stop().
                return ((double)(stopCount_ - previouStopCount_)) / ((double)frequency_);
            }
        }

        public PerformanceTimer()
        {
            reset();
        }

        /// <summary>
        /// Reset the timer to 0.
        /// </summary>
        public void start()
        {
            reset();
        }

        /// <summary>
        /// Reset the timer to 0.
        /// </summary>
        public void reset()
        {
            // All three counts share one reading, so TotalTime and LapTime both start from zero.
            startCount_ = CurrentCount;
            previouStopCount_ = startCount_;
            stopCount_ = startCount_;
        }

        /// <summary>
        /// Begin timing a new event.
        /// The time between stop calls is recorded in LapTime.
        /// </summary>
        public void stop()
        {
            previouStopCount_ = stopCount_;
            stopCount_ = CurrentCount;
        }
    }
}
