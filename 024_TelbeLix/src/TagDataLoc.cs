using System;

namespace TelbeLix
{
    /// <summary>
    /// Specifies the location of the portion of data on the tag. 
    /// Provide word pointer, word count and memory bank values where the tag access has to be performed.
    /// </summary>
	public struct TagDataLoc
	{
        /// <summary>
		/// Memory bank to select.
		/// </summary>
        private MemoryBank memBank;

        /// <summary>
		/// OffsetL: Start address.
		/// </summary>
        private ushort wordPointer;

        /// <summary>
		/// WordCount: Number of words to read (1 word = 2 bytes).
		/// </summary>
        private byte wordCount;

        /// <summary>
        /// Constructor of Tag Data Location. This constructor takes starting offset in the tag and the no. of word to perfom the tag access operation. Memory Bank is chosen to be the EPC memory bank.
        /// </summary>
        /// <param name="aWordPointer">Specifies the starting address in the tag for the tag access operation to execute.</param>
        /// <param name="aWordCount">Specifies the no. of word to perform the tag access operation.</param>
        public TagDataLoc(UInt16 aWordPointer, byte aWordCount)
        {
            // Without a bank argument the location always targets the EPC bank.
            this.memBank = MemoryBank.EPC;
            this.wordPointer = aWordPointer;
            this.wordCount = aWordCount;
        }

        /// <summary>
        /// Constructor of Tag Data Location. This constructor takes the memory bank number, starting offset in the tag and the no. of word to perfom the tag access operation.
        /// </summary>
        /// <param name="aWordPointer">Specifies the starting address in the tag for the tag access operation to execute.</param>
        /// <param name="aWordCount">Specifies the no. of word to perform the tag access operation.</param>
        public TagDataLoc(byte memBank, UInt16 aWordPointer, byte aWordCount)
        {
            // The memBank argument is the Gen2 bank number, 0 to 3, as in MemoryBank.
            this.memBank = (MemoryBank)memBank;
            this.wordPointer = aWordPointer;
            this.wordCount = aWordCount;
        }

        /// <summary>
        /// Constructor of Tag Data Location.This constructor takes sterting offset ,no. of word to perform the tag access operation and memory bank to read the tag.
        /// </summary>
        /// <param name="aWordPointer">Specifies the starting address in the tag for the tag access operation to execute.</param>
        /// <param name="aWordCount">Specifies the no. of word to perform the tag access operation.</param>
        /// <param name="aMemBank">Identifies the memory bank where tag access operation to execute.</param>
        public TagDataLoc(UInt16 aWordPointer, byte aWordCount, MemoryBank aMemBank)
        {
            // Word pointer and count are in 16 bit words, so a count of 4 from pointer 2 covers
            // bytes 4 to 11 of the bank.
            this.memBank = aMemBank;
            this.wordPointer = aWordPointer;
            this.wordCount = aWordCount;
        }

        /// <summary>
        /// Gets the memory bank selected.
        /// </summary>
        public MemoryBank MemBank
        {
            get
            {
                return memBank;
            }
        }


        /// <summary>
        /// Gets the Start Address (in Words) specified at the time of construction of this object.
        /// </summary>
        public UInt16 WordPointer
        {
            get
            {
                return (wordPointer);
            }
        }

        /// <summary>
        /// Gets the Number of Words specified at the time of construction of this object.
        /// </summary>
        public byte WordCount
        {
            get
            {
                return (wordCount);
            }
        }
	}
}
