/*
 * Wraps the native scanner API behind managed methods that share one reader handle and parse the
 * raw scan buffer the driver fills. Open stores the handle in ipBarcodeHandle and Close clears it;
 * every instance wrapper in between passes that handle to the native call and most turn a
 * non-success result into OperationFailureException. ReadLabelWait drives an IOCTL_SCAN request on
 * a buffer from AllocateScanBuffer and decodes its fixed-offset fields into a ReaderData.
 * InitEvent must run before WaitEvent, because WaitEvent sends the event handle that InitEvent
 * writes into the shared m_ipdwHandle block. Two small unmanaged blocks are allocated at
 * construction and freed on disposal or finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Symbol.Barcode
{
	internal class PInvokes: IDisposable
	{
        #region fields and properties
        /// <summary>
        /// These sizes feed every offset getter below, so changing one shifts every field position
        /// read from or written to the scan buffer.
        /// </summary>
        public int DwordSize = 4;
		public int StructInfoSize = 8;
		public int WcharSize = 2;
		public int ByteSize = 1;
		public int WordSize = 2;
		/// <summary>
		/// Native reader handle shared by all instance wrappers; it is set only by a successful
		/// Open and reset to zero only by a successful Close.
		/// </summary>
		internal IntPtr ipBarcodeHandle;

		/// <summary>
		/// Four-byte unmanaged slot that receives the "bytes returned" count for the event ioctls;
		/// its value is never read back.
		/// </summary>
		private IntPtr m_ipActualOut = IntPtr.Zero;
		/// <summary>
		/// Four-byte unmanaged slot that holds the event handle: InitEvent writes it and WaitEvent
		/// sends it as input.
		/// </summary>
		private IntPtr m_ipdwHandle = IntPtr.Zero;
		
		private bool m_bDisposed = false;
		#endregion fields and properties
		#region real getters
		/// <summary>
		/// Offset 12: the dword right after the 8-byte struct header, holding the data offset
		/// relative to the buffer start.
		/// </summary>
		internal int odwOffset
		{
			get
			{
				return StructInfoSize + DwordSize;
			}
		}

		/// <summary>
		/// Offset 16, the data length in bytes.
		/// </summary>
		internal int odwLength
		{
			get
			{
				return StructInfoSize + DwordSize * 2;
			}
		}

		/// <summary>
		/// Offset 20, written as 0 before each scan request.
		/// </summary>
		internal int odwTimeout
		{
			get
			{
				return StructInfoSize + DwordSize * 3;
			}
		}

		/// <summary>
		/// Offset 24, the status slot that ReadLabelWait seeds with a marker and then checks.
		/// </summary>
		internal int odwStatus
		{
			get
			{
				return StructInfoSize + DwordSize * 4;
			}
		}

		/// <summary>
		/// Offset 32; the dword at 28 is skipped.
		/// </summary>
		internal int odwType
		{
			get
			{
				return StructInfoSize + DwordSize * 6;
			}
		}

		/// <summary>
		/// Offset 36, where ReadLabelWait writes the request ID.
		/// </summary>
		internal int odwRequestID
		{
			get
			{
				return StructInfoSize + DwordSize * 7;
			}
		}

		/// <summary>
		/// Offset 60, start of a 32-wide-character Unicode string, so it spans bytes 60 to 123.
		/// </summary>
		internal int oszSource
		{
			get
			{
				return StructInfoSize + DwordSize * 13;
			}
		}

		/// <summary>
		/// Offset 40, start of the 16-byte timestamp that UnmarshalTimeStampFrom reads, ending at
		/// 56.
		/// </summary>
		internal int odwTimeStamp
		{
			get
			{
				return StructInfoSize + DwordSize * 8;
			}
		}

		/// <summary>
		/// Offset 124 = 8 + 52 + 64, the first dword after the source string.
		/// </summary>
		internal int oblsMultiPart
		{
			get
			{
				return StructInfoSize + DwordSize * 13 + WcharSize * 32 ;
			}
		}

		/// <summary>
		/// Offset 136 = 8 + 64 + 64.
		/// </summary>
		internal int odwNumRemaining
		{
			get
			{
				return StructInfoSize + DwordSize * 16 + WcharSize * 32;
			}
		}

		/// <summary>
		/// Offset 140, the aux data offset measured from the start of the scan buffer.
		/// </summary>
		internal int odwOffsetAuxDataBuff
		{
			get
			{
				return StructInfoSize + DwordSize * 17 + WcharSize * 32;
			}
		}

		/// <summary>
		/// Offset 144, the total aux data length including each message's 3-byte header.
		/// </summary>
		internal int odwAuxDataLength
		{
			get
			{
				return StructInfoSize + DwordSize * 18 + WcharSize * 32;
			}
		}
		#endregion real getters
		#region c'tor/d'tor/disposal
		/// <summary>
		/// Starts with no reader handle; the two four-byte blocks live until Dispose(bool) frees
		/// them.
		/// </summary>
		internal PInvokes()
		{
			this.ipBarcodeHandle = IntPtr.Zero;
			m_ipActualOut = Marshal.AllocHGlobal(DwordSize);
			m_ipdwHandle = Marshal.AllocHGlobal(DwordSize);
		}

		/// <summary>
		/// The finalizer frees the unmanaged blocks when Dispose was never called.
		/// </summary>
		~PInvokes()
		{
			Dispose(false);
		}

        /// <summary>
        /// The flag makes repeat calls do nothing, so the blocks are not freed twice along this
        /// path; suppressing finalization stops the finalizer freeing them again.
        /// </summary>
        public void Dispose()
        {
            if (!m_bDisposed)
            {
                Dispose(true);

                GC.SuppressFinalize(this);
            }
        }

		/// <summary>
		/// Both blocks are freed whether or not disposing is true, since they are unmanaged memory;
		/// any exception from FreeHGlobal is swallowed so disposal always sets the flag.
		/// </summary>
		internal void Dispose(bool disposing)
		{
			try
			{
				Marshal.FreeHGlobal(m_ipdwHandle);
				Marshal.FreeHGlobal(m_ipActualOut);
			}
			catch
			{
			}

			m_bDisposed = true;
		}
		#endregion c'tor/d'tor/disposal
		#region PInvoke Declarations

		[DllImport("COREDLL.dll", EntryPoint = "GetLastError")]
		private static extern Results GetLastError();

		/// <summary>
		/// Only SCAN_Ioctl sets SetLastError, so Marshal.GetLastWin32Error is meaningful only after
		/// that call; elsewhere the COREDLL GetLastError import is used instead.
		/// </summary>
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_FindFirst_W")]
		private static extern Results SCAN_FindFirst_W(ref SCAN_FINDINFO ipFindInfo, ref IntPtr iphFindHandle);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_FindNext_W")]
		private static extern Results SCAN_FindNext_W(ref SCAN_FINDINFO ipFindInfo, IntPtr hFindHandle);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_FindClose")]
		private static extern Results SCAN_FindClose(IntPtr hFindHandle);

        [DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Open")]
		private static extern Results SCAN_Open(string sReaderName, ref IntPtr rhReader);
		
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Close")]
		private static extern Results SCAN_Close(IntPtr hReader);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Enable")]
		private static extern Results SCAN_Enable(IntPtr hReader);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Disable")]
		private static extern Results SCAN_Disable(IntPtr hReader);
		
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Flush")]
		private static extern Results SCAN_Flush(IntPtr hReader);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_Ioctl", SetLastError = true)]

		private static extern Results SCAN_Ioctl(IntPtr hReader, Int32 dwIoctlCode, IntPtr lpvInBuf,
		UInt32 dwInBufSize, IntPtr lpvOutBuf, UInt32 dwOutBufSize, IntPtr lpdwActualOut);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetSoftTrigger")]
		private static extern Results SCAN_GetSoftTrigger(IntPtr hReader,ref bool pbTriggerState);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetSoftTrigger")]
		private static extern Results SCAN_SetSoftTrigger(IntPtr hReader, ref bool pbTriggerState);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_CancelRead")]
		private static extern Results SCAN_CancelRead(IntPtr hReader, UInt32 dwRequestId);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetSupportedDecoders")]
		private static extern Results SCAN_GetSupportedDecoders(IntPtr hReader, ref DECODER_LIST pPtr);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetEnabledDecoders")]
		private static extern Results SCAN_GetEnabledDecoders(IntPtr hReader, ref DECODER_LIST pPtr);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetEnabledDecoders")]
		private static extern Results SCAN_SetEnabledDecoders(IntPtr hReader, ref DECODER_LIST pPtr);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetScanParameters_W")]
		private static extern Results SCAN_GetScanParameters_W(IntPtr hReader, ref SCAN_PARAMS pScanParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetScanParameters_W")]
		private static extern Results SCAN_SetScanParameters_W(IntPtr hReader, ref SCAN_PARAMS pScanParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetDecoderParams")]
		private static extern Results SCAN_GetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetDecoderParams")]
		private static extern Results SCAN_SetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetUPCEANParams")]
		private static extern Results SCAN_GetUPCEANParams(IntPtr hReader, ref UPC_EAN_PARAMS pUPCEANParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_SetUPCEANParams")]
		private static extern Results SCAN_SetUPCEANParams(IntPtr hReader, ref UPC_EAN_PARAMS pUPCEANParameters);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_AllocateBuffer_W")]
		private static extern IntPtr SCAN_AllocateBuffer_W(bool bText, int nSize);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_DeallocateBuffer_W")]
		private static extern Results SCAN_DeallocateBuffer_W(IntPtr pScanBuffer);
		
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetVersionInfo")]
		private static extern Results SCAN_GetVersionInfo(IntPtr hReader, ref SCAN_VERSION_INFO clsVersionInfo);

		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_GetDeviceInfo")]
		private static extern Results SCAN_GetDeviceInfo(IntPtr hReader, ref DEVICE_INFO devInfo);
		
		[DllImport("SCNAPI32.dll", EntryPoint = "SCAN_DoRemoteFeedback")]
		private static extern Results SCAN_DoRemoteFeedback(IntPtr hScanner, ref FEEDBACK_PARAMS lpFeedbackParams);
		#endregion PInvoke Declarations
		#region PInvoke Methods

		#region FindFirst()
		/// <summary>
		/// The three Find wrappers are static and return the native result without throwing, so the
		/// caller must check it and end the search with FindClose.
		/// </summary>
		internal static Results FindFirst(ref SCAN_FINDINFO findInfo, ref IntPtr ipFindHandle)
		{
			Results rslts;
			rslts = SCAN_FindFirst_W(ref findInfo, ref ipFindHandle);

			return rslts;
		}
		#endregion FindFirst()
		#region FindNext()
		internal static Results FindNext(ref SCAN_FINDINFO findInfo, IntPtr ipFindHandle)
		{
			Results rslts;
			rslts = SCAN_FindNext_W(ref findInfo, ipFindHandle);

			return rslts;
		}
		#endregion FindNext()
		#region FindClose()
		internal static Results FindClose(IntPtr ipFindHandle)
		{
			Results rslts;
			rslts = SCAN_FindClose(ipFindHandle);

			return rslts;
		}
		#endregion FindClose()
		
		#region Open()
		/// <summary>
		/// On failure the exception is thrown before ipBarcodeHandle is assigned, so a prior handle
		/// value stays in place.
		/// </summary>
		internal void Open(string sDeviceName, ref IntPtr ipReaderHandle)
		{
			Results rslts;
			rslts = SCAN_Open(sDeviceName, ref ipReaderHandle);
			if (rslts != 0)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Open", rslts);
			}
			this.ipBarcodeHandle = ipReaderHandle;
		}
		#endregion Open()
		#region Close()
		/// <summary>
		/// Both the caller's handle and the stored one are zeroed only after a successful close; on
		/// failure both keep their values.
		/// </summary>
		internal void Close(ref IntPtr ipReaderHandle)
		{
			Results rslts;
			rslts = SCAN_Close(ipReaderHandle);
			if (rslts != 0)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Close", rslts);
			}
			ipReaderHandle = IntPtr.Zero;
			this.ipBarcodeHandle = IntPtr.Zero;
		}
		#endregion Close()
		#region Enable()
		internal void Enable()
		{
			Results rslts;
			rslts = SCAN_Enable(this.ipBarcodeHandle);
			if (rslts != 0)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Enable", rslts);
			}
		}
		#endregion Enable()
		#region Disable()
		/// <summary>
		/// SYMBOL_E_NOTALLOC is accepted like success, so disabling a reader in that state does not
		/// throw.
		/// </summary>
		internal void Disable()
		{
			Results rslts;
			rslts = SCAN_Disable(this.ipBarcodeHandle);
            if ((rslts != Results.SYMBOL_E_NOTALLOC) && (rslts != Results.SUCCESS))
            {
                throw new Symbol.Exceptions.OperationFailureException("SCAN_Disable", rslts);
            }
		}
		#endregion Disable()

		#region GetScanParameters()
		/// <summary>
		/// The native call fills scanParams in place, so the result is returned only as SUCCESS;
		/// any other value becomes an exception.
		/// </summary>
		internal Results GetScanParameters(ref SCAN_PARAMS scanParams)
		{
			Results rslts;
			rslts = SCAN_GetScanParameters_W(this.ipBarcodeHandle, ref scanParams);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetScanParameters_W", rslts);
			}
			return rslts;
		}
		#endregion GetScanParameters()
		#region Results SetScanParameters(params)
		/// <summary>
		/// scanParams is passed by value here and then by ref to the native call, so the caller's
		/// copy is not updated.
		/// </summary>
		internal Results SetScanParameters(SCAN_PARAMS scanParams)
		{
			Results rslts;
			rslts = SCAN_SetScanParameters_W(this.ipBarcodeHandle, ref scanParams);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetScanParameters_W", rslts);
			}
			return rslts;
		}
		#endregion SetScanParameters(params)
		#region SetUPCEANParameters()
		/// <summary>
		///  Sets a reader's UPC/EAN/JAN decoder-specific parameter block.
		///	</summary>
		/// <param name="clsUPCEANParams">The parameter block
		/// type to be set.</param>
		internal void SetUPCEANParameters(ref UPC_EAN_PARAMS clsUPCEANParams)
		{
			// For a set call both Allocated and Used are the full struct size, telling the driver
			// every field carries data.
			clsUPCEANParams.StructInfo.Allocated = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));
			clsUPCEANParams.StructInfo.Used = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));

			Results rslts = SCAN_SetUPCEANParams(this.ipBarcodeHandle, ref clsUPCEANParams);
			if(rslts != Results.SUCCESS)
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetUPCEANParams",rslts);

		}
		#endregion

		#region GetUPCEANParameters()
		internal Results GetUPCEANParameters(ref UPC_EAN_PARAMS clsUPCEANParams)
		{
			// For a get call Used is only the 8-byte header, so the driver sees that only the
			// header is filled in and can fill in the rest up to Allocated.
			clsUPCEANParams.StructInfo.Allocated = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));
			clsUPCEANParams.StructInfo.Used = StructInfoSize;
			Results rslts;

			rslts = SCAN_GetUPCEANParams(this.ipBarcodeHandle, ref clsUPCEANParams);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetUPCEANParams", rslts);
			}

			return rslts;
		}
		#endregion GetUPCEANParameters()
		#region SetDecoderParameters()
		/// <summary>
		/// A failing result is reported as an exception except when the decoder pointer's value is
		/// 0x77, in which case failure is ignored.
		/// </summary>
		internal void SetDecoderParameters(IntPtr ipDecoder, IntPtr DecoderParams)
		{
			Results rslts;

			rslts = SCAN_SetDecoderParams(this.ipBarcodeHandle, ipDecoder, DecoderParams);

            if (rslts != Results.SUCCESS)
            {
                if ((int) ipDecoder != 0x77)
                {
			        throw new Symbol.Exceptions.OperationFailureException("SCAN_SetDecoderParams",rslts);
                }
            }
		}
		#endregion SetDecoderParameters()
		#region GetDecoderParameters()
		/// <summary>
		/// Returns the raw native result without throwing, unlike SetDecoderParameters.
		/// </summary>
		internal Results GetDecoderParams(IntPtr pDecoder, IntPtr pDecoderParameters)
		{
			Results rslts;

			rslts = SCAN_GetDecoderParams(this.ipBarcodeHandle,pDecoder,pDecoderParameters);


			return rslts;
		}
		#endregion GetDecoderParameters()
		#region AllocateScanBuffer()
		/// <summary>
		/// allocSize becomes the dword at offset 0 plus the dword at offset 8 of the new buffer;
		/// ReadLabelWait later passes that sum as both in and out size of IOCTL_SCAN. A zero
		/// pointer throws with the COREDLL last error.
		/// </summary>
		internal IntPtr AllocateScanBuffer(bool bText, int bufferSize, ref UInt32 allocSize)
		{
			IntPtr ptrRslt;
			ptrRslt = SCAN_AllocateBuffer_W(bText, bufferSize);
			UInt32 uStructSize = 0;
			if (ptrRslt.ToInt32() != 0)
			{
				allocSize = 0;
				allocSize = (UInt32)Marshal.ReadInt32(ptrRslt, 0);
				uStructSize = (UInt32)Marshal.ReadInt32(ptrRslt, 8);
				allocSize += uStructSize;
			}
			else
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_AllocateBuffer_W: ", GetLastError());
			}
			return ptrRslt;
		}
		#endregion AllocateScanBuffer()
		#region DeallocateScanBuffer()
		internal void DeallocateScanBuffer(IntPtr ipScanBuffer)
		{
			Results rslts;
			rslts = SCAN_DeallocateBuffer_W(ipScanBuffer);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_DeallocateBuffer", rslts);
			}
		}
		#endregion DeallocateScanBuffer()
		#region InitEvent()
		/// <summary>
		/// Must run before WaitEvent; the same m_ipdwHandle block is input and output, so the event
		/// handle the driver writes there is what WaitEvent sends.
		/// </summary>
		internal Results InitEvent()
		{
			Results rslts;
			rslts = SCAN_Ioctl(ipBarcodeHandle, Constants.IOCTL_GET_EVENT, this.m_ipdwHandle, (uint)DwordSize, 
				           m_ipdwHandle, (uint)DwordSize, m_ipActualOut);

			return rslts;
		}

		#endregion InitEvent()

		#region WaitEvent()
		/// <summary>
		/// The status object is marshalled into a temporary native buffer, filled by
		/// IOCTL_WAIT_EVENT, unmarshalled back even when the ioctl fails, and then freed.
		/// </summary>
		internal bool WaitEvent(AccessBarcodeStatus se)
		{
			IntPtr ptArg = ((Symbol.Marshaller.MarshalObject)se).AllocMarshalPtr();
			
			uint dwSize = (uint)((Symbol.Marshaller.MarshalObject)se).MarshalSize;
			Results rslts = SCAN_Ioctl(this.ipBarcodeHandle, Constants.IOCTL_WAIT_EVENT, m_ipdwHandle, (uint)DwordSize, 
				ptArg, dwSize, m_ipActualOut);
			((Symbol.Marshaller.MarshalObject)se).UnmarshalFrom(ptArg, 0);
			
			((Symbol.Marshaller.MarshalObject)se).FreeMarshalPtr(ptArg);
			
			// Returns false only when the ioctl fails and the last error is anything other than
			// SYMBOL_E_NOTALLOC; that error and success both give true.
			if (rslts != Results.SUCCESS)
			{
				Results res = GetLastError();
				if (res != Results.SYMBOL_E_NOTALLOC)
				{
					return false;
				}
			}

			return true;
		}
		#endregion WaitEvent()

		#region ReadLabelWait()
		/// <summary>
		/// Sends one read request through IOCTL_SCAN and copies its data, aux data, decoder type,
		/// source and timestamp into rd; the Results value returned is the buffer's status when the
		/// driver wrote one.
		/// </summary>
		internal Results ReadLabelWait(ReaderData rd)
		{
			Results rslts = Results.SUCCESS;

			IntPtr ipActualOut = Marshal.AllocHGlobal(DwordSize);;
			Results ptrRslt;
			uint nTmpRslt;

			// The negated SYMBOL_E_UNINITIALIZED acts as a marker in the status slot, telling a
			// status written by the driver apart from one left untouched.
			ptrRslt = (Results) (-(int)Results.SYMBOL_E_UNINITIALIZED);
			nTmpRslt = (uint)(int)ptrRslt;

			// The request ID is the buffer's own address cut to 32 bits, so each buffer has its
			// own ID that CancelRead can be given.
			rd.m_uRequestId = (uint)((IntPtr) rd.m_ipScanBuffer).ToInt32();
			Marshal.WriteInt32(rd.m_ipScanBuffer, this.odwStatus, (int)nTmpRslt);
			Marshal.WriteInt32(rd.m_ipScanBuffer, this.odwTimeout, 0);
			Marshal.WriteInt32(rd.m_ipScanBuffer, this.odwRequestID, (int)rd.m_uRequestId);

			rslts = SCAN_Ioctl(this.ipBarcodeHandle, Constants.IOCTL_SCAN, 
				               rd.m_ipScanBuffer, rd.m_uAllocSize,
				               rd.m_ipScanBuffer, rd.m_uAllocSize, ipActualOut);
			nTmpRslt = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwStatus);
			// If the status slot still holds the marker, the driver did not write it, so the
			// ioctl's return code is used and stored in the slot; otherwise the status in the
			// buffer replaces the ioctl result.
			if (nTmpRslt == (uint)(int)ptrRslt)
			{
				nTmpRslt = (uint) (int) rslts;
				Marshal.WriteInt32(rd.m_ipScanBuffer, this.odwStatus, (int)nTmpRslt);
			}
			else
			{
				rslts = (Results)(uint)nTmpRslt;
			}


			if (rslts == Results.SUCCESS)
			{
				rd.m_uLength = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwLength);

				uint nOffset = 0;
				nOffset = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwOffset);
				// Scan data sits at the stored offset from the buffer start, for example offset
				// 200 on a buffer at address A gives A + 200.
				IntPtr pScanData = new IntPtr(nOffset + ((IntPtr) rd.m_ipScanBuffer).ToInt32());
				if (rd.IsText == true)
				{
					// PtrToStringUni reads up to the first null character, so the length field is
					// not used for text.
					rd.m_sScanText = Marshal.PtrToStringUni(pScanData);
				}
				else
				{
					// The byte array is reused between reads and zeroed first, so bytes past this
					// read's length are never left over from an earlier one.
					if (rd.m_ScanBytes == null)
					{
						rd.m_ScanBytes = new byte[rd.m_nBufferSize];
					}
					else
					{
						for (int i=0; i<rd.m_nBufferSize; i++)
						{
							rd.m_ScanBytes[i] = 0;
						}
					}
					// The copy length is clamped to the array size and to the bytes left in the
					// allocation after the offset: with allocSize 100, offset 60 and length 50 it
					// becomes 40, and an offset of 100 or more copies nothing.
					uint uCopyLength = rd.m_uLength;
					if (uCopyLength > (uint)rd.m_ScanBytes.Length)
					{
						uCopyLength = (uint)rd.m_ScanBytes.Length;
					}
					if (nOffset >= rd.m_uAllocSize)
					{
						uCopyLength = 0;
					}
					else if (uCopyLength > rd.m_uAllocSize - nOffset)
					{
						uCopyLength = rd.m_uAllocSize - nOffset;
					}
					int nI = 0;
					for (int i=0; i<(int)uCopyLength; i++)
					{
						rd.m_ScanBytes[i] = Marshal.ReadByte(pScanData, nI);
						nI += (int) ByteSize;
					}
				}

				rd.m_AuxiliaryData.m_bText = rd.IsText;

				uint bTmp = 0;
				bTmp = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.oblsMultiPart);
				rd.m_bMultiPart = Convert.ToBoolean(bTmp);
				if (rd.m_bMultiPart)
				{
					int J = 0;
					uint NumMsgsRemaining = 0, i=0, LengthOfAuxData=0;
					NumMsgsRemaining = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwNumRemaining);
					LengthOfAuxData = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwAuxDataLength);
					// Each remaining message carries a 3-byte header, so payload size is total
					// length minus 3 per message: length 11 with 2 messages leaves 5 payload
					// bytes.
					int iMaxAuxDataLength = (int) LengthOfAuxData - ((int) NumMsgsRemaining * 3);
					// Aux data is decoded only when the payload is positive and the total fits in
					// the allocation; otherwise the aux fields of rd are not changed.
					if (iMaxAuxDataLength > 0 && LengthOfAuxData <= rd.m_uAllocSize &&
						iMaxAuxDataLength <= (int) LengthOfAuxData)
					{
						byte[] AuxiliaryDataBytes = new byte[LengthOfAuxData];
						byte[] AuxiliaryDataFinalBytes = new byte[iMaxAuxDataLength];
						uint nOffsetAuxDataBuff = 0;

						nOffsetAuxDataBuff = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwOffsetAuxDataBuff);
						i = (uint)(J = 0);
						// Raw aux bytes are copied one at a time from the stored aux offset, and
						// reading stops at the end of the allocation even if the stated length is
						// larger.
						while (i < LengthOfAuxData && nOffsetAuxDataBuff < rd.m_uAllocSize)
						{
							AuxiliaryDataBytes[J] = Marshal.ReadByte(rd.m_ipScanBuffer, (int)nOffsetAuxDataBuff);
							nOffsetAuxDataBuff += (uint)ByteSize;
							i++;
							J++;
						}
						int Position=0, x=0, F=0;
						{
							Int32 LengthOfMessageRetrieved;
							i = (uint)(J = 0);
							while (i < NumMsgsRemaining && Position + 3 <= (int) LengthOfAuxData)
							{
								// Bytes 1 and 2 of each header form the message length, high byte
								// first (bytes 0 and 5 give 5); byte 0 is skipped. With messages
								// of 2 and 3 bytes, Position moves 0, 5, 11.
								LengthOfMessageRetrieved = 256 *
									Convert.ToInt32(AuxiliaryDataBytes[1 + Position]) +
									Convert.ToInt32(AuxiliaryDataBytes[2 + Position]);
								// Parsing stops at a header whose message would run past the aux
								// data or past the payload array, so only whole messages are kept.
								if (Position + 3 + LengthOfMessageRetrieved > (int) LengthOfAuxData ||
									F + LengthOfMessageRetrieved > iMaxAuxDataLength)
								{
									break;
								}
								for(x=0;x<LengthOfMessageRetrieved;x++)
									AuxiliaryDataFinalBytes[F++] = AuxiliaryDataBytes[3 + Position + x];
								Position +=  LengthOfMessageRetrieved + 3;
								i++;
							}
						}
						if (rd.IsText == true)
						{
							string sAuxTextBytes="";
							// The full payload array is decoded as ASCII, so if parsing stopped
							// early the unfilled tail becomes zero characters in the string.
							sAuxTextBytes = Encoding.ASCII.GetString(AuxiliaryDataFinalBytes, 0, AuxiliaryDataFinalBytes.Length);
							rd.m_AuxiliaryData.m_sAuxText = sAuxTextBytes;
						}
						else
						{
							rd.m_AuxiliaryData.m_AuxBytes = new byte[iMaxAuxDataLength];
							int iAuxDataCounter=0;
							while (iAuxDataCounter < iMaxAuxDataLength)
							{
								rd.m_AuxiliaryData.m_AuxBytes[iAuxDataCounter] = AuxiliaryDataFinalBytes[iAuxDataCounter];
								iAuxDataCounter++;
							}
						}

						// The reported length is always the computed payload size, even when fewer
						// bytes were filled in by the message loop.
						rd.m_AuxiliaryData.m_uAuxLength = (uint) iMaxAuxDataLength;
					}
				}
				else
				{
					// A single-part read clears the aux fields so data from an earlier multi-part
					// read does not remain.
					rd.m_AuxiliaryData.m_AuxBytes = null;
					rd.m_AuxiliaryData.m_sAuxText = "";
					rd.m_AuxiliaryData.m_uAuxLength = 0;
				}

				uint dtTmp = 0;
				dtTmp = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, this.odwType);
				rd.m_dtDecoderType = (DecoderTypes) (int) dtTmp;
				IntPtr pScanDataSrc = new IntPtr((uint)(this.oszSource)+ ((IntPtr) rd.m_ipScanBuffer).ToInt32());
				rd.m_sSource = Marshal.PtrToStringUni(pScanDataSrc);
				UnmarshalTimeStampFrom(rd.m_ipScanBuffer, this.odwTimeStamp, ref rd.m_TimeStamp);
			}
			else if ((int)rslts == (int)Results.SYMBOL_E_ABORT)
			{
				// An abort status is replaced by the thread's last Win32 error, which the
				// SetLastError flag on SCAN_Ioctl captured.
				rslts = (Results)(uint)Marshal.GetLastWin32Error();
			}

			Marshal.FreeHGlobal(ipActualOut);

			return rslts;
		}
		#endregion ReadLabelWait()
		#region UnmarshalTimeStampFrom()
		/// <summary>
		/// Reads eight 16-bit words in the order year, month, skipped word, day, hour, minute,
		/// second, milliseconds, so the timestamp spans 16 bytes; the DateTime constructor throws
		/// ArgumentOutOfRangeException for values such as month 0.
		/// </summary>
		internal void UnmarshalTimeStampFrom(IntPtr pPtr, int nOffset, ref System.DateTime dt)
		{
			ushort nYear = 0;
			ushort nMonth = 0;
			ushort nDay = 0;
			ushort nHour = 0;
			ushort nMinute = 0;
			ushort nSecond = 0;
			ushort nMilliseconds = 0;

			nYear = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
			nMonth = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
			// System.DateTime ignores this field anyway - but still need to keep packing bytes in the right positions
			nOffset += (int)WordSize;
			nDay = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
		
			nHour = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
			nMinute = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
			nSecond = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			nOffset += (int)WordSize;
			nMilliseconds = (ushort)Marshal.ReadInt16(pPtr, nOffset);
			dt = new System.DateTime((int)nYear, (int)nMonth, (int)nDay, (int)nHour, (int)nMinute, (int)nSecond, (int)nMilliseconds);
		}
		#endregion UnmarshalTimeStampFrom()
		#region Flush()
		internal void Flush()
		{
			Results rslts;
			rslts = SCAN_Flush(this.ipBarcodeHandle);
		}
		#endregion Flush()
		#region CancelRead()
		/// <summary>
		/// SYMBOL_E_NOMORE is returned like success instead of throwing; the comparison is made on
		/// int values through an unchecked cast.
		/// </summary>
		internal Results CancelRead(UInt32 dwRequestId)
		{
			Results rslts;
		
			rslts = SCAN_CancelRead(this.ipBarcodeHandle, dwRequestId);
		
			if ((rslts != Results.SUCCESS) && ((int) rslts != unchecked((int)Results.SYMBOL_E_NOMORE)))
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_CancelRead", rslts);
			}
			return rslts;
		}
		#endregion CancelRead()
		#region GetSoftTrigger()
		/// <summary>
		/// The trigger state is written into the caller's bool by reference.
		/// </summary>
		internal void GetSoftTrigger(ref bool bTriggerState)
		{
			Results rslts;
        
			rslts = SCAN_GetSoftTrigger(this.ipBarcodeHandle, ref bTriggerState);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSoftTrigger", rslts);
			}
		}
		#endregion GetSoftTrigger()
		#region SetSoftTrigger()
		/// <summary>
		/// The value is passed by reference only because the native signature takes a pointer; the
		/// caller's variable is not affected.
		/// </summary>
		internal void SetSoftTrigger(bool bTriggerState)
		{
			Results rslts;
        
			rslts = SCAN_SetSoftTrigger(this.ipBarcodeHandle, ref bTriggerState);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetSoftTrigger", rslts);
			}
		}
		#endregion SetSoftTrigger()
		#region GetEnabledDecoders()
		internal void GetEnabledDecoders(ref DECODER_LIST DecoderList)
		{
			Results rslts;
        
			rslts = SCAN_GetEnabledDecoders(this.ipBarcodeHandle, ref DecoderList);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetEnabledDecoders", rslts);
			}
		}
		#endregion GetEnabledDecoders()
		#region SetEnabledDecoders()
		/// <summary>
		/// Returns only SUCCESS, because any other result throws.
		/// </summary>
		internal Results SetEnabledDecoders(ref DECODER_LIST DecoderList)
		{

			Results rslts;
        
			rslts = SCAN_SetEnabledDecoders(this.ipBarcodeHandle, ref DecoderList);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetEnabledDecoders", rslts);
			}

			return rslts;
		}
		#endregion SetEnabledDecoders()
		#region GetSupportedDecoders()
		internal void GetSupportedDecoders(ref DECODER_LIST DecoderList)
		{
			Results rslts;
			
			// Allocated is the full list size and Used is only the 8-byte header, so the driver
			// knows how much room it has to fill in.
			DecoderList.StructInfo.Allocated = Marshal.SizeOf(typeof(DECODER_LIST));
			DecoderList.StructInfo.Used = StructInfoSize;

			rslts = SCAN_GetSupportedDecoders(this.ipBarcodeHandle, ref DecoderList);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSupportedDecoders", rslts);
			}
		}
		#endregion GetSupportedDecoders()
		#region GetVersionInfo()
		internal void GetVersionInfo(ref SCAN_VERSION_INFO clsVersionInfo)
		{
			Results rslts;
			// Same header setup as the other get calls: full size allocated, only the header
			// marked as used.
			clsVersionInfo.StructInfo.Allocated = Marshal.SizeOf(typeof(SCAN_VERSION_INFO));
			clsVersionInfo.StructInfo.Used = StructInfoSize;
			rslts = SCAN_GetVersionInfo(this.ipBarcodeHandle, ref clsVersionInfo);
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetVersionInfo", rslts);
			}
		}
		#endregion GetVersionInfo()
		#region GetDeviceInfo()
		internal void GetDeviceInfo(ref DEVICE_INFO devInfo)
		{
			Results rslts;

			// Same header setup: the driver may fill the whole DEVICE_INFO but is told only its
			// header is set.
			devInfo.StructInfo.Allocated = Marshal.SizeOf(typeof(DEVICE_INFO));
			devInfo.StructInfo.Used = StructInfoSize;

			rslts = SCAN_GetDeviceInfo(this.ipBarcodeHandle, ref devInfo);

			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetDeviceInfo", rslts);
			}
		}
		#endregion GetDeviceInfo()

		#region SetRemoteFeedBack
		/// <summary>
		/// The feedback parameters go to the native call by reference; any non-success result
		/// throws.
		/// </summary>
		internal void SetRemoteFeedBack(ref FEEDBACK_PARAMS feedbackParams)
		{
			Results rslts;
			rslts = SCAN_DoRemoteFeedback(this.ipBarcodeHandle, ref feedbackParams);
			
			if (rslts != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_DoRemoteFeedback", rslts);
			}
		}
		#endregion SetRemoteFeedBack
		
		#endregion PInvoke Methods
	}
}
