/*
 * Writes timestamped text lines to one log file beside the executing assembly, filtered by a
 * severity level and restarted when it grows past a size limit. All state (the file, the level,
 * the file name and the byte limit) is static, so every instance and every static overload share
 * one file, and building a new ReaderLogger or calling InitLogger reconfigures logging for all
 * callers. The overloads that write check the level and then pass through WriteLog, which creates
 * a missing file, restarts an oversized one and appends a line. File errors are swallowed, not
 * thrown to the caller.
 */
using System;
using System.IO;
using TelbeLix;
using Symbol.RFID3.Host;
using System.Reflection;

namespace TelbeLix
{
    internal class ReaderLogger:ILogger
    {
        /// <summary>
        /// Null until InitLogger reaches its FileInfo assignment; WriteLog treats null as the
        /// signal to initialize.
        /// </summary>
        private static FileInfo logFile;
        /// <summary>
        /// Starts at Off, so nothing is written until a constructor, InitLogger or CurrentLevel
        /// raises it.
        /// </summary>
        private static Level level = Level.Off;
        
        private static string logFileName = "RD5000Log.txt";
        /// <summary>
        /// Holds the byte limit once InitLogger has run; the constructor first stores the raw
        /// argument and InitLogger then replaces it with the argument times 1000.
        /// </summary>
        private static int size = 100;    
        
        /// <summary>
        /// Stores the settings and then calls InitLogger, which stores them again with the size
        /// converted, so for fileSize 100 the limit ends as 100000 bytes.
        /// </summary>
        public ReaderLogger(string fileName, int fileSize, Level logLevel)
        {            
            level = logLevel;
            logFileName = fileName;
            size = fileSize;  
            InitLogger(logFileName, size, level);
        }
    
        /// <summary>
        /// Builds the log path by replacing the executing module's file name in its full path with
        /// fileName, e.g. C:\App\Api.dll with RD5000Log.txt gives C:\App\RD5000Log.txt, and creates
        /// that file with a one-line header if it does not exist. Any exception is swallowed, so a
        /// failure before the FileInfo is built leaves logFile as it was.
        /// </summary>
        public static void InitLogger(string fileName, int fileSize, Level logLevel)
        {
            try
            {
                level = logLevel;
                logFileName = fileName;
                // The argument is taken in units of 1000 bytes, not 1024.
                size = fileSize * 1000;

                String filepath;
                filepath = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;

                FileInfo logFileInfo;

                logFileInfo = new FileInfo(filepath);
                String fileDT;
                fileDT = logFileInfo.LastWriteTime.ToString("dd/MM/yyyy hh:mm");

                
                filepath = filepath.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, logFileName);
                logFile = new FileInfo(filepath);
                // The header is written only for a new file; an existing log is kept and appended
                // to.
                if (!System.IO.File.Exists(filepath))
                {
                    FileStream fStream = logFile.Create();
                    Byte[] title = System.Text.Encoding.ASCII.GetBytes("Log File Created \n ");
                    fStream.Write(title, 0, title.Length);
                    fStream.Close();
                }
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Reads and writes the shared static level, so setting it on one instance changes
        /// filtering for every instance and for the static methods.
        /// </summary>
        public Level CurrentLevel
        {
            set
            {
                level = value;
            }
            get
            {
                return level;
            }
        }
        /// <summary>
        /// Each static variant writes only when the shared level is at or above its own severity in
        /// Level's ordering, and prefixes the header and a colon, e.g. header Reader1 and message
        /// Started give Reader1:Started.
        /// </summary>
        public static void Error(string message, string header)
        {
            if (level >= Level.Error)
                WriteLog(message, header);
        }
        public static void Fatal(string message, string header)
        {
            if (level >= Level.Fatal)
                WriteLog(message, header);
        }

        public static void Info(string message, string header)
        {

            if (level >= Level.Info)
                WriteLog(message, header);
        }

        public static void Verbose(string message, string header)
        {
            if (level >= Level.Verbose)
                WriteLog(message, header);
        }

        public static void Warning(string message, string header)
        {
            if (level >= Level.Warning)
                WriteLog(message, header);
        }
        /// <summary>
        /// The level parameter hides the static field, so this tests the caller's level and writes
        /// for any value but Off; WriteLog still returns without writing while the configured level
        /// is Off.
        /// </summary>
        public static void Log(string message, Level level, string header)
        {
            if (level != Level.Off)
                WriteLog(message, header);
        }

        #region ILogger Members

        /// <summary>
        /// The instance ILogger versions apply the same level checks as the static ones but write
        /// the message without a header.
        /// </summary>
        public void Error(string message)
        {
            if (level >= Level.Error)
                WriteLog(message);
        }

        public void Fatal(string message)
        {
            if (level >= Level.Fatal)
                WriteLog(message);
        }

        public void Info(string message)
        {
            if (level >= Level.Info)
                WriteLog(message);
        }

        public void Info(string format, params object[] obj)
        {
            if (level >= Level.Info)
                WriteLog(format);
        }

        public void Verbose(string message)
        {
            if (level >= Level.Verbose)
                WriteLog(message);
        }

        public void Warning(string message)
        {
            if (level >= Level.Warning)
                WriteLog(message);
        }
        public void Log(string message, Level level)
        {
            if (level != Level.Off)
                WriteLog(message);
        }

        public void Error(string format, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Error(string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ErrorIf(bool condition, string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ErrorWithoutFormat(params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Fatal(string format, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Fatal(string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void FatalIf(bool condition, string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void FatalWithoutFormat(params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Info(string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InfoIf(bool condition, string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InfoWithoutFormat(params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Log(Level level, string format, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Log(string message, Level level, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LogIf(bool condition, string message, Level level, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LogWithoutFormat(Level level, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Verbose(string format, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Verbose(string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void VerboseIf(bool condition, string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void VerboseWithoutFormat(params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Warning(string format, params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Warning(string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void WarningIf(bool condition, string message, string file, int line)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void WarningWithoutFormat(params object[] obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// Writes the local time, Environment.TickCount in parentheses, a colon and the text as one
        /// line. Before appending it initializes when logFile is null, recreates a file that was
        /// deleted, or deletes and recreates it with a rollover header once Length passes size.
        /// Every exception, including a null logFile after a failed InitLogger, is caught here, so
        /// no write call throws to its caller.
        /// </summary>
        private static void WriteLog(string writeText)
        {
            try
            {
                if (level == Level.Off)
                {
                    return;
                }
                if (logFile == null)
                {
                    // After initializing, control falls straight to the append below without the
                    // existence or size checks.
                    InitLogger(logFileName, size, level);
                }
                else if (!logFile.Exists)
                {
                    FileStream fStream = logFile.Create();
                    Byte[] title = System.Text.Encoding.ASCII.GetBytes("Log File Created \n");
                    fStream.Write(title, 0, title.Length);
                    fStream.Close();
                }
                else if (logFile.Length > size)
                {
                    // Rollover keeps none of the old content: the file starts again with a header
                    // naming the limit, e.g. size 100000 is reported as 100KB.
                    logFile.Delete();
                    FileStream fStream = logFile.Create();
                    Byte[] title = System.Text.Encoding.ASCII.GetBytes("LogFile refreshed:File size had exceeded " + (size / 1000) + "KB \n");
                    fStream.Write(title, 0, title.Length);
                    fStream.Close();
                    // FileInfo caches Exists and Length, so Refresh makes the next size check see
                    // the new small file instead of the old length.
                    logFile.Refresh();
                }
                StreamWriter sw = logFile.AppendText();

                sw.WriteLine(System.DateTime.Now.ToString() + "(" + Environment.TickCount + "):" + writeText);

                sw.Flush();
                sw.Close();
                // Refreshing again makes the next call's Length comparison include the line just
                // appended.
                logFile.Refresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Joins header and text with a colon, then takes the shared write path.
        /// </summary>
        private static void WriteLog(string writeText, string headerStr)
        {
            writeText = headerStr + ":" + writeText;
            WriteLog(writeText);
        }

        #endregion

        
    }
}
