namespace Symbol.Notification
{
	using System;

	using Symbol.Marshaller;

	/// <summary>
	/// Defines the AccessCycleInfo class.
	/// This class is a wrapper around the AccessCycleInfo C++ struct.
	/// </summary>
	internal class AccessCycleInfo : Accessable
	{
		/// <summary>
		/// The native block is the struct header followed by 21 four-byte uint fields, so the
		/// header size plus 84 bytes. Keep the 21 here in step with UintCount.
		/// </summary>
		private static int marshalBlockSize = SymbolMarshal.StructInfoSize +
			21 * 4;

		/// <summary>
		/// The number of members in this object which can be accessed
		/// via the class's indexer
		/// </summary>
		public override Int32 Count
		{
			// With no object members, the indexer reaches only the 21 uint slots.
			get { return UintCount + ObjCount; }
		}

		/// <summary>
		/// Get the number of uint members for the defining object
		/// </summary>
		private static Int32 UintCount
		{
			get { return 21; }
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
		/// <param name="type">type of the notification</param>
		public AccessCycleInfo(NotifyType type)
			: base(UintCount)
		{
			// Initialize param[0] with the type
			m_uParams[0] = (uint)type;
		}

		/// <summary>
		/// Marshals this object to a native pointer
		/// </summary>
		/// <param name="pPtr">The native pointer to marshal to</param>
		/// <param name="nOffset">The offset from which the marshaling will start</param>
		/// <returns>The offset from which the marshaller should resume</returns>
		public override Int32 MarshalTo(IntPtr pPtr, Int32 nOffset)
		{
			// The header is written first and carries the full block size twice, so the native
			// side can check the layout before the fields are read.
			nOffset = SymbolMarshal.MarshalStructInfoTo(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);

			// The uint fields follow the header; the returned offset points just past them.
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
			// Reads must mirror the write order: header first, then the fields.
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(
				pPtr, nOffset,
				marshalBlockSize, marshalBlockSize);
			nOffset = base.UnmarshalFrom(pPtr, nOffset);

			return nOffset;
		}
	}


}
