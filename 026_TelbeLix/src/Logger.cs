/*
 * Serves as the library's single logging entry point, forwarding each call to a pluggable ILogger
 * held in a static field. When no logger is plugged in, every call returns at once. Any exception
 * from the plugged-in logger is swallowed, so logging never fails the caller. Because the target
 * is static, assigning InternalLogger through any instance redirects logging for all of them.
 */
using System;

namespace TelbeLix
{
	internal class Logger:TelbeLix.ILogger
	{
		/// <summary>
		/// Stays null until InternalLogger is set, and null means logging is switched off.
		/// </summary>
		private static ILogger internallogger=null;
		/// <summary>
		/// Created when the class is first used; GetInstance returns this same object every time.
		/// </summary>
		private static readonly ILogger singleton = new Logger();
        public static ILogger GetInstance()
        {
            return singleton;
        }

		public TelbeLix.Level CurrentLevel
		{
			get
			{
				// Info is reported both when no logger is plugged in and when the plugged-in
				// logger's getter throws.
				if(internallogger == null)
					return Level.Info;
				try{
					return internallogger.CurrentLevel;
                }
				catch
				{
					return Level.Info;
				}
			}
			set
			{
				// With no logger set, the level change is dropped and a later read still returns
				// Info.
				if(internallogger == null)
					return;
				try{
					internallogger.CurrentLevel = value;
				}
				catch(Exception ex)
				{
				}
			}
		}

		public void Error(string message)
		{
			// Every forwarding method below follows this pattern: return when no logger is set,
			// otherwise pass the arguments through unchanged and ignore any exception.
			if(internallogger == null)
				return;
			try
			{
				internallogger.Error(message);
			}
			catch (Exception ex)
			{
			}
		}

		public void Error(string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Error(message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// The format string and arguments are handed over as they are. Formatting, and any
		/// FormatException from a bad format, happens in the plugged-in logger and is swallowed
		/// here.
		/// </summary>
		public void Error(string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Error(format, obj);
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// The condition is not tested here but passed on, so the plugged-in logger decides whether
		/// to write.
		/// </summary>
		public void ErrorIf(bool condition, string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.ErrorIf(condition, message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// The WithoutFormat variants pass the objects on with no format string.
		/// </summary>
		public void ErrorWithoutFormat(params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.ErrorWithoutFormat(obj);
			}
			catch (Exception ex)
			{
			}
		}

		public void Fatal(string message)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Fatal(message);
			}
			catch (Exception ex)
			{
			}
		}

		public void Fatal(string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Fatal(message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void Fatal(string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Fatal(format, obj);
			}
			catch (Exception ex)
			{
			}
		}

		public void FatalIf(bool condition, string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.FatalIf(condition, message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void FatalWithoutFormat(params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.FatalWithoutFormat(obj);
			}
			catch (Exception ex)
			{
			}
		}

		public void Info(string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Info(message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void Info(string message)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Info(message);
			}
			catch (Exception ex)
			{
			}
		}

		public void Info(string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Info(format, obj);
			}
			catch(Exception ex)
			{
			}
		}

		public void InfoIf(bool condition, string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.InfoIf(condition, message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void InfoWithoutFormat(params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.InfoWithoutFormat(obj);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// The level-taking overloads let callers pick the severity at run time instead of through
		/// the Error, Fatal, Info, Verbose or Warning methods.
		/// </summary>
		public void Log(string message, TelbeLix.Level level, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Log(message, level, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void Log(string message, TelbeLix.Level level)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Log(message, level);
			}
			catch (Exception ex)
			{
			}
		}

		public void Log(TelbeLix.Level level, string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Log(level, format, obj);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// As with the other If variants, a missing logger makes the call return before the
		/// condition matters.
		/// </summary>
		public void LogIf(bool condition, string message, TelbeLix.Level level, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.LogIf(condition, message, level, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void LogWithoutFormat(TelbeLix.Level level, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.LogWithoutFormat(level, obj);
			}
			catch (Exception ex)
			{
			}
		}

		public void Verbose(string message)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Verbose(message);
			}
			catch (Exception ex)
			{
			}
		}

		public void Verbose(string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Verbose(message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void Verbose(string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Verbose(format, obj);
			}
			catch(Exception ex)
			{
			}
		}

		public void VerboseIf(bool condition, string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.VerboseIf(condition, message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void VerboseWithoutFormat(params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.VerboseWithoutFormat(obj);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// The Warning overloads mirror the Info ones: message only, message with source file and
		/// line, or format with arguments.
		/// </summary>
		public void Warning(string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Warning(message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void Warning(string message)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Warning(message);
			}
			catch (Exception ex)
			{
			}
		}

		public void Warning(string format, params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.Warning(format, obj);
			}
			catch(Exception ex)
			{
			}
		}

		public void WarningIf(bool condition, string message, string file, int line)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.WarningIf(condition, message, file, line);
			}
			catch (Exception ex)
			{
			}
		}

		public void WarningWithoutFormat(params object[] obj)
		{
			if(internallogger == null)
				return;
			try
			{
				internallogger.WarningWithoutFormat(obj);
			}
			catch (Exception ex)
			{
			}
		}

        public ILogger InternalLogger
        {
            get
            {
                return internallogger;
            }
            // Assigning null switches logging off again, and assigning a logger redirects every
            // call made afterwards.
            set
            {
                internallogger = value;
            }
        }
    }
}
