using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelbeLix;
using TelbeLixReaders;
using Xunit;

namespace Tests
{
    public class TelbeLixTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        private readonly List<IDisposable> readers = new List<IDisposable>();

        public void Dispose()
        {
            ReaderFactory.DeleteAllReaders();
            foreach (IDisposable r in readers)
                r.Dispose();
            dir.Dispose();
        }

        private string Tags { get { return File.ReadAllText(Path.Combine(dir.Path, "tags.txt")); } }

        private IRFIDReader Rd5000(string name)
        {
            Rd5000Reader device = new Rd5000Reader();
            readers.Add(device);
            string config = "<ReaderConfig><EthernetSettings><IPAddress>127.0.0.1</IPAddress><TcpPort>" + device.Port +
                            "</TcpPort></EthernetSettings></ReaderConfig>";
            return UiThread.Run(() => ReaderFactory.CreateReader(name, ReaderModel.RD5000, config));
        }

        private static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "");
        }

        [Fact]
        public void Rd5000ConnectsWithReaderConfig()
        {
            IRFIDReader reader = Rd5000("rd-connect");
            Assert.Equal(ReaderStatus.ONLINE, reader.ReaderStatus);
            Assert.Equal(ReaderModel.RD5000, reader.Model);
            Assert.Equal("127.0.0.1", reader.IpAddress);
        }

        [Fact]
        public void Rd5000GetTagsReportsTheTagsInTheField()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n300833B2DDD9014000000002 ant=2\n");
            IRFIDReader reader = Rd5000("rd-tags");
            IRFIDTag[] tags = reader.GetTags();
            Assert.Equal(new[] { "300833B2DDD9014000000001", "300833B2DDD9014000000002" }, tags.Select(t => Hex(t.TagID)).ToArray());
            Assert.Equal("Antenna2", tags[1].AntennaName);
            Assert.Equal(TagType.EPCClass1_GEN2, tags[0].TagType);
        }

        [Fact]
        public void Rd5000GetTagsWithDataLocationReadsTagMemory()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 user=CAFEBABE0102\n");
            IRFIDReader reader = Rd5000("rd-read");
            IRFIDTag[] tags = reader.GetTags(new TagDataLoc(1, 2, MemoryBank.USER));
            Assert.Equal("300833B2DDD9014000000001", Hex(tags[0].TagID));
            Assert.Equal("BABE0102", Hex(tags[0].TagData));
        }

        [Fact]
        public void Rd5000WritesTagMemoryAndTagId()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 user=00000000\n");
            IRFIDReader reader = Rd5000("rd-write");
            Assert.True(reader.WriteTag(new TagDataLoc(1, 1, MemoryBank.USER), new byte[] { 0x12, 0x34 }));
            Assert.Contains("user=00001234", Tags);
            reader.WriteTagID("111122223333444455556666", 0);
            Assert.Equal("111122223333444455556666", Hex(reader.GetTags()[0].TagID));
        }

        [Fact]
        public void Rd5000AutonomousModeRaisesTagEvents()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000007\n");
            IRFIDReader reader = Rd5000("rd-auto");
            TagEventArgs seen = null;
            UiThread.Run(() => reader.TagEvent += (s, e) => seen = (TagEventArgs)e);
            reader.ReadMode = ReadMode.AUTONOMOUS;
            Assert.True(Wait.Until(() => seen != null));
            Assert.Equal("300833B2DDD9014000000007", Hex(seen.Tags[0].TagID));
            reader.ReadMode = ReadMode.ONDEMAND;
            Assert.Equal(ReadMode.ONDEMAND, reader.ReadMode);
        }

        [Fact]
        public void Rd5000SensorsRaiseProximityAndMotionEvents()
        {
            IRFIDReader reader = Rd5000("rd-sensors");
            ProximityEventArgs proximity = null;
            MotionEventArgs motion = null;
            UiThread.Run(() =>
            {
                reader.ProximitySensorEvent += (s, e) => proximity = (ProximityEventArgs)e;
                reader.MotionSensorEvent += (s, e) => motion = (MotionEventArgs)e;
            });
            dir.Write("proximity.txt", "42");
            dir.Write("motion.txt", "1 2 3");
            reader.EnableProximitySensor(100);
            reader.EnableMotionSensor(100);
            Assert.True(reader.IsProximitySensorOn && reader.IsMotionSensorOn);
            Assert.True(Wait.Until(() => proximity != null && motion != null));
            Assert.Equal(42, proximity.Proximity);
            Assert.Equal(new ushort[] { 1, 2, 3 }, new[] { motion.XMotion, motion.YMotion, motion.ZMotion });
            reader.DisableProximitySensor();
            reader.DisableMotionSensor();
            Assert.False(reader.IsProximitySensorOn || reader.IsMotionSensorOn);
        }

        [Fact]
        public void Rd5000ModuleTimeInfoAndAntennas()
        {
            IRFIDReader reader = Rd5000("rd-settings");
            reader.DisableRFIDModule();
            Assert.False(reader.GetRFIDModuleStatus());
            Assert.ThrowsAny<ReaderException>(() => reader.GetTags());
            reader.EnableRFIDModule();
            Assert.True(reader.GetRFIDModuleStatus());

            DateTime time = new DateTime(2020, 5, 6, 7, 8, 9);
            reader.DateTime = time;
            Assert.InRange((reader.DateTime - time).TotalSeconds, 0, 5);

            Assert.StartsWith("RD5000", reader.ReaderInfo.DeviceModelNumber);
            Assert.Equal("2.1.0", reader.ReaderInfo.FirmwareVersion);

            Assert.Equal(new uint[] { 25, 25 }, reader.Antennas.Select(a => a.TxPower).ToArray());
            AntennaConfig antenna = reader.Antennas[1];
            antenna.TxPower = 20;
            reader.SetAntennaConfiguration(antenna);
            Assert.Equal(20u, reader.Antennas[1].TxPower);
        }

        [Fact]
        public void ReaderConfigWithoutAddressIsRefused()
        {
            string config = "<ReaderConfig><EthernetSettings><TcpPort>4000</TcpPort></EthernetSettings></ReaderConfig>";
            Assert.Throws<ReaderException>(() => ReaderFactory.CreateReader("rd-bad", ReaderModel.RD5000, config));
        }
    }
}
