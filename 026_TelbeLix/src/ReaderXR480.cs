/*
 * Specializes the XR-series reader for the XR480 model: every constructor passes its arguments to
 * the base and then records the model. Failures in the constructor body are logged and rethrown as
 * a ReaderException by ConstructionFailed. Exceptions from the base constructor happen before the
 * try and pass through unwrapped.
 */
using System;
using System.IO;

namespace TelbeLix
{
	internal class ReaderXR480: ReaderXRSeries
	{
		public ReaderXR480(string readerName, Stream configStream) : base(readerName, configStream)
		{
			try
			{
				m_Model = ReaderModel.XR480;
			}
			catch(Exception e)
			{
				throw ConstructionFailed(e);
			}
		}
		public ReaderXR480(string readerName, string configStream) : base(readerName, configStream)
		{
			try
			{
				m_Model = ReaderModel.XR480;
			}
			catch(Exception e)
			{
				throw ConstructionFailed(e);
			}
		}
		public ReaderXR480(string readerName, string ipAddress, int httpPort, int tcpPort, string notificationAddress, int notificationPort, string userName, string password)
			: base(readerName, ipAddress, httpPort, tcpPort, notificationAddress, notificationPort, userName, password)
		{
			try
			{
				m_Model = ReaderModel.XR480;
			}
			catch(Exception e)
			{
				throw ConstructionFailed(e);
			}
		}
		public ReaderXR480(string readerName, string ipAddress, int tcpPort) : base(readerName, ipAddress, tcpPort)
		{
			try
			{
				m_Model = ReaderModel.XR480;
			}
			catch(Exception e)
			{
				throw ConstructionFailed(e);
			}
		}
		private ReaderException ConstructionFailed(Exception e)
		{
			// Logs at Info level, adding the inner message when there is one. It returns the
			// wrapper so each catch can throw it with the original as InnerException.
			ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: " + e.Message);
			if(e.InnerException != null)
				ReaderFactory.logger.Info(m_ReaderName + ": Error in constructing ReaderXR480: " + e.InnerException.Message);
			return new ReaderException("Error in constructing ReaderXR480", e);
		}
	}
}
