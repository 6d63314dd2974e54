/*
 * Declares six logging groups, Error, Fatal, Info, Log, Verbose and Warning, each with the same
 * five shapes: plain message, format with arguments, message with file and line, a conditional
 * form, and loose objects without a format. Log differs from the others only by taking the Level
 * as an argument.
 */
using System;

namespace TelbeLix
{
    /// <summary>
    /// The logging calls the readers and transports make: the members Logger, BaseLogger and NullLogger share.
    /// </summary>
    public interface ILogger
    {
        Level CurrentLevel { get; set; }

        void Error(string message);
        void Error(string format, params object[] obj);
        void Error(string message, string file, int line);
        /// <summary>
        /// The If forms take a condition ahead of the message, file and line.
        /// </summary>
        void ErrorIf(bool condition, string message, string file, int line);
        /// <summary>
        /// These take only loose objects and no format string.
        /// </summary>
        void ErrorWithoutFormat(params object[] obj);

        void Fatal(string message);
        void Fatal(string format, params object[] obj);
        void Fatal(string message, string file, int line);
        void FatalIf(bool condition, string message, string file, int line);
        void FatalWithoutFormat(params object[] obj);

        void Info(string message);
        void Info(string format, params object[] obj);
        void Info(string message, string file, int line);
        void InfoIf(bool condition, string message, string file, int line);
        void InfoWithoutFormat(params object[] obj);

        void Log(string message, Level level);
        /// <summary>
        /// Level comes first here because a params array must be the last parameter.
        /// </summary>
        void Log(Level level, string format, params object[] obj);
        void Log(string message, Level level, string file, int line);
        void LogIf(bool condition, string message, Level level, string file, int line);
        void LogWithoutFormat(Level level, params object[] obj);

        void Verbose(string message);
        void Verbose(string format, params object[] obj);
        void Verbose(string message, string file, int line);
        void VerboseIf(bool condition, string message, string file, int line);
        void VerboseWithoutFormat(params object[] obj);

        void Warning(string message);
        void Warning(string format, params object[] obj);
        void Warning(string message, string file, int line);
        void WarningIf(bool condition, string message, string file, int line);
        void WarningWithoutFormat(params object[] obj);
    }
}
