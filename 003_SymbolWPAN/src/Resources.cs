/*
 * Looks up localized strings by name through one shared ResourceManager, which the static
 * constructor builds from this assembly's "Symbol.WPAN.Resources" resources.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Symbol.WPAN
{
    class Resources
    {
        static ResourceManager m_rmNameValues;

        static Resources()
        {
            m_rmNameValues = new ResourceManager("Symbol.WPAN.Resources", typeof(Resources).Assembly);            
        }

        public static String GetString(String name)
        {
            // Returns null for an unknown name; callers append the result to their exception
            // messages.
            return m_rmNameValues.GetString(name);
        }

    }
}
