using System;

using Symbol.Attributes;


namespace Symbol.MagStripe
{
    /// <summary>
    /// Provides a set of useful information and 
    /// configuration tools for the device.
    /// </summary>
    public class Info
    {
        private Reader m_clsReader;

        public Info(Reader clsReader)
        {
            m_clsReader = clsReader;
        }

        /// <summary>
        /// Gets a value indicating whether the device is open.
        /// </summary>
        /// <value>
        /// <p>True if the device is opened; otherwise, false.</p>
        /// </value>
        [PropertyName("IsEnabled")]
        [PropertyType(typeof(Boolean), "bool")]
        [PropertyValue("False", 0)]
        [PropertyValue("True", 1)]
        public bool IsEnabled
        {
            // Reflects the reader's own flag; this class holds no state of its own.
            get
            {
                return m_clsReader.m_bIsEnabled;
            }
        }

        [PropertyName("IsSimulating")]
        [PropertyType(typeof(Boolean), "bool")]
        [PropertyValue("False", 0)]
        [PropertyValue("True", 1)]
        public bool IsSimulating
        {
            get
            {
                return m_clsReader.m_bIsSimulated;
            }
        }

        /// <summary>
        /// The attribute declares uint, but the property returns the int count of the reader's
        /// pending reads.
        /// </summary>
        [PropertyName("PendingReads")]
        [PropertyType(typeof(UInt32), "uint")]
        public int PendingReads
        {
            get
            {
                return m_clsReader.m_PendingReads.Count;
            }
        }
    }
}
