/*
 * Two fixed-size record layouts for the MagStripe API built on Accessable. AccessFindInfo holds
 * four string slots and AccessVersionInfo holds three, and neither has any uint slots. The static
 * accessors address each slot by its position in Objects. MarshalSize gives the byte length of the
 * buffer each record is marshalled to or from.
 */
using Symbol.Marshaller;

namespace Symbol.MagStripe
{
    #region Marshalling access classes for MagStripe managed API

    class AccessFindInfo: Accessable
	{	
		/// <summary>
		/// UintCount is 0, so the base class allocates an empty Uints array. ObjCount sizes the
		/// object array that the four StringObjects fill.
		/// </summary>
		public AccessFindInfo(): base(UintCount, new object[ObjCount])
		{
			Objects[0] = new StringObject("", 260, false);
			Objects[1] = new StringObject("", 260, false);
			Objects[2] = new StringObject("", 260, false);
			Objects[3] = new StringObject("", 260, false);
		}

		/// <summary>
		/// Each accessor's index must match the Objects slot filled in the constructor; for
		/// example, portName uses 1, the second StringObject.
		/// </summary>
		public static StringObjectAccessor deviceName = new StringObjectAccessor(0);
		public static StringObjectAccessor portName = new StringObjectAccessor(1);
		public static StringObjectAccessor friendlyName = new StringObjectAccessor(2);
		public static StringObjectAccessor registryName = new StringObjectAccessor(3);

        /// <summary>
        /// Reports 4, the same value as ObjCount.
        /// </summary>
        public override int Count
		{
			get { return 4; }
		}

		static int UintCount
		{
			get { return 0; }
		}
		static int ObjCount
		{
			get { return 4; }
		}

		/// <summary>
		/// A buffer passed to Marshal or Unmarshal must be exactly 4096 bytes long unless a
		/// registered object slot is variable-size.
		/// </summary>
		public override int MarshalSize
		{
			get{return 4096;}
		}

	}

	class AccessVersionInfo: Accessable
	{	
		/// <summary>
		/// Same pattern as AccessFindInfo, with three string slots.
		/// </summary>
		public AccessVersionInfo(): base(UintCount, new object[ObjCount])
		{
			Objects[0] = new StringObject("", 260, false);
			Objects[1] = new StringObject("", 260, false);
			Objects[2] = new StringObject("", 260, false);
		}

		public static StringObjectAccessor dllVersion = new StringObjectAccessor(0);
		public static StringObjectAccessor fwVersion = new StringObjectAccessor(1);
		public static StringObjectAccessor apiVersion = new StringObjectAccessor(2);

		public override int Count
		{
			get { return 3; }
		}

		static int UintCount
		{
			get { return 0; }
		}
		static int ObjCount
		{
			get { return 3; }
		}

		/// <summary>
		/// The version record marshals to 2048 bytes, half the size of the find-info record.
		/// </summary>
		public override int MarshalSize
		{
			get{return 2048;}
		}

    }
    #endregion Accessing managed API values
}
