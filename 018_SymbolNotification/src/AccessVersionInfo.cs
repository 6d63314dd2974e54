namespace Symbol.Notification
{
	using System;

	using Symbol.Marshaller;

	/// <summary>
	/// Defines the AccessVersionInfo class.
	/// This class is a wrapper around the AccessVersionInfo C++ struct.
	/// </summary>
	internal class AccessVersionInfo : Accessable
	{
		/// <summary>
		/// The header plus 4 bytes for each uint member, so with UintCount at 1 the block is the
		/// header size plus 4.
		/// </summary>
		private static int marshalBlockSize = SymbolMarshal.StructInfoSize +
			4 * UintCount;

		/// <summary>
		/// The uint index to the CAPI version number.
		/// </summary>
		public static UintAccessor CAPIVersion = new UintAccessor(0);

		/// <summary>
		/// The number of members in this object which can be accessed
		/// via the class's indexer
		/// </summary>
		public override Int32 Count
		{
			// Only the single uint slot that CAPIVersion uses is reachable.
			get { return UintCount + ObjCount; }
		}

		/// <summary>
		/// Get the number of uint members for the defining object
		/// </summary>
		private static Int32 UintCount
		{
			get { return 1; }
		}

		/// <summary>
		/// Get the number of object members for the defining object
		/// </summary>
		private static Int32 ObjCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Gets the total marshal size of this object
		/// </summary>
		public override Int32 MarshalSize
		{
			get { return marshalBlockSize; }
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public AccessVersionInfo()
			: base(UintCount)
		{
		}

		/// <summary>
		/// Marshals this object to a native pointer
		/// </summary>
		/// <param name="pPtr">The native pointer to marshal to</param>
		/// <param name="nOffset">The offset from which the marshaling will start</param>
		/// <returns>The offset from which the marshaller should resume</returns>
		public override Int32 MarshalTo(IntPtr pPtr, Int32 nOffset)
		{
			// The header is written first and carries the block size the native library expects
			// for this struct.
			nOffset = SymbolMarshal.MarshalStructInfoTo(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);
			
			// The version uint follows the header, and the returned offset points past it.
			nOffset = base.MarshalTo(pPtr, nOffset);

			return nOffset;
		}

		/// <summary>
		/// Unmarshals this object from a native pointer
		/// </summary>
		/// <param name="pPtr">The native pointer to unmarshal from</param>
		/// <param name="nOffset">The offset from which the marshaling will start</param>
		/// <returns>The offset from which the marshaller should resume</returns>
		public override Int32 UnmarshalFrom(IntPtr pPtr, Int32 nOffset)
		{
			// The header must be consumed before the version field, the same order MarshalTo
			// writes them.
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);
			
			nOffset = base.UnmarshalFrom(pPtr, nOffset);

			return nOffset;
		}
	}
}
