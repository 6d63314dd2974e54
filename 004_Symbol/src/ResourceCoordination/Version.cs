/*
 * Builds version strings once at construction: three packed values from ResCoordMarshal.GetVersion
 * are each formatted by GetStringVersion, and the executing assembly's own version is read through
 * reflection; the properties only return these stored strings.
 */
using System;
using System.Reflection;

namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Version information of the resource coordinator components and this assembly.
	/// </summary>
	public class Version
	{
		private string m_sCAPIVersion;
		private string m_sAssemblyVersion;
		private string m_sResCoordVersion;
		private string m_sUUIDVersion;

		public Version ()
		{			
			uint cagentVersion, ResCoordVersion, UUIDVersion, spare;

			ResCoordMarshal.GetVersion (out cagentVersion, 
				out ResCoordVersion, out UUIDVersion, out spare);

			m_sCAPIVersion = GetStringVersion (cagentVersion);
			m_sResCoordVersion = GetStringVersion (ResCoordVersion);
			m_sUUIDVersion = GetStringVersion (UUIDVersion);

			Assembly a = Assembly.GetExecutingAssembly();
			AssemblyName aName = a.GetName();
			// ToString(3) keeps major.minor.build and drops the revision field.
			m_sAssemblyVersion = aName.Version.ToString(3);

		}

		public string CAPIVersion
		{
			get {return m_sCAPIVersion;}
		}

		public string AssemblyVersion
		{
			get {return m_sAssemblyVersion;}
		}

		public string ResCoordVersion
		{
			get {return m_sResCoordVersion;}
		}

		public string UUIDVersion
		{
			get {return m_sUUIDVersion;}
		}

		private static string GetStringVersion (uint version)
		{
			// Splits the packed value into high and low 16-bit halves, so 0x00020005 becomes
			// "2.5".
			short w = (short)((version >> 16) & 0xFFFF);
			short b = (short)((version & 0xFFFF));
			return w.ToString () + "." + b.ToString ();
		}
	}
}
