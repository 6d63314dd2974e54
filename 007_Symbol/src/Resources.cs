/*
 * Loads strings from file-based resources in a settable directory, caching one ResourceManager per
 * base name so later lookups for that name reuse it.
 */
using System;
using System.Collections;
using System.Resources;
namespace Symbol 
{
	public class Resources
	{
		private static string m_Path = "\\Windows";
        static ArrayList m_ar;
		public static ResourceManager Manager(string BaseName)
		{   
            if (m_ar != null)
            {
                foreach (ResourceManager rm in m_ar)
                {
                    if (rm.BaseName == BaseName)
                        return rm;
                }
            }
            else
            {
                m_ar = new ArrayList();
            }
            // Uses the current Path; managers already cached keep the directory they were created
            // with.
            ResourceManager  man   = ResourceManager.CreateFileBasedResourceManager(BaseName,m_Path,null);
            m_ar.Add(man);
            return man;
		}
		public static string Path
		{
			get {return m_Path;}
			set {m_Path = value;}
		}
		public static string GetString(string s,string srb)
		{
			try
			{
				ResourceManager rm = Manager(srb);				
				return rm.GetString(s);
			}
			catch(Exception e)
			{
				e.ToString();
				return "Exception";
			}
		}
	}
}
