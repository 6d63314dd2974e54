// TelbeLix desktop client (024 + eight 026 files): RD5000 over its LLRP-style TCP protocol and XR400/440/450/480
// over HTTP and the TCP byte stream, through ReaderFactory, against the reader stand-ins in stubs/TelbeLixReaders.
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
        /// <summary>
        /// Created anew with each test instance, since xUnit builds one instance per test. Its
        /// constructor points DEVICE_STUB_DIR at a new temp folder, and the tests write tags.txt,
        /// inputs.txt and the other input files into that folder.
        /// </summary>
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Holds the device objects to dispose after the test. Rd5000 and XrDevice add to it, and
        /// Xr does not, because it receives a device XrDevice has already recorded.
        /// </summary>
        private readonly List<IDisposable> readers = new List<IDisposable>();

        /// <summary>
        /// Order matters here: ReaderFactory.DeleteAllReaders removes the client readers first,
        /// then the devices they talk to are disposed, and the folder is deleted last.
        /// </summary>
        public void Dispose()
        {
            ReaderFactory.DeleteAllReaders();
            foreach (IDisposable r in readers)
                r.Dispose();
            dir.Dispose();
        }

        /// <summary>
        /// Reads tags.txt back from the test folder, so write tests can check what the device put
        /// into it. File.ReadAllText throws if the file is absent.
        /// </summary>
        private string Tags { get { return File.ReadAllText(Path.Combine(dir.Path, "tags.txt")); } }

        private IRFIDReader Rd5000(string name)
        {
            Rd5000Reader device = new Rd5000Reader();
            readers.Add(device);
            string config = "<ReaderConfig><EthernetSettings><IPAddress>127.0.0.1</IPAddress><TcpPort>" + device.Port +
                            "</TcpPort></EthernetSettings></ReaderConfig>";
            return UiThread.Run(() => ReaderFactory.CreateReader(name, ReaderModel.RD5000, config));
        }

        /// <summary>
        /// Builds the XR config. It takes the TCP and HTTP ports from the device, sets
        /// NotificationPort to 0 and logs in as admin. The ReaderName and Description given here
        /// are what XrNameDescriptionDateTimeAndNtp expects to read back. The password is a
        /// parameter so XrConnectsWithLoginAndDisconnects can pass a wrong one.
        /// </summary>
        private static string XrConfig(string name, ReaderModel model, XrReader device, string password)
        {
            return "<ReaderConfig><CommunicationSettings><IPAddress>127.0.0.1</IPAddress><TcpPort>" + device.TcpPort +
                            "</TcpPort><HttpPort>" + device.HttpPort + "</HttpPort><NotificationPort>0</NotificationPort>" +
                            "<NotificationAddress>127.0.0.1</NotificationAddress></CommunicationSettings><Authentification>" +
                            "<UserName>admin</UserName><Password>" + password + "</Password></Authentification>" +
                            "<ReaderInfo><ReaderName>" + name + "</ReaderName><Description>Dock door</Description><Model>" + model +
                            "</Model></ReaderInfo></ReaderConfig>";
        }

        /// <summary>
        /// Logs in with the same password XrDevice gives its device, so connecting is expected to
        /// succeed.
        /// </summary>
        private IRFIDReader Xr(string name, ReaderModel model, XrReader device)
        {
            return UiThread.Run(() => ReaderFactory.CreateReader(name, model, XrConfig(name, model, device, "change")));
        }

        /// <summary>
        /// The device accepts admin with the password change. Tests that set or inspect device
        /// properties (NtpServer, Polling, Outputs) keep the returned reference.
        /// </summary>
        private XrReader XrDevice()
        {
            XrReader device = new XrReader("admin", "change");
            readers.Add(device);
            return device;
        }

        /// <summary>
        /// Turns bytes into uppercase hex with no separators, the form tags.txt uses. For example,
        /// {0x30, 0x08} becomes "30-08" from BitConverter and then 3008.
        /// </summary>
        private static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "");
        }

        [Fact]
        public void Rd5000ConnectsWithReaderConfig()
        {
            IRFIDReader reader = Rd5000("rd-connect");
            // Status, model and IP address all come from the config that Rd5000 built.
            Assert.Equal(ReaderStatus.ONLINE, reader.ReaderStatus);
            Assert.Equal(ReaderModel.RD5000, reader.Model);
            Assert.Equal("127.0.0.1", reader.IpAddress);

            // The reader log takes lines from two threads at once.
            string logName = "telbelix-test-" + Guid.NewGuid().ToString("N") + ".txt";
            // ReaderLogger is looked up by its name in the assembly of BaseLogger and constructed
            // through reflection, with a unique file name so runs do not share a log.
            BaseLogger log = (BaseLogger)Activator.CreateInstance(typeof(BaseLogger).Assembly.GetType("TelbeLix.ReaderLogger"), logName, 2000, Level.Error);
            log.CurrentLevel = Level.Error;
            Action write = () => { for (int i = 0; i < 300; i++) log.Error("line " + i); };
            // Two tasks each write 300 Error lines at the same time. WaitAll rethrows any task
            // exception, so the test fails if either writer throws.
            System.Threading.Tasks.Task.WaitAll(System.Threading.Tasks.Task.Run(write), System.Threading.Tasks.Task.Run(write));
            // The log file is expected next to the library's assembly, and it is deleted there by
            // name.
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(BaseLogger).Assembly.Location), logName));
        }

        [Fact]
        public void Rd5000GetTagsReportsTheTagsInTheField()
        {
            // Each line is a hex tag ID followed by optional key=value fields, such as ant= for
            // the antenna.
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n300833B2DDD9014000000002 ant=2\n");
            IRFIDReader reader = Rd5000("rd-tags");
            IRFIDTag[] tags = reader.GetTags();
            // Tags come back in file order. The ant=2 tag is reported as Antenna2, and the tag
            // type is EPC Class1 Gen2.
            Assert.Equal(new[] { "300833B2DDD9014000000001", "300833B2DDD9014000000002" }, tags.Select(t => Hex(t.TagID)).ToArray());
            Assert.Equal("Antenna2", tags[1].AntennaName);
            Assert.Equal(TagType.EPCClass1_GEN2, tags[0].TagType);

            // The reader stays idle longer than the command timeout, then is asked again.
            reader.CommandTimeout = 500;
            reader.Disconnect();
            reader.Connect();
            // With a 500 ms timeout, the 1500 ms sleep leaves the connection idle for three
            // timeout periods, and GetTags must still return both tags afterwards.
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(2, reader.GetTags().Length);
        }

        [Fact]
        public void Rd5000GetTagsWithDataLocationReadsTagMemory()
        {
            // user= holds the tag's USER memory as hex bytes: CA FE BA BE 01 02.
            dir.Write("tags.txt", "300833B2DDD9014000000001 user=CAFEBABE0102\n");
            IRFIDReader reader = Rd5000("rd-read");
            // Offset 1 and length 2 return BABE0102, four bytes starting at byte 2, so both values
            // count 16-bit words: word 1 is BABE and word 2 is 0102.
            IRFIDTag[] tags = reader.GetTags(new TagDataLoc(1, 2, MemoryBank.USER));
            Assert.Equal("300833B2DDD9014000000001", Hex(tags[0].TagID));
            Assert.Equal("BABE0102", Hex(tags[0].TagData));
            // This constructor takes the bank first as a byte, then offset and length, and must
            // read the same two words.
            tags = reader.GetTags(new TagDataLoc((byte)MemoryBank.USER, 1, 2));
            Assert.Equal("BABE0102", Hex(tags[0].TagData));
        }

        [Fact]
        public void Rd5000WritesTagMemoryAndTagId()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 user=00000000\n300833B2DDD9014000000002 ant=2\n");
            IRFIDReader reader = Rd5000("rd-write");
            // Writing 0x12 0x34 at word 1 with length 1 turns 00000000 into 00001234: word 0 is
            // left as it was and word 1 takes the new value.
            Assert.True(reader.WriteTag(new TagDataLoc(1, 1, MemoryBank.USER), new byte[] { 0x12, 0x34 }));
            Assert.Contains("user=00001234", Tags);
            // Port 1 is Antenna2: only the tag there takes the new ID.
            reader.WriteTagID("111122223333444455556666", 1);
            Assert.Equal(new[] { "300833B2DDD9014000000001", "111122223333444455556666" }, reader.GetTags().Select(t => Hex(t.TagID)).ToArray());
            // The file now holds one tag, on ant=1. A write on port 1 (Antenna2) finds no tag,
            // throws, and tags.txt keeps its old ID.
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n");
            Assert.ThrowsAny<ReaderException>(() => reader.WriteTagID("111122223333444455557777", 1));
            Assert.Contains("300833B2DDD9014000000001", Tags);
        }

        [Fact]
        public void Rd5000AutonomousModeRaisesTagEvents()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000007\n");
            IRFIDReader reader = Rd5000("rd-auto");
            TagEventArgs seen = null;
            // The handler is attached on UiThread, the thread the reader was created on.
            UiThread.Run(() => reader.TagEvent += (s, e) => seen = (TagEventArgs)e);
            reader.ReadMode = ReadMode.AUTONOMOUS;
            // Switching to AUTONOMOUS makes the reader report tags without a GetTags call.
            // Wait.Until polls for up to its 5 s default.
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
            // Both input files are written before the sensors are enabled, so the first reports
            // carry 42 and 1 2 3.
            reader.EnableProximitySensor(100);
            reader.EnableMotionSensor(100);
            // Both flags read as on right after enabling, before any event has arrived.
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
            // While the RFID module is disabled, GetTags throws a ReaderException.
            Assert.ThrowsAny<ReaderException>(() => reader.GetTags());
            reader.EnableRFIDModule();
            Assert.True(reader.GetRFIDModuleStatus());

            DateTime time = new DateTime(2020, 5, 6, 7, 8, 9);
            reader.DateTime = time;
            // The time read back may be up to 5 s later than the time set, allowing for the device
            // clock running on.
            Assert.InRange((reader.DateTime - time).TotalSeconds, 0, 5);

            Assert.StartsWith("RD5000", reader.ReaderInfo.DeviceModelNumber);
            Assert.Equal("2.1.0", reader.ReaderInfo.FirmwareVersion);

            // Both antennas start at TxPower 25. The change to Antennas[1] is sent with
            // SetAntennaConfiguration and then checked against a freshly read Antennas list.
            Assert.Equal(new uint[] { 25, 25 }, reader.Antennas.Select(a => a.TxPower).ToArray());
            AntennaConfig antenna = reader.Antennas[1];
            antenna.TxPower = 20;
            reader.SetAntennaConfiguration(antenna);
            Assert.Equal(20u, reader.Antennas[1].TxPower);

            // 71 percent lies between 79 (239) and 63 (231) in the power table.
            object code = typeof(ReaderFactory).Assembly.GetType("TelbeLix.Util").GetMethod("ConverPercentagePowerToDB").Invoke(null, new object[] { 71 });
            // The bounds 232 to 238 leave out both table codes, 231 and 239, so the result must
            // fall strictly between them.
            Assert.InRange((int)code, 232, 238);
        }

        [Fact]
        public void ReaderConfigWithoutAddressIsRefused()
        {
            string config = "<ReaderConfig><EthernetSettings><TcpPort>4000</TcpPort></EthernetSettings></ReaderConfig>";
            // The config has a TcpPort but no IPAddress. Assert.Throws checks the exact type, so
            // CreateReader must throw ReaderException itself and not a subclass.
            Assert.Throws<ReaderException>(() => ReaderFactory.CreateReader("rd-bad", ReaderModel.RD5000, config));
        }

        [Fact]
        public void XrConnectsWithLoginAndDisconnects()
        {
            IRFIDReader reader = Xr("xr-connect", ReaderModel.XR480, XrDevice());
            Assert.Equal(ReaderStatus.ONLINE, reader.ReaderStatus);
            Assert.Equal(ReaderModel.XR480, reader.Model);
            reader.Disconnect();
            // Disconnect sets the status to OFFLINE.
            Assert.Equal(ReaderStatus.OFFLINE, reader.ReaderStatus);
            // A second device with the wrong password in its config makes the login fail, so
            // CreateReader throws.
            string wrong = XrConfig("xr-badpw", ReaderModel.XR400, XrDevice(), "wrong");
            Assert.ThrowsAny<ReaderException>(() => ReaderFactory.CreateReader("xr-badpw", ReaderModel.XR400, wrong));
        }

        [Fact]
        public void XrNameDescriptionDateTimeAndNtp()
        {
            XrReader device = XrDevice();
            // The NTP server is set on the device before connecting and is read back through the
            // reader.
            device.NtpServer = "10.1.2.3";
            IRFIDReader reader = Xr("xr-info", ReaderModel.XR440, device);
            Assert.Equal("xr-info", reader.ReaderName);
            Assert.Equal("Dock door", reader.ReaderDescription);
            // The reader clock is compared with UTC and may differ by up to a minute either way.
            Assert.InRange((reader.DateTime - DateTime.UtcNow).TotalMinutes, -1, 1);
            Assert.Equal("10.1.2.3", reader.NTPServer);
            Assert.Equal("2.1.0", reader.ReaderInfo.FirmwareVersion);
        }

        [Fact]
        public void XrReadPointsAndAntennas()
        {
            IRFIDReader reader = Xr("xr-antennas", ReaderModel.XR450, XrDevice());
            // The XR450 reader reports four antennas.
            Assert.Equal(4, reader.Antennas.Length);
            AntennaConfig antenna = reader.Antennas.First(a => a.PortNumber == 2);
            Assert.True(antenna.IsEnabled);
            antenna.IsEnabled = false;
            reader.SetAntennaConfiguration(antenna);
            // Reading the antenna back by AntennaName checks that the disabled state was stored on
            // the device.
            Assert.False(reader.GetAntennaConfiguration(antenna.AntennaName).IsEnabled);
        }

        [Fact]
        public void XrGetTagsOnDemand()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n300833B2DDD9014000000002 ant=2\n");
            IRFIDReader reader = Xr("xr-tags", ReaderModel.XR480, XrDevice());
            Assert.Equal(2, reader.GetTags().Length);
            // GetTags(2) returns only the tag listed with ant=2.
            IRFIDTag[] tags = reader.GetTags(2);
            Assert.Equal("300833B2DDD9014000000002", Hex(tags.Single().TagID));
        }

        [Fact]
        public void XrAutonomousModeNotifiesAndRaisesTagEvents()
        {
            XrReader device = XrDevice();
            IRFIDReader reader = Xr("xr-auto", ReaderModel.XR480, device);
            TagEventArgs seen = null;
            object sender = null;
            UiThread.Run(() => reader.TagEvent += (s, e) => { sender = s; seen = (TagEventArgs)e; });
            reader.ReadMode = ReadMode.AUTONOMOUS;
            // Setting AUTONOMOUS turns on the device's Polling flag before the setter returns.
            Assert.True(device.Polling);
            // The tag is written after the mode switch, so it can only arrive through an
            // autonomous report. The wait for it is raised to 10 s.
            dir.Write("tags.txt", "300833B2DDD9014000000009 ant=3\n");
            Assert.True(Wait.Until(() => seen != null, 10000));
            Assert.Equal("300833B2DDD9014000000009", Hex(seen.Tags[0].TagID));
            // The event's sender is the reader object the test holds.
            Assert.Same(reader, sender);
            reader.ReadMode = ReadMode.ONDEMAND;
            Assert.False(device.Polling);
        }

        [Fact]
        public void XrWritesTagIdsAndRefusesGen2AccessAndSelectRecords()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n");
            IRFIDReader reader = Xr("xr-write", ReaderModel.XR480, XrDevice());
            reader.WriteTagID("AAAABBBBCCCCDDDDEEEEFFFF", 1);
            // WriteTagID on port 1 replaces the ID at the start of the tag's line.
            Assert.StartsWith("AAAABBBBCCCCDDDDEEEEFFFF", Tags);
            reader.LockTag("AAAABBBBCCCCDDDDEEEEFFFF", 1);
            // Once LockTag has run, a later WriteTagID fails with a message containing "locked
            // tag", and the file is left unchanged.
            Assert.Contains("locked tag", Assert.Throws<ReaderException>(() => reader.WriteTagID("111122223333444455556666", 1)).Message);
            Assert.StartsWith("AAAABBBBCCCCDDDDEEEEFFFF", Tags);
            // Locking an ID that is not in the field throws.
            Assert.Throws<ReaderException>(() => reader.LockTag("111122223333444455556666", 1));
            // On XR readers, Gen2 access and select-record calls throw
            // TelbeLix.NotSupportedException. It is named in full because System has a class of
            // the same name.
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.KillTagID(null));
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.LockTagID(null));
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.ReadTagID(null));
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.SelectRecordAdd(new Gen2ParmSelectRecord()));
            Gen2ParmSelectRecord[] records = null;
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.SelectRecordList(ref records));
            Assert.Throws<TelbeLix.NotSupportedException>(() => reader.SelectRecordRemove(0));
        }

        [Fact]
        public void XrGpioPinsAndInputChangeEvents()
        {
            // Six characters, one per input pin, each 0 or 1.
            dir.Write("inputs.txt", "000000");
            XrReader device = XrDevice();
            IRFIDReader reader = Xr("xr-gpio", ReaderModel.XR480, device);
            reader.SetOutputStatus(new[] { true, false, true, false, false, false }, new[] { true, false, true, false, false, false });
            // Outputs reads back as a bit mask: pins 0 and 2 set give 1 + 4 = 5.
            Assert.Equal(5, device.Outputs);
            bool[] inputs, outputs;
            reader.GetIOStatus(out inputs, out outputs);
            Assert.True(outputs[0] && outputs[2] && !outputs[1]);
            GPIStatusEventArgs seen = null;
            UiThread.Run(() => reader.InputStatusNotifyEvent += (s, e) => seen = (GPIStatusEventArgs)e);
            reader.EnableInputStatusNotification(new[] { true, true, true, true, true, true }, 100);
            // The 300 ms pause gives the notification time to start before the first input change.
            System.Threading.Thread.Sleep(300);
            dir.Write("inputs.txt", "010000");
            Assert.True(Wait.Until(() => seen != null));
            // Character index 1 of the file maps to InputStatus[1].
            Assert.True(seen.InputStatus[1] && !seen.InputStatus[0]);
            // seen is cleared so the next wait passes only on a new event. In 001000, input 2 is
            // set and input 1 is cleared.
            seen = null;
            dir.Write("inputs.txt", "001000");
            Assert.True(Wait.Until(() => seen != null));
            Assert.True(seen.InputStatus[2] && !seen.InputStatus[1]);
            reader.DisableInputStatusNotification();
        }
    }
}
