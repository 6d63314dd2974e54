namespace TelbeLix
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;

    ///<summary>
    ///Factory class that is responsible to create a reader instance based on the reader type supplied.
    ///Irrespective of the number of reader instances created ,only one instance would exist in the application.
    ///</summary>
    public class ReaderFactory : IDisposable
    {
        #region Private_Members

        /// <summary>
        /// Every reader made by this factory, keyed by name. The table is static, so all
        /// ReaderFactory instances in the process share it. The create and delete paths take
        /// m_ReaderHashLock, so a name check and the insert or removal that follows happen as one
        /// step.
        /// </summary>
        static Hashtable m_ReaderHash = new Hashtable();
        static Hashtable m_ReaderIpHash = new Hashtable();
        static object m_ReaderHashLock = new object();
        /// <summary>
        /// Fixed key for the two overloads that take no name. Those overloads also require an empty
        /// table, so at most one reader ever sits under this key.
        /// </summary>
        static string m_DefaultReaderName = "DeviceSymReader";

        #endregion

        #region Public_Methods

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configStream">configStream containing configuration for reader</param>
        ///<returns>An instance of created Reader object</returns> 
        public static IRFIDReader CreateReader(ReaderModel model, Stream configStream)
        {
            // true selects the WinCE rules in CheckPlatform: throw on the full framework, and
            // throw if any reader already exists, whatever its name.
            bool isWinCE = true;
            CheckPlatform(isWinCE);

            // ReaderException types are rethrown as they are. Anything else becomes an
            // InternalErrorException that carries only the original message, not the exception
            // itself.
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = null;

                    if (m_ReaderHash.ContainsKey(m_DefaultReaderName))
                        throw new InvalidParameterException(" Reader Already Exists " + m_DefaultReaderName);

                    switch (model)
                    {
                        case ReaderModel.RD5000:
                            reader = new DeviceReaderRD5000(m_DefaultReaderName, configStream);
                            break;
                        case ReaderModel.MC9090:
                            reader = new DeviceReaderMC9000(m_DefaultReaderName, configStream);
                            break;
                        default:
                            // Inside this namespace this resolves to
                            // TelbeLix.NotSupportedException, a ReaderException. It therefore
                            // leaves through the first catch unchanged rather than being wrapped.
                            throw new NotSupportedException("Not supported for the model " + model.ToString());
                    }

                    // The constructed reader reports its own model, taken from its configuration.
                    // A mismatch with the requested model rejects it before it is stored.
                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());
                    // The name check and this Add run under the same lock, so Add never meets a
                    // duplicate key.
                    m_ReaderHash.Add(m_DefaultReaderName, reader);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                throw RdrEx;
            }
            catch (Exception e)
            {
                throw new InternalErrorException("Error in creating reader : " + e.Message);
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configString">configStream containing configuration for reader</param>
        ///<returns>An instance of created Reader object</returns> 
        public static IRFIDReader CreateReader(ReaderModel model, string configString)
        {
            // Same rules as the Stream overload above: WinCE only, at most one reader, stored
            // under the fixed default name.
            bool isWinCE = true;
            CheckPlatform(isWinCE);

            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = null;

                    if (m_ReaderHash.ContainsKey(m_DefaultReaderName))
                        throw new InvalidParameterException(" Reader Already Exists " + m_DefaultReaderName);

                    switch (model)
                    {
                        case ReaderModel.RD5000:
                            reader = new DeviceReaderRD5000(m_DefaultReaderName, configString);
                            break;
                        case ReaderModel.MC9090:
                            reader = new DeviceReaderMC9000(m_DefaultReaderName, configString);
                            break;
                        default:
                            throw new NotSupportedException("Not supported for the model " + model.ToString());
                    }

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(m_DefaultReaderName, reader);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                throw RdrEx;
            }
            catch (Exception e)
            {
                throw new InternalErrorException("Error in creating reader : " + e.Message);
            }
        }



        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">specifies name for the reader.</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configStream">configStream containing configuration for reader</param>
        ///<returns>An instance of created Reader object</returns> 
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, Stream configStream)
        {
            // false selects the full-framework rules: throw on WinCE. There is no limit on how
            // many readers exist.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                Logger.instance.info("ReaderFactory:: Creating Reader " + readerName);
                lock (m_ReaderHashLock)
                {
                    // CreateReaderInternal rejects null, empty and duplicate names. It runs inside
                    // the lock, so no other thread can add the same name between that check and
                    // the Add below.
                    IRFIDReader reader = CreateReaderInternal(readerName, model, configStream);
                    reader.ReadMode = ReadMode.ONDEMAND;
                    if (reader != null)
                        reader.Connect();
                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());
                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created" + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.info("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.info("ReaderFactory:: Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">Name of reader</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configString">configString containing configuration for reader</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string configString)
        {
            // Full-framework overload. The reader is connected before it is stored, and no offline
            // option exists here.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                Logger.instance.info("ReaderFactory:: Creating Reader " + readerName);
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, configString);

                    // Connect precedes the model check and the insert. Either failing leaves the
                    // table unchanged.
                    if (reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created " + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory::Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader error : " + e.Message);
            }
        }


        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">Name of reader</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configParamsStr">Config paramamters to connect to reader</param>
        ///<param name="offLine">If true, the reader won't be connected.</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string configParamsStr, bool offLine)
        {
            // Same as the overload above, except that offLine decides whether Connect runs.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, configParamsStr);

                    // offLine skips only Connect. The reader is still model-checked and stored
                    // under its name.
                    if (!offLine && reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created " + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }


        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">name of the reader</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="configStream">configStream containing configuration for reader</param>
        ///<param name="offLine">If true, the reader won't be connected.</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, Stream configStream, bool offLine)
        {
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            if (!FullFramework)
            {
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            // The try sits inside the lock here. The lock is still released when an exception
            // leaves the block.
            lock (m_ReaderHashLock)
            {
                try
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, configStream);

                    if (!offLine && reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created " + readerName);
                    return reader;
                }
                catch (ReaderException RdrEx)
                {
                    Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                    throw RdrEx;
                }
                catch (Exception e)
                {
                    Logger.instance.error("ReaderFactory:: Error in CreateReader " + e.Message);
                    throw new InternalErrorException("CreateReader Internal error : " + e.Message);
                }
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">specifies name for the reader.</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="ipAddress">IPAdress of the reader</param>
        ///<param name="httpPort">http port of the reader</param>
        ///<param name="tcpPort">tcp port of the reader</param>
        ///<param name="notificationAddress">notification IPAdress for the reader</param>
        ///<param name="notificationPort">notification  port of the reader</param>
        ///<param name="userName">login user name for the reader</param>
        ///<param name="password">login password for the reader</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int httpPort, int tcpPort, string notificationAddress, int notificationPort, string userName, string password)
        {
            // Full-framework overload built from network settings. Name and duplicate checks are
            // the same as for the configuration overloads.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName, password);

                    if (reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created " + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory::Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">specifies name for the reader.</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="ipAddress">IPAdress of the reader</param>
        ///<param name="httpPort">http port of the reader</param>
        ///<param name="tcpPort">tcp port of the reader</param>
        ///<param name="notificationAddress">notification IPAdress for the reader</param>
        ///<param name="notificationPort">notification  port of the reader</param>
        ///<param name="userName">login user name for the reader</param>
        ///<param name="password">login password for the reader</param>
        ///<param name="offLine">If true, the reader won't be connected.</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int httpPort, int tcpPort, string notificationAddress, int notificationPort, string userName, string password, bool offLine)
        {
            // Same as the overload above, with offLine deciding whether Connect runs.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName, password);

                    if (!offLine && reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created" + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">specifies name for the reader.</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="ipAddress">IPAdress of the reader</param>
        ///<param name="tcpPort">tcp port of the reader</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int tcpPort)
        {
            // Overload taking only address and TCP port. It always attempts Connect.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, ipAddress, tcpPort);

                    if (reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader created " + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }

        ///<summary>
        ///Method to create the reader by supplying the configuration parameters such as IPAddress, tcpPort, etc.
        ///</summary>
        ///<param name="readerName">specifies name for the reader.</param>
        ///<param name="model">specifies Reader Model such as RD5000</param>
        ///<param name="ipAddress">IPAdress of the reader</param>
        ///<param name="tcpPort">tcp port of the reader</param>
        ///<param name="offLine">If true, the reader won't be connected.</param>
        ///<returns>An instance of created Reader object</returns>
        public static IRFIDReader CreateReader(string readerName, ReaderModel model, string ipAddress, int tcpPort, bool offLine)
        {
            // Address and port overload with offLine deciding whether Connect runs.
            bool isWinCE = false;
            CheckPlatform(isWinCE);
            try
            {
                lock (m_ReaderHashLock)
                {
                    IRFIDReader reader = CreateReaderInternal(readerName, model, ipAddress, tcpPort);

                    if (!offLine && reader != null)
                        reader.Connect();

                    if (reader.Model != model)
                        throw new InvalidParameterException("Invalid model set in XML as " + reader.Model.ToString());

                    m_ReaderHash.Add(readerName, reader);
                    Logger.instance.info("ReaderFactory:: Reader Created " + readerName);
                    return reader;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in CreateReader " + e.Message);
                throw new InternalErrorException("CreateReader Internal error : " + e.Message);
            }
        }

        ///<summary>
        ///Method to retrive the reader SDK version.
        ///</summary>
        ///<returns>Reader SDK version</returns>
        public static string SDKVersion
        {
            get
            {
                // GetExecutingAssembly is this library's assembly, so the version is the SDK's,
                // not the calling application's.
                System.Reflection.Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                string sdkVersion = exeAssembly.GetName().Version.ToString();
                return sdkVersion;
            }
        }

        ///<summary>
        ///Method to retrive the number of readers in the ReaderFactory.
        ///</summary>
        ///<returns>Number of Readers managed by ReaderFactory</returns>
        public static int NoOfReaders
        {
            get
            {
                int count = 0;
                try
                {
                    // The count is read under the lock, so it reflects a state between complete
                    // creates and deletes.
                    lock (m_ReaderHashLock)
                    {
                        if (m_ReaderHash != null)
                        {
                            count = m_ReaderHash.Count;
                        }
                        else
                            count = 0;
                    }
                }
                catch (Exception e)
                {
                    Logger.instance.error("ReaderFactory:: Error in getting NoOfReaders : " + e.Message);
                    throw new InternalErrorException("Readers NOT found" + e.Message);
                }
                return count;
            }
        }

        ///<summary>
        ///Method to get the reader instance given the reader name.
        ///</summary>
        ///<param name="name">Name of the Reader</param>
        ///<returns>An instance of Reader object</returns>
        public static IRFIDReader GetReader(string name)
        {
            try
            {
                lock (m_ReaderHash)
                {
                    IRFIDReader targetReader;
                    // The Hashtable indexer returns null for a missing key instead of throwing.
                    // The InvalidParameterException thrown here is caught below, so a missing name
                    // reaches the caller as an InternalErrorException. A null name makes the
                    // indexer throw, and ends the same way.
                    if ((targetReader = (IRFIDReader)m_ReaderHash[name]) == null)
                        throw new InvalidParameterException(" Reader NOT found " + name);
                    return targetReader;
                }
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in GetReader : " + e.Message);
                throw new InternalErrorException("GetReader Internal error : " + e.Message);
            }

        }

        ///<summary>
        ///Method to get the status of the reader given the reader name
        ///</summary>
        ///<param name="readerName">Name of the reader</param>
        ///<returns>Status of the Reader</returns>
        public static ReaderStatus GetReaderStatus(string readerName)
        {
            // This check runs before the try, so an empty or null name throws without being
            // logged.
            if (readerName == null || readerName == String.Empty)
            {
                throw new InvalidParameterException("readerName cannot be empty.");
            }
            IRFIDReader targetReader;
            try
            {
                lock (m_ReaderHashLock)
                {
                    // Checked explicitly because the indexer would return null for a missing name.
                    if (!m_ReaderHash.ContainsKey(readerName))
                    {
                        throw new InvalidParameterException("Reader not defined." + readerName);
                    }
                    targetReader = (IRFIDReader)m_ReaderHash[readerName];
                    Logger.instance.info("ReaderFactory:: GetReaderStatus executed successfully" + readerName);
                    return targetReader.ReaderStatus;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in GetReaderStatus : " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in GetReaderStatus : " + e.Message);
                // Non-reader errors are wrapped in ReaderException with the original kept as the
                // inner exception.
                throw new ReaderException("Error in retreiving reader status : ", e);
            }
        }

        ///<summary>
        ///Method to delete the reader instance given the reader name.
        ///</summary>
        ///<param name="readerName">Name of the Reader</param>
        public static void DeleteReader(string readerName)
        {
            try
            {
                lock (m_ReaderHashLock)
                {
                    // DeleteReaderInternal reports every failure as InternalErrorException, so
                    // errors here leave through the ReaderException catch unchanged.
                    DeleteReaderInternal(readerName);
                }
                Logger.instance.info("ReaderFactory:: Deleted Reader " + readerName);
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.error("ReaderFactory:: Error in DeleteReader : " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.error("ReaderFactory:: Error in DeleteReader : " + e.Message);
                throw new InternalErrorException("Error in deleting the reader", e);
            }
        }

        ///<summary>
        ///Method to retrive the names of the readers managed in the ReaderFactory.
        ///</summary>
        ///<returns>An array of strings representing the reader names</returns>
        public static string[] GetAllReaderNames()
        {
            try
            {
                lock (m_ReaderHashLock)
                {
                    // An empty table throws here instead of returning an empty array.
                    // DeleteAllReaders checks Count before calling this.
                    if ((m_ReaderHash == null) || (m_ReaderHash.Count == 0))
                    {
                        throw new InternalErrorException("No Reader defined.");
                    }
                    ICollection keyCol = m_ReaderHash.Keys;
                    string[] readerNames = new string[keyCol.Count];
                    // Copying the keys gives the caller a snapshot. Later creates or deletes do
                    // not change the returned array.
                    keyCol.CopyTo(readerNames, 0);
                    Logger.instance.info("ReaderFactory:: GetAllReaderNames executed successfully");
                    return readerNames;
                }
            }
            catch (ReaderException RdrEx)
            {
                Logger.instance.info("ReaderFactory:: Error in GetAllReaderNames : " + RdrEx.Message);
                throw RdrEx;
            }
            catch (Exception e)
            {
                Logger.instance.info("ReaderFactory:: Error in GetAllReaderNames : " + e.Message);
                throw new InternalErrorException("Readers NOT found" + e.Message);
            }

        }

        ///<summary>
        ///This method is used by the application to dispose all the resources used by the ReaderFactory instance. It is used to release RFIDReader internal
        ///objects and clean up any unmanaged resources that it may have. User should explicitly call the Dispose method to clean up unmanaged resources 
        ///particularly when using native (interop) code. Whenever the reader instance is created , the reference of the created reader is stored
        ///inside RFIDReader factory class. If user fails to use this method to release references, the memory occupied by the RFIDReader objects 
        ///may not be reclaimed which might lead to a memory leak.
        ///</summary>      
        public void Dispose()
        {
            // This instance method empties the static table, so disposing any ReaderFactory
            // deletes every reader in the process.
            DeleteAllReaders();
        }

        ///<summary>
        ///Method to delete all the reader instances managed in the ReaderFactory.
        ///</summary>
        public static void DeleteAllReaders()
        {
            try
            {
                lock (m_ReaderHashLock)
                {
                    if ((m_ReaderHash == null) || (m_ReaderHash.Count == 0))
                        return;
                    // lock is re-entrant for the owning thread, so GetAllReaderNames can take
                    // m_ReaderHashLock again. Names are copied before the loop because
                    // DeleteReaderInternal removes entries, and a Hashtable enumerator throws once
                    // the table changes.
                    string[] readerNames = GetAllReaderNames();

                    foreach (string readerName in readerNames)
                    {
                        try
                        {
                            DeleteReaderInternal(readerName);
                        }
                        catch (Exception e)
                        {
                            Logger.instance.error("ReaderFactory:: Error in DeleteAllReaders : " + e.Message);
                            // The first failure ends the loop. Readers after it stay in the table,
                            // because the Clear below is skipped.
                            throw new InternalErrorException("Could not execute DeleteAllReaders" + e.Message);
                        }
                    }
                    //clear hash table
                    m_ReaderHash.Clear();
                }
                Logger.instance.info("ReaderFactory:: Deleted All Readers");
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so DeleteAllReaders and Dispose return
                // normally even when some readers remain.
                Logger.instance.error("ReaderFactory:: Error in DeleteAllReaders" + e.Message);
            }

        }
        #endregion

        #region Private_Methods

        /// <summary>
        /// supportWINCE true: only WinCE, and only while the table is empty. false: any platform
        /// but WinCE. Callers run this before their try, so its exception is neither logged nor
        /// wrapped.
        /// </summary>
        private static void CheckPlatform(bool supportWINCE)
        {
            if (supportWINCE)
            {
                if (FullFramework)
                    throw new NotSupportedException("API is supported only for WinCE Applications");

                if (m_ReaderHash.Count >= 1)
                    throw new NotSupportedException("API supports only one reader");
            }
            else
            {
                if (!FullFramework)
                    throw new NotSupportedException("API is supported only for Win32 Applications");
            }
        }

        internal static bool FullFramework
        {
            get
            {
                // Any platform ID other than WinCE counts as the full framework.
                return Environment.OSVersion.Platform != PlatformID.WinCE;
            }
        }

        /// <summary>
        /// The caller must hold m_ReaderHashLock. The duplicate check here and the caller's Add
        /// must not be separated by another thread.
        /// </summary>
        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, Stream configParams)
        {
            if (!FullFramework)
            {
                Logger.instance.error("ReaderFactory:: API is supported only for Win32 Applications");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            // Null and empty names are rejected. Whitespace-only names pass.
            if (readerName == null || readerName == String.Empty)
            {
                Logger.instance.error("ReaderFactory:: Reader name cannot be empty");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }
            IRFIDReader reader = null;
            // Hashtable compares string keys with ordinal, case-sensitive equality, so "Reader1"
            // and "reader1" are different readers.
            if (m_ReaderHash.ContainsKey(readerName))
            {
                Logger.instance.error("ReaderFactory:: Reader Already exists " + readerName);
                throw new InvalidParameterException(" Reader Already exists " + readerName);
            }


            switch (model)
            {
                case ReaderModel.RD5000:
                    reader = new DeviceReaderRD5000(readerName, configParams);
                    break;
                case ReaderModel.MC9090:
                    reader = new DeviceReaderMC9000(readerName, configParams);
                    break;
                default:
                    throw new NotSupportedException("Not supported for the model " + model.ToString());
            }
            return reader;
        }

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, string configParamsString)
        {
            if (!FullFramework)
            {
                Logger.instance.error("ReaderFactory:: API is supported only for Win32 Applications");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == String.Empty)
            {
                Logger.instance.error("ReaderFactory:: Reader name cannot be empty");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }

            IRFIDReader reader = null;
            if (m_ReaderHash.ContainsKey(readerName))
                throw new InvalidParameterException(" Reader Already exists " + readerName);

            switch (model)
            {
                case ReaderModel.RD5000:
                    reader = new DeviceReaderRD5000(readerName, configParamsString);
                    break;
                case ReaderModel.MC9090:
                    reader = new DeviceReaderMC9000(readerName, configParamsString);
                    break;
                default:
                    throw new NotSupportedException("Not supported for the model " + model.ToString());
            }
            return reader;
        }

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, string ipAddress, int httpPort, int tcpPort, string notificationAddress,
            int notificationPort, string userName, string password)
        {
            if (!FullFramework)
            {
                Logger.instance.error("ReaderFactory:: API is supported only for Win32 Applications");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == String.Empty)
            {
                Logger.instance.info("ReaderFactory:: Reader name cannot be empty");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }
            if (m_ReaderHash.ContainsKey(readerName))
                throw new InvalidParameterException(" Reader Already exists " + readerName);

            throw new NotSupportedException("Not supported for the model " + model.ToString());
        }

        private static IRFIDReader CreateReaderInternal(string readerName, ReaderModel model, string ipAddress, int tcpPort)
        {
            if (!FullFramework)
            {
                Logger.instance.error("ReaderFactory:: API is supported only for Win32 Applications");
                throw new NotSupportedException("API is supported only for Win32 Applications");
            }
            if (readerName == null || readerName == String.Empty)
            {
                Logger.instance.error("ReaderFactory:: Reader name cannot be empty");
                throw new InvalidParameterException(" Reader name cannot be empty");
            }
            if (m_ReaderHash.ContainsKey(readerName))
                throw new InvalidParameterException(" Reader Already exists " + readerName);

            throw new NotSupportedException("Not supported for the model " + model.ToString());
        }

        /// <summary>
        /// The caller must hold m_ReaderHashLock.
        /// </summary>
        private static void DeleteReaderInternal(string readerName)
        {
            try
            {
                Logger.instance.info("ReaderFactory:: Deleting Reader " + readerName);
                // An unknown name throws a plain Exception, which the catch below turns into
                // InternalErrorException.
                if (!m_ReaderHash.ContainsKey(readerName))
                    throw new Exception("Can't find reader name from hash table");

                IRFIDReader reader = (IRFIDReader)m_ReaderHash[readerName];
                // The entry is removed before Dispose, so the name is free again even if the cast
                // or Dispose throws. The error still reaches the caller. The cast requires every
                // stored reader to derive from Reader.
                m_ReaderHash.Remove(readerName);
                ((Reader)reader).Dispose();
                Logger.instance.info("ReaderFactory:: Reader Deleted " + readerName);
            }
            catch (Exception e)
            {
                Logger.instance.info("ReaderFactory:: Error in DeleteReaderInternal" + readerName + e.Message);
                throw new InternalErrorException("Error in deleting the reader " + readerName, e);
            }
        }

        #endregion
    }
}
