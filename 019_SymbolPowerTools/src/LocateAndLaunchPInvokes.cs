using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Symbol.PowerTools
{
	internal class LocateAndLaunchPInvokes
	{
		#region LocateAndLaunch Params
		[DllImport("Lal.dll", EntryPoint="Open", SetLastError = true)]
		internal static extern UInt32 Open(IntPtr hGPSLocationData, IntPtr hGPSStatusData);
		
		[DllImport("Lal.dll", EntryPoint="Close", SetLastError = true)]
		internal static extern UInt32 Close();
		
		[DllImport("Lal.dll", EntryPoint="GetPosition", SetLastError = true)]
		internal static extern UInt32 GetPosition( ref LAL_GPS_POSITION  lpLaLGPSPosition	);
		
		[DllImport("Lal.dll", EntryPoint="GetPositionUpdatesCount", SetLastError = true)]
		internal static extern UInt32 GetPositionUpdatesCount( );
		
		[DllImport("Lal.dll", EntryPoint="GetStatus", SetLastError = true)]
		internal static extern UInt32 GetStatus( ref LAL_GPS_STATUS	lpLaLGPSStatus );
		
		[DllImport("Lal.dll", EntryPoint="Register", SetLastError = true)]
		internal static extern UInt32 Register( ref IntPtr lphRegisterHandle, IntPtr lpLalRegister );
		
		[DllImport("Lal.dll", EntryPoint="Unregister", SetLastError = true)]
		internal static extern UInt32 Unregister( IntPtr hRegisterHandle );
		
		[DllImport("Lal.dll", EntryPoint="UnregisterAll", SetLastError = true)]
		internal static extern UInt32 UnregisterAll( );
		
		[DllImport("Lal.dll", EntryPoint="GetResults", SetLastError = true)]
		internal static extern UInt32 GetResults( IntPtr lpLaLResult, ref UInt32 lpdwCount );
		
		[DllImport("Lal.dll", EntryPoint="ClearResults", SetLastError = true)]
		internal static extern UInt32 ClearResults( );
		#endregion LocateAndLaunchParams

		#region Core DLL function
		[DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
		internal static extern UInt32 WaitForMultipleObjects(UInt32 nCount, IntPtr [] lpHandles, bool fWaitAll, UInt32 dwMilliseconds);
		
		[DllImport("Coredll.dll", EntryPoint="WaitForSingleObject", SetLastError = true)]
		internal static extern UInt32 WaitForSingleObject (IntPtr lpHandle, UInt32 dwMilliseconds); 

		[DllImport("Coredll.dll", EntryPoint = "CreateEvent", SetLastError = true)]
		internal static extern IntPtr CreateEvent(IntPtr passZero, int manualReset, int initState, String name);
		
		[DllImport("Coredll.dll", EntryPoint="CloseHandle", SetLastError = true)]
		internal static extern bool CloseHandle(IntPtr handle);

		[DllImport("Coredll.dll", EntryPoint="EventModify", SetLastError = true)]
		internal static extern int EventModify( IntPtr hEvent, EventAction action );
		#endregion Core DLL function

		internal LocateAndLaunchPInvokes() {}

		#region Developer Related
		    // Lal.dll
		internal LocateAndLaunchResults OpenWrapper()
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			result = (LocateAndLaunchResults) Open( IntPtr.Zero, IntPtr.Zero);
#endif
			return result;
		}

		internal LocateAndLaunchResults CloseWrapper()
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			result = (LocateAndLaunchResults) Close();
#endif
			return result;
		}

		internal LocateAndLaunchResults RegisterWrapper(Action action)
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			int nSize = 1140;
			IntPtr ptrLALRegister = Marshal.AllocHGlobal( nSize );
			for(int i=0; i<nSize; i++)
			{
				Marshal.WriteByte( ptrLALRegister, i, 0 );
			}

			int nOffset = 0;

			Marshal.WriteInt32( ptrLALRegister, nOffset, nSize ); //dwAllocated
			nOffset += 4;
			Marshal.WriteInt32( ptrLALRegister, nOffset, nSize ); //dwUsed
			nOffset += 4;
			Marshal.WriteInt32( ptrLALRegister, nOffset, action.m_ActionNotifyHandle.ToInt32()); //hActionNotifyHandle;
			nOffset += 4;
				
			byte[] bytes = BitConverter.GetBytes(action.Latitude);  // need to copy write explicitly since we're writing doubles. (64 bit)
			IntPtr tmpPtr = new IntPtr(ptrLALRegister.ToInt64()+nOffset);
			Marshal.Copy( bytes, 0, tmpPtr, bytes.Length ); //nLatitude
			nOffset += 8;

			bytes = BitConverter.GetBytes(action.Longitude);
			tmpPtr = new IntPtr(ptrLALRegister.ToInt64()+nOffset);
			Marshal.Copy( bytes, 0, tmpPtr, bytes.Length ); //nLongitude
			nOffset += 8;

			bytes = BitConverter.GetBytes(action.Range);
			tmpPtr = new IntPtr(ptrLALRegister.ToInt64()+nOffset);
			Marshal.Copy( bytes, 0, tmpPtr, bytes.Length );	//nRange
			nOffset += 8;

			Marshal.WriteInt32( ptrLALRegister, nOffset, (Int32)action.ActionWhen);   // Action When
			nOffset += 4;
				
			Marshal.WriteInt32( ptrLALRegister, nOffset, (Int32)action.ID); 	 // Action ID
			nOffset += 4;

			bytes = ASCIIEncoding.Unicode.GetBytes(action.ActionString);         //ActionString
			for(int i=0; i<bytes.Length; i++)
			{
				Marshal.WriteByte( ptrLALRegister, nOffset+i, bytes[i] );
			}
			nOffset += 1024;

			Marshal.WriteInt32( ptrLALRegister, nOffset, (Int32)action.ActionDelay); // dwActionDelay
			nOffset += 4;

			Marshal.WriteInt32( ptrLALRegister, nOffset, (Int32)action.ActionExecutionCount );  // dwActionExecutionCount
			nOffset += 4;

			bytes = ASCIIEncoding.Unicode.GetBytes(action.FriendlyName);         //FriendlyName
			for(int i=0; i<bytes.Length; i++)
			{
				Marshal.WriteByte( ptrLALRegister, nOffset+i, bytes[i] );
			}
			nOffset += 64;
			
			
			result = (LocateAndLaunchResults)Register( ref action.m_RegistrationHandle, ptrLALRegister );

			// Clean up memory.
			Marshal.FreeHGlobal(ptrLALRegister);
#endif
			return result;
		}

		internal LocateAndLaunchResults UnRegisterWrapper(Action action)
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			result = (LocateAndLaunchResults) Unregister( action.m_RegistrationHandle );
#endif
			return result;
		}

		internal LocateAndLaunchResults UnRegisterAllWrapper()
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			result = (LocateAndLaunchResults) UnregisterAll();
#endif
			return result;
		}

		internal LocateAndLaunchResults GetResultsWrapper(ActionResultCollection actionResultCollection )
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else

			LocateAndLaunchResults result;
			LAL_RESULT	lalResult	= new LAL_RESULT();
			UInt32		nCount		= 0;
			IntPtr		lplResults = IntPtr.Zero;
			IntPtr		lplResult = IntPtr.Zero;
			ActionResult  eventResult;

			int nSize = 2160;
			
			// Get the number of avail. results
			result = (LocateAndLaunchResults)GetResults( IntPtr.Zero, ref nCount );
			if( (result == LocateAndLaunchResults.LAL_SUCCESS) && ( nCount > 0) )
			{
				lplResults = Marshal.AllocHGlobal( (int)nCount * nSize );
				for(int i=0;i<(int)nCount*nSize; i++)
				{
					Marshal.WriteByte( lplResults, i, 0 );
				}

				//Get the actual array of results. 
				result = (LocateAndLaunchResults)GetResults( lplResults, ref nCount );
				if( result == LocateAndLaunchResults.LAL_SUCCESS )
				{
					for( long i=0; i<(long)nCount; i++ )
					{
						lplResult = new IntPtr( lplResults.ToInt64()+(int)(i*nSize) );
						UnMarshalResultStruct( ref lalResult, lplResult );
						
						eventResult = new ActionResult();
						eventResult.m_ActionWhen		= lalResult.when;
						eventResult.m_ID				= lalResult.actionID;
						eventResult.m_nActionDelay		= (int)lalResult.dwActionDelay;
						eventResult.m_nActionExecutionCount = (int)lalResult.dwActionExecutionCount;
						eventResult.m_nLatitude		= lalResult.nLatitude;
						eventResult.m_nLongitude		= lalResult.nLongitude;
						eventResult.m_nRange			= lalResult.nRange;
						eventResult.m_Result			= lalResult.result;
						eventResult.m_sActionString		= lalResult.szActionString;
						eventResult.m_sFriendlyName		= lalResult.szFriendlyName;
						eventResult.m_sResultString		= lalResult.szResultString;
						actionResultCollection.Add( eventResult );
					}
				} 
				Marshal.FreeHGlobal(lplResults);
			}
#endif
			return result;
		}

		private void UnMarshalResultStruct( ref LAL_RESULT lalResult, IntPtr lplalResult )
		{
			int nOffset = 0;

			lalResult.hRegisterHandle	= (IntPtr) Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;

			byte[] LatLongRange	= new byte[8];

			IntPtr tmpPtr = new IntPtr(lplalResult.ToInt64()+nOffset);
			Marshal.Copy( tmpPtr, LatLongRange, 0, LatLongRange.Length );	//nLatitude
			nOffset += 8;

			lalResult.nLatitude			= BitConverter.ToDouble(LatLongRange,0);
			LatLongRange.Initialize();

			tmpPtr = new IntPtr(lplalResult.ToInt64()+nOffset);
			Marshal.Copy( tmpPtr, LatLongRange, 0, LatLongRange.Length );	//nLongitude
			nOffset += 8;

			lalResult.nLongitude		= BitConverter.ToDouble(LatLongRange,0);
			LatLongRange.Initialize();

			tmpPtr = new IntPtr(lplalResult.ToInt64()+nOffset);
			Marshal.Copy( tmpPtr, LatLongRange, 0, LatLongRange.Length );	//nRange
			nOffset += 8;

			lalResult.nRange			= BitConverter.ToDouble(LatLongRange,0);
			lalResult.when				= (LAL_ACTION_WHEN)Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;
			lalResult.actionID			= (LAL_ACTION_ID)Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;
			tmpPtr						= new IntPtr(lplalResult.ToInt64()+nOffset);
			lalResult.szActionString	= Marshal.PtrToStringUni ( tmpPtr );    //szActionString
			nOffset += 1024;
			lalResult.dwActionDelay		= (UInt32) Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;
			lalResult.dwActionExecutionCount = (UInt32)System.Runtime.InteropServices.Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;
			tmpPtr						= new IntPtr(lplalResult.ToInt64()+nOffset);
			lalResult.szFriendlyName	= Marshal.PtrToStringUni ( tmpPtr );    //szFriendlyName
			nOffset += 64;
			lalResult.result			= (LAL_ACTION_RESULT)Marshal.ReadInt32( lplalResult, nOffset );
			nOffset += 4;
			tmpPtr						= new IntPtr(lplalResult.ToInt64()+nOffset);
			lalResult.szResultString	= Marshal.PtrToStringUni ( tmpPtr );    //szResultString
			nOffset += 1024;
		}

		internal LocateAndLaunchResults ClearResultsWrapper()
		{
#if !WindowsCE
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_ERROR_WINCE_ONLY;
#else
			LocateAndLaunchResults result;
			result = (LocateAndLaunchResults) ClearResults( ); 
#endif
			return result;
		}

		#endregion Developer Related

		#region Core Related

		internal IntPtr CreateEventWrapper()
		{
			IntPtr hEvent = IntPtr.Zero;
#if !WindowsCE
			hEvent = IntPtr.Zero;
#else
			hEvent = CreateEvent(System.IntPtr.Zero, 1/* Manual reset */, 0 /* reset state */, null);
			if( hEvent == IntPtr.Zero )
			{
				throw new Exception("CreateEvent : " + Resources.GetString("ERROR_CREATEEVENT")); 
			}
#endif
			return hEvent;
		}

		internal void SetEventWrapper(IntPtr hEvent)
		{
#if !WindowsCE
				
#else
			if( EventModify( hEvent, EventAction.EVENT_SET) == 0 )
			{
				throw new Exception("SetEvent : " + Resources.GetString("ERROR_SETEVENT")); 
			}
#endif
		}

		internal void ResetEventWrapper(IntPtr hEvent)
		{
#if !WindowsCE
				
#else
			if( EventModify( hEvent, EventAction.EVENT_RESET) == 0 )
			{
				throw new Exception("ResetEvent : " + Resources.GetString("ERROR_RESETEVENT")); 
			}
#endif
		}

		internal UInt32 WaitForMultipleObjectsWrapper(UInt32 nCount, IntPtr [] lpHandles, bool fWaitAll, UInt32 dwMilliseconds)
		{
#if !WindowsCE
			return 0xFFFF;
#else
			return WaitForMultipleObjects(nCount, lpHandles, fWaitAll, dwMilliseconds);
#endif
		}

		internal UInt32 WaitForSingleObjectWrapper(IntPtr lpHandle, UInt32 dwMilliseconds)
		{
#if !WindowsCE
			return 0xFFFF;
#else
			return WaitForSingleObject(lpHandle, dwMilliseconds);
#endif
		}

		internal void CloseHandleWrapper(IntPtr hEvent)
		{
#if !WindowsCE
			
#else
			CloseHandle(hEvent);
#endif
		}

		#endregion Core Related
	}
}
