using System;
using System.Text;

namespace TelbeLix
{
  /// <summary>
  /// Abstract Logger Class Serves As The Base Method(s) & Properties Of readerLogger
  /// </summary>
  public abstract class BaseLogger : ILogger
  {
    // The Initial Buffer Size
    private const int INITIAL_BUFFER_SIZE = 100;

    // Holds current log level
    private Level currentLevel;

    // The class overrides this function
    protected abstract void log(string message);

    /// <summary>
    /// Get current log level
    /// </summary>
    /// <returns>Current log level</returns>
    public virtual Level CurrentLevel
    {
      get
      {
        return this.currentLevel;
      }
      set
      {
        lock (this)
        {
          this.currentLevel = value;
        }
      }
    }

    #region ILogger Members

    /// <summary>
    /// Log a message
    /// </summary>
    /// <param name="level">Level to log at</param>
    /// <param name="message">Message to log</param>
    public void Log(Level level, string message)
    {
      // Log at writer's log level            
      if ((level & this.currentLevel) != 0)
      {
        // Level is tested as a bit set, so a message is written only when its level shares a bit
        // with CurrentLevel.
        StringBuilder sb = new StringBuilder(INITIAL_BUFFER_SIZE);
        // Print the level as the first character, e.g. 'E' for Error
        sb.Append(level.ToString()[0]);
        // Lines look like "E-disk full": one level letter, a dash, then the message text.
        sb.Append('-');

        // Append the message
        sb.Append(message);

        // Call the abstract log function provided by the actual writer implementation
        this.log(sb.ToString());
      }
    }

    /// <summary>
    /// Log a message at error level
    /// </summary>
    /// <param name="message">Message</param>
    public void Error(string message)
    {
      // The Error, Fatal, Info, Verbose and Warning overloads below only choose a level and
      // forward to the matching Log overload.
      Log(Level.Error, message);
    }

    /// <summary>
    /// Log a message as error
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Error(string format, params object[] obj)
    {
      Log(Level.Error, format, obj);
    }

    /// <summary>
    /// Log a message at Error level with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Error(string message, string file, int line)
    {
      Log(message, Level.Error, file, line);
    }

    /// <summary>
    /// Log a message at Error level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void ErrorIf(bool condition, string message, string file, int line)
    {
      LogIf(condition, message, Level.Error, file, line);
    }

    /// <summary>
    /// Log several message For Error.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="objs">Message parameters</param>
    public void ErrorWithoutFormat(params object[] objs)
    {
      LogWithoutFormat(Level.Error, objs);
    }

    /// <summary>
    /// Log a message as fatal
    /// </summary>
    /// <param name="message">Message</param>
    public void Fatal(string message)
    {
      Log(Level.Fatal, message);
    }

    /// <summary>
    /// Log a message as Fatal
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Fatal(string format, params object[] obj)
    {
      Log(Level.Fatal, format, obj);
    }

    /// <summary>
    /// Log a message as Fatal with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Fatal(string message, string file, int line)
    {
      Log(message, Level.Fatal, file, line);
    }

    /// <summary>
    /// Log a message at Fatal level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void FatalIf(bool condition, string message, string file, int line)
    {
      LogIf(condition, message, Level.Fatal, file, line);
    }

    /// <summary>
    /// Log several message For Fatal.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="obj">Message parameters</param>
    public void FatalWithoutFormat(params object[] obj)
    {
      LogWithoutFormat(Level.Fatal, obj);
    }

    /// <summary>
    /// Log a message at informative level
    /// </summary>
    /// <param name="message">Message</param>
    public void Info(string message)
    {
      Log(Level.Info, message);
    }

    /// <summary>
    /// Log a message as informative 
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Info(string format, params object[] obj)
    {
      Log(Level.Info, format, obj);
    }

    /// <summary>
    /// Log a message at informative level with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Info(string message, string file, int line)
    {
      Log(message, Level.Info, file, line);
    }

    /// <summary>
    /// Log a message at informative level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void InfoIf(bool condition, string message, string file, int line)
    {
      LogIf(condition, message, Level.Info, file, line);
    }

    /// <summary>
    /// Log a several message at informative level.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="obj">Message parameters</param>
    public void InfoWithoutFormat(params object[] obj)
    {
      LogWithoutFormat(Level.Info, obj);
    }

    /// <summary>
    /// Log a message
    /// </summary>
    /// <param name="level">Level to log at</param>
    /// <param name="message">Message to log</param>
    public void Log(string message, Level level)
    {
      this.Log(level, message);
    }

    /// <summary>
    /// Log a message as specified level
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Log(Level level, string format, object[] obj)
    {
      StringBuilder sb = new StringBuilder();
      // Fixed en-US culture so numbers and dates read the same whatever the host culture is. A
      // format whose placeholders exceed obj throws FormatException from AppendFormat.
      sb.AppendFormat(new System.Globalization.CultureInfo("en-US", true), format, obj);
      Log(level, sb.ToString());
    }

    /// <summary>
    /// Log a message at specified level with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Log(string message, Level level, string file, int line)
    {
      StringBuilder sb = new StringBuilder(message);
      // The location is appended with no separator, e.g. "open failed" with "Reader.cs", 42 gives
      // "open failed(Reader.cs:42)".
      sb.AppendFormat(new System.Globalization.CultureInfo("en-US", true), "({0}:{1})", file, line);
      Log(level, sb.ToString());
    }

    /// <summary>
    /// Log a message at specified level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void LogIf(bool condition, string message, Level level, string file, int line)
    {
      // A false condition drops the message before any formatting is done.
      if (condition)
      {
        Log(message, level, file, line);
      }
    }

    /// <summary>
    /// Log a several message at given severity.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="objs">Message parameters</param>
    public void LogWithoutFormat(Level level, params object[] objs)
    {
      StringBuilder sb = new StringBuilder();
      // Each item is followed by one space, so the line ends with a trailing space. A null element
      // appends nothing, and a null array throws here.
      foreach (object obj in objs)
      {
        sb.Append(obj);
        sb.Append(" ");
      }
      Log(level, sb.ToString());
    }

    /// <summary>
    /// Log a message at verbose level
    /// </summary>
    /// <param name="message">Message</param>
    public void Verbose(string message)
    {
      Log(Level.Verbose, message);
    }

    /// <summary>
    /// Log a message as Verbose
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Verbose(string format, params object[] obj)
    {
      Log(Level.Verbose, format, obj);
    }

    /// <summary>
    /// Log a message at Verbose level with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Verbose(string message, string file, int line)
    {
      Log(message, Level.Verbose, file, line);
    }

    /// <summary>
    /// Log a message at Verbose level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void VerboseIf(bool condition, string message, string file, int line)
    {
      LogIf(condition, message, Level.Verbose, file, line);
    }

    /// <summary>
    /// Log several message For Verbose.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="obj">Message parameters</param>
    public void VerboseWithoutFormat(params object[] obj)
    {
      LogWithoutFormat(Level.Verbose, obj);
    }

    /// <summary>
    /// Log a message at Warning level
    /// </summary>
    /// <param name="message">Message</param>
    public void Warning(string message)
    {
      Log(Level.Warning, message);
    }

    /// <summary>
    /// Log a message as Warning
    /// </summary>
    /// <param name="format">Message format</param>
    /// <param name="obj">Message parameters</param>
    public void Warning(string format, params object[] obj)
    {
      Log(Level.Warning, format, obj);
    }

    /// <summary>
    /// Log a message at Warning level with File All
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="file">file</param>
    /// <param name="line">line</param>      
    public void Warning(string message, string file, int line)
    {
      Log(message, Level.Warning, file, line);
    }

    /// <summary>
    /// Log a message at Warning level
    /// </summary>
    /// <param name="condition">Log the message only if the condition holds true</param>
    /// <param name="message">Message</param>      
    /// <param name="file">file</param>
    /// <param name="line">line</param>   
    public void WarningIf(bool condition, string message, string file, int line)
    {
      LogIf(condition, message, Level.Warning, file, line);
    }

    /// <summary>
    /// Log several message For Warning.
    /// Doesn't required any formating
    /// </summary>
    /// <param name="obj">Message parameters</param>
    public void WarningWithoutFormat(params object[] obj)
    {
      LogWithoutFormat(Level.Warning, obj);
    }
    #endregion
  }
}
