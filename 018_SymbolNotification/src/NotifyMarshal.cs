/*
 * Declares the native layouts and return codes of the notification driver API, and wraps each
 * driver entry point in a static method that turns a non-success code into an exception. Device
 * lists the driver's objects through FindFirst, FindNext and FindClose, which must be called in
 * that order with the handle FindFirst returns. LED, Beeper, Vibrator and NotifyObject then read
 * and write each object's settings and state by its index, and Version asks for the driver
 * version. Every request structure starts with a STRUCT_INFO header that the caller fills before
 * the call. Cycle settings don't cross the boundary as a struct: they are copied field by field
 * through a zeroed unmanaged buffer, choosing the fields by the object type.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Notification
{
	/// <summary>
	/// A two-word header at the start of every request structure. The callers here set dwAllocated
	/// to their buffer size and seed dwUsed with 8, the header's own size; SetCycleInfo instead
	/// writes the number of bytes it filled.
	/// </summary>
	[ StructLayout( LayoutKind.Sequential )]
		struct STRUCT_INFO
	{
		public uint		dwAllocated;		// how much caller allocated.
		public uint		dwUsed;				// how much we filled in.
	};

	/// <summary>
	/// Driver return codes. The externs return uint, and casting a code such as 0xA0000001 to this
	/// int-based enum wraps it to the matching negative member; any other code stays an unnamed
	/// value and shows up only as a number in exception messages.
	/// </summary>
	enum NotifyResults : int
	{
		E_NTFY_SUCCESS			= 0x00,
		E_NTFY_NOMOREITEMS		= unchecked((int)0xA0000001),
		E_NTFY_NULLPTR			= unchecked((int)0xA0000004),
		E_NTFY_NOTENOGHMEMORY	= unchecked((int)0xA0000005),
		E_NTFY_BADINDEX			= unchecked((int)0xA0000006),
		E_NTFY_STRUCTINFO		= unchecked((int)0xA0000007),
		E_NTFY_MISSINGFIELD		= unchecked((int)0xA0000008),
	}

	/// <summary>
	/// The state of the indicator
	/// </summary>
	public enum NotifyState : int
		{
		/// <summary>
		/// Turn it off.
		/// </summary>
		OFF = 0,
		/// <summary>
		/// Turn it on.
		/// </summary>
		ON = 1,
		/// <summary>
		/// Cycle it.
		/// </summary>
		CYCLE = 2,
		/// <summary>
		/// Unknown State.
		/// </summary>
		UNKNOWN = -1
	}

	/// <summary>
	/// Notification type
	/// </summary>
	public enum NotifyType : int
	{
		/// <summary>
		/// LED
		/// </summary>
		LED     = 0,
		/// <summary>
		/// BEEPER
		/// </summary>
		BEEPER  = 1,
		/// <summary>
		/// VIBRATOR
		/// </summary>
		VIBRATOR= 2,
		/// <summary>
		/// Unknown
		/// </summary>
		UNKNOWN = -1
	};

    /// <summary>
    /// Structure to hold FindInfo from the driver.
    /// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Auto)] internal struct NOTIFY_FINDINFO
	{
		public STRUCT_INFO	StructInfo;						
		/// <summary>
		/// The name is an inline 260-character field, so the struct has a fixed size and
		/// Marshal.SizeOf yields the dwAllocated value that Device sets before each find call.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string		szObjectName;
		public uint			dwObjectType;
		public uint			dwObjectIndex;
	};
	
	[StructLayout( LayoutKind.Sequential )] internal struct NOTIFY_VERSION_INFO
	{
		public STRUCT_INFO	StructInfo;						// on the way in, tell us how much is allocated
		public uint			dwCAPIVersion;
	};

	[StructLayout( LayoutKind.Sequential )] internal struct LED_SPECIFIC
	{
		public uint		dwOnDuration;
		public uint		dwOffDuration;
		public uint		dwCount;
	};

	[StructLayout( LayoutKind.Sequential )] internal struct BEEPER_SPECIFIC
	{
		public uint		dwFrequency;
		public uint		dwVolume;
		public uint		dwDuration;
	};

	[StructLayout( LayoutKind.Sequential )]	internal struct VIBRATOR_SPECIFIC
	{
		public uint		dwDuration;
	};

	/// <summary>
	/// A union of the per-type settings. Every member starts at offset 0, so LED_SPECIFIC and
	/// BEEPER_SPECIFIC share the same three words and VIBRATOR_SPECIFIC overlays the first one.
	/// Setting a beeper frequency therefore changes the LED on-duration in the same value, and only
	/// the member matching dwObjectType has meaning.
	/// </summary>
	[StructLayout( LayoutKind.Explicit )] internal struct OBJECT_TYPE_SPECIFIC
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		[FieldOffset(0)] public uint		dwUntyped;
		[FieldOffset(0)] public LED_SPECIFIC LedSpecific;
		[FieldOffset(0)] public BEEPER_SPECIFIC BeeperSpecific;
		[FieldOffset(0)] public VIBRATOR_SPECIFIC VibratorSpecific;
	};

	/// <summary>
	/// This struct is never handed to the driver directly; GetCycleInfo and SetCycleInfo copy it by
	/// hand to and from a byte buffer, so a field added here must be added to both copies.
	/// </summary>
	[StructLayout( LayoutKind.Sequential )] internal struct CYCLE_INFO
	{
		public STRUCT_INFO	StructInfo;						// on the way in, tell us who and how much
		public uint			dwObjectType;					// LED = 0, Beeper = 1, Vibrator = 2
		public OBJECT_TYPE_SPECIFIC	ObjectTypeSpecific;	// object specific type.
	};

	internal class NotifyMarshal
	{
		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_FindFirst(
			ref NOTIFY_FINDINFO	lpFindInfo,
			ref IntPtr			lpFindHandle );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_FindNext(
			ref NOTIFY_FINDINFO	lpFindInfo,
			IntPtr				lpFindHandle );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_FindClose(
			IntPtr			lpFindHandle );

		/// <summary>
		/// Takes a raw pointer rather than ref CYCLE_INFO, so the callers build the buffer
		/// themselves with explicit offsets.
		/// </summary>
		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_GetCycleInfo(
			uint			dwIndex,
			IntPtr			lpCycleInfo );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_SetCycleInfo(
			uint			dwIndex,
			IntPtr			lpCycleInfo );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_GetState(
			uint			dwIndex,
			ref uint		dwState );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_SetState(
			uint			dwIndex,
			uint			dwState );

		[DllImport ("NTFYAPI32.dll")]
		static extern uint NOTIFY_GetVersion(
			ref NOTIFY_VERSION_INFO		lpNotifyVersionInfo );

		/// <summary>
		/// Fills lpFindInfo with the first object and lpFindHandle with the handle that FindNext
		/// and FindClose need. A failure of the call itself, such as a missing library, is
		/// rewrapped with the entry name, and any non-success code throws; Device catches both and
		/// keeps its device list empty.
		/// </summary>
		public static void FindFirst( ref NOTIFY_FINDINFO lpFindInfo, ref IntPtr lpFindHandle)
		{
			NotifyResults results;

			try
			{
				results = (NotifyResults)NOTIFY_FindFirst( ref lpFindInfo, ref lpFindHandle );
			}
			catch (Exception ex)
			{
				throw new Exception("NOTIFY_FindFirst failed: " + ex.Message );
			}

			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_FindFirst failed: " + results );
			}
		}
		
		/// <summary>
		/// Returns true when another object was read into lpFindInfo and false when the driver
		/// reports no more items; any other code throws. Device resets and re-seeds the header
		/// before each call.
		/// </summary>
		public static bool FindNext(ref NOTIFY_FINDINFO lpFindInfo, IntPtr lpFindHandle)
		{
			NotifyResults results;
		
			try
			{
				results = (NotifyResults)NOTIFY_FindNext( ref lpFindInfo, lpFindHandle );
			}
			catch (Exception ex)
			{
				throw new Exception("NOTIFY_FindNext failed: " + ex.Message );
			}

			if (results == NotifyResults.E_NTFY_NOMOREITEMS)
			{
				return false;
			}
			if (results == NotifyResults.E_NTFY_SUCCESS)
			{
				return true;
			}
			else
			{
				throw new Exception("NOTIFY_FindNext failed: " + results );
			}
		}

		/// <summary>
		/// Unlike the other find wrappers, this one lets an exception from the call itself
		/// propagate unwrapped.
		/// </summary>
		public static void FindClose( IntPtr lpFindHandle )
		{
			NotifyResults results = (NotifyResults)NOTIFY_FindClose( lpFindHandle );
			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_FindClose failed: " + results );
			}
		}

		/// <summary>
		/// Fills cycleInfo from the driver for object nIndex. The 92-byte buffer is zeroed, then
		/// its header gets dwAllocated 92 at offset 0 and dwUsed 8 at offset 4.
		/// </summary>
		public static void GetCycleInfo( int nIndex, ref CYCLE_INFO cycleInfo)
		{
			IntPtr lpCycleInfo = Marshal.AllocHGlobal(92);
            int i;
            for (i = 0; i < 92; i++)
            {
                Marshal.WriteByte(lpCycleInfo, i, (byte)0);
            }
			Marshal.WriteInt32(lpCycleInfo, 0, 92);
			Marshal.WriteInt32(lpCycleInfo, 4, 8);

			NotifyResults results;
			try
			{
				results = (NotifyResults)NOTIFY_GetCycleInfo( (uint)nIndex, lpCycleInfo );
			}
			catch (Exception ex)
			{
                Marshal.FreeHGlobal(lpCycleInfo);
				throw new Exception("NOTIFY_GetCycleInfo failed: " + ex.Message );
			}

			// On a failure code the buffer is released here before throwing, because the copy-out
			// and the final free below are skipped.
			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				Marshal.FreeHGlobal(lpCycleInfo);
					throw new Exception("NOTIFY_GetCycleInfo failed: " + results );
			}

			// Fields are read in the driver's order: the header at offsets 0 and 4, the object
			// type at 8, and the type's settings from 12. Each read advances ndx by the 4-byte
			// size of a uint.
			int ndx = 0;

			cycleInfo.StructInfo.dwAllocated = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);		ndx+=Marshal.SizeOf(cycleInfo.StructInfo.dwAllocated);
			cycleInfo.StructInfo.dwUsed = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);				ndx+=Marshal.SizeOf(cycleInfo.StructInfo.dwUsed);
			cycleInfo.dwObjectType = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);					ndx+=Marshal.SizeOf(cycleInfo.dwObjectType);

			// The type comes from the driver's reply, which overwrites cycleInfo.dwObjectType; for
			// an LED the reads land on offsets 12, 16 and 20. If the type matches none of the
			// three, the union keeps its earlier contents.
			if (cycleInfo.dwObjectType == (int)NotifyType.LED)
			{
				cycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration);
				cycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration);
				cycleInfo.ObjectTypeSpecific.LedSpecific.dwCount = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);		ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwCount);
			}
			else if (cycleInfo.dwObjectType == (int)NotifyType.BEEPER)
			{
				cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency = (uint)Marshal.ReadInt32(lpCycleInfo,ndx); ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency);
				cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume);
				cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration);
			}
			else if (cycleInfo.dwObjectType == (int)NotifyType.VIBRATOR)
			{
				cycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration = (uint)Marshal.ReadInt32(lpCycleInfo,ndx);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration);
			}

			Marshal.FreeHGlobal(lpCycleInfo);
		}

		/// <summary>
		/// Sends cycleInfo to object nIndex, using the same buffer layout that GetCycleInfo reads.
		/// dwUsed is written last, once the number of filled bytes is known.
		/// </summary>
		public static void SetCycleInfo( int nIndex, ref CYCLE_INFO cycleInfo)
		{
			int ndx = 0;
			
			// Allocate and setup the memory to go into the driver.
			IntPtr lpCycleInfo = Marshal.AllocHGlobal(92);
            int i;
            for (i = 0; i < 92; i++)
            {
                Marshal.WriteByte(lpCycleInfo, i, (byte)0);
            }
			// Writes dwAllocated and skips the dwUsed slot, which leaves ndx at 8 for the object
			// type.
			Marshal.WriteInt32(lpCycleInfo, ndx, 92);		ndx+=8;

			Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.dwObjectType);	ndx+=Marshal.SizeOf(cycleInfo.dwObjectType);
			// Only the settings for the stored type are written, so the other union views never
			// reach the driver.
			if (cycleInfo.dwObjectType == (int)NotifyType.LED)
			{
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwOnDuration);
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwOffDuration);
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.LedSpecific.dwCount);		ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.LedSpecific.dwCount);
			}
			else if (cycleInfo.dwObjectType == (int)NotifyType.BEEPER)
			{
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwFrequency);
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwVolume);
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.BeeperSpecific.dwDuration);
			}
			else if (cycleInfo.dwObjectType == (int)NotifyType.VIBRATOR)
			{
				Marshal.WriteInt32(lpCycleInfo, ndx, (int)cycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration);	ndx+=Marshal.SizeOf(cycleInfo.ObjectTypeSpecific.VibratorSpecific.dwDuration);
			}
			// dwUsed becomes the end offset: 24 for an LED or beeper (12 + 3 × 4), 16 for a
			// vibrator (12 + 4), and 12 for any other type.
			Marshal.WriteInt32(lpCycleInfo, 4, ndx);						
			NotifyResults results;
			try
			{
				results = (NotifyResults)NOTIFY_SetCycleInfo( (uint)nIndex, lpCycleInfo );
			}
			catch (Exception ex)
			{
				throw new Exception("NOTIFY_SetCycleInfo failed: " + ex.Message );
			}
			finally
			{
				// The buffer is freed whether the call returned or threw, and the result code is
				// checked only after that.
				Marshal.FreeHGlobal(lpCycleInfo);
			}

			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_SetCycleInfo failed: " + results );
			}
		}

		public static NotifyState GetState( int nIndex )
		{
			// If the driver leaves this seed untouched on success, the cast below yields -1, which
			// is NotifyState.UNKNOWN. Codes outside the enum are returned as unnamed values and
			// are not rejected.
			uint state = 0xFFFFFFFF;
			NotifyResults results = (NotifyResults)NOTIFY_GetState( (uint)nIndex, ref state );
			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_GetState failed: " + results );
			}
			return (NotifyState)state;
		}
		
		public static void SetState( int nIndex, NotifyState eState )
		{
			// The enum is cast to uint, so UNKNOWN (-1) is sent as 0xFFFFFFFF.
			NotifyResults results = (NotifyResults)NOTIFY_SetState( (uint)nIndex, (uint)eState );
			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_SetState failed: " + results );
			}
		}

		public static string GetVersion()
		{
			NOTIFY_VERSION_INFO versionInfo = new NOTIFY_VERSION_INFO();
			// dwAllocated is the managed size of the whole struct, 12 bytes (an 8-byte header plus
			// one uint), while dwUsed covers only the header.
			versionInfo.StructInfo.dwAllocated = (uint)Marshal.SizeOf(typeof(NOTIFY_VERSION_INFO));
			versionInfo.StructInfo.dwUsed      = (uint)Marshal.SizeOf(typeof(UInt32))*2;

			NotifyResults results;
			try
			{
				results = (NotifyResults)NOTIFY_GetVersion( ref versionInfo );
			}
			catch (Exception ex)
			{
				throw new Exception("NOTIFY_GetVersion failed: " + ex.Message );
			}

			if (results != NotifyResults.E_NTFY_SUCCESS )
			{
				throw new Exception("NOTIFY_GetVersion failed: " + results );
			}

			uint version = versionInfo.dwCAPIVersion;
			// The high 16 bits are the major number and the low 16 bits the minor, so 0x00020005
			// gives "2.5".
			short major = (short)((version >> 16) & 0xFFFF);
			short minor = (short)(version & 0xFFFF);

			return major.ToString() + "." + minor.ToString();
		}
	}
}
