using System;
using System.Collections;
using Symbol.Imaging.Structs;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
    /// <summary>
    /// Extended device (IMG1:) class that supports the imager.
    /// </summary>
    public class Device : Symbol.Generic.Device
    {
        /// <summary>
        /// This is a process-wide cache shared by all instances.
        /// </summary>
        private static Device[] m_aAvailableDevices = null;
        private String m_sRegBasePath;

        /// <summary>
        /// Instantiates a default imager device instance supported by the Symbol.Imaging API.
        /// </summary>
        /// <remarks>
        /// The typical instantiation of any imaging application would involve enumerating available devices within the <b>Device</b> class via <see cref="Device.AvailableDevices">AvailableDevices</see>.
        /// The default use of this constructor will attempt to use the default imaging device such as IMG1:.
        /// </remarks>
        public Device()
            : base("IMG1:", "Default Imager")
        {

        }

        /// <summary>
        /// Instantiates a device instance with the supplied device name (e.g. IMG1:).
        /// </summary>
        /// <param name="sDeviceName">The device (e.g. IMG1:).</param>
        public Device(String sDeviceName)
            : base(sDeviceName, "")
        {

        }

        /// <summary>
        /// Instantiates a device instance with the supplied device name (IMG1:) and friendly (Imager) name.
        /// </summary>
        /// <param name="sDeviceName">The device (e.g. IMG1:).</param>
        /// <param name="sFriendlyName">The friendly name (e.g. Imager).</param>
        public Device(String sDeviceName, String sFriendlyName)
            : base(sDeviceName, sFriendlyName)
        {

        }

        /// <summary>
        /// Builds a device from a native find result, including its registry path.
        /// </summary>
        internal Device(IMAGE_FINDINFO clsFindInfo)
        {
            this.DeviceName = clsFindInfo.tszDeviceName;
            this.FriendlyName = clsFindInfo.tszFriendlyName;
            this.m_sRegBasePath = clsFindInfo.tszRegistryBasePath;
        }

        /// <summary>
        /// Gets the genericized (e.g. API version independent) friendly name of this particular device instance.
        /// </summary>
        public static String Title
        {
            get
            {
                return "Imager";
            }
        }

        /// <summary>
        /// Gets all available (e.g. API version dependent) devices supported by the Symbol.Imaging API.
        /// </summary>
        /// <remarks>
        /// The typical use is to call/access this property before instantiating any classes associated with the device (such as <see cref="Symbol.Imaging.Imager">Imager</see>).
        /// </remarks>
        public static Device[] AvailableDevices
        {
            get
            {
                // Enumeration happens only once per process, so devices added later are not seen.
                if (m_aAvailableDevices == null)
                    EnumerateDevices();
                return (m_aAvailableDevices);
            }
        }

        /// <summary>
        /// Gets the registry base path where the driver's initialization tag can be found.
        /// </summary>
        public String RegistryBasePath
        {
            get
            {
                return this.m_sRegBasePath;
            }
        }

        internal static void EnumerateDevices()
        {
            if (m_aAvailableDevices != null)
                return;

            IMAGE_FINDINFO clsFindInfo = new IMAGE_FINDINFO();
            IntPtr hFind = new IntPtr(0);
            bool bNextDevice = true;
            ArrayList alDevices = new ArrayList();

            try
            {
                hFind = IMGMarshal.FindFirst(ref clsFindInfo);

                // The first result from FindFirst is added before FindNext is called, so the
                // do/while stops after the last successful FindNext.
                do 
                {
                    Device tmpDev = new Device(clsFindInfo);

                    alDevices.Add(tmpDev);
                    // Each FindNext call gets a fresh struct, so the previous device's strings are
                    // not reused.
                    clsFindInfo = new IMAGE_FINDINFO();
                    bNextDevice = IMGMarshal.FindNext(ref clsFindInfo, hFind);
                } while (bNextDevice);

                IMGMarshal.FindClose(hFind);
            }
            catch (OperationFailureException)
            {
                // No devices are installed on this platform; an empty list is returned.
            }
            // On failure the list may be empty, and the cached result is then an empty array, not
            // null. That means Device.AvailableDevices[0] would throw.
            m_aAvailableDevices = new Device[alDevices.Count];
            alDevices.CopyTo(m_aAvailableDevices, 0);
        }
    }
}
