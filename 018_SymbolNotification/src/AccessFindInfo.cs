namespace Symbol.Notification
{
	using System;

	using Symbol.Marshaller;

	/// <summary>
	/// Defines the AccessFindInfo class.
	/// This class is a wrapper around the AccessFindInfo C++ struct.
	/// </summary>
	internal class AccessFindInfo : Accessable
	{
		/// <summary>
		/// The header plus 520 bytes for a 260-character wide string (2 bytes each), plus 8 bytes
		/// for the two uint members at 4 bytes each.
		/// </summary>
		private static int marshalBlockSize = SymbolMarshal.StructInfoSize +
			520 + // MAX_PATH * sizeof(WCHAR)
			8;

		/// <summary>
		/// The number of members in this object which can be accessed
		/// via the class's indexer
		/// </summary>
		public override Int32 Count
		{
			// With no uint members, all three slots are reached through the object accessors at
			// indexes 0, 1 and 2.
			get { return UintCount + ObjCount; }
		}

		/// <summary>
		/// Get the number of uint members for the defining object
		/// </summary>
		private static Int32 UintCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Get the number of object members for the defining object
		/// </summary>
		private static Int32 ObjCount
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the total marshal size of this object
		/// </summary>
		public override Int32 MarshalSize
		{
			get { return marshalBlockSize; }
		}

		/// <summary>
		/// Edit/view the name of a registry key/value pair
		/// </summary>
		public static StringObjectAccessor objectName = new StringObjectAccessor(0);

		/// <summary>
		/// Edit/view the type of a registry key/value pair
		/// </summary>
		public static UintObjectAccessor objectType = new UintObjectAccessor(1);

		/// <summary>
		/// Edit/view the index of a registry key/value pair
		/// </summary>
		public static UintObjectAccessor objectIndex = new UintObjectAccessor(2);

		/// <summary>
		/// Default constructor
		/// </summary>
		public AccessFindInfo()
			: base(UintCount, new object[ObjCount])
		{
			// Initialize all the internal objects
			m_Objects[0] = new StringObject(260);
			// Slot order must match the accessor indexes and the native field order: name, then
			// type, then index.
			m_Objects[1] = new UintObject();
			m_Objects[2] = new UintObject();
		}

		/// <summary>
		/// Marshals this object to a native pointer
		/// </summary>
		/// <param name="pPtr">The native pointer to marshal to</param>
		/// <param name="nOffset">The offset from which the marshaling will start</param>
		/// <returns>The offset from which the marshaller should resume</returns>
		public override Int32 MarshalTo(IntPtr pPtr, Int32 nOffset)
		{
			// The header comes first and records the whole block size, including the string
			// buffer, so both sizes passed here must agree with the native struct.
			nOffset = SymbolMarshal.MarshalStructInfoTo(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);

			// The base writes the objects in slot order, so the string buffer lands right after
			// the header.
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
			// The header is read before the objects, the same order MarshalTo writes them.
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);

			// Each object reads its own fixed width, and the returned offset lands past the whole
			// block.
			nOffset = base.UnmarshalFrom(pPtr, nOffset);

			return nOffset;
		}
	}
}
