/*
 * Forwards tag access operations for one reader handle to the CAPIAccess native layer and passes
 * failing RFIDResults values to ProcessErrorCode.ThrowException. Most single operations check
 * their arguments, fill a CAPIAccess.AccessOperationParams with an operation code and the matching
 * parameter object, and call C1G2AccessOperation: the ...Wait forms send an even-length tag ID and
 * no filter, and the ...Event forms send an empty ID plus an AccessFilter. The nested Sequence
 * keeps an ArrayList of Operation objects in step with the reader's access sequence and runs that
 * sequence in one call. A native tag data buffer from InitTagStorage is shared with three helper
 * objects and released by Dispose.
 */
using System;
using System.Collections;

namespace Symbol.RFID3
{	
	/// <summary>
	/// Public Class for tag access operations
	/// </summary>
	public class TagAccess
	{
		/// <summary>
		/// Mirrors the reader-side access sequence. Each change goes to the reader through
		/// CAPIAccess first, and only then to the local m_OperationSequence list. Run the whole
		/// queue with PerformSequence and halt it with StopSequence. The reader handle and clock
		/// flag are internal fields that the owning code must set before any of these calls,
		/// because the constructor only records the owning TagAccess.
		/// </summary>
		public class Sequence
		{
			/// <summary>
			/// One entry of an access sequence. AccessOperationCode tells the reader which
			/// operation to run, and the parameter field matching that code carries its settings.
			/// All the other parameter fields stay populated but have no effect on that entry.
			/// </summary>
			public class Operation
			{
				/// <summary>
				/// Holds whatever code the caller assigns. The constructor does not set it, so it
				/// starts at the enum's zero value until AccessOperationCode is set.
				/// </summary>
				private ACCESS_OPERATION_CODE m_eAccessOperationCode;
				public ACCESS_OPERATION_CODE AccessOperationCode
				{
					get
					{
						return m_eAccessOperationCode;
					}
					set
					{
					   m_eAccessOperationCode = value;
					}
				}

				/// <summary>
				/// Public fields, not properties, so a caller can replace any of these objects. A
				/// field set to null here reaches AddOperationToAccessSequence as null.
				/// </summary>
				public TagAccess.ReadAccessParams ReadAccessParams;
				public TagAccess.WriteAccessParams WriteAccessParams;	
				public TagAccess.LockAccessParams LockAccessParams;
				public TagAccess.KillAccessParams KillAccessParams;
				public TagAccess.BlockEraseAccessParams BlockEraseAccessParams;
				/// <summary>
				/// Block write reuses the WriteAccessParams type but has its own instance. Settings
				/// for a plain write and a block write in the same Operation therefore do not
				/// overwrite each other.
				/// </summary>
				public TagAccess.WriteAccessParams BlockWriteAccessParams;
				public TagAccess.BlockPermalockAccessParams BlockPermaLockAccessParams;
				
				//NXP Access operation
				public NXP.SetEASParams SetEASParams;
				public NXP.ReadProtectParams ReadProtectParams;
				public NXP.ResetReadProtectParams ResetReadProtectParams; 
				public NXP.ChangeConfigParams ChangeConfigParams;
	
				//Fujitsu
				public Fujitsu.ChangeWordLockAccessParams ChangeWordLockParams;
				public Fujitsu.ChangeBlockLockAccessParams ChangeBlockLockParams;
				public Fujitsu.ReadBlockLockAccessParams ReadBlockLockParams;
				public Fujitsu.BurstWriteAccessParams BurstWriteParams;
				public Fujitsu.BurstEraseAccessParams BurstEraseParams;
				public Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams 
					ChangeBlockOrAreaGroupPasswordParams;
				public Fujitsu.AreaReadLockAccessParams AreaReadLockParams;
				public Fujitsu.AreaWriteLockAccessParams AreaWriteLockParams;
				public Fujitsu.AreaWriteLockWOPasswordAccessParams 
					AreaWriteLockWOPasswordParams;
	
				//Impinj
				public Impinj.QTWriteAccessParams QTWriteParams;
				public Impinj.QTReadAccessParams QTReadParams;
				/// <summary>
				/// Recommission settings sit in this group even though the type is nested in
				/// TagAccess alongside the standard operations.
				/// </summary>
				public TagAccess.RecommisionAccessParams RecommisionAccessParams;

				/// <summary>
				/// Internal and exposed only through a getter, so callers cannot choose the index.
				/// Delete sends this value to the reader to identify which queued operation to
				/// remove.
				/// </summary>
				internal uint m_nOperationIndex;
				public uint OperationIndex
				{
					get {
						return m_nOperationIndex;
					}
				}

				/// <summary>
				/// Creates every parameter object up front, so a caller can set fields such as
				/// op.ReadAccessParams.ByteCount straight away without a null check, whatever
				/// AccessOperationCode they pick. Each object starts with its own class defaults,
				/// for example EPC bank, offset 0 and password 0 for reads.
				/// </summary>
				public Operation()
				{
					ReadAccessParams = new TagAccess.ReadAccessParams();
					WriteAccessParams = new TagAccess.WriteAccessParams();
					BlockWriteAccessParams = new TagAccess.WriteAccessParams();
					LockAccessParams = new TagAccess.LockAccessParams();
					KillAccessParams = new TagAccess.KillAccessParams();
					BlockEraseAccessParams = new TagAccess.BlockEraseAccessParams();
					SetEASParams = new NXP.SetEASParams();
					ReadProtectParams = new NXP.ReadProtectParams();
					ResetReadProtectParams = new NXP.ResetReadProtectParams(); 
					BlockPermaLockAccessParams = new TagAccess.BlockPermalockAccessParams();
					ChangeConfigParams = new NXP.ChangeConfigParams();
					
					ChangeWordLockParams = new Fujitsu.ChangeWordLockAccessParams();
					ChangeBlockLockParams = new Fujitsu.ChangeBlockLockAccessParams();
					ReadBlockLockParams = new Fujitsu.ReadBlockLockAccessParams();
					BurstWriteParams = new Fujitsu.BurstWriteAccessParams();
					BurstEraseParams = new Fujitsu.BurstEraseAccessParams();
					ChangeBlockOrAreaGroupPasswordParams = 
						new Fujitsu.ChangeBlockOrAreaGroupPasswordAccessParams();
					AreaReadLockParams = new Fujitsu.AreaReadLockAccessParams();
					AreaWriteLockParams = new Fujitsu.AreaWriteLockAccessParams();
					AreaWriteLockWOPasswordParams = new Fujitsu.AreaWriteLockWOPasswordAccessParams();
					
					QTWriteParams = new Impinj.QTWriteAccessParams();
					QTReadParams = new Impinj.QTReadAccessParams();

					RecommisionAccessParams = new TagAccess.RecommisionAccessParams();
				}
	
			}

			/// <summary>
			/// Local copy of the queued operations, in the order Add was called. Length and the
			/// indexer read only this list and never query the reader.
			/// </summary>
			private ArrayList m_OperationSequence;
			
			/// <summary>
			/// Handle for every CAPIAccess call made by the sequence. It is not set by the
			/// constructor and stays IntPtr.Zero until the owning code assigns it.
			/// </summary>
			internal IntPtr m_hReaderHandle;
			internal TagAccess m_TagAccess;
			/// <summary>
			/// Passed unchanged into each C1G2AccessOperation call that PerformSequence makes.
			/// </summary>
			internal bool m_IsUTCClockSupported;
			/// <summary>
			/// Internal, so only the library creates sequences. The list starts empty and nothing
			/// is sent to the reader here; Init does that part.
			/// </summary>
			internal Sequence(TagAccess tagAccess)
			{
				m_OperationSequence = new ArrayList();
				m_TagAccess = tagAccess;
			}

			/// <summary>
			/// Public-facing entry point for preparing the reader-side sequence; it needs
			/// m_hReaderHandle to be set first.
			/// </summary>
			internal void Init()
			{
				InitSequence();
			}

			/// <summary>
			/// Asks the reader to create its access sequence for this handle. Two results count as
			/// acceptable: plain success, and a sequence that is already in use.
			/// </summary>
			private void InitSequence()
			{
				// Initialize the sequence
				RFIDResults result = CAPIAccess.InitializeAccessSequence(m_hReaderHandle); 
                
				// Any other result goes to ThrowException. An RFID_ACCESS_SEQUENCE_IN_USE result
				// is treated like success, so calling Init again on a live sequence leaves it as
				// it is.
				if ((RFIDResults.RFID_API_SUCCESS!=result) && 
                    (RFIDResults.RFID_ACCESS_SEQUENCE_IN_USE!=result))
				{
					// When the access sequence is in use, sequence should not be
					// deinitialized
					ProcessErrorCode.ThrowException(m_hReaderHandle,"InitSequence",result,true);
				}
			}

			/// <summary>
			/// Runs the queued operations with no filter, antenna or trigger settings. It relies on
			/// Add having already built the sequence on the reader.
			/// </summary>
			public void PerformSequence()
			{
				
				// Receives no data. A null reference satisfies the ref parameter of
				// C1G2AccessOperation.
				TagData     unused     = null;
				CAPIAccess.AccessOperationParams 
					accessOperationParams = new CAPIAccess.AccessOperationParams();

				// Marks this call as a run of the stored sequence. The operation code and
				// per-operation parameter fields are left at their defaults, because the queued
				// Operation objects supply them instead.
				accessOperationParams.isPerformingAccessSequence = true;
                       
				// An empty tag ID, three nulls for filter, antenna and trigger, and IntPtr.Zero
				// for tag storage mean the reader applies the sequence without any restriction
				// given here.
				RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																	 String.Empty,
																	 ref accessOperationParams,
																	 null,
																	 null,
																	 null,	
																	 ref unused,
																	 IntPtr.Zero,
																	 m_IsUTCClockSupported,
                                                                     IntPtr.Zero);

				// A failed run is reported through ThrowException, tagged "PerformSequence".
				if (RFIDResults.RFID_API_SUCCESS!=result)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"PerformSequence",result,true);
				}
			}

			/// <summary>
			/// Same sequence run as the parameterless overload, but limited by a filter, trigger
			/// settings and antennas. Any of the three may be null; they are passed through without
			/// checks.
			/// </summary>
			public void PerformSequence(AccessFilter accessFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo)
			{
				TagData     unused     = null;
				CAPIAccess.AccessOperationParams 
					accessOperationParams = new CAPIAccess.AccessOperationParams();

				accessOperationParams.isPerformingAccessSequence = true;

				// C1G2AccessOperation takes antenna before trigger, so the arguments are passed in
				// a different order from this method's parameter list. Keep that order if the
				// signature changes.
				RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																string.Empty,
                                                                ref accessOperationParams,
																accessFilterInfo,
																antennaInfo,
																triggerInfo,	
																ref unused,
																IntPtr.Zero,
																m_IsUTCClockSupported,
                                                                IntPtr.Zero);

				if (RFIDResults.RFID_API_SUCCESS!=result)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"PerformSequence",result,true);
				}
			}

			/// <summary>
			/// Asks the reader to halt a running access sequence. It does not touch the local list,
			/// so the queued operations are still there afterwards.
			/// </summary>
			public void StopSequence()
			{
				RFIDResults result = CAPIAccess.StopAccessSequence(m_hReaderHandle);

				if (RFIDResults.RFID_API_SUCCESS!=result)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"StopSequence",result,true);
				}
			}

			/// <summary>
			/// Releases the reader-side sequence for this handle and reports any failure under the
			/// name "DeInitSequence".
			/// </summary>
			private void DeInitSequence()
			{
				RFIDResults result = CAPIAccess.DeinitializeAccessSequence(m_hReaderHandle);
				
				if (RFIDResults.RFID_API_SUCCESS!=result)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"DeInitSequence",result,true);
				}
			}

			/// <summary>
			/// Counts only the local list. After the reader fails an Add or Delete, this count
			/// reflects whatever the list holds at that point.
			/// </summary>
			public int Length
			{
				get
				{
					return m_OperationSequence.Count;
				}
			}
			
			/// <summary>
			/// Read-only view of the local list; there is no setter, so entries change only through
			/// Add, Delete and DeleteAll.
			/// </summary>
			public Operation this[int index]
			{
				get
				{
					// Valid indexes run from 0 to Count-1. With three operations queued, index 2
					// returns the last one, while 3 or -1 throws InvalidUsageException instead of
					// the ArrayList's own exception.
					if ((0<=index) && (index<m_OperationSequence.Count))
					{
						return (Operation)m_OperationSequence[index];
					}
					else
					{
						throw new InvalidUsageException("OperationSequence[] : ",Resources.GetString("ERROR_INDEXOUTOFRANGE"));
					}
				}
			}

			/// <summary>
			/// Registers the operation with the reader first, then appends it to the local list, so
			/// Length grows by one per successful Add.
			/// </summary>
			public void Add(Operation operation)	
			{
				// The operation is passed by ref. The native call can therefore replace the
				// caller's reference, and the local list stores whatever operation refers to once
				// the call returns.
				RFIDResults result = CAPIAccess.AddOperationToAccessSequence(m_hReaderHandle,ref operation);
				
				if (result != RFIDResults.RFID_API_SUCCESS)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"Add",result,true);
				}

				// The same object can be added twice. ArrayList accepts duplicates, so each Add
				// makes a separate entry and increases Length.
				m_OperationSequence.Add(operation);
			}

			/// <summary>
			/// Removes one operation from the reader by its m_nOperationIndex, then from the local
			/// list. A null operation fails on the field access before anything is sent.
			/// </summary>
			public void Delete(Operation operation)	
			{
				// Only the stored index identifies the operation to the reader. Changing fields of
				// the Operation object after Add does not change which reader entry is removed.
				RFIDResults result = CAPIAccess.DeleteOperationFromAccessSequence(m_hReaderHandle,operation.m_nOperationIndex);
				
				if (result != RFIDResults.RFID_API_SUCCESS)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"Delete",result,true);
				}

				// ArrayList.Remove drops only the first matching entry, so an operation added
				// twice still has one entry in the local list.
				m_OperationSequence.Remove(operation);
			}

			/// <summary>
			/// Clears the reader-side sequence and then the whole local list.
			/// </summary>
			public void DeleteAll()	
			{
				// Passes index 0 instead of a particular operation's index; the cast makes the
				// literal match the uint parameter.
				RFIDResults result = CAPIAccess.DeleteOperationFromAccessSequence(m_hReaderHandle,(uint)0);
				
				if (result != RFIDResults.RFID_API_SUCCESS)
				{
					ProcessErrorCode.ThrowException(m_hReaderHandle,"DeleteAll",result,true);
				}

				// Runs after the native call, so Length reads 0 once this method completes.
				m_OperationSequence.Clear();
			}
		}	


		//----------------------------------------------------------------------------------

		public class ReadAccessParams
		{
			/// <summary>
			/// Settings for a read: which memory bank, where to start, how many bytes, and the
			/// access password. All four are plain values with no range checks here; limits are
			/// left to the reader.
			/// </summary>
			private MEMORY_BANK m_eMemoryBank;
			public MEMORY_BANK MemoryBank
			{
				get
				{
					return m_eMemoryBank;
				}
				set
				{
					m_eMemoryBank = value;
				}
			}

			private uint m_nByteOffset;
			public uint ByteOffset
			{
				get
				{
					return m_nByteOffset;
				}
				set
				{
					m_nByteOffset = value;
				}
			}
			
			private uint m_nByteCount;	
			public uint ByteCount
			{
				get
				{
					return m_nByteCount;
				}
				set
				{
					m_nByteCount = value;
				}
			}

			private uint m_nAccessPassword;	
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}

			/// <summary>
			/// Defaults: EPC memory bank, offset 0, byte count 0 and access password 0.
			/// </summary>
			public ReadAccessParams()
			{
				m_nByteOffset = 0;
				m_nAccessPassword = 0;		
				m_nByteCount = 0;
				m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
			}
		}

		//----------------------------------------------------------------------------------
		
		public class WriteAccessParams
		{
			/// <summary>
			/// Settings for write and block write operations. Only WriteData and WriteDataLength
			/// are checked, and only by WriteWait and WriteEvent.
			/// </summary>
			private MEMORY_BANK m_eMemoryBank;
			public MEMORY_BANK MemoryBank
			{
				get
				{
					return m_eMemoryBank;
				}
				set
				{
					m_eMemoryBank = value;
				}
			}
	
			private uint m_nByteOffset;  
			public uint ByteOffset
			{
				get
				{
					return m_nByteOffset;
				}
				set
				{
					m_nByteOffset = value;
				}
			}
	
			/// <summary>
			/// Kept separately from WriteData, so it can differ from WriteData.Length. The write
			/// methods reject only a value of 0 and never compare it with the array.
			/// </summary>
			private uint m_nWriteDataLength; 
			public uint WriteDataLength
			{
				get
				{
					return m_nWriteDataLength;
				}
				set
				{
					m_nWriteDataLength = value;
				}
			}
	
			private uint m_nAccessPassword; 
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}
 
			/// <summary>
			/// The array reference is stored as given, so later changes the caller makes to the
			/// array are seen by any operation that has not run yet.
			/// </summary>
			private byte[] m_WriteData; 
			public byte[] WriteData
			{
				get
				{
					return m_WriteData;
				}
				set
				{
					m_WriteData = value;
				} 
			}

			/// <summary>
			/// Starts with null data and length 0. WriteWait and WriteEvent reject those values, so
			/// a caller must set both before writing.
			/// </summary>
			public WriteAccessParams()
			{
				m_WriteData = null;
				m_nByteOffset = 0;
				m_nWriteDataLength = 0;
				m_nAccessPassword = 0;
				m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
			} 
		}

		//----------------------------------------------------------------------------------
		
		public class WriteSpecificFieldAccessParams
		{
	
			/// <summary>
			/// Data for the three specific-field writes. There is no memory bank or offset; the
			/// WRITE_FIELD_CODE chosen by the calling method selects the target field.
			/// </summary>
			private uint m_nWriteDataLength; 
			public uint WriteDataLength
			{
				get
				{
					return m_nWriteDataLength;
				}
				set
				{
					m_nWriteDataLength = value;
				}
			}
	
			private uint m_nAccessPassword; 
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}
 
 			private byte[] m_WriteData; 
			public byte[] WriteData
			{
				get
				{
					return m_WriteData;
				}
				set
				{
					m_WriteData = value;
				}
			}
		
			public WriteSpecificFieldAccessParams()
			{
				m_WriteData = null;
				m_nWriteDataLength = 0;
				m_nAccessPassword = 0;
			}
		}

		//----------------------------------------------------------------------------------
		
		public class LockAccessParams
		{
			/// <summary>
			/// Size of the LockPrivilege array that the constructor allocates; the five index
			/// properties below point into it.
			/// </summary>
			internal const int NUM_LOCK_DATA_FIELDS = 5;
			/// <summary>
			/// These five getters return fixed slot numbers from 0 to 4 in LockPrivilege, for
			/// example LockPrivilege[EPCMemory] is element 2. They are instance properties, so an
			/// instance is needed to read them.
			/// </summary>
			public int KillPasswordMemory
			{
				get
				{
					return 0;
				}
			}
			public int AccessPasswordMemory
			{
				get
				{
					return 1;
				}
			}
			public int EPCMemory
			{
				get
				{
					return 2;
				}
			}
			public int TIDMemory
			{
				get
				{
					return 3;
				}
			}
			public int UserMemory
			{
				get
				{
					return 4;
				}
			}

	
			private uint m_nAccessPassword; 
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}
 
 			/// <summary>
 			/// One entry per memory area, indexed by the slot properties above. The setter accepts
 			/// an array of any length, including null, without checks.
 			/// </summary>
 			private LOCK_PRIVILEGE[] m_eLockPrivilege; 
			public LOCK_PRIVILEGE[] LockPrivilege
			{
				get
				{
					return m_eLockPrivilege;
				}
				set
				{
					m_eLockPrivilege = value;
				} 
			}

			/// <summary>
			/// The privilege array holds NUM_LOCK_DATA_FIELDS (5) entries, each at the enum's zero
			/// value until the caller assigns one.
			/// </summary>
			public LockAccessParams()
			{
				m_nAccessPassword = 0;
				m_eLockPrivilege = new LOCK_PRIVILEGE[NUM_LOCK_DATA_FIELDS];	
			}
		}

		//----------------------------------------------------------------------------------
		
		public class KillAccessParams
		{
			/// <summary>
			/// Kill password used by KillWait, KillEvent and sequence kill operations; it defaults
			/// to 0.
			/// </summary>
			private uint m_nKillPassword; 
			public uint KillPassword
			{
				get
				{
					return m_nKillPassword;
				}
				set
				{
					m_nKillPassword = value;
				}
			}

			public KillAccessParams()
			{
				m_nKillPassword = 0;
			}
		}

		//----------------------------------------------------------------------------------
		
		public class RecommisionAccessParams
		{
			/// <summary>
			/// Kill password plus a recommission op code; both are passed unchanged through
			/// m_RecommisionAccessParams.
			/// </summary>
			private uint m_nKillPassword; 
			public uint KillPassword
			{
				get
				{
					return m_nKillPassword;
				}
				set
				{
					m_nKillPassword = value;
				}
			}
			
			private RECOMMISSION_OPERATION_CODE m_eOpCode; 
			public RECOMMISSION_OPERATION_CODE OpCode
			{
				get
				{
					return m_eOpCode;
				}
				set
				{
					m_eOpCode = value;
				}
			}
			
			/// <summary>
			/// Defaults to RECOMMISSION_DISABLE_PASSWORD with a kill password of 0.
			/// </summary>
			public RecommisionAccessParams()
			{
				m_eOpCode = RECOMMISSION_OPERATION_CODE.RECOMMISSION_DISABLE_PASSWORD;
				m_nKillPassword = 0;
			}
		}

		//----------------------------------------------------------------------------------
		
		public class BlockEraseAccessParams
		{
			/// <summary>
			/// Settings for block erase: memory bank, starting byte offset, byte count and access
			/// password.
			/// </summary>
			private MEMORY_BANK m_eMemoryBank;
			public MEMORY_BANK MemoryBank
			{
				get
				{
					return m_eMemoryBank;
				}
				set
				{
					m_eMemoryBank = value;
				}
			}
			
			private uint m_nByteOffset;
			public uint ByteOffset
			{
				get
				{
					return m_nByteOffset;
				}
				set
				{
					m_nByteOffset = value;
				}
			}

			private uint m_nByteCount;
			public uint ByteCount
			{
				get
				{
					return m_nByteCount;
				}
				set
				{
					m_nByteCount = value;
				}
			}

			private uint m_nAccessPassword;	
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}

			/// <summary>
			/// Unlike read, write and permalock, the default bank here is USER memory, not EPC.
			/// </summary>
			public BlockEraseAccessParams()
			{
				m_eMemoryBank  = MEMORY_BANK.MEMORY_BANK_USER;
				m_nAccessPassword = 0;
				m_nByteCount = 0;
				m_nByteOffset= 0;
			}
		}

		//----------------------------------------------------------------------------------

		public class BlockPermalockAccessParams
		{
			/// <summary>
			/// Settings for block permalock: bank, read-lock flag, offset, count, password, and a
			/// mask with its separately stored length.
			/// </summary>
			private MEMORY_BANK m_eMemoryBank;
			public MEMORY_BANK MemoryBank
			{
				get
				{
					return m_eMemoryBank;
				}
				set
				{
					m_eMemoryBank = value;
				}
			}

			private bool m_bReadLock;
			public bool ReadLock
			{
				get
				{
					return m_bReadLock;
				}
				set
				{
					m_bReadLock = value;
				}
			}

			private uint m_nByteOffset;
			public uint ByteOffset 
			{
				get
				{
					return m_nByteOffset;
				}
				set
				{
					m_nByteOffset = value;
				}
			}

			private uint m_nByteCount;
			public uint ByteCount
			{
				get
				{
					return m_nByteCount;
				}
				set
				{
					m_nByteCount = value;
				}
			}

			private uint m_nAccessPassword;
			public uint AccessPassword
			{
				get
				{
					return m_nAccessPassword;
				}
				set
				{
					m_nAccessPassword = value;
				}
			}

			/// <summary>
			/// Stored separately from Mask. Nothing here checks that it matches Mask.Length, or
			/// that Mask is non-null when it is not 0.
			/// </summary>
			private uint m_nMaskLength;
			public uint MaskLength
			{
				get
				{
					return m_nMaskLength;
				}
				set
				{
					m_nMaskLength = value;
				}
			}

			/// <summary>
			/// The byte array reference is kept as given and is not copied.
			/// </summary>
			private byte[] m_pMask;
			public byte[] Mask
			{
				get
				{
					return m_pMask;
				}
				set
				{
					m_pMask = value;
				}
			}

			/// <summary>
			/// Starts with ReadLock false, EPC bank, zero offset, count and password, and no mask
			/// (null, length 0).
			/// </summary>
			public BlockPermalockAccessParams()
			{
				m_bReadLock = false;
				m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
				m_nByteCount = 0;
				m_nMaskLength = 0;
				m_nByteOffset = 0;
				m_pMask       = null;
				m_nAccessPassword = 0;
			}
		}

		//----------------------------------------------------------------------------------
		//Instance variables
			
		internal IntPtr m_hReaderHandle;

		/// <summary>
		/// Native tag data buffer, zero until InitTagStorage supplies one. ReadWait and
		/// BlockPermalockWait pass it to C1G2AccessOperation, and Dispose frees it.
		/// </summary>
		internal IntPtr m_pTagDataStruct;

		/// <summary>
		/// Public fields created once in the constructor. OperationSequence gets a back reference
		/// to this object; the other three are helper objects that share the tag buffer.
		/// </summary>
		public TagAccess.Sequence OperationSequence;
		public NXP NXP;
		public Fujitsu Fujitsu;
		public Impinj Impinj;
		/// <summary>
		/// Copied into OperationSequence and the three helper objects in the constructor. Because a
		/// bool is copied by value, later changes to this field do not reach them unless they are
		/// copied again.
		/// </summary>
		internal bool m_IsUTCClockSupported;
		
		//----------------------------------------------------------------------------------

		internal TagAccess()
		{
			// Both assignments leave the pointer at zero, which makes Dispose skip deallocation
			// until InitTagStorage stores a real buffer.
			m_pTagDataStruct = new IntPtr();
			m_pTagDataStruct = IntPtr.Zero;

			// Created before the helper objects so the sequence can hold this instance as
			// m_TagAccess.
			OperationSequence = new TagAccess.Sequence(this);
			// Copies the value the field has at this moment. Nothing in the constructor has
			// assigned it, so the children receive the bool default of false.
			OperationSequence.m_IsUTCClockSupported = m_IsUTCClockSupported;
			NXP = new NXP(this);
			NXP.m_IsUTCClockSupported = m_IsUTCClockSupported;
			Fujitsu = new Fujitsu();
			Fujitsu.m_IsUTCClockSupported = m_IsUTCClockSupported;
			Impinj = new Impinj();
			Impinj.m_IsUTCClockSupported = m_IsUTCClockSupported;
		}

		/// <summary>
		/// Lets the runtime free the native tag buffer if the owner never calls Dispose.
		/// </summary>
		~TagAccess()
		{
			Dispose();
		}

		//----------------------------------------------------------------------------------

		internal void Dispose()
		{
			// The zero check and the reset after freeing make repeat calls harmless: the second
			// call, or the finalizer after an explicit call, finds IntPtr.Zero and does nothing.
			// It uses m_hReaderHandle, so the handle must still be the one the buffer came from.
			if(m_pTagDataStruct != IntPtr.Zero)
			{
				CAPIAccess.DeallocateTag(m_hReaderHandle, m_pTagDataStruct);
				m_pTagDataStruct = IntPtr.Zero;
			}
		}

		//----------------------------------------------------------------------------------

		internal void Init()
		{

		}
		
		//----------------------------------------------------------------------------------

		internal void InitTagStorage(ref IntPtr pTagDataStruct)
		{
			//Maintain the same tags in the sub classess.
			this.m_pTagDataStruct = pTagDataStruct;	
			// The helper objects get the same pointer rather than a copy of the buffer. Dispose
			// frees it and zeroes only this object's field, not the helpers' fields.
			this.NXP.m_pTagDataStruct = pTagDataStruct;
			this.Fujitsu.m_pTagDataStruct = pTagDataStruct;
			this.Impinj.m_pTagDataStruct = pTagDataStruct;		
		}
		//----------------------------------------------------------------------------------


		/// <summary>
		/// Performs synchronous read operation on selected tag
		/// Used to get read access to tag.
		/// </summary>
		/// <param name="tagID">tagID on which access operation is to be performed</param>
		/// <param name="readAccessParams">access parameters</param>
		/// <param name="antennaInfo">antenna</param>
		/// <returns>tagdata</returns>
		public TagData ReadWait(string tagID, ReadAccessParams readAccessParams, AntennaInfo antennaInfo)
		{
			// Reads one tag by ID and returns the data that C1G2AccessOperation writes into a
			// TagData object, using this object's native tag buffer.
			TagData tagData = null;

			// The checks run in a fixed order, and each failure throws InvalidUsageException
			// before the reader is contacted: null ID, empty ID, odd length, then null parameters.
			if (tagID == null)
				throw new InvalidUsageException("ReadWait - tagID", Resources.GetString("ERROR_PARAMETER_NULL"));

			// Only the length is checked. For example "3000" (4 characters) passes and "300" (3)
			// is rejected; non-hex characters are not caught here.
			if (tagID.Length == 0)
				throw new InvalidUsageException("ReadWait - tagID is empty", Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Parameters to be checked - readAccessParams, 
			if (readAccessParams == null)
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
	
			// Created before the call because it is passed by ref for the native layer to fill.
			// The write, kill and lock methods pass null instead, since they return nothing.
			tagData = new TagData();
			CAPIAccess.AccessOperationParams accessOperationParams = new CAPIAccess.AccessOperationParams();

			// Only the read code and the read parameter object are set. The other parameter fields
			// of AccessOperationParams stay at their defaults.
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
			accessOperationParams.m_ReadAccessParams = readAccessParams;

			// The null filter and trigger leave the operation targeting the given tag ID.
			// antennaInfo may be null; it is not checked and is passed through.
			RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
															  tagID, 
															  ref accessOperationParams,
															  null,
															  antennaInfo,
															  null,	
															  ref tagData,
															  m_pTagDataStruct,
															  m_IsUTCClockSupported,
                                                              IntPtr.Zero);

			// Any result other than RFID_API_SUCCESS goes to ThrowException with the name
			// "ReadWait".
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"ReadWait",result,true);
				// If ThrowException returns instead of throwing, the caller gets null rather than
				// a partly filled TagData.
				tagData = null;
			}

			// On success this is the object passed by ref, as the native call left it.
			return tagData;
		}
		
		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs aynchronous read operation on selected tag
		/// Used to get read access to tag.
		/// </summary>
		/// <param name="readAccessParams">access parameters</param>
		/// <param name="accessFilter">access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void ReadEvent(ReadAccessParams readAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Starts a read on the tags that accessFilter selects, instead of one tag ID. No data
			// is returned here; tagData stays a local null used only to fill the ref argument.
			TagData tagData=null;
	
			if(readAccessParams==null)
				throw new InvalidUsageException("ReadEvent - readAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			CAPIAccess.AccessOperationParams accessOperationParams = new CAPIAccess.AccessOperationParams();

			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
			accessOperationParams.m_ReadAccessParams = readAccessParams;
			
			// string.Empty as the ID plus the caller's filter selects the tags. accessFilter and
			// antennaInfo may be null; neither is checked.
			RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																string.Empty,
																ref accessOperationParams,
																accessFilter,
																antennaInfo,
																null,	
																ref tagData,
																IntPtr.Zero,
																m_IsUTCClockSupported,
                                                                IntPtr.Zero);

			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"ReadWait",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		/// Do synchronous write operation on selected tag
		/// Used to get write access to tag.
		/// </summary>
		/// <param name="tagID">tagID on which access operation is to be performed</param>
		///<param name="writeAccessParams">access parameters</param>
		/// <param name="antennaInfo">antenna</param>
		public void WriteWait(string tagID, WriteAccessParams writeAccessParams, AntennaInfo antennaInfo)
		{
			// Writes data to one tag by ID. The data, bank, offset and password all come from
			// writeAccessParams.
			if(tagID == null)
				throw new InvalidUsageException("WriteWait - tagID is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("WriteWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("WriteWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Parameters to be checked - writeAccessParams, write data, length of write data
			if(writeAccessParams == null)
				throw new InvalidUsageException("WriteWait - writeAccessParams is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			// Both data checks run only after the ID checks, so a bad ID is reported first even
			// when the data is also missing.
			if(writeAccessParams.WriteData == null)
				throw new InvalidUsageException("WriteWait - writeAccessParams.WriteData",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeAccessParams.WriteDataLength == 0)
				throw new InvalidUsageException("WriteWait - writeAccessParams.Length",Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
			
			TagData tagData     = null;
			CAPIAccess.AccessOperationParams accessOperationParams = new CAPIAccess.AccessOperationParams();

			// Uses the plain write code; BlockWriteWait sends the same parameter type with
			// ACCESS_OPERATION_BLOCK_WRITE instead.
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
			accessOperationParams.m_WriteAccessParams = writeAccessParams;

			// IntPtr.Zero for tag storage and a null tagData: a write returns no data, so the
			// shared tag buffer is not used.
			RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																tagID,
																ref accessOperationParams,
																null,
																antennaInfo,
																null,	
																ref tagData,
																IntPtr.Zero,
																m_IsUTCClockSupported,
                                                                IntPtr.Zero);

			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"WriteWait",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		///  Performs synchronous write specific field (TagID field) operation on selected tag
		/// </summary>
		/// <param name="tagID">tagID on which access operation is to be performed</param>
		/// <param name="writeSpecificFieldAccessParams">writeSpecificFieldAccessParams</param>
		/// <param name="antennaInfo">antenna info</param>
		public void WriteTagIDWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo)
		{
			// Writes the tag ID field of one tag through the specific-field call instead of
			// C1G2AccessOperation, so no AccessOperationParams object is built.
			if(tagID == null)
				throw new InvalidUsageException("WriteTagIDWait - tagID is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("WriteTagIDWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("WriteTagIDWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Parameters to be checked - writeSpecificFieldAccessParams, write data, length of write data
			if(writeSpecificFieldAccessParams == null)
				throw new InvalidUsageException("WriteTagIDWait - writeSpecificFieldAccessParams is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteData == null)
				throw new InvalidUsageException("WriteTagIDWait - writeAccessParams.WriteData",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteDataLength == 0)
				throw new InvalidUsageException("WriteTagIDWait - writeAccessParams.Length",Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));

			// WRITE_FIELD_TAGID selects the field. Only the data, its length and the access
			// password in writeSpecificFieldAccessParams are sent along with it.
			RFIDResults result = CAPIAccess.C1G2SpecificFieldWriteAccessOperation(m_hReaderHandle,
																				  tagID,		
																				  ref writeSpecificFieldAccessParams,
																				  WRITE_FIELD_CODE.WRITE_FIELD_TAGID, 
																				  antennaInfo,
                                                                                  IntPtr.Zero);

			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"WriteTagIDWait",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		///  Performs synchronous write specific field (KillPassword field) operation on selected tag
		/// </summary>
		/// <param name="tagID">tagID on which access operation is to be performed</param>
		/// <param name="writeSpecificFieldAccessParams">writeSpecificFieldAccessParams</param>
		/// <param name="antennaInfo">antenna info</param>
		public void WriteKillPasswordWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo)
		{
			// Same checks and call as WriteTagIDWait, but it writes the kill password field.
			if(tagID==null)
				throw new InvalidUsageException("WriteKillPasswordWait - tagID is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("WriteKillPasswordWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("WriteKillPasswordWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Parameters to be checked - writeSpecificFieldAccessParams, write data, length of write data
			if(writeSpecificFieldAccessParams == null)
				throw new InvalidUsageException("WriteKillPasswordWait - writeSpecificFieldAccessParams is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteData == null)
				throw new InvalidUsageException("WriteKillPasswordWait - writeAccessParams.WriteData",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteDataLength == 0)
				throw new InvalidUsageException("WriteKillPasswordWait - writeAccessParams.Length",Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
 
			// Only the field code differs from the tag ID write. The parameter object is passed by
			// ref, so the native call can change the caller's reference.
			RFIDResults result = CAPIAccess.C1G2SpecificFieldWriteAccessOperation(m_hReaderHandle,
																				  tagID,		
																				  ref writeSpecificFieldAccessParams,
																				  WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD, 
																				  antennaInfo,
                                                                                  IntPtr.Zero);

			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"WriteKillPasswordWait",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		///  Performs synchronous write specific field (AccessPassword field) operation on selected tag
		/// </summary>
		/// <param name="tagID">tagID on which access operation is to be performed</param>
		/// <param name="writeSpecificFieldAccessParams">writeSpecificFieldAccessParams</param>
		/// <param name="antennaInfo">antenna info</param>
		public void WriteAccessPasswordWait(string tagID, WriteSpecificFieldAccessParams writeSpecificFieldAccessParams, AntennaInfo antennaInfo) 
		{
			// Same checks and call as the other specific-field writes, but it writes the access
			// password field.
			if(tagID==null)
				throw new InvalidUsageException("WriteAccessPasswordWait - tagID is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("WriteAccessPasswordWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("WriteAccessPasswordWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Parameters to be checked - writeSpecificFieldAccessParams, write data, length of write data
			if(writeSpecificFieldAccessParams == null)
				throw new InvalidUsageException("WriteAccessPasswordWait - writeSpecificFieldAccessParams is null",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteData == null)
				throw new InvalidUsageException("WriteAccessPasswordWait - writeAccessParams.WriteData",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeSpecificFieldAccessParams.WriteDataLength == 0)
				throw new InvalidUsageException("WriteAccessPassword - writeAccessParams.Length",Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));
  
			// WRITE_FIELD_ACCESSPASSWORD selects the field. The AccessPassword property inside the
			// params is sent as a separate value from the data being written.
			RFIDResults result = CAPIAccess.C1G2SpecificFieldWriteAccessOperation(m_hReaderHandle,
																					tagID,		
																					ref writeSpecificFieldAccessParams,
																					WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD, 
																					antennaInfo,
                                                                                    IntPtr.Zero);
	
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"WriteAccessPasswordWait",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs asynchronous write operation on selected tag.
		/// Used to get write access to tag.
		/// </summary>
		/// <param name="writeAccessParams">access parameters</param>
		/// <param name="accessFilter">access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void WriteEvent(WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Parameters to be checked - write data, length of write data
			if(writeAccessParams == null)
				throw new InvalidUsageException("WriteEvent - writeAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			// Same data checks as WriteWait, with no tag ID check, since the filter picks the
			// tags.
			if(writeAccessParams.WriteData == null)
				throw new InvalidUsageException("WriteEvent - writeAccessParams.WriteData",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(writeAccessParams.WriteDataLength == 0)
				throw new InvalidUsageException("WriteEvent - writeAccessParams.Length",Resources.GetString("ERROR_PARAM_ZERO_LENGTH"));

			TagData     tagData   = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
			accessOperationParams.m_WriteAccessParams = writeAccessParams;

			// An empty ID plus accessFilter sends the write to every tag the filter selects. A
			// null filter is passed through unchecked.
			RFIDResults result = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																string.Empty,
																ref accessOperationParams,
																accessFilter,
																antennaInfo,
																null,	
																ref tagData,
																IntPtr.Zero,
																m_IsUTCClockSupported,
                                                                IntPtr.Zero);

			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"WriteEvent",result,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs a kill tag operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the kill access operation should be performed</param>
		/// <param name="killAccessParams">Kill user information. Includes KillPassword</param>
		/// <param name="antennaInfo">antenna</param>
		public void KillWait(string tagID, KillAccessParams killAccessParams, AntennaInfo antennaInfo)
		{
			// Kills one tag by ID using the kill password in killAccessParams. The password value
			// itself, including 0, is not checked here.
			if(tagID == null)
				throw new InvalidUsageException("KillWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("KillWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("KillWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			if (killAccessParams == null)
				throw new InvalidUsageException("KillWait - killAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
			accessOperationParams.m_KillAccessParams = killAccessParams;


			// Like the other write-type calls, there is no data buffer and tagData stays null.
			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 tagID,
																 ref accessOperationParams,
																 null,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"KillWait",eResult,true);
			}
		}

		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs kill operation on selected tag
		/// </summary>
		/// <param name="killAccessParams">Kill User information. Includes KillPassword</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void KillEvent(KillAccessParams killAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Filter-based kill. Only the parameter object is checked; accessFilter may be null.
			if (killAccessParams == null)
				throw new InvalidUsageException("KillEvent - killAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData     tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
			accessOperationParams.m_KillAccessParams = killAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"KillEvent",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs a Synchronous Lock operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the lock access operation should be performed</param>
		/// <param name="lockAccessParams">Lock information. Includes AccessPassword and Lock privileges</param>
		/// <param name="antennaInfo">antenna</param>
		public void LockWait(string tagID, LockAccessParams lockAccessParams, AntennaInfo antennaInfo)
		{
			// Locks one tag by ID using the access password and the privilege array in
			// lockAccessParams.
			if(tagID==null)
				throw new InvalidUsageException("LockWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("LockWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("LockWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			if(lockAccessParams == null)
				throw new InvalidUsageException("LockWait - lockAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
			// The LockPrivilege array is sent as the caller left it. Its length and entries are
			// not checked against NUM_LOCK_DATA_FIELDS here.
			accessOperationParams.m_LockAccessParams = lockAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 tagID,
																 ref accessOperationParams,
																 null,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"LockWait",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs Lock operation on tags matching the access filter
		/// </summary>
		/// <param name="lockAccessParams">Lock information. Includes AccessPassword and Lock privileges</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void LockEvent(LockAccessParams lockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Filter-based lock with the same parameters as LockWait but no tag ID. accessFilter
			// is not checked.
			if(lockAccessParams == null)
				throw new InvalidUsageException("LockEvent - lockAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
			accessOperationParams.m_LockAccessParams = lockAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"LockEvent",eResult,true);
			}
		}

		//----------------------------------------------------------------------------------
		/// <summary>
		/// Performs a Synchronous BlockWrite operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the blockwrite access operation should be performed</param>
		/// <param name="writeAccessParams">write information. Includes AccessPassword, MemoryBank, offset in bytes and data to write</param>
		/// <param name="antennaInfo">antenna</param>
		public void BlockWriteWait(string tagID, WriteAccessParams writeAccessParams, AntennaInfo antennaInfo)
		{
			// Block write to one tag by ID, using the WriteAccessParams type.
			if(tagID == null)
				throw new InvalidUsageException("BlockWriteWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("BlockWriteWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("BlockWriteWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			// Only the parameter object is checked. Unlike WriteWait, WriteData and
			// WriteDataLength reach the reader without the null and zero checks.
			if(writeAccessParams == null)
				throw new InvalidUsageException("BlockWriteWait - writeAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
			accessOperationParams.m_WriteAccessParams = writeAccessParams;

			// Same call shape as WriteWait; only the operation code differs.
			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 tagID,
																 ref accessOperationParams,
																 null,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);


			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockWriteWait",eResult,true);
			}
		}

		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs BlockWrite operation on tags matching the access filter
		/// </summary>
		/// <param name="writeAccessParams">write information. Includes AccessPassword, MemoryBank, offset in bytes and data to write</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void BlockWriteEvent(WriteAccessParams writeAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Parameters to be checked - writeAccessParams
			if(writeAccessParams == null)
				throw new InvalidUsageException("BlockWriteEvent - writeAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			// Filter-based block write. As in BlockWriteWait, only the parameter object is
			// checked.
			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
			accessOperationParams.m_WriteAccessParams = writeAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockWriteEvent",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs a Synchronous BlockErase operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the blockerase access operation should be performed</param>
		/// <param name="blockEraseAccessParams">erase information. Includes MemoryBank, offset in bytes and data to erase</param>
		/// <param name="antennaInfo">antenna</param>
		public void BlockEraseWait(string tagID, BlockEraseAccessParams blockEraseAccessParams, AntennaInfo antennaInfo)
		{
			// Block erase on one tag by ID. The bank, offset, count and password come from
			// blockEraseAccessParams; with default params that means USER memory.
			if(tagID == null)
				throw new InvalidUsageException("BlockEraseWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("BlockEraseWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("BlockEraseWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			if(blockEraseAccessParams == null)
				throw new InvalidUsageException("BlockEraseWait - blockEraseAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
			// The erase parameters go in their own field of AccessOperationParams; the read and
			// write fields stay at their defaults.
			accessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 tagID,
																 ref accessOperationParams,
																 null,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockEraseWait",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs BlockErase operation on tags matching the access filter
		/// </summary>
		/// <param name="blockEraseAccessParams">erase information. Includes MemoryBank, offset in bytes and data to erase</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void BlockEraseEvent(BlockEraseAccessParams blockEraseAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Parameters to be checked - blockEraseAccessParams
			if(blockEraseAccessParams == null)
				throw new InvalidUsageException("BlockEraseEvent - blockEraseAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			// Filter-based block erase; only the parameter object is checked.
			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
			accessOperationParams.m_BlockEraseAccessParams = blockEraseAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockEraseEvent",eResult,true);
			}
		}

		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs a Synchronous BlockPermalock operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the blockpermalock access operation should be performed</param>
		/// <param name="blockPermalockAccessParams">permalock information. Includes ReadLock info, MemoryBank, offset in bytes,Size of mask and Mask</param>
		/// <param name="antennaInfo">antenna</param>
		public TagData BlockPermalockWait(string tagID, BlockPermalockAccessParams blockPermalockAccessParams, AntennaInfo antennaInfo)
		{
			// Permalocks blocks on one tag by ID and, like ReadWait, returns a TagData filled
			// through the shared tag buffer.
			TagData tagData = null;

			if(tagID == null)
				throw new InvalidUsageException("BlockPermalockWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("BlockPermalockWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("BlockPermalockWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			if(blockPermalockAccessParams == null)
				throw new InvalidUsageException("BlockPermalockWait - blockPermalockAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			// Created before the call for the native layer to fill. This and ReadWait are the only
			// single-tag operations here that pass m_pTagDataStruct.
			tagData = new TagData();
			CAPIAccess.AccessOperationParams accessOperationParams = new CAPIAccess.AccessOperationParams();

			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
			accessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;

			// Mask and MaskLength go through as set, so a null Mask with MaskLength 0 (the
			// defaults) reaches the native layer unchanged.
			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
															  tagID, 
															  ref accessOperationParams,
															  null,
															  antennaInfo,
															  null,	
															  ref tagData,
															  m_pTagDataStruct,
															  m_IsUTCClockSupported,
                                                              IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockPermalockWait",eResult,true);
				// If ThrowException returns, the caller gets null rather than the partly filled
				// object.
				tagData = null;
			}

			return tagData;
		}
		
		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs BlockPermalock operation on tags matching the access filter
		/// </summary>
		/// <param name="blockPermalockAccessParams">permalock information. Includes ReadLock info, MemoryBank, offset in bytes,Size of mask and Mask</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void BlockPermalockEvent(BlockPermalockAccessParams blockPermalockAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Filter-based permalock. It passes IntPtr.Zero and a null tagData, so unlike
			// BlockPermalockWait it returns no data.
			TagData tagData     = null;
			// Parameters to be checked - blockPermalockAccessParams
			if(blockPermalockAccessParams == null)
				throw new InvalidUsageException("BlockPermalockEvent - blockPermalockAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
			accessOperationParams.m_BlockPermalockAccessParams = blockPermalockAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"BlockPermalockEvent",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------

		/// <summary>
		/// Performs a Synchronous recommission operation on selected tag
		/// </summary>
		/// <param name="tagID">tag for which the recommission access operation should be performed</param>
		/// <param name="recommisionAccessParams">recommission information. Includes killpassword and opCode</param>
		/// <param name="antennaInfo">antenna</param>
		public void RecommisionWait(string tagID, RecommisionAccessParams recommisionAccessParams, AntennaInfo antennaInfo)
		{
			// Recommissions one tag by ID, using the kill password and op code in
			// recommisionAccessParams.
			if(tagID == null)
				throw new InvalidUsageException("RecommisionWait - tagID",Resources.GetString("ERROR_PARAMETER_NULL"));

			if(tagID.Length == 0)
				throw new InvalidUsageException("RecommisionWait - tagID is empty",Resources.GetString("ERROR_PARAMETER_EMPTY"));

			//Tag id is a hex string and it should always be an even number of characters
			if (tagID.Length%2 != 0) 
				throw new InvalidUsageException("RecommisionWait - tagID is Invalid",Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));

			if(recommisionAccessParams == null)
				throw new InvalidUsageException("RecommisionWait - recommisionAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION;
			accessOperationParams.m_RecommisionAccessParams = recommisionAccessParams;
			
			// Same call shape as KillWait, with the recommission code and parameter field in place
			// of the kill ones.
			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 tagID,
																 ref accessOperationParams,
																 null,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);
			

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{	
				ProcessErrorCode.ThrowException(m_hReaderHandle,"RecommisionWait",eResult,true);
			}
		}
		
		//----------------------------------------------------------------------------------
		
		/// <summary>
		///  Performs recommission operation on tags matching the access filter
		/// </summary>
		/// <param name="recommisionAccessParams">recommission information. Includes killpassword and opCode</param>
		/// <param name="accessFilter">Access filter</param>
		/// <param name="antennaInfo">antenna</param>
		public void RecommisionEvent(RecommisionAccessParams recommisionAccessParams, AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Filter-based recommission; only the parameter object is checked.
			if(recommisionAccessParams == null)
				throw new InvalidUsageException("RecommisionEvent - recommisionAccessParams",Resources.GetString("ERROR_PARAMETER_NULL"));

			TagData tagData     = null;
			CAPIAccess.AccessOperationParams 
				accessOperationParams = new CAPIAccess.AccessOperationParams();

			//Set the operation code
			accessOperationParams.m_AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION;
			accessOperationParams.m_RecommisionAccessParams = recommisionAccessParams;


			RFIDResults eResult = CAPIAccess.C1G2AccessOperation(m_hReaderHandle,
																 string.Empty,
																 ref accessOperationParams,
																 accessFilter,
																 antennaInfo,
																 null,	
																 ref tagData,
																 IntPtr.Zero,
																 m_IsUTCClockSupported,
                                                                 IntPtr.Zero);

			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"RecommisionEvent",eResult,true);
			}
		}
		//----------------------------------------------------------------------------------
		
		/// <summary>
		/// Retrieves status of the last access operation performed
		/// </summary>
		/// <param name="successCount">number of tags successfully accessed</param>
		/// <param name="failureCount">number of tags not successfully accessed</param>
		public void GetLastAccessResult( ref uint successCount, ref uint failureCount)
		{
			// Both counters are passed by ref and written by the native call; on failure they hold
			// whatever that call left in them.
			RFIDResults eResult = CAPIAccess.GetLastAccessResult(m_hReaderHandle,
																 ref successCount,
																 ref failureCount);

			// A failed query goes to ThrowException with the name "GetLastAccessResult".
			if(eResult != RFIDResults.RFID_API_SUCCESS)
			{
				ProcessErrorCode.ThrowException(m_hReaderHandle,"GetLastAccessResult",eResult,true);
			}
		}
	} // class TagAccess
}
