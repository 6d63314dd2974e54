/*
 * Connects the program's Reader base class to the RFID reader object m_WjReader, covering
 * connection and status, continuous and on-demand reading, Gen2 read, write, lock, kill and
 * permalock, and antenna and inventory settings. Each operation forwards to m_WjReader and
 * converts the RFIDTag results into IRFIDTag objects through ConvertRFIDTagsToSymTags and
 * CreateEPCTag. In continuous mode the reader's tag queue raises QueueEvent, which calls
 * FireTagReadEventSync, and the Tags property drains that queue. Connect opens the port and caches
 * the device info. Setting ReadMode starts or stops continuous reading, and Dispose disconnects
 * and releases the device object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;

namespace TelbeLix
{
    /// <summary>
    /// Most public members repeat one error pattern: a ReaderException is rethrown as is, and any
    /// other exception becomes a ReaderException whose message starts with the operation name.
    /// </summary>
    internal class DeviceReader : Reader
    {
        #region Variables
        /// <summary>
        /// Set in Dispose's finally block, so the disconnect-and-dispose step runs at most once
        /// even when it throws.
        /// </summary>
        bool disposed_ = false;

        /// <summary>
        /// The port and baud rate are kept as strings and passed unchanged to m_WjReader.Connect.
        /// Nothing in this class changes them, so a subclass or these defaults decide which port is
        /// opened.
        /// </summary>
        protected string m_COMPort = "COM7";
        protected string m_BaudRate = "57600";
        /// <summary>
        /// C# runs field initializers before the base constructor, so this object already exists
        /// while any base constructor runs. The constructors below subscribe to its tag queue only
        /// after the base constructor returns.
        /// </summary>
        protected MPRReaderCustomised m_WjReader = new MPRReaderCustomised();
        #endregion

        #region Properties
        public override string ComPort
        {
            get { return m_COMPort; }
        }

        public override string BaudRate
        {
            get { return m_BaudRate; }
        }
        #endregion

        #region Constructor
        public DeviceReader()
        {
            // Each constructor subscribes the same handler once, so every queue event produces one
            // synchronous tag-read event on this reader.
            m_WjReader.TagQueue.QueueEvent += On_WjReaderTagEvent;
        }

        public DeviceReader(string readerName, Stream configStream) : base(readerName, configStream)
        {
            m_WjReader.TagQueue.QueueEvent += On_WjReaderTagEvent;
        }

        public DeviceReader(string readerName, string configString) : base(readerName, configString)
        {
            m_WjReader.TagQueue.QueueEvent += On_WjReaderTagEvent;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Used by Init as the starting Q value for both Gen2 inventory parameter sets.
        /// </summary>
        protected const byte DefaultStartingQ_ = 4;

        /// <summary>
        /// Init resets the first two Gen2 parameter sets and the first two antenna entries to
        /// session S0, target A, select flag Ignore_SL, Q 4 and maximum transmit power. Only
        /// antenna 0 is enabled afterwards. A device reporting fewer than two entries makes the
        /// indexing throw, and that error is rethrown as InternalErrorException.
        /// </summary>
        protected override void Init()
        {
            try
            {
                Logger.instance.info("Initializing Reader");

                for (int i = 0; i < 2; i++)
                {
                    m_WjReader.Gen2InventoryParameters[i].StartingQ = DefaultStartingQ_;
                    m_WjReader.Gen2InventoryParameters[i].SelectFlag = Gen2.InventorySelectFlag.Ignore_SL;
                    m_WjReader.Gen2InventoryParameters[i].SessionFlag = Gen2.SessionFlag.S0;
                    m_WjReader.Gen2InventoryParameters[i].TargetFlag = Gen2.TargetFlag.Bit_A;
                    m_WjReader.AntennaConfiguration[i].TxPower = m_WjReader.TxPowerMax;
                }
                // First antenna is default.
                m_WjReader.AntennaConfiguration[0].IsEnabled = true;

                Logger.instance.info("Reader Initialized");
            }
            catch (Exception e)
            {
                throw new InternalErrorException("Error in Initializing Reader" + e.Message, e);
            }
        }

        /// <summary>
        /// This is an iterator, so nothing is converted until the caller enumerates. An exception
        /// from CreateEPCTag therefore appears during enumeration and not inside the try blocks
        /// that return this sequence.
        /// </summary>
        static IEnumerable<IRFIDTag> ConvertRFIDTagsToSymTags(IEnumerable<RFIDTag> rfidTags)
        {
            foreach (RFIDTag rfidTag in rfidTags)
            {
                yield return CreateEPCTag(rfidTag);
            }
        }

        /// <summary>
        /// Flattens the per-group result arrays returned by the reader into one sequence and skips
        /// null groups. For example, {listA, null, listB} yields listA's tags followed by listB's
        /// tags. Like the single-list overload, it converts lazily during enumeration.
        /// </summary>
        static IEnumerable<IRFIDTag> ConvertRFIDTagsToSymTags(IEnumerable<RFIDTag>[] rfidTags)
        {
            foreach (IEnumerable<RFIDTag> rfidTag in rfidTags)
            {
                if (rfidTag != null)
                {
                    foreach (RFIDTag tag in rfidTag)
                    {
                        yield return CreateEPCTag(tag);
                    }
                }
            }
        }

        [Obsolete("Add a conversion constructor to EPCTag instead!")]
        static EPCTag CreateEPCTag(RFIDTag rfidTag)
        {
            // The EPC bytes come from rfidTag.ToByteArray, and the second constructor argument is
            // an empty string. Access data is copied into the tag only when the event carries
            // some.
            EPCTag epcTag = new EPCTag(rfidTag.ToByteArray, "");

            if (rfidTag.TagEvent.AccessData != null)
            {
                epcTag.SetTagData(rfidTag.TagEvent.AccessData.ToArray());
            }

            // The access status is narrowed to a byte. Elsewhere in this class a value of 0 is
            // treated as a successful access.
            epcTag.AccessStatus = (byte)rfidTag.TagEvent.AccessStatus;
            epcTag.LastSeen = rfidTag.TagEvent.Timestamp;
            epcTag.TagType = GetTagType(rfidTag.Protocol);

            // The antenna number is turned into a display name, e.g. antenna 1 becomes "Antenna
            // 1".
            epcTag.SetAntennaName("Antenna " + rfidTag.TagEvent.Antenna.ToString());

            if (rfidTag.TagEvent.HasRanging)
            {
                // A range is set only for events with ranging data. Each observation is added to
                // the shared RangeCalculator under the tag's ID, and the value it returns becomes
                // the range.
                epcTag.setRange(RangeCalculator.Instance.addObservation(rfidTag.TagID, rfidTag.TagEvent));
            }
            epcTag.setRSSI(rfidTag.TagEvent.RSSI);
            epcTag.setChannel(rfidTag.TagEvent.ChannelNo);
            epcTag.setPhase(rfidTag.TagEvent.Phase);

            return epcTag;
        }

        [Obsolete("Lame - not used - get rid of")]
        static RFIDProtocol ConvertTagTypeToRFIDProtocol(TagType TagType)
        {
            switch (TagType)
            {
                case global::TelbeLix.TagType.EPCClass0:
                    return RFIDProtocol.EPCClass0;
                case global::TelbeLix.TagType.EPCClass1:
                    return RFIDProtocol.EPCClass1;
                case global::TelbeLix.TagType.EPCClass1_GEN2:
                    return RFIDProtocol.EPCGen2;
                case global::TelbeLix.TagType.EPClass0_PLUS:
                    return RFIDProtocol.Unknown;
                default:
                    return RFIDProtocol.Unknown;
            }
        }

        /// <summary>
        /// EPCGen2 and every unlisted protocol, Unknown included, map to EPCClass1_GEN2. A round
        /// trip through ConvertTagTypeToRFIDProtocol therefore does not always give back the same
        /// value.
        /// </summary>
        static TagType GetTagType(RFIDProtocol tagProtocol)
        {
            TagType tagType;

            switch (tagProtocol)
            {
                case RFIDProtocol.EPCClass0:
                    tagType = TagType.EPCClass0;
                    break;

                case RFIDProtocol.EPCClass1:
                    tagType = TagType.EPCClass1;
                    break;

                case RFIDProtocol.EPCGen2:
                default:
                    tagType = TagType.EPCClass1_GEN2;
                    break;
            }

            return tagType;
        }

        /// <summary>
        /// Handler for the tag queue's QueueEvent. The sender is ignored and the base class raises
        /// the read event on the calling thread.
        /// </summary>
        void On_WjReaderTagEvent(object sender) { FireTagReadEventSync(); }
        #endregion

        #region Implementations
        public override ReadMode ReadMode
        {
            get { return m_ReadMode; }
            // The new mode is stored before the switch. A value outside AUTONOMOUS and ONDEMAND
            // stays in m_ReadMode even though ReaderException is thrown.
            set
            {
                m_ReadMode = value;
                switch (m_ReadMode)
                {
                    case TelbeLix.ReadMode.AUTONOMOUS:
                        StartContRead();
                        break;
                    case TelbeLix.ReadMode.ONDEMAND:
                        StopContRead();
                        break;
                    default:
                        throw new ReaderException("Unsupported Mode");
                }
            }
        }

        public override ReaderStatus ReaderStatus
        {
            // Computed from the device's IsConnected on every call, not cached.
            get
            {
                if (m_WjReader.IsConnected)
                {
                    return ReaderStatus.ONLINE;
                }
                else
                {
                    return ReaderStatus.OFFLINE;
                }
            }
        }

        void WriteGen2TagID(Gen2ParmWriteLockOpts lockOptions, uint accessPassword, byte[] tagID)
        {
            // The tag ID is checked with IsValidHexTagID before any device call, so an invalid ID
            // never reaches the reader.
            if (!IsValidHexTagID(tagID))
            {
                //throw an Exception : TagID Format Check
                throw new ReaderException("Invalid TagID");
            }

            try
            {
                IEnumerable<RFIDTag>[] rfidTags =
                    m_WjReader.Gen2Write(lockOptions, accessPassword, tagID);

                foreach (IEnumerable<RFIDTag> rfidTag in rfidTags)
                {
                    foreach (RFIDTag tag in rfidTag)
                    {
                        if ((byte)tag.TagEvent.AccessStatus == 0)
                            break; // Success
                    }
                }
            }
            catch (ReaderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new ReaderException("Write Operation Failed : " + e.Message);
            }
        }

        protected override void SetReaderInfo()
        {
            try
            {
                // The device info is read from the connected device's properties. For this reason
                // Connect calls this method only after m_WjReader.Connect has succeeded.
                m_ReaderInfo = new ReaderInfo(m_WjReader.FirmwareVersion,
                                                m_WjReader.DeviceSerialNumber,
                                                m_WjReader.DeviceModelNumber,
                                                m_WjReader.ManufacturerName,
                                                m_WjReader.ManufactureDate,
                                                m_WjReader.HardwareVersion,
                                                m_WjReader.BootLoaderVersion);
            }
            catch (ReaderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new ReaderException("Write Operation Failed : " + e.Message);
            }
        }

        public override void Connect()
        {
            // Connect opens the port with the configured port and baud rate, then fills
            // m_ReaderInfo. Non-reader failures are wrapped with the original exception kept as
            // the inner exception.
            Logger.instance.info("Connecting Reader...");

            try
            {
                m_WjReader.Connect(m_COMPort, m_BaudRate);
                SetReaderInfo();
                Logger.instance.info("...Reader Connected");
            }
            catch (ReaderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new ReaderException("Connect Failed : " + e.Message, e);
            }
        }

        public override void Disconnect()
        {
            try
            {
                Logger.instance.info("Disconnecting Reader...");

                m_WjReader.Disconnect();

                Logger.instance.info("...Reader Disconnected");
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Disconnect Failed : " + exception.Message);
            }
        }

        /// <summary>
        /// The base class is disposed first on every call. When the call comes from the finalizer,
        /// userInitiated is false and only the flag is set. A user call disconnects and disposes
        /// m_WjReader, and any exception from that is swallowed so Dispose does not throw.
        /// </summary>
        protected override void Dispose(bool userInitiated)
        {
            base.Dispose(userInitiated);

            if (!disposed_)
            {
                try
                {
                    if (userInitiated)
                    {
                        Disconnect();
                        m_WjReader.Dispose();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    disposed_ = true;
                }
            }
        }

        protected override void StartContRead()
        {
            Logger.instance.info("StartContRead...");

            try
            {
                // The base class's buffering choice is copied to the device on every start, so a
                // change takes effect when continuous reading next starts.
                m_WjReader.KeepEventDataInBuffer = KeepEventDataInBuffer;
                m_WjReader.startContinuousRead();

            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("StartContRead Failed : " + exception.Message);
            }
        }

        protected override void StopContRead()
        {
            Logger.instance.info("Stopping ContRead...");

            try
            {
                m_WjReader.stopContinuousRead();
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("StopContRead Failed : " + exception.Message);
            }
        }

        public override IEnumerable<IRFIDTag> GetTags()
        {
            try
            {
                // Only evaluating m_WjReader.Gen2Inventory happens inside this try. The returned
                // sequence converts tags when the caller enumerates it.
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Inventory);
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("GetTags Failed : " + exception.Message);
            }
        }

        public override IEnumerable<IRFIDTag> GetTags(TagDataLoc dataLoc)
        {
            // Reads with the first inventory parameter set and access password 0.
            return GetTags(dataLoc, m_WjReader.Gen2InventoryParameters[0], 0U);
        }

        public override IEnumerable<IRFIDTag> GetTags(TagDataLoc dataLoc, Gen2Parameters gen2Params, uint accessPassword)
        {
            try
            {
                // The Gen2 flags and starting Q come from gen2Params, and the memory bank, word
                // pointer and word count come from dataLoc. All are passed in this order to the
                // device read.
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Read(gen2Params.SelectFlag, gen2Params.SessionFlag,
                                                                    gen2Params.TargetFlag, gen2Params.StartingQ,
                                                                    accessPassword, dataLoc.MemBank, dataLoc.WordPointer,
                                                                    dataLoc.WordCount));
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("GetTags Failed : " + exception.Message, exception);
            }
        }

        /// <summary>
        /// This enumeration has no natural end. Each pass extracts the queued results and yields
        /// their tags. It stops only when extract throws, so callers normally stop it themselves,
        /// for example with break. C# does not allow yield return inside a try that has a catch, so
        /// only the extract call is guarded.
        /// </summary>
        public override IEnumerable<IRFIDTag> Tags
        {
            get
            {
                while (true)
                {
                    IEnumerable<IRFIDTag> tags;
                    try
                    {
                        // The argument 0 is passed to extract as it stands. Any exception from
                        // extract ends the enumeration quietly instead of propagating.
                        tags = ConvertRFIDTagsToSymTags(m_WjReader.TagQueue.extract(0));
                    }
                    catch
                    {
                        yield break;
                    }
                    foreach (IRFIDTag tag in tags)
                    {
                        yield return tag;
                    }
                }
            }
        }

        public override IEnumerable<IRFIDTag> GetInventory(Gen2Parameters gen2Params)
        {
            try
            {
                // This runs an inventory with the given flags and Q and returns the tags found,
                // without reading or writing memory.
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2InventoryOnly(gen2Params.SelectFlag, gen2Params.SessionFlag,
                                                                            gen2Params.TargetFlag, gen2Params.StartingQ));
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Error in Reading Tag", exception);
            }
        }

        public override bool WriteTag(TagDataLoc dataLoc, byte[] data)
        {
            try
            {
                // Writes with the first inventory parameter set and access password 0.
                return WriteTag(m_WjReader.Gen2InventoryParameters[0], dataLoc, 0U, data);
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Error in Writing Tag", exception);
            }
        }

        public override bool WriteTag(Gen2Parameters gen2Params, TagDataLoc dataLoc, uint accessPassword, byte[] tagData)
        {
            try
            {
                // The write returns one result group per entry. The method answers true as soon as
                // any tag reports access status 0 and false if none does, including when the
                // result is empty.
                IEnumerable<RFIDTag>[] rfidTags =
                    m_WjReader.Gen2Write(gen2Params, dataLoc, accessPassword, tagData);

                foreach (IEnumerable<RFIDTag> rfidTag in rfidTags)
                {
                    foreach (RFIDTag tag in rfidTag)
                    {
                        if ((byte)tag.TagEvent.AccessStatus == 0)
                            return true;// Write Success
                    }
                }
                return false;
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Error in Writing Tag", exception);
            }
        }


        public override IEnumerable<IRFIDTag> WriteTagID(Gen2ParmWrite writeParmeters)
        {
            try
            {
                // The conversion is lazy, so only the write call itself is covered by these
                // handlers.
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Write(writeParmeters));
            }
            catch (MPRException mpr)
            {
                // An MPRException with error code 0xf1 becomes a ReaderException saying the write
                // data is insufficient. Any other code is rethrown unchanged.
                if (mpr.ErrorCode == 0xf1)
                {
                    throw new ReaderException("Write data is insufficient!");
                }
                else
                {
                    throw mpr;
                }
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Error in writing tag", exception);
            }
        }

        public override void WriteTagID(TagType tagType, byte[] tagID)
        {
            try
            {
                switch (tagType)
                {
                    case TagType.EPCClass1_GEN2:
                        // In the Gen2 EPC bank the EPC starts at word 2, after the CRC and PC
                        // words. The length is counted in 16-bit words, e.g. a 12-byte ID gives 6
                        // words. An odd length drops the last byte, and the byte cast keeps only
                        // the low 8 bits of the word count.
                        TagDataLoc tagDataLoc =
                            new TagDataLoc(Gen2.MemoryBank.EPC, 2, (byte)(tagID.Length / 2));
                        m_WjReader.Gen2Write(tagDataLoc, 0U, tagID);
                        break;
                    default:
                        // NotSupportedException is not a ReaderException, so the general catch
                        // below wraps it as "Error in writing tag".
                        throw new NotSupportedException("WriteID operation not supported for tag type " + tagType);
                }
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception exception)
            {
                throw new ReaderException("Error in writing tag", exception);
            }
        }

        public override IEnumerable<IRFIDTag> ReadTagID(Gen2ParmRead rdParms)
        {
            // There is no try here, so exceptions from Gen2Read reach the caller unwrapped.
            return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Read(rdParms));
        }

        public override Gen2Parameters[] Gen2Settings
        {
            get
            {
                // This returns the reader's own array and not a copy. Callers changing an entry
                // change the settings that later reads and inventories use.
                return m_WjReader.Gen2InventoryParameters;
            }
        }

        public override int NoOfAntenna
        {
            get
            {
                // The antenna count is the length of the device's configuration array, which sets
                // the range of indexes SetAntennaConfiguration accepts.
                return m_WjReader.AntennaConfiguration.Length;
            }
        }

        public override int MaxTxPower
        {
            get
            {
                return m_WjReader.TxPowerMax;
            }
        }

        public override int MinTxPower
        {
            get
            {
                return m_WjReader.TxPowerMin;
            }
        }

        public override AntennaConfig[] Antennas
        {
            get
            {
                // Like Gen2Settings, this exposes the device's live array.
                return m_WjReader.AntennaConfiguration;
            }
        }
        [Obsolete("Antennas won't have names - use index of array")]
        public override string[] GetAntennaNames()
        {
            // A new array is built on each call, with names in the same order as the antenna
            // indexes.
            string[] antennaNames = new string[m_WjReader.AntennaConfiguration.Length];
            for (int i = 0; i < antennaNames.Length; i++)
            {
                antennaNames[i] = m_WjReader.AntennaConfiguration[i].AntennaName;
            }
            return antennaNames;
        }

        public override void SetAntennaConfiguration(AntennaConfig antennaConfig)
        {
            try
            {
                // The same settings are applied to every antenna, one index at a time through the
                // indexed overload.
                for (int i = 0; i < NoOfAntenna; i++)
                {
                    SetAntennaConfiguration(i, antennaConfig);
                }
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in writing tag");
            }
        }

        public override void SetAntennaConfiguration(int index, AntennaConfig antennaConfig)
        {
            // The four settings are copied field by field into the entry taken from the device
            // array. An index outside 0 to NoOfAntenna-1 throws IndexOutOfRangeException.
            AntennaConfig device = m_WjReader.AntennaConfiguration[index];
            device.IsEnabled = antennaConfig.IsEnabled;
            device.TxPower = antennaConfig.TxPower;
            device.RxPower = antennaConfig.RxPower;
            // The tag-type array is cloned, so later changes to the caller's array do not reach
            // the device configuration.
            device.TagTypesInUse = (TagType[]) antennaConfig.TagTypesInUse.Clone();
        }

        public byte StartinqQ
        {
            get
            {
                // Reads the starting Q from the first parameter set only. The setter writes it to
                // every set, so both stay equal after a set.
                return m_WjReader.Gen2InventoryParameters[0].StartingQ;
            }

            set
            {
                foreach (Gen2Parameters gp in m_WjReader.Gen2InventoryParameters)
                {
                    gp.StartingQ = value;
                }
            }
        }

        public Gen2.SessionFlag SessionFlag
        {
            get
            {
                // As with StartinqQ, the getter reads set 0 and the setter updates every inventory
                // parameter set.
                return m_WjReader.Gen2InventoryParameters[0].SessionFlag;
            }

            set
            {
                foreach (Gen2Parameters gp in m_WjReader.Gen2InventoryParameters)
                {
                    gp.SessionFlag = value;
                }
            }
        }

        public override int SelectRecordAdd(Gen2SelectRecordParameters selectRecordParmeters)
        {
            try
            {
                // Returns whatever int the device's select list gives back for the added record.
                return m_WjReader.SelectListAdd(selectRecordParmeters);
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in adding select record");
            }
        }

        public override int SelectRecordRemove(byte index)
        {
            try
            {
                return m_WjReader.SelectListRemove(index);
            }
            catch (IndexOutOfRangeException)
            {
                // An index the device's list rejects with IndexOutOfRangeException gives -1
                // instead of an exception.
                return -1;
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in removing select record");
            }
        }

        public override System.Collections.ObjectModel.ReadOnlyCollection<Gen2SelectRecordParameters> SelectRecords
        {
            get
            {
                // ReadOnlyCollection wraps the list without copying it, so the view shows later
                // additions and removals.
                return new System.Collections.ObjectModel.ReadOnlyCollection<Gen2SelectRecordParameters>(m_WjReader.SelectRecords);
            }
        }

        public override IEnumerable<IRFIDTag> LockTagID(Gen2ParmLock LockParms)
        {
            try
            {
                // Lock, kill and permalock all return the affected tags as lazily converted
                // sequences.
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Lock(LockParms));
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in locking tags");
            }
        }

        public override IEnumerable<IRFIDTag> KillTagID(Gen2ParmKill killParms)
        {
            try
            {
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2Kill(killParms));
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in locking tags");
            }
        }

        public override IEnumerable<IRFIDTag> Gen2BlockPermalock(Gen2BlockPermalockParameters blockPermaLockParams)
        {
            try
            {
                return ConvertRFIDTagsToSymTags(m_WjReader.Gen2BlockPermalock(blockPermaLockParams));
            }
            catch (ReaderException reException)
            {
                throw reException;
            }
            catch (Exception)
            {
                throw new ReaderException("Error in block/perma locking tags");
            }
        }
        #endregion
    }
}
