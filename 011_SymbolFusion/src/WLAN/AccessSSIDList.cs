using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	///Unmanaged count-prefixed list of FINTRF_SSIDInfo structs.
	/// </summary>
	class AccessSSIDList
	{
		internal const int MAX_SSID_COUNT = 64;

		/// <summary>
		/// Count of valid SSID entries. Entries past this count keep their default values.
		/// </summary>
		internal UInt32 NumberOfItems;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SSID_COUNT)]
		internal FINTRF_SSIDInfo[] SSID;

		/// <summary>
		/// Arrays aren't initialized in the CTOR. Use this CTOR to ensure
		/// the correct array initialization.
		/// </summary>
		internal AccessSSIDList()
		{
			NumberOfItems = 0;
			// Preallocated to MAX_SSID_COUNT so that UnmarshalFrom can assign by index without
			// growing the array.
			SSID = new FINTRF_SSIDInfo[MAX_SSID_COUNT];
		}


		// Property implementations

		internal int StructSize
		{
			get
			{
				// The 4-byte count header plus room for all 64 SSID entries, which lets the driver
				// fill a list of any length up to the maximum.
				return (4 + (Marshal.SizeOf(typeof(FINTRF_SSIDInfo)) * MAX_SSID_COUNT));
			}
		}

		// Methods		

		internal IntPtr AllocMarshalPtr()
		{
			IntPtr structPtr = IntPtr.Zero;

			if (this.StructSize > 0)
			{
				// The buffer is unmanaged, and the caller must pass it back to FreeMarshalPtr.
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
		/// Returns the offset after the last copied entry. With count n it is nOffset + 4 + n *
		/// sizeof(FINTRF_SSIDInfo).
		/// </summary>
		internal int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			IntPtr currentPtr;

			// Copy the count
			this.NumberOfItems = (UInt32)Marshal.ReadInt32(pPtr, nOffset);
			nOffset += 4;

			currentPtr = IntPtr.Zero;

			for (int i = 0; i < this.NumberOfItems; i++)
			{
				currentPtr = new IntPtr(pPtr.ToInt64() + nOffset);
				this.SSID[i] = (FINTRF_SSIDInfo)Marshal.PtrToStructure(currentPtr, typeof(FINTRF_SSIDInfo));
				currentPtr = IntPtr.Zero;

				nOffset += Marshal.SizeOf(typeof(FINTRF_SSIDInfo));
			}

			return nOffset;

		}
	}
}
