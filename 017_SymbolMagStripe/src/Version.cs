using System;

namespace Symbol.MagStripe
{
    /// <summary>The versions of the card reader's driver, firmware and API, read when the reader is enabled.</summary>
    public class Version
    {
        private string m_sDll = "";
        private string m_sFirmware = "";
        private string m_sApi = "";

        internal Version(Reader clsReader)
        {
            if (!clsReader.m_bIsSimulated)
            {
                MSR_VERSIONINFO vi = new MSR_VERSIONINFO();
                clsReader.m_clsMarshal.GetVersion(ref vi);
                m_sDll = vi.szDllVersion;
                m_sFirmware = vi.szFirmwareVersion;
                m_sApi = vi.szApiVersion;
            }
        }

        public string DLL { get { return m_sDll; } }
        public string Firmware { get { return m_sFirmware; } }
        public string API { get { return m_sApi; } }
    }
}
