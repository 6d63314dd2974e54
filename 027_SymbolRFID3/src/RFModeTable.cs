using System;
using System.Collections;

namespace Symbol.RFID3
{
	/// <summary>
	/// Encapsulates an RF mode table.
	/// </summary>
	public class RFModeTable
	{


		internal int				protocolID;
		internal ArrayList			m_RFModeTableEntries;

		internal RFModeTable()
		{
			m_RFModeTableEntries = new ArrayList();
		}

		/// <summary>
		/// Returns the ProtocolID, whose value corresponds to the defined protocols such as C1G2.
		/// </summary>
		public int ProtocolID
		{
			get
			{
				return(protocolID);
			}
		}

		/// <summary>
		/// Returns the number of elements in the collection.
		/// </summary>
		public int Length
		{
			get
			{
				return(m_RFModeTableEntries.Count);
			}
		}


        /// <summary>
        /// Gets the RF mode table entry collection of entries associated with the RF mode table.
        /// </summary>
		public RFModeTableEntry this[int index]
		{
			get
			{
				// Casts the untyped list element; an out-of-range index throws
				// ArgumentOutOfRangeException.
				return((RFModeTableEntry)m_RFModeTableEntries[index]);
			}
		}
	}
}
