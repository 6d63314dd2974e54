using System;

namespace TelbeLix
{
    /// <summary>
    ///  Describes a tag memory location.
    /// </summary>
    public struct TagDataLoc
    {
        /// <summary>
        /// default(TagDataLoc) skips every constructor, leaving memBank as the enum's zero value
        /// rather than the EPC set by the first constructor.
        /// </summary>
        private Gen2.MemoryBank memBank;
        /// <summary>
        /// Counts 16-bit words from the start of the bank, so the byte offset is twice this value.
        /// </summary>
        private UInt16 wordPointer;
        /// <summary>
        /// A Byte, so at most 255. No constructor checks it against the pointer or the bank size.
        /// </summary>
        private Byte wordCount;

        /// <summary>
        ///  Initializes a new instance of the TelbeLix.TagDataLoc class. The
        ///  MemoryBank field is set to Gen2.MemoryBank.EPC by default.
        ///  
        /// </summary>
        /// <param name="wordPointer">Word pointer. Word location within the bank. (A single word is composed of two bytes)</param>
        /// <param name="wordCount">Byte count (axcept for Fixed length records : bytes count should be multiple of words)</param>
        public TagDataLoc(UInt16 wordPointer, Byte wordCount)
        {
            // The memory bank defaults to EPC here. The other constructors take it from the
            // caller.
            this.memBank = Gen2.MemoryBank.EPC;
            this.wordPointer = wordPointer;
            this.wordCount = wordCount;
        }

         /// <summary>
        ///  Initializes a new instance of the TelbeLix.TagDataLoc class.
        /// </summary>
        /// <param name="memoryBank"> memoryBank</param>
        /// <param name="wordPointer">Word pointer. Word location within the bank. (A single word is composed of two bytes)</param>
        /// <param name="wordCount">Byte count (axcept for Fixed length records : bytes count should be multiple of words)</param>

        public TagDataLoc(Gen2.MemoryBank memoryBank, UInt16 wordPointer, Byte wordCount)
        {
            this.memBank = memoryBank;
            this.wordPointer = wordPointer;
            this.wordCount = wordCount;
        }

        /// <summary>
        ///  Initializes a new instance of the TelbeLix.TagDataLoc class.
        /// </summary>
        /// <param name="wordPointer">Word pointer. Word location within the bank. (A single word is composed of two bytes)</param>
        /// <param name="wordCount">Byte count (axcept for Fixed length records : bytes count should be multiple of words)</param>
        /// <param name="memoryBank">memoryBank</param>
        [Obsolete("use : memoryBank, wordPorinter, wordCount  version in future")]
        public TagDataLoc(UInt16 wordPointer, Byte wordCount, Gen2.MemoryBank memoryBank)
        {
            // Same fields as the preferred constructor, with the arguments in a different order.
            this.memBank = memoryBank;
            this.wordPointer = wordPointer;
            this.wordCount = wordCount;
        }

        /// <summary>
        ///  Gets the memory bank.
        /// </summary>
        public Gen2.MemoryBank MemBank
        {
            get { return this.memBank; }
        }

        /// <summary>
        ///  Gets the word pointer.
        /// </summary>
        public UInt16 WordPointer
        {
            get { return this.wordPointer; }
        }

        /// <summary>
        ///  Gets the number of bytes.
        /// </summary>
        public Byte WordCount
        {
            get { return this.wordCount; }
        }
    }
}
