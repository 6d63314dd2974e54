/*
 * Reports version strings for the imaging components and for the running assembly. Each component
 * property queries its capability id through the shared PInvokes object only on first access. It
 * then caches the formatted string, so later reads skip the query. The assembly version is
 * captured once, in the constructor.
 */
using System;
using System.Reflection;

namespace Symbol.Imaging2
{
	public class Version
	{
		public string CAPIVersion
		{
			get
			{
				if (m_sCAPI == null)
				{
					int version = PInvoke.GetCapCurrValue(20000);
					m_sCAPI = GetStringVersion(version);
				}
				return m_sCAPI;
			}
		}
		
		public string MDDVersion
		{
			get
			{
				if (m_sMDD == null)
				{
					int version = PInvoke.GetCapCurrValue(20001);
					m_sMDD = GetStringVersion(version);
				}
				return m_sMDD;
			}
		}

		public string PDDVersion
		{
			get
			{
				if (m_sPDD == null)
				{
					int version = PInvoke.GetCapCurrValue(20002);
					m_sPDD = GetStringVersion(version);
				}
				return m_sPDD;
			}
		}

		public string HardwareVersion
		{
			get
			{
				if (m_sHardware == null)
				{
					int version = PInvoke.GetCapCurrValue(20003);
					m_sHardware = GetStringVersion(version);
				}
				return m_sHardware;
			}
		}
		
		public string JPEGLibVersion
		{
			get
			{
				if (m_sJpegLib == null)
				{
					int version = PInvoke.GetCapCurrValue(20004);
					m_sJpegLib = GetStringVersion(version);
				}
				return m_sJpegLib;
			}
		}
		

        public string AssemblyVersion
        {
            get
            {

                return m_sAssembly;
            }
        }
		
		/// <summary>
		/// Takes the high 16 bits as major and the low 16 bits as minor; for example, 0x00020005
		/// gives "2.5".
		/// </summary>
		internal static string GetStringVersion(int version)
		{
			short major = (short)((version >> 16) & 0xffff);
			short minor = (short)(version & 0xffff);
		    
			string retval = major.ToString() + "." + minor.ToString();

            return retval;
		}

		/// <summary>
		/// Cache fields start null so each component property queries on first use. The assembly
		/// version comes from the executing assembly's name.
		/// </summary>
		internal Version(PInvokes pi)
		{
			m_sCAPI = null;
			m_sMDD = null;
			m_sPDD = null;
			m_sHardware = null;
			PInvoke = pi;
			Assembly asb   = Assembly.GetExecutingAssembly();
			AssemblyName an = asb.GetName();
			m_sAssembly = an.Version.ToString();
		 
		}

        PInvokes PInvoke;
        string m_sCAPI;
        string m_sMDD;
        string m_sPDD;
        string m_sHardware;
        string m_sJpegLib;
        string m_sAssembly;
	}
}
