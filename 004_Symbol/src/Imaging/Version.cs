using System;
using System.Reflection;

namespace Symbol.Imaging
{
    /// <summary>
    /// Provides access to all of the version chain properties in an imaging device.
    /// </summary>
    /// <remarks>
    /// The <b>Version</b> object is a safe way to access all of the version chain properties in an image capture device.
    /// The most common usage for the version chain is to verify that all of the correct portions of the software is properly installed.
    /// The <see cref="Version.AssemblyVersion">AssemblyVersion</see> property returns the version of the .NET Compact Framework API assembly.
    /// Accessing any of the other version properties requires a valid <see cref="Imager">Imager</see> object. For example,
    /// the the <see cref="Version.CAPIVersion">CAPIVersion</see> property returns the currently installed version of the C API.
    /// </remarks>
    public class Version
    {
        private Imager m_clsImager;
        private String m_sCAPI;
        private String m_sMDD;
        private String m_sPDD;
        private String m_sHardware;
        private String m_sJpegLib;
        private String m_sAssembly;

        /// <summary>
        /// Instantiates a version object.
        /// </summary>
        /// <param name="imager">
        /// A valid instance of the imager object. Specify the imager object that you have instantiated for this device.
        /// </param>
        /// <remarks>
        /// The version object cannot be accessed without a valid imager object first being instantiated.
        /// </remarks>
        public Version(Imager imager)
        {
            m_clsImager = imager;
            // A null field means the value has not been read yet. Each property fills its field on
            // first access and reuses it afterwards.
            m_sCAPI = null;
            m_sMDD = null;
            m_sPDD = null;
            m_sHardware = null;
            // The assembly version needs no device, so it is read once here. The other versions
            // are read lazily through the imager handle.
            Assembly assy = Assembly.GetExecutingAssembly();
            AssemblyName assyName = assy.GetName();
            m_sAssembly = assyName.Version.ToString();
        }

        /// <summary>
        /// Returns the currently installed version of the C API.
        /// </summary>
        public String CAPIVersion
        {
            get
            {
                // The device is queried only the first time. Later calls return the cached string
                // even if the driver changes.
                if (m_sCAPI == null)
                {
                    int version = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VERCAP_CAPIVERSION);
                    m_sCAPI = Version.GetStringVersion(version);
                }
                return m_sCAPI;
            }
        }

        /// <summary>
        /// Returns the currently installed version of the Model Dependent Driver (MDD).
        /// </summary>
        public String MDDVersion
        {
            get
            {
                if (m_sMDD == null)
                {
                    int version = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VERCAP_MDDVERSION);
                    m_sMDD = Version.GetStringVersion(version);
                }
                return m_sMDD;
            }
        }

        /// <summary>
        /// Returns the currently installed version of the Physical Device Driver (PDD).
        /// </summary>
        public String PDDVersion
        {
            get
            {
                if (m_sPDD == null)
                {
                    int version = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VERCAP_PDDVERSION);
                    m_sPDD = Version.GetStringVersion(version);
                }
                return m_sPDD;
            }
        }

        /// <summary>
        /// Returns the currently installed version of the Hardware.
        /// </summary>
        public String HardwareVersion
        {
            get
            {
                if (m_sHardware == null)
                {
                    int version = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VERCAP_HARDWAREVERSION);
                    m_sHardware = Version.GetStringVersion(version);
                }
                return m_sHardware;
            }
        }

        /// <summary>
        /// Returns the currently installed version of the JPEG library.
        /// </summary>
        public String JPEGLibVersion
        {
            get
            {
                if (m_sJpegLib == null)
                {
                    int version = IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)InternalCapIDs.VERCAP_JPEGLIBVERSION);
                    m_sJpegLib = Version.GetStringVersion(version);
                }
                return m_sJpegLib;
            }
        }

        /// <summary>
        /// Returns the version of the .NET Compact Framework API assembly.
        /// </summary>
        public String AssemblyVersion
        {
            get
            {
                return m_sAssembly;
            }
        }

        /// <summary>
        /// Formats the high word and low word as "hi.lo". For example, 0x00020005 becomes "2.5".
        /// Each word is cast to short, so a word above 0x7FFF prints as negative.
        /// </summary>
        internal static String GetStringVersion(int version)
        {
            short hiWord = (short)((version >> 16) & 0xFFFF);
            short loWord = (short)(version & 0xFFFF);
            return hiWord.ToString() + "." + loWord.ToString();
        }
    }
}
