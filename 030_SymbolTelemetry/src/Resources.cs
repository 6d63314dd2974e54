using System.Reflection;
using System.Resources;

namespace Symbol.Telemetry
{
	// Class that wraps .NET resources framework to fetch exception messages from the resource file
	// This is the main class accessed by the exception classes to fetch exception messages.
	internal class Resources
	{
		// Holds resource manager to a specified assembly(which has the resource file embedded in it)
			private static ResourceManager m_rmNameValues;

			// Static constructor of the local instance of the Resources class. It accesses .NET framework resource infrastructure
			// and reads and holds a given Resource(text) file in a resource manager instance(m_rmNameValues) in this assembly.
			// So fetching the resource can be done thru this instance.
			static Resources()
			{
				// The base name must match the embedded resource's full name. Otherwise each
				// lookup throws MissingManifestResourceException.
				m_rmNameValues = new ResourceManager("Symbol.Telemetry.Resource",
					typeof(Resources).Assembly);
			}

			// This method is called by the exception classes to get the message that is associated with the given
			// message identifier( or key) "name".
			//
			// The parameter "name" is the message identifier(key)
			// Returns the corresponding message (string).
			public static string GetString(string name)
			{
				// This returns null when the key is absent from the resource, so callers may
				// receive null rather than a message.
				return m_rmNameValues.GetString(name);
		}
	}
}
