/*
 * Defines an XR480 reader model as a thin layer over ReaderXRSeries. Each of its four constructors
 * passes its arguments unchanged to the matching base constructor and then sets m_Model to
 * ReaderModel.XR480. Every constructor wraps that assignment in the same handler: it logs the
 * error, and any inner error, through ReaderFactory.logger with the reader name as prefix, then
 * rethrows it as a ReaderException.
 */
#region

using System;
using System.IO;

#endregion


namespace TelbeLix
{
    internal class ReaderXR480: ReaderXRSeries
    {
         /// <summary>
         /// Builds the reader from a configuration Stream. The base constructor runs before the try
         /// block, so anything it throws reaches the caller as is and is not turned into the
         /// ReaderException below.
         /// </summary>
         public ReaderXR480(string readerName, Stream configStream)
            : base(readerName, configStream)
         {
            try
            {
                
                // Runs only after the base constructor has returned, so the XR480 value is what
                // this instance holds once construction ends.
                m_Model = ReaderModel.XR480;
            }
            catch (Exception ex)
            {
                ReaderFactory.logger.Info
                    (m_ReaderName + ": Error in constructing ReaderXR480: " + ex.Message);
                // Dump the Inner execption if any
                if (ex.InnerException != null)
                {
                    // The inner exception's message is logged on its own line, so the underlying
                    // cause is recorded alongside the outer message.
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: "
                                              + ex.InnerException.Message);
                }
                // The original exception is passed as the inner exception, so callers keep the
                // full cause chain.
                throw new ReaderException
                    ("Error in constructing ReaderXR480", ex);
            }
        }
        /// <summary>
        /// Same flow as the Stream overload, but the configuration is given as a string.
        /// </summary>
        public ReaderXR480(string readerName, string configStream)
            : base(readerName, configStream)
            {
                try
                {
                    
                    m_Model = ReaderModel.XR480;
                }
                catch (Exception ex)
                {
                    ReaderFactory.logger.Info
                        (m_ReaderName + ": Error in constructing ReaderXR480: " + ex.Message);
                    // Dump the Inner execption if any
                    if (ex.InnerException != null)
                    {
                        ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: "
                                                  + ex.InnerException.Message);
                    }
                    throw new ReaderException
                        ("Error in constructing ReaderXR480", ex);
                }
        }
         /// <summary>
         /// Forwards all eight connection and login values to the base in the same order.
         /// </summary>
         public ReaderXR480(string readerName, string ipAddress, int httpPort, int tcpPort, 
            string notificationAddress, int notificationPort, 
            string userName, string password)
             : base(readerName, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName, password)
         {
             try
             {
                 m_Model = ReaderModel.XR480;
             }
             catch (Exception ex)
             {
                 ReaderFactory.logger.Info
                     (m_ReaderName + ": Error in constructing ReaderXR480: " + ex.Message);
                 // Dump the Inner execption if any
                 if (ex.InnerException != null)
                 {
                     ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: "
                                               + ex.InnerException.Message);
                 }
                 throw new ReaderException
                     ("Error in constructing ReaderXR480", ex);
             }
         }
        /// <summary>
        /// Shortest overload: only the name, address and TCP port go to the base. The error
        /// handling matches the other constructors.
        /// </summary>
        public ReaderXR480(string readerName, string ipAddress, int tcpPort)
            : base(readerName, ipAddress, tcpPort)
            {
                try
                {
                    m_Model = ReaderModel.XR480;
                }
                catch (Exception ex)
                {
                    ReaderFactory.logger.Info
                        (m_ReaderName + ": Error in constructing ReaderXR480: " + ex.Message);
                    // Dump the Inner execption if any
                    if (ex.InnerException != null)
                    {
                        ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: "
                                                  + ex.InnerException.Message);
                    }
                    throw new ReaderException
                        ("Error in constructing ReaderXR480", ex);
                }
        }
    }
}
