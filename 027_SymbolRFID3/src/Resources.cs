/*
 * Looks up message text by key in this assembly's embedded Symbol.RFID3.Resource table, which the
 * library uses for its exception messages.
 */
using System.Text;
using System.Resources;

namespace Symbol.RFID3
{
    class Resources
    {
        private static ResourceManager m_rmNameValues;

        static Resources()
        {
            m_rmNameValues = new ResourceManager("Symbol.RFID3.Resource", typeof(Resources).Assembly);
        }

        public static string GetString(string name)
        {
            // A key that is not in the resource table gives null rather than an exception.
            return m_rmNameValues.GetString(name);
        }

    }
}
