using System;

namespace TelbeLix
{
	///<summary> Denotes a location in the specified Memory Bank to perform tag operations</summary>
	public struct TagDataLoc
	{
		/// <summary>
		/// Word-addressed location in tag memory: WordPointer is the offset in words and WordCount
		/// the length, limited by the byte type to 0 to 255.
		/// </summary>
		private MemoryBank memBank;
		private UInt16 wordPointer;
		private byte wordCount;
		///<summary>Creates a memory location in the EPC memory bank for tag operations</summary>
		public TagDataLoc(UInt16 aWordPointer, byte aWordCount)
		{
			// The two-argument form always targets the EPC bank.
			this.memBank=MemoryBank.EPC;
			this.wordPointer=aWordPointer;
			this.wordCount=aWordCount;
		}
		/// <summary>Creates a memory location in the specified memory bank for tag operations</summary>
        public TagDataLoc(UInt16 aWordPointer, byte aWordCount, MemoryBank aMemBank)
		{
			this.memBank=aMemBank;
			this.wordPointer=aWordPointer;
			this.wordCount=aWordCount;
		}
		/// <summary>Memory bank location for tag operations</summary>
		public MemoryBank MemBank
		{
			get{return memBank;}
		}
		/// <summary>word offset for tag operations</summary>
		public UInt16 WordPointer
		{
			get{return wordPointer;}
		}
		///<summary>word count for tag operations</summary>
		public byte WordCount
		{
			get{return wordCount;}
		}
	}
}
