using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Symbol.Printing
{
/// <summary>
/// Provides data for the <c>PrintDocument</c> class's <c>BeginPrint</c>
/// and <c>EndPrint</c> events.
/// </summary>
	public class PrintEventArgs : CancelEventArgs
	{
	}
}
