using System;
using System.IO;
using System.Reflection;

namespace TelbeLix
{
    /// <summary>
    /// The Reader Logger Class
    /// </summary>
    internal class ReaderLogger : BaseLogger
    {
        #region Constructor
        /// <summary>
        /// Constructor of the Logger
        /// </summary>
        /// <param name="logFileName">Name of the File to put the Logs in</param>
        /// <param name="maxFileSize">The Max Size of the File to put logs in</param>
        /// <param name="logLevel">The log level of all logged messages</param>
        public ReaderLogger(String logFileName, Int32 maxFileSize, Level logLevel)
        {
            // These fields are static, so the most recently constructed logger sets the file name
            // and size cap for every instance. logLevel is not stored here.
            logFileName_ = logFileName;
            maxFileSize_ = maxFileSize;
            InitLogger();
        }
        #endregion
        #region Private Attributes
        /// <summary>
        /// File Name Of The Log File
        /// </summary>
        private static String logFileName_ = "RD5000Log.txt";
        private static FileInfo logFileInfo_;
        private static Int32 maxFileSize_;
        #endregion

        protected override void log(string message)
        {
            WriteLog(message);
        }

        #region Private Functions
        /// <summary>
        /// Initializes the Log File
        /// </summary>
        private void InitLogger()
        {
            String path;
            // Locks on the static file-name string so all instances serialize on the same object.
            lock (logFileName_) /*used for thread safety*/
            {
                path = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                // Swaps the module's file name for the log name, so the log is written in the same
                // directory as the assembly.
                path = path.Replace(Assembly.GetExecutingAssembly().ManifestModule.Name, logFileName_);
                logFileInfo_ = new FileInfo(path);
            }
        }

        /// <summary>
        /// Writes to the Log File
        /// </summary>
        /// <param name="writeText"></param>
        private void WriteLog(String writeText)
        {
            if (logFileInfo_ != null)
            {
                StreamWriter sw; 
                lock (logFileName_) /*used for thread safety*/
                {
                    if (!logFileInfo_.Exists)
                    {
                        sw = logFileInfo_.CreateText();
                        sw.WriteLine("Log File Created \n");
                    }
                    else if (logFileInfo_.Length > maxFileSize_)
                    { /*The File Shouldn't Grow Beyond MaxFileSize*/
                        logFileInfo_.Delete();
                        sw = logFileInfo_.CreateText();
                        // The size is reported in units of 1000 bytes, e.g. 500000 shows as
                        // "500KB".
                        sw.WriteLine("LogFile refreshed:File size had exceeded " + (maxFileSize_/1000).ToString() + "KB");
                    }
                    else
                    {
                        sw = logFileInfo_.AppendText();
                    }
                    sw.WriteLine(DateTime.Now.ToString() + "(" + Environment.TickCount + "):" + writeText);
                    sw.Close();
                    // FileInfo caches Exists and Length. Without this refresh, the rotation check
                    // above would keep seeing the stale state.
                    logFileInfo_.Refresh(); /*used to refresh the size of the file after every write*/
                }
            }

        }
        #endregion
    }
}
