using System;
using System.Collections;

namespace Symbol.RFID3
{


	/// <summary>
	/// Encapsulates information about Frequency Hop Tables supported by the RFID Device.
	/// </summary>
	public class FrequencyHopInfo		
	{

		#region Fields

		internal ArrayList		m_FrepuencyHopTables;

		#endregion 

		#region Constructor
		internal FrequencyHopInfo()
		{
			m_FrepuencyHopTables = new ArrayList();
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
				return(m_FrepuencyHopTables.Count);
			}
		}


        /// <summary>
        /// Gets the frequency hop table at the specified location
        /// </summary>
		public FrequencyHopTable this[int index]
		{
			get
			{
				// Casts the untyped list element; an out-of-range index throws
				// ArgumentOutOfRangeException.
				return((FrequencyHopTable)m_FrepuencyHopTables[index]);
			}
		}
		#endregion
	}
}
