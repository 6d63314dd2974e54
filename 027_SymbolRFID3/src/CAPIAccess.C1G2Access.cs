/*
 * Turns managed tag-access requests into calls on native reader functions. Each request is
 * marshalled into unmanaged memory, sent with one native call, and that memory is released
 * afterward. Both methods follow the same order: convert antenna info (and, in the first method,
 * the access filter and trigger info) to unmanaged blocks, pack the hex tag ID into an unmanaged
 * byte buffer, build a parameter struct for the operation, dispatch on an operation or field code,
 * then free the blocks. The tag ID pointer and its byte count travel together into most native
 * calls, and an empty tag ID leaves the pointer zero and the count zero. For operations that fill
 * a caller-supplied tag data buffer, the result is copied into the managed tag data object only
 * when a tag ID was given and the call succeeded.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3
{
    partial class CAPIAccess
    {
        /// <summary>
        /// Runs one tag access operation, or a whole access sequence, and returns the native result
        /// code. When isPerformingAccessSequence is false, m_AccessOperationCode picks a branch
        /// that copies only that operation's parameter object into a native struct. When it is
        /// true, the operation parameters are not read; the filter, antenna and trigger info go to
        /// RFID_PerformAccessSequence instead. lpTagData must point to unmanaged memory that the
        /// native call can fill for the branches that pass it, and tagData receives the converted
        /// result for those branches.
        /// </summary>
        internal static RFIDResults C1G2AccessOperation(
        [In] IntPtr readerHandle,               // READER_HANDLE : Handle of opened reader.
        string tagID,                           // TagID (hex string) of the tag to be accessed.
        ref AccessOperationParams accessOperationParams,
        AccessFilter accessFilter,              // ACCESS_FILTER : May be NULL.
        AntennaInfo antennaInfo,                // ANTENNA_INFO : This parameter can be used to specify the antenna. (May be NULL.)
        [In] TriggerInfo triggerInfo,           // TRIGGER_INFO : Operational parameters of startTrigger and stopTrigger. (May be NULL.)
        ref TagData tagData,                    // TAG_DATA : Tag meta data collected in the tag read operation.
        [In][Out] IntPtr lpTagData,             // TAG_DATA : Pointer to the TAG_DATA structure, In which the tag meta data will be collected.
        [In] bool isUTCClockSupported,
        [In] IntPtr rsvd               
        )
        {
            // Starts at success; every branch that reaches the reader overwrites it with that
            // native call's result, which is returned after cleanup.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;

            // Each pointer starts at zero. A parameter that has nothing to marshal can stay zero,
            // which matches the arguments the signature marks as may be NULL.
            IntPtr pAccessFilter = IntPtr.Zero;
            IntPtr pAntennaInfo = IntPtr.Zero;
            IntPtr pTagID = IntPtr.Zero;
            IntPtr pTriggerInfo = IntPtr.Zero;


            // These structs stay alive as locals after the conversions because the cleanup reads
            // the pointer fields they hold (pattern and mask buffers, antenna list, trigger
            // sub-blocks) to free them. Two TAG_PATTERN instances are needed: the cleanup treats
            // unManagedtagPattern as pattern A and unManagedMatchPattern as pattern B.
            ACCESS_FILTER unManagedAccessFilter = new ACCESS_FILTER();
            ANTENNA_INFO unManagedAntennaInfo = new ANTENNA_INFO();
            TRIGGER_INFO unManagedtriggerInfo = new TRIGGER_INFO();
            TAG_PATTERN unManagedtagPattern = new TAG_PATTERN();
            TAG_PATTERN unManagedMatchPattern = new TAG_PATTERN();
            // marshalling managed access filter to unmanaged access filter params
            ConvertAccessFilterToPtr(accessFilter, ref pAccessFilter, ref unManagedAccessFilter, ref unManagedtagPattern, ref unManagedMatchPattern);

            // marshalling managed triggerInfo to unmanaged triggerInfo params
            ConvertTriggerInfoToUnmanagedType(triggerInfo, unManagedtriggerInfo, ref pTriggerInfo);

            // marshalling managed Ant info to unmanaged structure 
            ConvertAntennaInfoToUnmanagedType(antennaInfo, unManagedAntennaInfo, ref pAntennaInfo);

            /////Copy TagID to unmanaged memory 
            byte[] tagIDBuffer = null;
            // Stays 0 when no tag ID is given; every native call that takes pTagID receives this
            // as the length of the ID buffer.
            uint byteCount = 0;
            // An empty string means no tag is singled out by ID, and then no buffer is allocated.
            // The same test later decides whether pTagID is freed and whether tag data is
            // converted, so these checks must stay in step.
            if (tagID != String.Empty)
            {
                // Each pair of hex characters becomes one byte, and each loop pass fills two
                // bytes. Example: "E2001234" has length 8, so the buffer has 4 bytes and the loop
                // runs 8/4 = 2 times. Pass 0 parses "E2" and "00", and pass 1 parses "12" and
                // "34", giving E2 00 12 34 and byteCount 4. Convert.ToByte with base 16 throws
                // FormatException on non-hex characters.
                tagIDBuffer = new byte[tagID.Length / 2];
                for (int i = 0; i < (tagID.Length / 4); i++)
                {
                    tagIDBuffer[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
                    tagIDBuffer[(2 * i) + 1] = Convert.ToByte(tagID.Substring((i * 4) + 2, 2), 16);
                }
                // The bytes are copied to global unmanaged memory because the native functions
                // take a raw pointer; this block is released at the end only when tagID is not
                // empty.
                pTagID = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (tagIDBuffer.Length));

                System.Runtime.InteropServices.Marshal.Copy(tagIDBuffer, 0, pTagID, tagIDBuffer.Length);
                byteCount = (uint)tagIDBuffer.Length;
            }

            // In the single-operation path, only the parameter member that matches
            // m_AccessOperationCode is read.
            if (false == accessOperationParams.isPerformingAccessSequence)
            {
                switch (accessOperationParams.m_AccessOperationCode)
                {
                    // Block erase narrows the byte count and offset to UInt16 and passes the
                    // memory bank and access password unchanged.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                        {
                            BLOCK_ERASE_ACCESS_PARAMS blockEraseParams = new BLOCK_ERASE_ACCESS_PARAMS();
                            blockEraseParams.memoryBank = accessOperationParams.m_BlockEraseAccessParams.MemoryBank;
                            blockEraseParams.length = (UInt16)accessOperationParams.m_BlockEraseAccessParams.ByteCount;
                            blockEraseParams.offset = (UInt16)accessOperationParams.m_BlockEraseAccessParams.ByteOffset;
                            blockEraseParams.accessPassword = accessOperationParams.m_BlockEraseAccessParams.AccessPassword;
                            // No tag data buffer is passed here, so tagData is left untouched by
                            // this branch.
                            results = RFID_BlockErase(readerHandle, pTagID, byteCount, ref blockEraseParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // Write and block write share one parameter struct and one data buffer. Only
                    // the native function differs, and the code check further down chooses it.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                        {
                            WRITE_ACCESS_PARAMS writeParams = new WRITE_ACCESS_PARAMS();
                            writeParams.memoryBank = accessOperationParams.m_WriteAccessParams.MemoryBank;
                            writeParams.length = (UInt16)accessOperationParams.m_WriteAccessParams.WriteDataLength;
                            writeParams.offset = (UInt16)accessOperationParams.m_WriteAccessParams.ByteOffset;
                            writeParams.accessPassword = accessOperationParams.m_WriteAccessParams.AccessPassword;
                            //copy Write Data
                            byte[] writeData = new byte[writeParams.length];
                            for (int i = 0; i < writeParams.length; i++)
                            {
                                writeData[i] = accessOperationParams.m_WriteAccessParams.WriteData[i];
                            }

                            // The struct carries only a pointer to the data, so the bytes go into
                            // their own unmanaged block referenced by pWriteData.
                            writeParams.pWriteData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (int)accessOperationParams.m_WriteAccessParams.WriteDataLength);
                            System.Runtime.InteropServices.Marshal.Copy(writeData, 0, writeParams.pWriteData, (int)writeParams.length);

                            if (accessOperationParams.m_AccessOperationCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE)
                            {
                                results = RFID_BlockWrite(readerHandle, pTagID, byteCount, ref writeParams, pAccessFilter, pAntennaInfo, rsvd);
                            }
                            else
                            {
                                results = RFID_Write(readerHandle, pTagID, byteCount, ref writeParams, pAccessFilter, pAntennaInfo, rsvd);
                            }
                            // The data block is freed as soon as the native call returns, so the
                            // native write must be finished with pWriteData by then. Removing this
                            // line would leave one block allocated per write.
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(writeParams.pWriteData);
                        }
                        break;
                    // Kill sets only the kill password; no memory bank, offset or data is filled
                    // in.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                        {
                            KILL_ACCESS_PARAMS killParams = new KILL_ACCESS_PARAMS();
                            killParams.kilPassword = accessOperationParams.m_KillAccessParams.KillPassword;
                            results = RFID_Kill(readerHandle, pTagID, byteCount, ref killParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                        {
                            LOCK_ACCESS_PARAMS lockParams = new LOCK_ACCESS_PARAMS();
                            lockParams.accessPassword = accessOperationParams.m_LockAccessParams.AccessPassword;
                            // The privilege array is fixed at five entries and filled one by one
                            // from LockPrivilege, which must have at least five elements; a
                            // shorter array throws IndexOutOfRangeException.
                            lockParams.privilege = new LOCK_PRIVILEGE[5];
                            for (int i = 0; i < 5; ++i)
                            {
                                lockParams.privilege[i] = accessOperationParams.m_LockAccessParams.LockPrivilege[i];
                            }
                            results = RFID_Lock(readerHandle, pTagID, byteCount, ref lockParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // If m_ReadAccessParams is null, the struct keeps its default zero fields and
                    // is still sent to the reader.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                        {
                            READ_ACCESS_PARAMS readParams = new READ_ACCESS_PARAMS();
                            if (accessOperationParams.m_ReadAccessParams != null)
                            {
                                readParams.memoryBank = accessOperationParams.m_ReadAccessParams.MemoryBank;
                                readParams.length = (UInt16)accessOperationParams.m_ReadAccessParams.ByteCount;
                                readParams.offset = (UInt16)accessOperationParams.m_ReadAccessParams.ByteOffset;
                                readParams.accessPassword = accessOperationParams.m_ReadAccessParams.AccessPassword;
                            }

                            // RFID_Read writes its result into the buffer at lpTagData. The
                            // managed tagData is filled afterward, and only by
                            // ConvertTagDataToManagedType.
                            results = RFID_Read(readerHandle, pTagID, byteCount, ref readParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            // Conversion runs only when a tag ID was given and the read succeeded.
                            // With an empty tagID or a non-success result, tagData keeps whatever
                            // it held before.
                            if ((tagID != String.Empty) && (results == RFIDResults.RFID_API_SUCCESS))
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // A null m_RecommisionAccessParams leaves a default struct, so the kill
                    // password and op code are sent as zero.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_RECOMMISSION:
                        {
                            RECOMMISSION_ACCESS_PARAMS recommissionParams = new RECOMMISSION_ACCESS_PARAMS();
                            if (accessOperationParams.m_RecommisionAccessParams != null)
                            {
                                recommissionParams.killPassword = accessOperationParams.m_RecommisionAccessParams.KillPassword;
                                recommissionParams.opCode = accessOperationParams.m_RecommisionAccessParams.OpCode;
                            }

                            results = RFID_Recommission(readerHandle, pTagID, byteCount, ref recommissionParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // The mask is optional: pMask stays IntPtr.Zero when the params object is null
                    // or maskLength is 0. The free after the call is guarded by that same zero
                    // test.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                        {
                            BLOCK_PERMALOCK_ACCESS_PARAMS blockPermalockParams = new BLOCK_PERMALOCK_ACCESS_PARAMS();
                            if (accessOperationParams.m_BlockPermalockAccessParams != null)
                            {
                                blockPermalockParams.accessPassword = accessOperationParams.m_BlockPermalockAccessParams.AccessPassword;
                                blockPermalockParams.byteCount = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.ByteCount;
                                blockPermalockParams.maskLength = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.MaskLength;
                                blockPermalockParams.memoryBank = accessOperationParams.m_BlockPermalockAccessParams.MemoryBank;
                                blockPermalockParams.byteOffset = (UInt16)accessOperationParams.m_BlockPermalockAccessParams.ByteOffset;
                                blockPermalockParams.readLock = Convert.ToByte(accessOperationParams.m_BlockPermalockAccessParams.ReadLock);
                                // Mask must hold at least maskLength bytes. For example, a
                                // MaskLength of 2 copies Mask[0] and Mask[1] into a two-byte
                                // unmanaged block.
                                if (blockPermalockParams.maskLength != 0)
                                {
                                    //copy mask Data
                                    byte[] Mask = new byte[blockPermalockParams.maskLength];
                                    for (int i = 0; i < blockPermalockParams.maskLength; i++)
                                    {
                                        Mask[i] = accessOperationParams.m_BlockPermalockAccessParams.Mask[i];
                                    }

                                    blockPermalockParams.pMask = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (int)accessOperationParams.m_BlockPermalockAccessParams.MaskLength);
                                    System.Runtime.InteropServices.Marshal.Copy(Mask, 0, blockPermalockParams.pMask, (int)blockPermalockParams.maskLength);
                                }
                            }

                            // Like read, permalock passes lpTagData, so the native side can return
                            // tag data; it is converted below under the same tag-ID-and-success
                            // condition.
                            results = RFID_BlockPermalock(readerHandle, pTagID, byteCount, ref blockPermalockParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            // The mask block is released before the conversion, which reads only
                            // lpTagData.
                            if (blockPermalockParams.pMask != IntPtr.Zero)
                                System.Runtime.InteropServices.Marshal.FreeHGlobal(blockPermalockParams.pMask);
                            if ((tagID != String.Empty) && (results == RFIDResults.RFID_API_SUCCESS))
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }

                        }
                        break;
                    // A null m_SetEASParams sends a default struct with zero password and state;
                    // otherwise the state flag is converted to a byte with Convert.ToByte.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                        {
                            NXP_SET_EAS_PARAMS NXPSetEASParams = new NXP_SET_EAS_PARAMS();
                            if (accessOperationParams.m_SetEASParams != null)
                            {
                                NXPSetEASParams.accessPassword = accessOperationParams.m_SetEASParams.AccessPassword;
                                NXPSetEASParams.EASState = Convert.ToByte(accessOperationParams.m_SetEASParams.SetEAS);
                            }

                            results = RFID_NXPSetEAS(readerHandle, pTagID, byteCount, ref NXPSetEASParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // A null m_ReadProtectParams sends a zero access password.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                        {
                            NXP_READ_PROTECT_PARAMS NXPReadProtectParams = new NXP_READ_PROTECT_PARAMS();
                            if (accessOperationParams.m_ReadProtectParams != null)
                            {
                                NXPReadProtectParams.accessPassword = accessOperationParams.m_ReadProtectParams.AccessPassword;
                            }

                            results = RFID_NXPReadProtect(readerHandle, pTagID, byteCount, ref NXPReadProtectParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // This is the one single-operation branch that passes neither pTagID nor
                    // pAccessFilter. Only the reader handle, the password struct and the antenna
                    // info reach the native side, so the tag ID and filter have no effect here
                    // beyond the allocations made above.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                        {
                            NXP_RESET_READ_PROTECT_PARAMS NXPResetReadProtectParams = new NXP_RESET_READ_PROTECT_PARAMS();
                            if (accessOperationParams.m_ResetReadProtectParams != null)
                            {
                                NXPResetReadProtectParams.accessPassword = accessOperationParams.m_ResetReadProtectParams.AccessPassword;
                            }

                            results = RFID_NXPResetReadProtect(readerHandle, ref NXPResetReadProtectParams, pAntennaInfo, rsvd);
                        }
                        break;
                    // This branch reads m_NXPChangeConfigParams directly and then passes
                    // lpTagData. The returned tag data is converted into tagData on success when a
                    // tag ID was given.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                        {
                            NXP_CHANGE_CONFIG_PARAMS NXPChangeConfigParams = new NXP_CHANGE_CONFIG_PARAMS();
                            NXPChangeConfigParams.accessPassword = accessOperationParams.m_NXPChangeConfigParams.AccessPassword;
                            NXPChangeConfigParams.ChangeConfigWord = accessOperationParams.m_NXPChangeConfigParams.NXPChangeConfigWord;
                            results = RFID_NXPChangeConfig(readerHandle, pTagID, byteCount, ref NXPChangeConfigParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            if ((tagID != String.Empty) && (results == RFIDResults.RFID_API_SUCCESS))
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // This branch copies its managed fields one for one into the native struct,
                    // with no narrowing and no extra unmanaged buffer, so it needs no cleanup of
                    // its own.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_WORDLOCK:
                        {
                            FUJITSU_CHANGE_WORDLOCK_PARAMS FujitsuChangeWordLockParams = new FUJITSU_CHANGE_WORDLOCK_PARAMS();

                            FujitsuChangeWordLockParams.memoryBankName = accessOperationParams.m_ChangeWordLockParams.MemoryBank;
                            FujitsuChangeWordLockParams.payloadAction = accessOperationParams.m_ChangeWordLockParams.PayloadAction;
                            FujitsuChangeWordLockParams.payloadMask = accessOperationParams.m_ChangeWordLockParams.PayloadMask;
                            FujitsuChangeWordLockParams.blockGroupPassword = accessOperationParams.m_ChangeWordLockParams.BlockGroupPassword;
                            FujitsuChangeWordLockParams.byteOffset = accessOperationParams.m_ChangeWordLockParams.ByteOffset;

                            results = RFID_FujitsuChangeWordLock(readerHandle, pTagID, byteCount, ref FujitsuChangeWordLockParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // As above, the block group offset, password and payload action and mask are
                    // copied as they stand, and no tag data is returned.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCKLOCK:
                        {
                            FUJITSU_CHANGE_BLOCKLOCK_PARAMS FujitsuChangeBlockLockParams = new FUJITSU_CHANGE_BLOCKLOCK_PARAMS();

                            FujitsuChangeBlockLockParams.blockGroupOffset = accessOperationParams.m_ChangeBlockLockParams.BlockGroupOffset;
                            FujitsuChangeBlockLockParams.blockGroupPassword = accessOperationParams.m_ChangeBlockLockParams.BlockGroupPassword;
                            FujitsuChangeBlockLockParams.payloadAction = accessOperationParams.m_ChangeBlockLockParams.PayloadAction;
                            FujitsuChangeBlockLockParams.payloadMask = accessOperationParams.m_ChangeBlockLockParams.PayloadMask;

                            results = RFID_FujitsuChangeBlockLock(readerHandle, pTagID, byteCount, ref FujitsuChangeBlockLockParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // Only the block group offset is sent. lpTagData is passed, so on success with
                    // a tag ID the reply is converted into tagData.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK:
                        {
                            FUJITSU_READ_BLOCKLOCK_PARAMS FujitsuReadLockParams = new FUJITSU_READ_BLOCKLOCK_PARAMS();

                            FujitsuReadLockParams.blockGroupOffset = accessOperationParams.m_ReadBlockLockParams.BlockGroupOffset;

                            results = RFID_FujitsuReadBlockLock(readerHandle, pTagID, byteCount, ref FujitsuReadLockParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            if ((tagID != String.Empty) && (results == RFIDResults.RFID_API_SUCCESS))
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // The offset plus the current and new passwords are copied unchanged; no tag
                    // data buffer is involved.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD:
                        {
                            FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS FujitsuChangeBlockOrAreaGroupPasswordParams = new FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS();

                            FujitsuChangeBlockOrAreaGroupPasswordParams.blockOrAreaGroupOffset = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.BlockOrAreaGroupOffset;
                            FujitsuChangeBlockOrAreaGroupPasswordParams.currentPassword = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.CurrentPassword;
                            FujitsuChangeBlockOrAreaGroupPasswordParams.newPassword = accessOperationParams.m_ChangeBlockOrAreaGroupPasswordParams.NewPassword;

                            results = RFID_FujitsuChangeBlockOrAreaGroupPassword(readerHandle, pTagID, byteCount, ref FujitsuChangeBlockOrAreaGroupPasswordParams, pAccessFilter, pAntennaInfo, rsvd);

                        }
                        break;
                    // BurstWriteData is copied straight from the managed array by Marshal.Copy, so
                    // the array must contain at least burstWriteDataLength bytes or the copy
                    // throws. The block is freed before the tag data conversion.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_WRITE:
                        {
                            FUJITSU_BURST_WRITE_PARAMS FujituBurstWriteParams = new FUJITSU_BURST_WRITE_PARAMS();

                            FujituBurstWriteParams.accessPassword = accessOperationParams.m_BurstWriteParams.AccessPassword;
                            FujituBurstWriteParams.burstWriteDataLength = accessOperationParams.m_BurstWriteParams.BurstWriteDataLength;
                            FujituBurstWriteParams.byteOffset = accessOperationParams.m_BurstWriteParams.ByteOffset;
                            FujituBurstWriteParams.memoryBank = accessOperationParams.m_BurstWriteParams.MemoryBank;
                            FujituBurstWriteParams.pBurstWriteData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (int)(FujituBurstWriteParams.burstWriteDataLength));
                            System.Runtime.InteropServices.Marshal.Copy(accessOperationParams.m_BurstWriteParams.BurstWriteData, 0, FujituBurstWriteParams.pBurstWriteData, (int)(FujituBurstWriteParams.burstWriteDataLength));

                            results = RFID_FujitsuBurstWrite(readerHandle, pTagID, byteCount, ref FujituBurstWriteParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(FujituBurstWriteParams.pBurstWriteData);
                            if ((tagID != String.Empty) && (results == RFIDResults.RFID_API_SUCCESS))
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // No data block is needed for burst erase; the length and offset describe the
                    // range. The success and tag ID tests appear in reverse order here, which does
                    // not change the outcome.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_BURST_ERASE:
                        {
                            FUJITSU_BURSTERASE_PARAMS FujitsuBurstEraseParams = new FUJITSU_BURSTERASE_PARAMS();

                            FujitsuBurstEraseParams.accessPassword = accessOperationParams.m_BurstEraseParams.AccessPassword;
                            FujitsuBurstEraseParams.burstEraseLength = accessOperationParams.m_BurstEraseParams.BurstEraseLength;
                            FujitsuBurstEraseParams.byteOffset = accessOperationParams.m_BurstEraseParams.ByteOffset;
                            FujitsuBurstEraseParams.memoryBank = accessOperationParams.m_BurstEraseParams.MemoryBank;

                            results = RFID_FujitsuBurstErase(readerHandle, pTagID, byteCount, ref FujitsuBurstEraseParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            if ((results == RFIDResults.RFID_API_SUCCESS) && tagID != String.Empty)
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // The area lock branches copy the area group offset and the payload action and
                    // mask, and this one also copies the area group password.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_READLOCK:
                        {
                            FUJITSU_AREA_READLOCK_PARAMS FujitsuAreaReadLockParams= new FUJITSU_AREA_READLOCK_PARAMS();
                            
                            FujitsuAreaReadLockParams.areaGroupOffset = accessOperationParams.m_AreaReadLockParams.AreaGroupOffset;
                            FujitsuAreaReadLockParams.areaGroupPassword = accessOperationParams.m_AreaReadLockParams.AreaGroupPassword;
                            FujitsuAreaReadLockParams.payloadAction = accessOperationParams.m_AreaReadLockParams.PayloadAction;
                            FujitsuAreaReadLockParams.payloadMask = accessOperationParams.m_AreaReadLockParams.PayloadMask;
                            
                            results = RFID_FujitsuAreaReadLock(readerHandle, pTagID, byteCount, ref FujitsuAreaReadLockParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // Same field set as the area read lock branch, sent to the write-lock native
                    // function.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK:
                        {
                            FUJITSU_AREA_WRITELOCK_PARAMS FujitsuAreaWriteLockParams = new FUJITSU_AREA_WRITELOCK_PARAMS();
                            
                            FujitsuAreaWriteLockParams.areaGroupOffset = accessOperationParams.m_AreaWriteLockParams.AreaGroupOffset;
                            FujitsuAreaWriteLockParams.areaGroupPassword = accessOperationParams.m_AreaWriteLockParams.AreaGroupPassword;
                            FujitsuAreaWriteLockParams.payloadAction = accessOperationParams.m_AreaWriteLockParams.PayloadAction;
                            FujitsuAreaWriteLockParams.payloadMask = accessOperationParams.m_AreaWriteLockParams.PayloadMask;
                            
                            results = RFID_FujitsuAreaWriteLock(readerHandle, pTagID, byteCount, ref FujitsuAreaWriteLockParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // This variant sets only the offset and payload action; no password field is
                    // filled in.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_AREA_WRITELOCK_WOPASSWORD:
                        {
                            FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS FujitsuAreaWriteLockWOPasswordParams = new FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS();

                            FujitsuAreaWriteLockWOPasswordParams.areaGroupOffset = accessOperationParams.m_AreaWriteLockWOPasswordParams.AreaGroupOffset;
                            FujitsuAreaWriteLockWOPasswordParams.payloadAction = accessOperationParams.m_AreaWriteLockWOPasswordParams.PayloadAction;

                            results = RFID_FujitsuAreaWriteLockWOPassword(readerHandle, pTagID, byteCount, ref FujitsuAreaWriteLockWOPasswordParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // Only the access password is sent. The reply lands in lpTagData and is
                    // converted on success when a tag ID was given.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                        {
                            IMPINJ_QT_READ_PARAMS ImpinQTReadParams = new IMPINJ_QT_READ_PARAMS();

                            ImpinQTReadParams.accessPassword = accessOperationParams.m_ImpinjQTReadParams.AccessPassword;

                            results = RFID_ImpinjQTRead(readerHandle, pTagID, byteCount, ref ImpinQTReadParams, pAccessFilter, pAntennaInfo, lpTagData, rsvd);
                            if((results == RFIDResults.RFID_API_SUCCESS) && tagID != String.Empty)
                            {
                                ConvertTagDataToManagedType(lpTagData, tagData, isUTCClockSupported);
                            }
                        }
                        break;
                    // QTPersist is turned into a byte with Convert.ToByte, and the control data is
                    // assigned into the nested qtData struct inside the local variable. No tag
                    // data is returned.
                    case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                        {
                            IMPINJ_QT_WRITE_PARAMS ImpinQTWriteParams = new IMPINJ_QT_WRITE_PARAMS();

                            ImpinQTWriteParams.accessPassword = accessOperationParams.m_ImpinjQTWriteParams.m_nAccessPassword;
                            ImpinQTWriteParams.qtPersist = Convert.ToByte(accessOperationParams.m_ImpinjQTWriteParams.QTPersist);
                            ImpinQTWriteParams.qtData.qtControlData = accessOperationParams.m_ImpinjQTWriteParams.m_QTControlData;

                            results = RFID_ImpinjQTWrite(readerHandle, pTagID, byteCount, ref ImpinQTWriteParams, pAccessFilter, pAntennaInfo, rsvd);
                        }
                        break;
                    // An unrecognized operation code returns RFID_API_PARAM_ERROR straight from
                    // the switch, without any native call.
                    default:
                        {
                            return RFIDResults.RFID_API_PARAM_ERROR;
                        }
                }
            }
            else
            {
                // Only the filter, antenna and trigger pointers are passed. pTriggerInfo is used
                // nowhere else in this method, and no tag data is converted for a sequence.
                results = RFID_PerformAccessSequence(readerHandle, pAccessFilter, pAntennaInfo, pTriggerInfo, rsvd);
            }

            // Cleanup runs after any path that reached a native call, whatever its result. Pattern
            // B buffers are considered only when MatchPattern is not A, and each pattern or mask
            // buffer is freed only when its bit count is nonzero and its managed array is
            // non-null.
            if (null != accessFilter)
            {
                if (accessFilter.MatchPattern != MATCH_PATTERN.A)
                {
                    if (accessFilter.TagPatternB.TagPatternBitCount != 0 && accessFilter.TagPatternB.TagPattern != null)
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedMatchPattern.pTagPattern);
                    }
                    if (accessFilter.TagPatternB.TagMaskBitCount != 0 && accessFilter.TagPatternB.TagMask != null)
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedMatchPattern.pTagMask);
                    }

                    // The pointers freed here are read from the local struct copies, not from the
                    // unmanaged blocks, so freeing an outer block does not disturb the inner
                    // pointers still to be freed. The filter block itself goes last.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedAccessFilter.lpTagPatternB);
                }
                if (accessFilter.TagPatternA.TagPatternBitCount != 0 && accessFilter.TagPatternA.TagPattern != null)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedtagPattern.pTagPattern);
                }
                if (accessFilter.TagPatternA.TagMaskBitCount != 0 && accessFilter.TagPatternA.TagMask != null)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedtagPattern.pTagMask);
                }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedAccessFilter.lpTagPatternA);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(pAccessFilter);
            }
            // Both the antenna list and the block that holds it are freed, but only when
            // antennaInfo was given.
            if (null != antennaInfo)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedAntennaInfo.pAntennaList);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pAntennaInfo);
            }
            if (null != triggerInfo)
            {
                // The tag event report block is freed only when EnableTagEventReport is true. The
                // periodic start time and the trigger block are freed for any non-null
                // triggerInfo; Marshal.FreeHGlobal does nothing for IntPtr.Zero, so a start time
                // left at zero is not affected.
                if (triggerInfo.EnableTagEventReport == true)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedtriggerInfo.lpTagEventReportInfo);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedtriggerInfo.startTrigger.value.periodic.startTime);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pTriggerInfo);
            }
            // This uses the same emptiness test as the allocation, so pTagID is freed exactly when
            // it was allocated.
            if (tagID != string.Empty)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pTagID);
            }

            // The native code is returned as it is; a non-success result is not turned into an
            // exception here.
            return results;
        }

        /// <summary>
        /// Writes the tag ID, kill password or access password field of a tag, chosen by
        /// writeFieldCode, and returns the native result code. It uses the same tag ID and antenna
        /// marshalling as C1G2AccessOperation. It takes no access filter, trigger info or tag data
        /// buffer, so nothing is converted back to managed form.
        /// </summary>
        internal static RFIDResults C1G2SpecificFieldWriteAccessOperation(
            [In] IntPtr readerHandle,    
            string tagID,
            ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams,
            WRITE_FIELD_CODE writeFieldCode,
            AntennaInfo antennaInfo,  // ANTENNA_INFO : This parameter can be used to specify the antenna. (May be NULL.)
            [In] IntPtr rsvd)
        {
            // Every recognized field code overwrites this with its native call's result.
            RFIDResults results = RFIDResults.RFID_API_SUCCESS;             
                       
            // Initialize pointers to IntPtr.Zero.
            IntPtr pAntennaInfo = IntPtr.Zero;
            IntPtr pTagID = IntPtr.Zero;           
                       
            // marshalling managed Ant info to unmanaged structure 
            ANTENNA_INFO unManagedAntennaInfo = new ANTENNA_INFO();
            // Antenna info is the only structure converted here. pAntennaInfo and the antenna list
            // are freed at the end only when antennaInfo is not null.
            ConvertAntennaInfoToUnmanagedType(antennaInfo, unManagedAntennaInfo, ref pAntennaInfo);

            /////Copy TagID to unmanaged memory 
            byte[] tagIDBuffer = null;
            uint byteCount = 0;
            // An empty tagID leaves pTagID zero and byteCount 0; otherwise the ID is packed as in
            // C1G2AccessOperation. For example, "30AB" gives one loop pass and the two bytes 30
            // AB, with byteCount 2.
            if (tagID != String.Empty)
            {
                tagIDBuffer = new byte[tagID.Length / 2];
                for (int i = 0; i < (tagID.Length / 4); i++)
                {
                    tagIDBuffer[2 * i] = Convert.ToByte(tagID.Substring(i * 4, 2), 16);
                    tagIDBuffer[(2 * i) + 1] = Convert.ToByte(tagID.Substring((i * 4) + 2, 2), 16);
                }
                pTagID = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (tagIDBuffer.Length));

                System.Runtime.InteropServices.Marshal.Copy(tagIDBuffer, 0, pTagID, tagIDBuffer.Length);
                byteCount = (uint)tagIDBuffer.Length;
            }

            // The write data is marshalled once, before the switch, because all three field writes
            // take this same struct; only the native function differs.
            WRITE_SPECIFIC_FIELD_ACCESS_PARAMS writeSpecificFieldAccessParams = new WRITE_SPECIFIC_FIELD_ACCESS_PARAMS();
            // WriteDataLength is narrowed to UInt16, and this narrowed value sizes both the copy
            // loop and the unmanaged block.
            writeSpecificFieldAccessParams.length = (UInt16)writeSpecificFieldAccessOperationParams.WriteDataLength;
            writeSpecificFieldAccessParams.accessPassword = writeSpecificFieldAccessOperationParams.AccessPassword;
            //copy Write Data
            byte[] writeData = new byte[writeSpecificFieldAccessParams.length];

            // WriteData must hold at least length bytes, or this loop throws
            // IndexOutOfRangeException before anything is allocated.
            for (int i = 0; i < writeSpecificFieldAccessParams.length; i++)
            {
                writeData[i] = writeSpecificFieldAccessOperationParams.WriteData[i];
            }

            // The unmanaged block holds the copied bytes, and pWriteData lets the native side
            // reach them.
            writeSpecificFieldAccessParams.pWriteData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)) * (int)writeSpecificFieldAccessParams.length);
            System.Runtime.InteropServices.Marshal.Copy(writeData, 0, writeSpecificFieldAccessParams.pWriteData, (int)writeSpecificFieldAccessParams.length); 

            // The field code alone selects which native write runs; the tag ID pointer, antenna
            // info and data struct are identical for all three.
            switch(writeFieldCode)
            {
                case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:
                {
                    results = RFID_WriteTagID(readerHandle, pTagID, byteCount, ref writeSpecificFieldAccessParams, pAntennaInfo, rsvd); 
                }
                break;
                case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:
                {                                
                    results = RFID_WriteKillPassword(readerHandle, pTagID, byteCount, ref writeSpecificFieldAccessParams, pAntennaInfo, rsvd);                 
                }
                break;
                case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:
                {                                                
                    results = RFID_WriteAccessPassword(readerHandle, pTagID, byteCount, ref writeSpecificFieldAccessParams, pAntennaInfo, rsvd);                 
                }
                break;
                default:
                {
                    // An unrecognized field code returns RFID_API_PARAM_ERROR straight from the
                    // switch, without calling the reader.
                    return RFIDResults.RFID_API_PARAM_ERROR;
                }
            }       
                     
            // The data block is freed after the switch, whatever the native result, so the native
            // write must be done with pWriteData once it returns.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(writeSpecificFieldAccessParams.pWriteData);
            if (null != antennaInfo)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(unManagedAntennaInfo.pAntennaList);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pAntennaInfo);
            }           
            // This uses the same emptiness test as the allocation, so pTagID is freed only when it
            // was allocated.
            if (tagID != string.Empty)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pTagID);
            }
            // The native code is returned without conversion or exception.
            return results;
        }    
    }
}
