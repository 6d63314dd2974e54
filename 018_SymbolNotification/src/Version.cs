using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters;

namespace Symbol.Notification
{
	/// <summary>
	/// The version number of the assembly being used.
	/// </summary>
	/// <remarks>Symbol.Notification</remarks>
	public class Version
	{
		/// <summary>
		/// The assembly version number.
		/// </summary>
        private string m_sAssemblyVersion = String.Empty;
        /// <summary>
        /// The native API version number.
        /// </summary>
        private string m_sCAPIVersion = String.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Version() {
            m_sCAPIVersion = NotifyMarshal.GetVersion();
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly(); 
			AssemblyName assemblyName = executingAssembly.GetName(); 
			System.Version version = assemblyName.Version; 
			m_sAssemblyVersion = version.ToString(3);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="bSimulating">Whether or not the device is simulating.</param>
		public Version(bool bSimulating)
		{
			if ( bSimulating == true )
			{
				// Simulated devices make no driver call, so this also works when the native DLL is
				// absent.
				m_sCAPIVersion = "0.0";
			}
			else
			{
				m_sCAPIVersion = NotifyMarshal.GetVersion();
			}
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly(); 
			AssemblyName assemblyName = executingAssembly.GetName(); 
			System.Version version = assemblyName.Version; 
			m_sAssemblyVersion = version.ToString(3);
		}

		/// <summary>
		/// The assembly version.
		/// </summary>
		public string Assembly 
        { 
            get { return m_sAssemblyVersion;} 
        } 
        /// <summary>
        /// The native API version.
        /// </summary>
        public string CAPI 
        { 
            get { return this.m_sCAPIVersion; } 
        } 
	
	}
}
