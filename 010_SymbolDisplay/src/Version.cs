/*
 * Holds two version strings fixed at construction. The first is the native API version read from
 * the DLL for the standard display, which throws on failure, or "1.0" otherwise. The second is the
 * executing assembly's version cut to three parts, for example "2.1.0" from 2.1.0.5.
 */
using System;
using System.Reflection;

namespace Symbol.Display
{
	public class Version
	{
		private string m_sCAPIVersion;
		public string CAPIVersion{get{return m_sCAPIVersion;}}

		private string m_sAsmVersion;
		public string AssemblyVersion {get{return m_sAsmVersion;}}

		public Version(Device Device)
		{
			if(Device==Device.StandardDisplay)
					DisplayMarshal.GetVersion(ref m_sCAPIVersion);
			else
				m_sCAPIVersion = "1.0";

            Assembly oAssembly = Assembly.GetExecutingAssembly();
			AssemblyName name = oAssembly.GetName();
			m_sAsmVersion = name.Version.ToString(3);
		}

		internal void Clear()
		{
			m_sCAPIVersion = null;
		}

	}
}
