/*
 * Creates XR440 reader objects on top of ReaderXR400, with one constructor for each base
 * constructor. Construction runs Reader, ReaderXRSeries and ReaderXR400 in turn; ReaderXR400 sets
 * the model to XR400 and the body here then overwrites it with XR440, so the finished object
 * reports XR440. Exceptions in these bodies are logged at Info level, with the inner message when
 * present, and wrapped in ReaderException, while exceptions from base constructors propagate
 * unchanged, already logged or wrapped by the base.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace TelbeLix
{
    ///Class inherits the ReaderXR400 and provides the specific behavior for ReaderXR440.
    
    
    internal class ReaderXR440 : ReaderXR400
    {
         #region Constructors
        
        ///Constructor
        
        /// <param Name="readerName">Name</param>
        /// <param Name="configStream">Stream to Config file</param>
        public ReaderXR440(string readerName,Stream configStream) : base(readerName,configStream)
        {
            // Unlike ReaderXR400's Stream constructor there is no separate ReaderException catch,
            // so any exception here, a ReaderException included, is wrapped.
            try
            {
                m_Model = ReaderModel.XR440;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR440",ex);
            }
        }

        ///Constructor
        
        /// <param Name="readerName">Name</param>
        /// <param Name="configStream">Stream to Config file</param>
        public ReaderXR440(string readerName,string configStream) : base(readerName,configStream)
        {
            try
            {
                // Overwrites the XR400 value just stored by the ReaderXR400 constructor body.
                m_Model = ReaderModel.XR440;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR440",ex);
            }
        }                

        
        ///Constructor. 
        
        
        public ReaderXR440(string readerName,string ipAddress, int httpPort,int tcpPort, string notificationAddress, int notificationPort,
            string userName,string password): base(readerName, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName,password)
        {
            // ReaderXRSeries validated and stored the settings before this body starts, so a
            // validation failure there never reaches this catch.
            try
            {
                m_Model = ReaderModel.XR440;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR440",ex);
            }
        }

        
        ///Constructor. Creates a reader object.
        
        /// <param Name="readerName">The name of the reader.</param>
        /// <param Name="ipAddress">The IP address of the reader.</param>
        /// <param Name="tcpPort">The TCP port of the reader.</param>
        public ReaderXR440(string readerName, string ipAddress, int tcpPort) : base(readerName, ipAddress, tcpPort)
        {
            // The HTTP port, notification port and credentials take the same defaults as in
            // ReaderXRSeries' three-argument constructor.
            try
            {
                m_Model = ReaderModel.XR440;
            }
            catch(Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if(ex.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                }
                throw new ReaderException("Error in constructing ReaderXR440",ex);
            }
        }                
        #endregion Constructors
    } // class ReaderXR440
} // namespace TelbeLix
