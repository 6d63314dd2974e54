using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates the RFID Module version
	/// </summary>
	public class ReaderModuleVersion
	{
		internal string m_sModuleName;
		internal string m_sModuleVersion;
		

		#region Properties

		/// <summary>
		/// Name of the RFID Module
		/// </summary>
		public string ModuleName							
		{
			get
			{
				return(m_sModuleName);
			}
		}

		/// <summary>
		/// Version of the hardware of the RFID module.
		/// </summary>
		public string ModuleVersion
		{
			get
			{
				return(m_sModuleVersion);
			}
		}
			
		#endregion
	}
}
