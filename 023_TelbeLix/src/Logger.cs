using System;
using System.Diagnostics;

namespace TelbeLix
{
    /// <summary>
    /// The API's log: one shared instance, messages go to the trace listeners with their level.
    /// </summary>
    internal class Logger
    {
        public static readonly Logger instance = new Logger();

        public void info(string message) { Write("INFO", message); }
        public void error(string message) { Write("ERROR", message); }
        public void critical(string message) { Write("CRITICAL", message); }

        private void Write(string level, string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + " " + message, "TelbeLix");
        }
    }
}
