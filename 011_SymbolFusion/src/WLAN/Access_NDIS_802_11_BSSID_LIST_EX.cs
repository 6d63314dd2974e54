/*
 * Mirrors a native BSSID list made of a 32-bit count followed by up to 128 records, and reads it
 * from unmanaged memory. AllocMarshalPtr and FreeMarshalPtr create and release the buffer, and
 * UnmarshalFrom walks it between those two calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// Unmanaged NDIS_802_11_BSSID_LIST_EX equivalent.
	/// </summary>
	class Access_NDIS_802_11_BSSID_LIST_EX
	{
		// Maximum number of Access Points
		internal const int MAX_BSSID_COUNT = 128;

		internal UInt32 NumberOfItems;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BSSID_COUNT)]
		internal NDIS_WLAN_BSSID_EX[] Bssid;

		/// <summary>
		/// Initializes the count and the BSSID array.
		/// </summary>
		internal Access_NDIS_802_11_BSSID_LIST_EX()
		{
			NumberOfItems = 0;
			Bssid = new NDIS_WLAN_BSSID_EX[MAX_BSSID_COUNT];
		}

		// Property implementations

		internal int StructSize
		{
			get
			{
				return (4 + (Marshal.SizeOf(typeof(NDIS_WLAN_BSSID_EX)) * MAX_BSSID_COUNT));
			}
		}

		// Methods		

		internal IntPtr AllocMarshalPtr()
		{
			IntPtr structPtr = IntPtr.Zero;

			if (this.StructSize > 0)
			{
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
				this.Bssid[i] = (NDIS_WLAN_BSSID_EX)Marshal.PtrToStructure(currentPtr, typeof(NDIS_WLAN_BSSID_EX));					
				currentPtr = IntPtr.Zero;

				// Records vary in length, so the next one starts Length bytes on rather than at
				// the marshaled struct size. With records of 120 and 140 bytes from offset 0,
				// reads happen at 4 and 124, and 264 is returned.
				nOffset += (int)this.Bssid[i].Length;
			}

			return nOffset;
			
		}
	}
}
