/*
 * Mirrors a native list made of a 32-bit count followed by up to eight fixed-size adapter records.
 * AllocMarshalPtr gives a StructSize-byte buffer for native code to fill. UnmarshalFrom copies the
 * count and that many records out of it, and FreeMarshalPtr releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_WLANAdapterList equivalent.
	/// </summary>
	class AccessWLANAdapterIDList
	{
		// Maximum number of Adapters
		internal const int ADAPTER_ID_COUNT = 8;

		internal UInt32 dwItemCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = ADAPTER_ID_COUNT)]
		internal FINTRF_WLANAdapter[] WLANAdapter;

		/// <summary>
		/// Initializes the count and the adapter array.
		/// </summary>
		internal AccessWLANAdapterIDList()
		{
			dwItemCount = 0;
			WLANAdapter = new FINTRF_WLANAdapter[ADAPTER_ID_COUNT];
		}

		// Property implementations

		internal int StructSize
		{
			get
			{
				// Sized for all eight slots, whatever the count says.
				return (4 + (Marshal.SizeOf(typeof(FINTRF_WLANAdapter)) * ADAPTER_ID_COUNT));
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

		/// <summary>
		/// Records are read at offsets 4, 4+S and so on, where S is the marshaled size of
		/// FINTRF_WLANAdapter, so nOffset 0 with a count of 2 returns 4+2S. The count must not
		/// exceed eight, or the array index throws.
		/// </summary>
		internal int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			IntPtr currentPtr;

			// Copy the count
			this.dwItemCount = (UInt32)Marshal.ReadInt32(pPtr, nOffset);
			nOffset += 4;

			currentPtr = IntPtr.Zero;

			for (int i = 0; i < this.dwItemCount; i++)
			{
				currentPtr = new IntPtr(pPtr.ToInt64() + nOffset);
				this.WLANAdapter[i] = (FINTRF_WLANAdapter)Marshal.PtrToStructure(currentPtr, typeof(FINTRF_WLANAdapter));
				currentPtr = IntPtr.Zero;

				nOffset += Marshal.SizeOf(typeof(FINTRF_WLANAdapter));
			}

			return nOffset;

		}
	}
}
