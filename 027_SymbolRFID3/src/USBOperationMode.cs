#region Using directives


#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents the USB Operation mode.
    /// </summary>
    public class USBOperationMode
    {
        #region Private Data
        private USB_OPERATION_MODE m_eMode;
        private bool m_bAllowLLRPConnectionOverride;
        #endregion // Private Data

        #region Public Methods
        /// <summary>
        /// USB Operation mode.
        /// </summary>
        public USB_OPERATION_MODE Mode
        {
            get { return this.m_eMode; }
            set { this.m_eMode = value; }
        }
        /// <summary>
        /// Allow LLRP Connection Override.
        /// </summary>
        public bool AllowLLRPConnectionOverride
        {
            get { return this.m_bAllowLLRPConnectionOverride; }
            set { this.m_bAllowLLRPConnectionOverride = value; }
        }
        #endregion // Public Methods

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public USBOperationMode( )
        {
            // Default is ACTIVE_SYNC with LLRP override turned off.
            m_eMode = USB_OPERATION_MODE.ACTIVE_SYNC;
            m_bAllowLLRPConnectionOverride = false;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mode">USB Operation mode</param>
        /// <param name="allowLLRPConnectionOverride">Allow LLRP Connection Override</param>
        public USBOperationMode(USB_OPERATION_MODE mode, bool allowLLRPConnectionOverride)
        {
            m_eMode = mode;
            m_bAllowLLRPConnectionOverride = allowLLRPConnectionOverride;
        }
        #endregion // Constructors
    }
}
