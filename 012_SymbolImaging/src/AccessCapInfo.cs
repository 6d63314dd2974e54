/*
 * Describes a capability record shared with native code as a fixed block: a struct-info header,
 * seven 4-byte slots, then one 64-character name. The static accessors index into the slots that
 * the base class holds. MarshalTo and UnmarshalFrom write or read the header with this block's
 * size, then let the base class handle the slots.
 */
using System;

using Symbol.Marshaller;

namespace Symbol.Imaging
{
	/// <summary>
	/// Summary description for AccessCapInfo.
	/// </summary>
	internal class AccessCapInfo : Accessable
	{
		private const int MAX_CAP_NAME = 64;

		/// <summary>
		/// The base gets seven value slots and one object slot. Slot 0 must be filled here because
		/// Name reads object index 0.
		/// </summary>
		public AccessCapInfo() : base(UintCount, new object[ObjCount])
		{
			m_Objects[0] = new StringObject(MAX_CAP_NAME);
		}

		#region Accessors
		public static UintAccessor CapId = new UintAccessor(0);
		/// <summary>
		/// IsSupported is the second of the seven 4-byte units, in the same index space as the uint
		/// accessors.
		/// </summary>
		public static BoolAccessor IsSupported = new BoolAccessor(1);
		public static UintAccessor DataTypeId = new UintAccessor(2);
		public static UintAccessor DataTypeSize = new UintAccessor(3);
		public static UintAccessor ContainerId = new UintAccessor(4);
		public static UintAccessor ContainerSize = new UintAccessor(5);
		public static UintAccessor NumItems = new UintAccessor(6);
		public static StringObjectAccessor Name = new StringObjectAccessor(0);

		public override int Count
		{
			get
			{
				// Gives 7 + 1 = 8 accessible fields.
				return UintCount + ObjCount;
			}
		}

		private static int UintCount
		{
			get { return 7; }
		}

		private static int ObjCount
		{
			get { return 1; }
		}
		#endregion

		#region Marshalling
		/// <summary>
		/// Name takes 64 × 2 = 128 bytes, so the block is StructInfoSize + 28 + 128.
		/// </summary>
		private static int marshalBlockSize= SymbolMarshal.StructInfoSize +
			7 * 4 + // seven 4 byte units
			MAX_CAP_NAME * 2; // Name

		public override int MarshalSize
		{
			get 
			{ 
				return marshalBlockSize; 
			}
		}

		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			// The block size is passed twice. The header must come before the slots, matching the
			// read order in UnmarshalFrom.
			nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, marshalBlockSize, marshalBlockSize);
			nOffset = base.MarshalTo(pPtr, nOffset);
			return nOffset;
		}

		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(pPtr, nOffset, marshalBlockSize, marshalBlockSize);
			nOffset = base.UnmarshalFrom(pPtr, nOffset);
			return nOffset;
		}
		#endregion
	}
}
