using System;

namespace Symbol.RFID3
{
	/// <summary>
	/// Translates into RFID_TAG_STORAGE_SETTINGS
	/// </summary>
	public class TagStorageSettings
	{
		/// <summary>
		/// Default limits applied by the parameterless constructor: 4096 tags, 64 memory-bank bytes
		/// and 12 tag ID bytes.
		/// </summary>
		private const uint MAX_TAG_COUNT = 4096 ;
		private const uint MAX_SIZE_MEMORY_BANK = 64 ;
		private const uint MAX_TAGID_LENGTH = 12;

		private uint  m_nMaxTagCount;  // maximum tag count
		private uint  m_nMaxMemoryBankByteCount; // maximum memory bank size
		private uint  m_nMaxTagIDByteCount;  // maximum tag ID length
		private TAG_FIELD m_nTagFields;  
		private bool	  m_bEnableAccessReports;
		/// <summary>
		/// Not set by any constructor, so it stays false unless the property is assigned.
		/// </summary>
		private bool m_bDiscardTagsOnInventoryStop;

		public TagStorageSettings()
		{
			m_nMaxTagCount = MAX_TAG_COUNT;
			m_nMaxMemoryBankByteCount = MAX_SIZE_MEMORY_BANK;
			m_nMaxTagIDByteCount = MAX_TAGID_LENGTH;
			m_nTagFields = TAG_FIELD.ALL_TAG_FIELDS;
			m_bEnableAccessReports = false;
		}
	
		
		/// <summary>
		/// This overload leaves access reports off, as the field default is false.
		/// </summary>
		public TagStorageSettings(uint maxTagCount, uint maxSizeMemoryBank, uint maxTagIDByteCount)
		{
			m_nMaxTagCount = maxTagCount;
			m_nMaxMemoryBankByteCount = maxSizeMemoryBank;
			m_nMaxTagIDByteCount = maxTagIDByteCount;
			m_nTagFields = TAG_FIELD.ALL_TAG_FIELDS;
		}

		public TagStorageSettings(uint maxTagCount, uint maxMemoryBankByteCount, uint maxTagIDByteCount, TAG_FIELD tagFields, bool enableAccessReports)
		{
			m_nMaxTagCount = maxTagCount;
			m_nMaxMemoryBankByteCount = maxMemoryBankByteCount;
			m_nMaxTagIDByteCount = maxTagIDByteCount;
			m_nTagFields = tagFields;
			m_bEnableAccessReports = enableAccessReports;
		}

		/// <summary>
		/// Max tag count.
		/// </summary>
		public uint MaxTagCount
		{
			set
			{
				m_nMaxTagCount = value;
			}
			get
			{
				return m_nMaxTagCount;
			}

		}

		/// <summary>
		/// Max Memory Bank size.
		/// </summary>
		public uint MaxSizeMemoryBank
		{
			set
			{
				m_nMaxMemoryBankByteCount = value;
			}
			get
			{
				return m_nMaxMemoryBankByteCount;
			}
		}

		/// <summary>
		/// Max TagId size.
		/// </summary>
		public uint MaxTagIDLength
		{
			set
			{
				m_nMaxTagIDByteCount = value;
			}
			get
			{
				return m_nMaxTagIDByteCount;
			}
		}

		/// <summary>
		/// Gets the Tag Fields
		/// </summary>
		public TAG_FIELD TagFields
		{
			set
			{
				m_nTagFields = value;
			}
			get
			{
				return m_nTagFields;
			}
		}

		/// <summary>
		/// Enables/Disables Access reports
		/// </summary>
		public bool EnableAccessReports
		{
			set 
			{ 
				m_bEnableAccessReports = value; 
			}

			get
			{
				return m_bEnableAccessReports;
			}
		}

		/// <summary>
		/// Discard inventoried tags in the tag storage after the inventory operation stops
		/// </summary>
		public bool DiscardTagsOnInventoryStop
		{
			set { m_bDiscardTagsOnInventoryStop = value; }
			get { return m_bDiscardTagsOnInventoryStop; }
		}
	
	}

}
