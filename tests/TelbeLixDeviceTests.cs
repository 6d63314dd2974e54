// TelbeLix device API (023 + 025): RD5000 and MC9090 readers through ReaderFactory, against the MPR module
// stand-in on a pseudo-terminal (stubs/MprModule), the coredll comm, Symbol.dll and MPS_API.dll stand-ins.
extern alias device;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using device::TelbeLix;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test opens one reader named device through ReaderFactory. Files in dir steer the
    /// module: comports.txt maps COM7 to the module's port, tags.txt lists the tags in the field
    /// and mprmodule.txt sets the module's identity and behaviour.
    /// </summary>
    public class TelbeLixDeviceTests : IDisposable
    {
        readonly StubDir dir = new StubDir();
        /// <summary>
        /// Its PortName goes into comports.txt, and its SelectRecordCount lets tests check the
        /// module's own select list.
        /// </summary>
        readonly MprModule module = new MprModule();
        /// <summary>
        /// Set by Open; Dispose deletes the reader named device only if one was created.
        /// </summary>
        IRFIDReader reader;
        const string Epc1 = "300833B2DDD9014000000001", Epc2 = "300833B2DDD9014000000002";

        IRFIDReader Open(ReaderModel model, string tags)
        {
            dir.Write("comports.txt", "COM7=" + module.PortName + "\n");
            dir.Write("tags.txt", tags);
            // The reader is created on the UI thread under the name device, the name Dispose
            // passes to DeleteReader.
            reader = UiThread.Run(() => ReaderFactory.CreateReader("device", model, "<ReaderConfig/>"));
            return reader;
        }

        /// <summary>
        /// Reads tags.txt back so tests can see what writes, locks and permalocks stored there.
        /// </summary>
        string Tags() { return File.ReadAllText(Path.Combine(dir.Path, "tags.txt")); }

        /// <summary>
        /// Gives uppercase hex without separators, so the bytes 0xCA 0xFE become "CAFE"; null stays
        /// null.
        /// </summary>
        static string Hex(byte[] b) { return b == null ? null : BitConverter.ToString(b).Replace("-", ""); }

        public void Dispose()
        {
            if (reader != null)
                ReaderFactory.DeleteReader("device");
            module.Dispose();
            dir.Dispose();
        }

        [Fact]
        public void CreateAndConnectReadsReaderInfoAndTxLimits()
        {
            // Without a module on the port the reader is not created.
            Assert.Throws<ReaderException>(() => ReaderFactory.CreateReader("device", ReaderModel.MC9090, "<ReaderConfig/>"));
            // power=18-24 gives MinTxPower 18 and MaxTxPower 24, and every antenna starts at 24.
            dir.Write("mprmodule.txt", "model=WJR7180\nserial=123456789012\nfirmware=04.0B\npower=18-24\n");
            IRFIDReader r = Open(ReaderModel.RD5000, "");
            Assert.Equal(ReaderModel.RD5000, r.Model);
            Assert.Equal(ReaderStatus.ONLINE, r.ReaderStatus);
            Assert.Equal("WJR7180", r.ReaderInfo.DeviceModelNumber.Trim());
            Assert.Equal("123456789012", r.ReaderInfo.DeviceSerialNumber);
            Assert.Equal("04.0B", r.ReaderInfo.FirmwareVersion);
            Assert.Equal(18, r.MinTxPower);
            Assert.Equal(24, r.MaxTxPower);
            Assert.All(r.Antennas, a => Assert.Equal(24, a.TxPower));
            // A WJR7181 with firmware past 04.0B (here 05.02) has the 18-30 dBm range.
            dir.Write("mprmodule.txt", "model=WJR7181\nfirmware=05.02\n");
            // Connect reads the module again, so the new model and firmware change the limits.
            r.Connect();
            Assert.Equal(new[] { 18, 30 }, new[] { r.MinTxPower, r.MaxTxPower });
        }

        [Fact]
        public void GetTagsAndGetInventory()
        {
            // The third tag is on antenna 1, which starts disabled, so neither GetTags nor
            // GetInventory returns it.
            IRFIDReader r = Open(ReaderModel.RD5000, "epc=" + Epc1 + " rssi=700\nepc=" + Epc2 + " rssi=900\nepc=300833B2DDD9014000000003 ant=1\n");
            Assert.Equal(new[] { Epc1, Epc2 }, r.GetTags().Select(t => Hex(t.TagID)).ToArray());
            IRFIDTag[] tags = r.GetInventory(new Gen2Parameters(Gen2.InventorySelectFlag.All, Gen2.SessionFlag.S0, Gen2.TargetFlag.A, 2)).ToArray();
            Assert.Equal(new[] { Epc1, Epc2 }, tags.Select(t => Hex(t.TagID)).ToArray());
            Assert.Equal("Antenna 0", tags[0].AntennaName);
            Assert.Equal(TagType.EPCClass1_GEN2, tags[0].TagType);
            // A module that does not answer the inventory: no tags this time.
            dir.Write("mprmodule.txt", "silent=1\n");
            Assert.Empty(r.GetInventory(new Gen2Parameters()));
        }

        [Fact]
        public void ReadTagMemory()
        {
            IRFIDReader r = Open(ReaderModel.RD5000, "epc=" + Epc1 + " tid=E2003412013AFF00 user=0102030405060708 rssi=700\n");
            // USER bank, word 1, two words: from user=0102030405060708, words 1 and 2 are 0304 and
            // 0506, giving "03040506".
            IRFIDTag tag = r.GetTags(new TagDataLoc(Gen2.MemoryBank.USER, 1, 2)).Single();
            Assert.Equal("03040506", Hex(tag.TagData));
            Assert.Equal(0UL, tag.AccessStatus);
            // Word 0, four words of the TID bank: all 8 bytes.
            tag = r.ReadTagID(new Gen2ParmRead(new Gen2Parameters(), 0, Gen2.MemoryBank.TID, 0, 4)).Single();
            Assert.Equal("E2003412013AFF00", Hex(tag.TagData));
            // Past the end of the bank: the tag answers with a memory overrun.
            tag = r.GetTags(new TagDataLoc(Gen2.MemoryBank.USER, 3, 2)).Single();
            Assert.Equal(3UL, tag.AccessStatus);
            Assert.Empty(tag.TagData);
            // With RSSI on, the tag keeps the data it gave next to its RSSI.
            tag = r.ReadTagID(new Gen2ParmRead(new Gen2Parameters { RSSIEnabled = true }, 0, Gen2.MemoryBank.USER, 1, 2)).Single();
            Assert.Equal("03040506", Hex(tag.TagData));
            Assert.Equal(700, tag.RSSI);
        }

        [Fact]
        public void WriteTagAndWriteTagID()
        {
            IRFIDReader r = Open(ReaderModel.RD5000, "epc=" + Epc1 + " user=00000000\n");
            // Two words from word 0 take the 4 bytes, and tags.txt then records them.
            Assert.True(r.WriteTag(new TagDataLoc(Gen2.MemoryBank.USER, 0, 2), new byte[] { 0xCA, 0xFE, 0xBA, 0xBE }));
            Assert.Contains("user=CAFEBABE", Tags());
            r.WriteTagID(TagType.EPCClass1_GEN2, Enumerable.Range(1, 12).Select(i => (byte)i).ToArray());
            Assert.Equal("0102030405060708090A0B0C", Hex(r.GetTags().Single().TagID));
            // Six words from EPC word 2 take the 12 bytes, replacing the whole tag ID.
            IRFIDTag tag = r.WriteTagID(new Gen2ParmWrite(new Gen2Parameters(), 0, Gen2.MemoryBank.EPC, 2, 6,
                Gen2ParmWriteOpts.None, Gen2ParmWriteLockOpts.None, Enumerable.Repeat((byte)0xAB, 12).ToArray())).Single();
            Assert.Equal(0UL, tag.AccessStatus);
            Assert.Equal("ABABABABABABABABABABABAB", Hex(r.GetTags().Single().TagID));
        }

        [Fact]
        public void LockKillAndBlockPermalock()
        {
            // Only the first tag has access and kill passwords; the second has neither.
            IRFIDReader r = Open(ReaderModel.RD5000, "epc=" + Epc1 + " user=00000000 access=11223344 kill=55667788\nepc=" + Epc2 + "\n");
            // Password-lock the user bank of the tags whose access password is given.
            Gen2ParmLock lockParms = new Gen2ParmLock(Gen2.InventorySelectFlag.All, Gen2.SessionFlag.S0, Gen2.TargetFlag.A, 4, 0x11223344, 0x002, 0x002);
            // One status per tag, and both report 0.
            Assert.Equal(new ulong[] { 0, 0 }, r.LockTagID(lockParms).Select(t => t.AccessStatus).ToArray());
            Assert.Contains("lock=002", Tags());
            // With the user bank locked, a write without the password fails, while the same write
            // with the access password succeeds.
            Assert.False(r.WriteTag(new TagDataLoc(Gen2.MemoryBank.USER, 0, 1), new byte[] { 1, 2 }));
            Assert.True(r.WriteTag(new Gen2Parameters(), new TagDataLoc(Gen2.MemoryBank.USER, 0, 1), 0x11223344, new byte[] { 1, 2 }));

            byte[] mask = { 0xC0, 0x00 };
            IRFIDTag[] locked = r.Gen2BlockPermalock(new Gen2BlockPermalockParameters(new Gen2Parameters(), 0x11223344, true, Gen2.MemoryBank.USER, 0, 1, mask)).ToArray();
            Assert.Equal(0UL, locked[0].AccessStatus);
            // tags.txt records the permalock mask as pl3=C000.
            Assert.Contains("pl3=C000", Tags());

            // A wrong kill password gives status 4; the right one kills the tag, so only Epc2 is
            // left.
            Assert.Equal(4UL, r.KillTagID(new Gen2ParmKill(new Gen2Parameters(), 0x12345678)).First().AccessStatus);
            Assert.Equal(0UL, r.KillTagID(new Gen2ParmKill(new Gen2Parameters(), 0x55667788)).First().AccessStatus);
            Assert.Equal(new[] { Epc2 }, r.GetTags().Select(t => Hex(t.TagID)).ToArray());
        }

        [Fact]
        public void SelectRecordsAddRemoveAndList()
        {
            IRFIDReader r = Open(ReaderModel.RD5000, "");
            // A new reader lists a single default select record.
            Assert.True(r.SelectRecords.Single().Default);
            Gen2SelectRecordParameters record = new Gen2SelectRecordParameters(Gen2.SelectTarget.SL, Gen2.SelectAction.Assert_Deassert, Gen2.MemoryBank.EPC, 32, 16, new byte[] { 0x30, 0x08 }, 0);
            // Each add returns the new record's index, and the module's own list grows with it.
            Assert.Equal(0, r.SelectRecordAdd(record));
            Assert.Equal(1, r.SelectRecordAdd(record));
            Assert.Equal(2, r.SelectRecords.Count);
            Assert.Equal(2, module.SelectRecordCount);
            // Removing index 0 returns 0, and the record left is the same object that was added.
            Assert.Equal(0, r.SelectRecordRemove(0));
            Assert.Same(record, r.SelectRecords.Single());
            // Removing an index that does not exist returns -1.
            Assert.Equal(-1, r.SelectRecordRemove(5));
            r.SelectRecordAdd(record); r.SelectRecordAdd(record); r.SelectRecordAdd(record);
            // The module's list holds four records.
            Assert.Equal(-1, r.SelectRecordAdd(record));
            Assert.Equal(4, r.SelectRecords.Count);
            // Index 0xFF removes every record and clears the module's list.
            Assert.Equal(0, r.SelectRecordRemove(0xFF));
            Assert.Equal(0, module.SelectRecordCount);
            // Setting five records at once: the full list rejects the fifth, which is not counted.
            object mpr = r.GetType().BaseType.GetField("m_WjReader", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r);
            Assert.Equal(4, mpr.GetType().GetMethod("setSelectRecords").Invoke(mpr, new object[] { Enumerable.Repeat(record, 5) }));
        }

        [Fact]
        public void AutonomousModeRaisesTagEventAndQueuesTags()
        {
            IRFIDReader r = Open(ReaderModel.MC9090, "epc=" + Epc1 + "\n");
            int events = 0;
            r.TagEvent += (s, e) => Interlocked.Increment(ref events);
            r.ReadMode = ReadMode.AUTONOMOUS;
            // Autonomous reading raises TagEvent repeatedly, so the test waits for at least two
            // events.
            Assert.True(Wait.Until(() => events >= 2));
            // The MC9090 takes the trigger only from on-demand mode.
            Assert.Throws<ReaderException>(() => r.ReadMode = ReadMode.TRIGGERED);
            Assert.Equal(ReadMode.AUTONOMOUS, r.ReadMode);
            r.ReadMode = ReadMode.ONDEMAND;
            // Back in on-demand mode, Tags holds the tags queued while reading autonomously, each
            // with Epc1.
            IRFIDTag[] queued = r.Tags.ToArray();
            Assert.NotEmpty(queued);
            Assert.All(queued, t => Assert.Equal(Epc1, Hex(t.TagID)));
        }

        [Fact]
        public void Mc9090TriggeredReadModeAndTriggerPressedEvent()
        {
            IRFIDReader r = Open(ReaderModel.MC9090, "epc=" + Epc1 + "\n");
            var states = new System.Collections.Generic.List<TriggerState>();
            int events = 0;
            // The handler runs off the test thread, so it locks the list before adding.
            r.TriggerPressedEvent += (s, e) => { lock (states) states.Add(((TriggerEventArgs)e).TriggerState); };
            r.TagEvent += (s, e) => Interlocked.Increment(ref events);
            UiThread.Run(() => r.ReadMode = ReadMode.TRIGGERED);
            // From triggered mode the switch to autonomous is refused too.
            Assert.Throws<ReaderException>(() => r.ReadMode = ReadMode.AUTONOMOUS);
            // The trigger pressed starts reading (the resource coordinator stand-in's trigger.txt), released stops it.
            dir.Write("trigger.txt", "1 stage1\n");
            Assert.True(Wait.Until(() => events >= 1));
            dir.Write("trigger.txt", "1 stage1\n1 release\n");
            Assert.True(Wait.Until(() => states.Count == 2));
            Assert.Equal(new[] { TriggerState.PRESSED, TriggerState.RELEASED }, states.ToArray());
            UiThread.Run(() => r.ReadMode = ReadMode.ONDEMAND);
        }

        [Fact]
        public void AntennasAndTheirConfiguration()
        {
            // The second tag sits on antenna 1, which starts disabled.
            IRFIDReader r = Open(ReaderModel.RD5000, "epc=" + Epc1 + "\nepc=" + Epc2 + " ant=1\n");
            Assert.Equal(2, r.NoOfAntenna);
            Assert.Equal(new[] { true, false }, r.Antennas.Select(a => a.IsEnabled).ToArray());
            Assert.Equal(new[] { Epc1 }, r.GetTags().Select(t => Hex(t.TagID)).ToArray());
            // One configuration applied to all antennas enables both at power 20, so tags from
            // both antennas come back.
            r.SetAntennaConfiguration(new AntennaConfig(new[] { TagType.EPCClass1_GEN2 }, 20, 20) { IsEnabled = true });
            Assert.All(r.Antennas, a => Assert.Equal(20, a.TxPower));
            Assert.Equal(new[] { "Antenna 0", "Antenna 1" }, r.GetTags().Select(t => t.AntennaName).ToArray());
        }

        [Fact]
        public void Rd5000ProximityAndMotionSensorEvents()
        {
            IRFIDReader r = Open(ReaderModel.RD5000, "");
            ProximityEventArgs proximity = null;
            MotionEventArgs motion = null;
            r.ProximitySensorEvent += (s, e) => proximity = (ProximityEventArgs)e;
            r.MotionSensorEvent += (s, e) => motion = (MotionEventArgs)e;
            r.EnableProximitySensor(50);
            r.EnableMotionSensor(50);
            Assert.True(r.IsProximitySensorOn && r.IsMotionSensorOn);
            // The reader turns the contents of these files into one proximity event and one motion
            // event.
            dir.Write("proximity.txt", "1234");
            dir.Write("motion.txt", "10 20 30");
            Assert.True(Wait.Until(() => proximity != null && motion != null));
            Assert.Equal(1234, proximity.Proximity);
            Assert.Equal(new ushort[] { 10, 20, 30 }, new[] { motion.XMotion, motion.YMotion, motion.ZMotion });
            r.DisableProximitySensor();
            r.DisableMotionSensor();
            Assert.False(r.IsProximitySensorOn || r.IsMotionSensorOn);
        }

        [Fact]
        public void ModuleErrorRepliesComeBackAsExceptions()
        {
            IRFIDReader r = Open(ReaderModel.MC9090, "epc=" + Epc1 + "\n");
            // Six words need 12 bytes but only 4 are given, so a ReaderException with this message
            // is thrown.
            ReaderException short_ = Assert.Throws<ReaderException>(() => r.WriteTagID(new Gen2ParmWrite(new Gen2Parameters(), 0,
                Gen2.MemoryBank.EPC, 2, 6, Gen2ParmWriteOpts.None, Gen2ParmWriteLockOpts.None, new byte[4])));
            Assert.Equal("Write data is insufficient!", short_.Message);
            // Bank 7 is refused by the module, and the error comes back as an MPRException
            // carrying code 0xF0.
            MPRException bank = Assert.Throws<MPRException>(() => r.ReadTagID(new Gen2ParmRead(new Gen2Parameters(), 0, (Gen2.MemoryBank)7, 0, 1)));
            Assert.Equal(0xF0, bank.ErrorCode);
            // SetAntennaConfiguration accepts power 31; the failure appears only when GetTags
            // runs, as UnsupportedPowerLevel.
            r.SetAntennaConfiguration(new AntennaConfig(new[] { TagType.EPCClass1_GEN2 }, 31, 31) { IsEnabled = true });
            Assert.Contains("UnsupportedPowerLevel", Assert.Throws<ReaderException>(() => r.GetTags()).Message);
        }
    }
}
