using System;
using System.Collections;

namespace Symbol.RFID3
{


	/// <summary>
	/// Encapsulates a collection of RF mode tables that are supported in the RFID device.
	/// </summary>
	public class RFModes		
	{

		#region Fields

		internal ArrayList			m_RFModeTables;

		#endregion
		#region Constructor

		internal RFModes()
		{
			m_RFModeTables = new ArrayList();
		}

		#endregion
		#region Properties

		/// <summary>
		/// Returns the number of elements in the collection.
		/// </summary>
		public int Length
		{
			get
			{
				return(m_RFModeTables.Count);
			}
		}

        /// <summary>
        /// Gets the RF mode table at the specified index.
        /// </summary>
		public RFModeTable this[int index]
		{
			get
			{
				// Casts the untyped list element; an out-of-range index throws
				// ArgumentOutOfRangeException.
				return((RFModeTable)m_RFModeTables[index]);
			}
		}

		#endregion
	}
}
