using System;
using System.Reflection;


namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// This class is used to retrieve ResCoord release versions
	/// </summary>
	public class Version
	{
		/// <summary>
		/// The strings are fixed at construction. Create a new instance to read the versions again.
		/// </summary>
		private string m_sCAPIVersion;
		private string m_sAssemblyVersion;
		private string m_sResCoordVersion;
		private string m_sUUIDVersion;

		/// <summary>
		/// Constructor
		/// </summary>
		public Version()
		{
			uint capiVer, coordVer, uuidVer, rcmDriverVer;

			//get raw DWORD versions	
			ResCoordMarshal.GetVersion(out capiVer, out coordVer, out uuidVer, out rcmDriverVer);

			//format as X.Y where X=Major, Y=Minor
			m_sCAPIVersion = GetStringVersion(capiVer);
			m_sResCoordVersion = GetStringVersion(coordVer);
			m_sUUIDVersion = GetStringVersion(uuidVer);

			//assembly
			Assembly currAssembly = Assembly.GetExecutingAssembly();
			AssemblyName an = currAssembly.GetName();
			// ToString(3) keeps major.minor.build and drops the revision.
			m_sAssemblyVersion = an.Version.ToString(3);
		}

		/// <summary>
		/// Returns the CAPI version
		/// </summary>
		public string CAPIVersion
		{
			get{ return m_sCAPIVersion; }
		}

		/// <summary>
		/// Returns the assembly version
		/// </summary>
		public string AssemblyVersion
		{
			get{ return m_sAssemblyVersion; }
		}

		/// <summary>
		/// Returns the ResCoord version
		/// </summary>
		public string ResCoordVersion
		{
			get{ return m_sResCoordVersion; }
		}

		/// <summary>
		/// Returns the UUID version
		/// </summary>
		public string UUIDVersion
		{
			get{ return m_sUUIDVersion; }
		}

		/// <summary>
		/// This converts a resource coordination version into a string.
		/// This uses the naming convention X.y , X = major, y = minor.
		/// </summary>
		private static string GetStringVersion(uint version)
		{
			// The high word is major and the low word is minor, e.g. 0x00010006 gives "1.6". Each
			// half is read as signed, so 0x8000 or more prints negative.
			Int16 major = (Int16)((version >> 16) & 0xFFFF);

			Int16 minor = (Int16)(version & 0xFFFF);

			//put them all together
			return major.ToString() + "." +
				minor.ToString();
		}
	}
}
