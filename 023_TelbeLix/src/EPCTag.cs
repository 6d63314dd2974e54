/*
 * Represents a read EPC Gen2 tag on top of TagBase. Each constructor takes the serial bytes,
 * optionally with the EPC URN and the tag data, then calls Init to fix the capability fields for
 * this tag kind. The set methods let callers fill in channel, phase, range and RSSI after
 * construction.
 */
using System;

namespace TelbeLix
{
    internal class EPCTag : TagBase
    {
        private System.String m_EpcUri = String.Empty;

        public EPCTag(byte[] tagSN)
            : base(tagSN)
        {
            // This form leaves the URN empty and does not touch isTagIdInitialized.
            Init();
        }

        public EPCTag(byte[] tagSN, string epcTagURN)
            : base(tagSN)
        {
            m_EpcUri = epcTagURN;
            // The id is marked as known only by the constructors that receive a URN.
            this.isTagIdInitialized = true;
            Init();
        }

        public EPCTag(byte[] tagSN, string epcTagURN, byte[] tagData)
            : base(tagSN)
        {
            m_EpcUri = epcTagURN;
            this.isTagIdInitialized = true;
            // Init runs after SetTagData and assigns only capability fields, so the stored data is
            // kept.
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
            tagType = TelbeLix.TagType.EPCClass1_GEN2;
        }

        public override String EpcURI
        {
            get
            {
                return m_EpcUri;
            }
        }

        public void setChannel(ushort channel)
        {
            this.channel_ = channel;
        }

        public void setPhase(double phase)
        {
            this.phase_ = phase;
        }

        public void setRange(Range range)
        {
            this.range_ = range;
        }

        public void setRSSI(ushort rssi)
        {
            this.rssi_ = rssi;
        }
    }
}
