#region Using directives

using System;
using Symbol.RFID3;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents NXP tags statistical data.
    /// </summary>
    public class NXPStats
    {
        /// <summary>
        /// Each counter is filled in internally and stays zero until then; the public view is
        /// read-only.
        /// </summary>
        internal UInt32 m_ChangeEASSuccessCount;
        internal UInt32 m_ChangeEASFailureCount;
        internal UInt32 m_EASAlarmSuccessCount;
        internal UInt32 m_EASAlarmFailureCount;
        internal UInt32 m_ReadProtectSuccessCount;
        internal UInt32 m_ReadProtectFailureCount;
        internal UInt32 m_ResetReadProtectSuccessCount;
        internal UInt32 m_ResetReadProtectFailureCount;
        internal UInt32 m_CalibrateSuccessCount;
        internal UInt32 m_CalibrateFailureCount;
        internal UInt32 m_ChangeConfigSuccessCount;
        internal UInt32 m_ChangeConfigFailureCount;

        /// <summary>
        /// Internal only, so instances come from ReaderStatistics.
        /// </summary>
        internal NXPStats()
        {
        }

        /// <summary>
        /// Get value for number of Change EAS successful operations
        /// </summary>
        public UInt32 ChangeEASSuccessCount
        {
            get {return m_ChangeEASSuccessCount;}
        }

        /// <summary>
        /// Get value for number of Change EAS failed operations
        /// </summary>
        public UInt32 ChangeEASFailureCount
        {
            get { return m_ChangeEASFailureCount; }
        }

        /// <summary>
        /// Get value for number of successful EAS alarm operations
        /// </summary>
        public UInt32 EASAlarmSuccessCount
        {
            get { return m_EASAlarmSuccessCount; }
        }

        /// <summary>
        /// Get value for number of failed EAS alarm operations
        /// </summary>
        public UInt32 EASAlarmFailureCount
        {
            get { return m_EASAlarmFailureCount; }
        }

        /// <summary>
        /// Get value for number of successful Read Protect operations
        /// </summary>
        public UInt32 ReadProtectSuccessCount
        {
            get { return m_ReadProtectSuccessCount; }
        }

        /// <summary>
        /// Get value for number of failed Read Protect operations
        /// </summary>
        public UInt32 ReadProtectFailureCount
        {
            get { return m_ReadProtectFailureCount; }
        }

        /// <summary>
        /// Get value for number of successful Reset Read Protect successful operations
        /// </summary>
        public UInt32 ResetReadProtectSuccessCount
        {
            get { return m_ResetReadProtectSuccessCount; }
        }

        /// <summary>
        /// Get value for number of failed Reset Read Protect failed operations
        /// </summary>
        public UInt32 ResetReadProtectFailureCount
        {
            get { return m_ResetReadProtectFailureCount; }
        }

        /// <summary>
        /// Get value for number of successful Calibrate operations
        /// </summary>
        public UInt32 CalibrateSuccessCount
        {
            get { return m_CalibrateSuccessCount; }
        }

        /// <summary>
        /// Get value for number of failed Calibrate operations
        /// </summary>
        public UInt32 CalibrateFailureCount
        {
            get { return m_CalibrateFailureCount; }
        }

        /// <summary>
        /// Get value for number of successful Change Config operations
        /// </summary>
        public UInt32 ChangeConfigSuccessCount
        {
            get { return m_ChangeConfigSuccessCount; }
        }

        /// <summary>
        /// Get value for number of failed Change Config operations
        /// </summary>
        public UInt32 ChangeConfigFailureCount
        {
            get { return m_ChangeConfigFailureCount; }
        }
    }

    /// <summary>
    /// This class represents Fujitsu tags statistical data.
    /// </summary>
    public class FujitsuStats
    {
        /// <summary>
        /// Counters are kept as success and failure pairs per operation and start at zero.
        /// </summary>
        internal UInt32 m_ChangeWordLockSuccessCount;
        internal UInt32 m_ChangeWordLockFailureCount;
        internal UInt32 m_ChangeBlockLockSuccessCount;
        internal UInt32 m_ChangeBlockLockFailureCount;
        internal UInt32 m_ReadBlockLockSuccessCount;
        internal UInt32 m_ReadBlockLockFailureCount;
        internal UInt32 m_ChangeBlockOrAreaGroupPasswordSuccessCount;
        internal UInt32 m_ChangeBlockOrAreaGroupPasswordFailureCount;
        internal UInt32 m_BurstWriteSuccessCount;
        internal UInt32 m_BurstWriteFailureCount;
        internal UInt32 m_BurstEraseSuccessCount;
        internal UInt32 m_BurstEraseFailureCount;
        internal UInt32 m_AreaReadLockSuccessCount;
        internal UInt32 m_AreaReadLockFailureCount;
        internal UInt32 m_AreaWriteLockSuccessCount;
        internal UInt32 m_AreaWriteLockFailureCount;
        internal UInt32 m_AreaWriteLockWOPasswordSuccessCount;
        internal UInt32 m_AreaWriteLockWOPasswordFailureCount;

        /// <summary>
        /// Internal only; ReaderStatistics creates the single instance.
        /// </summary>
        internal FujitsuStats()
        {
        }

        /// <summary>
        /// Get value of count for Change Word Lock successful operations
        /// </summary>
        public UInt32 ChangeWordLockSuccessCount
        {
            get { return m_ChangeWordLockSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Change Word Lock failed operations
        /// </summary>
        public UInt32 ChangeWordLockFailureCount
        {
            get { return m_ChangeWordLockFailureCount; }
        }

        /// <summary>
        /// Get value of count for Change Block Lock successful operations
        /// </summary>
        public UInt32 ChangeBlockLockSuccessCount
        {
            get { return m_ChangeBlockLockSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Change Block Lock failed operations
        /// </summary>
        public UInt32 ChangeBlockLockFailureCount
        {
            get { return m_ChangeBlockLockFailureCount; }
        }

        /// <summary>
        /// Get value of count for Read Block Lock successful operations
        /// </summary>
        public UInt32 ReadBlockLockSuccessCount
        {
            get { return m_ReadBlockLockSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Read Block Lock failed operations
        /// </summary>
        public UInt32 ReadBlockLockFailureCount
        {
            get { return m_ReadBlockLockFailureCount; }
        }

        /// <summary>
        /// Get value of count for Change Block or Area Group Password successful operations
        /// </summary>
        public UInt32 ChangeBlockOrAreaGroupPasswordSuccessCount
        {
            get { return m_ChangeBlockOrAreaGroupPasswordSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Change Block or Area Group Password failed operations
        /// </summary>
        public UInt32 ChangeBlockOrAreaGroupPasswordFailureCount
        {
            get { return m_ChangeBlockOrAreaGroupPasswordFailureCount; }
        }

        /// <summary>
        /// Get value of count for Burst Write successful operations
        /// </summary>
        public UInt32 BurstWriteSuccessCount
        {
            get { return m_BurstWriteSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Burst Write failed operations
        /// </summary>
        public UInt32 BurstWriteFailureCount
        {
            get { return m_BurstWriteFailureCount; }
        }

        /// <summary>
        /// Get value of count for Burst Erase successful operations
        /// </summary>
        public UInt32 BurstEraseSuccessCount
        {
            get { return m_BurstEraseSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Burst Erase failed operations
        /// </summary>
        public UInt32 BurstEraseFailureCount
        {
            get { return m_BurstEraseFailureCount; }
        }

        /// <summary>
        /// Get value of count for Area Read Lock successful operations
        /// </summary>
        public UInt32 AreaReadLockSuccessCount
        {
            get { return m_AreaReadLockSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Area Read Lock failed operations
        /// </summary>
        public UInt32 AreaReadLockFailureCount
        {
            get { return m_AreaReadLockFailureCount; }
        }

        /// <summary>
        /// Get value of count for Area Write Lock successful operations
        /// </summary>
        public UInt32 AreaWriteLockSuccessCount
        {
            get { return m_AreaWriteLockSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Area Write Lock failed operations
        /// </summary>
        public UInt32 AreaWriteLockFailureCount
        {
            get { return m_AreaWriteLockFailureCount; }
        }

        /// <summary>
        /// Get value of count for Area Write Lock Without Password successful operations
        /// </summary>
        public UInt32 AreaWriteLockWOPasswordSuccessCount
        {
            get { return m_AreaWriteLockWOPasswordSuccessCount; }
        }

        /// <summary>
        /// Get value of count for Area Write Lock Without Password failed operations
        /// </summary>
        public UInt32 AreaWriteLockWOPasswordFailureCount
        {
            get { return m_AreaWriteLockWOPasswordFailureCount; }
        }
    }

    /// <summary>
    /// This class represents Impinj tags statistical data.
    /// </summary>
    public class ImpinjStats
    {
        /// <summary>
        /// The field spelling differs from the QTSuccessCount property that exposes it.
        /// </summary>
        internal UInt32 m_QTSuccesCount;
        internal UInt32 m_QTFailureCount;

        internal ImpinjStats()
        {
        }

        /// <summary>
        /// Get value of count for QT successful operations
        /// </summary>
        public UInt32 QTSuccessCount
        {
            // Returns m_QTSuccesCount, the field with the shorter spelling.
            get { return m_QTSuccesCount; }
        }

        /// <summary>
        /// Get value of count for QT failed operations
        /// </summary>
        public UInt32 QTFailureCount
        {
            get { return m_QTFailureCount; }
        }
    }

    /// <summary>
	/// This class represents Radio Device Tag Statistics.
	/// </summary>
    public class ReaderStatistics        
    {       
        #region Private Data
        /// <summary>
        /// Counters in this class are only read out; nothing here queries the reader.
        /// </summary>
        internal IntPtr m_hReaderManagementHandle;
        //hybrid tag operation counters
        internal UInt32 m_IdentifiedSuccessCount;
        /// <summary>
        /// All counters are unsigned 32-bit values, starting at zero until filled in.
        /// </summary>
        internal UInt32 m_IdentifiedFailureCount;
        internal UInt32 m_ReadSuccessCount;
        internal UInt32 m_ReadFailureCount;
        internal UInt32 m_WriteSuccessCount;
        internal UInt32 m_WriteFailureCount;
        internal UInt32 m_KillSuccessCount;
        internal UInt32 m_KillFailureCount;
        internal UInt32 m_LockSuccessCount;
        internal UInt32 m_LockFailureCount;
        internal UInt32 m_BlockWriteSuccessCount;
        internal UInt32 m_BlockWriteFailureCount;
        internal UInt32 m_BlockEraseSuccessCount;
        internal UInt32 m_BlockEraseFailureCount;
        internal UInt32 m_BlockPermalockSuccessCount;
        internal UInt32 m_BlockPermalockFailureCount;
        //NXP category counters
        internal NXPStats m_NXPStats;
        //Fujitsu category counters
        internal FujitsuStats m_FujitsuStats;
        //Impinj category counters
        internal ImpinjStats m_ImpinjStats;
        #endregion // Private Data

        #region Constructor/Destructor
        /// <summary>
        /// The vendor sub-objects are created once, so NXP, Fujitsu and Impinj never return null.
        /// </summary>
        internal ReaderStatistics()
        {
            m_NXPStats = new NXPStats();
            m_FujitsuStats = new FujitsuStats();
            m_ImpinjStats = new ImpinjStats();
        }

        /// <summary>
        /// Has no body, so it releases nothing.
        /// </summary>
        internal void Dispose()
        {
        }
        #endregion // Constructor/Destructor

        #region Hybrid Tag Operations
        /// <summary>
        /// Get Successful Identified Count. Number of tags successfully identified.
        /// </summary>
        public UInt32 IdentifiedSuccessCount
        {
            get { return m_IdentifiedSuccessCount; }
        }

        /// <summary>
        /// Get Failed Identified Count.
        /// </summary>
        public UInt32 IdentifiedFailureCount
        {
            get { return m_IdentifiedFailureCount; }
        }

        /// <summary>
        /// Get Successful Read Count.
        /// </summary>
        public UInt32 ReadSuccessCount
        {
            get { return m_ReadSuccessCount; }
        }

        /// <summary>
        /// Get Failed Read Count
        /// </summary>
        public UInt32 ReadFailureCount
        {
            get { return m_ReadFailureCount; }
        }

        /// <summary>
        /// Get Successful Write Count
        /// </summary>
        public UInt32 WriteSuccessCount
        {
            get { return m_WriteSuccessCount; }
        }

        /// <summary>
        /// Get Failed Write Count.
        /// </summary>
        public UInt32 WriteFailureCount
        {
            get { return m_WriteFailureCount; }
        }

        /// <summary>
        /// Get Successful Kill Count.
        /// </summary>
        public UInt32 KillSuccessCount
        {
            get { return m_KillSuccessCount; }
        }

        /// <summary>
        /// Get Failed Kill Count.
        /// </summary>
        public UInt32 KillFailureCount
        {
            get { return m_KillFailureCount; }
        }

        /// <summary>
        /// Lock Success count. Number of successful lock operations.
        /// </summary>
        public UInt32 LockSuccessCount
        {
            get { return m_LockSuccessCount; }
        }

        /// <summary>
        /// Lock Failure Count. Number of failed lock operations.
        /// </summary>
        public UInt32 LockFailureCount
        {
            get { return m_LockFailureCount; }
        }

        /// <summary>
        /// Get Successful Block Write Count.
        /// </summary>
        public UInt32 BlockWriteSuccessCount
        {
            get { return m_BlockWriteSuccessCount; }
        }

        /// <summary>
        /// Get Failed Block Write Count.
        /// </summary>
        public UInt32 BlockWriteFailureCount
        {
            get { return m_BlockWriteFailureCount; }
        }

        /// <summary>
        /// Get Successful Block Erase Count.
        /// </summary>
        public UInt32 BlockEraseSuccessCount
        {
            get { return m_BlockEraseSuccessCount; }
        }

        /// <summary>
        /// Get Failed Block Erase Count.
        /// </summary>
        public UInt32 BlockEraseFailureCount
        {
            get { return m_BlockEraseFailureCount; }
        }

        /// <summary>
        /// Get Successful Block Permalock Count.
        /// </summary>
        public UInt32 BlockPermalockSuccessCount
        {
            get { return m_BlockPermalockSuccessCount; }
        }

        /// <summary>
        /// Get Failed Block Permalock Count.
        /// </summary>
        public UInt32 BlockPermalockFailureCount
        {
            get { return m_BlockPermalockFailureCount; }
        }

        /// <summary>
        /// Get NXP tag category statistics.
        /// </summary>
        public NXPStats NXP
        {
            // Returns the live sub-object, not a copy, so it shows any later updates to the
            // counters.
            get { return m_NXPStats; }
        }

        /// <summary>
        /// Get Fujitsu tag category statistics.
        /// </summary>
        public FujitsuStats Fujitsu
        {
            get { return m_FujitsuStats; }
        }

        /// <summary>
        /// Get Impinj tag category statistics. 
        /// </summary>
        public ImpinjStats Impinj
        {
            get { return m_ImpinjStats; }
        }
        #endregion // Hybrid Tag Operations
    }
}
