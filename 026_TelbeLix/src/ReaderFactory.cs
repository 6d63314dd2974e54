/*
 * Keeps one process-wide registry of RFID reader objects keyed by reader name, and every public
 * member is static. Each CreateReader overload runs the same steps: CheckPlatform, a matching
 * CreateReaderInternal that checks the name and builds a model-specific reader, an optional
 * Connect, a model check, then registration. Lookups, status queries and deletions read or change
 * that same table, always inside the shared lock object. A second table maps "address:port" keys
 * to reader names through internal helpers, with no locking. The static constructor resets the log
 * file and turns logging off until LogLevel is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.IO;
using TelbeLix;

namespace TelbeLix
{
    /// <summary>
    /// Reader Factory Class
    /// Creates and handles instances to readers
    /// </summary>
    public class ReaderFactory :IDisposable
    {

        /// <summary>
        /// Reader Factory Class Constructor
        /// Initializes ReaderFactory class and its member objects.  
        /// </summary>

        #region ReaderFactory Class Constructors

        /// <summary>
        /// Default Static Constructor
        /// </summary>
        static ReaderFactory()
        {
			 // Static field initializers run before this body, so this assignment replaces the
			 // false initializer. The flag is true on every platform except WinCE, and all
			 // platform checks below read it.
			 bFullFramework = ! (Environment.OSVersion.Platform == PlatformID.WinCE);

            // Deleting any earlier log file before the logger is built means each process starts
            // with an empty log.
            if(File.Exists("SymReaderlog.txt"))
            {
                File.Delete("SymReaderlog.txt");
            }
            // The logger starts at Level.Off, so no Info call writes anything until a caller
            // raises LogLevel.
            myLogger = new ReaderLogger("SymReaderlog.txt", 100, Level.Off);
            // Logger.GetInstance returns an ILogger, which is cast to the concrete Logger to
            // attach the file logger; every logger.Info call in this class goes through that
            // instance.
            logger = Logger.GetInstance();
            ((Logger)logger).InternalLogger = myLogger;
            
        } // End of ReaderFactory ()

        #endregion

        # region private data members

		/// <summary>
		/// Set once by the static constructor and read only through FullFramework.
		/// </summary>
		private static bool bFullFramework = false;
        /// <summary>
        /// Shared by every method here and reachable from the rest of the assembly; it is only
        /// usable after the static constructor has attached myLogger.
        /// </summary>
        internal static ILogger logger = null;
		private static ReaderLogger myLogger = null;  


        // Reader hash
        private static Hashtable m_ReaderHash = new Hashtable();

        // Reader IP hash
        private static Hashtable m_ReaderIpHash = new Hashtable();

        // reader hash lock
        private static object m_ReaderHashLock = new object();

        // Default reader name
        private static string m_DefaultReaderName = "DeviceSymReader";


        # endregion
       
		#region Internal

        /// <summary>
        /// Exposes the platform flag to the assembly, so other code can make the same
        /// desktop-versus-WinCE decision that CheckPlatform and CreateReaderInternal make.
        /// </summary>
        internal static bool FullFramework
        {
            get 
            {
                return bFullFramework; 
            }
        }
		#endregion

        #region ReaderFactory Class Support Methods

#region CreateReader

        /// <summary>
        /// Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model">readerModel</param>
        /// <param name="configStream">Stream</param>
        /// <returns></returns>
       
        
	public static IRFIDReader CreateReader(string readerName, ReaderModel model,
			Stream configStream) {
	// The flag is never changed, so CheckPlatform always takes its desktop branch and throws
	// NotSupportedException on WinCE.
	bool isWINCE = false;
		CheckPlatform(isWINCE);		
		try {
		// This log line is written before the lock is taken, so it comes before any
		// CreateReaderInternal validation message.
		logger.Info("Creating Reader " + readerName, "ReaderFactory");
         
               // The lock spans construction, Connect and registration, so two threads cannot both
               // pass the duplicate-name check in CreateReaderInternal and then both call Add for
               // the same name.
               lock(m_ReaderHashLock)
                 {
                // Throws for an empty name, a name already registered, an unsupported model or a
                // non-desktop platform; if it throws, nothing is registered.
                IRFIDReader reader = CreateReaderInternal(readerName, model,
						configStream);
				// Readers created from a config stream by this overload are left in ONDEMAND read
				// mode. No other overload sets ReadMode.
				reader.ReadMode = ReadMode.ONDEMAND;
				if (reader != null) {
					reader.Connect();
				}

                    // The check runs after Connect, so the model reported by the constructed and
                    // connected reader must equal the requested one. On a mismatch the exception
                    // leaves the name unregistered, and a later CreateReader with the same name
                    // can succeed.
                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }
                    // Registration is the last step, so a reader whose construction, Connect or
                    // model check threw never appears in GetReader, NoOfReaders or
                    // GetAllReaderNames.
                    m_ReaderHash.Add(readerName, reader);
                    logger.Info("Reader Created"+readerName, "ReaderFactory");
                    return reader;
		}
        }
        catch (ReaderException re)
        {
		    // ReaderException and its subclasses reach the caller unchanged, after being logged.
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    // Any other failure, such as NotSupportedException or an exception from the reader
		    // constructor, is wrapped in InternalErrorException, and only its message is carried
		    // over.
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }


        /// <summary>
        /// Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="configString">string</param>
        /// <returns></returns>
       
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string configString)
        {

	// Same flow as the stream overload, except that the configuration arrives as a string and
	// ReadMode is not set.
	bool isWINCE = false;
		CheckPlatform(isWINCE);		
		try {
		logger.Info("Creating Reader " + readerName,"ReaderFactory");
            

                lock(m_ReaderHashLock)
                 {
                 // Goes to the string-config CreateReaderInternal, which accepts XR480, XR440,
                 // XR400, XR450 and RD5000.
                 IRFIDReader reader = CreateReaderInternal(readerName,model,configString);;


                    if (reader != null)
                    {
                        reader.Connect();                      
                    }

                    // Example: model XR400 requested while the reader reports XR480 gives
                    // InvalidParameterException("Invalid model set in XML as XR480"), and the name
                    // stays free.
                    if (reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model );
                    }


                    // Hashtable.Add throws on a duplicate key; the earlier ContainsKey check
                    // inside the same lock keeps that from happening here.
                    m_ReaderHash.Add(readerName, reader); 
                    logger.Info("Reader Created "+readerName,"ReaderFactory");
			return reader;
                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader error : " + e.Message);
        }
    }

        /// <summary>
        /// Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="configParamsStr">string</param>
        /// <param name="offLine">bool</param>
        /// <returns></returns>
      
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string configParamsStr,bool offLine)
        {
			// Same as the string-config overload, with one extra argument that decides whether
			// Connect is called.
			bool isWINCE = false;
		CheckPlatform(isWINCE);
		try {
		logger.Info("Creating Reader " + readerName,"ReaderFactory");

                lock(m_ReaderHashLock)
                 {
                 IRFIDReader reader =CreateReaderInternal(readerName, model,configParamsStr);;

                    // With offLine true the reader is built, model-checked and registered without
                    // Connect, so it is in the registry even though no connection has been
                    // attempted.
                    if ((!offLine) && (reader != null))
                    {
                        reader.Connect();                     
                    }

                    // In offline mode this compares the model the reader reports without a
                    // connection, so for a match the configuration string must carry the same
                    // model as the argument.
                    if (reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model );
                    }


                    m_ReaderHash.Add(readerName, reader); 
                    logger.Info("Reader Created "+readerName,"ReaderFactory");
			return reader;
                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }

        /// <summary>
        ///  Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="configStream">Stream</param>
        /// <param name="offLine">bool</param>
        /// <returns></returns>
      
        
	public static IRFIDReader CreateReader(string readerName, ReaderModel model,
			Stream configStream, bool offLine) {
	// CheckPlatform with false already rejects non-desktop platforms, and the FullFramework check
	// that follows repeats the same rule with the same message.
	bool isWINCE = false;
		CheckPlatform(isWINCE);
		if (!FullFramework) {
			throw new NotSupportedException(
					"API is supported only for Win32 Applications");
		}
		
                 // Here the lock is taken outside the try, so the catch handlers also run while
                 // the lock is held. The other overloads release the lock before their handlers
                 // log.
                 lock(m_ReaderHashLock)
                 {
		try {
		logger.Info("Creating Reader " + readerName, "ReaderFactory");
                IRFIDReader reader = CreateReaderInternal(readerName, model,
						configStream);

				// Connect runs only when offLine is false and construction returned a reader.
				if ((!offLine) && (reader != null)) {
					reader.Connect();
				}

                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }
                    m_ReaderHash.Add(readerName, reader);
                    logger.Info("Reader Created " + readerName, "ReaderFactory");
                    return reader;
        }
        catch (ReaderException re)

        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader "  + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
                    }
    }


        /// <summary>
        ///  Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="ipAddress">string</param>
        /// <param name="httpPort">int</param>
        /// <param name="tcpPort">int</param>
        /// <param name="notificationAddress">string</param>
        /// <param name="notificationPort">int</param>
        /// <param name="userName">string</param>
        /// <param name="password">string</param>
        /// <returns></returns>
      
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress,int httpPort,
			int tcpPort, string notificationAddress, int notificationPort, string userName, string password)
        {
			// Builds a reader from explicit network settings (address, HTTP and TCP ports,
			// notification endpoint, credentials) instead of a configuration document.
			bool isWINCE = false;
		CheckPlatform(isWINCE);
		try {
 		logger.Info("Creating Reader " + readerName,"ReaderFactory");
                 lock(m_ReaderHashLock)
                 {
                // This CreateReaderInternal overload has no RD5000 case, so asking for RD5000 here
                // ends in NotSupportedException, wrapped by the catch below into
                // InternalErrorException.
                IRFIDReader reader = CreateReaderInternal(readerName, model,ipAddress,
					httpPort, tcpPort, notificationAddress, notificationPort,  userName, password);



                    if (reader != null)
                    {
                       reader.Connect();                    
                    }

                    // The message mentions XML even on this path, where no configuration document
                    // is given; it reports the model the reader returned.
                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }
                    m_ReaderHash.Add(readerName, reader);
                    logger.Info("Reader Created "+readerName,"ReaderFactory");
			return reader;
                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }

        /// <summary>
        ///  Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="ipAddress">string</param>
        /// <param name="httpPort">int</param>
        /// <param name="tcpPort">int</param>
        /// <param name="notificationAddress">string</param>
        /// <param name="notificationPort">int</param>
        /// <param name="userName">string</param>
        /// <param name="password">string</param>
        /// <param name="offLine">bool</param>
        /// <returns></returns>
       
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int httpPort, 
			int tcpPort, string notificationAddress, int notificationPort,string userName, string password,bool offLine)
        {

			// Offline variant of the network-settings overload; it shares the XR480, XR400, XR440
			// and XR450 limit.
			bool isWINCE = false;
		CheckPlatform(isWINCE);
		try {
		logger.Info("Creating Reader " + readerName,"ReaderFactory");
                 lock(m_ReaderHashLock)
                 {
                IRFIDReader reader = CreateReaderInternal(readerName, model, ipAddress,
					httpPort, tcpPort, notificationAddress, 
					notificationPort, userName, password);

                    // When offLine is true, the address, ports and credentials are stored in the
                    // reader object, but no Connect is attempted.
                    if ((!offLine) && (reader != null))
                    {
						reader.Connect();
                    }

                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }

                    m_ReaderHash.Add(readerName, reader);
                    logger.Info("Reader Created"+readerName, "ReaderFactory");
			return reader;
                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }

        /// <summary>
        /// Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model">readerModel</param>
        /// <param name="ipAddress">string</param>
        /// <param name="tcpPort">int</param>
        /// <returns>Reader</returns>
       
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int tcpPort)
        {
		// Shortest network form: only an address and a TCP port. The matching CreateReaderInternal
		// accepts all five models, RD5000 included.
		bool isWINCE = false;
		CheckPlatform(isWINCE);
		try {
		logger.Info("Creating Reader " + readerName, "ReaderFactory");
                 lock(m_ReaderHashLock)
                 {
                // Any of the five models is built from readerName, ipAddress and tcpPort alone.
                IRFIDReader reader = CreateReaderInternal(readerName, model,ipAddress, tcpPort);

                    if (reader != null)
                    {
                        reader.Connect();                   
                    }

                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }
                    m_ReaderHash.Add(readerName, reader); 
                    logger.Info("Reader created "+readerName,"ReaderFactory");
			return reader;                

                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }

        /// <summary>
        /// Creates an instance of Reader
        /// </summary>
        /// <param name="readerName">string</param>
        /// <param name="model"></param>
        /// <param name="ipAddress">string</param>
        /// <param name="tcpPort">int</param>
        /// <param name="offLine">bool</param>
        /// <returns></returns>
        
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int tcpPort, bool offLine)
        {
			// Offline variant of the address-and-TCP-port overload.
			bool isWINCE = false;
		CheckPlatform(isWINCE);
		// Unlike the other overloads, the "Creating Reader" log line is outside the try, so an
		// exception from logging itself reaches the caller unwrapped.
		logger.Info("Creating Reader " + readerName, "ReaderFactory");
		try {
                 lock(m_ReaderHashLock)
                 {
                IRFIDReader reader = CreateReaderInternal(readerName, model,ipAddress, tcpPort);
                    // offLine true skips Connect, but the model check and registration still run.
                    if ((!offLine) && (reader != null))
                    {
                        reader.Connect();
                    }

                    if(reader.Model != model)
                    {
                        throw new InvalidParameterException("Invalid model set in XML as "+ reader.Model);
                    }

                    m_ReaderHash.Add(readerName, reader);                    
                    logger.Info("Reader Created " + readerName, "ReaderFactory");
			
			return reader;
                    }
            }        
        catch (ReaderException re)
        {
		    logger.Info("Error in CreateReader " + re.Message, "ReaderFactory");
            throw re;
        }
        catch (Exception e)
        {
		    logger.Info("Error in CreateReader " + e.Message, "ReaderFactory");
            throw new InternalErrorException("CreateReader Internal error : " + e.Message);
        }
    }


#endregion

#region Methods To Get Reader / Readers


        /// <summary>
        /// Gets the SDKVersion
        /// </summary>        
        
        public static string SDKVersion
        {
            get
            {
                // The version comes from the assembly holding this class, not from the calling
                // application.
                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                string version = thisAssembly.GetName().Version.ToString(); 

                string sdkVersion = version.Replace(".0.0", string.Empty);
                return sdkVersion;
            }
        }

        /// <summary>
        /// Gets the number of Readers.
        /// </summary>       
      
        public static int NoOfReaders
        {
            get
            {
                // Counted under the registry lock, so the value is a snapshot and may change as
                // soon as the lock is released.
                int noOfReaders;
                try
                {
                    logger.Info("Get No. Of Readers ", "ReaderFactory");
                    lock(m_ReaderHashLock)
                    {
                        // Shown code never sets the table to null, so in practice the first branch
                        // runs and the count is returned.
                        if( m_ReaderHash != null)
                        {
                            logger.Info("Get No. Of Readers executed ", "ReaderFactory");
                            noOfReaders = m_ReaderHash.Count;
                        }
                        else
                        {
                            logger.Info("Get No. Of Readers executed ", "ReaderFactory");
                            noOfReaders = 0;
                        }
                    }
                }
                catch (Exception e)
                {
		    logger.Info("Error in getting NoOfReaders : " + e.Message, "ReaderFactory");
                    // Any failure, including from the logger, reaches the caller as
                    // InternalErrorException.
                    throw new InternalErrorException("Readers NOT found" + e.Message);
                }
                return noOfReaders;
            }
        } // End of NoOfReaders
        
        
        /// <summary>
        /// Get a reader with the reader name
        /// </summary>
        /// <param name="name">Reader name
        /// </param>        
       
        public static IRFIDReader GetReader(string name)
        {
            // Every exception here, including the not-found case below, is caught by the single
            // catch and wrapped in InternalErrorException, so callers cannot tell "unknown name"
            // apart from other errors by exception type.
            try
            {
                logger.Info("GetReader " + name, "ReaderFactory");
                IRFIDReader reader = null;
                lock(m_ReaderHashLock)
                {
                    // Check Connections hash table
                    if(!m_ReaderHash.ContainsKey(name))
                    {
                        // A null name reaches ContainsKey, which throws ArgumentNullException for
                        // a Hashtable; that is also wrapped below.
                        throw new InvalidParameterException(" Reader NOT found " + name);
                    }
                    reader = (IRFIDReader) m_ReaderHash[name];
                }
                logger.Info("GetReader executed", "ReaderFactory");
                // The same registered instance is returned to every caller; it stays registered
                // until DeleteReader or DeleteAllReaders removes it.
                return reader;
            }
            catch (Exception e)
            {
				logger.Info("Error in GetReader : " + e.Message, "ReaderFactory");
                throw new InternalErrorException("GetReader Internal error : " + e.Message);
            }
        }



        /// <summary>
        /// Get the connection status for the reader
        /// </summary>
        /// <param name="readerName">Reader for which connection status is requested
        /// </param>
       
        public static ReaderStatus GetReaderStatus(string readerName)
        {
            logger.Info("GetReaderStatus " + readerName, "ReaderFactory");
			// Null or empty names are rejected before the try, so this InvalidParameterException
			// reaches the caller without being wrapped.
			if(readerName==null || readerName == string.Empty)
			{
				throw new InvalidParameterException("readerName cannot be empty.");
			}
            IRFIDReader reader = null;
            try
            {
                lock(m_ReaderHashLock)
                {
                    // Check Connections hash table
                    if( !m_ReaderHash.ContainsKey(readerName))
                    {
                        throw new InvalidParameterException("Reader not defined." + readerName);
                    }
                    reader = (IRFIDReader) m_ReaderHash[readerName];
                    logger.Info("GetReaderStatus executed successfully" + readerName, "ReaderFactory");
                    // ReaderStatus is read while the registry lock is still held, so the reader
                    // cannot be deleted during the read.
                    return reader.ReaderStatus;
                }
            }
            catch(ReaderException re)
            {
                logger.Info("Error in GetReaderStatus : " + re.Message, "ReaderFactory");
                // A ReaderException passes through unchanged; whether the not-found
                // InvalidParameterException takes this path depends on its base type.
                throw re;
            }
            catch (Exception e)
            {
				logger.Info("Error in GetReaderStatus : " + e.Message, "ReaderFactory");
                // Other failures are wrapped in ReaderException with the original kept as the
                // inner exception.
                throw new ReaderException("Error in retreiving reader status : ", e);
            }
        }

#endregion

#region Deleting Reader / Readers


        /// <summary>
        /// Deletes the specified reader
        /// </summary>
        /// <param name="readerName">specified the reader name
        /// </param>
      
        public static void DeleteReader(string readerName)
        {
        // The public wrapper only takes the lock; finding, removing and disposing happen in
        // DeleteReaderInternal.
        try
        {
		logger.Info("Deleting Reader " + readerName,"ReaderFactory");
            lock(m_ReaderHashLock)
            {
                // DeleteReaderInternal does not lock by itself and depends on this lock being
                // held.
                DeleteReaderInternal(readerName);
            }
		logger.Info("Deleted Reader " + readerName,"ReaderFactory");
        }
    	catch(ReaderException re)
    	{
			logger.Info("Error in DeleteReader : " + re.Message, "ReaderFactory");
			throw re;
    	}
        catch (Exception e)
        {
			logger.Info("Error in DeleteReader : " + e.Message, "ReaderFactory");
            // The original exception is kept as the inner exception.
            throw new InternalErrorException("Error in deleting the reader",e);
        }
    }


        /// <summary>
        /// Gets all reader names
        /// </summary>
        
        public static string[] GetAllReaderNames()
        {
            // The returned array is a copy, so later creates or deletes do not change it.
            logger.Info("Get All Reader Names","ReaderFactory");
            try
            {
                lock(m_ReaderHashLock)
                {
                    // An empty registry is treated as an error, not as an empty array; callers
                    // that may find no readers must catch this or check NoOfReaders first.
                    if(m_ReaderHash == null || m_ReaderHash.Count ==0)
                    {
                        throw new InternalErrorException("No Reader defined.");
                    }

                    // Hashtable key order is not specified, so the names are in no particular
                    // order, not the order they were created in.
                    ICollection keys = m_ReaderHash.Keys;
                    string[] readerNames = new string[keys.Count];
                    // CopyTo fills the array from index 0; the array has exactly keys.Count slots
                    // because both are read under the same lock.
                    keys.CopyTo(readerNames,0);
                    logger.Info("GetAllReaderNames executed successfully","ReaderFactory");
                    return readerNames;
                }
            }
            catch(ReaderException re)
            {
				// InternalErrorException from the empty check lands here if it is a
				// ReaderException and is rethrown unchanged; otherwise the next handler wraps it
				// again.
				logger.Info("Error in GetAllReaderNames : " + re.Message, "ReaderFactory");
                throw re;
            }
            catch (Exception e)
            {
				logger.Info("Error in GetAllReaderNames : " + e.Message, "ReaderFactory");
                throw new InternalErrorException("Readers NOT found" + e.Message);
            }
        }

        /// <summary>
        /// Deletes all the readers
        /// </summary>
        public void Dispose() 
        {
           // All state is static, so disposing any one ReaderFactory instance deletes every
           // registered reader in the process.
           DeleteAllReaders();
        }

        /// <summary>
        /// Deletes all the readers
        /// </summary>
        
        public static void DeleteAllReaders()
        {
            try
            {
            // The outer catch below logs and does not rethrow, so a failure in this method is seen
            // only in the log.
            logger.Info("Deleting All Readers","ReaderFactory");
		        lock(m_ReaderHashLock)
                {
                    // Returning early means GetAllReaderNames is not reached, because it would
                    // throw for an empty registry.
                    if (m_ReaderHash == null || m_ReaderHash.Count == 0)
                        return;

		            // GetAllReaderNames takes the same lock again. C# lock is re-entrant on the
		            // same thread, so this does not block. The copied array also lets
		            // DeleteReaderInternal remove entries from the table during the loop.
		            string[] readerNames = GetAllReaderNames();
                    foreach(string readerName in readerNames)
                    {
			            try
			            {
			                // Each call removes the entry before disposing the reader, so readers
			                // deleted before a failure are gone from the table even if the loop
			                // stops early.
			                DeleteReaderInternal(readerName);
			            }
			            catch(Exception e)
			            {
							logger.Info("Error in DeleteAllReaders : " + e.Message, "ReaderFactory");
				        // Throwing here stops the loop and skips Clear below; the remaining
				        // readers stay registered, and the outer handler logs the failure.
				        throw new InternalErrorException("Could not execute DeleteAllReaders" + e.Message);
			            }
                    }
                    // After every entry has been removed one by one the table should already be
                    // empty; Clear makes sure of it.
                    m_ReaderHash.Clear();
		        }
				logger.Info("Deleted All Readers","ReaderFactory");
            }
            catch (Exception e)
            {
				logger.Info("Error in DeleteAllReaders" + e.Message, "ReaderFactory");
            }
        }

        /// <summary>
        /// Sets and gets the current log level.
        /// Logs are written for the specified log level and higher levels. 
        /// </summary>        

        public static Level LogLevel
        {
            set
            {
                // The level is kept by the shared logger, so it applies to every logging call in
                // the process, not just this class. It starts as Level.Off from the static
                // constructor.
                logger.CurrentLevel = value;
            }
            get
            {
                return logger.CurrentLevel;
            }
        }
#endregion

#region ReaderFactory Private Methods

        /// <summary>
        /// Enforces the platform rule named by the flag. True means WinCE only with at most one
        /// registered reader; false means desktop only.
        /// </summary>
        private static void CheckPlatform(bool supportWINCE) {


			if(supportWINCE)
			{
            if(FullFramework)
            {
                throw new NotSupportedException("API is supported only for WinCE Applications");
            }
	    // Counted without taking the registry lock; on WinCE a second reader is refused once one
	    // is registered.
	    if(m_ReaderHash.Count >= 1)
            {
                throw new NotSupportedException("API supports only one reader");
            }

            }
            else
			{
            // Every CreateReader overload passes false, so on WinCE all of them stop here with
            // NotSupportedException before any reader is built.
            if(!FullFramework)
            {
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
			}
        }
 

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, Stream configParams)
        {
            // Checked again here, so the internal builder also rejects non-desktop platforms even
            // when called without CheckPlatform.
            if (!FullFramework)
            {
		logger.Info("API is supported only for Win32 Applications", "ReaderFactory");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            // A null or empty name is refused because the name is the registry key and the lookup
            // handle.
            if (readerName == null || readerName == string.Empty)
            {
				logger.Info(" Reader name cannot be empty", "ReaderFactory");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }

            IRFIDReader reader = null;

            // Callers hold the registry lock, so this check and the later Add in CreateReader
            // happen as one step.
            if(m_ReaderHash.ContainsKey(readerName))
            {
		logger.Info("Reader Already exists " + readerName, "ReaderFactory");
                throw new InvalidParameterException(" Reader Already exists " + readerName);
            }

            // Only XR480, XR400, XR440, XR450 and RD5000 can be created. Any other model value throws
            // NotSupportedException before a reader object exists.
            switch(model)
            {
                case ReaderModel.XR480:
				    // The stream is handed to the reader constructor, and this method neither
				    // reads nor closes it, so the caller still owns it.
				    reader = new ReaderXR480(readerName,configParams);                
                    break;
	case ReaderModel.XR400:
		    reader = new ReaderXR400(readerName ,configParams);
           	    break;
		case ReaderModel.XR440:
				    reader = new ReaderXR440(readerName ,configParams);                
               	    break;
		case ReaderModel.XR450:
				    reader = new ReaderXR450(readerName ,configParams);
               	    break;
		case ReaderModel.RD5000:
				    reader = new ReaderRD5000(readerName ,configParams);
               	    break;
                default :
				    throw new NotSupportedException("Not supported for the model "+ model);                                        
            }
            
            return reader; 
            
        }



        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, string configParamsString)
        {
            if (!FullFramework)
            {
		logger.Info("API is supported only for Win32 Applications", "ReaderFactory");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == string.Empty)
            {
         	logger.Info(" Reader name cannot be empty", "ReaderFactory");
               throw new InvalidParameterException(" Reader name cannot be empty");
            }

            IRFIDReader reader = null;

            // Unlike the stream version, a duplicate name is not logged before throwing; the
            // caller's catch logs the message anyway.
            if (m_ReaderHash.ContainsKey(readerName))
            { 
                throw new InvalidParameterException(" Reader Already exists " + readerName);
            }

            // Same five models as the stream builder; the case order differs but changes nothing.
            switch (model)
            {
                case ReaderModel.XR480:
                    reader = new ReaderXR480(readerName,configParamsString);                
                    break;
		case ReaderModel.XR440:
                    reader = new ReaderXR440(readerName,configParamsString);                
                    break;
		case ReaderModel.XR400:
                    reader = new ReaderXR400(readerName,configParamsString);                
                    break;
		case ReaderModel.XR450:
                    reader = new ReaderXR450(readerName,configParamsString);
                    break;
		case ReaderModel.RD5000:
                    reader = new ReaderRD5000(readerName,configParamsString);
                    break;
                default :
			throw new NotSupportedException("Not supported for the model "+ model);                                
            }
            
            return reader;
        }

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model,string ipAddress,
			int httpPort,int tcpPort,string notificationAddress,int notificationPort, string userName, string password)
        {
            if (!FullFramework)
            {
		logger.Info("API is supported only for Win32 Applications", "ReaderFactory");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == string.Empty)
            {
        	logger.Info(" Reader name cannot be empty","ReaderFactory");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }

            IRFIDReader reader = null;

            if (m_ReaderHash.ContainsKey(readerName))
            {
                throw new InvalidParameterException(" Reader Already exists " + readerName);
            }

            // Only four models are listed; RD5000 goes to the default case.
            switch (model)
            {
                case ReaderModel.XR480:
                    reader = new ReaderXR480(readerName, ipAddress,httpPort, tcpPort, notificationAddress, 
						notificationPort, userName, password);
                    break;
		case ReaderModel.XR400:
                    reader = new ReaderXR400(readerName, ipAddress, httpPort, tcpPort, notificationAddress, 
						notificationPort, userName, password);
                    break;
		case ReaderModel.XR440:
                    reader = new ReaderXR440(readerName, ipAddress, httpPort, tcpPort, notificationAddress, 
						notificationPort, userName, password);
                    break;
		case ReaderModel.XR450:
                    reader = new ReaderXR450(readerName, ipAddress, httpPort, tcpPort, notificationAddress, 
						notificationPort, userName, password);
                    break;
                // Reached for RD5000 and any other model not listed; nothing has been built at
                // this point.
                default:
			throw new NotSupportedException("Not supported for the model "+ model);                       
            }
            return reader;
        }

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model,string ipAddress, int tcpPort)
        {
            if (!FullFramework)
            {
		logger.Info("API is supported only for Win32 Applications", "ReaderFactory");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == string.Empty)
            {
         	logger.Info(" Reader name cannot be empty", "ReaderFactory");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }

            IRFIDReader reader = null;

            if (m_ReaderHash.ContainsKey(readerName))
            {
                throw new InvalidParameterException(" Reader Already exists " + readerName);
            }

		// Accepts all five models, so this is the only network-settings path that can build an
		// RD5000.
		switch (model)
            {
                case ReaderModel.XR480:
                    reader = new ReaderXR480(readerName, ipAddress, tcpPort);
                    break;
		case ReaderModel.XR400:
                    reader = new ReaderXR400(readerName, ipAddress, tcpPort);
                    break;
		case ReaderModel.XR440:
                    reader = new ReaderXR440(readerName, ipAddress, tcpPort);
                    break;
		case ReaderModel.XR450:
                    reader = new ReaderXR450(readerName, ipAddress, tcpPort);
                    break;
		case ReaderModel.RD5000:
                    reader = new ReaderRD5000(readerName, ipAddress, tcpPort);
                    break;
                default:
			throw new NotSupportedException("Not supported for the model "+ model);
                    
            }
            return reader;
        }

        /// <summary>
        /// Must run under m_ReaderHashLock; both callers take it. Every failure, including an
        /// unknown name, comes out as InternalErrorException naming the reader.
        /// </summary>
        static void DeleteReaderInternal(string readerName)
        {
		try{
			logger.Info("Deleting Reader " + readerName, "ReaderFactory");
               IRFIDReader reader;

                if(m_ReaderHash.ContainsKey(readerName))
                {
                    reader = (IRFIDReader) m_ReaderHash[readerName];
                    // The entry is removed before Dispose, so a reader whose Dispose throws is
                    // still unregistered and its name can be used again.
                    m_ReaderHash.Remove(readerName);
                    ((Reader)reader).Dispose();
                    logger.Info("Reader Deleted " + readerName, "ReaderFactory");
                }
                else
                {
                    // A name that was never registered, or was already deleted, ends here and is
                    // turned into InternalErrorException by the catch below.
                    throw new Exception("Can't find reader name from hash table");
                }
		}

                catch(Exception e)
            {
				logger.Info("Error in DeleteReaderInternal" + readerName + e.Message, "ReaderFactory");
                throw new InternalErrorException("Error in deleting the reader " + readerName , e);
	    }
        }

        /// <summary>
        /// Records which reader name owns an address and TCP port. A null reader is ignored.
        /// </summary>
        internal static void AddInReaderIpHash(IRFIDReader reader)
        {
            if (reader == null)
                return;
                
                try
                {    
                // Example: IpAddress "host" and TcpPort 3000 give the key "host:3000".
                string key = reader.IpAddress + ":" + reader.TcpPort; 
                // Hashtable.Add throws when the key is already present, and the empty catch
                // ignores that, so the first reader recorded for an address and port keeps the
                // entry.
                m_ReaderIpHash.Add(key, reader.ReaderName);
                }
                catch
                {
                    
                }            
        }
        
        /// <summary>
        /// Drops the address-and-port entry built the same way as in AddInReaderIpHash; a missing
        /// key or a failure is ignored.
        /// </summary>
        internal static void RemoveFromReaderIpHash(IRFIDReader reader)
        {
            if (reader == null)
                return;
            try
            {
                string key = reader.IpAddress + ":" + reader.TcpPort; 
                // Hashtable.Remove does nothing when the key is absent, so calling this twice is
                // harmless.
                m_ReaderIpHash.Remove(key);
            }
          catch
          {
              
          }
        }

        /// <summary>
        /// Reports whether another reader name already holds this reader's address and TCP port,
        /// and gives back that name. It only reads the table and never adds to it.
        /// </summary>
        internal static bool CheckReaderIp(IRFIDReader reader, out string existingReaderName)
        {
            // Set first so the out parameter holds a value on every return, including the null and
            // exception paths.
            existingReaderName = string.Empty;
            try
            {
                if (reader == null)
                    return false;

                string key = reader.IpAddress + ":" + reader.TcpPort;
                // Matching is exact string equality on "address:port", so the same device written
                // two different ways, such as a name and a numeric address, is not detected.
                if (m_ReaderIpHash.ContainsKey(key))
                {
                    existingReaderName = (string) m_ReaderIpHash[key];
                    return true;
                }

                return false;
            }
            catch
            {
                // Any exception, such as a reader property throwing, is reported as "no conflict",
                // with existingReaderName left empty.
                return false;
            }
        }

#endregion

#endregion
    } // End of class ReaderFactory
} // End of namespace TelbeLix
