/*
 * Wraps the scanner driver library for one Reader: each call copies managed Access* objects into
 * unmanaged blocks, calls the native function, copies results back, frees the blocks, and turns a
 * failing result code into an OperationFailureException. Every instance call uses the native
 * handle stored in the Reader's m_hReader field, which Open fills and a successful Close resets to
 * NULL, so Open must come before the other instance calls. The static Find methods enumerate
 * devices without any reader handle. Two dwords allocated in the constructor are shared by
 * InitEvent and WaitEvent, and InitEvent must run first so the event handle is in place.
 * ReadLabelWait runs one scan through an ioctl on a buffer from AllocateScanBuffer and reads the
 * result fields at fixed offsets.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Barcode;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	/// <summary>
	/// Summary description for BarcodeMarshal.
	/// </summary>
	internal class BarcodeMarshal : IDisposable
	{
		/// <summary>
		/// Owner of the m_hReader handle passed to every instance call; SCAN_Open writes it by ref,
		/// and Close clears it.
		/// </summary>
		private Reader m_clsReader = null;
		/// <summary>
		/// Unmanaged dword that receives the byte count from the InitEvent and WaitEvent ioctls.
		/// </summary>
		private IntPtr m_ipActualOut = (IntPtr)SymbolMarshal.NULL;
		/// <summary>
		/// Unmanaged dword holding the event handle: InitEvent's ioctl writes it, and WaitEvent
		/// passes it back as input.
		/// </summary>
		private IntPtr m_ipdwHandle = (IntPtr)SymbolMarshal.NULL;
		private bool m_bDisposed = false;
		protected internal BarcodeMarshal(Reader r)
		{
			m_clsReader = r;
			// Both dwords live from here until Dispose, so the event calls need no allocation of
			// their own.
			m_ipActualOut = SymbolMarshal.AllocHGlobal(sizeof(uint));
			m_ipdwHandle = SymbolMarshal.AllocHGlobal(sizeof(uint));
		}
		/// <summary>
		/// Frees the two unmanaged dwords when Dispose was never called.
		/// </summary>
		~BarcodeMarshal()
		{
			Dispose(false);
		}
		public void Dispose()
		{
			// The flag stops a second explicit Dispose from freeing the same memory again, and
			// SuppressFinalize keeps the finalizer from running afterwards.
			if(!m_bDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			
		}
		/// <summary>
		/// Both paths free the same memory, whatever the value of disposing. Errors from
		/// FreeHGlobal are swallowed, so the object is marked disposed either way.
		/// </summary>
		private void Dispose(bool disposing)
		{
			try
			{
				SymbolMarshal.FreeHGlobal(m_ipdwHandle);
				SymbolMarshal.FreeHGlobal(m_ipActualOut);
			}
			catch
			{}
			m_bDisposed = true;
		}
#region CoreDLL Imports
		/// <summary>
		/// Used after a failed call to fetch a more specific result code.
		/// </summary>
		[DllImport("COREDLL.dll")]
		static extern Results GetLastError();

#endregion

#region SCNAPI32.dll Imports
		/// <summary>
		/// The handle from SCAN_FindFirst_W is passed to SCAN_FindNext_W and finally released with
		/// SCAN_FindClose.
		/// </summary>
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindFirst_W(IntPtr ipFindInfo, ref IntPtr iphFindHandle);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindNext_W(IntPtr ipFindInfo, IntPtr hFindHandle);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_FindClose(IntPtr hFindHandle);

		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Open(string sReaderName,  ref IntPtr rhReader);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Close(IntPtr hReader);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Enable(IntPtr hReader);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Disable(IntPtr hReader);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Flush(IntPtr hReader);
		/// <summary>
		/// Generic ioctl behind the event and scan calls; the input and output pointers may refer
		/// to the same block.
		/// </summary>
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_Ioctl(IntPtr hReader, 
			int dwIoctlCode, 
			IntPtr lpvInBuf, 
			uint dwInBufSize, 
			IntPtr lpvOutBuf,  
			uint dwOutBufSize,  
			IntPtr lpdwActualOut);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_CancelRead(IntPtr hReader, uint dwRequestId);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetSupportedDecoders(IntPtr hReader, IntPtr pPtr);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetEnabledDecoders(IntPtr hReader, IntPtr pPtr);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_SetEnabledDecoders(IntPtr hReader, IntPtr pPtr);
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
		/// Returns zero on failure; AllocateScanBuffer checks for this case.
		/// </summary>
		[DllImport("SCNAPI32.dll")]
		static extern IntPtr SCAN_AllocateBuffer_W(bool bText, int nSize);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_DeallocateBuffer_W(IntPtr pScanBuffer);
		[DllImport("SCNAPI32.dll")]
		static extern Results SCAN_GetVersionInfo(IntPtr hReader, IntPtr pVerInfo);
#endregion

#region Barcode.cs methods
#region FindFirst
		/// <summary>
		/// Lets the driver fill findInfo's block and copies it back whatever rc says, then frees
		/// it. The caller checks rc; a handle returned on success must later go to FindClose.
		/// </summary>
		public static Results FindFirst(AccessFindInfo findInfo, ref IntPtr ipFindHandle)
		{
			IntPtr ipFindInfo = findInfo.AllocMarshalPtr();
			Results rc = SCAN_FindFirst_W(ipFindInfo, ref ipFindHandle);
			findInfo.UnmarshalFrom(ipFindInfo, 0);
			findInfo.FreeMarshalPtr(ipFindInfo);
			return rc;
		}
#endregion
#region FindNext
		/// <summary>
		/// Unlike FindFirst, fields are copied back only on success, so when enumeration ends
		/// findInfo still holds the previous device's values.
		/// </summary>
		public static Results FindNext( AccessFindInfo findInfo, 
										IntPtr ipFindHandle)
		{
			IntPtr ipFindInfo = findInfo.AllocMarshalPtr();
			Results rc = SCAN_FindNext_W(ipFindInfo, ipFindHandle);
			if(rc == Results.SR_SUCCESS)
			{
				findInfo.UnmarshalFrom(ipFindInfo, 0);
			}
			findInfo.FreeMarshalPtr(ipFindInfo);
			return rc;
		}
#endregion
#region FindClose
		public static Results FindClose(IntPtr ipFindHandle)
		{
			Results rc = SCAN_FindClose(ipFindHandle);
			return rc;
		}
#endregion
#region Open
		/// <summary>
		/// Any failure throws with the native result code, naming SCAN_Open.
		/// </summary>
		internal void Open(string sDeviceName)
		{
			Results rc = SCAN_Open(sDeviceName, ref m_clsReader.m_hReader);
			if(rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Open", rc);
		}
#endregion
#region Close
		/// <summary>
		/// The handle is cleared only after a successful close; on failure the throw comes first
		/// and the handle stays set.
		/// </summary>
		internal void Close()
		{
			Results rc = SCAN_Close(m_clsReader.m_hReader);
			
			if(rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Close",rc);
			// not technically Disposed, but now closed so next op
			// must init again after reopening
			m_clsReader.m_hReader = (IntPtr)SymbolMarshal.NULL;
			
		}
#endregion
#region Enable
		internal void Enable()
		{
			Results rc = SCAN_Enable(m_clsReader.m_hReader);
			if (rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Enable",rc);
		}
#endregion
#region Disable
		/// <summary>
		/// SCAN_READY is accepted as well as SR_SUCCESS.
		/// </summary>
		internal void Disable()
		{
			Results rc = SCAN_Disable(m_clsReader.m_hReader);
			if(rc != Results.SCAN_READY && rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Disable",rc);
		}
#endregion
#region SetScanParameters
		/// <summary>
		/// The block is freed before rc is checked, so a throw leaks no unmanaged memory.
		/// </summary>
		internal void SetScanParameters(AccessScanParams scanParams)
		{
			IntPtr ipObj = scanParams.AllocMarshalPtr();
			scanParams.MarshalTo(ipObj, 0);

			Results rc = SCAN_SetScanParameters_W(m_clsReader.m_hReader, ipObj);
			scanParams.FreeMarshalPtr(ipObj);
			if (rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetScanParameters_W",rc);
		}
#endregion
#region GetScanParameters
		/// <summary>
		/// The values are unmarshaled before rc is checked, so after a failure scanParams holds
		/// whatever the block contained.
		/// </summary>
		internal void GetScanParameters(AccessScanParams scanParams)
		{
			IntPtr ipObj = scanParams.AllocMarshalPtr();
			Results rc = SCAN_GetScanParameters_W(m_clsReader.m_hReader, ipObj);
			scanParams.UnmarshalFrom(ipObj, 0);
			scanParams.FreeMarshalPtr(ipObj);
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetScanParameters_W",rc);
		}
#endregion
#region SetUPCEANParameters
		internal void SetUPCEANParameters(AccessUPCEANParams clsUPCEANParams)
		{
            // While the reader reports simulation this call does nothing: no native call and no
            // exception.
            if (m_clsReader.Info.IsSimulating == false)
            {
                IntPtr ipObj = clsUPCEANParams.AllocMarshalPtr();
                clsUPCEANParams.MarshalTo(ipObj, 0);

                Results rc = SCAN_SetUPCEANParams(m_clsReader.m_hReader, ipObj);
                clsUPCEANParams.FreeMarshalPtr(ipObj);
                if (rc != Results.SR_SUCCESS)
                    throw new Symbol.Exceptions.OperationFailureException("SCAN_SetUPCEANParams", rc);
            }
		}
#endregion
#region GetUPCEANParameters
		internal void GetUPCEANParameters(AccessUPCEANParams clsUPCEANParams)
		{
			IntPtr ipObj = clsUPCEANParams.AllocMarshalPtr();
			Results rc = SCAN_GetUPCEANParams(m_clsReader.m_hReader, ipObj);
			clsUPCEANParams.UnmarshalFrom(ipObj, 0);
			clsUPCEANParams.FreeMarshalPtr(ipObj);
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetUPCEANParams", rc);
		}
#endregion
#region SetDecoderParameters
		/// <summary>
		/// Decoder identity and parameters travel in separate blocks, freed before the check. A
		/// failure for the US4STATE decoder is ignored rather than thrown.
		/// </summary>
		internal void SetDecoderParameters(AccessDecoder clsDecoder, AccessDecoderParams clsDecoderParams)
		{
			IntPtr ipDecoder			= clsDecoder.AllocMarshalPtr();
			clsDecoder.MarshalTo(ipDecoder, 0);
			IntPtr ipDecoderParameters	= clsDecoderParams.AllocMarshalPtr();	
			clsDecoderParams.MarshalTo(ipDecoderParameters, 0);
			Results rc = SCAN_SetDecoderParams(m_clsReader.m_hReader, ipDecoder, ipDecoderParameters);
			clsDecoderParams.FreeMarshalPtr(ipDecoderParameters);
			clsDecoder.FreeMarshalPtr(ipDecoder);
			if (rc != Results.SR_SUCCESS && clsDecoder.DecoderType != DecoderTypes.US4STATE)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_SetDecoderParams", rc);
		}
#endregion
#region GetDecoderParameters
		/// <summary>
		/// Builds the decoder block from dt alone. As with the setter, a failure for US4STATE does
		/// not throw, but clsDecoderParams is unmarshaled in every case.
		/// </summary>
		internal void GetDecoderParameters(DecoderTypes dt, AccessDecoderParams clsDecoderParams)
		{
			AccessDecoder clsDecoder = new AccessDecoder(dt);
			
			IntPtr ipDecoder			= clsDecoder.AllocMarshalPtr();
			clsDecoder.MarshalTo(ipDecoder, 0);
			IntPtr ipDecoderParameters	= clsDecoderParams.AllocMarshalPtr();
			Results rc = SCAN_GetDecoderParams(m_clsReader.m_hReader, ipDecoder, ipDecoderParameters);
			clsDecoderParams.UnmarshalFrom(ipDecoderParameters, 0);
			clsDecoderParams.FreeMarshalPtr(ipDecoderParameters);
			clsDecoder.FreeMarshalPtr(ipDecoder);
			if (rc != Results.SR_SUCCESS && dt != DecoderTypes.US4STATE)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetDecoderParams", rc);
		}
#endregion
#region AllocateScanBuffer
		/// <summary>
		/// allocSize is the sum of the dword at offset 0 and the dword at offset StructInfoSize;
		/// for example 100 and 64 give 164. A zero pointer throws with the code from GetLastError.
		/// </summary>
		internal IntPtr AllocateScanBuffer(bool bText, int bufferSize, ref uint allocSize)
		{
			IntPtr ipAllocated = SCAN_AllocateBuffer_W(bText, bufferSize);
            uint uBuffOffset = 0;
			if(ipAllocated.ToInt32() != 0)
			{
                allocSize = 0;
                SymbolMarshal.UnmarshalDwordFrom(ipAllocated, 0, ref allocSize);
                SymbolMarshal.UnmarshalDwordFrom(ipAllocated, SymbolMarshal.StructInfoSize, ref uBuffOffset);
				allocSize += uBuffOffset;
			}
			else
			{
				Results rc = GetLastError();
				throw new Symbol.Exceptions.OperationFailureException("SCAN_AllocateBuffer_W",rc);
			}
			return ipAllocated;
		}
#endregion
#region DeallocateScanBuffer
		/// <summary>
		/// Releases a buffer from AllocateScanBuffer; a failure throws.
		/// </summary>
		internal void DeallocateScanBuffer(IntPtr ipBuffer)
		{
			Results rc = SCAN_DeallocateBuffer_W(ipBuffer);
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_DeallocateBuffer",rc);
		}
#endregion
#endregion
#region Barcode.cs Wait methods
		/// <summary>
		/// m_ipdwHandle serves as both input and output, so the driver writes the event handle into
		/// the same dword. The result code is returned, not thrown; the caller decides.
		/// </summary>
		internal Results InitEvent()
		{
			// Create unamed event and return apiEventHandle
			Results rc = SCAN_Ioctl( 
				m_clsReader.m_hReader, 
				Constants.IOCTL_GET_EVENT, 
				m_ipdwHandle, 
				sizeof(uint),
				m_ipdwHandle,
				sizeof(uint),
				m_ipActualOut);
			return rc;			
		}
		/// <summary>
		/// Returns true on success, or when GetLastError reports SCAN_READY after a failure;
		/// otherwise false. se is unmarshaled either way.
		/// </summary>
		internal bool WaitEvent(AccessBarcodeStatus se)
		{

			IntPtr ipSE = se.AllocMarshalPtr();
			uint uSE = (uint)se.MarshalSize;
			Results rc = SCAN_Ioctl( 
				m_clsReader.m_hReader, 
				Constants.IOCTL_WAIT_EVENT, 
				m_ipdwHandle, 
				sizeof(uint),
				ipSE, 
				uSE,
				m_ipActualOut);
			se.UnmarshalFrom(ipSE, 0);
			se.FreeMarshalPtr(ipSE);
			if (rc != Results.SR_SUCCESS)
			{
				Results rc1 = GetLastError();
				if(rc1 != Results.SCAN_READY)
				{
					return false;
				}
			}
			return true;
		}
#endregion
#region Public properties / methods used by Barcode.cs
		/// <summary>
		/// Byte offsets of fields in the scan buffer, counted from its start including the
		/// StructInfo header; odwLength, for example, is the header size plus 8. odwTimeStamp (32)
		/// lies between odwRequestID (28) and oszSource (52).
		/// </summary>
		static internal int odwOffset{get{return SymbolMarshal.StructInfoSize + 4;}}
		static internal int odwLength{get{return SymbolMarshal.StructInfoSize + 8;}}
		static internal int odwTimeout{get{return SymbolMarshal.StructInfoSize + 12;}}
		static internal int odwStatus{get{return SymbolMarshal.StructInfoSize + 16;}}
		static internal int odwType{get{return SymbolMarshal.StructInfoSize + 24;}}
		static internal int odwRequestID{get{return SymbolMarshal.StructInfoSize + 28;}}
		static internal int oszSource{get{return SymbolMarshal.StructInfoSize + 52;}}
		static internal int odwTimeStamp{get{return SymbolMarshal.StructInfoSize + 32;}}

		
		/// <summary>
		/// unchecked is needed because 0xA000001F is greater than int.MaxValue.
		/// </summary>
		internal static Results SCAN_PENDING = unchecked((Results)(int)0xA000001F);
		internal Results ReadLabelWait(ReaderData rd)
		{
			Results rc = Results.SR_SUCCESS;
			IntPtr ipActualOut = SymbolMarshal.AllocHGlobal(sizeof(uint));
			uint dwStatus = (uint)SCAN_PENDING;// (constant e.g. (int)0xA000001F)
			
			// The buffer's own address, as an int, serves as the request id, so CancelRead can
			// target this read with rd.m_uRequestId.
			rd.m_uRequestId = (uint)rd.m_ipScanBuffer.ToInt32();
	
			// The status is preset to pending before the call, so a status still pending
			// afterwards means the driver wrote none.
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwStatus, dwStatus);
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwTimeout, 0);
			SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwRequestID, rd.m_uRequestId);

			// The scan buffer is both input and output, sized by m_uAllocSize from
			// AllocateScanBuffer.
			rc = SCAN_Ioctl
				(m_clsReader.m_hReader,
				Constants.IOCTL_SCAN,
				rd.m_ipScanBuffer,
				rd.m_uAllocSize,
				rd.m_ipScanBuffer,
				rd.m_uAllocSize,
				ipActualOut);
			
			SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwStatus, ref dwStatus);
			// If the status is still pending, the ioctl's return code is written back into the
			// buffer as the status. Otherwise the driver's status replaces rc; if the ioctl
			// succeeds but the status holds a failure code, rc becomes that code.
			if(dwStatus==(uint)(int)SCAN_PENDING)
			{
				dwStatus = (uint)(int)rc;
				SymbolMarshal.MarshalDwordTo(rd.m_ipScanBuffer, odwStatus, dwStatus);
			}
			else
			{
				rc = (Results)dwStatus;
			}
			
			// On success the data address is the buffer start plus the dword at odwOffset.
			if(rc == Results.SR_SUCCESS)
			{
                SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwLength, ref rd.m_uLength);

				uint uOffset = 0;
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwOffset, ref uOffset);

				IntPtr ipScanData = (IntPtr)(uOffset+rd.m_ipScanBuffer.ToInt32());
				if(rd.IsText)
				{
					SymbolMarshal.UnmarshalStringFrom(ipScanData, 0, ref rd.m_sScanText, 0);
				}
				else
				{
					// The byte array is reused across reads: it is allocated once at m_nBufferSize
					// and zeroed on later calls, so bytes past m_uLength never hold data from an
					// earlier scan.
					if(rd.m_ScanBytes == null)
						rd.m_ScanBytes = new byte[rd.m_nBufferSize];
					else
						for(int i = 0 ; i < rd.m_nBufferSize; i++)
							rd.m_ScanBytes[i] = 0;
					int nOffset = 0;
					for(int i = 0; i < rd.m_uLength; i++)
						nOffset = SymbolMarshal.UnmarshalByteFrom(ipScanData,
							nOffset,
							ref rd.m_ScanBytes[i]);
					
				}

                uint uType = 0;
				SymbolMarshal.UnmarshalDwordFrom(rd.m_ipScanBuffer, odwType, ref uType);
                rd.m_dtDecoderType = (DecoderTypes)uType;

				// The source string sits inline at oszSource, not behind an offset like the scan
				// data.
				IntPtr ipSource = (IntPtr)(oszSource + rd.m_ipScanBuffer.ToInt32());
				SymbolMarshal.UnmarshalStringFrom( ipSource, 0, ref rd.m_sSource, 0);
				
				SymbolMarshal.UnmarshalTimeStampFrom(rd.m_ipScanBuffer, odwTimeStamp, ref rd.m_TimeStamp);
				
			}
			else if(rc == Results.ERROR_INVALID_HANDLE)
			{
                // An invalid-handle result is replaced by the last Win32 error the interop layer
                // recorded.
                rc = (Results)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
			}
			SymbolMarshal.FreeHGlobal(ipActualOut);
			return rc;
		}
#endregion

#region Barcode Flush / Cancel
		/// <summary>
		/// The flush result is ignored; this never throws.
		/// </summary>
		internal void Flush()
		{
			Results rc = SCAN_Flush(m_clsReader.m_hReader);
		}
		internal void CancelRead(uint uRequestID)
		{
			Results rc = SCAN_CancelRead(m_clsReader.m_hReader, uRequestID);
			// A device that does not support cancelling is treated as success.
			if (rc != Results.SR_SUCCESS && rc != Results.CE_E_DEVICE_NOT_SUPPORTED)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_CancelRead",rc);
		}
#endregion
#region GetSoftTrigger
		internal void GetSoftTrigger(ref uint uTriggerState)
		{
			// Despite its name, this dword holds the trigger state, which is read back before rc
			// is checked, so it is set even when the call fails.
			IntPtr ipActualOut = SymbolMarshal.AllocHGlobal(sizeof(uint));
			Results rc = SCAN_GetSoftTrigger(m_clsReader.m_hReader, ipActualOut);
			SymbolMarshal.UnmarshalDwordFrom(ipActualOut,0, ref uTriggerState);
			SymbolMarshal.FreeHGlobal(ipActualOut);
			if (rc != Results.SR_SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSoftTrigger",rc);

		}
#endregion
#region SetSoftTrigger
		internal void SetSoftTrigger(bool bTriggerState)
		{
			IntPtr ipActualOut = SymbolMarshal.AllocHGlobal(sizeof(uint));
			// The driver takes the state as a dword: 1 for true, 0 for false.
			uint uTriggerState = bTriggerState ? (uint)1: (uint)0;
			SymbolMarshal.MarshalDwordTo(ipActualOut, 0, uTriggerState);
			Results rc = SCAN_SetSoftTrigger(m_clsReader.m_hReader, ipActualOut);
			SymbolMarshal.FreeHGlobal(ipActualOut);
			
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_SetSoftTrigger",rc);
		}
#endregion
#region GetSupportedDecoders
		/// <summary>
		/// The list is filled from the block before the check, so after a failure it holds whatever
		/// the block contained.
		/// </summary>
		internal void GetSupportedDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipObj = clsDecoderList.AllocMarshalPtr();
			Results rc = SCAN_GetSupportedDecoders(m_clsReader.m_hReader, ipObj);
			clsDecoderList.UnmarshalFrom(ipObj,0);
			clsDecoderList.FreeMarshalPtr(ipObj);
			
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSupportedDecoders", rc);	
		}
#endregion
#region GetEnabledDecoders
		internal void GetEnabledDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipObj = clsDecoderList.AllocMarshalPtr();
			Results rc = SCAN_GetEnabledDecoders(m_clsReader.m_hReader, ipObj);
			clsDecoderList.UnmarshalFrom(ipObj,0);
			clsDecoderList.FreeMarshalPtr(ipObj);

			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetEnabledDecoders", rc);
		}
#endregion
#region SetEnabledDecoders
		/// <summary>
		/// The enabled set is marshaled from clsDecoderList, and the block is freed before rc is
		/// checked.
		/// </summary>
		internal void SetEnabledDecoders(AccessDecoderList clsDecoderList)
		{
			IntPtr ipObj = clsDecoderList.AllocMarshalPtr();
			clsDecoderList.MarshalTo(ipObj, 0);
			Results rc = SCAN_SetEnabledDecoders(m_clsReader.m_hReader, ipObj);
			clsDecoderList.FreeMarshalPtr(ipObj);
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_SetEnabledDecoders", rc);
		}
#endregion
#region GetVersionInfo
		internal void GetVersionInfo(AccessVersionInfo clsVersionInfo)
		{
			IntPtr ipObj = clsVersionInfo.AllocMarshalPtr();
			Results rc = SCAN_GetVersionInfo(m_clsReader.m_hReader, ipObj);
			// Unmarshaling starts after the StructInfo header, unlike the other getters, so the
			// five version dwords are read from the fields that follow it.
			clsVersionInfo.UnmarshalFrom(ipObj, SymbolMarshal.StructInfoSize);
			clsVersionInfo.FreeMarshalPtr(ipObj);
			if (rc != Results.SR_SUCCESS)
                throw new Symbol.Exceptions.OperationFailureException("SCAN_GetVersionInfo", rc);
		}
#endregion
	}
}
