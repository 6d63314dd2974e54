namespace Symbol
{
    /// <summary>
    /// Summary description for Options.
    /// </summary>
    public class Options
    {
        /// <summary>
        /// When true, PropertyAttribute.GetIndex throws on values missing from a property's value
        /// list instead of returning 0.
        /// </summary>
        static bool m_bDebugMode = false;

        /// <summary>
        /// Control debug mode
        /// </summary>
        public static bool DebugMode
        {
            get { return m_bDebugMode; }
            set { m_bDebugMode = value; }
        }

    }
}
