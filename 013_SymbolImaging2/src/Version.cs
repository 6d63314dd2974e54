using System ;


namespace Symbol.Imaging2
{
	/// <summary>
	/// Version strings for the capture stack. Each one is read from the device only on first access
	/// and then cached.
	/// </summary>
	public class Version
	{
        private PInvokes PInvoke;

		private string	m_sCAPI	;
		private string	m_sMDD	;
		private string	m_sPDD	;
		private string	m_sHardware;	
		private string	m_sJpegLib;
		private string	m_sAssembly;
        
        
		
		/// <summary>
		/// Only the assembly version is computed here. The other versions stay null until their
		/// property is first read, and that read is what triggers the device query.
		/// </summary>
		internal Version(PInvokes pi)
		{
			m_sCAPI		= null;
			m_sMDD		= null;
			m_sPDD		= null;
			m_sHardware = null;
			PInvoke		= pi ;
			
			System.Reflection.Assembly asBuilder = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName asnBuilder = asBuilder.GetName();
			m_sAssembly = asnBuilder.Version.ToString();
		}

		/// <summary>
		/// CAPIVersion Property
		/// This property returns the CAPI version as an string value. 
		/// </summary>
		/// <returns>CAPI Version </returns>
		public string CAPIVersion 
		{
			get
			{
				if (m_sCAPI == null)
				{
                    int Version = PInvoke.GetCapCurrValue(20000);
                    m_sCAPI = GetStringVersion(Version);
				}
				return m_sCAPI;
			}
		}

		/// <summary>
		/// MDDVersion Property
		/// This property returns the MDD version as an string value. 
		/// </summary>
		/// <returns>MDD Version </returns>
		public string MDDVersion 
		{
			get
			{
				if (m_sMDD == null)
				{
                    int Version = PInvoke.GetCapCurrValue(20001);
                    m_sMDD = GetStringVersion(Version);
                }
				return m_sMDD;
			}
		}

		/// <summary>
		/// PDDVersion Property
		/// This property returns the PDD version as an String value. 
		/// </summary>
		/// <returns>PDD Version  </returns>
		public string PDDVersion 
		{
			get
			{
				if (m_sPDD == null)
				{
                    int Version = PInvoke.GetCapCurrValue(20002);
                    m_sPDD = GetStringVersion(Version);
				}
				return m_sPDD;
			}
		}

		/// <summary>
		/// HardwareVersion Property
		/// This property returns the Hardware version as an string value. 
		/// </summary>
		/// <returns>Hardware Version </returns>
		public string HardwareVersion 
		{
			get
			{
				if (m_sHardware == null)
				{
                    int Version = PInvoke.GetCapCurrValue(20003);
                    m_sHardware = GetStringVersion(Version);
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
					int Version = PInvoke.GetCapCurrValue(20004);
					m_sJpegLib = GetStringVersion(Version);
				}
				return m_sJpegLib;
			}
		}

		public string AssemblyVersion 
		{
			get
			{
				return m_sAssembly ;
			}
		}

		/// <summary>
		/// The high 16 bits become the major number and the low 16 bits the minor. For example,
		/// 0x00020005 gives "2.5". Each half is cast to short, so a half of 0x8000 or above prints
		/// as a negative number.
		/// </summary>
		internal static string GetStringVersion(int version)
		{
			short nv1 = (short)((version >> 16) & 0xFFFF);
			short nv2 = (short)((version >> 0) & 0xFFFF);
			return String.Format("{0}.{1}", nv1, nv2) ;
		}
    }
}
