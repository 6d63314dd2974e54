using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TelbeLix
{
    //
    //  This the common information stored for each tag.
    //
    internal class RFIDTag
    {
        // Have a single TagReadEvent now, but this may change for 
        //   other protocols.
        private TagReadEvent tagEvent_;
        // id
        private byteList tagID;


        // TagReadEvent property
        public TagReadEvent TagEvent
        {
            get { return tagEvent_; }
            set { tagEvent_ = value; }
        }

        public String TagID
        {
            get
            {
                // The id list must be set, because a null list from the constructor makes TagID,
                // ToByteArray and ToString throw.
                return tagID.ToHexString();
            }
        }

        public byte[] ToByteArray
        {
            get { return tagID.ToArray(); }
        }
        public override string ToString()
        {
            return tagID.ToHexString();
        }

        /// <summary>
        /// Always EPC Gen2, since nothing in this class assigns another protocol.
        /// </summary>
        RFIDProtocol protocol = RFIDProtocol.EPCGen2;
        // Protocol 
        public RFIDProtocol Protocol
        {
            get { return protocol; }
        }

        // Constructor
        public RFIDTag(byteList tagID)
        {
            this.tagID = tagID;
        }
    }
}
