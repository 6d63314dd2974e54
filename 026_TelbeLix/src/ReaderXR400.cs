/*
 * Creates XR400 reader objects by handing all construction to ReaderXRSeries and then recording
 * the model. Each constructor mirrors one base constructor: a configuration Stream, a
 * configuration string, the full set of connection settings, or an address and TCP port with
 * defaults for the rest. Failures inside the constructor bodies are logged through
 * ReaderFactory.logger at Info level and rethrown as ReaderException; exceptions from a base
 * constructor pass through unchanged, because the base call lies outside the body's try block.
 */
using System;
using System.IO;

namespace TelbeLix
{
    ///Class inherits the ReaderXRSeries and provides the specific behavior for ReaderXR400.
    
    
    internal class ReaderXR400:ReaderXRSeries
    {
         #region Constructors
        
        ///Constructor
        
        /// <param Name="readerName">Name</param>
        /// <param Name="configStream">Stream to Config file</param>
        public ReaderXR400(string readerName,Stream configStream) : base(readerName,configStream)
        {
            // The model is set after every base constructor has finished, so it replaces any model
            // value set during base construction.
            try
            {
                 m_Model = ReaderModel.XR400;
            }
            catch(ReaderException ex)
            {
                // A ReaderException is logged and rethrown as it is rather than wrapped, so
                // callers see its original type and message; the inner exception's message is
                // logged too when present.
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.InnerException.Message);
                }
                throw ex; 
            }
            catch(Exception ex)
            {
                // Any other exception is wrapped in a ReaderException with the original as its
                // inner exception.
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR400",ex);
            }
        }  

        ///Constructor
        
        /// <param Name="readerName">Name</param>
        /// <param Name="configStream">Stream to Config file</param>
        public ReaderXR400(string readerName,string configStream) : base(readerName,configStream)
        {
            try
            {
                // Same model assignment as the Stream overload, but here every exception,
                // ReaderException included, is wrapped.
                m_Model = ReaderModel.XR400;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR400",ex);
            }
        }                                               

        
        ///Constructor
        
        
        public ReaderXR400(string readerName,string ipAddress, int httpPort,int tcpPort, string notificationAddress, int notificationPort,
            string userName,string password): base(readerName,ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName,password)
        {
            try
            {
                // By this point the base constructor has validated and stored all eight settings
                // and called Init.
                m_Model = ReaderModel.XR400;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR400",ex);
            }
   
        }

        /// Constructor. 
        /// <param Name="readerName">The name of the reader.</param>
        /// <param Name="ipAddress">The IP address of the reader.</param>
        /// <param Name="tcpPort">The TCP port of the reader.</param>
        public ReaderXR400(string readerName, string ipAddress,int tcpPort) : base(readerName, ipAddress, tcpPort)
        {
            try
            {
                // Base construction has already filled in HTTP port 80, notification port 4000,
                // the default credentials and a notification address taken from local DNS.
                m_Model = ReaderModel.XR400;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR400: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR400",ex);
            }
        }
        #endregion Constructors
    } // class ReaderXR400

} // namespace TelbeLix
