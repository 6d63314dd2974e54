using System;

namespace Symbol.Imaging2
{
	/// <summary>Thrown when a function is not implemented</summary>
	public class UnimplementedFunctionException : Exception
	{
		/// <summary>Thrown when a function is not implemented</summary>
		internal UnimplementedFunctionException(string sMessage) : base(sMessage)
		{
		}
	}
}
