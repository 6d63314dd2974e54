namespace TelbeLix
{
    /// <summary>
    /// A named include or exclude rule over a string of '0' and '1' characters.
    /// </summary>
    class BitMaskRule
    {
        private readonly string ruleName;
        private string bitPattern;
        private bool inclusive;

        /// <summary>
        /// Constructor to initialize a new Tag Filter Rule.
        /// </summary>
        /// <param name="ruleName">BitMask rule name</param>
        public BitMaskRule(string ruleName)
        {
            this.ruleName = ruleName;
        }

        /// <summary>
        /// Constructor to initialize a new Tag Filter Rule.
        /// </summary>
        /// <param name="ruleName">BitMask rule name</param>
        /// <param name="bitPattern">Bit Mask Pattern: </param>
        /// <param name="inclusive">"True" to Include or "False" to Exclude</param>
        public BitMaskRule(string ruleName, string bitPattern, bool inclusive)
        {
            // This constructor stores the pattern as given, without the 64 or 96 length check made
            // by the BitPattern setter.
            this.ruleName = ruleName;
            this.bitPattern = bitPattern;
            this.inclusive = inclusive;
        }

        /// <summary>
        /// Retrieves BitMask rule name.
        /// </summary>
        public string RuleName
        {
            get { return ruleName; }
        }

        /// <summary>
        /// Sets the Bit Mask Pattern for the rule. This string with "0"s and "1"s must be either 64bits or 96 bits long.INCLUDE and the EXCLUDE bits must have the same length. Not doing so will result in an error.
        /// </summary>
        public string BitPattern
        {
            get { return bitPattern; }
            set 
            {
                // Only the length is checked; the characters are not checked to be '0' or '1'. A
                // null value throws NullReferenceException here.
                if (value.Length != 64 && value.Length != 96)
                    throw new ApiException("Please check the length of the bit mask rule." +
                            "It should either 64 bits or 96 bits");
                bitPattern = value;
            }
        }

        /// <summary>
        ///Sets the including (true)/excluding (false) state for the specified rule. 
        ///This property can be toggled back and forth between True and False.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; }
        }
    }
}
