// Tests of Symbol.RFID3 (027) against the rfidapi32 reader stand-in (stubs/native/rfidapi32_rfid3.c).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Symbol.RFID3;
using Xunit;

namespace Tests
{
    public class RFID3Tests : IDisposable
    {
        readonly StubDir dir = new StubDir();
        /// <summary>
        /// Every reader and manager opened is listed here so that Dispose can close whatever a test
        /// left open, even after a failed assertion.
        /// </summary>
        readonly List<RFIDReader> readers = new List<RFIDReader>();
        readonly List<ReaderManagement> managers = new List<ReaderManagement>();
        /// <summary>
        /// Tag1 begins with E200 and Tag2 with 3008; the filters below match on these first two
        /// bytes of the EPC.
        /// </summary>
        const string Tag1 = "E2003411B802011526370494", Tag2 = "300833B2DDD9014000000001";

        public RFID3Tests()
        {
            // Tag1 is seen on antenna 1 with user memory and a kill password, and Tag2 on antenna
            // 2 with an access password. Later reads, writes and filters depend on these values.
            dir.Write("rfid3_tags.txt", Tag1 + " antenna=1 rssi=-40 user=00112233445566778899AABBCCDDEEFF kill=11112222\n" +
                                        Tag2 + " antenna=2 rssi=-70 access=0000BEEF\n");
        }

        public void Dispose()
        {
            // Only readers still connected and managers still logged in are closed, since some
            // tests disconnect or log out themselves.
            foreach (RFIDReader r in readers)
                if (r.IsConnected) r.Disconnect();
            foreach (ReaderManagement m in managers)
                if (m.IsLoggedIn) m.Logout();
            dir.Dispose();
        }

        RFIDReader Open()
        {
            // Construction and Connect both run inside UiThread.Run, and the reader is recorded
            // for Dispose.
            RFIDReader r = UiThread.Run(() => { RFIDReader x = new RFIDReader("reader1", 5084, 0); x.Connect(); return x; });
            readers.Add(r);
            return r;
        }

        [Fact]
        public void ConnectDisconnectReconnectAndAccept()
        {
            RFIDReader r = Open();
            Assert.True(r.IsConnected);
            // A second Connect on a connected reader throws InvalidUsageException.
            Assert.Throws<InvalidUsageException>(() => r.Connect());
            var status = new List<Events.StatusEventData>();
            r.Events.StatusNotify += (s, e) => { lock (status) status.Add(e.StatusEventData); };
            // Enabled before the disconnect line is written, so the disconnection status event can
            // be observed.
            r.Events.NotifyReaderDisconnectEvent = true;
            dir.Write("rfid3_events.txt", "disconnect\n");
            Assert.True(Wait.Until(() => { lock (status) return status.Exists(e => e.StatusEventType == Events.STATUS_EVENT_TYPE.DISCONNECTION_EVENT
                && e.DisconnectionEventData.DisconnectEventInfo == DISCONNECTION_EVENT_TYPE.READER_INITIATED_DISCONNECTION); }));
            // The reader-initiated disconnect also clears IsConnected, and Reconnect then restores
            // it.
            Assert.True(Wait.Until(() => !r.IsConnected));
            r.Reconnect();
            Assert.True(r.IsConnected);
            r.Disconnect();
            Assert.False(r.IsConnected);
            // After Disconnect, reading Actions throws InvalidUsageException.
            Assert.Throws<InvalidUsageException>(() => r.Actions);

            // Port 0 lets the listener pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket s = listener.AcceptSocket())
                {
                    // AcceptConnection takes an already accepted socket, and HostName then reports
                    // the peer address, 127.0.0.1.
                    RFIDReader a = UiThread.Run(() => { RFIDReader x = new RFIDReader(); x.AcceptConnection(s); return x; });
                    readers.Add(a);
                    Assert.True(a.IsConnected);
                    Assert.Equal("127.0.0.1", a.HostName);
                    a.Disconnect();
                }
            }
            listener.Stop();
        }

        [Fact]
        public void CapabilitiesAndVersion()
        {
            // The file sets no GPO count, yet NumGPOPorts is 2.
            dir.Write("rfid3_reader.txt", "model=FX7400\nfirmware=3.2.1\nantennas=8\ngpis=4\n");
            RFIDReader r = Open();
            ReaderCapabilities caps = r.ReaderCapabilities;
            Assert.Equal("FX7400", caps.ModelName);
            Assert.Equal("3.2.1", caps.FirwareVersion);
            Assert.Equal(8, caps.NumAntennaSupported);
            Assert.Equal(4, caps.NumGPIPorts);
            Assert.Equal(2, caps.NumGPOPorts);
            Assert.NotEmpty(caps.TransmitPowerLevelValues);
            Assert.NotEmpty(caps.ReceiveSensitivityValues);
            Assert.Equal(1, caps.RFModes.Length);
            // The Firmware entry in Versions carries the firmware value from the file.
            Assert.Equal("3.2.1", caps.Versions.Single(v => v.ModuleName == "Firmware").ModuleVersion);
            Assert.False(string.IsNullOrEmpty(r.VersionInfo.Version));
        }

        [Fact]
        public void InventoryReportsTagsThroughReadNotify()
        {
            RFIDReader r = Open();
            var read = new List<TagData>();
            r.Events.ReadNotify += (s, e) => { lock (read) read.Add(e.ReadEventData.TagData); };
            // Adding and then removing a status handler must leave ReadNotify delivery working.
            Events.StatusNotifyHandler status = (s, e) => { };
            r.Events.StatusNotify += status;
            r.Events.StatusNotify -= status;
            r.Actions.Inventory.Perform();
            // Both tags must arrive through ReadNotify before inventory is stopped; the handler
            // runs off the test thread, hence the lock.
            Assert.True(Wait.Until(() => { lock (read) return read.Any(t => t.TagID == Tag1) && read.Any(t => t.TagID == Tag2); }));
            r.Actions.Inventory.Stop();
            TagData t1;
            lock (read) t1 = read.First(t => t.TagID == Tag1);
            Assert.Equal(1, t1.AntennaID);
            // AntennaID and PeakRSSI match Tag1's antenna=1 and rssi=-40.
            Assert.Equal(-40, (int)t1.PeakRSSI);
        }

        [Fact]
        public void InventoryWithPostFilterTriggerAndAntennasIsPolledAndPurged()
        {
            RFIDReader r = Open();
            PostFilter post = new PostFilter();
            post.TagPatternA.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            // Bit offset 32 skips the CRC and PC words of the EPC bank, so the 16-bit pattern E200
            // matches the start of Tag1's EPC and not Tag2's.
            post.TagPatternA.BitOffset = 32;
            post.TagPatternA.TagPattern = new byte[] { 0xE2, 0x00 };
            post.TagPatternA.TagPatternBitCount = 16;
            TriggerInfo trigger = new TriggerInfo();
            // Inventory stops by itself after 200 ms; the 400 ms sleep lets it end before the
            // store is polled.
            trigger.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION;
            trigger.StopTrigger.Duration = 200;
            r.Actions.Inventory.Perform(post, trigger, new AntennaInfo(new ushort[] { 1, 2 }));
            Thread.Sleep(400);
            // GetReadTags returns only Tag1, and tags[0] counts repeated sightings, with
            // TagSeenCount above 1.
            TagData[] tags = r.Actions.GetReadTags(100);
            Assert.Equal(new[] { Tag1 }, tags.Select(t => t.TagID).Distinct());
            Assert.True(tags[0].TagSeenCount > 1);
            // The first poll drains the store, so a second poll returns null rather than an empty
            // array.
            Assert.Null(r.Actions.GetReadTags(100));

            // With a null filter and trigger and only antenna 2, inventory reads Tag2 until Stop.
            r.Actions.Inventory.Perform(null, null, new AntennaInfo(new ushort[] { 2 }));
            Thread.Sleep(100);
            r.Actions.Inventory.Stop();
            // PurgeTags empties the store, so the following poll returns null.
            Assert.True(r.Actions.PurgeTags());
            Assert.Null(r.Actions.GetReadTags(100));
        }

        [Fact]
        public void StatusEventsArriveWithTheirData()
        {
            RFIDReader r = Open();
            var got = new List<Events.StatusEventData>();
            r.Events.StatusNotify += (s, e) => { lock (got) got.Add(e.StatusEventData); };
            r.Events.NotifyInventoryStartEvent = r.Events.NotifyInventoryStopEvent = true;
            r.Events.NotifyAntennaEvent = r.Events.NotifyGPIEvent = r.Events.NotifyHandheldTriggerEvent = true;
            r.Events.NotifyBufferFullEvent = r.Events.NotifyBufferFullWarningEvent = r.Events.NotifyReaderExceptionEvent = true;
            // MaxTagCount 1 is smaller than the two tags, so inventory fills the store and raises
            // both buffer events checked below.
            r.Config.SetTagStorageSettings(new TagStorageSettings(1, 64, 12));
            r.Actions.Inventory.Perform();
            Thread.Sleep(100);
            r.Actions.Inventory.Stop();
            // Each line raises one status event. The test waits for the exception event from the
            // last line and then expects the others to be in the list already.
            dir.Write("rfid3_events.txt", "antenna 3 disconnected\ngpi 1 high\ntrigger pressed\nexception Radio overheated\n");
            Func<Events.STATUS_EVENT_TYPE, Events.StatusEventData> find = t => { lock (got) return got.FirstOrDefault(e => e.StatusEventType == t); };
            Assert.True(Wait.Until(() => find(Events.STATUS_EVENT_TYPE.READER_EXCEPTION_EVENT) != null));
            foreach (Events.STATUS_EVENT_TYPE t in new[] { Events.STATUS_EVENT_TYPE.INVENTORY_START_EVENT, Events.STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT,
                Events.STATUS_EVENT_TYPE.BUFFER_FULL_EVENT, Events.STATUS_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT })
                Assert.NotNull(find(t));
            Assert.Equal(3, find(Events.STATUS_EVENT_TYPE.ANTENNA_EVENT).AntennaEventData.AntennaID);
            Assert.Equal(ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED, find(Events.STATUS_EVENT_TYPE.ANTENNA_EVENT).AntennaEventData.AntennaEvent);
            Assert.Equal(1, find(Events.STATUS_EVENT_TYPE.GPI_EVENT).GPIEventData.PortNumber);
            Assert.True(find(Events.STATUS_EVENT_TYPE.GPI_EVENT).GPIEventData.GPIEvent);
            Assert.Equal(HANDHELD_TRIGGER_EVENT_TYPE.HANDHELD_TRIGGER_PRESSED, find(Events.STATUS_EVENT_TYPE.HANDHELD_TRIGGER_EVENT).HandheldTriggerEventData.HandheldTriggerEvent);
            Assert.Equal("Radio overheated", find(Events.STATUS_EVENT_TYPE.READER_EXCEPTION_EVENT).ReaderExceptionEventData.ReaderExceptionEventInfo);
            // The events also change reader state: antenna 3 reports disconnected and GPI 1 reads
            // high.
            Assert.False(r.Config.Antennas[3].GetPhysicalProperties().IsConnected);
            Assert.Equal(GPIs.GPI_PORT_STATE.GPI_PORT_STATE_HIGH, r.Config.GPI[1].PortState);
        }

        /// <summary>
        /// Builds read parameters; the access password is 0 when none is given.
        /// </summary>
        static TagAccess.ReadAccessParams ReadParams(MEMORY_BANK bank, uint offset, uint count, uint password = 0)
        {
            return new TagAccess.ReadAccessParams { MemoryBank = bank, ByteOffset = offset, ByteCount = count, AccessPassword = password };
        }

        static TagAccess.WriteAccessParams WriteParams(uint offset, byte[] data, uint password = 0)
        {
            return new TagAccess.WriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteOffset = offset, WriteData = data,
                WriteDataLength = (uint)data.Length, AccessPassword = password };
        }

        /// <summary>
        /// WriteDataLength always matches the length of the given bytes.
        /// </summary>
        static TagAccess.WriteSpecificFieldAccessParams Field(params byte[] data)
        {
            return new TagAccess.WriteSpecificFieldAccessParams { WriteData = data, WriteDataLength = (uint)data.Length };
        }

        [Fact]
        public void TagAccessWaitFormsChangeTheTag()
        {
            TagAccess ta = Open().Actions.TagAccess;
            // A three-character tag ID is refused with InvalidUsageException about the parameter
            // length.
            Assert.Contains("Parameter length is invalid.", Assert.Throws<InvalidUsageException>(
                () => ta.ReadWait("ABC", ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null)).Info);
            // User memory starts 00 11 22 33 44 55, so 4 bytes from offset 2 read 22334455.
            Assert.Equal("22334455", ta.ReadWait(Tag1, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 2, 4), null).MemoryBankData);
            ta.WriteWait(Tag1, WriteParams(0, new byte[] { 0xCA, 0xFE }), null);
            ta.BlockWriteWait(Tag1, WriteParams(4, new byte[] { 1, 2, 3, 4 }), null);
            ta.BlockEraseWait(Tag1, new TagAccess.BlockEraseAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER, ByteCount = 1 }, null);
            // Write puts CA FE at 0, BlockWrite puts 01 02 03 04 at 4 and BlockErase clears 1 byte
            // at 0. Bytes 0 to 7 therefore read 00 FE 22 33 01 02 03 04.
            Assert.Equal("00FE223301020304", ta.ReadWait(Tag1, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 8), null).MemoryBankData);

            // Sets the access password that the lock and the later write pass.
            ta.WriteAccessPasswordWait(Tag1, Field(0x12, 0x34, 0x56, 0x78), null);
            TagAccess.LockAccessParams lp = new TagAccess.LockAccessParams { AccessPassword = 0x12345678 };
            // LockPrivilege is indexed by the UserMemory field of the same params object.
            lp.LockPrivilege[lp.UserMemory] = LOCK_PRIVILEGE.LOCK_PRIVILEGE_READ_WRITE;
            ta.LockWait(Tag1, lp, null);
            // With user memory locked, a write without the password fails with
            // RFID_ACCESS_TAG_WRITE_FAILED and a vendor message mentioning locked.
            OperationFailureException e = Assert.Throws<OperationFailureException>(() => ta.WriteWait(Tag1, WriteParams(0, new byte[] { 9, 9 }), null));
            Assert.Equal(RFIDResults.RFID_ACCESS_TAG_WRITE_FAILED, e.Result);
            Assert.Contains("locked", e.VendorMessage);
            ta.WriteWait(Tag1, WriteParams(0, new byte[] { 9, 9 }, 0x12345678), null);
            uint ok = 0, failed = 0;
            // The counts cover only the last access, the write made with the password: 1 succeeded
            // and 0 failed.
            ta.GetLastAccessResult(ref ok, ref failed);
            Assert.Equal(new uint[] { 1, 0 }, new[] { ok, failed });

            const string NewId = "111122223333444455556666";
            // Writing a new tag ID moves the tag: the old ID is no longer found, while user memory
            // still holds 09 09 from the write above.
            ta.WriteTagIDWait(Tag1, Field(0x11, 0x11, 0x22, 0x22, 0x33, 0x33, 0x44, 0x44, 0x55, 0x55, 0x66, 0x66), null);
            Assert.Equal(RFIDResults.RFID_ACCESS_TAG_NOT_FOUND, Assert.Throws<OperationFailureException>(
                () => ta.ReadWait(Tag1, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null)).Result);
            Assert.Equal("0909", ta.ReadWait(NewId, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null).MemoryBankData);

            // Field(0,0,0,7) sets the kill password to 7, so the tag file's kill password then
            // fails and 7 succeeds. A killed tag can no longer be read.
            ta.WriteKillPasswordWait(NewId, Field(0, 0, 0, 7), new AntennaInfo(new ushort[] { 1 }));
            Assert.Throws<OperationFailureException>(() => ta.KillWait(NewId, new TagAccess.KillAccessParams { KillPassword = 0x11112222 }, null));
            ta.KillWait(NewId, new TagAccess.KillAccessParams { KillPassword = 7 }, null);
            Assert.Throws<OperationFailureException>(() => ta.ReadWait(NewId, ReadParams(MEMORY_BANK.MEMORY_BANK_EPC, 0, 4), null));
        }

        [Fact]
        public void TagAccessEventFormsAndSequencesReportThroughReadNotify()
        {
            RFIDReader r = Open();
            var read = new List<TagData>();
            var status = new List<Events.STATUS_EVENT_TYPE>();
            r.Events.ReadNotify += (s, e) => { lock (read) read.Add(e.ReadEventData.TagData); };
            r.Events.StatusNotify += (s, e) => { lock (status) status.Add(e.StatusEventData.StatusEventType); };
            r.Events.NotifyAccessStartEvent = r.Events.NotifyAccessStopEvent = true;
            AccessFilter filter = new AccessFilter();
            filter.TagPatternA.MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            filter.TagPatternA.BitOffset = 32;
            filter.TagPatternA.TagPattern = new byte[] { 0xE2, 0x00 };
            filter.TagPatternA.TagPatternBitCount = 16;
            // The access filter repeats the E200 pattern, so only Tag1 is read, and its first two
            // user bytes are 0011.
            r.Actions.TagAccess.ReadEvent(ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), filter, null);
            Assert.True(Wait.Until(() => { lock (read) return read.Count == 1; }));
            Assert.Equal(Tag1, read[0].TagID);
            Assert.Equal(ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ, read[0].OpCode);
            Assert.Equal("0011", read[0].MemoryBankData);
            // ACCESS_STOP_EVENT is awaited first, and by then ACCESS_START_EVENT must already be
            // in the list.
            Assert.True(Wait.Until(() => { lock (status) return status.Contains(Events.STATUS_EVENT_TYPE.ACCESS_STOP_EVENT); }));
            Assert.Contains(Events.STATUS_EVENT_TYPE.ACCESS_START_EVENT, status);

            TagAccess.Sequence seq = r.Actions.TagAccess.OperationSequence;
            TagAccess.Sequence.Operation write = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE };
            write.WriteAccessParams = WriteParams(0, new byte[] { 0xAB, 0xCD });
            TagAccess.Sequence.Operation readBack = new TagAccess.Sequence.Operation { AccessOperationCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ };
            readBack.ReadAccessParams = ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2);
            // Operations run in the order added: write AB CD at offset 0, then read those bytes
            // back.
            seq.Add(write);
            seq.Add(readBack);
            lock (read) read.Clear();
            seq.PerformSequence();
            // Both operations run on both tags, giving 4 reports, 2 of them reads of ABCD.
            // GetLastAccessResult counts the same 4 successes.
            Assert.True(Wait.Until(() => { lock (read) return read.Count == 4; }));
            Assert.Equal(2, read.Count(t => t.OpCode == ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ && t.MemoryBankData == "ABCD"));
            uint ok = 0, failed = 0;
            r.Actions.TagAccess.GetLastAccessResult(ref ok, ref failed);
            Assert.Equal(new uint[] { 4, 0 }, new[] { ok, failed });
            seq.StopSequence();
            seq.DeleteAll();
            // After DeleteAll the sequence refuses to run, with RFID_ACCESS_SEQUENCE_EMPTY.
            Assert.Equal(RFIDResults.RFID_ACCESS_SEQUENCE_EMPTY, Assert.Throws<OperationFailureException>(() => seq.PerformSequence()).Result);
        }

        [Fact]
        public void VendorOperationsReachTheTag()
        {
            RFIDReader r = Open();
            TagAccess ta = r.Actions.TagAccess;
            // The QT control data written is read back unchanged.
            ta.Impinj.QTWriteWait(Tag1, new Impinj.QTWriteAccessParams { QTControlData = 0x4000 }, null);
            Assert.Equal(0x4000, ta.Impinj.QTReadWait(Tag1, new Impinj.QTReadAccessParams(), null).AccessOperationResult.ImpinjQTData.ControlData);

            // A block-lock change with action 5 under mask F reads back as status 5.
            ta.Fujitsu.ChangeBlockLockWait(Tag1, new Fujitsu.ChangeBlockLockAccessParams { PayloadAction = 0x0005, PayloadMask = 0x000F }, null);
            Assert.Equal(0x0005, ta.Fujitsu.ReadBlockLockWait(Tag1, new Fujitsu.ReadBlockLockAccessParams(), null)
                .AccessOperationResult.FujitsuReadBlockLockResult.BlockLockStatus);
            // A burst write of 07 07 to user memory leaves no byte unwritten, and a plain read
            // sees the new bytes.
            Assert.Equal(0, ta.Fujitsu.BurstWriteWait(Tag1, new Fujitsu.BurstWriteAccessParams { MemoryBank = MEMORY_BANK.MEMORY_BANK_USER,
                BurstWriteData = new byte[] { 7, 7 }, BurstWriteDataLength = 2 }, null).AccessOperationResult.FujitsuBurstWriteResult.NumberOfBytesNotWritten);
            Assert.Equal("0707", ta.ReadWait(Tag1, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null).MemoryBankData);

            // ChangeConfig returns the config word it set.
            Assert.Equal(0x0003, ta.NXP.ChangeConfigWait(Tag1, new NXP.ChangeConfigParams { NXPChangeConfigWord = 0x0003 }, null)
                .AccessOperationResult.NXPChangeConfigResult.ConfigWord);
            var alarms = new List<Events.NXPEASAlarmEventData>();
            r.Events.StatusNotify += (s, e) => { if (e.StatusEventData.StatusEventType == Events.STATUS_EVENT_TYPE.NXP_EAS_ALARM_EVENT) lock (alarms) alarms.Add(e.StatusEventData.NXPEASAlarmEventData); };
            r.Events.NotifyEASAlarmEvent = true;
            // EAS is set on Tag1 before the scan, so one alarm arrives, reported on Tag1's antenna
            // 1.
            ta.NXP.SetEASWait(Tag1, new NXP.SetEASParams { SetEAS = true }, null);
            ta.NXP.PerformEASScan();
            Assert.True(Wait.Until(() => { lock (alarms) return alarms.Count == 1; }));
            ta.NXP.StopEASScan();
            Assert.Equal(1, alarms[0].AntennaID);
        }

        /// <summary>
        /// Runs one 200 ms inventory and returns the distinct tag IDs polled, sorted; a null poll
        /// gives an empty array.
        /// </summary>
        string[] InventoryOnce(RFIDReader r)
        {
            r.Actions.Inventory.Perform();
            Thread.Sleep(200);
            r.Actions.Inventory.Stop();
            return (r.Actions.GetReadTags(100) ?? new TagData[0]).Select(t => t.TagID).Distinct().OrderBy(t => t).ToArray();
        }

        [Fact]
        public void PreFiltersSelectTheTagsInventoried()
        {
            RFIDReader r = Open();
            PreFilters.PreFilter f = new PreFilters.PreFilter
            {
                MemoryBank = MEMORY_BANK.MEMORY_BANK_EPC, BitOffset = 32, TagPattern = new byte[] { 0x30, 0x08 }, TagPatternBitCount = 16,
                FilterAction = FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE
            };
            // A state-unaware select keeps only tags matching 3008 at bit 32, so only Tag2 is
            // inventoried.
            f.StateUnawareAction.Action = STATE_UNAWARE_ACTION.STATE_UNAWARE_ACTION_SELECT;
            r.Actions.PreFilters.Add(f);
            // Add assigns a nonzero FilterIndex to the filter object itself.
            Assert.NotEqual(0u, f.FilterIndex);
            Assert.Equal(new[] { Tag2 }, InventoryOnce(r));
            r.Actions.PreFilters.Delete(f);
            // Sorting puts Tag2, starting 3008, before Tag1, starting E200.
            Assert.Equal(new[] { Tag2, Tag1 }, InventoryOnce(r));
            // Deleting a filter already deleted fails with RFID_FILTER_INVALID_INDEX.
            Assert.Equal(RFIDResults.RFID_FILTER_INVALID_INDEX, Assert.Throws<OperationFailureException>(() => r.Actions.PreFilters.Delete(f)).Result);
            // The same object is added again with UNSELECT, which excludes Tag2 and leaves Tag1.
            f.StateUnawareAction.Action = STATE_UNAWARE_ACTION.STATE_UNAWARE_ACTION_UNSELECT;
            r.Actions.PreFilters.Add(f);
            Assert.Equal(new[] { Tag1 }, InventoryOnce(r));
            r.Actions.PreFilters.DeleteAll();
            Assert.Equal(2, InventoryOnce(r).Length);
        }

        [Fact]
        public void LocationingAndPortalDirectionalityReportTags()
        {
            RFIDReader r = Open();
            var read = new List<TagData>();
            r.Events.ReadNotify += (s, e) => { lock (read) read.Add(e.ReadEventData.TagData); };
            // Locating Tag1 yields reports marked ContainsLocationInfo, with RelativeDistance
            // between 80 and 85.
            r.Actions.TagLocationing.Perform(Tag1, null);
            Assert.True(Wait.Until(() => { lock (read) return read.Count > 0; }));
            r.Actions.TagLocationing.Stop();
            Assert.True(read[0].ContainsLocationInfo);
            Assert.Equal(Tag1, read[0].TagID);
            Assert.InRange(read[0].LocationInfo.RelativeDistance, 80, 85);

            PortalDirectionalitySource inner = new PortalDirectionalitySource { SourceID = 7 };
            // Source 7 watches antenna 2 inbound, and only Tag2 is on antenna 2.
            inner.AddPortalDirectionalityAntenna(2, PORTAL_ANTENNA_DIRECTION.ANTENNA_IN);
            PortalDirectionalityParams pd = new PortalDirectionalityParams();
            pd.AddSource(inner);
            // The pause lets any locationing report still arriving land before the list is
            // cleared.
            Thread.Sleep(100);
            lock (read) read.Clear();
            r.Actions.PortalDirectionality.Perform(pd, null);
            Assert.True(Wait.Until(() => { lock (read) return read.Count > 0; }));
            // The extra wait before Stop checks that Tag2 is still reported exactly once.
            Thread.Sleep(100);
            r.Actions.PortalDirectionality.Stop();
            TagData t = read.Single();
            Assert.Equal(Tag2, t.TagID);
            Assert.Equal(7, t.TagDirectionalityInfoArray.Single().SourceID);
        }

        [Fact]
        public void ConfigIsKeptByTheReaderUntilFactoryReset()
        {
            RFIDReader r = Open();
            Config cfg = r.Config;
            Antennas.AntennaProperties a2 = cfg.Antennas[2];
            // The second argument, 4, is read back as TransmitPowerIndex, and 99 as the first
            // argument is rejected below as out of range.
            a2.SetConfig(new Antennas.Config(3, 4, 1));
            // SingulationControl is read, changed and written back, so the fields left alone keep
            // their values.
            Antennas.SingulationControl sc = a2.GetSingulationControl();
            sc.Session = SESSION.SESSION_S2;
            sc.TagPopulation = 30;
            a2.SetSingulationControl(sc);
            a2.SetRFMode(new Antennas.RFMode(1, 12500));
            cfg.GPI[2].Enable = false;
            cfg.GPO[1].PortState = GPOs.GPO_PORT_STATE.TRUE;
            cfg.DutyCycleIndex = 2;
            cfg.TraceLevel = TRACE_LEVEL.TRACE_LEVEL_ERROR;
            // DiscardTagsOnInventoryStop drops the stored tags when inventory stops, so
            // InventoryOnce finds none.
            cfg.SetTagStorageSettings(new TagStorageSettings(100, 32, 12) { DiscardTagsOnInventoryStop = true });
            Assert.Equal(4, a2.GetConfig().TransmitPowerIndex);
            Assert.Equal(SESSION.SESSION_S2, a2.GetSingulationControl().Session);
            Assert.Equal(30, a2.GetSingulationControl().TagPopulation);
            Assert.Equal(12500u, a2.GetRFMode().Tari);
            Assert.True(a2.GetPhysicalProperties().IsConnected);
            Assert.False(cfg.GPI[2].IsEnabled);
            Assert.Equal(GPOs.GPO_PORT_STATE.TRUE, cfg.GPO[1].PortState);
            Assert.Equal(2, cfg.DutyCycleIndex);
            Assert.Equal(TRACE_LEVEL.TRACE_LEVEL_ERROR, cfg.TraceLevel);
            Assert.Equal(100u, cfg.GetTagStorageSettings().MaxTagCount);
            Assert.Empty(InventoryOnce(r));
            Assert.Contains("out of range", Assert.Throws<InvalidUsageException>(() => a2.SetConfig(new Antennas.Config(99, 0, 1))).Info);
            // With the radio off nothing is read, even after tag storage returns to its defaults.
            cfg.RadioPowerState = RADIO_POWER_STATE.OFF;
            Assert.Equal(RADIO_POWER_STATE.OFF, cfg.RadioPowerState);
            cfg.SetTagStorageSettings(new TagStorageSettings());
            Assert.Empty(InventoryOnce(r));

            // A factory reset brings back radio on, power index 0 and GPI 2 enabled, and both tags
            // are read again.
            cfg.ResetFactoryDefaults();
            Assert.Equal(RADIO_POWER_STATE.ON, cfg.RadioPowerState);
            Assert.Equal(0, a2.GetConfig().TransmitPowerIndex);
            Assert.True(cfg.GPI[2].IsEnabled);
            Assert.Equal(2, InventoryOnce(r).Length);
        }

        [Fact]
        public void ReaderManagementKeepsTheReadersSettings()
        {
            // The reader file sets the login account and the serial number that Login and
            // GetSystemInfo use.
            dir.Write("rfid3_reader.txt", "user=admin\npassword=secret\nserial=SN42\n");
            RFIDReader r = Open();
            ReaderManagement m = new ReaderManagement();
            managers.Add(m);
            // A wrong password fails with RFID_RM_INVALID_USERNAME_PASSWORD.
            Assert.Equal(RFIDResults.RFID_RM_INVALID_USERNAME_PASSWORD, Assert.Throws<OperationFailureException>(
                () => m.Login(new LoginInfo("reader1", "admin", "wrong", SECURE_MODE.HTTP), READER_TYPE.FX)).Result);
            m.Login(new LoginInfo("reader1", "admin", "secret", SECURE_MODE.HTTPS), READER_TYPE.FX);
            Assert.True(m.IsLoggedIn);
            Assert.Equal("SN42", m.GetSystemInfo().SerialNumber);
            Assert.Equal(HEALTH_STATUS.UP, m.GetHealthStatus(SERVICE_ID.RM));
            m.SetUserLED(new LedInfo(LED_COLOR.LED_GREEN, 2, true));
            m.GPIDebounceTimeMilliseconds = 75;
            Assert.Equal(75u, m.GPIDebounceTimeMilliseconds);
            int active;
            string[] zones = m.TimeZone.GetTimeZoneList(out active);
            Assert.Contains("Europe/London", zones);
            // SetActive takes an index into the list from GetTimeZoneList, and a second
            // GetTimeZoneList reports it as active.
            m.TimeZone.SetActive((ushort)Array.IndexOf(zones, "Europe/London"));
            m.TimeZone.GetTimeZoneList(out active);
            Assert.Equal("Europe/London", zones[active]);
            DateTime t = new DateTime(2030, 5, 6, 7, 8, 9);
            m.LocalTime = t;
            // The clock keeps running after it is set, so the read-back may be up to 5 seconds
            // later.
            Assert.InRange(m.LocalTime, t, t.AddSeconds(5));
            m.USBOperationMode = new USBOperationMode(USB_OPERATION_MODE.NETWORK, true);
            Assert.Equal(USB_OPERATION_MODE.NETWORK, m.USBOperationMode.Mode);
            m.ReaderInfo = new ReaderInfo("Dock 4", "door reader", "Hall B", "ops");
            Assert.Equal("Hall B", m.ReaderInfo.Location);
            m.AntennaMode = ANTENNA_MODE.ANTENNA_MODE_BISTATIC;
            Assert.Equal(ANTENNA_MODE.ANTENNA_MODE_BISTATIC, m.AntennaMode);
            m.LLRPConnection.Config = new LLRPConnectionConfig(true, 5085, "10.1.1.1");
            Assert.Equal(5085u, m.LLRPConnection.Config.Port);

            // One read of Tag1 on antenna 1 shows in read point 1's statistics, and clearing them
            // resets the count to 0.
            r.Actions.TagAccess.ReadWait(Tag1, ReadParams(MEMORY_BANK.MEMORY_BANK_USER, 0, 2), null);
            Assert.Equal(1u, m.GetReaderStatistics(1).ReadSuccessCount);
            Assert.True(m.ClearReaderStatistics());
            Assert.Equal(0u, m.GetReaderStatistics(1).ReadSuccessCount);
            // Disabling read point 1 leaves only Tag2, which is seen on antenna 2.
            m.ReadPoint.SetReadPointStatus(1, READPOINT_STATUS.DISABLE);
            Assert.Equal(READPOINT_STATUS.DISABLE, m.ReadPoint.GetReadPointStatus(1));
            Assert.Equal(new[] { Tag2 }, InventoryOnce(r));

            dir.Write("door.xml", "<profile name='door'/>");
            // Exporting with the last argument true makes door the active profile, at index 1
            // after Default.
            m.Profile.ExportToReader("door", System.IO.Path.Combine(dir.Path, "door.xml"), true);
            Assert.Equal(new[] { "Default", "door" }, m.Profile.GetList(out active));
            Assert.Equal(1, active);
            m.Profile.ImportFromReader("door", System.IO.Path.Combine(dir.Path, "back.xml"));
            Assert.Equal("<profile name='door'/>", System.IO.File.ReadAllText(System.IO.Path.Combine(dir.Path, "back.xml")));
            // The active profile cannot be deleted; switching to Default first allows it.
            Assert.Throws<OperationFailureException>(() => m.Profile.Delete("door"));
            m.Profile.SetActive("Default");
            m.Profile.Delete("door");
            Assert.Equal(new[] { "Default" }, m.Profile.GetList(out active));

            m.SoftwareUpdate.Update(new SoftwareUpdateInfo("ftp://updates", "u", "p"));
            uint pct = 0;
            // Percentage is polled up to 10 times, until it reaches 100.
            for (int i = 0; i < 10 && pct < 100; i++)
                pct = m.SoftwareUpdate.UpdateStatus.Percentage;
            Assert.Equal(100u, pct);
            // A firmware file that does not exist makes the radio update fail.
            Assert.Throws<OperationFailureException>(() => m.RadioFirmwareUpdate.Update(System.IO.Path.Combine(dir.Path, "missing.bin")));
            m.Restart();
            m.Logout();
            Assert.False(m.IsLoggedIn);
        }
    }
}
