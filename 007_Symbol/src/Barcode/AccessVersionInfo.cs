/*
 * Holds the five version numbers that BarcodeMarshal.GetVersionInfo reads from the scanner. The
 * base gets zero plain uint slots and five object slots, each built as UintObject(0,4). The static
 * accessors read those slots by index 0 through 4.
 */
using System;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	internal class AccessVersionInfo: Accessable
	{
		override public int Count {get{return 5;}}
		private static int UintCount {get{return 0;}}
		private static int ObjCount {get{return 5;}}
	
		public override Int32 MarshalSize {get{return 1024;}}
		public AccessVersionInfo()
			:base(UintCount, new Object[ObjCount])
		{
			Objects[0] = new UintObject(0,4);
			Objects[1] = new UintObject(0,4);
			Objects[2] = new UintObject(0,4);
			Objects[3] = new UintObject(0,4);
			Objects[4] = new UintObject(0,4);
		}	
	
		#region accessors
		/// <summary>
		/// Each accessor index must match the slot order set in the constructor, so adding a field
		/// means growing Count, ObjCount and the constructor together.
		/// </summary>
		public static UintObjectAccessor hwVersion = new UintObjectAccessor(0);
		public static UintObjectAccessor decVersion = new UintObjectAccessor(1);
		public static UintObjectAccessor pddVersion = new UintObjectAccessor(2);
		public static UintObjectAccessor mddVersion = new UintObjectAccessor(3);
		public static UintObjectAccessor capiVersion = new UintObjectAccessor(4);
		#endregion
	}
}
