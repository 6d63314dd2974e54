using System.Resources;

namespace Symbol.IO
{
	internal class Resources
	{
		private static ResourceManager m_rmNameValues;
		///------------------------------------------------------------------------
		/// <summary>
		///   <para>Initializes the <see cref="Resources" /> class.</para>
		/// </summary>
		/// <remarks>
		///		This is the static constructor
		///		This creates the resource manager instance for the Symbol.IO resource file.
		///		This method gets called only once for the first access to this class.
		/// </remarks>
		///------------------------------------------------------------------------
		static Resources()
		{
			// Same base name as the generated Resource class, so both read the same resource file,
			// but through a separate ResourceManager instance.
			m_rmNameValues = new ResourceManager("Symbol.IO.Resource", typeof(Resources).Assembly);
		}
		///------------------------------------------------------------------------
		/// <summary>
		///   <para>Gets the specified string resource.</para>
		/// </summary>
		/// <param name="name">
		///		Name of the string resource to retrive.
		/// </param>
		///------------------------------------------------------------------------
		public static string GetString(string name)
		{
			// Uses the current UI culture and ignores any Resource.Culture override. Returns null
			// for an unknown name; a null name throws ArgumentNullException.
			return m_rmNameValues.GetString(name);
		}
	}
}
