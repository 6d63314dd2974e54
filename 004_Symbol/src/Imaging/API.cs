using System.Resources;
using System.Windows.Forms;

using Symbol.Attributes;
using Symbol;


namespace Imaging
{
    /// <summary>
    /// Configuration for assessement class of user interface
    /// </summary>      
    public enum IMAGING_STATUSCODES
    {
        /// <summary>
        /// Status upon state of acquisition process
        /// </summary>      
        BEFORE_IMAGE_CAPTURE,
        /// <summary>
        /// Status upon state of acquisition process
        /// </summary>      
        AFTER_IMAGE_CAPTURE,
        /// <summary>
        /// Status upon state of acquisition process
        /// </summary>      
        AFTER_IMAGE_SAVE
    }

    /// <summary>
    /// Bit values for trigger device events.
    /// </summary>
    internal enum TRIGGERS : uint
    {
        /// <summary>
        /// The first trigger. Application trigger #1.
        /// </summary>
        TRIGGER1 = 0x0100,
        /// <summary>
        /// The second trigger. Application trigger #2.
        /// </summary>
        TRIGGER2 = 0x0200,
        /// <summary>
        /// The third trigger. Application trigger #3.
        /// </summary>
        TRIGGER3 = 0x0400,
        /// <summary>
        /// The fourth trigger. Application trigger #4.
        /// </summary>
        TRIGGER4 = 0x0800,
        /// <summary>
        /// The fifth trigger. Application trigger #5.
        /// </summary>
        TRIGGER5 = 0x1000,
        /// <summary>
        /// The sixth trigger. Application trigger #6.
        /// </summary>
        TRIGGER6 = 0x2000,
        /// <summary>
        /// The seventh trigger. Application trigger #7.
        /// </summary>
        TRIGGER7 = 0x4000,
        /// <summary>
        /// All of the application triggers.
        /// </summary>
        ALL_TRIGGERS = 0xFFFF
    }
}
