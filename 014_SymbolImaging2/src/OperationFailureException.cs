using System;

namespace Symbol.Imaging2
{
	/// <summary>Thrown when something failed in the DLL</summary>
	public class OperationFailureException : Exception
	{
		/// <summary>Constructor to instatiate internall with a message and an IMGResults code</summary>
		internal OperationFailureException(string sMessage, IMGResults resResults) : base(sMessage)
		{
			// The enum is stored as its integer value, so Result reports the same kind of code
			// whichever constructor was used.
			m_nResults = (int)resResults;
		}

		/// <summary>Constructor to instatiate internall with a message and an IMGResults code</summary>
		internal OperationFailureException(string sMessage, int nResults) : base(sMessage)
		{
			// Raw codes are kept unchanged, even ones with no IMGResults member.
			m_nResults = nResults;
		}

		/// <summary>The IMGResults Code representing the source of this exception</summary>
		public int Result
		{
			get
			{
				return this.m_nResults;
			}
		}

		/// <summary>The IMGResults Code representing the source of this exception</summary>
		private int m_nResults;
	}
}
