/*
 * Discards every log call: each member of the logging interface has an empty body, so code can
 * hold a logger and call it freely without producing output or side effects. No message is built,
 * and format strings are never applied to their arguments, so a malformed format raises no error
 * here.
 */
namespace TelbeLix
{
    class NullLogger : ILogger
    {
        #region ILogger Members
        /// <summary>
        /// Always reports Level.Off, and the setter throws the value away, so reading the level
        /// after setting it never returns what was set.
        /// </summary>
        public Level CurrentLevel { get { return Level.Off; } set { } }
        /// <summary>
        /// Drops the message without checking its level.
        /// </summary>
        public void Log(Level level, string message) { }        
        public void Error(string message) { }                
        public void Error(string format, params object[] obj) { }        
        public void Error(string message, string file, int line) { }        
        /// <summary>
        /// The condition is ignored, so nothing is logged whether it is true or false.
        /// </summary>
        public void ErrorIf(bool condition, string message, string file, int line) { }        
        public void ErrorWithoutFormat(params object[] obj) { }        
        public void Fatal(string message) { }        
        public void Fatal(string format, params object[] obj) { }        
        public void Fatal(string message, string file, int line) { }        
        public void FatalIf(bool condition, string message, string file, int line) { }        
        public void FatalWithoutFormat(params object[] obj) { }        
        public void Info(string message) { }        
        public void Info(string format, params object[] obj) { }        
        public void Info(string message, string file, int line) { }        
        public void InfoIf(bool condition, string message, string file, int line) { }        
        public void InfoWithoutFormat(params object[] obj) { }        
        public void Log(string message, Level level) { }        
        /// <summary>
        /// Takes params, but does nothing with the format or its arguments.
        /// </summary>
        public void Log(Level level, string format, params object[] obj) { }        
        public void Log(string message, Level level, string file, int line) { }        
        public void LogIf(bool condition, string message, Level level, string file, int line) { }        
        /// <summary>
        /// The object list is never enumerated, so a null array is accepted without error.
        /// </summary>
        public void LogWithoutFormat(Level level, params object[] obj) { }        
        public void Verbose(string message) { }        
        public void Verbose(string format, params object[] obj) { }        
        public void Verbose(string message, string file, int line) { }        
        public void VerboseIf(bool condition, string message, string file, int line) { }        
        public void VerboseWithoutFormat(params object[] obj) { }        
        public void Warning(string message) { }
        public void Warning(string format, params object[] obj) { }
        public void Warning(string message, string file, int line) { }
        /// <summary>
        /// Ignores the condition along with the file and line values.
        /// </summary>
        public void WarningIf(bool condition, string message, string file, int line) { }
        public void WarningWithoutFormat(params object[] obj) { }
        #endregion
    }
}
