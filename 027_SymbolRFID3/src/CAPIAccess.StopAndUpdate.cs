/*
 * Thin wrappers over native RFID_ calls for singulation control, trace level, stopping access
 * sequences and inventory, firmware, config and software updates, and profile export. Each one
 * returns the native RFIDResults code as is, so checking for failure is left to the caller. Two of
 * them first copy a managed object into a native struct passed by ref, and SetEvent and ResetEvent
 * share EventModify with different actions. AccessOperationParams holds an operation code beside
 * one parameter slot per kind of tag access operation.
 */
using System;

namespace Symbol.RFID3
{
	internal partial class CAPIAccess 
	{
		internal static RFIDResults SetSingulationControl(IntPtr readerHandle, ushort antennaID, Antennas.SingulationControl pSingulationControl)
		{
			SINGULATION_CONTROL mySingulationControlParams = new SINGULATION_CONTROL();
			mySingulationControlParams.session = pSingulationControl.Session;
			mySingulationControlParams.tagPopulation = pSingulationControl.TagPopulation;
			mySingulationControlParams.tagTransitTimeMilliseconds = pSingulationControl.TagTransitTime;
			mySingulationControlParams.stateAwareSingulationAction.inventoryState = pSingulationControl.Action.InventoryState;
			// The struct field is a byte, so the managed bool becomes 1 for true and 0 for false.
			mySingulationControlParams.stateAwareSingulationAction.perform = pSingulationControl.Action.PerformStateAwareSingulationAction ? (byte) 1 : (byte) 0;
			mySingulationControlParams.stateAwareSingulationAction.slFlag = pSingulationControl.Action.SLFlag;

			// The filled struct goes by ref so the native call reads the copied fields, and any
			// failure code comes back to the caller without being checked here.
			return CAPIAccess.RFID_SetSingulationControl(readerHandle, antennaID, ref mySingulationControlParams);
		}

		internal static RFIDResults SetTraceLevel(IntPtr readerHandle, uint traceLevel)
		{
			return CAPIAccess.RFID_SetTraceLevel(readerHandle, traceLevel);
		}

		
		internal static RFIDResults StopAccessSequence(IntPtr readerHandle)
		{
			return CAPIAccess.RFID_StopAccessSequence(readerHandle);
		}

		
		internal static RFIDResults StopInventory(IntPtr readerHandle)
		{
			return CAPIAccess.RFID_StopInventory(readerHandle);
		}

		
		internal static RFIDResults UpdateRadioFirmware(IntPtr readerHandleManagementHandle, string pFileName)
		{
			return CAPIAccess.RFID_UpdateRadioFirmware(readerHandleManagementHandle, pFileName);
		}

		internal static RFIDResults UpdateRadioConfig(IntPtr readerHandleManagementHandle, string pFileName)
		{
			return CAPIAccess.RFID_UpdateRadioConfig(readerHandleManagementHandle, pFileName);
		}
		
		internal static RFIDResults UpdateSoftware(IntPtr readerHandleManagementHandle, SoftwareUpdateInfo softwareUpdateInfo)
		{
			// When softwareUpdateInfo is null, the login struct keeps its default field values and
			// is still passed to the native update call.
			LOGIN_INFO loginInfo = new LOGIN_INFO();
			if (softwareUpdateInfo != null)
			{
				loginInfo.hostName = softwareUpdateInfo.HostName;
				loginInfo.userName = softwareUpdateInfo.UserName;
				loginInfo.password = softwareUpdateInfo.Password;
			}
			return CAPIAccess.RFID_UpdateSoftware(readerHandleManagementHandle, ref loginInfo);
		}


		internal static RFIDResults ExportProfileToReader(IntPtr readerHandleManagementHandle, 
			string pProfileName, 
			string pProfilePath,
			bool activation)
		{
			return CAPIAccess.RFID_ExportProfileToReader(readerHandleManagementHandle, pProfileName, pProfilePath, activation);
		}


		/// <summary>
		/// SetEvent and ResetEvent differ only in the EventAction passed to EventModify, and
		/// Convert.ToBoolean turns its result into the bool they return.
		/// </summary>
		internal static bool SetEvent(IntPtr hEvent)
		{
			return Convert.ToBoolean(CAPIAccess.EventModify(hEvent, EventAction.EVENT_SET));
		}


		internal static bool ResetEvent(IntPtr hEvent)
		{
			return Convert.ToBoolean(CAPIAccess.EventModify(hEvent, EventAction.EVENT_RESET));
		}

		/// <summary>
		/// Groups an ACCESS_OPERATION_CODE with one parameter object per operation kind, whether
		/// standard, NXP, Fujitsu or Impinj.
		/// </summary>
		public class AccessOperationParams
		{
			public bool isPerformingAccessSequence;
			public ACCESS_OPERATION_CODE m_AccessOperationCode;
			public TagAccess.ReadAccessParams			m_ReadAccessParams;
			public TagAccess.WriteAccessParams			m_WriteAccessParams;
			public TagAccess.KillAccessParams			m_KillAccessParams;
			public TagAccess.LockAccessParams			m_LockAccessParams;
			public TagAccess.BlockEraseAccessParams		m_BlockEraseAccessParams;
			public TagAccess.RecommisionAccessParams	m_RecommisionAccessParams;
			public TagAccess.BlockPermalockAccessParams m_BlockPermalockAccessParams;
			public NXP.SetEASParams						m_SetEASParams;
			public NXP.ReadProtectParams				m_ReadProtectParams;
			public NXP.ResetReadProtectParams			m_ResetReadProtectParams;
			public NXP.ChangeConfigParams m_NXPChangeConfigParams;
			public Fujitsu.ChangeWordLockAccessParams m_ChangeWordLockParams;
			public Fujitsu.ChangeBlockLockAccessParams m_ChangeBlockLockParams;
			public Fujitsu.ReadBlockLockAccessParams m_ReadBlockLockParams;
			public Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams m_ChangeBlockOrAreaGroupPasswordParams;
			public Fujitsu.BurstWriteAccessParams m_BurstWriteParams;
			public Fujitsu.BurstEraseAccessParams m_BurstEraseParams;
			public Fujitsu.AreaReadLockAccessParams m_AreaReadLockParams;
			public Fujitsu.AreaWriteLockAccessParams m_AreaWriteLockParams;
			public Fujitsu.AreaWriteLockWOPasswordAccessParams m_AreaWriteLockWOPasswordParams;
			public Impinj.QTWriteAccessParams m_ImpinjQTWriteParams;
			public Impinj.QTReadAccessParams m_ImpinjQTReadParams;

			/// <summary>
			/// Fields the constructor does not assign, such as the Fujitsu slots, still start out
			/// null as class fields, and m_AccessOperationCode keeps its enum default.
			/// </summary>
			public AccessOperationParams()
			{
				isPerformingAccessSequence				= false;
				m_ReadAccessParams						= null;
				m_WriteAccessParams						= null;
				m_KillAccessParams						= null;
				m_LockAccessParams						= null;
				m_BlockEraseAccessParams				= null;
				m_BlockPermalockAccessParams			= null;
				m_RecommisionAccessParams				= null;
				m_SetEASParams							= null;
				m_ReadProtectParams						= null;
				m_ResetReadProtectParams				= null;
				m_NXPChangeConfigParams					= null;
				m_ImpinjQTWriteParams					= null;
				m_ImpinjQTReadParams                    = null;
			}
		}
	}
}
