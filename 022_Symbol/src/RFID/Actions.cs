using System;
using System.Threading;

using Symbol.Generic;
using Symbol.Exceptions;


namespace Symbol.RFID
{
	/// <summary>
	/// Radio-level actions for one Reader; every tag operation first checks IsEnabled and then
	/// claims the reader's m_nStarted flag, so while one is running, the others and IsBusy see it.
	/// </summary>
	public class Actions : Generic.Actions
	{
		//enumerations
		public enum Gen2LockOptions : byte
		{
			/// <summary>
			/// Flag bits sent as a single byte (capability 32 in the Gen2 LockTags overload), so
			/// values must stay within 0x00-0xFF and may be OR-ed together.
			/// </summary>
			None = 0x00,
			PermaLockAfterWrite=0x01,
			UsePermaLockBit=0x02,
			PWDWriteAfterWrite=0x04,
			UsePWDWriteBit=0x08,
			PermaLockBank2AfterWrite=0x10,
			UsePermaLockBit2=0x20,
			PWDWriteBank2AfterWrite=0x40,
			UsePWDWriteBit2=0x80
		}

		public enum Gen2LockAction
		{
			/// <summary>
			/// Sent as a 2-byte capability value (34); combine bits with OR, e.g. EPCPWD |
			/// AccessPWDPWD = 0x00A0.
			/// </summary>
			None = 0x0000,
			UserPerm = 0x0001,
			UserPWD = 0x0002,
			TIDPerm = 0x0004,
			TIDPWD = 0x0008,
			EPCPerm = 0x0010,
			EPCPWD = 0x0020,
			AccessPWDPerm = 0x0040,
			AccessPWDPWD = 0x0080,
			KillPWDPerm = 0x0100,
			KillPWDPWD = 0x0200
		}

		public enum Gen2LockMask
		{
			/// <summary>
			/// Sent as a 2-byte capability value (33); it uses the same bit layout as
			/// Gen2LockAction, so keep the two enums in step.
			/// </summary>
			None = 0x0000,
			UserPerm = 0x0001,
			UserPWD = 0x0002,
			TIDPerm=0x0004,
			TIDPWD = 0x0008,
			EPCPerm = 0x0010,
			EPCPWD = 0x0020,
			AccessPWDPerm = 0x0040,
			AccessPWDPWD = 0x0080,
			KillPWDPerm=0x0100,
			KillPWDPWD = 0x0200
		}
		// private variables
		private Reader m_clsReader;

		private bool m_bDisposed = false;

		// public properties and methods

		internal Actions(Reader clsReader)
		{
			m_clsReader = clsReader;
		}

		~Actions()
		{
			// Finalizer path; Dispose(false) still calls Disable, so the reader is closed even
			// when Dispose was never called.
			Dispose(false);
		}

		public override void Dispose()
		{
			if (!m_bDisposed)
			{
				Dispose(true);
				System.GC.SuppressFinalize(this);
			}
		}

		private void Dispose(bool disposing)
		{
			try
			{
				// Errors from closing the reader are swallowed so that Dispose and the finalizer
				// never throw.
				Disable();
			}
			catch
			{
			}
			m_bDisposed = true;
		}

		public override void Enable()
		{
			bool nCurrentCursor;

			// If we have not already done so, open the reader and put up a busy
			// cursor as this could take a second (depending on the type of
			// connection)
			if (!m_clsReader.m_bIsEnabled)
			{
				// Saved so the caller's cursor state comes back on both the success and the
				// failure path.
				nCurrentCursor = Win32.WaitCursor;
				Win32.WaitCursor = true;
				// Open the reader
				try
				{
					RFIDMarshal.OpenReader(m_clsReader.m_hReader, m_clsReader.m_clsDevice.PortNumber);
				}
				catch (Exception clsException)
				{
					Win32.WaitCursor = nCurrentCursor;
					// Rethrowing this way resets the stack trace; the flag stays false, so a later
					// Enable tries the open again.
					throw clsException;
				}
				// Set only after OpenReader succeeds, before the parameter and version objects are
				// created.
				m_clsReader.m_bIsEnabled = true;

				// Create a new RFIDParams object to handle RFID Parameter access
				// as well as a new version object to handle version requests
				m_clsReader.m_clsParameters = new RFIDParams(m_clsReader);
				m_clsReader.m_clsVersion = new Version(m_clsReader);

				//put back the old cursor
				Win32.WaitCursor = nCurrentCursor;
			}
		}//Enable

		public override void Disable()
		{
			bool nCurrentCursor;

			// If we have not already done so, close the reader and put up a busy
			// cursor as this could take a second (depending on the type of
			// connection)
			if (m_clsReader.m_bIsEnabled)
			{
				nCurrentCursor = Win32.WaitCursor;
				Win32.WaitCursor = true;
				// Close the reader
				RFIDMarshal.CloseReader(m_clsReader.m_hReader);
				// Parameters and version are dropped with the flag, so they exist only while the
				// reader is open.
				m_clsReader.m_bIsEnabled = false;

				// Zap the RFIDParams object and the version object
				m_clsReader.m_clsParameters = null;
				m_clsReader.m_clsVersion = null;

				//put back the old cursor
				Win32.WaitCursor = nCurrentCursor;
			}
		}//Disable

		public override void Read(Generic.ReaderData clsReaderData)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				// A disabled reader makes Read a silent no-op, not an error.
				return;
			}
			// Start up the read thread
			// short circuit the if if Read doesn't start
			// this avoids the pending read count from being incremented in the reader
			if (!((ReaderData)clsReaderData).StartReadThread(m_clsReader))
			{
				// StartReadThread returns false when this ReaderData already has a read running;
				// the pending-read count stays unchanged in that case.
				throw new Exceptions.InvalidRequestException("Read already pending");
			}
		}//Read

		public override void Flush()
		{
		} //Flush


		//creates a special new reader data specificly for rfid reads
		public override Generic.ReaderData NewReaderData()
		{
			// Returns the RFID-specific ReaderData, because Read casts its argument to that type.
			Generic.ReaderData clsReaderData = new ReaderData();
			return clsReaderData;
		}


		// simplified kill tag function
		public void KillTag(byte[] TagID, byte TagLength,byte VerifyAttempts,byte KillAttempts,byte LockCode)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.KillTag(m_clsReader.m_hReader,TagID,TagLength,VerifyAttempts,KillAttempts,LockCode);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//KillTag

		// same as kill tag
		public void KillTag(byte[] TagID, byte TagLength)
		{

			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				// Zeros for verify, kill and lock code pass the native layer's defaults for those
				// values.
				RFIDMarshal.KillTag(m_clsReader.m_hReader, TagID, TagLength,0,0,0);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//KillTag2

		public void ProgramTags(byte[] TagID, byte TagLength, byte VerifyAttempts, byte EraseAttempts, byte ProgAttempts)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.ProgramTags(m_clsReader.m_hReader, TagID, TagLength, VerifyAttempts, EraseAttempts,ProgAttempts);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//ProgramTags

		public void ProgramTags(byte[] TagID, byte TagLength)//ProgramTags2
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.ProgramTags(m_clsReader.m_hReader, TagID, TagLength,0,0,0);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}

		
		public void EraseTags(byte VerifyAttempts, byte EraseAttempts)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.EraseTag(m_clsReader.m_hReader, VerifyAttempts, EraseAttempts);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//EraseTags


		public void EraseTags()
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.EraseTag(m_clsReader.m_hReader, 0, 0);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//EraseTags



		public void LockTags(byte TagLength, byte VerifyAttempts, byte LockAttempts, byte LockCode)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Gen2 tags must use the overload that takes Gen2 lock options; this check comes
			// before the busy flag is taken, so throwing leaves the flag untouched.
			if (m_clsReader.Parameters.TagType == Tag.Types.EPC_CLASSG2)
				throw new InvalidUsageException("Actions.LockTags(TagLength, VerifyAttempts, LockAttempts, LockCode ) overloaded function called on Gen2 Tags");
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.LockTag(m_clsReader.m_hReader, TagLength, VerifyAttempts, LockAttempts, LockCode);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//LockTags

		public void LockTags(byte TagLength)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			if(m_clsReader.Parameters.TagType == Tag.Types.EPC_CLASSG2)
				throw new InvalidUsageException("Actions.LockTags(TagLength) overloaded function called on Gen2 Tags");
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				RFIDMarshal.LockTag(m_clsReader.m_hReader, TagLength, 0, 0, 0);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}


		//Gen 2 
		public void LockTags(byte TagLength, byte VerifyAttempts, byte LockAttempts,Gen2LockOptions LockOption, Gen2LockMask LockMask, Gen2LockAction LockAction)
		{
			// If not enabled, do nothing and get out
			if (!m_clsReader.Info.IsEnabled)
			{
				return;
			}
			// Mirror of the check above: this overload is for Gen2 tags only.
			if (m_clsReader.Parameters.TagType != Tag.Types.EPC_CLASSG2)
				throw new InvalidUsageException("Actions.LockTags(TagLength,VerifyAttempts,LockAttempts,LockOption,LockMask,LockAction)overloaded function called on non Gen2 Tags");
			// Get out if another operation is already in progress
			if (Interlocked.CompareExchange(ref m_clsReader.m_nStarted, 1, 0) == 1)
			{
				return;
			}
			try
			{
				// set the capabilities values
				uint uLockOption = (byte)LockOption;
				// Lock settings travel as reader capabilities (32 options, 1 byte; 33 mask and 34
				// action, 2 bytes each) and must all be set before LockTag runs; LockTag then gets
				// lock code 0.
				RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 32u, 1, ref uLockOption);
				uLockOption = (uint)LockMask;
				RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 33u, 2, ref uLockOption);
				uLockOption = (uint)LockAction ;
				RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 34u, 2, ref uLockOption);
				// Lock the tag
				RFIDMarshal.LockTag(m_clsReader.m_hReader, TagLength, VerifyAttempts, LockAttempts, 0);
			}
			finally
			{
				// Decrement the operation counter
				Interlocked.Decrement(ref m_clsReader.m_nStarted);
			}
		}//LockTags
	}
}
