/*
 * Looks up message strings by name from the assembly's Symbol.PowerTools.Resource resources,
 * loaded once by the static constructor.
 */
using System.Resources;
using System.Reflection;


namespace Symbol.PowerTools
{
	internal class Resources
	{
		static Resources()
		{
			m_rmNameValues = new ResourceManager("Symbol.PowerTools.Resource", typeof(Resources).Assembly );
		}

		// Gets a string resource object.
		public static string GetString( string name )
		{
			// ResourceManager returns null for an unknown name.
			return m_rmNameValues.GetString( name );
		}

		private static ResourceManager m_rmNameValues;
	}
}
