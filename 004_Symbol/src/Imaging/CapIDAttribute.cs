using System;

namespace Symbol.Imaging
{
    /// <summary>
    /// Maps property to its Cap ID.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false)]
    public class CapIDAttribute : System.Attribute
    {
        /// <summary>
        /// Ties a property to the capability id that backs it on the device.
        /// </summary>
        private CapIDs m_capId;

        /// <summary>
        /// Maps property to a capability id.
        /// </summary>
        /// <param name="capId">Capability ID to which the property is mapped to.</param>
        public CapIDAttribute(CapIDs capId)
        {
            m_capId = capId;
        }

        /// <summary>
        /// Returns the capability ID.
        /// </summary>
        public CapIDs CapID
        {
            get { return m_capId; }
        }
    }
}
