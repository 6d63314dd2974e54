#region Using directives


#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents the LED information.
    /// </summary>
    public class LedInfo
    {
        #region Private Data
        /// <summary>
        /// The default constructor leaves color, duration and blink at their zero values.
        /// </summary>
        LED_COLOR m_LEDColor;
        uint m_nDurationSeconds;
        bool m_bBlink;
        #endregion // Private Data

        #region Constructors
        /// <summary>
        /// Constructor(default)
        /// </summary>
        public LedInfo()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ledColor">LED Color</param>
        /// <param name="durationSeconds">LED on Duration in seconds</param>
        /// <param name="blink">When true, LED should blink at specified blink rate</param>
        public LedInfo(LED_COLOR ledColor, uint durationSeconds, bool blink)
        {
            m_LEDColor = ledColor;
            // The duration is in whole seconds; no range is checked here.
            m_nDurationSeconds = durationSeconds;
            m_bBlink = blink;
        }
        #endregion // Constructors

        #region Public Methods
        /// <summary>
        /// LED Color property.
        /// </summary>
        public LED_COLOR LEDColor
        {
            get { return this.m_LEDColor; }
            set { this.m_LEDColor = value; }
        }
        /// <summary>
        /// Duration Seconds property.
        /// </summary>
        public uint DurationSeconds
        {
            get { return this.m_nDurationSeconds; }
            set { this.m_nDurationSeconds = value; }
        }
        /// <summary>
        /// Blink Mode property.
        /// </summary>
        public bool Blink
        {
            get { return this.m_bBlink; }
            set { this.m_bBlink = value; }
        }
        #endregion // Public Methods
    }
}
