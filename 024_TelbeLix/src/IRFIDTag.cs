using System;

namespace TelbeLix
{
    /// <summary>
    /// Interface to represent a tag
    /// </summary>
    public interface IRFIDTag
    { 
        // byte[] TagData
        // Tag Data
        // set to null if data not read
        byte[] TagData {get;}
      
        // byte[] TagID
        // Tag ID
        byte[] TagID {get;}

        // string EpcURI
        // Tag EPC URI
        string EpcURI{get;}

        // byte ReadPageSize
        byte ReadPageSize{get;}

        // byte WritePageSize
        byte WritePageSize{get;}

        // bool IsEPC96TagID
        // Is the tag id with 96 bits
        // return false for all non EPC tagIDs
        bool IsEPC96TagID{get;}

        // bool IsEPC64TagID
        //  Is the tag id with 64 bits
        // return false for all non EPC tagIDs
        bool IsEPC64TagID{get;}

        // int TagIDLength
        // Returns length of the tagID
        int TagIDLength{get;}

        // bool IsIDInit
        // is ID initialized
        // Will be set to false, if tag will not have proper tag id
        bool IsIDInit{get;}
        
        // LastSeen{get;}
        // Last seen
        DateTime LastSeen{get;}
        
        // string ReaderName
        // Reader Name 
        string ReaderName {get;}
        
        //string AntennaName
        // Antenna Name
        string AntennaName {get;}

        // byte[] RawTagID
        // Raw Tag Id
        byte[] RawTagID {get;}

        //TagType TagType
        // TagType
        TagType TagType{get;}

        //ulong AccessStatus
        // Get the access status for Gen2
        ulong AccessStatus {get;}
    }

}
