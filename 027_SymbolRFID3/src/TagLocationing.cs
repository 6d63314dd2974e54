/*
 * Starts and stops tag locationing on the reader handle. The tag ID string is checked before it
 * and the antenna selection go to CAPIAccess.
 */
using System;

namespace Symbol.RFID3
{
	public class TagLocationing
	{
		internal IntPtr m_hReaderHandle;

		internal TagLocationing()
		{

		}



		/// <summary>
		/// Perforns tag locationing
		/// </summary>
		/// <param name="tagID">Tag ID to search</param>
		/// <param name="antennaInfo">Antennas to use</param>
		public void Perform(string tagID, AntennaInfo antennaInfo) 
		{
			if(null == tagID)
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is null",
						Resources.GetString("ERROR_PARAMETER_NULL"));
			}
			if(0 == tagID.Length )
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is empty",
						Resources.GetString("ERROR_PARAMETER_EMPTY"));
			}
			// The ID must have an even number of characters, so "A1B2" passes and "A1B" is
			// rejected; the characters themselves are not checked here.
			if(0 != (tagID.Length % 2))
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is Invalid",
						Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}
			
			// antennaInfo is not checked and is passed on even when it is null.
			RFIDResults result = CAPIAccess.PerformTagLocationing(m_hReaderHandle, tagID, antennaInfo);

			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
                
				ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformTagLocationing", result, true);
			}

		} // End of Locateing Functions

		public void Stop() 
		{
			RFIDResults result = CAPIAccess.StopTagLocationing(m_hReaderHandle);

			// As in Inventory.Stop, RFID_NO_INVENTORY_IN_PROGRESS is accepted, so stopping when
			// nothing runs raises nothing.
			if ( result != RFIDResults.RFID_API_SUCCESS && RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS != result)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "StopTagLocatioing", result, true);

			}

		}



	} // End of dmTagLocationing class

}
