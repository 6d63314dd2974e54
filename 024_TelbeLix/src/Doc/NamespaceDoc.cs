namespace TelbeLix.Doc
{
	/// <summary>
	/// Namespace Document class holds general documentation for the namespace of 
	/// this class.
	/// </summary>
	public class NamespaceDoc
	{
		/// <summary>
		/// Private so the class cannot be created; it only carries documentation.
		/// </summary>
		private NamespaceDoc()
		{
		}
	}
}
