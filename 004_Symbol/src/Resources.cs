/*
 * Caches one file-based ResourceManager per base name and looks up strings through them; the
 * managers read resource files from the directory in Path.
 */
using System;
using System.Collections;

namespace Symbol
{
    /// <summary>
    /// API Resources.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Returns the cached manager whose BaseName matches, searching in insertion order.
        /// Otherwise it creates one rooted at the current Path and caches it, so changing Path
        /// later affects only base names not yet requested.
        /// </summary>
        public static System.Resources.ResourceManager Manager(string BaseName)
        {
            if (m_ar != null)
            {
                foreach (System.Resources.ResourceManager manager in m_ar)
                {
                    if (manager.BaseName == BaseName)
                    {
                        return manager;
                    }
                }
            }
            else
            {
                m_ar = new ArrayList();
            }

            System.Resources.ResourceManager r = System.Resources.ResourceManager.CreateFileBasedResourceManager(BaseName, m_Path, null);
            m_ar.Add(r);
            return (r);
        }

        private static ArrayList m_ar;

        private static string m_Path = "\\Windows";
        public static string Path
        {
            get
            {
                return m_Path;
            }
            set
            {
                m_Path = value;
            }
        }

        public static string GetString(string s, string srb)
        {
            try
            {
                System.Resources.ResourceManager resources = Manager(srb);
                return resources.GetString(s);
            }
            catch (Exception e)
            {
                // Any exception from creating the manager or reading the string yields the literal
                // text Exception instead of propagating.
                string err = e.ToString();
                return ("Exception");
            }
        }
    }
}
