using System;
using Symbol.Exceptions;

namespace Symbol.Generic
{
    /// <summary>
    /// Identifies a device on a device by name.
    /// </summary>
    public class Device
    {
        private String m_sDeviceName = "";
        private String m_sFriendlyName = "";

        /// <summary>
        /// Instantiates a default device instance.
        /// </summary>
        public Device()
        {
            // The default constructor sets the names directly, so it bypasses the empty and null
            // checks.
            InitDevice("", "");
        }

        /// <summary>
        /// Instantiates a device instance with the supplied device (IMG1:) and friendly name.
        /// </summary>
        /// <param name="DeviceName">The device name (e.g. IMG1:).</param>
        /// <param name="FriendlyName">The friendly name (e.g. Imager).</param>
        /// <exception cref="Symbol.Exceptions.InvalidUsageException">
        /// Thrown if the device name is empty or null.
        /// </exception>
        public Device(String DeviceName, String FriendlyName)
        {
            // The empty check comes before the null check. Both throw InvalidUsageException.
            if (DeviceName == "")
            {
                throw new InvalidUsageException("DeviceName is empty.");
            }
            else if (DeviceName == null)
            {
                throw new InvalidUsageException("DeviceName is null.");
            }
            else
            {
                InitDevice(DeviceName, FriendlyName);
            }
        }

        /// <summary>
        /// Gets or sets the device name. (e.g. IMG1:).
        /// </summary>
        public String DeviceName
        {
            set
            {
                m_sDeviceName = value;
            }
            get
            {
                return m_sDeviceName;
            }
        }

        /// <summary>
        /// Gets or sets the friendly name (e.g. Imager).
        /// </summary>	
        /// <remarks>
        /// The friendly name, or formally known name, contains the name of
        /// the device in friendly (human readable) terms. This should be
        /// more like Imager or Scanner or Barcode device.
        /// </remarks>
        public String FriendlyName
        {
            set
            {
                m_sFriendlyName = value;
            }
            get
            {
                return m_sFriendlyName;
            }
        }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <returns>The device name.</returns>
        public override String ToString()
        {
            return this.DeviceName;
        }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        public String Text
        {
            get
            {
                return this.ToString();
            }
        }

        /// <summary>
        /// Gets the constant for the Simulate device.
        /// </summary>
        public static String SIMULATE
        {
            get
            {
                // A fixed device name string for the simulated device.
                return "Simulate";
            }
        }

        private void InitDevice(String sDeviceName, String sFriendlyName)
        {
            this.m_sDeviceName = sDeviceName;
            this.m_sFriendlyName = sFriendlyName;
        }
    }
}
