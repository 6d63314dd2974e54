/*
 * Reader type for the XR440 model: each of the four constructors passes its arguments unchanged to
 * the matching ReaderXR400 constructor and then only replaces the model recorded in m_Model.
 * Errors raised inside a constructor body are logged through ReaderFactory.logger, together with
 * the inner exception's message when there is one, and rethrown as a ReaderException that keeps
 * the original as its inner exception.
 */
using System;
using System.IO;


namespace TelbeLix
{
    class ReaderXR440 : ReaderXR400
    {
        #region Constructor...
        /// <summary>
        /// The base constructor runs before this try block, so an exception thrown by ReaderXR400
        /// reaches the caller without passing through this logging and wrapping.
        /// </summary>
        public ReaderXR440(string readerName, Stream configStream) : base(readerName, configStream)
        {
            try
            {
                // Set the Model...
                m_Model = ReaderModel.XR440;
            }
            catch (System.Exception ex)
            {
                // Logged at Info level with the reader name as prefix, so the failure can be
                // matched to a specific reader before the exception propagates.
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if (ex.InnerException != null)
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                throw new ReaderException("Error in constructing ReaderXR440", ex);
            }
        }

        /// <summary>
        /// Takes the configuration argument as a string and hands it to the base unchanged;
        /// otherwise identical to the Stream overload.
        /// </summary>
        public ReaderXR440(string readerName, string configStream) : base(readerName, configStream)
        {
            try
            {
                // Set the Model...
                m_Model = ReaderModel.XR440;
            }
            catch (System.Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if (ex.InnerException != null)
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                throw new ReaderException("Error in constructing ReaderXR440", ex);
            }
        }

        /// <summary>
        /// All eight arguments go to the base constructor as they are; this body only sets the
        /// model.
        /// </summary>
        public ReaderXR440(string readerName, string ipAddress, int httpPort, int tcpPort, string notificationAddress,
                              int notificationPort, string userName, string password) : base(readerName, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName, password)
        {
            try
            {
                // Set the Model...
                m_Model = ReaderModel.XR440;
            }
            catch (System.Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if (ex.InnerException != null)
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                throw new ReaderException("Error in constructing ReaderXR440", ex);
            }
        }

        /// <summary>
        /// Shortest overload: name, address and TCP port only, forwarded unchanged to the base.
        /// </summary>
        public ReaderXR440(string readerName, string ipAddress, int tcpPort) : base(readerName, ipAddress, tcpPort)
        {
            try
            {
                // Set the Model...
                m_Model = ReaderModel.XR440;
            }
            catch (System.Exception ex)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.Message);
                if (ex.InnerException != null)
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR440: " + ex.InnerException.Message);
                throw new ReaderException("Error in constructing ReaderXR440", ex);
            }
        }
        #endregion//constructor
    } // ReaderXR440
}
