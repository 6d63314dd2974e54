using System;

namespace TelbeLix
{
    // IRFIDTag Interface defines all operations that are permitted on any RFID TAG.
    public interface IRFIDTag
    {
        /// <summary>
        /// Both are raw byte arrays; EpcURI and the IsEPC96/IsEPC64 flags give alternate views of
        /// the identifier.
        /// </summary>
        byte[] TagData { get; }
        byte[] TagID { get; }

        string EpcURI { get; }
        byte ReadPageSize { get; }
        byte WritePageSize { get; }
        bool IsEPC96TagID { get; }
        bool IsEPC64TagID { get; }

        int TagIDLength { get; }
        bool IsIDInit { get; }
        DateTime LastSeen { get; }
        string ReaderName { get; }
        string AntennaName { get; }

        byte[] RawTagID { get; }
        TagType TagType { get; }

    }
}
