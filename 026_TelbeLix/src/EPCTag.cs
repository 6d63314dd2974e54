/*
 * Models a Gen2 EPC tag on top of TagBase: the base copies the ID, a constructor may add the EPC
 * URI and data, and Init then sets fixed capability flags and the tag type.
 */
namespace TelbeLix
{
	internal class EPCTag: TagBase
	{
		private string m_EpcUri = string.Empty;
		public EPCTag(byte[] tagSN) : base((byte[])tagSN)
		{
			Init();
		}
		public EPCTag(byte[] tagSN, string epcTagURN) : base((byte[])tagSN)
		{
			m_EpcUri = epcTagURN;
			isTagIdInitialized = true;
			Init();
		}
		public EPCTag(byte[] tagSN, string epcTagURN, byte[] tagData) : base((byte[])tagSN)
		{
			m_EpcUri = epcTagURN;
			isTagIdInitialized = true;
			// Runs before Init, so null or empty data throws InternalErrorException before any
			// flag is set.
			SetTagData(tagData);
			Init();
		}
		private void Init()
		{
			isEPCComplaint = true;
			maxDataLength = 0;
			minDataLength = 0;
			readPageSize = 0;
			writePageSize = 0;
			lockable = false;
			canRead = true;
			canWrite = true;
			isProprietary = false;
			isISO15693_2Compliant = false;
			isISO15693_3Compliant = false;	
			isISO14443_TypeACompliant = false;	
			supportsAnticollision = false;
			vendorName = "";
			description = "EPC Class Tag.";
			
			tagType = TagType.EPCClass1_GEN2;
		}
		public override string EpcURI 
		{
			get
			{
				// Empty string when built without a URI; overrides the base property, which
				// throws.
				return m_EpcUri;
			}
		}
	}
}
