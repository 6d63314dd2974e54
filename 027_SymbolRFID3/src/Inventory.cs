/*
 * Starts and stops inventory on the reader handle by forwarding to CAPIAccess and passing any
 * non-success result to ProcessErrorCode.
 */
using System;


namespace Symbol.RFID3
{
	/// <summary>
	/// Performs and stops inventory operations.
	/// </summary>
	public class Inventory
	{
		internal IntPtr m_hReaderHandle;

		internal Inventory()
		{
		}



		public void Perform()
		{
			RFIDResults result = CAPIAccess.PerformInventory(m_hReaderHandle, null , null, null, IntPtr.Zero);

			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformInventory", result, true);
			}
		}

		public void Perform(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo) 
		{
			// The native call takes the antenna info before the trigger info, the reverse of this
			// method's parameter order; the parameterless overload passes null for all three.
			RFIDResults result = CAPIAccess.PerformInventory(m_hReaderHandle, postFilterInfo, antennaInfo,  triggerInfo, IntPtr.Zero);
			
			if ( result != RFIDResults.RFID_API_SUCCESS )
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformInventory", result, true);
			}
		}		


		public void Stop() 
		{
			RFIDResults result = CAPIAccess.StopInventory(m_hReaderHandle);
			// A stop while no inventory runs returns RFID_NO_INVENTORY_IN_PROGRESS, which is
			// accepted, so Stop can be called when idle.
			if ( result != RFIDResults.RFID_API_SUCCESS && RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS != result)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle, "StopInventory", result, true);
			}
		}



	} // End of dmInventory class


}
