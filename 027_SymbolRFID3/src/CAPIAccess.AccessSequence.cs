/*
 * Turns managed RFID access-operation and pre-filter descriptions into unmanaged parameter blocks
 * and passes them to native reader calls. AddOperationToAccessSequence picks a parameter struct by
 * operation code and copies the operation's fields into it. It copies the struct into freshly
 * allocated global memory and hangs that pointer on an OP_CODE_PARAMS before calling the native
 * add function. Secondary buffers for write data or masks are tracked in the locals writeParams
 * and extraBuffer, so that one cleanup block after the call can free them. AddPreFilter follows
 * the same build, copy, call, free pattern for a PRE_FILTER and its tag pattern. AllocateTag
 * forwards straight to the native allocator.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
    internal partial class CAPIAccess
    {
        
        /// <summary>
        /// Adds one operation to the reader's access sequence and returns the native result code.
        /// The only exception is an unsupported operation code, which returns
        /// RFID_API_UNKNOWN_ERROR without calling the native layer. Every unmanaged block allocated
        /// here lives only for the duration of the native call and is freed before returning. The
        /// index the native layer assigns is written back into operation.m_nOperationIndex.
        /// </summary>
        internal static RFIDResults AddOperationToAccessSequence([In]IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
        {
            // Carries the operation code plus a pointer to the op-specific block. Each case below
            // sets opParams exactly once, and it is freed after the native call.
            OP_CODE_PARAMS opCodeParams = new OP_CODE_PARAMS();
            // The switch below reads the same code, so opCode and the populated struct always
            // describe the same operation kind.
            opCodeParams.opCode = operation.AccessOperationCode;

            // Shared by write and block write operations
            WRITE_ACCESS_PARAMS writeParams = new WRITE_ACCESS_PARAMS();

            // Mask or burst write data buffer, freed after the native call
            IntPtr extraBuffer = IntPtr.Zero;

            // Allocate memory for opCode-specific parameters
            switch (operation.AccessOperationCode)
            {
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                    {
                        // Populate the read operation params struct
                        READ_ACCESS_PARAMS readParams = new READ_ACCESS_PARAMS();
                        // Sizes and offsets are narrowed to UInt16 with an unchecked cast, so
                        // larger values wrap. For example, a ByteCount of 70000 becomes 70000 -
                        // 65536 = 4464.
                        readParams.memoryBank = operation.ReadAccessParams.MemoryBank;
                        readParams.length = (UInt16)operation.ReadAccessParams.ByteCount;
                        readParams.offset = (UInt16)operation.ReadAccessParams.ByteOffset;
                        readParams.accessPassword = operation.ReadAccessParams.AccessPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readParams));
                        // fDeleteOld is false because the block was just allocated and holds no
                        // earlier structure whose references would need releasing.
                        Marshal.StructureToPtr(readParams, opCodeParams.opParams, false);

                        break;
                    }
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:                    
                    {
                        // Populate the lock operation params struct
                        LOCK_ACCESS_PARAMS lockParams = new LOCK_ACCESS_PARAMS();
                        lockParams.accessPassword = operation.LockAccessParams.AccessPassword;
                        // Exactly five privilege entries are copied. LockPrivilege must have at
                        // least five elements or the loop throws IndexOutOfRangeException; any
                        // entries past the fifth are ignored.
                        lockParams.privilege = new LOCK_PRIVILEGE[5];
                        for (int i = 0; i < 5; i++)
                        {
                            // This exception would surface before any unmanaged allocation in this
                            // case, so nothing leaks from it.
                            lockParams.privilege[i] = operation.LockAccessParams.LockPrivilege[i];
                        }

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(lockParams));
                        Marshal.StructureToPtr(lockParams, opCodeParams.opParams, false);
                        
                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                    {
                        // Populate the kill operation params struct
                        KILL_ACCESS_PARAMS killParams = new KILL_ACCESS_PARAMS();
                        // The struct field is spelled kilPassword, and only the kill password is
                        // passed for this operation.
                        killParams.kilPassword = operation.KillAccessParams.KillPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(killParams));
                        Marshal.StructureToPtr(killParams, opCodeParams.opParams, false);

                        break;
                    }
                    
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                    {
                        // Populate the write operation params struct
                        writeParams.memoryBank = operation.WriteAccessParams.MemoryBank;
                        // The length is narrowed to UInt16 here, and the data array below is sized
                        // from this narrowed value, not from WriteDataLength.
                        writeParams.length     = (UInt16)operation.WriteAccessParams.WriteDataLength;
                        writeParams.offset     = (UInt16)operation.WriteAccessParams.ByteOffset;
                        writeParams.accessPassword = operation.WriteAccessParams.AccessPassword;

                        // Allocate memory for data to be written                
                        byte[] data = new byte[writeParams.length];
                        // WriteData must hold at least length bytes, otherwise BlockCopy throws
                        // ArgumentException before any unmanaged memory exists for this case.
                        System.Buffer.BlockCopy(operation.WriteAccessParams.WriteData, 0, data, 0, writeParams.length);
                        // Marshal.SizeOf(typeof(byte)) is 1, so the buffer holds WriteDataLength
                        // bytes. This pointer is not stored in extraBuffer; it is freed through
                        // writeParams.pWriteData after the call.
                        writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.WriteAccessParams.WriteDataLength);
                        // Only the narrowed length is copied, which fits because WriteDataLength
                        // is never smaller than its UInt16 truncation.
                        Marshal.Copy(data, 0, writeParams.pWriteData, writeParams.length);

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                        // The pointer value pWriteData is copied into the block, so the native
                        // side reaches the data through opParams while the managed buffer stays
                        // allocated.
                        Marshal.StructureToPtr(writeParams, opCodeParams.opParams, false);

                        break;
                    }

                // Reuses the shared writeParams, so the post-call cleanup that checks for WRITE or
                // BLOCK_WRITE frees this data buffer too.
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                    {
                        // Populate the block write operation params struct
                        writeParams.memoryBank = operation.BlockWriteAccessParams.MemoryBank;
                        writeParams.length     = (UInt16)operation.BlockWriteAccessParams.WriteDataLength;
                        writeParams.offset     = (UInt16)operation.BlockWriteAccessParams.ByteOffset;
                        writeParams.accessPassword = operation.BlockWriteAccessParams.AccessPassword;

                        // Allocate memory for data to be written                
                        byte[] data = new byte[writeParams.length];
                        // Same precondition as the write case: BlockWriteAccessParams.WriteData
                        // must hold at least length bytes.
                        System.Buffer.BlockCopy(operation.BlockWriteAccessParams.WriteData, 0, data, 0, writeParams.length);
                        writeParams.pWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.BlockWriteAccessParams.WriteDataLength);
                        // The copy runs before the struct is marshalled, so the native block
                        // points at fully populated data.
                        Marshal.Copy(data, 0, writeParams.pWriteData, writeParams.length);

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(writeParams));
                        Marshal.StructureToPtr(writeParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                    {
                        // Populate the block erase operation params struct
                        BLOCK_ERASE_ACCESS_PARAMS blockEraseParams = new BLOCK_ERASE_ACCESS_PARAMS();
                        blockEraseParams.memoryBank = operation.BlockEraseAccessParams.MemoryBank;
                        // Byte count and offset wrap to UInt16 in the same way as in the read
                        // case.
                        blockEraseParams.length = (UInt16)operation.BlockEraseAccessParams.ByteCount;
                        blockEraseParams.offset = (UInt16)operation.BlockEraseAccessParams.ByteOffset;
                        blockEraseParams.accessPassword = operation.BlockEraseAccessParams.AccessPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockEraseParams));
                        Marshal.StructureToPtr(blockEraseParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                    {
                        // Populate the block permalock operation params struct
                        BLOCK_PERMALOCK_ACCESS_PARAMS blockPermaLockParams = new BLOCK_PERMALOCK_ACCESS_PARAMS();
                        blockPermaLockParams.accessPassword = operation.BlockPermaLockAccessParams.AccessPassword;
                        blockPermaLockParams.byteCount = (UInt16)operation.BlockPermaLockAccessParams.ByteCount;
                        // maskLength decides below whether a mask buffer is allocated at all.
                        blockPermaLockParams.maskLength = (UInt16)operation.BlockPermaLockAccessParams.MaskLength;
                        blockPermaLockParams.memoryBank = operation.BlockPermaLockAccessParams.MemoryBank;
                        blockPermaLockParams.byteOffset = (UInt16)operation.BlockPermaLockAccessParams.ByteOffset;
                        // Convert.ToByte narrows the flag to the byte-sized field. A Boolean true
                        // becomes 1 and false becomes 0.
                        blockPermaLockParams.readLock = Convert.ToByte(operation.BlockPermaLockAccessParams.ReadLock);

                        // Access Mask
                        if (blockPermaLockParams.maskLength != 0)
                        {
                            // This branch runs only for a nonzero mask length. With a length of
                            // zero, pMask keeps its default IntPtr.Zero and no mask is passed.
                            byte[] data = new byte[blockPermaLockParams.maskLength];
                            // Mask must hold at least maskLength bytes, or BlockCopy throws before
                            // the unmanaged mask is allocated.
                            System.Buffer.BlockCopy(operation.BlockPermaLockAccessParams.Mask, 0, data, 0, blockPermaLockParams.maskLength);
                            blockPermaLockParams.pMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)operation.BlockPermaLockAccessParams.MaskLength);
                            // Recording the mask pointer in extraBuffer lets the single cleanup
                            // after the native call free it.
                            extraBuffer = blockPermaLockParams.pMask;
                            Marshal.Copy(data, 0, blockPermaLockParams.pMask, blockPermaLockParams.maskLength);
                        }

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(blockPermaLockParams));
                        // The mask pointer is embedded in the marshalled block, so the mask buffer
                        // must outlive the native call, which the cleanup order guarantees.
                        Marshal.StructureToPtr(blockPermaLockParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                    {
                        // Populate the set EAS operation params struct
                        NXP_SET_EAS_PARAMS setEasParams = new NXP_SET_EAS_PARAMS();
                        setEasParams.accessPassword = operation.SetEASParams.AccessPassword;
                        // The EAS flag is narrowed to one byte for the native struct; a Boolean
                        // true is sent as 1.
                        setEasParams.EASState = Convert.ToByte(operation.SetEASParams.SetEAS);

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(setEasParams));
                        Marshal.StructureToPtr(setEasParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                    {
                        // Populate the read protect operation params struct
                        NXP_READ_PROTECT_PARAMS readProtectParams = new NXP_READ_PROTECT_PARAMS();
                        // Read protect and reset read protect carry only the access password.
                        readProtectParams.accessPassword = operation.ReadProtectParams.AccessPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readProtectParams));
                        Marshal.StructureToPtr(readProtectParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                    {
                        // Populate the reset read protect operation params struct
                        NXP_RESET_READ_PROTECT_PARAMS resetReadProtectParams = new NXP_RESET_READ_PROTECT_PARAMS();
                        resetReadProtectParams.accessPassword = operation.ResetReadProtectParams.AccessPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(resetReadProtectParams));
                        Marshal.StructureToPtr(resetReadProtectParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                    {
                        // Populate the change config operation params struct
                        NXP_CHANGE_CONFIG_PARAMS changeNxpConfigParams = new NXP_CHANGE_CONFIG_PARAMS();
                        // The field names m_nAccessword and m_NXPChangeConfigWord are the
                        // operation's own; their values are passed through unchanged.
                        changeNxpConfigParams.accessPassword = operation.ChangeConfigParams.m_nAccessword;
                        changeNxpConfigParams.ChangeConfigWord = operation.ChangeConfigParams.m_NXPChangeConfigWord;
                        
                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeNxpConfigParams));
                        Marshal.StructureToPtr(changeNxpConfigParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
                    {
                        // Populate the area read lock operation params struct
                        FUJITSU_AREA_READLOCK_PARAMS areaReadLockParams = new FUJITSU_AREA_READLOCK_PARAMS();
                        // The Fujitsu area and block cases copy fields straight across without
                        // narrowing casts, so the source types must already match the struct
                        // fields.
                        areaReadLockParams.areaGroupOffset = operation.AreaReadLockParams.AreaGroupOffset;
                        areaReadLockParams.areaGroupPassword = operation.AreaReadLockParams.AreaGroupPassword;
                        areaReadLockParams.payloadAction = operation.AreaReadLockParams.PayloadAction;
                        areaReadLockParams.payloadMask = operation.AreaReadLockParams.PayloadMask;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaReadLockParams));
                        Marshal.StructureToPtr(areaReadLockParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
                    {
                        // Populate the area write lock operation params struct
                        FUJITSU_AREA_WRITELOCK_PARAMS areaWriteLockParams = new FUJITSU_AREA_WRITELOCK_PARAMS();
                        areaWriteLockParams.areaGroupOffset = operation.AreaWriteLockParams.AreaGroupOffset;
                        areaWriteLockParams.areaGroupPassword = operation.AreaWriteLockParams.AreaGroupPassword;
                        areaWriteLockParams.payloadAction = operation.AreaWriteLockParams.PayloadAction;
                        areaWriteLockParams.payloadMask = operation.AreaWriteLockParams.PayloadMask;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaWriteLockParams));
                        Marshal.StructureToPtr(areaWriteLockParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
                    {
                        // Populate the area write lock without password operation params struct
                        FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS areaWriteLockParamsWithoutPassword = new FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS();
                        // This variant has no password field; only the offset and payload action
                        // are sent.
                        areaWriteLockParamsWithoutPassword.areaGroupOffset = operation.AreaWriteLockWOPasswordParams.AreaGroupOffset;
                        areaWriteLockParamsWithoutPassword.payloadAction = operation.AreaWriteLockWOPasswordParams.PayloadAction;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(areaWriteLockParamsWithoutPassword));
                        Marshal.StructureToPtr(areaWriteLockParamsWithoutPassword, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
                    {
                        // Populate the burst erase operation params struct
                        FUJITSU_BURSTERASE_PARAMS burstEraseParams = new FUJITSU_BURSTERASE_PARAMS();
                        burstEraseParams.accessPassword = operation.BurstEraseParams.AccessPassword;
                        // Burst erase passes its length as a plain value; no data buffer is
                        // allocated for it.
                        burstEraseParams.burstEraseLength = operation.BurstEraseParams.BurstEraseLength;
                        burstEraseParams.byteOffset = operation.BurstEraseParams.ByteOffset;
                        burstEraseParams.memoryBank = operation.BurstEraseParams.MemoryBank;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(burstEraseParams));
                        Marshal.StructureToPtr(burstEraseParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
                    {
                        // Populate the burst write operation params struct
                        FUJITSU_BURST_WRITE_PARAMS burstWriteParams = new FUJITSU_BURST_WRITE_PARAMS();
                        burstWriteParams.accessPassword = operation.BurstWriteParams.AccessPassword;
                        // This length drives both the allocation size and the copy count below.
                        burstWriteParams.burstWriteDataLength = operation.BurstWriteParams.BurstWriteDataLength;
                        burstWriteParams.byteOffset = operation.BurstWriteParams.ByteOffset;
                        burstWriteParams.memoryBank = operation.BurstWriteParams.MemoryBank;

                        // Access the WriteData
                        burstWriteParams.pBurstWriteData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * burstWriteParams.burstWriteDataLength);
                        // The buffer is recorded in extraBuffer straight away, so the normal
                        // cleanup frees it after the native call.
                        extraBuffer = burstWriteParams.pBurstWriteData;
                        // Marshal.Copy throws if BurstWriteData is null or shorter than
                        // burstWriteDataLength. In that case the cleanup after the native call is
                        // never reached.
                        try
                        {
                            Marshal.Copy(operation.BurstWriteParams.BurstWriteData, 0, burstWriteParams.pBurstWriteData, (int)burstWriteParams.burstWriteDataLength);
                        }
                        catch
                        {
                            // Frees the burst buffer on a failed copy and then rethrows the
                            // original exception, so the caller sees the error and no unmanaged
                            // memory is left behind.
                            Marshal.FreeHGlobal(extraBuffer);
                            throw;
                        }

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(burstWriteParams));
                        // The block holds pBurstWriteData, which stays valid until extraBuffer is
                        // freed after the call.
                        Marshal.StructureToPtr(burstWriteParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
                    {
                        // Populate the change block or area group password operation params struct
                        FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS changeEncodePWParams = new FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS();
                        // Both the current and the new password travel in the same block for this
                        // operation.
                        changeEncodePWParams.blockOrAreaGroupOffset = operation.ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
                        changeEncodePWParams.currentPassword = operation.ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
                        changeEncodePWParams.newPassword = operation.ChangeBlockOrAreaGroupPasswordParams.NewPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeEncodePWParams));
                        Marshal.StructureToPtr(changeEncodePWParams, opCodeParams.opParams, false);
                        
                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
                    {
                        // Populate the change block lock operation params struct
                        FUJITSU_CHANGE_BLOCKLOCK_PARAMS changeBlockLockParams = new FUJITSU_CHANGE_BLOCKLOCK_PARAMS();
                        changeBlockLockParams.blockGroupOffset = operation.ChangeBlockLockParams.BlockGroupOffset;
                        changeBlockLockParams.blockGroupPassword = operation.ChangeBlockLockParams.BlockGroupPassword;
                        changeBlockLockParams.payloadAction = operation.ChangeBlockLockParams.PayloadAction;
                        changeBlockLockParams.payloadMask = operation.ChangeBlockLockParams.PayloadMask;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeBlockLockParams));
                        Marshal.StructureToPtr(changeBlockLockParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
                    {
                        // Populate the change word lock operation params struct
                        FUJITSU_CHANGE_WORDLOCK_PARAMS changeWordLockParams = new FUJITSU_CHANGE_WORDLOCK_PARAMS();
                        // The struct field is called memoryBankName but receives the MemoryBank
                        // value directly.
                        changeWordLockParams.memoryBankName = operation.ChangeWordLockParams.MemoryBank;
                        changeWordLockParams.byteOffset = operation.ChangeWordLockParams.ByteOffset;
                        changeWordLockParams.blockGroupPassword = operation.ChangeWordLockParams.BlockGroupPassword;
                        changeWordLockParams.payloadAction = operation.ChangeWordLockParams.PayloadAction;
                        changeWordLockParams.payloadMask = operation.ChangeWordLockParams.PayloadMask;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(changeWordLockParams));
                        Marshal.StructureToPtr(changeWordLockParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
                    {
                        // Populate the read block lock operation params struct
                        FUJITSU_READ_BLOCKLOCK_PARAMS readBlockLockParams = new FUJITSU_READ_BLOCKLOCK_PARAMS();
                        // Only the block group offset is needed for this read.
                        readBlockLockParams.blockGroupOffset = operation.ReadBlockLockParams.BlockGroupOffset;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(readBlockLockParams));
                        Marshal.StructureToPtr(readBlockLockParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                    {
                        // Populate the QT write operation params struct
                        IMPINJ_QT_WRITE_PARAMS qtWriteParams = new IMPINJ_QT_WRITE_PARAMS();
                        qtWriteParams.accessPassword = operation.QTWriteParams.m_nAccessPassword;
                        // The persist flag is narrowed to a byte; a Boolean true is sent as 1.
                        qtWriteParams.qtPersist = Convert.ToByte(operation.QTWriteParams.m_bQTPersist);
                        // The control data goes into a nested qtData member rather than a
                        // top-level field.
                        qtWriteParams.qtData.qtControlData = operation.QTWriteParams.m_QTControlData;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(qtWriteParams));
                        Marshal.StructureToPtr(qtWriteParams, opCodeParams.opParams, false);

                        break;
                    }
                
                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                    {
                        // Populate the QT read operation params struct
                        IMPINJ_QT_READ_PARAMS qtReadParams = new IMPINJ_QT_READ_PARAMS();                        
                        // QT read sends only the access password.
                        qtReadParams.accessPassword = operation.QTReadParams.AccessPassword;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(qtReadParams));
                        Marshal.StructureToPtr(qtReadParams, opCodeParams.opParams, false);

                        break;
                    }

                case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
                    {
                        // Populate the recommission operation params struct
                        RECOMMISSION_ACCESS_PARAMS recommissionParams = new RECOMMISSION_ACCESS_PARAMS();
                        recommissionParams.killPassword = operation.RecommisionAccessParams.KillPassword;
                        // The recommission op code supplied by the caller is copied into the block
                        // unchanged.
                        recommissionParams.opCode = operation.RecommisionAccessParams.OpCode;

                        // Update the opParams reference
                        opCodeParams.opParams = Marshal.AllocHGlobal(Marshal.SizeOf(recommissionParams));
                        Marshal.StructureToPtr(recommissionParams, opCodeParams.opParams, false);

                        break;
                    }

                // Unsupported operation type 
                default:
                    // Any code without a case ends here, including defined enum values not listed
                    // above. This return comes before any allocation, so there is nothing to free.
                    return RFIDResults.RFID_API_UNKNOWN_ERROR;
            }

            // All unmanaged blocks built above must stay allocated until this call returns. The
            // native side fills in the operation index through the ref argument.
            RFIDResults res = RFID_AddOperationToAccessSequence(readerHandle, ref opCodeParams, ref operation.m_nOperationIndex);

            // Free any extra memory allocated after API call
            if (operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE || 
                operation.AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE)
            {
                // Only the two write kinds ever set pWriteData, so the other operations skip this
                // free.
                Marshal.FreeHGlobal(writeParams.pWriteData);
            }
            // FreeHGlobal on IntPtr.Zero does nothing, so this runs for every operation. Only
            // permalock with a mask and burst write set extraBuffer.
            Marshal.FreeHGlobal(extraBuffer);

            // The parameter block is freed last, and it is freed whether or not the native call
            // succeeded.
            Marshal.FreeHGlobal(opCodeParams.opParams);            
            
            // The native result is returned unchanged, so a failed add is reported only through
            // this code.
            return res;
        }

        /// <summary>
        /// Builds a PRE_FILTER with an unmanaged copy of the tag pattern and registers it for
        /// preFilter.AntennaID. The native result is returned, and the assigned filter index comes
        /// back through preFilter.m_nFilterIndex.
        /// </summary>
        internal static RFIDResults AddPreFilter([In]IntPtr readerHandle, ref PreFilters.PreFilter preFilter)
        {
            IntPtr filterPtr = new IntPtr();
            filterPtr = IntPtr.Zero;

            PRE_FILTER filterStruct = new PRE_FILTER();

            filterStruct.memoryBank = preFilter.MemoryBank;
            // An unchecked cast narrows the bit offset, so values above 65535 wrap.
            filterStruct.bitOffset = (UInt16)preFilter.BitOffset;
            filterStruct.filterAction = preFilter.FilterAction;

            // Only one of the two action parameter sets is filled, matching the action. For any
            // other action, filterActionParams keeps the zeroed values from new PRE_FILTER().
            if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
            {
                filterStruct.filterActionParams.stateAwareParams.stateAwareAction = preFilter.StateAwareAction.Action;
                filterStruct.filterActionParams.stateAwareParams.target = preFilter.StateAwareAction.Target;
            }
            else if (preFilter.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
            {
                filterStruct.filterActionParams.stateUnawareAction = preFilter.StateUnawareAction.Action;
            }

            filterStruct.truncateAction = preFilter.TruncateAction;
            // The bit count is narrowed to UInt16 and sent as-is, independent of the byte length
            // of TagPattern.
            filterStruct.tagPatternBitCount = (UInt16)preFilter.TagPatternBitCount;

            // A null TagPattern throws here, before any unmanaged memory is allocated.
            byte[] pattern = new byte[preFilter.TagPattern.Length];              
            preFilter.TagPattern.CopyTo(pattern, 0);
            // The unmanaged buffer is sized from TagPatternBitCount taken as a byte count, while
            // the copy below moves TagPattern.Length bytes. For example, a bit count of 16 gives a
            // 16-byte buffer, and a 2-byte pattern fills its first 2 bytes. The copy fits only
            // while TagPattern.Length is no greater than this size.
            filterStruct.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)preFilter.TagPatternBitCount);                                                   
            Marshal.Copy(pattern, 0, filterStruct.pTagPattern, preFilter.TagPattern.Length );
            filterPtr = Marshal.AllocHGlobal( Marshal.SizeOf(filterStruct));
            // The pattern pointer is embedded in the marshalled struct, so both buffers must
            // outlive the native call.
            Marshal.StructureToPtr(filterStruct, filterPtr, false);           
            
            // The antenna ID selects which antenna the filter applies to. The native side writes
            // the new filter's index back into m_nFilterIndex.
            RFIDResults retVal = RFID_AddPreFilter(readerHandle, preFilter.AntennaID, filterPtr, ref preFilter.m_nFilterIndex);
                    
            // The pattern buffer and the struct block are both freed right after the call,
            // whatever its result.
            Marshal.FreeHGlobal(filterStruct.pTagPattern);
            Marshal.FreeHGlobal(filterPtr);

            return retVal;
        }

        /// <summary>
        /// Returns whatever pointer RFID_AllocateTag yields for this reader handle, with no extra
        /// handling.
        /// </summary>
        internal static IntPtr AllocateTag( [In]IntPtr readerHandle )
        {
            return RFID_AllocateTag( readerHandle );
        }
    }
}
