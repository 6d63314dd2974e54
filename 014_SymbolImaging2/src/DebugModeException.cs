using System;

namespace Symbol.Imaging2 {
	/// <summary>
	/// Exception that occurs when the system/test application is trying to start a
	/// debug mode.<br></br><br></br>
	/// Windows CE.NET 4.1 devices have an onboard debugger called retail debugger
	/// which is used to debug device drivers and operating system components on the
	/// Pocket PC 2003 platform.<br></br>
	/// Access to the retail debugger is controlled by Device Security Manager. You
	/// can also use a third party application to unlock
	/// the device in development mode.
	/// </summary>
	public class DebugModeException : Exception {
		/// <summary>
		/// Holds the debugInfo value passed to the constructor, returned unchanged by DebugResult.
		/// </summary>
		private int num;

		/// <summary>
		/// Internal, so only this assembly can raise it. The message becomes Exception.Message.
		/// </summary>
		internal DebugModeException(string sMessage, int debugInfo)
			: base(sMessage) {
			num = debugInfo;
		}

		/// <summary>
		/// Returns the debug info from the exception.
		/// </summary>
		public int DebugResult { get { return num; } }
	}
}
