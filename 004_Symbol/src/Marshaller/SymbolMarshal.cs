using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Symbol.Marshaller
{
	/// <summary>
	/// Provides methods for marshalling basic types, structure and strings.  
    /// Use carefully - this mildly extends the means of moving around memory
    /// structures, and can corrupt memory if not used carefully.
	/// </summary>
    [System.CLSCompliant(false)]
    public class SymbolMarshal
    {

        #region Constants
        /// <summary>
        /// Size of a DWORD
        /// </summary>
        public const int DwordSize = 4;

        /// <summary>
        /// Size of a WORD
        /// </summary>
        public const int WordSize = 2;

        /// <summary>
        /// Size of a byte
        /// </summary>
        public const int ByteSize = 1;

        /// <summary>
        /// Size of a character as marshalled into Unicode
        /// </summary>
        public const int WcharSize = 2;

        /// <summary>
        /// Maximum size of a NULL-terminated path, in bytes
        /// </summary>
        public const int MaxPath = 260;

        /// <summary>
        /// Maximum number of characters device name can hold, in bytes
        /// </summary>
        public const int MaxDeviceName = 6;
        #endregion

        #region Internal Methods
		/// <summary>
		/// Internal method to allocate heap memory.  
		/// </summary>
		/// <param name="uFlags">Any passed flags.  Set to 0x40</param>
		/// <param name="nSize">The number of bytes to allocate</param>
		/// <returns>A pointer to reserved memory</returns>
        [DllImport("CoreDLL.dll", EntryPoint = "LocalAlloc")]
        static extern IntPtr LocalAlloc(uint uFlags, int nSize);

		/// <summary>
		/// Internal method to deallocate heap memory
		/// </summary>
		/// <param name="pPtr">A block of memory allocated with <see cref="LocalAlloc">LocalAlloc</see></param>
        [DllImport("CoreDLL.dll", EntryPoint = "LocalFree")]
        static extern void LocalFree(IntPtr pPtr);

        #endregion
 
        #region StructInfo
        /// <summary>
        /// Reports the size of the struct info structure
        /// </summary>
        public static int StructInfoSize
        {
            get
            {
                // A StructInfo is two DWORDs, the allocated size followed by the used size, so it
                // takes 8 bytes when the offset is already DWORD aligned.
                return (SymbolMarshal.DwordSize * 2);
            }
        }

        /// <summary>
        /// Marshals a StructInfo (the common header for SSI/SDK messages and structures) to memory.
        /// </summary>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the dword</param>
        /// <param name="nAllocated">The total size of the block of memory allocated in PTR</param>
        /// <param name="nUsed">The total size of the memory actually used</param>
        /// <returns>The offset following the end of the marshalled data</returns>
		public static int MarshalStructInfoTo(IntPtr pPtr, int nOffset, int nAllocated, int nUsed)
		{
			// Both writes go through MarshalDwordTo, so an unaligned nOffset is first rounded up.
			// For example, offset 5 places the header at 8 and returns 16.
			nOffset = MarshalDwordTo(pPtr, nOffset, (uint)nAllocated); 
			nOffset = MarshalDwordTo(pPtr, nOffset, (uint)nUsed);
			return nOffset;
		}

        /// <summary>
        /// Unmarshals struct info from memory
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from</param>
        /// <param name="nAllocated">The total size of the memory pointed to by PTR</param>
        /// <param name="nUsed">The size of the memory used in PTR</param>
        /// <returns>The offset after the unmarshalled data</returns>
		public static int UnmarshalStructInfoFrom(IntPtr pPtr, int nOffset, int nAllocated, int nUsed)
		{
			uint dwAllocated=0,dwUsed=0;
			nOffset = UnmarshalDwordFrom(pPtr, nOffset, ref dwAllocated); 
			nOffset = UnmarshalDwordFrom(pPtr, nOffset, ref dwUsed);
			// The header is accepted when the two values are equal. Only a used size larger than
			// the allocated size is rejected, and the offset has already advanced past both DWORDs
			// by then.
			if(dwAllocated<dwUsed) throw new Symbol.Exceptions.WrongMarshalSizeException("Invalid StuctInfo, dwAllocated < dwUsed");
			return nOffset;
		}

        #endregion

        #region DateTime
        /// <summary>
        /// Marshals a C# DateTime to memory
        /// </summary>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The starting offset in bytes from the pointer to marshal to</param>
        /// <param name="dt">A DateTime object to converter</param>
        /// <returns>The offset following the end of the marshalled data</returns>
		public static int MarshalTimeStampTo(IntPtr pPtr, int nOffset, DateTime dt)
		{
			// This writes eight WORDs (16 bytes) in a fixed order: year, month, day of week, day,
			// hour, minute, second, milliseconds. UnmarshalTimeStampFrom depends on this exact
			// order.
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Year);
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Month);
			// The day-of-week slot is always written as 0, whatever the date is.
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, 0); // no day of week support
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Day);
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Hour);
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Minute);
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Second);
			nOffset = SymbolMarshal.MarshalWordTo(pPtr,nOffset, (ushort)dt.Millisecond);
			return nOffset;
		}

        /// <summary>
        /// Unmarshals a C# DateTime object
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The starting offset in bytes from the pointer to unmarshal the DateTime from</param>
        /// <param name="dt">A C# DateTime object to be populated with the unmarshalled data</param>
        /// <returns>The offset after the unmarshalled data</returns>
        public static int UnmarshalTimeStampFrom(IntPtr pPtr, int nOffset, ref DateTime dt)
		{
			ushort nYear = 0; ushort nMonth = 0; ushort nDay = 0;
			ushort nHour = 0; ushort nMinute = 0; ushort nSecond = 0; ushort nMilliseconds = 0;
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nYear);
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nMonth);
			// This skips the day-of-week WORD so the remaining fields line up with the writer. Its
			// stored value is never read.
			nOffset += 2; // skip day of week
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nDay);
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nHour);
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nMinute);
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nSecond);
			nOffset = SymbolMarshal.UnmarshalWordFrom(pPtr,nOffset, ref nMilliseconds);
			// The DateTime constructor throws when a field is out of range. A zero-filled block is
			// one case, because year 0 and month 0 are invalid.
			dt = new DateTime(nYear,nMonth,nDay,nHour,nMinute,nSecond,nMilliseconds);
			return nOffset;
		}

        #endregion

        #region Basic Types
        /// <summary>
        /// Marshals a byte.
        /// </summary>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the byte</param>
        /// <param name="bValue">The byte value to store</param>
        /// <returns>The offset following the end of the marshalled data</returns>
        public static int MarshalByteTo(IntPtr pPtr, int nOffset, byte bValue)
        {
            // There is no bounds check. The caller must keep nOffset inside the allocated block.
            Marshal.WriteByte(pPtr,nOffset,bValue);
            return nOffset + 1;
        }

        /// <summary>
        /// Unmarshals a byte from memory
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from</param>
        /// <param name="bValue">A value reference to unmarshal the value into</param>
        /// <returns>The offset following the byte</returns>
		public static int UnmarshalByteFrom(IntPtr pPtr, int nOffset, ref byte bValue)
		{
			bValue = Marshal.ReadByte(pPtr,nOffset);
			return nOffset+1;
		}


        /// <summary>
        /// Marshals a WORD <B>into native (ARM) format</B>
        /// </summary>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the WORD</param>
        /// <param name="bValue">The WORD value to store</param>
        /// <returns>The offset following the end of the marshalled data</returns>
        public static int MarshalWordTo(IntPtr pPtr, int nOffset, ushort bValue)
        {
            // Casting to short keeps the bit pattern, so values above 32767 survive the round
            // trip. WORD offsets are not aligned, unlike DWORD offsets.
            Marshal.WriteInt16(pPtr,nOffset,(short)bValue);
            return nOffset + 2;
        }

        /// <summary>
        /// Unmarshals a WORD from memory <B>in native (ARM) format</B>
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from</param>
        /// <param name="bValue">A value reference to unmarshal the value into</param>
        /// <returns>The offset following the end of the WORD</returns>
		public static int UnmarshalWordFrom(IntPtr pPtr, int nOffset, ref ushort bValue)
		{
			// The cast back restores the unsigned value. For example, 0xFFFF is read as -1 and
			// becomes 65535.
			bValue = (ushort)Marshal.ReadInt16(pPtr,nOffset);
			return nOffset+2;
		}

        /// <summary>
        /// Marshals a DWORD <B>into native (ARM) format</B>.  Note that offsets are rounded up to DWORD boundaries.
        /// </summary>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the DWORD.  Rounded up to DWORD boundaries if needed.</param>
        /// <param name="uValue">The DWORD value to store</param>
        /// <returns>The offset following the end of the marshalled data</returns>
        public static int MarshalDwordTo(IntPtr pPtr, int nOffset, uint uValue)
        {
            // Internal structures require it
            nOffset = ((nOffset + DwordSize - 1) / DwordSize) * DwordSize;
            // Rounding up: offset 5 becomes 8 and the method returns 12. Offset 8 stays 8. Callers
            // must chain the returned offset rather than adding 4 to their own, because padding
            // may have been inserted.
            Marshal.WriteInt32(pPtr,nOffset,(int)uValue);
            return nOffset + 4;
        }


        /// <summary>
        /// Unmarshals a DWORD from memory <B>in native (ARM) format</B>.  
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from.  Rounded up to DWORD boundaries if necessary.</param>
        /// <param name="uValue">A value reference to unmarshal the value into</param>
        /// <returns>The offset following the DWORD</returns>
        public static int UnmarshalDwordFrom(IntPtr pPtr, int nOffset, ref uint uValue)
        {
            // Internal structures require it
            nOffset = ((nOffset + DwordSize - 1) / DwordSize) * DwordSize;
            // The read uses the same rounding as MarshalDwordTo, so a sequence of reads and writes
            // finds the same positions.
            uValue = (uint)Marshal.ReadInt32(pPtr,nOffset);
            return nOffset + DwordSize;
        }
        #endregion

        #region Strings
        /// <summary>
        /// Marshals a NULL-terminated UNICODE string <B>into native (ARM) format</B> at the given offset
        /// If the string is smaller than the specified size of the field, the buffer is NOT filled
        /// </summary>
		/// <remarks>On ARM, strings are UNICODE and all CE Symbol code follows that model (note that desktop Symbol SDK code 
		/// can still use ASCII strings)</remarks>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the string</param>
        /// <param name="s">The string to store</param>
        /// <param name="nSize">The maximum string length (in characters, not bytes) to store.  If the string is longer than nSize, 
        /// then only the first <I>nSize</I> characters are stored.  Otherwise, a terminating \0 follows the string.</param>
        /// <returns>The offset following the end of the marshalled data</returns>
        public static int MarshalStringTo(IntPtr pPtr, int nOffset, string s, int nSize)
        {
            return MarshalStringTo(pPtr, nOffset, s, nSize,false);
        }
        /// <summary>
        /// Marshals a NULL-terminated UNICODE string <B>into native (ARM) format</B> at the given offset
        /// If the string is smaller than the specified size of the field, the buffer is NOT filled
        /// </summary>
        /// <remarks>On ARM, strings are UNICODE and all CE Symbol code follows that model (note that desktop Symbol SDK code 
        /// can still use ASCII strings)</remarks>
        /// <param name="pPtr">The pointer to the marshal target</param>
        /// <param name="nOffset">The offset in bytes from the pointer to store the string</param>
        /// <param name="s">The string to store</param>
        /// <param name="nSize">The maximum string length (in characters, not bytes) to store.  If the string is longer than nSize, 
        /// then only the first <I>nSize</I> characters are stored.  Otherwise, a terminating \0 follows the string.</param>
        /// <param name="bAscii">Convert to Ascii?</param>
        /// <returns>The offset following the end of the marshalled data</returns>
		public static int MarshalStringTo(IntPtr pPtr, int nOffset, string s, int nSize, bool bAscii)
		{
            int i, c;
            if (bAscii != true)
            {
                // The loop stops at whichever comes first, nSize or the string length. A null
                // string throws when s.Length is evaluated.
                for (i = nOffset, c = 0; c < s.Length && c < nSize; i += WcharSize, c++)
                {
                    Marshal.WriteInt16(pPtr, i, (short)s[c]);
                }
                // The terminator is written only when fewer than nSize characters were stored.
                // With nSize 4, "abc" fills 6 bytes and gets a zero at byte 6, while "abcd" fills
                // all 8 bytes and gets no terminator. The rest of the field is left as it was.
                if (((i - nOffset) > (nSize * 2 - 2)) == false)
                {
                    Marshal.WriteInt16(pPtr, i, (short)0);
                }
                // The full field width is always skipped, whatever the string length, so the
                // fields that follow keep fixed positions.
                return nOffset + (nSize * WcharSize);
            }
            else
            {
                // Each character is cut down to its low byte. Characters above 0xFF lose their
                // high byte.
                for (i = nOffset, c = 0; c < s.Length && c < nSize; i += 1, c++)
                {
                    Marshal.WriteByte(pPtr, i, (byte)s[c]);
                }
                // This is the same rule in bytes: the zero is written only when the string is
                // shorter than nSize.
                if (((i - nOffset) > (nSize - 1)) == false)
                {
                    Marshal.WriteByte(pPtr, i, (byte)0);
                }
                // As with the Unicode form, the offset advances by the whole field of nSize bytes.
                return nOffset + nSize;
            }
        }
        /// <summary>
        /// Unmarshals a string from memory.
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from</param>
        /// <param name="s">The string to unmarshal into</param>
        /// <param name="nSize">The maximum string size (in characters, not bytes) to store.</param>
        /// <returns>The offset following the end of the marshalled string</returns>
        public static int UnmarshalStringFrom(IntPtr pPtr, int nOffset, ref string s, int nSize)
        {
            return UnmarshalStringFrom(pPtr, nOffset, ref s, nSize, false);
        }
        /// <summary>
        /// Unmarshals a string from memory.
        /// </summary>
        /// <param name="pPtr">A pointer to the block data is unmarshaled from</param>
        /// <param name="nOffset">The offset to start reading from</param>
        /// <param name="s">The string to unmarshal into</param>
        /// <param name="nSize">The maximum string size (in characters, not bytes) to store.</param>
        /// <param name="bAscii">Convert to Ascii?</param>
        /// <returns>The offset following the end of the marshalled string</returns>
		public static int UnmarshalStringFrom(IntPtr pPtr, int nOffset, ref string s, int nSize, bool bAscii)
		{
            if (bAscii != true)
            {
                IntPtr ptr = new IntPtr(pPtr.ToInt64() + nOffset);
                // The string ends at the first zero character or after nSize characters,
                // whichever comes first.
                s = "";
                for (int i = 0; i < nSize; i++)
                {
                    char x = (char)Marshal.ReadInt16(ptr, i * WcharSize);
                    if (x == 0) break;
                    s += x;
                }
                return nOffset + nSize * WcharSize;
            }
            else
            {
                IntPtr ptr = new IntPtr(pPtr.ToInt64() + nOffset);
                // The ASCII read stops at the first zero byte or after nSize bytes, whichever
                // comes first. This means a field filled completely without a terminator still
                // reads back correctly.
                s = "";
                for (int i = 0; i < nSize; i++)
                {
                    byte x = Marshal.ReadByte(ptr, i);
                    if (x == 0) break;
                    // Each byte becomes the char with the same numeric value.
                    s += (char)x;
                }
                // The offset advances by the whole field of nSize bytes.
                return nOffset + nSize;
            }
		}

        #endregion

        #region Memory Management
		/// <summary>
		/// Allocates a block of memory.
		/// </summary>
		/// <remarks>This call allocates a global heap memory block.  Memory allocated in this call
		/// is not relocatible, and must be freed with the <see cref="FreeHGlobal">FreeHGlobal</see> method.</remarks>
		/// <param name="nSize">The number of bytes to allocate.</param>
		/// <returns>A pointer to the newly allocated memory block</returns>
		public static IntPtr AllocHGlobal(int nSize)
		{
			// LocalAlloc gives a zero pointer when the allocation fails. That value is returned
			// as-is without throwing, so callers must check for IntPtr.Zero.
			return LocalAlloc(0x0040,nSize);
		}

		/// <summary>
		/// Frees memory allocated with <code>AllocHGlobal</code>.  
		/// </summary>
		/// <param name="pPtr">A pointer to previously allocated memory.</param>
		public static void FreeHGlobal(IntPtr pPtr)
		{
			// Only pass pointers returned by AllocHGlobal. The caller's pointer is not cleared, so
			// it must not be used or freed again afterwards.
			LocalFree(pPtr);
		}
        #endregion
        /// <summary>
        /// Pointer constant set to zero
        /// </summary>
		public static IntPtr NULL=new IntPtr(0);
    }
}
