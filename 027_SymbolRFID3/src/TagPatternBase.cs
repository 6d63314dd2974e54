using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// A tag pattern: the bits to compare in a memory bank (offset and counts in bits), with an
	/// optional mask.
	/// </summary>
	public class TagPatternBase
	{
		/// <summary>
		/// Constructor that initializes the class with default values
		/// </summary>
		public TagPatternBase()
		{
			m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
		}

		/// <summary>
		/// Gets or sets the memory bank the pattern is compared with
		/// </summary>
		public MEMORY_BANK MemoryBank
		{
			get { return m_eMemoryBank; }
			set { m_eMemoryBank = value; }
		}

		/// <summary>
		/// Gets or sets the offset in bits within the memory bank
		/// </summary>
		public uint BitOffset
		{
			get { return m_nBitOffset; }
			set { m_nBitOffset = value; }
		}

		/// <summary>
		/// Gets or sets the pattern bytes
		/// </summary>
		public byte[] TagPattern
		{
			get { return m_TagPattern; }
			set { m_TagPattern = value; }
		}

		/// <summary>
		/// Gets or sets the length of the pattern in bits
		/// </summary>
		public uint TagPatternBitCount
		{
			get { return m_nTagPatternBitCount; }
			set { m_nTagPatternBitCount = value; }
		}

		/// <summary>
		/// Gets or sets the mask bytes
		/// </summary>
		public byte[] TagMask
		{
			get { return m_TagMask; }
			set { m_TagMask = value; }
		}

		/// <summary>
		/// Gets or sets the length of the mask in bits
		/// </summary>
		public uint TagMaskBitCount
		{
			get { return m_nTagMaskBitCount; }
			set { m_nTagMaskBitCount = value; }
		}

		MEMORY_BANK m_eMemoryBank;
		uint m_nBitOffset;
		byte[] m_TagPattern;
		uint m_nTagPatternBitCount;
		byte[] m_TagMask;
		uint m_nTagMaskBitCount;
	}
}
