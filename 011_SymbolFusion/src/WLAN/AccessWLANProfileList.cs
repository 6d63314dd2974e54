using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_WLANProfileList/FINTRF_CopyProfileList equivalent struct.
	/// </summary>
	class AccessWLANProfileList
	{
		// Maximum number of profiles
		private const int MAX_PROFILE_COUNT = 64;

		/// <summary>
		/// Number of valid profiles. Only the first numProfiles slots of WLANProfile are filled by
		/// UnmarshalFrom.
		/// </summary>
		internal UInt32 numProfiles;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_PROFILE_COUNT)]
		internal FINTRF_WLANProfile[] WLANProfile;

		/// <summary>
		/// Arrays aren't initialized in the CTOR. Use this CTOR to ensure
		/// the correct array initialization.
		/// </summary>
		internal AccessWLANProfileList()
		{
			numProfiles = 0;
			// Always MAX_PROFILE_COUNT entries, so the array matches the fixed native layout and
			// covers every index up to the maximum count.
			WLANProfile = new FINTRF_WLANProfile[MAX_PROFILE_COUNT];
		}

		// Property implementations

		internal int StructSize
		{
			get
			{
				// The count header followed by a fixed block of 64 profiles. The driver writes
				// into this full size, whatever number of profiles it reports.
				return (4 + (Marshal.SizeOf(typeof(FINTRF_WLANProfile)) * MAX_PROFILE_COUNT));
			}
		}

		// Methods		

		internal IntPtr AllocMarshalPtr()
		{
			IntPtr structPtr = IntPtr.Zero;

			if (this.StructSize > 0)
			{
				// The caller owns this buffer and must free it with FreeMarshalPtr after
				// unmarshalling.
				structPtr = Marshal.AllocHGlobal(StructSize);
			}

			return structPtr;
		}

		internal void FreeMarshalPtr(IntPtr pPtr)
		{
			if (pPtr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(pPtr);
			}
		}

		/// <summary>
		/// Entries are read back to back at a fixed stride of sizeof(FINTRF_WLANProfile). The
		/// return value is the offset after the last profile read.
		/// </summary>
		internal int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			IntPtr currentPtr;
				
			// Copy the count
			this.numProfiles = (UInt32)Marshal.ReadInt32(pPtr, nOffset);
			nOffset += 4;

			currentPtr = IntPtr.Zero;

			for (int i = 0; i < this.numProfiles; i++)
			{
				currentPtr = new IntPtr(pPtr.ToInt64() + nOffset);
				this.WLANProfile[i] = (FINTRF_WLANProfile)Marshal.PtrToStructure(currentPtr, typeof(FINTRF_WLANProfile));	
				currentPtr = IntPtr.Zero;

				nOffset += Marshal.SizeOf(typeof(FINTRF_WLANProfile));
			}

			return nOffset;
			
		}
	}
}
