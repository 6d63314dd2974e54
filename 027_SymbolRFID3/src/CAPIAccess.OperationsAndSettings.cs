/*
 * Builds unmanaged copies of managed RFID operation parameters (trigger settings, antenna lists,
 * post filters, portal-directionality sources and hex tag IDs), passes them to the native RFID_
 * functions, and frees them once the call returns. Each conversion helper writes a struct into a
 * fresh HGlobal block and returns only the pointer. Because most helpers receive the struct by
 * value, callers read it back from that pointer with PtrToStructure to recover the nested pointers
 * they must free. Each operation follows the same order: convert, read back, call native, free.
 * The remaining methods pass settings straight through, mapping bools to 1 or 0 bytes and back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
	internal partial class CAPIAccess
	{
		#region Helper Functions
		
		/// <summary>
		/// Helper function to convert Trigger Info parameter that is passed over different functions
		/// </summary>
		/// <param name="triggerInfo">Trigger Info object</param>
		/// <param name="triggerInfoStruct">Unmanaged Trigger Info struct</param>
		/// <param name="lpTriggerInfo">Unmanaged Trigger Info pointer</param>
		internal static void ConvertTriggerInfoToUnmanagedType([In] TriggerInfo triggerInfo,
															   [In] TRIGGER_INFO triggerInfoStruct,
															   [In, Out] ref IntPtr lpTriggerInfo)
		{
			// A null triggerInfo allocates nothing and leaves lpTriggerInfo as passed in. Every
			// caller here starts it at IntPtr.Zero, so the native call gets a null trigger pointer
			// and the caller's cleanup is skipped.
			if (triggerInfo != null)
			{
				triggerInfoStruct.tagReportTrigger = triggerInfo.TagReportTrigger;

				triggerInfoStruct.startTrigger.type = triggerInfo.StartTrigger.Type;

				// Only the union member matching the start trigger type is filled. For any other
				// type only the type field is written, and the value union keeps whatever the
				// passed struct held.
				switch (triggerInfo.StartTrigger.Type)
				{
					case START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI:
						// The native field takes 1 or 0 as a byte, not a bool.
						if (triggerInfo.StartTrigger.GPI.GPIEvent == true)
							triggerInfoStruct.startTrigger.value.gpi.eventInfo = (byte)1;
						else
							triggerInfoStruct.startTrigger.value.gpi.eventInfo = (byte)0;

						// PortNumber is narrowed to ushort, so only the low 16 bits survive; for
						// example, 65537 would be sent as 1.
						triggerInfoStruct.startTrigger.value.gpi.portNumber = (ushort)triggerInfo.StartTrigger.GPI.PortNumber;
						triggerInfoStruct.startTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StartTrigger.GPI.Timeout;

						break;

					case START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC:
						triggerInfoStruct.startTrigger.value.periodic.periodMilliseconds = triggerInfo.StartTrigger.Periodic.Period;

						// The start time is marshalled as a SYSTEMTIME into its own HGlobal block,
						// and only that pointer is stored in the union. Callers free it only when
						// the start type is periodic, after reading the struct back from
						// lpTriggerInfo.
						SYSTEMTIME unmanagedStime = new SYSTEMTIME(triggerInfo.StartTrigger.Periodic.StartTime);
						triggerInfoStruct.startTrigger.value.periodic.startTime = Marshal.AllocHGlobal(Marshal.SizeOf(unmanagedStime));
						Marshal.StructureToPtr(unmanagedStime, triggerInfoStruct.startTrigger.value.periodic.startTime, false);

						break;

					case START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD:
						triggerInfoStruct.startTrigger.value.handheld.handheldEvent = triggerInfo.StartTrigger.Handheld.HandheldEvent;
						triggerInfoStruct.startTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StartTrigger.Handheld.Timeout;

						break;
				}

				triggerInfoStruct.stopTrigger.type = triggerInfo.StopTrigger.Type;

				// As with the start trigger, only the stop-trigger union member named by the type
				// is written; other stop types send just the type value.
				switch (triggerInfo.StopTrigger.Type)
				{
					case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:
						triggerInfoStruct.stopTrigger.value.duration = triggerInfo.StopTrigger.Duration;

						break;

					case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT:
						if (triggerInfo.StopTrigger.GPI.GPIEvent == true)
							triggerInfoStruct.stopTrigger.value.gpi.eventInfo = (byte)1;
						else
							triggerInfoStruct.stopTrigger.value.gpi.eventInfo = (byte)0;

						triggerInfoStruct.stopTrigger.value.gpi.portNumber = (ushort)triggerInfo.StopTrigger.GPI.PortNumber;
						triggerInfoStruct.stopTrigger.value.gpi.timeoutMilliseconds = triggerInfo.StopTrigger.GPI.Timeout;

						break;

					case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:
						triggerInfoStruct.stopTrigger.value.numAttempts.n = triggerInfo.StopTrigger.NumAttempts.N;
						triggerInfoStruct.stopTrigger.value.numAttempts.timeoutMilliseconds = triggerInfo.StopTrigger.NumAttempts.Timeout;

						break;

					case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT:
						triggerInfoStruct.stopTrigger.value.tagObservation.n = triggerInfo.StopTrigger.TagObservation.N;
						triggerInfoStruct.stopTrigger.value.tagObservation.timeoutMilliseconds = triggerInfo.StopTrigger.TagObservation.Timeout;

						break;

					case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT:
						triggerInfoStruct.stopTrigger.value.handheld.handheldEvent = triggerInfo.StopTrigger.Handheld.HandheldEvent;
						triggerInfoStruct.stopTrigger.value.handheld.timeoutMilliseconds = triggerInfo.StopTrigger.Handheld.Timeout;

						break;
				}

				// The report-info block is allocated only when tag event reports are enabled.
				// Otherwise lpTagEventReportInfo keeps the value from the passed struct, which is
				// zero for a new TRIGGER_INFO. Marshal.FreeHGlobal ignores a zero pointer, so
				// callers free this field without checking the flag.
				if (triggerInfo.EnableTagEventReport == true)
				{
					TAG_EVENT_REPORT_INFO tagEventReportInfoStruct = new TAG_EVENT_REPORT_INFO();
					tagEventReportInfoStruct.reportNewTagEvent		  = triggerInfo.TagEventReportInfo.ReportNewTagEvent ;
					tagEventReportInfoStruct.reportTagInvisibleEvent	  = triggerInfo.TagEventReportInfo.ReportTagInvisibleEvent ;
					tagEventReportInfoStruct.reportTagBackToVisibilityEvent = triggerInfo.TagEventReportInfo.ReportTagBackToVisibilityEvent ;

					tagEventReportInfoStruct.newTagEventModeratedTimeoutMilliseconds			= triggerInfo.TagEventReportInfo.NewTagEventModeratedTimeoutMilliseconds ;
					tagEventReportInfoStruct.tagInvisibleEventModeratedTimeoutMilliseconds	= triggerInfo.TagEventReportInfo.TagInvisibleEventModeratedTimeoutMilliseconds ;
					tagEventReportInfoStruct.tagBackToVisibilityModeratedTimeoutMilliseconds	= triggerInfo.TagEventReportInfo.TagBackToVisibilityModeratedTimeoutMilliseconds ;

					triggerInfoStruct.lpTagEventReportInfo = Marshal.AllocHGlobal(Marshal.SizeOf(tagEventReportInfoStruct));
					Marshal.StructureToPtr(tagEventReportInfoStruct, triggerInfoStruct.lpTagEventReportInfo, false);
				}


				// The outer block is written last because StructureToPtr copies the struct's field
				// values as they are at that moment, so every nested pointer must already be set.
				// fDeleteOld is false because the block is newly allocated and holds nothing to
				// release.
				lpTriggerInfo = Marshal.AllocHGlobal(Marshal.SizeOf(triggerInfoStruct));
				Marshal.StructureToPtr(triggerInfoStruct, lpTriggerInfo, false);
			}
		}

		/// <summary>
		/// Helper function to convert Antenna Info parameter that is passed over different functions
		/// </summary>
		/// <param name="antennaInfo">Antenna Info object</param>
		/// <param name="antennaInfoStruct">Unmanaged Antenna Info struct</param>
		/// <param name="lpAntennaInfo">Unamanaged AntennaInfo pointer</param>
		internal static void ConvertAntennaInfoToUnmanagedType([In] AntennaInfo antennaInfo,
															   [In]ANTENNA_INFO antennaInfoStruct,
															   [In, Out] ref IntPtr lpAntennaInfo)
		{
			// Nothing is allocated when either antennaInfo or its AntennaID array is null, and
			// lpAntennaInfo keeps its incoming value. Callers then pass a null antenna pointer to
			// the native function.
			if (antennaInfo != null && antennaInfo.AntennaID != null)
			{
				// Each antenna ID is narrowed to a 2-byte short and copied into a block of
				// UInt16-sized slots. For example, IDs {1, 2, 4} give length 3 and a 6-byte block
				// holding 1, 2, 4.
				short[] ArrAntennaID = new short[antennaInfo.AntennaID.Length];
				antennaInfoStruct.length = (uint)(antennaInfo.AntennaID.Length);
				
				for (int count = 0; count < antennaInfo.AntennaID.Length; count++)
				{
					ArrAntennaID[count] = (short)antennaInfo.AntennaID[count];
				}
				antennaInfoStruct.pAntennaList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.UInt16)) * antennaInfo.AntennaID.Length);
				Marshal.Copy(ArrAntennaID, 0, antennaInfoStruct.pAntennaList, (int)antennaInfoStruct.length);

				// Operation qualifiers go into a separate block of 4-byte ints, one per qualifier.
				// A null qualifier array leaves a zero op-list pointer, which the callers'
				// FreeHGlobal calls treat as nothing to free.
				if (antennaInfo.OperationQualifier != null)
				{
					int[] arrAntennaOpList = new int[antennaInfo.OperationQualifier.Length];
					for (int count = 0; count < antennaInfo.OperationQualifier.Length; count++)
					{
						arrAntennaOpList[count] = (int)antennaInfo.OperationQualifier[count];
					}
					antennaInfoStruct.pAntennaOpList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.UInt32)) * antennaInfo.OperationQualifier.Length);
					Marshal.Copy(arrAntennaOpList, 0, antennaInfoStruct.pAntennaOpList, antennaInfo.OperationQualifier.Length);
				}
				else
				{
					antennaInfoStruct.pAntennaOpList = IntPtr.Zero;
				}

				// The antenna struct is copied out only after both list pointers are set, so the
				// native side and the callers' read-back see the allocated lists.
				lpAntennaInfo = Marshal.AllocHGlobal(Marshal.SizeOf(antennaInfoStruct));
				Marshal.StructureToPtr(antennaInfoStruct, lpAntennaInfo, false);
			}


		}

		/// <summary>
		/// Helper function to convert portal dirrectionality parameter that is passed over different functions
		/// converts managed PortalDirectionalityParams class to unmanaged PORTAL_DIRECTIONALITY_PARAMS struct
		/// </summary>
		/// <param name="portalDirectionalityParams">PortalDirectionalityParams object</param>
		/// <param name="portalDirectionalityParamsStruct">Unmanaged PORTAL_DIRECTIONALITY_PARAMS struct</param>
		/// <param name="lpPortalDirectionalityParams">Unamanaged PORTAL_DIRECTIONALITY_PARAMS pointer</param>
		internal static void CovertPortalDirectionalityParamsIntoUnmanagedType([In] PortalDirectionalityParams portalDirectionalityParams,
																			   [In, Out] ref PORTAL_DIRECTIONALITY_PARAMS portalDirectionalityParamsStruct,
																			   [In, Out] ref IntPtr lpPortalDirectionalityParams)
		{
			// Both the params object and its source list must be non-null; otherwise nothing is
			// allocated and lpPortalDirectionalityParams stays zero, which the caller uses to skip
			// cleanup. Unlike the other helpers, the struct is passed by ref, so the source-list
			// pointer written here stays visible to the caller.
			if (portalDirectionalityParams != null  && portalDirectionalityParams.m_PortalDirectionalitySourceList != null)
			{
                portalDirectionalityParamsStruct.Mode = portalDirectionalityParams.m_portalDirectionalityMode;

				portalDirectionalityParamsStruct.modeControlParam.modeControlParamType = portalDirectionalityParams.ModeControlParams.m_modeControlParamType;

				// The confidence threshold is written only for AIM_CONTROL. For any other control
				// type, only the type is set and the union keeps what the passed struct held.
				if (portalDirectionalityParamsStruct.modeControlParam.modeControlParamType == PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE.AIM_CONTROL)
				{
					portalDirectionalityParamsStruct.modeControlParam.value.aimControlParam.confidenceThreshold = 
						portalDirectionalityParams.ModeControlParams.AIMControlParams.ConfidenceThreshold;
				}



				// The source count is narrowed to ushort for numSources, while the loop below
				// still walks the full managed list.
				int iPDSourceListCount = portalDirectionalityParams.m_PortalDirectionalitySourceList.Count;
				portalDirectionalityParamsStruct.numSources = (ushort)iPDSourceListCount;

				// All sources share one contiguous block of count entries. Entry i is written at
				// the base plus i times the struct size, once that source's own antenna array has
				// been filled.
				IntPtr lpPortalDirectionalitySourceList = Marshal.AllocHGlobal(iPDSourceListCount * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_SOURCE)));
				portalDirectionalityParamsStruct.lpPortalDirectionalitySourceList = lpPortalDirectionalitySourceList;

				for (ushort i = 0; i < portalDirectionalityParams.m_PortalDirectionalitySourceList.Count; i++)
				{
					PortalDirectionalitySource stPortalDirectionalitySource = (PortalDirectionalitySource)portalDirectionalityParams.m_PortalDirectionalitySourceList[i];

					uint iPortalDirectionalityAntennaListCount = (uint)(stPortalDirectionalitySource.m_PortalDirectionalityAntennaList.Count);
					PORTAL_DIRECTIONALITY_SOURCE portalDirectionalitySourceStruct = new PORTAL_DIRECTIONALITY_SOURCE();
					portalDirectionalitySourceStruct.sourceID = stPortalDirectionalitySource.SourceID;
					portalDirectionalitySourceStruct.numAntennas = (ushort)iPortalDirectionalityAntennaListCount;

					// Each source gets its own antenna block. Its pointer is stored in the source
					// struct before that struct is copied into the array, which lets the caller's
					// cleanup read it back and free it.
					IntPtr lpPortalDirectionalityAntennaList = Marshal.AllocHGlobal((int)iPortalDirectionalityAntennaListCount * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_ANTENNA)));
					portalDirectionalitySourceStruct.lpPortalDirectionalityAntennaList = lpPortalDirectionalityAntennaList;


					for (int j = 0; j < (long)iPortalDirectionalityAntennaListCount; j++)
					{
						PortalDirectionalityAntenna stPortalDirectionalityAntenna = (PortalDirectionalityAntenna)stPortalDirectionalitySource.m_PortalDirectionalityAntennaList[j];
						PORTAL_DIRECTIONALITY_ANTENNA sPortalDirectionalityAntennaStruct = new PORTAL_DIRECTIONALITY_ANTENNA();
						sPortalDirectionalityAntennaStruct.antennaID = stPortalDirectionalityAntenna.AntennaID;
						sPortalDirectionalityAntennaStruct.antennaDirection = stPortalDirectionalityAntenna.AntennaDirection;
						
						// Antenna j goes at j struct sizes past the start of its source's block;
						// for example, j = 2 begins two PORTAL_DIRECTIONALITY_ANTENNA sizes in.
						// The offset is computed in 64-bit arithmetic before being wrapped as an
						// IntPtr.
						IntPtr lpTagGrouParamelist = new IntPtr((long)lpPortalDirectionalityAntennaList.ToInt64() + j * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_ANTENNA)));
						Marshal.StructureToPtr(sPortalDirectionalityAntennaStruct, lpTagGrouParamelist, false);

					}

					// The finished source struct, carrying its antenna pointer and count, is
					// copied into slot i of the shared source array.
					IntPtr lpPortalDirectionalitySourceListelist = new IntPtr((long)lpPortalDirectionalitySourceList.ToInt64() + (int)i * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_SOURCE)));
					Marshal.StructureToPtr(portalDirectionalitySourceStruct, lpPortalDirectionalitySourceListelist, false);

				}


				// The outer params struct is copied out last, after numSources and the source-list
				// pointer are set.
				lpPortalDirectionalityParams = Marshal.AllocHGlobal(Marshal.SizeOf(portalDirectionalityParamsStruct));
				Marshal.StructureToPtr(portalDirectionalityParamsStruct, lpPortalDirectionalityParams, false);

			}
		}

		#endregion

		#region  API MethodDefintions - 
		/// <summary>
		/// Converts the post filter, antenna info and trigger info, passes the resulting pointers
		/// and rsvd to RFID_PerformInventory, frees every block it built, and returns the native
		/// result unchanged. A null argument reaches the native call as a null pointer.
		/// </summary>
		internal static RFIDResults PerformInventory([In] System.IntPtr readerHandle, 
													 [In] PostFilter postFilter, 
													 [In] AntennaInfo antennaInfo, 
													 [In] TriggerInfo triggerInfo, 
													 [In] IntPtr rsvd)
		{

			IntPtr lpPostFilter = IntPtr.Zero;
			IntPtr lpAntennaInfo = IntPtr.Zero;
			IntPtr lpTriggerInfo = IntPtr.Zero;

			POST_FILTER postFilterStruct = new POST_FILTER();
			ANTENNA_INFO antennaInfoStruct = new ANTENNA_INFO();
			TRIGGER_INFO triggerInfoStruct = new TRIGGER_INFO(); 
			// The two TAG_PATTERN structs live here and go to the filter helper by ref. This keeps
			// the pattern and mask pointers it allocates reachable for freeing after the native
			// call.
			TAG_PATTERN stTagPatternA = new TAG_PATTERN();
			TAG_PATTERN stTagPatternB = new TAG_PATTERN();

			ConvertPostFilterToPtr(postFilter, ref lpPostFilter, ref postFilterStruct, ref stTagPatternA, ref stTagPatternB);
			// ANTENNA_INFO is passed by value, so the pAntennaList written inside the helper does
			// not come back to antennaInfoStruct; it is read back from lpAntennaInfo.
			ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaInfoStruct, ref lpAntennaInfo);
			if (lpAntennaInfo != IntPtr.Zero)
				antennaInfoStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpAntennaInfo, typeof(ANTENNA_INFO));
			// TRIGGER_INFO is passed by value, so pointers set inside the helper are read back
			// from lpTriggerInfo into triggerInfoStruct here.
			ConvertTriggerInfoToUnmanagedType(triggerInfo, triggerInfoStruct, ref lpTriggerInfo);
			if (lpTriggerInfo != IntPtr.Zero)
				triggerInfoStruct = (TRIGGER_INFO)Marshal.PtrToStructure(lpTriggerInfo, typeof(TRIGGER_INFO));

			// The native call runs while every converted block is still allocated; nothing is
			// freed until it returns.
			RFIDResults result = RFID_PerformInventory(readerHandle, 
													   lpPostFilter, 
													   lpAntennaInfo, 
													   lpTriggerInfo, 
													   rsvd);

			// Freeing mirrors the conditions in ConvertPostFilterToPtr. Pattern B is considered
			// only when the match pattern is not A. A pattern or mask data block is freed only
			// when its bit count is nonzero and its array is present. The RSSI block is freed only
			// when the range filter is in use.
			if(postFilter != null)
			{
				if(postFilter.MatchPattern != MATCH_PATTERN.A)
				{
					if(postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
					{
						Marshal.FreeHGlobal((stTagPatternB).pTagPattern);

					}
					if(postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
					{
						Marshal.FreeHGlobal((stTagPatternB).pTagMask);
					}

					Marshal.FreeHGlobal(postFilterStruct.lpTagPatternB);
				}

				if(postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
				{
					Marshal.FreeHGlobal((stTagPatternA).pTagPattern);
				}
				if(postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
				{
					Marshal.FreeHGlobal((stTagPatternA).pTagMask);
				}
				Marshal.FreeHGlobal(postFilterStruct.lpTagPatternA);

				if (postFilter.UseRSSIRangeFilter)
				{
					Marshal.FreeHGlobal(postFilterStruct.lpRSSIRangeFilter);
				}

				Marshal.FreeHGlobal(lpPostFilter);
			}
			
			// The list pointers come from the struct read back from lpAntennaInfo. A null
			// qualifier array left the op-list pointer at zero, so freeing it does nothing.
			if(antennaInfo != null)
			{						
				Marshal.FreeHGlobal(antennaInfoStruct.pAntennaList);					
				Marshal.FreeHGlobal(antennaInfoStruct.pAntennaOpList);
				Marshal.FreeHGlobal(lpAntennaInfo);
			}

			// The start-time block is freed only for periodic starts, because for other start
			// types that union slot was not set to an allocation.
			if(triggerInfo != null)
			{
				Marshal.FreeHGlobal(triggerInfoStruct.lpTagEventReportInfo);
				if (triggerInfoStruct.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
					Marshal.FreeHGlobal(triggerInfoStruct.startTrigger.value.periodic.startTime);
				Marshal.FreeHGlobal(lpTriggerInfo);
			}

			return result;
			
		}

		/// <summary>
		/// Converts antenna info and a hex tag ID string to unmanaged blocks, starts locationing
		/// through RFID_PerformTagLocationing, frees both blocks, and returns the native result.
		/// </summary>
		internal static RFIDResults PerformTagLocationing([In]  System.IntPtr readerHandle,
														  String tagID,
														  [In] AntennaInfo antennaInfo)
		{
			IntPtr lpAntennaInfo = IntPtr.Zero;
			IntPtr tagIDptr =IntPtr.Zero;
			ANTENNA_INFO antennaInfoStruct = new ANTENNA_INFO();
			ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaInfoStruct, ref lpAntennaInfo);
			if (lpAntennaInfo != IntPtr.Zero)
				antennaInfoStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpAntennaInfo, typeof(ANTENNA_INFO));
			byte[] tagIDarray = null;
			uint tagIDLength = 0;
			// An empty tag ID sends a null pointer with length 0.
			if(tagID != string.Empty)
			{
				// Each loop pass turns four hex characters into two bytes. For example, "1234ABCD"
				// gives a 4-byte array {0x12, 0x34, 0xAB, 0xCD} after two passes. The array holds
				// half the character count while the loop covers only whole four-character groups,
				// so with 6 characters only the first two of three bytes are filled. Non-hex
				// characters make Convert.ToByte throw a FormatException.
				tagIDarray = new byte[tagID.Length /2];
				for(int i=0;i<tagID.Length/4;i++)
				{
					tagIDarray[2*i] =  Convert.ToByte(tagID.Substring(i*4, 2), 16);
					tagIDarray[2*i+1] = Convert.ToByte(tagID.Substring(i*4+2, 2), 16);
				}
				tagIDptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Byte)) * tagIDarray.Length);
				Marshal.Copy(tagIDarray, 0, tagIDptr, tagIDarray.Length);
				tagIDLength = (uint) tagIDarray.Length;

			}
			// The last two native arguments are passed as zero pointers.
			RFIDResults result = RFID_PerformTagLocationing(readerHandle, 
															tagIDptr,
															tagIDLength,
															lpAntennaInfo,
															(IntPtr) 0, 
															(IntPtr) 0);

			if(antennaInfo != null)
			{						
				Marshal.FreeHGlobal(antennaInfoStruct.pAntennaList);					
				Marshal.FreeHGlobal(antennaInfoStruct.pAntennaOpList);
				Marshal.FreeHGlobal(lpAntennaInfo);
			}
			// The tag ID block is freed under the same condition that allocated it.
			if(tagID != string.Empty)
			{
				Marshal.FreeHGlobal(tagIDptr);
			}
			return result;
		}

		/// <summary>
		/// Converts the portal-directionality parameters and trigger info, calls
		/// RFID_PerformPortalDirectionality, frees every nested block, and returns the native
		/// result.
		/// </summary>
		internal static RFIDResults PerformPortalDirectionality([In] System.IntPtr readerHandle,
																[In] PortalDirectionalityParams portalDirectionalityParams,
																[In] TriggerInfo triggerInfo)
		{
            IntPtr lpPortalDirectionalityParams = IntPtr.Zero;
			IntPtr lpTriggerInfo = IntPtr.Zero;

			PORTAL_DIRECTIONALITY_PARAMS portalDirectionalityParamsStruct = new PORTAL_DIRECTIONALITY_PARAMS();
			TRIGGER_INFO triggerInfoStruct = new TRIGGER_INFO(); 
			AllocateTag(readerHandle);

			CovertPortalDirectionalityParamsIntoUnmanagedType(portalDirectionalityParams, ref portalDirectionalityParamsStruct, ref lpPortalDirectionalityParams);
			ConvertTriggerInfoToUnmanagedType(triggerInfo, triggerInfoStruct, ref lpTriggerInfo);
			if (lpTriggerInfo != IntPtr.Zero)
				triggerInfoStruct = (TRIGGER_INFO)Marshal.PtrToStructure(lpTriggerInfo, typeof(TRIGGER_INFO));

			// The native blocks built above are freed in this method after the call
			// returns.
			RFIDResults result = RFID_PerformPortalDirectionality(readerHandle,
													 lpPortalDirectionalityParams,
													 lpTriggerInfo,
													 (IntPtr)0,
													 (IntPtr)0);
			// A nonzero params pointer shows the helper ran with a non-null source list. Each
			// source struct is read back from the shared array to recover its antenna-list
			// pointer. The antenna blocks are freed first, then the source array, then the outer
			// block, so no pointer is read from memory already released.
			if (lpPortalDirectionalityParams != IntPtr.Zero)
			{
				for (int i = 0; i < portalDirectionalityParams.m_PortalDirectionalitySourceList.Count; i++)
				{
					// The read offset uses the same i times struct size layout the helper used
					// when writing the entry.
					PORTAL_DIRECTIONALITY_SOURCE portalDirectionalitySourceStruct = (PORTAL_DIRECTIONALITY_SOURCE)Marshal.PtrToStructure(new IntPtr(portalDirectionalityParamsStruct.lpPortalDirectionalitySourceList.ToInt64() + i * Marshal.SizeOf(typeof(PORTAL_DIRECTIONALITY_SOURCE))), typeof(PORTAL_DIRECTIONALITY_SOURCE));
					Marshal.FreeHGlobal(portalDirectionalitySourceStruct.lpPortalDirectionalityAntennaList);
				}
				Marshal.FreeHGlobal(portalDirectionalityParamsStruct.lpPortalDirectionalitySourceList);
				Marshal.FreeHGlobal(lpPortalDirectionalityParams);
			}

			// Trigger cleanup is keyed on the pointer rather than on triggerInfo. This gives the
			// same result, because the helper allocates only when triggerInfo is non-null.
			if (lpTriggerInfo != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(triggerInfoStruct.lpTagEventReportInfo);
				if (triggerInfoStruct.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
					Marshal.FreeHGlobal(triggerInfoStruct.startTrigger.value.periodic.startTime);
				Marshal.FreeHGlobal(lpTriggerInfo);
			}

			return result;
		}

		/// <summary>
		/// Passes the handle straight to the native stop call and returns its result.
		/// </summary>
		internal static RFIDResults StopPortalDirectionality([In] System.IntPtr readerHandle)
		{
			return RFID_StopPortalDirectionality(readerHandle);
		}

        /// <summary>
        /// Works like PerformInventory without a post filter. It converts antenna and trigger info,
        /// passes them with rsvd to RFID_PerformNXPEASScan, frees the blocks, and returns the
        /// native result.
        /// </summary>
        internal static RFIDResults PerformNXPEASScan([In] System.IntPtr readerHandle,
                                                     [In] AntennaInfo antennaInfo,
                                                     [In] TriggerInfo triggerInfo,
                                                      [In] IntPtr rsvd)
    	{
    		IntPtr lpAntennaInfo = IntPtr.Zero;
    		IntPtr lpTriggerInfo = IntPtr.Zero;		
            
    		ANTENNA_INFO antennaInfoStruct = new ANTENNA_INFO();
    		TRIGGER_INFO triggerInfoStruct = new TRIGGER_INFO(); 

    		// Both helpers run before either struct is read back; each read-back checks only its
    		// own pointer.
    		ConvertAntennaInfoToUnmanagedType(antennaInfo, antennaInfoStruct, ref lpAntennaInfo);
            ConvertTriggerInfoToUnmanagedType(triggerInfo, triggerInfoStruct, ref lpTriggerInfo);
            if (lpAntennaInfo != IntPtr.Zero)
                antennaInfoStruct = (ANTENNA_INFO)Marshal.PtrToStructure(lpAntennaInfo, typeof(ANTENNA_INFO));
            if (lpTriggerInfo != IntPtr.Zero)
                triggerInfoStruct = (TRIGGER_INFO)Marshal.PtrToStructure(lpTriggerInfo, typeof(TRIGGER_INFO));

    		RFIDResults result = RFID_PerformNXPEASScan(readerHandle,
    													 lpAntennaInfo,
    													 lpTriggerInfo,
                                                         rsvd);
		    	
    		if(antennaInfo != null)
    		{						
    			Marshal.FreeHGlobal(antennaInfoStruct.pAntennaList);					
    			Marshal.FreeHGlobal(lpAntennaInfo);
    		}

            // This free sits outside the null check. When antennaInfo is null the struct is still
            // the fresh one with a zero op-list pointer, so FreeHGlobal does nothing.
            Marshal.FreeHGlobal(antennaInfoStruct.pAntennaOpList);

            if (triggerInfo != null)
            {
                Marshal.FreeHGlobal(triggerInfoStruct.lpTagEventReportInfo);
                if (triggerInfoStruct.startTrigger.type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
                    Marshal.FreeHGlobal(triggerInfoStruct.startTrigger.value.periodic.startTime);
                Marshal.FreeHGlobal(lpTriggerInfo);
            }

    		return result;
    	}

		/// <summary>
		/// Passes the handle straight to the native stop call for tag locationing.
		/// </summary>
		internal static RFIDResults StopTagLocationing([In] System.IntPtr readerHandle)
		{
			return RFID_StopTagLocationing(readerHandle);
		}

        /// <summary>
        /// Passes the handle straight to the native stop call for the EAS scan.
        /// </summary>
        internal static RFIDResults StopNXPEASScan([In] System.IntPtr readerHandle)
    	{
     		return RFID_StopNXPEASScan(readerHandle);
    	}

		/// <summary>
		/// Fills the caller-owned TAG_PATTERN and POST_FILTER structs through ref parameters and
		/// writes the POST_FILTER into a new block whose address is returned in lpPostFilter. A
		/// null filter allocates nothing, and lpPostFilter keeps its incoming value.
		/// </summary>
		private static void ConvertPostFilterToPtr( [In] PostFilter postFilter,
												   ref IntPtr lpPostFilter,
												   [In, Out ]ref POST_FILTER postFilterStruct,
												   [In,Out]ref   TAG_PATTERN tagPatternA,
												   [In, Out]ref  TAG_PATTERN tagPatternB)
		{
			if(postFilter != null)
			{
				// Pattern A's header fields are written whether or not pattern data is present,
				// but the struct is copied to unmanaged memory only when there is pattern data.
				tagPatternA.memoryBank = postFilter.TagPatternA.MemoryBank;
				tagPatternA.bitOffset = (ushort)postFilter.TagPatternA.BitOffset;
				tagPatternA.tagPatternBitCount = (ushort)postFilter.TagPatternA.TagPatternBitCount;
                
				if(postFilter.TagPatternA.TagPatternBitCount != 0 && postFilter.TagPatternA.TagPattern != null)
				{	
					byte[] TagPattern = new byte[postFilter.TagPatternA.TagPattern.Length];
					postFilter.TagPatternA.TagPattern.CopyTo(TagPattern, 0);
					tagPatternA.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Byte)) * (int)postFilter.TagPatternA.TagPatternBitCount);

                    //Copy only (filter BitCount + 7) / 8 bytes
					Marshal.Copy(TagPattern, 0, tagPatternA.pTagPattern, (tagPatternA.tagPatternBitCount + 7) / 8);

					// A mask is built only inside the pattern branch. Its copy length is the bit
					// count rounded up to bytes; for example, 12 mask bits copy (12 + 7) / 8 = 2
					// bytes.
					if(postFilter.TagPatternA.TagMaskBitCount != 0 && postFilter.TagPatternA.TagMask != null)
					{
						tagPatternA.tagMaskBitCount = (ushort)postFilter.TagPatternA.TagMaskBitCount;
						byte[] TagMask = new byte[postFilter.TagPatternA.TagMask.Length];
						postFilter.TagPatternA.TagMask.CopyTo(TagMask, 0);
						tagPatternA.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Byte)) * (int)(postFilter.TagPatternA.TagMaskBitCount + 7)/8);
                        //Copy only (filter MaskBitCount + 7) / 8 bytes
						Marshal.Copy(TagMask, 0, tagPatternA.pTagMask, (tagPatternA.tagMaskBitCount + 7)/8);
					}

					// The pattern struct is copied into its own block only after its pattern and
					// mask pointers are set.
					postFilterStruct.lpTagPatternA = Marshal.AllocHGlobal(Marshal.SizeOf(tagPatternA));
					Marshal.StructureToPtr(tagPatternA, postFilterStruct.lpTagPatternA, false);
				}
				else
				{
					// With no pattern A data, the filter carries a null pattern A pointer; the
					// caller's free of this zero field then does nothing.
					postFilterStruct.lpTagPatternA = IntPtr.Zero;
				}

				// When the match pattern is A, pattern B is not built, and lpTagPatternB keeps the
				// zero the caller's new POST_FILTER started with.
				if(postFilter.MatchPattern != MATCH_PATTERN.A)
				{
					tagPatternB.memoryBank = postFilter.TagPatternB.MemoryBank;
					tagPatternB.bitOffset = (ushort)postFilter.TagPatternB.BitOffset;
					tagPatternB.tagPatternBitCount = (ushort)postFilter.TagPatternB.TagPatternBitCount;
					if(postFilter.TagPatternB.TagPatternBitCount != 0 && postFilter.TagPatternB.TagPattern != null)
					{	
						byte[] TagPattern = new byte[postFilter.TagPatternB.TagPattern.Length];
						postFilter.TagPatternB.TagPattern.CopyTo(TagPattern, 0);
						tagPatternB.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Byte)) * (int)(postFilter.TagPatternB.TagPatternBitCount + 7)/8);
						//Copy only (filter BitCount + 7) / 8 bytes
						Marshal.Copy(TagPattern, 0, tagPatternB.pTagPattern, (tagPatternB.tagPatternBitCount + 7)/8);

						// Pattern B's mask bit count is recorded once pattern data exists, before
						// the mask array itself is checked.
						tagPatternB.tagMaskBitCount = (ushort)postFilter.TagPatternB.TagMaskBitCount;
						if(postFilter.TagPatternB.TagMaskBitCount != 0 && postFilter.TagPatternB.TagMask != null)
						{
							byte[] TagMask = new byte[postFilter.TagPatternB.TagMask.Length];
							postFilter.TagPatternB.TagMask.CopyTo(TagMask, 0);
							tagPatternB.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Byte)) * (int)(postFilter.TagPatternB.TagMaskBitCount + 7)/8);
							//Copy only (filter MaskBitCount + 7) / 8 bytes
							Marshal.Copy(TagMask, 0, tagPatternB.pTagMask, (tagPatternB.tagMaskBitCount + 7)/8);
						}

						postFilterStruct.lpTagPatternB = Marshal.AllocHGlobal(Marshal.SizeOf(tagPatternB));
						Marshal.StructureToPtr(tagPatternB, postFilterStruct.lpTagPatternB, false);
					}
					else
					{
						postFilterStruct.lpTagPatternB = IntPtr.Zero;
					}
				}


				// The numeric value of MatchPattern is carried over unchanged into the native
				// FILTER_MATCH_PATTERN enum.
				postFilterStruct.matchPattern = (FILTER_MATCH_PATTERN)postFilter.MatchPattern;

				// The RSSI range struct gets its own block only when the range filter is enabled;
				// otherwise lpRSSIRangeFilter stays zero.
				if (postFilter.UseRSSIRangeFilter)
				{
					RSSI_RANGE_FILTER rssiRangeFilterStruct = new RSSI_RANGE_FILTER();
					rssiRangeFilterStruct.matchRange = postFilter.RssiRangeFilter.MatchRange;
					rssiRangeFilterStruct.peakRSSILowerLimit = postFilter.RssiRangeFilter.PeakRSSILowerLimit;
					rssiRangeFilterStruct.peakRSSIUpperLimit = postFilter.RssiRangeFilter.PeakRSSIUpperLimit;
					postFilterStruct.lpRSSIRangeFilter = Marshal.AllocHGlobal(Marshal.SizeOf(rssiRangeFilterStruct));
					Marshal.StructureToPtr(rssiRangeFilterStruct, postFilterStruct.lpRSSIRangeFilter, false);
				}

				// The POST_FILTER is copied out last, after all sub-pointers and the match pattern
				// are set.
				lpPostFilter = Marshal.AllocHGlobal(Marshal.SizeOf(postFilterStruct));
				Marshal.StructureToPtr(postFilterStruct, lpPostFilter, false);
			}
		}

		/// <summary>
		/// Forwards the event type and handle stored in the EventInfo to the native registration
		/// call.
		/// </summary>
		internal static RFIDResults RegisterEventNotification([In] System.IntPtr readerHandle, 
															  Events.EventInfo eventInfo)
		{

			return RFID_RegisterEventNotification(readerHandle , eventInfo.m_eEventType , eventInfo.m_hEventHandle);
		}

		internal static RFIDResults ResetConfigToFactoryDefaults([In] System.IntPtr readerHandle)
		{
			return RFID_ResetConfigToFactoryDefaults(readerHandle);
		}

		internal static RFIDResults Restart([In] System.IntPtr readerHandleManagementHandle)
		{
			return RFID_Restart(readerHandleManagementHandle);
		}

		/// <summary>
		/// Reads the native settings into a zeroed struct and copies each field onto the managed
		/// object, even when the result is not success. The byte flags map to true only when equal
		/// to 1, so a stored 2 would read back as false.
		/// </summary>
		internal static RFIDResults GetTagStorageSettings([In] System.IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
		{
			RFIDResults result = RFIDResults.RFID_API_SUCCESS;
			TAG_STORAGE_SETTINGS tagStorageSettingsStruct = new TAG_STORAGE_SETTINGS();
			result = RFID_GetTagStorageSettings(readerHandle , ref tagStorageSettingsStruct);

			tagStorageSettings.MaxSizeMemoryBank = tagStorageSettingsStruct.maxMemoryBankByteCount ;
			tagStorageSettings.MaxTagCount = tagStorageSettingsStruct.maxTagCount;
			tagStorageSettings.MaxTagIDLength = tagStorageSettingsStruct.maxTagIDByteCount ;
			tagStorageSettings.TagFields = (TAG_FIELD)tagStorageSettingsStruct.tagFields ;
			tagStorageSettings.EnableAccessReports = (tagStorageSettingsStruct.enableAccessReports == (Byte)1) ? true : false;
			tagStorageSettings.DiscardTagsOnInventoryStop = (tagStorageSettingsStruct.discardTagsOnInventoryStop == (Byte)1) ? true : false;
			return result;
		}

		/// <summary>
		/// Writes the managed settings into a fresh native struct. TagFields is narrowed to ushort
		/// and each bool becomes 1 or 0, the values the getter reads back as true or false.
		/// </summary>
		internal static RFIDResults SetTagStorageSettings([In] System.IntPtr readerHandle,TagStorageSettings tagStorageSettings)
		{
			TAG_STORAGE_SETTINGS NativetagStorageSettingsStruct = new TAG_STORAGE_SETTINGS();
			NativetagStorageSettingsStruct.maxMemoryBankByteCount 		=  tagStorageSettings.MaxSizeMemoryBank;
			NativetagStorageSettingsStruct.maxTagCount					=  tagStorageSettings.MaxTagCount;
			NativetagStorageSettingsStruct.maxTagIDByteCount			= tagStorageSettings.MaxTagIDLength ;
			NativetagStorageSettingsStruct.tagFields					= (ushort)tagStorageSettings.TagFields ;
			NativetagStorageSettingsStruct.enableAccessReports			= tagStorageSettings.EnableAccessReports == true ? (Byte)1 : (Byte)0 ;
			NativetagStorageSettingsStruct.discardTagsOnInventoryStop	= (tagStorageSettings.DiscardTagsOnInventoryStop == true ? (Byte)1 : (Byte)0);
			
			return RFID_SetTagStorageSettings(readerHandle, ref NativetagStorageSettingsStruct);
		}

		/// <summary>
		/// Sends the receive-sensitivity, transmit-power and transmit-frequency indices from the
		/// config for the given antenna.
		/// </summary>
		internal static RFIDResults  SetAntennaConfig([In] System.IntPtr readerHandle, 
													  [In] ushort antennaID, 
													  [In] Antennas.Config antennaConfig)
		{
			return RFID_SetAntennaConfig(readerHandle, 
										 antennaID, 
										 antennaConfig.ReceiveSensitivityIndex, 
										 antennaConfig.TransmitPowerIndex, 
										 antennaConfig.TransmitFrequencyIndex);
		}
	
		/// <summary>
		/// Passes the handle and antenna mode straight to the native call.
		/// </summary>
		internal static RFIDResults SetAntennaMode([In] System.IntPtr readerHandleManagementHandle, 
			[In] Symbol.RFID3.ANTENNA_MODE antennaMode)
		{
			return RFID_SetAntennaMode(readerHandleManagementHandle, antennaMode);
		}

		/// <summary>
		/// Passes the port number and state byte straight to the native call.
		/// </summary>
		internal static RFIDResults SetGPOState([In] System.IntPtr readerHandle,
												[In] uint portNumber,
												[In] byte gpoState)
		{
			return RFID_SetGPOState(readerHandle, portNumber, gpoState);
		}

		/// <summary>
		/// The duty-cycle index goes to the native call with a zero pointer as its third argument.
		/// </summary>
		internal static RFIDResults SetDutyCycle([In] System.IntPtr m_hReaderHandle, 
												 UInt16 dutyCycleIndex)
		{
			return RFID_SetDutyCycle(m_hReaderHandle, dutyCycleIndex, System.IntPtr.Zero);
		}

		/// <summary>
		/// The native call writes the current index back through the ref parameter; the third
		/// argument is a zero pointer.
		/// </summary>
		internal static RFIDResults GetDutyCycle([In] System.IntPtr m_hReaderHandle, 
												 ref UInt16 dutyCycleIndex )
		{
			return RFID_GetDutyCycle(m_hReaderHandle, ref dutyCycleIndex, System.IntPtr.Zero);
		}

        internal static RFIDResults SetRadioPowerState([In] System.IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
        {
            // Every state except OFF turns the radio on.
            bool mode = true;
            if (powerState == RADIO_POWER_STATE.OFF)
                mode = false;

            return RFID_SetRadioPowerState(m_hReaderHandle, mode);
        }

		/// <summary>
		/// Sends the RF mode's table index and Tari value for the given antenna.
		/// </summary>
		internal static RFIDResults SetRFMode([In] System.IntPtr readerHandle, 
											  [In] ushort antennaID, 
											  [In] Antennas.RFMode pRFMode)
		{
			return RFID_SetRFMode(readerHandle, antennaID, pRFMode.TableIndex, pRFMode.Tari);
		}
		#endregion
	}
}
