using System;

namespace Symbol.Imaging2
{
	/// <summary>Thrown when a structure's marshalling information is invalid</summary>
	public class WrongMarshalSizeException : Exception
	{
		/// <summary>Thrown when a structure's marshalling information is invalid</summary>
		internal WrongMarshalSizeException(string sMessage) : base(sMessage)
		{
		}
	}
}
