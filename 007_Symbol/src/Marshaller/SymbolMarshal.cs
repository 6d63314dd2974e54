using System;
using System.Runtime.InteropServices;

namespace Symbol.Marshaller
{
    /// <summary>
    /// Profile marshalling helper class
    /// </summary>
	[System.CLSCompliant(false)]
	public class SymbolMarshal
	{
        /// <summary>
        /// Size of a DWORD in bytes
        /// </summary>
		public const int DwordSize = 4;
        /// <summary>
        /// Size of a WORD in bytes
        /// </summary>
		public const int WordSize = 2;
        /// <summary>
        /// Size of a BYTE in bytes
        /// </summary>
        public const int ByteSize = 1;
        /// <summary>
        /// Size of a Windows CE wide character in bytes
        /// </summary>
		public const int WcharSize = 2;
        /// <summary>
        /// The max. length of a path
        /// </summary>
        public const int MaxPath = 260;
        /// <summary>
        /// The max. length of a device name
        /// </summary>
		public const int MaxDeviceName = 6;
		/// <summary>
		/// Null pointer constant
		/// </summary>
		public static IntPtr NULL = (IntPtr)0;
		
		[DllImport("CoreDLL.dll", EntryPoint = "LocalAlloc")]
		private static extern System.IntPtr LocalAlloc(uint uFlags, int nSize);
		[DllImport("CoreDLL.dll", EntryPoint = "LocalFree")]
		private static extern void		  LocalFree(System.IntPtr pPtr);

        /// <summary>
        /// Size of the structure info header in bytes
        /// </summary>
        /// <returns>StructInfoSize</returns>
		public static int StructInfoSize 
		{
			get
			{
				// Two DWORDs, Allocated and Used: 8 bytes.
				return (int)(DwordSize * 2);
			}
		}

		/// <summary>
		/// Returns the offset past the header; each DWORD is first aligned to a 4-byte boundary.
		/// </summary>
		public static int MarshalStructInfoTo(System.IntPtr pPtr, int nOffset, int nAllocated, int nUsed)
		{
			nOffset = MarshalDwordTo(pPtr, nOffset, (uint)nAllocated);
			nOffset = MarshalDwordTo(pPtr, nOffset, (uint)nUsed);
			return nOffset;
		}
		/// <summary>
		/// nAllocated and nUsed are not used; the values read are checked only for Allocated not
		/// below Used and are then discarded.
		/// </summary>
		public static int UnmarshalStructInfoFrom(System.IntPtr pPtr, int nOffset, int nAllocated, int nUsed)
		{
			uint dwAllocated = 0;
			uint dwUsed      = 0;

			nOffset = UnmarshalDwordFrom(pPtr, nOffset, ref dwAllocated);
			nOffset = UnmarshalDwordFrom(pPtr, nOffset, ref dwUsed);
			if (dwAllocated < dwUsed)
			{
				throw new Symbol.Exceptions.WrongMarshalSizeException("Invalid StuctInfo, dwAllocated < dwUsed");
			}
			// Need to analyze data content so don't return hard values
			return nOffset;
		}
		/// <summary>
		/// Writes a 16-byte time stamp of eight WORDs; the third slot is written as zero and
		/// ignored on read.
		/// </summary>
		public static int MarshalTimeStampTo(System.IntPtr pPtr, int nOffset, System.DateTime dt)
		{
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Year);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Month);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)0);				// Unused
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Day);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Hour);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Minute);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Second);
			nOffset = MarshalWordTo (pPtr, nOffset, (ushort)dt.Millisecond);
			return nOffset;
		}
		public static int UnmarshalTimeStampFrom(System.IntPtr pPtr, int nOffset, ref System.DateTime dt)
		{
			ushort wYear = 0;
			ushort wMonth = 0;
			ushort wDay = 0;
			ushort wHour = 0;
			ushort wMinute = 0;
			ushort wSecond = 0;
			ushort wMillisecond = 0;

			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wYear);
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wMonth);
			nOffset += WordSize;	// Unused
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wDay);
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wHour);
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wMinute);
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wSecond);
			nOffset = UnmarshalWordFrom(pPtr, nOffset, ref wMillisecond);

			// Throws ArgumentOutOfRangeException if the buffer holds an invalid date, such as a
			// zero month or day.
			dt = new DateTime(wYear,wMonth,wDay,wHour,wMinute,wSecond,wMillisecond);

			return nOffset;
		}

		public static int MarshalByteTo(System.IntPtr pPtr, int nOffset, byte bValue)
		{
			Marshal.WriteByte (pPtr, nOffset, bValue);
			++nOffset;

			return nOffset;
		}
		public static int UnmarshalByteFrom(System.IntPtr pPtr, int nOffset, ref byte bValue)
		{
			bValue = Marshal.ReadByte(pPtr, nOffset);

			++nOffset;

			return nOffset;
		}
		public static int MarshalWordTo(System.IntPtr pPtr, int nOffset, ushort bValue)
		{
			Marshal.WriteInt16 (pPtr, nOffset, (short)bValue);

			nOffset += WordSize;

			return nOffset;
		}
		public static int UnmarshalWordFrom(System.IntPtr pPtr, int nOffset, ref ushort bValue)
		{
			bValue = (ushort)Marshal.ReadInt16(pPtr, nOffset);

			nOffset += WordSize;

			return nOffset;
		}
        /// <summary>
        /// Write the given DWORD to pointer at the next DWORD aligned offset
        /// </summary>
        /// <returns>Aligned nOffset + DwordSize</returns>
        public static int MarshalDwordTo(System.IntPtr pPtr, int nOffset, uint uValue)
        {
            // Rounds up to the next multiple of 4. Example: offset 5 becomes 8, the value goes at
            // 8..11, and 12 is returned; offset 8 stays 8.
            nOffset = (nOffset + DwordSize - 1) / DwordSize * DwordSize;

            Marshal.WriteInt32(pPtr, nOffset, (int)uValue);

            nOffset += DwordSize;

            return nOffset;
        }
        /// <summary>
        /// Read the DWORD at the next DWORD aligned offset
        /// </summary>
        /// <returns>Aligned nOffset + DwordSize</returns>
        public static int UnmarshalDwordFrom(System.IntPtr pPtr, int nOffset, ref uint uValue)
        {
            nOffset = (nOffset + DwordSize - 1) / DwordSize * DwordSize;

            uValue = (uint)Marshal.ReadInt32(pPtr, nOffset);

            nOffset += DwordSize;

            return nOffset;
        }
 
        /// <summary>
        /// Write the given string to pointer
        /// </summary>
        /// <returns>nOffset + nSize * 2</returns>
		public static int MarshalStringTo(System.IntPtr pPtr, int nOffset, string s, int nSize)
		{
			return MarshalStringTo(pPtr, nOffset, s, nSize, false);
		}

        /// <summary>
        /// Write the given string to pointer
        /// </summary>
        /// <returns>nOffset + nSize for ASCII, nOffset + nSize * 2 otherwise</returns>
        public static int MarshalStringTo(System.IntPtr pPtr, int nOffset, string s, int nSize, bool bAscii)
		{
			// ASCII mode truncates each char to its low byte, so characters above 255 are mangled.
			if (true == bAscii)
			{
				int nWriteOffset = nOffset;
				for(int i=0;i < s.Length && i < nSize;i++)
				{
					Marshal.WriteByte (pPtr, nWriteOffset, (byte)(s[i]));
					++nWriteOffset;
				}
				// if remaining space in buffer, add terminating character.
				if (nWriteOffset - nOffset <= nSize - ByteSize)
				{
					Marshal.WriteByte (pPtr, nWriteOffset, (byte)0);
				}
				// Returns the fixed field width, not the text length, so the next field starts
				// after the whole slot.
				return nOffset + nSize;
			}
			else
			{
				int nWriteOffset = nOffset;
				// Multi-byte string, walk the string
				for(int i=0;i < s.Length && i < nSize;i++)
				{
					Marshal.WriteInt16  (pPtr, nWriteOffset, (short)s[i]);
					nWriteOffset += WcharSize;
				}
				// if remaining space in buffer, add terminating character.
				if (nWriteOffset - nOffset <= nSize * WcharSize - WcharSize)
				{
					Marshal.WriteInt16 (pPtr, nWriteOffset, (short)0);
				}
				return nOffset + nSize * WcharSize;
			}
		}

        /// <summary>
        /// Read the given string from pointer
        /// </summary>
        /// <returns>nOffset + nSize * 2</returns>
		public static int UnmarshalStringFrom(System.IntPtr pPtr, int nOffset, ref string s, int nSize)
		{
			return UnmarshalStringFrom(pPtr, nOffset, ref s, nSize, false);
		}

        /// <summary>
        /// Read the given string from pointer
        /// </summary>
        /// <returns>nOffset + nSize for ASCII, nOffset + nSize * 2 otherwise</returns>
		public static int UnmarshalStringFrom(System.IntPtr pPtr, int nOffset, ref string s, int nSize, bool bAscii)
		{
			if (true == bAscii)
			{
				IntPtr pWchar = new System.IntPtr(pPtr.ToInt32() + nOffset);
				s = "";

				// Stops at the first zero byte or after nSize bytes, so a field lacking a
				// terminator still ends at its width.
				for(int i=0;i < nSize;i++)
				{
					byte c = Marshal.ReadByte(pWchar, i);
					if (c == (byte)0)
					{
						break;
					}
					s += (char)c;
				}

				return nOffset + nSize;
			}
			else
			{
				IntPtr pWchar = new System.IntPtr(pPtr.ToInt32() + nOffset);
	
                // Reads at most nSize chars and stops at the first zero char, so an unterminated
                // field still ends at its width.
                s = Marshal.PtrToStringUni(pWchar, nSize);
                int nNull = s.IndexOf('\0');
                if (nNull >= 0)
                {
                    s = s.Substring(0, nNull);
                }
				
                return nOffset + nSize * WcharSize;
			}
		}
        /// <summary>
        /// Memory allocate and return pointer
        /// </summary>
        /// <returns>Allocated pointer</returns>
		public static System.IntPtr AllocHGlobal(int nSize)
		{
			// Flag 64 asks LocalAlloc for zero-filled memory, which WriteBool relies on for the
			// unused bytes of each slot. A null return signals failure.
			return LocalAlloc(64,nSize);
		}
        /// <summary>
        /// Free the given pointer
        /// </summary>
		public static void FreeHGlobal(System.IntPtr pPtr)
		{
			// Every pointer from AllocHGlobal must be released here exactly once.
			LocalFree(pPtr);
		}
	}
}
