/*
 * Collects version strings for a barcode reader. Unless the reader reports that it is simulating,
 * the constructor fills a SCAN_VERSION_INFO block through the reader's P/Invoke wrapper, formats
 * each field, and records the executing assembly's version. In simulation every getter returns an
 * empty string.
 */
using System;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
    public class Version
	{
        internal Reader m_clsReader;
        private string m_sPDDVersion = "";
        private string m_sDecoderVersion = "";
        private string m_sHWVersion = "";
        private string m_sMDDVersion = "";
        private string m_sCAPIVersion = "";
        private string m_sAsmVersion = "";

        //Constructor
        public Version(Reader r)
		{
            m_clsReader = r;
            if (!m_clsReader.Info.IsSimulating)
            {
                SCAN_VERSION_INFO VerInfo = new SCAN_VERSION_INFO();
                // Get Device Versions
                m_clsReader.m_clsPInvokes.GetVersionInfo(ref VerInfo);
                // Each field prints its upper 16 bits in decimal and its low byte as two hex
                // digits, so bits 8 to 15 are not shown. For example, 0x00020013 gives "2.13" and
                // 0x000A0105 gives "10.05".
                m_sPDDVersion = (VerInfo.dwPddVersion>>16) + "." + (VerInfo.dwPddVersion&0x00ff).ToString("X2");
                m_sMDDVersion = (VerInfo.dwMddVersion>>16) + "." + (VerInfo.dwMddVersion&0x00ff).ToString("X2");
                m_sCAPIVersion = (VerInfo.dwCAPIVersion>>16) + "." + (VerInfo.dwCAPIVersion&0x00ff).ToString("X2");
                m_sHWVersion = (VerInfo.dwHardwareVersion>>16) + "." + (VerInfo.dwHardwareVersion&0x00ff).ToString("X2");
                m_sDecoderVersion = (VerInfo.dwDecoderVersion>>16) + "." + (VerInfo.dwDecoderVersion&0x00ff).ToString("X2");
                // Get PC Versions
                System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();		
                System.Reflection.AssemblyName an = a.GetName();
                // ToString(3) keeps major.minor.build and omits the revision.
                m_sAsmVersion = an.Version.ToString(3);
            }
		}
        public string Hardware {get {return m_sHWVersion;}}
        public string Decoder {get {return m_sDecoderVersion;}}
        public string PDD {get {return m_sPDDVersion;}}
        public string MDD {get {return m_sMDDVersion;}}
        public string CAPI {get {return m_sCAPIVersion;}}
        public string Assembly {get {return m_sAsmVersion;}}
    }
}
