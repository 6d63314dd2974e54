using System;

namespace TelbeLix
{
    /// <summary>
    /// One frame on the MPR serial link, in both directions:
    /// start byte 0x55, code, payload length (16 bits, high byte first), payload, checksum (XOR of the code
    /// and the payload bytes). A command frame carries its command code; a reply frame carries its Status:
    /// InProgress for each part of a longer answer, Complete for the last one, Error with the WJErrorCode
    /// in Payload[0].
    /// </summary>
    internal class MPRFrame
    {
        public const byte StartOfFrame = 0x55;

        private byte code_;
        private byteList payload_;
        private bool valid_;

        public MPRFrame(byte code, byteList payload)
            : this(code, payload, true)
        {
        }

        public MPRFrame(byte code, byteList payload, bool valid)
        {
            code_ = code;
            payload_ = payload;
            valid_ = valid;
        }

        public StatusCode Status
        {
            get { return (StatusCode)code_; }
        }

        public byteList Payload
        {
            get { return payload_; }
        }

        /// <summary>False when the checksum read did not match the frame.</summary>
        public bool isValid
        {
            get { return valid_; }
        }

        public byte[] ToArray()
        {
            byteList frame = new byteList();
            frame.Add(new byte[] { StartOfFrame, code_ });
            frame.Add((ushort)payload_.Count);
            frame.Add(payload_);
            frame.Add(new byte[] { Checksum(code_, payload_) });
            return frame.ToArray();
        }

        public static byte Checksum(byte code, byteList payload)
        {
            byte sum = code;
            foreach (byte b in payload.ToArray())
            {
                sum ^= b;
            }
            return sum;
        }
    }

    /// <summary>
    /// Builds the command frames for the MPR module. Tag operations start with the antenna, its transmit
    /// power and the inventory parameters (select flag with the RSSI and phase bits, session, target,
    /// starting Q); multi-byte numbers go high byte first. The module answers tag operations with
    /// InProgress frames holding tag records and a Complete frame holding the InventorySummary.
    /// </summary>
    internal static class MPRCommands
    {
        public const byte ReaderInfo = 0x01;
        public const byte Gen2Inventory = 0x10;
        public const byte Gen2Read = 0x11;
        public const byte Gen2Write = 0x12;
        public const byte Gen2Lock = 0x13;
        public const byte Gen2Kill = 0x14;
        public const byte Gen2BlockPermalock = 0x15;
        public const byte Gen2AddSelectRecord = 0x20;
        public const byte Gen2RemoveSelectRecord = 0x21;

        public static MPRFrame buildReaderInfo()
        {
            return new MPRFrame(ReaderInfo, new byteList());
        }

        public static MPRFrame buildGen2Inventory(byte antennaIndex, byte txPower, Gen2Parameters parameters)
        {
            return new MPRFrame(Gen2Inventory, tagOperation(antennaIndex, txPower, parameters));
        }

        public static MPRFrame buildGen2ReadTagsMemoryBank(byte antennaIndex, byte txPower, Gen2ParmRead parameters)
        {
            byteList payload = tagOperation(antennaIndex, txPower, parameters);
            payload.Add(parameters.accPswd);
            payload.Add(new byte[] { (byte)parameters.memBank });
            payload.Add(parameters.wordPtr);
            payload.Add(new byte[] { parameters.wordCnt });
            return new MPRFrame(Gen2Read, payload);
        }

        public static MPRFrame buildGen2WriteTagsMemoryBank(byte antennaIndex, byte txPower, Gen2ParmWrite parameters)
        {
            byteList payload = tagOperation(antennaIndex, txPower, parameters);
            payload.Add(parameters.accPswd);
            payload.Add(new byte[] { (byte)parameters.memBank });
            payload.Add(parameters.wordPtr);
            payload.Add(new byte[] { parameters.wordCnt, (byte)parameters.wrtOpts, (byte)parameters.lockOpt });
            payload.Add(parameters.newData);
            return new MPRFrame(Gen2Write, payload);
        }

        public static MPRFrame buildGen2LockTagsMemory(byte antennaIndex, byte txPower, Gen2ParmLock parameters)
        {
            byteList payload = tagOperation(antennaIndex, txPower, parameters);
            payload.Add(parameters.accPswd);
            payload.Add(parameters.mask);
            payload.Add(parameters.action);
            return new MPRFrame(Gen2Lock, payload);
        }

        public static MPRFrame buildGen2KillTags(byte antennaIndex, byte txPower, Gen2ParmKill parameters)
        {
            byteList payload = tagOperation(antennaIndex, txPower, parameters);
            payload.Add(parameters.KillPassword);
            return new MPRFrame(Gen2Kill, payload);
        }

        public static MPRFrame buildGen2BlockPermalock(byte antennaIndex, byte txPower, Gen2BlockPermalockParameters parameters)
        {
            byteList payload = tagOperation(antennaIndex, txPower, parameters);
            payload.Add(parameters.accessPassword_);
            payload.Add(new byte[] { parameters.lockIt_, (byte)parameters.memoryBank_ });
            payload.Add(parameters.blockPointer_);
            payload.Add(new byte[] { parameters.blockRange_ });
            payload.Add(parameters.mask_);
            return new MPRFrame(Gen2BlockPermalock, payload);
        }

        /// <summary>
        /// Target, action, bank, bit pointer, bit length, truncate, then the mask bytes the bit length covers.
        /// The reply's first byte is the record's place in the module's list.
        /// </summary>
        public static MPRFrame buildGen2AddSelectRecord(Gen2SelectRecordParameters record)
        {
            byteList payload = new byteList();
            payload.Add(new byte[] { (byte)record.Target, (byte)record.Action, (byte)record.MemoryBank });
            payload.Add(record.BitPointer);
            payload.Add(new byte[] { record.BitLength, record.Truncate });
            payload.Add(record.Mask, 0, (record.BitLength + 7) / 8);
            return new MPRFrame(Gen2AddSelectRecord, payload);
        }

        /// <summary>Index of the record to remove, 0xFF for all.</summary>
        public static MPRFrame buildGen2RemoveSelectRecord(byte index)
        {
            return new MPRFrame(Gen2RemoveSelectRecord, new byteList(new byte[] { index }));
        }

        private static byteList tagOperation(byte antennaIndex, byte txPower, Gen2Parameters parameters)
        {
            byte select = (byte)parameters.SelectFlag;
            if (parameters.RSSIEnabled)
            {
                select |= (byte)InternalInventorySelectFlag.RSSI_On;
            }
            if (parameters.PhaseEnabled)
            {
                select |= (byte)InternalInventorySelectFlag.Phase_On;
            }
            byteList payload = new byteList();
            payload.Add(new byte[] { antennaIndex, txPower, select, (byte)parameters.SessionFlag, (byte)parameters.TargetFlag, parameters.StartingQ });
            return payload;
        }
    }
}
