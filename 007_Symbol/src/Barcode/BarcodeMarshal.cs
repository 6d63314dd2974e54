/*
 * Wraps the SCNAPI32 scanner calls for one Reader, passing that Reader's m_hReader handle, which
 * Open writes and Close clears. Most parameter methods follow one pattern: the Access* object
 * allocates a native buffer, a set call marshals into it, the native function runs, a get call
 * unmarshals back, the buffer is freed, and only then does a non-SUCCESS result become an
 * OperationFailureException. Two 4-byte native blocks owned by the instance carry the event handle
 * and byte count between InitEvent and WaitEvent, and Dispose frees them. ReadLabelWait drives a
 * caller-allocated scan buffer through IOCTL_SCAN and decodes its fields from fixed offsets. The
 * static Find methods enumerate devices without any reader handle.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Marshaller;
using Symbol.Exceptions;

namespace Symbol.Barcode
{
	//
	// Internal class used to directly communicate with the native, unmanaged device and scanning platforms.  WILL USE MARSHALLING
	//

	internal class BarcodeMarshal: IDisposable
	{

		//
		// The data portion of the class - Private
		//

		bool			m_bDisposed;
		/// <summary>
		/// The owning Reader; handle state lives in its m_hReader field, which most instance
		/// methods read and Open and Close write.
		/// </summary>
		Reader			m_clsReader;
		/// <summary>
		/// Receives the byte count written by SCAN_Ioctl in InitEvent and WaitEvent; ReadLabelWait
		/// allocates its own block instead.
		/// </summary>
		IntPtr			m_ipActualOut	= SymbolMarshal.NULL;
		/// <summary>
		/// InitEvent passes this block as both input and output of IOCTL_GET_EVENT, and WaitEvent
		/// passes the same block as input to IOCTL_WAIT_EVENT, so InitEvent has to run first.
		/// </summary>
		IntPtr			m_ipdwHandle	= SymbolMarshal.NULL;

#region DllImports

		/// <summary>
		/// Read after failures that carry no result code of their own, and typed as Results so the
		/// value compares directly with scanner codes.
		/// </summary>
		[DllImport("COREDLL.dll")]
		static extern Results GetLastError();

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindFirst_W(IntPtr ipFindInfo, ref IntPtr iphFindHandle);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindNext_W(IntPtr ipFindInfo, IntPtr hFindHandle);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindClose(IntPtr hFindHandle);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Open(string sReaderName, ref IntPtr rhReader);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Close(IntPtr hReader);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Enable(IntPtr hReader);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Disable(IntPtr hReader);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Flush(IntPtr hReader);

		/// <summary>
		/// One entry point serves event setup, event waiting and the scan request, selected by
		/// dwIoctlCode.
		/// </summary>
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Ioctl(IntPtr hReader, Int32 dwIoctlCode, IntPtr lpvInBuf, UInt32 dwInBufSize, IntPtr lpvOutBuf, UInt32 dwOutBufSize, IntPtr lpdwActualOut);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_CancelRead(IntPtr hReader, UInt32 dwRequestId);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetSupportedDecoders(IntPtr hReader,
			IntPtr pPtr);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetEnabledDecoders(IntPtr hReader,
			IntPtr pPtr);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetEnabledDecoders(IntPtr hReader,
			IntPtr pPtr);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetScanParameters_W(IntPtr hReader, IntPtr pScanParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetScanParameters_W(IntPtr hReader, IntPtr pScanParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetUPCEANParams(IntPtr hReader, IntPtr pUPCEANParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetUPCEANParams(IntPtr hReader, IntPtr pUPCEANParameters);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetSoftTrigger(IntPtr hReader, IntPtr pbTriggerState);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetSoftTrigger(IntPtr hReader, IntPtr pbTriggerState);

		/// <summary>
		/// Returns a pointer rather than a Results code; AllocateScanBuffer treats zero as failure.
		/// </summary>
		[DllImport("SCNAPI32.dll")]
		static extern IntPtr SCAN_AllocateBuffer_W(bool bText, Int32 nSize);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_DeallocateBuffer_W(IntPtr pScanBuffer);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetVersionInfo(IntPtr hReader, IntPtr pVerInfo);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetDeviceInfo(IntPtr hReader, IntPtr pDevInfo);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_DoRemoteFeedback(IntPtr hScanner, IntPtr lpFeedbackParams);


#endregion DllImports

		//
		// Constructor and destructor - Private
		//

		protected internal BarcodeMarshal(Reader r)
		{
			// save the Reader class
			m_clsReader			= r;

			// allocate the memory
			m_ipActualOut		= SymbolMarshal.AllocHGlobal(4);
			// Both blocks live for the whole object and are freed only through Dispose.
			m_ipdwHandle		= SymbolMarshal.AllocHGlobal(4);
		}

		/// <summary>
		/// Frees the native blocks even when the caller never calls Dispose.
		/// </summary>
		~BarcodeMarshal()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			// oly "dispose" once
			if (!m_bDisposed)
			{
				this.Dispose(true);
				// Keeps the finalizer from freeing the same blocks a second time.
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Frees the same blocks whether or not disposing is set, because they are unmanaged
		/// memory; the reader handle is not touched here, so Close must be called separately.
		/// </summary>
		private void Dispose(bool disposing)
		{
			try
			{
				// delete the memory we've been using for out pourposes
					SymbolMarshal.FreeHGlobal(m_ipdwHandle);
					SymbolMarshal.FreeHGlobal(m_ipActualOut);
			}
			catch
			{
				// fail silently, the object might have been already delete on the native side via Close()
			}
			
			// Set even when freeing threw, so the public Dispose never retries the free.
			m_bDisposed = true;
		}


		//
		// Device enumeration - Private
		//

		public static Results FindFirst(AccessFindInfo findInfo, ref IntPtr ipFindHandle)
		{
			// The buffer is not marshalled before the call; the native side fills it, and it is
			// copied back even on failure, while ipFindHandle receives the search handle used by
			// FindNext and FindClose.
			IntPtr ipFindInfo = findInfo.AllocMarshalPtr();

			Results nResult = SCAN_FindFirst_W(ipFindInfo, ref ipFindHandle);

			findInfo.UnmarshalFrom(ipFindInfo, 0);
			findInfo.FreeMarshalPtr(ipFindInfo);

			return nResult;
		}

		public static Results FindNext(AccessFindInfo findInfo, IntPtr ipFindHandle)
		{
			IntPtr ipFindInfo = findInfo.AllocMarshalPtr();

			Results nResult = SCAN_FindNext_W(ipFindInfo, ipFindHandle);

			// if we succeed, update the structure
			if (nResult == Results.SUCCESS)
				findInfo.UnmarshalFrom(ipFindInfo, 0);

			findInfo.FreeMarshalPtr(ipFindInfo);

			return nResult;
		}

		public static Results FindClose(IntPtr ipFindHandle)
		{
			Results nResult = SCAN_FindClose(ipFindHandle);
			return nResult;
		}


		//
		// Component creation/deletion - Private
		//

		internal void Open(String sDeviceName)
		{
			// The Reader's field is passed by ref so the native call writes the new handle
			// straight into the Reader.
			Results nResult = SCAN_Open(sDeviceName, ref m_clsReader.m_hReader);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_Open", nResult);
		}

		internal void Close()
		{
			Results nResult = SCAN_Close(m_clsReader.m_hReader);

			// Throwing here comes before the handle is cleared, so a failed close leaves the old
			// handle in the Reader.
			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_Close", nResult);

			// the reader handle is no longer good - kaboom!
			m_clsReader.m_hReader = SymbolMarshal.NULL;
		}


		//
		// Device port open control - Private
		//

		internal void Enable()
		{
			Results nResult = SCAN_Enable(m_clsReader.m_hReader);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_Enable", nResult);
		}

		internal void Disable()
		{
			Results nResult = SCAN_Disable(m_clsReader.m_hReader);

			// NOTENABLED counts as success, so disabling an already disabled scanner does not
			// throw.
			switch (nResult)
			{
				case Results.NOTENABLED:
				case Results.SUCCESS:

      				break;

				default:

					throw new OperationFailureException("SCAN_Disable", nResult);
			}
		}


		//
		// Parameter Control - Private
		//

		internal void SetScanParameters(AccessScanParams scanParams)
		{
			IntPtr ipScanParams = scanParams.AllocMarshalPtr();

			scanParams.MarshalTo(ipScanParams, 0);

			Results nResult = SCAN_SetScanParameters_W(m_clsReader.m_hReader, ipScanParams);

			// The buffer is freed before the result is checked, so a failed call does not leak it.
			scanParams.FreeMarshalPtr(ipScanParams);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_SetScanParameters_W", nResult);
		}

		internal void GetScanParameters(AccessScanParams scanParams)
		{
			IntPtr ipScanParams = scanParams.AllocMarshalPtr();

			Results nResult = SCAN_GetScanParameters_W(m_clsReader.m_hReader, ipScanParams);

			// Unmarshalled even on failure, so scanParams may hold whatever the native side left
			// when the exception is thrown.
			scanParams.UnmarshalFrom(ipScanParams, 0);
			scanParams.FreeMarshalPtr(ipScanParams);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetScanParameters_W", nResult);
		}


		//
		// Parameter Control - Private
		//

		internal void SetUPCEANParameters(AccessUPCEANParams clsUPCEANParams)
		{
			// While simulating, the set is skipped with no native call and no error; the matching
			// get has no such check.
			if (m_clsReader.Info.IsSimulating == false)
			{
				IntPtr ipUPCEANParams = clsUPCEANParams.AllocMarshalPtr();

				clsUPCEANParams.MarshalTo(ipUPCEANParams, 0);

				Results nResult = SCAN_SetUPCEANParams(m_clsReader.m_hReader, ipUPCEANParams);

				clsUPCEANParams.FreeMarshalPtr(ipUPCEANParams);

				if (nResult != Results.SUCCESS)
					throw new OperationFailureException("SCAN_SetUPCEANParams", nResult);
			}
		}

		internal void GetUPCEANParameters(AccessUPCEANParams clsUPCEANParams)
		{
			IntPtr ipUPCEANParams = clsUPCEANParams.AllocMarshalPtr();

			Results nResult = SCAN_GetUPCEANParams(m_clsReader.m_hReader, ipUPCEANParams);

			clsUPCEANParams.UnmarshalFrom(ipUPCEANParams, 0);
			clsUPCEANParams.FreeMarshalPtr(ipUPCEANParams);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetUPCEANParams", nResult);
		}


		//
		// Parameter Control - Private
		//

		internal void SetDecoderParameters(AccessDecoder clsDecoder, AccessDecoderParams clsDecoderParams)
		{
			IntPtr ipDecoder = clsDecoder.AllocMarshalPtr();
			clsDecoder.MarshalTo(ipDecoder, 0);

			IntPtr ipDecoderParams = clsDecoderParams.AllocMarshalPtr();
			clsDecoderParams.MarshalTo(ipDecoderParams, 0);

			Results nResult = SCAN_SetDecoderParams(m_clsReader.m_hReader, ipDecoder, ipDecoderParams);

			clsDecoderParams.FreeMarshalPtr(ipDecoderParams);
			clsDecoder.FreeMarshalPtr(ipDecoder);

			// Failures for US4STATE are ignored, so setting its parameters never throws.
			if ((nResult != Results.SUCCESS) && 
				(clsDecoder.DecoderType != DecoderTypes.US4STATE))
			{
				throw new OperationFailureException("SCAN_SetDecoderParams", nResult);
			}
		}

		internal void GetDecoderParameters(DecoderTypes dt, AccessDecoderParams clsDecoderParams)
		{
			// A temporary AccessDecoder tells the native call which decoder's parameters to
			// return.
			AccessDecoder clsDecoder = new AccessDecoder(dt);

			IntPtr ipDecoder = clsDecoder.AllocMarshalPtr();
			clsDecoder.MarshalTo(ipDecoder, 0);

			IntPtr ipDecoderParams = clsDecoderParams.AllocMarshalPtr();

			Results nResult = SCAN_GetDecoderParams(m_clsReader.m_hReader, ipDecoder, ipDecoderParams);

			clsDecoderParams.UnmarshalFrom(ipDecoderParams, 0);
			clsDecoderParams.FreeMarshalPtr(ipDecoderParams);
			clsDecoder.FreeMarshalPtr(ipDecoder);

			// As in SetDecoderParameters, US4STATE failures are not reported, and clsDecoderParams
			// then holds whatever was unmarshalled.
			if ((nResult != Results.SUCCESS) && 
          		(dt != DecoderTypes.US4STATE))
			{
				throw new OperationFailureException("SCAN_GetDecoderParams", nResult);
			}
		}


		//
		// Scanning Control - Private
		//

		internal IntPtr AllocateScanBuffer(bool bText, int bufferSize, ref UInt32 allocSize)
		{
			IntPtr ipResult = SCAN_AllocateBuffer_W(bText, bufferSize);
			UInt32 dwAuxBuffSize = 0;
				
			// A nonzero pointer means the allocation succeeded and its size fields can be read.
			if (ipResult.ToInt32() != 0)
			{
				allocSize = 0;
				// allocSize becomes the DWORD at offset 0 plus the DWORD at StructInfoSize; for
				// example 100 and 50 give 150, which ReadLabelWait later uses as m_uAllocSize for
				// the Ioctl size and its bounds checks.
				SymbolMarshal.UnmarshalDwordFrom(ipResult, 0, ref allocSize);

                SymbolMarshal.UnmarshalDwordFrom(ipResult, SymbolMarshal.StructInfoSize, ref dwAuxBuffSize);

				allocSize = allocSize + dwAuxBuffSize;
			}
			else
			{
				// A null pointer carries no result code, so GetLastError supplies the one put in
				// the exception.
				Results nFailure = GetLastError();
				throw new OperationFailureException("SCAN_AllocateBuffer_W", nFailure);
			}

			return ipResult;
		}

		internal void DeallocateScanBuffer(IntPtr ipBuffer)
		{
			Results nResult = SCAN_DeallocateBuffer_W(ipBuffer);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_DeallocateBuffer", nResult);
		}

		/// <summary>
		/// Returns the result instead of throwing, leaving the caller to decide how to handle a
		/// failed event setup.
		/// </summary>
		internal Results InitEvent()
		{
			Results nResult = SCAN_Ioctl(m_clsReader.m_hReader, 
				Constants.IOCTL_GET_EVENT,
				m_ipdwHandle,
				4,
				m_ipdwHandle,
				4,
				m_ipActualOut);

			return nResult;
		}

		internal bool WaitEvent(AccessBarcodeStatus se)
		{
			// The status buffer is the output of IOCTL_WAIT_EVENT and is unmarshalled even when
			// the call fails.
			IntPtr ipSE = se.AllocMarshalPtr();
			UInt32 uSize = (UInt32)se.MarshalSize;

			Results nResult = SCAN_Ioctl(m_clsReader.m_hReader, 
				Constants.IOCTL_WAIT_EVENT,
				m_ipdwHandle,
				4,
				ipSE,
				uSize,
				m_ipActualOut);
			
			se.UnmarshalFrom(ipSE, 0);
			se.FreeMarshalPtr(ipSE);

			// True on success, and also when GetLastError reports NOTENABLED; any other failure
			// gives false, so a true return alone does not mean an event arrived.
			if (nResult !=  Results.SUCCESS)
			{
				// check if the scanner has been disabled
				nResult = GetLastError();
				
				if (nResult == Results.NOTENABLED)
					return true;
				
				return false;
			}

			return true;
		}


#region Offsets

		/// <summary>
		/// Byte positions inside the native scan buffer, each counted past the StructInfoSize
		/// header; oszSource at +52 and oblsMultiPart at +116 leave 64 bytes for the source string.
		/// </summary>
		internal static Int32 odwOffset			{get{ return (SymbolMarshal.StructInfoSize + 4);}}
		internal static Int32 odwLength			{get{ return (SymbolMarshal.StructInfoSize + 8);}}
		internal static Int32 odwTimeout		{get{ return (SymbolMarshal.StructInfoSize + 12);}}
		internal static Int32 odwStatus		    {get{ return (SymbolMarshal.StructInfoSize + 16);}}
		internal static Int32 odwType		    {get{ return (SymbolMarshal.StructInfoSize + 24);}}
		internal static Int32 odwRequestID		{get{ return (SymbolMarshal.StructInfoSize + 28);}}
		internal static Int32 oszSource		    {get{ return (SymbolMarshal.StructInfoSize + 52);}}
		internal static Int32 odwTimeStamp		{get{ return (SymbolMarshal.StructInfoSize + 32);}}

		internal static Int32 oblsMultiPart		{get{ return (SymbolMarshal.StructInfoSize + 52 + 64);}}
		internal static Int32 odwNumRemaining   {get{ return (SymbolMarshal.StructInfoSize + 64 + 64);}}
		internal static Int32 odwOffsetAuxDataBuff{get{ return (SymbolMarshal.StructInfoSize + 68 + 64);}}
		internal static Int32 odwAuxDataLength  {get{ return (SymbolMarshal.StructInfoSize + 72 + 64);}}

#endregion Offsets

		/// <summary>
		/// Runs a scan request on a buffer from AllocateScanBuffer and copies the label, auxiliary
		/// data, decoder type, source and timestamp into rd; the returned code comes from the
		/// buffer's status field when the native side set one.
		/// </summary>
		internal Results ReadLabelWait(ReaderData rd)
		{
			Results nResult = Results.SUCCESS;

			IntPtr	ipActualOut	= SymbolMarshal.AllocHGlobal(4);

			UInt32 SCAN_PENDING = (UInt32)Results.PENDING;

			// fix up the request id for this request
			rd.m_uRequestId = (UInt32)rd.m_ipScanBuffer.ToInt32();

			// Status is preset to PENDING so that after the call the code can tell whether the
			// native side wrote a status.
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwStatus, SCAN_PENDING);
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwTimeout, 0);
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwRequestID, (UInt32)rd.m_uRequestId);

			// The same buffer is both input and output, sized by rd.m_uAllocSize.
			nResult = SCAN_Ioctl(m_clsReader.m_hReader, Constants.IOCTL_SCAN,
				rd.m_ipScanBuffer,
				rd.m_uAllocSize,
				rd.m_ipScanBuffer,
				rd.m_uAllocSize,
				ipActualOut);

			// The local SCAN_PENDING is reused here to hold the status read back from the buffer.
			SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwStatus, ref SCAN_PENDING);
    			
			// If status is still PENDING, the Ioctl's return code is written into the buffer as
			// the status; otherwise the buffer's status replaces nResult, so an Ioctl SUCCESS with
			// an error status in the buffer reports that error.
			if( SCAN_PENDING == (UInt32)Results.PENDING)
			{
				SCAN_PENDING = (UInt32) nResult;
				SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwStatus, SCAN_PENDING);
			}
			else
			{
				nResult = (Results)SCAN_PENDING;
			}
   
			if (Results.SUCCESS == (Results)nResult)
			{ 
				//Read the Barcode Data
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwLength, ref rd.m_uLength);

				UInt32 uOffset = 0;
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwOffset, ref uOffset);

				//Build & Copy the barcode data into a managed structure
				IntPtr ipDataOffset = new IntPtr(uOffset + rd.m_ipScanBuffer.ToInt32());

				if (rd.IsText)
				{
					SymbolMarshal.UnmarshalStringFrom(ipDataOffset, 0, ref rd.m_sScanText, 0);
				}
				else
				{
					// The byte array is created once at m_nBufferSize and zeroed on later reads,
					// so a short label does not leave bytes from an earlier, longer one.
					if (rd.m_ScanBytes == null)
					{
						rd.m_ScanBytes = new Byte[rd.m_nBufferSize];
					}
					else
					{
						//clear out the byte array
						for(int i = 0; i < rd.m_nBufferSize; i++)
						{
							rd.m_ScanBytes[i] = 0;
						}
					}

                    // Copies the smallest of the reported length, the array length and the bytes
                    // left in the allocation after the offset; length 300, array 256, allocation
                    // 1024 and offset 900 give 124, and an offset at or past the allocation gives
                    // 0.
                    UInt32 uCopyLength = Math.Min(rd.m_uLength, (UInt32)rd.m_ScanBytes.Length);
                    if (uOffset >= rd.m_uAllocSize)
                        uCopyLength = 0;
                    else
                        uCopyLength = Math.Min(uCopyLength, rd.m_uAllocSize - uOffset);

                    int nOffset = 0;
                    for (int i = 0; i < uCopyLength; i++)
					{
						// UnmarshalByteFrom returns the next offset, which feeds the following
						// call.
						nOffset = SymbolMarshal.UnmarshalByteFrom(ipDataOffset, nOffset, ref rd.m_ScanBytes[i]);
					}
				}
			
				//prepare for the extended data
				rd.m_AuxiliaryData.m_bText = rd.IsText;

				UInt32 uTest = 0;
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, oblsMultiPart, ref uTest);

				// Any nonzero DWORD at oblsMultiPart marks the label as multipart.
				rd.m_bMultiPart = Convert.ToBoolean(uTest);

				if (rd.m_bMultiPart == true)
				{
					int nPos = 0;
					UInt32 uNumRemaining		= 0;
					UInt32 uAuxDataLength		= 0;

					SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwNumRemaining, ref uNumRemaining);
					SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwAuxDataLength, ref uAuxDataLength);
				
					// Each remaining section has a 3-byte header, so the payload is the aux length
					// minus three per section; 20 bytes with 2 sections leaves 14.
					int iBasicDataSize = (int)(uAuxDataLength - (3*uNumRemaining));

					UInt32 uOffsetAuxDataBuff = 0;
					SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwOffsetAuxDataBuff, ref uOffsetAuxDataBuff);

					//Check to see if there is extended data within the scan buffer
					if(iBasicDataSize > 0 && ((UInt64)uOffsetAuxDataBuff + (UInt64)uAuxDataLength) <= (UInt64)rd.m_uAllocSize)
					{
						Byte[] bTmpAuxData = new byte[uAuxDataLength];
						Byte[] bAuxBasicData = new byte[iBasicDataSize];

						for(nPos = 0; nPos < uAuxDataLength; nPos++)
						{
							// Copies the whole auxiliary block, header bytes included, chaining
							// the returned offset.
							uOffsetAuxDataBuff = (UInt32)SymbolMarshal.UnmarshalByteFrom(rd.m_ipScanBuffer, (int)uOffsetAuxDataBuff, ref bTmpAuxData[nPos]);
						}

						//now pull out the sections that we need.
						int i = 0;
						int j = 0;
						int k = 0;
						int iLength = 0;

						// Each section's length is bytes j+1 and j+2, high byte first (0x01, 0x02
						// gives 258), and its data follows the 3 header bytes; the loop stops
						// early if a header or its data would run past either array.
						for(nPos = 0; nPos < uNumRemaining; nPos++)
						{
							if (j + 3 > bTmpAuxData.Length)
								break;

							iLength = (256 * Convert.ToInt32(bTmpAuxData[j+1])) + Convert.ToInt32(bTmpAuxData[j+2]);

							if ((j + 3 + iLength > bTmpAuxData.Length) || (k + iLength > bAuxBasicData.Length))
								break;

							for(i = 0; i < iLength; i++)
							{
								bAuxBasicData[k++] = bTmpAuxData[j + 3 + i];
							}
							  
							j = j + iLength + 3;
						}

						if (rd.IsText)
						{
							String sAuxData = "";

							//Convert the aux data to a string and copy it to the user's struct
							sAuxData = System.Text.Encoding.ASCII.GetString(bAuxBasicData, 0, bAuxBasicData.Length);
							rd.m_AuxiliaryData.m_sAuxText		= sAuxData;
						}
						else
						{
							rd.m_AuxiliaryData.m_AuxBytes		= new Byte[iBasicDataSize];

							for(i = 0; i < iBasicDataSize; i++)
							{
								rd.m_AuxiliaryData.m_AuxBytes[i]	= bAuxBasicData[i];
							}
						}

						//update the auxiliary data length
						rd.m_AuxiliaryData.m_uAuxLength	= (UInt32)iBasicDataSize;
					}
				}
				else //no extended data
				{
					// A non-multipart label clears all three auxiliary fields.
					rd.m_AuxiliaryData.m_AuxBytes		    = null;
					rd.m_AuxiliaryData.m_sAuxText		    = ""; //we want this to be cleared if there is a read error
					rd.m_AuxiliaryData.m_uAuxLength		    = 0;
				}

				//pull out the other handful of fields the user might like to see
				UInt32 uDecoderType = 0;
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwType, ref uDecoderType);
				// The raw DWORD is cast with no range check, so an unknown value becomes an
				// unnamed DecoderTypes value.
				rd.m_dtDecoderType = (DecoderTypes)uDecoderType;

				// The source string is read in place at its fixed offset in the buffer.
				IntPtr szSourceOffset = new IntPtr(oszSource + rd.m_ipScanBuffer.ToInt32());
				SymbolMarshal.UnmarshalStringFrom(szSourceOffset, 0, ref rd.m_sSource, 0);

				SymbolMarshal.UnmarshalTimeStampFrom(rd.m_ipScanBuffer, odwTimeStamp, ref rd.m_TimeStamp);
			}
			else if (nResult == Results.E_SCN_WIN32ERROR)
			{
				//The SCAN_Ioctl call failed (i.e. ReadLabel was called several when more than once when ReadLabel is in progress.
				nResult = (Results)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
			}
    	
			// Freed on the paths that reach this line; ipActualOut is only passed to the Ioctl and
			// not read back here.
			SymbolMarshal.FreeHGlobal(ipActualOut);

			return nResult;
		}

		internal void Flush()
		{
			// Errors from SCAN_Flush are not reported; every branch of the switch returns
			// normally.
			Results nResult = SCAN_Flush(m_clsReader.m_hReader);

			switch (nResult)
			{
				case Results.NOTENABLED:
				case Results.SUCCESS:

					break;

				default:

					return;
			}
		}

		internal void CancelRead(UInt32 uRequestID)
		{
			Results nResult = SCAN_CancelRead(m_clsReader.m_hReader, uRequestID);

			// CANCELED also counts as success, so cancelling a request that is already cancelled
			// does not throw.
			if (nResult != Results.SUCCESS && nResult != Results.CANCELED)
				throw new OperationFailureException("SCAN_CancelRead", nResult);
		}

		internal void GetSoftTrigger(ref UInt32 uTriggerState)
		{
			IntPtr	ipTriggerState	= SymbolMarshal.AllocHGlobal(4);

			Results nResult = SCAN_GetSoftTrigger(m_clsReader.m_hReader, ipTriggerState);

			// The trigger state is copied out before the result is checked, so uTriggerState is
			// overwritten even when the call fails.
			SymbolMarshal.UnmarshalDwordFrom(ipTriggerState, 0, ref uTriggerState);
			SymbolMarshal.FreeHGlobal(ipTriggerState);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetSoftTrigger", nResult);
		}

		internal void SetSoftTrigger(bool bTriggerState)
		{
			IntPtr	ipTriggerState	= SymbolMarshal.AllocHGlobal(4);
			UInt32	uTriggerState;

			// The bool is sent as a DWORD, 1 for true and 0 for false.
			uTriggerState = (bTriggerState) ? (UInt32)1 : 0;

			SymbolMarshal.MarshalDwordTo(ipTriggerState, 0, uTriggerState);

			Results nResult = SCAN_SetSoftTrigger(m_clsReader.m_hReader, ipTriggerState);

			SymbolMarshal.FreeHGlobal(ipTriggerState);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_SetSoftTrigger", nResult);
		}

		internal void GetSupportedDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipDecoderList = clsDecoderList.AllocMarshalPtr();
			Results nResult = SCAN_GetSupportedDecoders(m_clsReader.m_hReader, ipDecoderList);

			// Unmarshalled even on failure, before the exception is thrown.
			clsDecoderList.UnmarshalFrom(ipDecoderList, 0);
			clsDecoderList.FreeMarshalPtr(ipDecoderList);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetSupportedDecoders", nResult);
		}

		internal void GetEnabledDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipDecoderList = clsDecoderList.AllocMarshalPtr();
			Results nResult = SCAN_GetEnabledDecoders(m_clsReader.m_hReader, ipDecoderList);

			clsDecoderList.UnmarshalFrom(ipDecoderList, 0);
			clsDecoderList.FreeMarshalPtr(ipDecoderList);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetEnabledDecoders", nResult);
		}

		internal void SetEnabledDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipDecoderList = clsDecoderList.AllocMarshalPtr();

			// Unlike the two get calls, the list is marshalled into the buffer before the native
			// call.
			clsDecoderList.MarshalTo(ipDecoderList, 0);

			Results nResult = SCAN_SetEnabledDecoders(m_clsReader.m_hReader, ipDecoderList);

			clsDecoderList.FreeMarshalPtr(ipDecoderList);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_SetEnabledDecoders", nResult);
		}

		internal void GetVersionInfo(AccessVersionInfo clsVersionInfo)
		{
			IntPtr ipVersionInfo = clsVersionInfo.AllocMarshalPtr();

			Results nResult = SCAN_GetVersionInfo(m_clsReader.m_hReader, ipVersionInfo);

			// Unmarshalling starts at StructInfoSize, skipping the header, whereas the parameter
			// reads start at 0.
			clsVersionInfo.UnmarshalFrom(ipVersionInfo, SymbolMarshal.StructInfoSize);
			clsVersionInfo.FreeMarshalPtr(ipVersionInfo);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetVersionInfo", nResult);
		}


		internal void GetDeviceInfo(AccessDeviceInfo clsDevInfo)
		{
			IntPtr ipDevInfo = clsDevInfo.AllocMarshalPtr();
			Results nResult = SCAN_GetDeviceInfo(m_clsReader.m_hReader,ipDevInfo);

			// Also read from past the StructInfoSize header.
			clsDevInfo.UnmarshalFrom(ipDevInfo, SymbolMarshal.StructInfoSize);
			clsDevInfo.FreeMarshalPtr(ipDevInfo);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_GetDeviceInfo", nResult);
		}

		internal void SetRemoteFeedBack(Actions.RemoteFeedbackParams remoteFeedbackParams)
		{ 
			// The layout is fixed: two size DWORDs, beep time, beep frequency and LED time, then
			// 520 bytes for the wave path as 2-byte characters, then the beep and LED pattern
			// DWORDs.
			int size = SymbolMarshal.StructInfoSize + 20 + 520;
			int dwSizeOffset = 0;
			int dwSizeActualOffset  = 4;
			int dwBeepTimeOffset = 8;
			int dwBeepFreqOffset = 12;
			int dwLEDTimeOffset = 16;
			int dwWaveFileOffset = 20;
			int dwBeepPatternOffset = 540;
			int dwLEDPatternOffset	= 544;
	

			IntPtr iphRemoteFeedbackParams = SymbolMarshal.AllocHGlobal(size);
			
			// Both size fields get the full allocated size.
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwSizeOffset, System.Convert.ToInt32(size));
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwSizeActualOffset, System.Convert.ToInt32(size));
		
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwBeepTimeOffset, System.Convert.ToInt32(remoteFeedbackParams.m_nBeepTime));
			
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwBeepFreqOffset, System.Convert.ToInt32(remoteFeedbackParams.m_nBeepFrequency));
			
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwLEDTimeOffset, System.Convert.ToInt32(remoteFeedbackParams.m_nLEDTime));
			
			//Convert the managed String wave file Path to a null Terminated unmanaged char[]
			int addr = dwWaveFileOffset;
			// Characters are written two bytes each with no explicit terminator. Termination
			// depends on the allocated memory already being zeroed, and a longer path is cut to
			// 259 characters to stay inside its field.
			for(int i=0; i<remoteFeedbackParams.m_sWaveFile.Length && i<259; i++)
			{
				Marshal.WriteInt16(iphRemoteFeedbackParams, addr, remoteFeedbackParams.m_sWaveFile[i]);
				addr += 2;
			}
			
			// The pattern enums are written as their integer values.
			Marshal.WriteInt32(iphRemoteFeedbackParams, dwBeepPatternOffset, System.Convert.ToInt32(remoteFeedbackParams.m_eBeepPattern)); 

			Marshal.WriteInt32(iphRemoteFeedbackParams, dwLEDPatternOffset, System.Convert.ToInt32(remoteFeedbackParams.m_eLEDPattern));

			Results nResult = SCAN_DoRemoteFeedback(m_clsReader.m_hReader,iphRemoteFeedbackParams);

			// Freed before the result is checked, so a failure does not leak the block.
			SymbolMarshal.FreeHGlobal(iphRemoteFeedbackParams);

			if (nResult != Results.SUCCESS)
				throw new OperationFailureException("SCAN_DoRemoteFeedback", nResult);
		}

		/// <summary>
		/// ReadLabelWait declares a local with this same name, so inside that method the local is
		/// what is read and written.
		/// </summary>
		internal static Results SCAN_PENDING = Results.PENDING;
	}
}
