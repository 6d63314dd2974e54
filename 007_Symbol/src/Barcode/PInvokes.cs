/*
 * Wraps the native scanner library SCNAPI32.dll behind internal methods, most of which turn any
 * non-SUCCESS Results into an OperationFailureException. An instance keeps the reader handle in
 * ipBarcodeHandle, which Open sets and Close clears, and every instance method passes that field
 * to the driver, so Open must succeed before they are used. Two 4-byte unmanaged blocks are
 * allocated in the constructor, shared by InitEvent and WaitEvent, and freed by Dispose or the
 * finalizer. ReadLabelWait runs a scan IOCTL on a buffer obtained from AllocateScanBuffer, then
 * reads the result at fixed offsets given by the o-prefixed properties and copies it into the
 * ReaderData. The Find methods are static and need no instance or open handle.
 */
namespace Symbol.Barcode
{
	using System;
	using System.Runtime.InteropServices;
    using System.Text;
	
	//*******************************************************************************
	//  PInvokes - Pinvokes for the barcode driver
	//*******************************************************************************
	
	internal class PInvokes : IDisposable
	{
		/// <summary>
		/// Byte widths of native field types, used to size the constructor allocations and to
		/// compute every offset property below; changing any of them shifts all those offsets.
		/// </summary>
		public int DwordSize =			4;
		/// <summary>
		/// Size of the header at the start of each native structure. AllocateScanBuffer reads an
		/// Int32 at offset 0 of that header, and the Get methods set StructInfo.Used to this value
		/// while Allocated gets the full structure size.
		/// </summary>
		public int StructInfoSize =		8;		
		public int WcharSize	=		2;
		public int ByteSize	=			1;
		public int WordSize	=			2;

        /// <summary>
        /// Receives the byte count written by the event IOCTLs in InitEvent and WaitEvent.
        /// </summary>
        private IntPtr m_ipActualOut = IntPtr.Zero;
        /// <summary>
        /// Serves as both the output of IOCTL_GET_EVENT in InitEvent and the input of
        /// IOCTL_WAIT_EVENT in WaitEvent, so whatever InitEvent's call writes here is what
        /// WaitEvent sends back to the driver.
        /// </summary>
        private IntPtr m_ipdwHandle = IntPtr.Zero;

        // This is a copy made during calls to Open/Close
        internal IntPtr ipBarcodeHandle;

        //=============================
        //  Constructor/Destructor
        //=============================
        internal PInvokes()
        {            
            // Stays zero until Open succeeds, so any instance call made before Open passes a zero
            // handle to the driver.
            ipBarcodeHandle = IntPtr.Zero;            
            // AllocHGlobal throws OutOfMemoryException if it cannot allocate, in which case no
            // instance is produced.
            m_ipActualOut = Marshal.AllocHGlobal(DwordSize);
            m_ipdwHandle = Marshal.AllocHGlobal(DwordSize);            
        }
        /// <summary>
        /// Only the two unmanaged blocks are released here; the reader handle is not closed, so
        /// callers must call Close themselves.
        /// </summary>
        ~PInvokes()
        {
            Dispose(false);
        }

        //+++++++++++++++++++++++++++++++++++
        //  Dispose
        //+++++++++++++++++++++++++++++++++++
        public void Dispose()
        {
            // The flag stops the public Dispose from freeing the same blocks twice; once it has
            // run, SuppressFinalize keeps the finalizer from freeing them again.
            if (!m_bDisposed)
            {
                Dispose(true);

                //lint -e{1522} Suppressed inappropriate warning
                GC.SuppressFinalize(this);
            }
        }

        //+++++++++++++++++++++++++++++++++++
        //  Dispose
        //+++++++++++++++++++++++++++++++++++
        internal void Dispose(
            bool disposing
            //lint -esym(1720, Symbol.Barcode.PInvokes.Dispose)
            )
        {
            // Frees both blocks whether or not disposing is true, since neither is a managed
            // object; any exception from the frees is swallowed so disposal always ends by setting
            // the flag.
            try
            {                
                Marshal.FreeHGlobal(m_ipdwHandle);
                Marshal.FreeHGlobal(m_ipActualOut);
            }
            catch{}             
            m_bDisposed = true;
        }

		//=============
		//  Imports
		//=============
        [DllImport("COREDLL.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLastError")]
        private static extern Results GetLastError();

		//--------------------------
		//  PInvoke for FIND INFO
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_FindFirst_W")]
		private static extern Results SCAN_FindFirst_W(ref SCAN_FINDINFO ipFindInfo, ref IntPtr iphFindHandle);
		//---------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_FindNext_W")]
		private static extern Results SCAN_FindNext_W(ref SCAN_FINDINFO ipFindInfo, IntPtr hFindHandle);
		//------------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_FindClose")]
		private static extern Results SCAN_FindClose(IntPtr hFindHandle);
		
		//--------------------------
		//  PInvoke for OPEN/CLOSE
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Open")]
		private static extern Results SCAN_Open(string sReaderName, ref IntPtr rhReader);
		//---------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Close")]
		private static extern Results SCAN_Close(IntPtr hReader);
		
		//--------------------------
		//  PInvoke for ENABLE
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Enable")]
		private static extern Results SCAN_Enable(IntPtr hReader);					

		//--------------------------
		//  PInvoke for DISABLE
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Disable")]
		private static extern Results SCAN_Disable(IntPtr hReader);					
		
		//--------------------------
		//  PInvoke for FLUSH
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Flush")]
		private static extern Results SCAN_Flush(IntPtr hReader);
        
		//--------------------------
		//  PInvoke for IOCTL
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=true, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_Ioctl")]
        private static extern Results SCAN_Ioctl(
			IntPtr hReader, 
			int dwIoctlCode, 
			IntPtr lpvInBuf, 
			uint dwInBufSize, 
			IntPtr lpvOutBuf, 
			uint dwOutBufSize, 
			IntPtr lpdwActualOut);										

		//--------------------------
		//  PInvoke for trigger
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_GetSoftTrigger")]
        private static extern Results SCAN_GetSoftTrigger(IntPtr hReader, ref Boolean pbTriggerState);
		//---------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_SetSoftTrigger")]
        private static extern Results SCAN_SetSoftTrigger(IntPtr hReader, ref Boolean pbTriggerState);

		//--------------------------
		//  PInvoke for cancel read
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_CancelRead")]
		private static extern Results SCAN_CancelRead(IntPtr hReader, uint dwRequestId);

		//--------------------------
		//  PInvoke for decoders
		//--------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_GetSupportedDecoders")]
        private static extern Results SCAN_GetSupportedDecoders(IntPtr hReader, ref DECODER_LIST pPtr);
        //---------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_GetEnabledDecoders")]
        private static extern Results SCAN_GetEnabledDecoders(IntPtr hReader, ref DECODER_LIST pPtr);
		//---------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_SetEnabledDecoders")]
        private static extern Results SCAN_SetEnabledDecoders(IntPtr hReader, ref DECODER_LIST pPtr);

		//--------------------------
		//  PInvoke for scan params
		//--------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_GetScanParameters_W")]
		private static extern Results SCAN_GetScanParameters_W(IntPtr hReader, ref SCAN_PARAMS pScanParameters);
		//---------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_SetScanParameters_W")]
		private static extern Results SCAN_SetScanParameters_W(IntPtr hReader, ref SCAN_PARAMS pScanParameters);

		//-----------------------------
		//  PInvoke for decoder params
		//-----------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_GetDecoderParams")]
        private static extern Results SCAN_GetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);
		//---------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_SetDecoderParams")]
        private static extern Results SCAN_SetDecoderParams(IntPtr hReader, IntPtr pDecoder, IntPtr pDecoderParameters);
                        
        //----------------------------
        //  PInvoke for UPC/EAN params
        //----------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_GetUPCEANParams")]        
        private static extern Results SCAN_GetUPCEANParams(IntPtr hReader, ref UPC_EAN_PARAMS pUPCEANParameters);
		//---------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_SetUPCEANParams")]
        private static extern Results SCAN_SetUPCEANParams(IntPtr hReader, ref UPC_EAN_PARAMS pUPCEANParameters);
		
		//-----------------------------
		//  PInvoke for scan buffer
		//-----------------------------
		[DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_AllocateBuffer_W")]
		private static extern IntPtr SCAN_AllocateBuffer_W(bool bText, int nSize);
		//--------------------------------
		[DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_DeallocateBuffer_W")]
		private static extern Results SCAN_DeallocateBuffer_W(IntPtr pScanBuffer);
		//----------------------------
		//  PInvoke for version info
		//----------------------------
		[DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_GetVersionInfo")]
		private static extern Results SCAN_GetVersionInfo(IntPtr hReader, ref SCAN_VERSION_INFO clsVersionInfo);
        //----------------------------
        //  PInvoke for device info
        //----------------------------
        [DllImport("SCNAPI32.dll", CharSet=CharSet.Unicode, SetLastError=false, CallingConvention=CallingConvention.StdCall, EntryPoint="SCAN_GetDeviceInfo")]
        private static extern Results SCAN_GetDeviceInfo(IntPtr hReader, ref DEVICE_INFO devInfo);
        //----------------------------
        //  PInvoke for fb status
        //----------------------------
        [DllImport("SCNAPI32.dll", CharSet = CharSet.Unicode, SetLastError = false, CallingConvention = CallingConvention.StdCall, EntryPoint = "SCAN_DoRemoteFeedback")]
        private static extern Results SCAN_DoRemoteFeedback(IntPtr hScanner, ref FEEDBACK_PARAMS lpFeedbackParams);
                
        //=============
		//  Functions
		//=============

		//---------------------------
		internal static Results FindFirst(
			ref SCAN_FINDINFO findInfo, 
			ref IntPtr ipFindHandle)
		{
			// Pass-through that returns the driver's result without throwing; the caller checks
			// Results, then iterates with FindNext and ends with FindClose on the same handle.
			Results res = SCAN_FindFirst_W(ref findInfo, ref ipFindHandle);
			return (res);
		}
        //------------------------
        internal static Results FindNext(
            ref SCAN_FINDINFO findInfo,
            IntPtr ipFindHandle)
        {
            // Returns the driver's result unchanged, so the caller decides when enumeration has
            // ended.
            Results res = SCAN_FindNext_W(ref findInfo, ipFindHandle);
            return (res);
        }
        //---------------------------
        internal static Results FindClose(
            IntPtr ipFindHandle)
        {
            // Releases the enumeration handle from FindFirst; the result is returned, not thrown.
            Results res = SCAN_FindClose(ipFindHandle);
            return (res);
        }
        //------------------------------
        internal void Open(
			string sDeviceName,
			ref IntPtr ipReaderHandle)
		{
			// The driver writes the new handle into the caller's variable by ref; on failure an
			// exception is thrown and ipBarcodeHandle keeps its earlier value.
			Results s = SCAN_Open(sDeviceName, ref ipReaderHandle);

			if( s != Results.SUCCESS )
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Open", s);
			}

            // Copied so the instance methods can reach the reader without the caller passing the
            // handle each time.
            ipBarcodeHandle = ipReaderHandle;
		}
        //------------------------------
		internal void Close(
			ref IntPtr  ipReaderHandle
			)
		{
			// On failure the exception is thrown before either handle is zeroed, so both still
			// hold the old handle.
			Results s = SCAN_Close(ipReaderHandle);
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Close", s);		
			}
			// Both the caller's variable and the stored copy are cleared, so later instance calls
			// pass a zero handle.
			ipReaderHandle = IntPtr.Zero;			
            ipBarcodeHandle = IntPtr.Zero;
		}

		internal void Enable( ) 
		{			
			// Uses the handle stored by Open; any non-SUCCESS result throws.
			Results s = SCAN_Enable( ipBarcodeHandle );
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Enable", s);		
			}
		}		
		//------------------------------
		internal void Disable( ) 
		{			
			Results s = SCAN_Disable( ipBarcodeHandle );
            // NOTENABLED is accepted as well as SUCCESS, so disabling a reader that is not enabled
            // does not throw.
            if ((s != Results.SUCCESS) && (s != Results.NOTENABLED))
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_Disable", s);
			}		
		}

		internal Results GetScanParameters( ref SCAN_PARAMS scanParams )
		{
			// The driver fills scanParams through the ref; since other results throw, the returned
			// value can only be SUCCESS.
			Results s = SCAN_GetScanParameters_W( ipBarcodeHandle, ref scanParams );

			if( s != Results.SUCCESS )
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetScanParameters_W", s);
			}

			return(s);
		}

		internal Results SetScanParameters( SCAN_PARAMS scanParams )
		{
			// scanParams is a by-value parameter, so anything the driver writes back through the
			// ref reaches only this local copy, not the caller's structure.
			Results s = SCAN_SetScanParameters_W( ipBarcodeHandle, ref scanParams );

			if( s != Results.SUCCESS )
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetScanParameters_W", s);
			}

			return(s);
		}

		//------------------------------
        internal void SetUPCEANParameters( ref UPC_EAN_PARAMS clsUPCEANParams)
		{            
			// Both header fields are set to the full structure size so the driver treats the whole
			// structure as filled in.
			clsUPCEANParams.StructInfo.Allocated = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));
			clsUPCEANParams.StructInfo.Used      = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));

			Results s = SCAN_SetUPCEANParams( ipBarcodeHandle, ref clsUPCEANParams );
			if( s != Results.SUCCESS )
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetUPCEANParams", s);
			}
		}
        //------------------------------
        internal Results GetUPCEANParameters( ref UPC_EAN_PARAMS clsUPCEANParams)
        {
			// Allocated tells the driver how much room it may fill, while Used is set to just the
			// header size before the call.
			clsUPCEANParams.StructInfo.Allocated = Marshal.SizeOf(typeof(UPC_EAN_PARAMS));
			clsUPCEANParams.StructInfo.Used		 = StructInfoSize;

			// On success the driver's values come back through the caller's ref structure; any
			// other result throws, so the return is always SUCCESS.
			Results s = SCAN_GetUPCEANParams( ipBarcodeHandle, ref clsUPCEANParams );		
			if( s != Results.SUCCESS )
			{				
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetUPCEANParams", s);
			}

			return(s);
		}

		//------------------------------
        internal void SetDecoderParameters(IntPtr ipDecoder, IntPtr DecoderParams)
		{
            Results s = SCAN_SetDecoderParams(ipBarcodeHandle, ipDecoder, DecoderParams);
            // A failure is ignored when the numeric value of ipDecoder is 0x77; for any other
            // decoder value a non-SUCCESS result throws.
            if ((s != Results.SUCCESS) && ((Int32)ipDecoder != 0x77))
			{				
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetDecoderParams", s);
			}
		}
        //------------------------------
        internal Results GetDecoderParams(IntPtr pDecoder, IntPtr pDecoderParameters)        
		{
			// Returns the raw driver result without throwing, so the caller must check it before
			// trusting pDecoderParameters.
			Results s = SCAN_GetDecoderParams(ipBarcodeHandle, pDecoder, pDecoderParameters);
			return(s);
		}

		//------------------------------
        internal IntPtr AllocateScanBuffer(bool bText, int bufferSize, ref uint allocSize)
		{
			// Returns the driver-allocated buffer and reports its usable size through allocSize,
			// which ReadLabelWait later passes as both IOCTL buffer sizes.
			uint uTimeStampSize = 0;

            // A zero pointer from the driver means allocation failed; the error code then comes
            // from COREDLL's GetLastError.
            IntPtr ipScanBuffer = SCAN_AllocateBuffer_W(bText, bufferSize);

            if (ipScanBuffer.ToInt32() != 0)
            {
                // Get size
                allocSize = 0;
                // The reported size is the sum of the Int32 at offset 0 and the Int32 at offset
                // StructInfoSize; for example 1000 and 16 give an allocSize of 1016.
                allocSize = (uint)Marshal.ReadInt32(ipScanBuffer, 0);
                
                uTimeStampSize = (uint)Marshal.ReadInt32(ipScanBuffer, StructInfoSize);
                allocSize = allocSize + uTimeStampSize;
            }
            else
            {
                // Nothing is returned on failure, and allocSize keeps whatever value the caller
                // passed in.
                throw new Symbol.Exceptions.OperationFailureException("SCAN_AllocateBuffer_W: ", GetLastError());
            }

			return(ipScanBuffer);
		}

		//------------------------------------
        internal void DeallocateScanBuffer(IntPtr ipScanBuffer)
		{
			// Must receive a pointer obtained from AllocateScanBuffer; a non-SUCCESS result
			// throws.
			Results s = SCAN_DeallocateBuffer_W(ipScanBuffer);
			if( s != Results.SUCCESS )
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_DeallocateBuffer", s);
			}
		}
		
        //--------------------
        internal Results InitEvent()
        {       					
			// Sends the 4-byte block as both input and output of IOCTL_GET_EVENT and returns the
			// result without throwing, so WaitEvent depends on this call having filled
			// m_ipdwHandle.
			return ( SCAN_Ioctl(ipBarcodeHandle, Constants.IOCTL_GET_EVENT, m_ipdwHandle, (uint)DwordSize, m_ipdwHandle, (uint)DwordSize, m_ipActualOut ) ) ; 
        }

		//----------------
        internal Boolean WaitEvent(AccessBarcodeStatus se)
        {           
            // The status object supplies an unmanaged buffer of its own marshal size, which the
            // driver fills during IOCTL_WAIT_EVENT.
            IntPtr ipBufEvent = se.AllocMarshalPtr();			
			uint uBufSize = (uint)se.MarshalSize;

            Results res = SCAN_Ioctl(this.ipBarcodeHandle, Constants.IOCTL_WAIT_EVENT, m_ipdwHandle, (uint)DwordSize, ipBufEvent, uBufSize, m_ipActualOut);
			
			// The buffer is read back into se and freed before the result is checked, so se is
			// overwritten even when the IOCTL failed.
			se.UnmarshalFrom( ipBufEvent, 0);
			se.FreeMarshalPtr( ipBufEvent );

            // A failed IOCTL still counts as success when the driver's last error is NOTENABLED;
            // any other error makes the method return false.
            if (res != Results.SUCCESS)
            {
                Results errCode = PInvokes.GetLastError();                										
				if (errCode != Results.NOTENABLED )
				{   
                    return false;
                }
            }
            return true;
        }

		//--------------------
        internal Results ReadLabelWait(ReaderData rd)
        {
            // Runs a scan IOCTL on rd's buffer and copies the decoded data, auxiliary data,
            // decoder type, source and time stamp into rd; the result is returned rather than
            // thrown.
            Results s = Results.SUCCESS;
            
            // Holds the byte count written by the IOCTL and is freed just before the method
            // returns.
            IntPtr ipActualOut = Marshal.AllocHGlobal(DwordSize);

            Results resStatusPending = Results.PENDING;
            // The status field is preset to PENDING so the code can tell after the IOCTL whether
            // the driver wrote its own status there.
            uint uStatus = (uint)resStatusPending;

			// The buffer address, cut to 32 bits, becomes the request ID that is written into the
			// buffer and kept in rd.
			rd.m_uRequestId = (uint)(rd.m_ipScanBuffer.ToInt32()); 

            // The buffer's status, timeout and request-ID fields are set before the call; the
            // timeout written is 0.
            Marshal.WriteInt32(rd.m_ipScanBuffer, odwStatus,   (int)uStatus );
            Marshal.WriteInt32(rd.m_ipScanBuffer, odwTimeout,  0);
			Marshal.WriteInt32(rd.m_ipScanBuffer, odwRequestID, (int)rd.m_uRequestId);

            // The same buffer is passed as input and output, each with the size AllocateScanBuffer
            // reported.
            s = SCAN_Ioctl(ipBarcodeHandle, Constants.IOCTL_SCAN, rd.m_ipScanBuffer, rd.m_uAllocSize, rd.m_ipScanBuffer, rd.m_uAllocSize, ipActualOut);

            // A status still equal to PENDING means the driver did not set it, so the IOCTL return
            // code is stored there instead; any other status replaces the IOCTL result as the
            // outcome.
            uStatus = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwStatus);
            if( uStatus == (uint)resStatusPending )
            {
               // read access barcode return value which is bit masked value from timed out
               uStatus = (uint)s;               
               Marshal.WriteInt32(rd.m_ipScanBuffer, odwStatus,   (int)uStatus );
            }
            else
            {               
                // read status returned by decoder
                s = (Results)uStatus;
            }
                        
            // Update properties
            if (s == Results.SUCCESS)
            {
                // Length of the decoded data; only the binary path below uses it.
                rd.m_uLength		= (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwLength);

                uint   scnOffset	= 0;
                scnOffset			= (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwOffset);
                // The data offset is relative to the buffer start, so for example a buffer at
                // 0x1000 with offset 200 puts the data at 0x10C8.
                IntPtr ipScanData   = new IntPtr((uint)scnOffset + ((IntPtr)rd.m_ipScanBuffer).ToInt64());

                if (rd.IsText)
                {
                    // Text is read as UTF-16 up to the first null character, not limited by
                    // m_uLength.
                    rd.m_sScanText = Marshal.PtrToStringUni(ipScanData);
                }
                else
                {
                    // The byte array is sized to m_nBufferSize once and reused, so it is zeroed
                    // first to clear bytes left from an earlier, longer read.
                    if (rd.m_ScanBytes == null)
                    {
                        rd.m_ScanBytes = new byte[rd.m_nBufferSize];
                    }
                    else
                    {
                        for (int i = 0; i < rd.m_nBufferSize; i++)
                        {
                            rd.m_ScanBytes[i] = 0;
                        }
                    }

                    int byteCount = 0;

                    // Copies m_uLength bytes one at a time; a length above m_nBufferSize runs past
                    // the array and throws IndexOutOfRangeException.
                    for (int i = 0; i < rd.m_uLength; i++)
                    {
                        rd.m_ScanBytes[i] = Marshal.ReadByte(ipScanData, byteCount);
                        byteCount += ByteSize;
                    }
                }

                // Auxiliary data processing
                rd.m_AuxiliaryData.m_bText = rd.IsText;
                uint mp = 0;
                // Any nonzero value in the multipart field counts as true.
                mp = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, oblsMultiPart);
                rd.m_bMultiPart = Convert.ToBoolean(mp);

                if (rd.m_bMultiPart)
                {
                    int j = 0;
                    uint SegmentsRemaining = 0;
                    uint AuxBuffLength = 0;

                    SegmentsRemaining = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwNumRemaining);
                    AuxBuffLength = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwAuxDataLength);

                    // Each remaining segment carries a 3-byte header, so the payload is the aux
                    // length minus three bytes per segment; for example 20 bytes across 2 segments
                    // leaves 14 bytes.
                    int auxDataLength = (int)(AuxBuffLength - (3 * SegmentsRemaining));

                    // When no payload is left, the auxiliary fields are not touched and keep the
                    // values from any earlier read.
                    if (auxDataLength > 0)
                    {
                        byte[] AuxDataBuff = new byte[AuxBuffLength];
                        byte[] auxData = new byte[auxDataLength];
                        uint AuxBuffOffset = 0;

                        // The aux offset is also relative to the buffer start, and the whole aux
                        // area, headers included, is copied out first.
                        AuxBuffOffset = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwOffsetAuxDataBuff);
                        for (j = 0; j < AuxBuffLength; j++)
                        {
                            AuxDataBuff[j] = Marshal.ReadByte(rd.m_ipScanBuffer, (int)AuxBuffOffset);

                            AuxBuffOffset += (uint)ByteSize;
                        }

                        int PartLength = 0;
                        int k = 0;
                        int l = 0;

                        for (j = 0; j < SegmentsRemaining; j++)
                        {
                            // Bytes 1 and 2 of each segment header form a big-endian length and
                            // byte 0 is skipped; for example header bytes x, 0x01, 0x02 give 256 +
                            // 2 = 258.
                            PartLength = (256 * Convert.ToInt32(AuxDataBuff[k + 1])) + (Convert.ToInt32(AuxDataBuff[k + 2]));

                            // Payload bytes from all segments are joined in order into auxData;
                            // the segment lengths must add up to auxDataLength, or indexing
                            // throws.
                            for (int m = 0; m < PartLength; m++)
                            {
                                auxData[l] = AuxDataBuff[k + 3 + m];
                                l++;
                            }

                            // Moves past this segment's 3 header bytes and its payload to the next
                            // header.
                            k += (PartLength + 3);
                        }

                        if (rd.IsText)
                        {
                            string auxTextBuffer = "";

                            // Auxiliary text is decoded as ASCII, while the main text above is
                            // read as UTF-16.
                            auxTextBuffer = Encoding.ASCII.GetString(auxData, 0, auxData.Length);

                            rd.m_AuxiliaryData.m_sAuxText = auxTextBuffer;
                        }
                        else
                        {
                            rd.m_AuxiliaryData.m_AuxBytes = new byte[auxDataLength];

                            for (int n = 0; n < auxDataLength; n++)
                            {
                                rd.m_AuxiliaryData.m_AuxBytes[n] = auxData[n];
                            }
                        }
                        rd.m_AuxiliaryData.m_uAuxLength = (uint)(auxDataLength);
                    }
                }
                else
                {
                    // A single-part read clears the auxiliary fields so data from an earlier
                    // multipart read does not remain.
                    rd.m_AuxiliaryData.m_AuxBytes = null;
                    rd.m_AuxiliaryData.m_sAuxText = "";
                    rd.m_AuxiliaryData.m_uAuxLength = 0;
                }                
                
                // Update some decoder type, source, and timestamp
                uint decType = 0;
                // The raw number is cast to DecoderTypes with no range check, so a value outside
                // the enum is kept as it stands.
                decType = (uint)Marshal.ReadInt32(rd.m_ipScanBuffer, odwType);
                rd.m_dtDecoderType = (DecoderTypes)decType;

                IntPtr ipSource = IntPtr.Zero;
                // The source name is an inline UTF-16 string at a fixed offset, read up to its
                // null character.
                ipSource = new IntPtr(oszSource + ((IntPtr)rd.m_ipScanBuffer).ToInt64());
                rd.m_sSource = Marshal.PtrToStringUni(ipSource);

                UnmarshalTimeStampFrom(rd.m_ipScanBuffer, odwTimeStamp, ref rd.m_TimeStamp);
            }
            else if (s == Results.E_SCN_WIN32ERROR)
            {
                // The outcome is replaced by the thread's last Win32 error, which is kept because
                // SCAN_Ioctl is declared with SetLastError=true.
                s = (Results)Marshal.GetLastWin32Error();
            }

			// Freed on both the success and failure paths before the result is returned.
			Marshal.FreeHGlobal(ipActualOut);
            return (s);
        }

		//---------------------------------------
        internal void UnmarshalTimeStampFrom(
            IntPtr pPtr,
            int nOffset,
            ref DateTime dt)
        {
            // Reads eight 16-bit fields laid out like the Win32 SYSTEMTIME structure and builds a
            // DateTime from them.
            ushort year = 0;
            ushort month = 0;
            ushort date = 0;
            ushort hour = 0;
            ushort min = 0;
            ushort sec = 0;
            ushort milliseconds = 0;

            year = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            nOffset += WordSize;
            month = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            // Skips the day-of-week word that sits between month and day.
            nOffset += (WordSize * 2);
            date = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            nOffset += WordSize;
            hour = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            nOffset += WordSize;
            min = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            nOffset += WordSize;
            sec = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            nOffset += WordSize;
            milliseconds = (ushort)Marshal.ReadInt16(pPtr, nOffset);
            
            // DateTime throws ArgumentOutOfRangeException on impossible values, such as an
            // all-zero time stamp with month 0.
            dt = new DateTime(year,
                month,
                date,
                hour,
                min,
                sec,
                milliseconds);      
        }

		//--------------------------
        internal void Flush()
        {
            // The result is checked but no branch acts on it, so Flush never throws, whatever the
            // driver returns.
            Results s = SCAN_Flush(ipBarcodeHandle);
            if ((s != Results.SUCCESS) && (s != Results.NOTENABLED))
            {
				//
				//	No failure - sometimes flush fails and we don't care
				//

            }
        }
		//---------------------------
        internal Results CancelRead(uint dwRequestId) 
        {
            // CANCELED is accepted as well as SUCCESS, so cancelling a read that is already
            // cancelled does not throw; the result is returned to the caller.
            Results s = SCAN_CancelRead( ipBarcodeHandle, dwRequestId );
			if(( s != Results.SUCCESS ) && ( s != Results.CANCELED))
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_CancelRead", s);
			}	
			return(s);
		}

		//---------------------------
		internal void GetSoftTrigger( ref bool bTriggerState)
        {

			  // The driver writes the current trigger state into the caller's bool through the
			  // ref.
			  Results s = SCAN_GetSoftTrigger( ipBarcodeHandle, ref bTriggerState);
			  if( s != Results.SUCCESS)
			  {
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSoftTrigger", s);
			  }		
	    }

		//--------------------------
		internal void SetSoftTrigger( bool bTriggerState)
		{
            // bTriggerState is a local copy passed by ref, so any value the driver writes back is
            // not seen by the caller.
            Results s = SCAN_SetSoftTrigger(ipBarcodeHandle, ref bTriggerState);
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetSoftTrigger", s);
			}
        }
		
		//---------------------------
		internal void GetEnabledDecoders( ref DECODER_LIST DecoderList)
        {
            // Fills the caller's list through the ref; the header is left as the caller set it,
            // unlike in GetSupportedDecoders.
            Results s = SCAN_GetEnabledDecoders(ipBarcodeHandle, ref DecoderList);
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetEnabledDecoders", s);
			}
        }

		//--------------------------
        internal Results SetEnabledDecoders( ref DECODER_LIST DecoderList)
        {
            // Since other results throw, the returned value can only be SUCCESS.
            Results s = SCAN_SetEnabledDecoders(ipBarcodeHandle, ref DecoderList);
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_SetEnabledDecoders", s);
			}
			return(s);
        }		
		
		//--------------------------
		internal void GetSupportedDecoders( ref DECODER_LIST DecoderList)
        {
			// Same header setup as the other Get methods: full size allocated, only the header
			// counted as used.
			DecoderList.StructInfo.Allocated = Marshal.SizeOf( typeof(DECODER_LIST) );
			DecoderList.StructInfo.Used = StructInfoSize;

            Results s = SCAN_GetSupportedDecoders(ipBarcodeHandle, ref DecoderList);
			if( s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetSupportedDecoders", s);
			}
        }

		//----------------------------
        internal void GetVersionInfo(ref SCAN_VERSION_INFO clsVersionInfo)
		{            
            // Header set as in the other Get methods, so the driver may fill the whole structure.
            clsVersionInfo.StructInfo.Allocated = Marshal.SizeOf( typeof( SCAN_VERSION_INFO ) );
            clsVersionInfo.StructInfo.Used      = StructInfoSize;

			Results s = SCAN_GetVersionInfo(ipBarcodeHandle, ref clsVersionInfo);
            if( s != Results.SUCCESS )
            {
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetVersionInfo", s);
            }
		}

        //---------------------------
        internal void GetDeviceInfo(ref DEVICE_INFO devInfo)
		{            
            // Same header setup as GetVersionInfo before the driver fills devInfo.
            devInfo.StructInfo.Allocated = Marshal.SizeOf( typeof( DEVICE_INFO ) );
            devInfo.StructInfo.Used      = StructInfoSize;

			Results s = SCAN_GetDeviceInfo(ipBarcodeHandle, ref devInfo);
            if( s != Results.SUCCESS )
            {
				throw new Symbol.Exceptions.OperationFailureException("SCAN_GetDeviceInfo", s);
            }
		}
		//------------------------------
        internal void SetRemoteFeedBack(ref FEEDBACK_PARAMS feedbackParams)
		{
			// Passes the caller's feedback parameters to the driver by ref; any non-SUCCESS result
			// throws.
			Results s = SCAN_DoRemoteFeedback(ipBarcodeHandle, ref feedbackParams);
            if (s != Results.SUCCESS)
			{
				throw new Symbol.Exceptions.OperationFailureException("SCAN_DoRemoteFeedback", s);
			}
		}

		//--------------------------
		internal int odwOffset			{ get {return(StructInfoSize + DwordSize);}}
		/// <summary>
		/// Byte offsets into the scan buffer, each computed as the 8-byte header plus a count of
		/// 4-byte fields, and after the source string another 32 UTF-16 characters. For example
		/// odwStatus = 8 + 16 = 24 and oszSource = 8 + 52 = 60, so oblsMultiPart = 60 + 64 = 124.
		/// The list is not in offset order: odwTimeStamp at 40 comes before oszSource.
		/// </summary>
		internal int odwLength			{ get {return(StructInfoSize + DwordSize * 2);}}
		internal int odwTimeout			{ get {return(StructInfoSize + DwordSize * 3);}}
		internal int odwStatus			{ get {return(StructInfoSize + DwordSize * 4);}}
		internal int odwType			{ get {return(StructInfoSize + DwordSize * 6);}}
		internal int odwRequestID		{ get {return(StructInfoSize + DwordSize * 7);}}
		internal int oszSource			{ get {return(StructInfoSize + DwordSize * 13);}}
		internal int odwTimeStamp		{ get {return(StructInfoSize + DwordSize * 8);}}
		internal int oblsMultiPart	    { get {return(StructInfoSize + DwordSize * 13 + WcharSize * 32);}}			
		internal int odwNumRemaining	{ get {return(StructInfoSize + DwordSize * 16 + WcharSize * 32);}}
		internal int odwOffsetAuxDataBuff { get { return(StructInfoSize + DwordSize * 17 + WcharSize * 32 ); } }
		internal int odwAuxDataLength     { get { return(StructInfoSize + DwordSize * 18 + WcharSize * 32 ); } }

        /// <summary>
        /// Set only by Dispose(bool) and read only by the public Dispose.
        /// </summary>
        private bool m_bDisposed;

	}
}
