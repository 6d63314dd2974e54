using System;

namespace TelbeLix
{
    /// <summary>
    /// This is the ReaderXR450 class.
    /// 
    /// An instance of this class is returned by ReaderFactory.Create when ReaderModel
    /// is XR450 by using appropriate parameters.
    /// </summary>
    class ReaderXR450 : ReaderXRSeries
    {

        #region Constructors

        /// <summary>
        ///     Constructor that accepts name of the reader and configuration Data.
        /// </summary>
        /// <param name="readerName">Unique Name of the reader.</param>
        /// <param name="configStream">ConfigData has the information of
        /// ipAddress, ports etc.</param>
        public ReaderXR450(String readerName, System.IO.Stream configStream) :
            base(readerName, configStream)
        {
            // The base constructor runs first, and the model is set only after it returns.
            try
            {
                m_Model = ReaderModel.XR450;
            }
            catch (Exception exObj)
            {
                // Logs the message and any inner message, then wraps the exception in
                // ReaderException for the caller.
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                    "ReaderXR450: " + exObj.Message);

                if (exObj.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                        "ReaderXR450: " + exObj.InnerException.Message);
                }

                throw new ReaderException("Error in constructing ReaderXR450", exObj);
            }
        }

        /// <summary>
        ///     Constructor that accepts name of the reader and configuration Data (is string).
        /// </summary>
        /// <param name="readerName">Unique Name of the reader.</param>
        /// <param name="configStream">ConfigData has the information of
        /// ipAddress, ports etc.</param>
        public ReaderXR450(String readerName, String configStream) :
            base(readerName, configStream)
        {
            // Same as the stream overload: the model is set after the base constructor parses the
            // configuration string.
            try
            {
                m_Model = ReaderModel.XR450;
            }
            catch (Exception exObj)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                    "ReaderXR450: " + exObj.Message);

                if (exObj.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                        "ReaderXR450: " + exObj.InnerException.Message);
                }

                // Any failure surfaces as ReaderException with the original as its inner
                // exception.
                throw new ReaderException("Error in constructing ReaderXR450", exObj);
            }
        }

        /// <summary>
        ///     Constructor that variables for XR Series Readers.
        /// </summary>
        /// <param name="readerName">Reader name given by User while creating instance.</param>
        /// <param name="ipAddress">Ip Address of the Reader</param>
        /// <param name="httpPort">Http Port of the Reader</param>
        /// <param name="tcpPort">Tcp Port for Interaction</param>
        /// <param name="notificationAddress">Notification Address associated with the instance.</param>
        /// <param name="notificationPort">Notification Port associated with the instance</param>
        /// <param name="userName">UserName for this Reader</param>
        /// <param name="password">Password for this Reader User</param>
        public ReaderXR450(String readerName,
                        String ipAddress,
                        int httpPort,
                        int tcpPort,
                        String notificationAddress,
                        int notificationPort,
                        String userName,
                        String password) :
            base(readerName,
                ipAddress,
                httpPort,
                tcpPort,
                notificationAddress,
                notificationPort,
                userName,
                password)
        {
            // Only the model is set here. Address, ports and credentials are handled by the base
            // constructor.
            try
            {
                m_Model = ReaderModel.XR450;
            }
            catch (Exception exObj)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                    "ReaderXR450: " + exObj.Message);

                if (exObj.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                        "ReaderXR450: " + exObj.InnerException.Message);
                }

                throw new ReaderException("Error in constructing ReaderXR450", exObj);
            }
        }

        /// <summary>
        ///     Constructor that variables for XR Series Readers.
        /// </summary>
        /// <param name="readerName">Reader name given by User while creating instance.</param>
        /// <param name="ipAddress">Ip Address of the Reader</param>
        /// <param name="tcpPort">Tcp Port for Interaction</param>
        public ReaderXR450(String readerName,
                        String ipAddress,
                        int tcpPort) :
            base(readerName,
                ipAddress,
                tcpPort)
        {
            // Same pattern for the address-and-port-only overload.
            try
            {
                m_Model = ReaderModel.XR450;
            }
            catch (Exception exObj)
            {
                ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                    "ReaderXR450: " + exObj.Message);

                if (exObj.InnerException != null)
                {
                    ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing " +
                        "ReaderXR450: " + exObj.InnerException.Message);
                }

                throw new ReaderException("Error in constructing ReaderXR450", exObj);
            }
        }
        #endregion
    }
}
