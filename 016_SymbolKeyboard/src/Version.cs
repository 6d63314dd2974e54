/*
 * Captures the executing assembly's version once, as a three-part string, when an instance is
 * built.
 */
using System;
using System.Reflection;

namespace Symbol.Keyboard
{
	/// <summary>
	/// Provides the assembly version.
	/// </summary>
	public class Version
	{
		public Version()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = assembly.GetName();

			m_sAssemblyVersion =assemblyName.Version.ToString(3);
		}	// Version


		public string AssemblyVersion
		{
			get {return m_sAssemblyVersion;}
		}	// AssemblyVersion

		private string m_sAssemblyVersion;
	}
}
