namespace Symbol.Imaging2
{
	/// <summary>
	/// Signals that the value passed in as an enumerated type is not currently supported.
	/// </summary>
	public class DebugModeUnsupportedEnumValue : DebugModeException
	{
		/// <summary>
		/// Constructor.
		/// </summary> 
		/// <param name="sMessage">Explanation for the exception.</param>
		/// <param name="debugInfo">Additional debug information.</param>
		internal DebugModeUnsupportedEnumValue( string sMessage, int debugInfo ) : base( sMessage, debugInfo ) { }
	}
}
