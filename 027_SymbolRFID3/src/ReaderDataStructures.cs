using System;

namespace Symbol.RFID3
{
    /// <summary>
    /// The TagData class defines the data type and operations for the Tag data.
    /// </summary>
    public class TagData
    {
        /// <summary>
        /// These fields are internal so the library can fill them from a read result, and the
        /// public getters below only return what was stored.
        /// </summary>
        internal string m_sTagID;
        internal uint m_nTagIDAllocated;
        internal UInt16 m_PC;
        internal UInt32 m_XPC;
        internal UInt16 m_CRC;
        internal UInt16 m_AntennaID;
        internal SByte  m_PeakRSSI;
        internal UInt16 m_ChannelIndex;
        internal UInt16 m_TagSeenCount;
        internal ACCESS_OPERATION_CODE  m_eOpCode;
        internal ACCESS_OPERATION_STATUS m_eOpStatus;
        internal MEMORY_BANK m_eMemoryBank;
        internal string m_MemoryBankData;
        internal uint m_nMemoryBankDataOffset;        
        internal uint m_nMemoryBankDataAllocated;
        internal TAG_EVENT m_tagEvent;
        internal DateTime m_tagEventTimeStamp;
        internal bool m_bContainsLocationInfo;
        /// <summary>
        /// This array is returned as is by TagDirectionalityInfoArray, so a caller holding the
        /// array can change its elements, and it stays null unless something assigns it.
        /// </summary>
        internal TagPortalDirectionalityInfo[] m_TagPortalDirectionalityInfo;

        public AccessOperationResult    AccessOperationResult;
        public LocationInfo             LocationInfo;
        public SeenTime                 SeenTime;

        /// <summary>
        /// SeenTime and LocationInfo are created here so callers can read them without a null
        /// check, while AccessOperationResult stays null until something assigns it.
        /// </summary>
        public TagData()
        {
            SeenTime = new SeenTime();
            LocationInfo = new LocationInfo();
        }
        

        /// <summary>
        /// Indicates whether the tag data contains the LocationInfo or not
        /// <see cref="LocationInfo"/> 
        /// </summary>
        public bool ContainsLocationInfo
        {
            get
            {
                return m_bContainsLocationInfo;
            }
        }

        /// <summary>
        /// Returns the tag id
        /// </summary>
        public string TagID 
        {
            get
            {
                return m_sTagID;
            }
        }

        /// <summary>
        /// Returns the tag id allocated by the application
        /// </summary>
        public uint TagIDAllocated
        {
            get
            {
                return m_nTagIDAllocated;
            }
        }

        /// <summary>
        /// Returns the protocol control component.
        /// </summary>
        public UInt16 PC
        {
            get
            {
                return m_PC;
            }
        }

        /// <summary>
        /// Returns the 1st word of the extended protocol control.
        /// </summary>
        public UInt16 XPC_W1
        {
            get
            {
                // The low 16 bits of the 32-bit XPC value form word 1; for example 0x12345678
                // gives 0x5678.
                return (UInt16)(m_XPC & (UInt16.MaxValue));
            }
        }

        /// <summary>
        /// Returns the 2nd word of the extended protocol control.
        /// </summary>
        public UInt16 XPC_W2
        {
            get
            {
                // The high 16 bits form word 2, shifted down before masking; for example
                // 0x12345678 gives 0x1234.
                return (UInt16)((m_XPC >> 16) & (UInt16.MaxValue));
            }
        }

        /// <summary>
        /// Returns the CRC.
        /// </summary>
        public UInt16 CRC
        {
            get
            {
                return m_CRC;
            }
        }

        /// <summary>
        /// Returns the antenna id.
        /// </summary>
        public UInt16 AntennaID
        {
            get
            {
                return m_AntennaID;
            }
        }

        /// <summary>
        /// Returns the peak RSSI.
        /// </summary>
        public SByte PeakRSSI
        {
            get
            {
                return m_PeakRSSI;
            }
        }


        /// <summary>
        /// Returns the channel index.
        /// </summary>
        public UInt16 ChannelIndex
        {
            get
            {
                return m_ChannelIndex;
            }
        }

        /// <summary>
        /// Returns the tag seen count.
        /// </summary>
        public UInt16 TagSeenCount
        {
            get
            {
                return m_TagSeenCount;
            }
        }

        /// <summary>
        /// Returns the Operation code.
        /// </summary>
        public ACCESS_OPERATION_CODE OpCode
        {
            get
            {
                return m_eOpCode;
            }
        }

        /// <summary>
        /// Returns the Operation Status.
        /// </summary>
        public ACCESS_OPERATION_STATUS OpStatus
        {
            get
            {
                return m_eOpStatus;
            }
        }


        /// <summary>
        /// Returns the Memory Bank.
        /// </summary>
        public MEMORY_BANK MemoryBank
        {
            get
            {
                return m_eMemoryBank;
            }
        }


        /// <summary>
        /// Returns the Memory Bank data.
        /// </summary>
        public string  MemoryBankData
        {
            get
            {
                return m_MemoryBankData;
            }
        }


        /// <summary>
        /// Returns the Memory bank offset.
        /// </summary>
        public uint MemoryBankDataOffset
        {
            get
            {
                return m_nMemoryBankDataOffset;
            }
        }

        /// <summary>
        /// Returns the number of bytes allocted for the MemoryBankData.
        /// </summary>
        public uint MemoryBankDataAllocated
        {
            get
            {
                return m_nMemoryBankDataAllocated;
            }
        }

        /// <summary>
        /// Returns the type of Tag Event.
        /// </summary>
        public TAG_EVENT TagEvent
        {
            get
            {
                return m_tagEvent;
            }
        }

        /// <summary>
        /// Returns the Tag Event Timestamp in UTC.
        /// </summary>
        public DateTime TagEventTimeStamp
        {
            get
            {
                // The value is returned exactly as stored, and this class applies no conversion to
                // UTC.
                return m_tagEventTimeStamp;
            }
        }

        /// <summary>
        /// Returns the array of Tag Portal Directionality Informations.
        /// </summary>
        public TagPortalDirectionalityInfo[] TagDirectionalityInfoArray
        {
            get
            {
                return m_TagPortalDirectionalityInfo;
            }
        }
    }

    /// <summary>
    /// The LocationInfo class contains data pertaining to the location of a Tag.
    /// </summary>
    public class LocationInfo
    {
        internal Int16 m_RelativeDistance;

        internal LocationInfo()
        {
            m_RelativeDistance = 0;
        }

        /// <summary>
        /// The relative distance from the antenna.
        /// </summary>
        public Int16 RelativeDistance
        {
            get
            {
                return m_RelativeDistance;
            }
        }
    }

    /// <summary>
    /// The AccessOperationResult class defines the data type and operations for the 
    /// parameters returned by the various tag access operations.
    /// </summary>
    public class AccessOperationResult
    {
        public FujitsuReadBlockLockResult FujitsuReadBlockLockResult;
        public FujitsuBurstWriteResult    FujitsuBurstWriteResult;
        public FujitsuBurstEraseResult    FujitsuBurstEraseResult;
        public Impinj.QTData              ImpinjQTData;
        public NXP.ChangeConfigResult     NXPChangeConfigResult;

        /// <summary>
        /// Every vendor-specific result starts as null, so a caller must check the one matching
        /// OpCode before reading it.
        /// </summary>
        internal AccessOperationResult()
        {
            FujitsuReadBlockLockResult = null;
            FujitsuBurstWriteResult = null;
            FujitsuBurstEraseResult = null;
            ImpinjQTData = null;
            NXPChangeConfigResult = null;
        }
    }

    /// <summary>
    /// The FujitsuReadBlockLockResult class indicates the result of the performing the
    /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK.
    /// </summary>
    public class FujitsuReadBlockLockResult
    {
        internal UInt16 m_blockLockStatus;
        internal FujitsuReadBlockLockResult()
        {
            m_blockLockStatus = 0;
        }

        /// <summary>
        /// Returns the command argument list parameter after successful execution of 
        /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK.
        /// </summary>
        public UInt16 BlockLockStatus
        {
            get
            {
                return m_blockLockStatus;
            }
        }
    }

    /// <summary>
    /// The FujitsuBurstWriteResult class indicates the result of the performing the
    /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_BURST_WRITE
    /// </summary>
    public class FujitsuBurstWriteResult
    {
        internal byte m_NumberOfBytesNotWritten;
        internal FujitsuBurstWriteResult()
        {
            m_NumberOfBytesNotWritten = 0;
        }

        /// <summary>
        /// Returns the command argument list parameter after successful execution of 
        /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_BURST_WRITE.
        /// </summary>
        public byte NumberOfBytesNotWritten
        {
            get
            {
                return m_NumberOfBytesNotWritten;                
            }
        }
    }

    /// <summary>
    /// The FujitsuBurstEraseResult class indicates the result of the performing the
    /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_BURST_ERASE
    /// </summary>
    public class FujitsuBurstEraseResult
    {
        internal byte m_NumberOfBytesNotErased;
        internal FujitsuBurstEraseResult()
        {
            m_NumberOfBytesNotErased = 0;
        }

        /// <summary>
        /// Returns the command argument list parameter after successful execution of 
        /// AccessOperationCode.ACCESS_OPERATION_FUJITSU_BURST_ERASE
        /// </summary>
        public byte NumberOfBytesNotErased
        {
            get
            {
                return m_NumberOfBytesNotErased;
            }
        }
    }

    /// <summary>
    /// Stores the Tag seen time.
    /// </summary>
    public class SeenTime
    {
        /// <summary>
        /// Both parts are created in the constructor and have no setters, so UpTime and UTCTime
        /// never return null.
        /// </summary>
        UpTime m_UpTime;
        UTCTime m_UTCTime;
        internal SeenTime()
        {
            m_UpTime = new UpTime();
            m_UTCTime = new UTCTime();
        }

        /// <summary>
        /// UpTime since last reader reboot.
        /// </summary>
        public UpTime UpTime
        {
            get
            {
                return m_UpTime;
            }
        }
        
        /// <summary>
        /// Returns the seen time in UTC.
        /// </summary>
        public UTCTime UTCTime
        {
            get
            {
                return m_UTCTime;
            }
        }
    }

    /// <summary>
    /// Stores the Tag UpTime based on Reader
    /// </summary>
    public class UpTime
    {
        internal UInt64 m_FirstSeenTimeStamp;
        internal UInt64 m_LastSeenTimeStamp;

        /// <summary>
        /// Both timestamps stay at zero until the library fills them in.
        /// </summary>
        internal UpTime()
        {
        }

        /// <summary>
        /// TimeStamp of the tag first seen in microseconds since last reboot.
        /// </summary>
        public UInt64 FirstSeenTimeStamp
        {
            get
            {
                return m_FirstSeenTimeStamp;
            }
        }

        /// <summary>
        /// TimeStamp of the tag last seen in microseconds since last reboot.
        /// </summary>
        public UInt64 LastSeenTimeStamp
        {
            get
            {
                return m_LastSeenTimeStamp;
            }
        }

    }

    /// <summary>
    /// Stores the Tag seen time in UTC
    /// </summary>
    public class UTCTime
    {
        internal DateTime m_FirstSeenTimeStamp;
        internal DateTime m_LastSeenTimeStamp;

        /// <summary>
        /// new DateTime() is DateTime.MinValue, which a caller can tell apart from a real seen time
        /// only if the reader never reports that value.
        /// </summary>
        internal UTCTime()
        {
            m_FirstSeenTimeStamp = new DateTime();
            m_LastSeenTimeStamp = new DateTime();
        }

        /// <summary>
        /// Tag first seen time stamp.
        /// </summary>
        public DateTime FirstSeenTimeStamp
        {
            get
            {
                return m_FirstSeenTimeStamp;
            }
        }

        /// <summary>
        /// Tag last seen time stamp.
        /// </summary>
        public DateTime LastSeenTimeStamp
        {
            get
            {
                return m_LastSeenTimeStamp;
            }
        }
    }

    /// <summary>
    /// The TagPortalDirectionalityInfo class defines the data type and operations for 
    /// portal directionality information of a tag.
    /// </summary>
    public class TagPortalDirectionalityInfo
    {
        internal DateTime   m_eventTimeStamp;
        internal UInt16     m_sourceID;
        internal byte       m_confidenceLevel;

        /// <summary>
        /// Event timestamp of the tag entry in portal event.
        /// </summary>
        public DateTime EventTimeStamp
        {
            get
            {
                return m_eventTimeStamp;
            }
        }

        /// <summary>
        /// Source id of the tag entry in portal event.
        /// </summary>
        public UInt16 SourceID
        {
            get
            {
                return m_sourceID;
            }
        }

        /// <summary>
        /// Confidence level of the tag entry in portal event.
        /// </summary>
        public byte ConfidenceLevel
        {
            get
            {
                return m_confidenceLevel;
            }
        }
    }

    /// <summary>
    /// The VersionInfo class retrieves the version numbers of the software components 
    /// those are part of the software bundle. <see cref="ReaderManagement.SystemInfo"/>
    /// To retrieves the specific component version use any one of the below classes. 
    /// <see cref="ReaderManagement.SoftwareUpdate.SLRAppVersion"/>, 
    /// <see cref="ReaderManagement.SoftwareUpdate.ROSAppVersion"/>, 
    /// <see cref="ReaderManagement.SoftwareUpdate.SabreFirmwareVersion"/>, 
    /// <see cref="ReaderManagement.SoftwareUpdate.ControllerFirmwareVersion"/>
    /// </summary>
    public class VersionInfo
    {
        internal IntPtr m_hReaderHandle;
        string m_sVersion;

        internal VersionInfo()
        {
            m_sVersion = String.Empty;
        }

        /// <summary>
        /// Nothing is released here, because this object owns no native resource of its own.
        /// </summary>
        internal void Dispose()
        {
        }

        /// <summary>
        /// Returns the version number of the software bundle. 
        /// <see cref="ReaderManagement.SystemInfo"/>
        /// </summary>
        public string Version
        {
            get
            {
                // The empty string marks that the version has not been fetched yet, so the native
                // call runs on first use and the result is cached afterwards.
                if (String.Empty == m_sVersion)
                {
                    VERSION_INFO    versionInfo = new VERSION_INFO();
                    RFIDResults     error;

                    error = CAPIAccess.GetDllVersionInfo(ref versionInfo);
                    if (RFIDResults.RFID_API_SUCCESS != error)
                    {
                        // The last argument is false, which matches the other calls in this
                        // library made without a logged-in connection; no reader connection is
                        // needed to get the DLL version.
                        ProcessErrorCode.ThrowException(m_hReaderHandle, "Version",
                                                        error, false);
                    }

                    // If the native call returned an empty dllVersion, the cache stays empty and
                    // the next read calls the native layer again.
                    m_sVersion = versionInfo.dllVersion;
                }
                return m_sVersion;
            }
        }
    }

    
}

namespace System.Reflection
{
    /// <summary>
    /// By default assembly & file version contains  same values.
    /// This attribute used to make these two version numbers different.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class AssemblyFileVersionAttribute : Attribute
    {
        private string m_fileVersion;

        /// <summary>
        /// Initializes an instance of the AssemblyFileVersionAttribute class,
        /// specifying the Version.
        /// </summary>
        /// <param name="version">The Build-ID of the fixpatch.</param>
        public AssemblyFileVersionAttribute(string version)
        {
            m_fileVersion = version;
        }

        /// <summary>
        /// Gets the Version.
        /// </summary>
        /// <returns>Version</returns>
        public string Version
        {
            get
            {
                return m_fileVersion;
            }
            set
            {
                m_fileVersion = value;
            }
        }
    }
}
