namespace Symbol.Fusion
{
	using System.Resources;
	using Symbol.Fusion.WLAN;

	/// <summary>
	/// For internal use only
	/// </summary>
	class Resources
	{
		static System.Resources.ResourceManager m_rmNameValues;
		static Resources()
		{
			// The lookup name must match the embedded resource's full name in this assembly, or
			// every GetString call fails.
			m_rmNameValues = new ResourceManager("Symbol.Fusion.Resources", typeof(Resources).Assembly);
		}

		/// <summary>
		/// Retrieves a string resource with the specified name
		/// </summary>
		/// <param name="name">Resource name</param>
		/// <returns>Retrieves a string resource with the specified name</returns>
		public static string GetString( string name)
		{
			// Several keys used in this code contain spaces, so they must appear in the resource
			// file spelled exactly that way.
			return m_rmNameValues.GetString(name); 
		}
	}
}
