using Symbol.Marshaller;

namespace Symbol.Barcode
{
	/// <summary>
	/// Summary description for AccessVersionInfo.
	/// </summary>
	internal class AccessVersionInfo : Accessable
	{
		/// <summary>
		/// Five version DWORDs, matching the five objects built in the constructor.
		/// </summary>
		public override int  Count   // public containers must marshal piecewise to avoid repetition in this meta-data level
		{ 
			get { return 5; }
		}
		static int  UintCount
		{ 
			get { return 0; }
		}
		static int  ObjCount
		{
			get { return 5; }
		}
		public override int MarshalSize
		{
			// Oversized on purpose: values are read by offset, so only a buffer at least as large
			// as the driver's struct matters.
			get { return 1024; } // w/e the apis assume: don't care b/c we marshalfrom rather than direct map
		}
		public AccessVersionInfo() :
			base( UintCount, 
			new object[ObjCount])
		{
			((object[])this.Objects)[0] = new UintObject(0, 4);
			((object[])this.Objects)[1] = new UintObject(0, 4);
			((object[])this.Objects)[2] = new UintObject(0, 4);
			((object[])this.Objects)[3] = new UintObject(0, 4);
			((object[])this.Objects)[4] = new UintObject(0, 4);
		}
		/// <summary>
		/// Accessor indexes must match the object slots set in the constructor.
		/// </summary>
		public static UintObjectAccessor hwVersion	= new UintObjectAccessor(0);
		public static UintObjectAccessor decVersion	= new UintObjectAccessor(1);
		public static UintObjectAccessor pddVersion	= new UintObjectAccessor(2);
		public static UintObjectAccessor mddVersion	= new UintObjectAccessor(3);
		public static UintObjectAccessor capiVersion= new UintObjectAccessor(4);
	}
}
